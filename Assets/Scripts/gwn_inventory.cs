/*
 * Equipment window for one unit of clan 0. Activate picks the unit at unit_index, shows it in the
 * body preview and binds the inventory grid to script_info.inventory. On every frame Update
 * matches the slot buttons to unit.armor, equips items from the inventory, unequips them back into
 * it and removes an item once a confirmation is applied. It then fills the info text according to
 * the shown object's type. State is shared through script_windows: object_index is the object on
 * display, select_index is the inventory position, and apply, apply_index and back_level carry
 * confirmations. Back closes the window, saves, and sets the squad from slot 6.
 */
using UnityEngine;

public class gwn_inventory : MonoBehaviour 
{
[SerializeField]
private gui_button2 button_back;
[SerializeField]
private gui_button2 button_take;
[SerializeField]
private gui_button2 button_out;
[SerializeField]
private gui_button2 button_out1;
[SerializeField]
private gui_inventory_button[] button_inventory;
[SerializeField]
private gui_inventory inventory;
[SerializeField]
private gui_label[] label;
[SerializeField]
private gui_label info;
[SerializeField]
private global_windows script_windows;
[SerializeField]
private sc_info script_info;
[SerializeField]
private sc_global_game script_game;
[SerializeField]
private sc_language language;
[SerializeField]
private sc_body_screen body_screen;
[SerializeField]
private bool create_body = true;
public int unit_index;
private sc_man script_man;
private ClassGlobalUnit unit;
private bool create_player;
private int current_inventory;

	void Awake () 
	{
		// The "Info" object found in the scene replaces whatever sc_info was assigned in the
		// Inspector.
		script_info = GameObject.Find("Info").GetComponent<sc_info>();
	}
	void Start () 
	{
		// language is taken from script_windows in Start, so it replaces the serialized reference.
		language = script_windows.language;
	}
	
