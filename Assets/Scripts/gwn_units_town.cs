using UnityEngine;

/// <summary>
/// Window 2: the town's recruit or mercenary pool (global_windows.global_unit). Buy takes one
/// soldier of the selected stack into the player's army for unit_price.
/// </summary>
public class gwn_units_town : MonoBehaviour 
{
[SerializeField]
private gui_button2 button_back;
[SerializeField]
private gui_button2 button_buy;
[SerializeField]
private gui_units2 list;
[SerializeField]
private gui_label lab_price;
[SerializeField]
private gui_label lab_money;
[SerializeField]
private global_windows script_windows;
[SerializeField]
private sc_info script_info;
[SerializeField]
private sc_global_game script_game;
[SerializeField]
private sc_language language;

	void Update () 
	{
	button_back.text = language.menu_button.language[language.language].text[2];
	button_buy.text = language.other.language[language.language].text[5];
	lab_price.text = script_windows.unit_price.ToString();
	lab_money.text = script_info.money.ToString();
	
	if (button_back.down_pressed)
	{
	button_back.down_pressed = false;
	script_windows.Back();
	}
	
	if (button_buy.down_pressed)
	{
	button_buy.down_pressed = false;
	if (list.unit.Count == 0) return;
	// Without enough money, help entry 0 opens, as in the banner shop.
	if (script_info.money < script_windows.unit_price)
	{
	script_windows.Help(0);
	return;
	}
	ClassGlobalTypeUnit stack = list.unit[script_windows.list_index_0];
	ClassGlobalMapUnit army = script_game.script_unit.global_unit;
	ClassGlobalTypeUnit army_stack = army.unit.Find(u => u.clan == stack.clan && u.type == stack.type && !u.lord);
	if (army_stack == null)
	{
	army_stack = new ClassGlobalTypeUnit();
	army_stack.clan = stack.clan;
	army_stack.type = stack.type;
	army.unit.Add(army_stack);
	}
	army_stack.count++;
	// An emptied stack leaves the pool and the selection goes back to the first row.
	if (--stack.count == 0)
	{
	list.unit.Remove(stack);
	list.Reset();
	script_windows.SelectList(0, 0);
	}
	script_game.AddMoney(-script_windows.unit_price, true);
	script_game.script_unit.ColculateSolders();
	}
	}
	
	public void Activate()
	{
	list.unit = script_windows.global_unit.unit;
	list.Reset();
	script_windows.SelectList(0, 0);
	}

}