	void Update () 
	{
	// Picking an object of type 0–6 selects the slot whose index equals that type. For other types
	// select_object stays set.
	if (script_windows.select_object)
	{
	if (script_info.objects[script_windows.object_index].type < 7)
	{
	current_inventory = script_info.objects[script_windows.object_index].type;
	script_windows.select_object = false;
	}
	}
	
	for (int i = 0; i < button_inventory.Length; i++)
	{
	// A slot holding id 0 is empty and shows object 0's image.
	button_inventory[i].texture = script_info.objects[unit.armor[i].value[0]].image;
	if (button_inventory[i].down_pressed)
	{
	current_inventory = i;
	// Clicking an empty slot keeps the previously shown object.
	if (unit.armor[current_inventory].value[0] != 0)
	script_windows.object_index = unit.armor[current_inventory].value[0];
	}
	if (current_inventory == i) button_inventory[i].pressed = true;
	else button_inventory[i].pressed = false;
	}
	
	// Take and the apply step run only while the inventory holds at least one entry.
	if (script_info.inventory.Count > 0)
	{
	if (button_take.down_pressed)
	{
	inventory.SelectObject();
	// Type 7 objects are not equipped. They open confirmation window 9 with apply_index 2, and
	// after confirmation the apply branch below removes the item.
	if (script_info.objects[script_windows.object_index].type == 7)
	{
	script_windows.back_level = 15;
	script_windows.apply_index = 2;
	script_windows.ActivateWindow(true, 9, 0, true);
	}
	else{
	// The object goes into the slot indexed by its type, and the previous slot item takes its
	// place in the inventory list. For example, taking object 12 of type 3 while slot 3 holds 5
	// leaves 12 in slot 3 and 5 at select_index; if the slot was empty (0), the entry is removed.
	if (script_info.objects[script_windows.object_index].type < 10)
	{
	int temp_obj = unit.armor[script_info.objects[script_windows.object_index].type].value[0];
	unit.armor[script_info.objects[script_windows.object_index].type].value[0] = script_windows.object_index;
	body_screen.CreateUnit(unit, true, true, true, true, true, true);
	
	if (temp_obj > 0)
	{
	script_info.inventory[script_windows.select_index] = temp_obj;
	script_windows.SelectObject(0, inventory.objects, script_windows.select_index);
	}
	else{
	script_info.inventory.RemoveAt(script_windows.select_index);
	script_windows.SelectObject(0, inventory.objects, script_windows.select_index);
	}
	if (create_body) create_player = true;
	}
	}
	}
	if (script_windows.apply)
	{
	if (script_windows.apply_index == 0)
	{
	
	}
	else
	if (script_windows.apply_index == 2)
	{
	// apply is cleared first so the item is removed only once.
	script_windows.apply = false;
	script_info.inventory.RemoveAt(script_windows.select_index);
	script_windows.SelectObject(0, inventory.objects, script_windows.select_index);
	}
	}
	}
	
	if (button_out.down_pressed)
	{
	// Nothing happens when the slot is empty (id 0). When the inventory is at max_inventory, help
	// 2 is shown and the return ends this frame's Update.
	int temp_obj = unit.armor[current_inventory].value[0];
	if (temp_obj == 0) return;
	if (script_info.inventory.Count >= script_info.max_inventory)
	{
	script_windows.Help(2);
	return;
	}
	script_info.inventory.Add(temp_obj);
	unit.armor[current_inventory].value[0] = 0;
	// The item is appended at the end of the list, so the info panel then shows the entry at
	// select_index, which can be a different item.
	script_windows.object_index = script_info.inventory[script_windows.select_index];
	body_screen.CreateUnit(unit, true, true, true, true, true, true);
	create_player = true;
	}
	// Info text depends on type. Types 0–2 and 5 show one value; types 3 and 10 show two; type 4
	// shows two plus a distance and a variant picked by type2; type 6 shows three; type 7 shows a
	// percentage. Any other type shows nothing.
	if (script_info.objects[script_windows.object_index].type == 0 || script_info.objects[script_windows.object_index].type == 1 || script_info.objects[script_windows.object_index].type == 2) 
	{
	info.text = language.object_info.language[language.language].text[0] + " - "+script_info.objects[script_windows.object_index].info[0];
	}
	else if (script_info.objects[script_windows.object_index].type == 3) 
	{
	info.text = language.object_info.language[language.language].text[3] + " - "+script_info.objects[script_windows.object_index].info[0]+".       "+language.object_info.language[language.language].text[4]+" - "+script_info.objects[script_windows.object_index].info[1];
	}
	else if (script_info.objects[script_windows.object_index].type == 4) 
	{
	string temp_text = language.object_info.language[language.language].text[5];
	if (script_info.objects[script_windows.object_index].type2 == 2) temp_text = language.object_info.language[language.language].text[6];
	info.text = language.object_info.language[language.language].text[1] + " - "+script_info.objects[script_windows.object_index].info[0]+".       "+language.object_info.language[language.language].text[2]+" - "+script_info.objects[script_windows.object_index].info[1]+" m.        "+temp_text;
	}
	else if (script_info.objects[script_windows.object_index].type == 5) 
	{
	info.text = language.object_info.language[language.language].text[1] + " - "+script_info.objects[script_windows.object_index].info[0];
	}
	else if (script_info.objects[script_windows.object_index].type == 6) 
	{
	info.text = language.object_info.language[language.language].text[0] + " - "+script_info.objects[script_windows.object_index].info[0]+".       "+language.object_info.language[language.language].text[11] + " - "+script_info.objects[script_windows.object_index].info[1]+".       "+language.object_info.language[language.language].text[12] + " - "+script_info.objects[script_windows.object_index].info[2]+".";
	}
	else if (script_info.objects[script_windows.object_index].type == 7) 
	{
	string temp_text = language.object_info.language[language.language].text[10];
	// value[0] is read as a flag here, choosing text 9 over text 10.
	if (script_info.objects[script_windows.object_index].value[0]) temp_text = language.object_info.language[language.language].text[9];
	info.text = language.object_info.language[language.language].text[8] + "  "+script_info.objects[script_windows.object_index].info[0]+" % "+temp_text;
	}
	else if (script_info.objects[script_windows.object_index].type == 10) 
	{
	info.text = language.object_info.language[language.language].text[3] + " - "+script_info.objects[script_windows.object_index].info[0]+".       "+language.object_info.language[language.language].text[1]+" - "+script_info.objects[script_windows.object_index].info[1];
	}
	else
	{
	info.text = string.Empty;
	}
	label[0].text = language.object_name.language[language.language].text[script_info.objects[script_windows.object_index].name_index];
	// Object 0 stands for "nothing" and gets its own name text.
	if (script_windows.object_index == 0) label[0].text = language.other.language[language.language].text[9];
	label[1].text = language.other.language[language.language].text[4];
	label[2].text = script_info.objects[script_windows.object_index].price.ToString();
	label[3].text = script_info.money.ToString();
	button_take.text = language.inventory.language[language.language].text[0];
	button_out.text = language.inventory.language[language.language].text[1];
	button_out1.text = language.inventory.language[language.language].text[2];
	button_back.text = language.menu_button.language[language.language].text[2];
	if (button_back.down_pressed)
	{
	body_screen.Activate(false, 1, 0,0, 0);
	script_windows.ActivateWindow(false, 0, 0, true);
	script_game.VisualSave();
	// The squad is set on global_unit[0]: 0 when slot 6 is empty and 2 otherwise.
	if (unit.armor[6].value[0] == 0)
	script_info.global_unit[0].squad = 0;
	else
	script_info.global_unit[0].squad = 2;
	script_game.script_unit.GetComponent<sc_global_move>().CreateDefaultIcon();
	script_game.script_unit.ColculateSolders();
	// Save is invoked 0.1 seconds later instead of immediately.
	script_info.Invoke("Save", 0.1f);
	}
	}
	
	public void Activate()
	{
	unit = new ClassGlobalUnit();
	unit = script_windows.script_info.clan[0].units[unit_index];
	// The preview uses the banner currently set on the player's global unit.
	body_screen.Activate(true, 1, 0, script_game.script_unit.global_unit.flag, 0);
	body_screen.CreateUnit(unit, true, true, true, true, true, true);
	inventory.Reset();
	// The grid's rows are max_inventory divided by its column count.
	inventory.scale.y = script_info.max_inventory/inventory.scale.x;
	inventory.objects = script_info.inventory;
	// Back from confirmation 9 (apply set) the chosen entry stays selected, for the removal on apply.
	script_windows.SelectObject(0, inventory.objects, script_windows.apply ? script_windows.select_index : 0);
	}
}
