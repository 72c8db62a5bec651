/*
 * Runs a shop window for banners. Activate rebuilds the inv_flags grid from script_info.flag, sets
 * each entry's status text and sorts the grid. Update refreshes the localized texts and the money
 * label on every frame. It also handles the back, buy and use presses and switches between the buy
 * and use buttons for the selected banner. Ownership is stored in PlayerPrefs under "flag" plus
 * the banner index, set to 1 on purchase, and the banner in use is stored under "flag".
 */
using UnityEngine;

public class gwn_flags : MonoBehaviour
{
[SerializeField]
private gui_button2 button_back;
[SerializeField]
private gui_button2 button_buy;
[SerializeField]
private gui_button2 button_use;
[SerializeField]
private gui_label lab_money;
[SerializeField]
private gui_label lab_fight_spirit;
[SerializeField]
private gui_inventory_simple inv_flags;
[SerializeField]
private global_windows script_windows;
[SerializeField]
private sc_info script_info;
[SerializeField]
private sc_language language;   
[SerializeField]
private sc_global_game script_game;


	void Start () 
	{
	
	}
	
	void Update () 
	{
	button_back.text = language.menu_button.language[language.language].text[2];
	button_buy.text = language.other.language[language.language].text[5];
	button_use.text = language.gwn_other.language[language.language].text[30];
	
	lab_money.text = script_info.money.ToString();
	
	if (button_back.down_pressed)
	{
	button_back.down_pressed = false;
	script_windows.Back();
	}
	
	if (button_buy.down_pressed)
	{
	// Buying goes ahead only while the banner's key reads 0; a key that was never written also
	// reads 0 through GetInt's default.
	if (PlayerPrefs.GetInt("flag"+inv_flags.objects[inv_flags.select_num].index) == 0)
	{
	button_buy.down_pressed = false;
	if (script_info.money < inv_flags.objects[inv_flags.select_num].price)
	{
	// Without enough money, help message 0 is shown and the return skips the rest of Update for
	// this frame.
	script_windows.Help(0);
	return;
	}
	else{
	PlayerPrefs.SetInt("flag"+inv_flags.objects[inv_flags.select_num].index,1);
	inv_flags.objects[inv_flags.select_num].text_0 = language.gwn_other.language[language.language].text[29];
	// Passing the negated price to AddMoney deducts it; the entry's text has already been switched
	// to the owned label.
	script_game.AddMoney(-inv_flags.objects[inv_flags.select_num].price, true);
	}
	}
	}
	
	if (button_use.down_pressed)
	{
	button_use.down_pressed = false;
	// The chosen banner is set on the global unit, persisted and applied. Then Activate rebuilds
	// the grid so that the equipped and owned labels match the new choice.
	script_game.script_unit.global_unit.flag = inv_flags.objects[inv_flags.select_num].index;
	PlayerPrefs.SetInt("flag", script_game.script_unit.global_unit.flag);
	script_game.script_unit.ActivateFlag();
	Activate();
	}
	
	// A banner counts as usable when it is bought or its price in script_info is 0. Each enabled
	// flag is written only when it differs from the value it needs.
	if (PlayerPrefs.GetInt("flag"+inv_flags.objects[inv_flags.select_num].index) == 1 || script_info.flag[inv_flags.objects[inv_flags.select_num].index].price == 0)
	{
	if (button_buy.enabled) button_buy.enabled = false;
	if (!button_use.enabled) button_use.enabled = true;
	}
	else{
	if (!button_buy.enabled) button_buy.enabled = true;
	if (button_use.enabled) button_use.enabled = false;
	}
	
	// The grid raises select when the selection changes; clearing it here means the fight spirit
	// label is rebuilt once per change.
	if (inv_flags.select)
	{
	inv_flags.select = false;
	CheckFightSpirit();
	}
	}

void CheckFightSpirit()
{
// The label shows a positive bonus as "+N" followed by localized text, so a value of 5 gives "+5
// …"; zero or less hides the label.
if (script_info.flag[inv_flags.objects[inv_flags.select_num].index].fight_spirit > 0)
{
lab_fight_spirit.enabled = true;
lab_fight_spirit.text = "+"+script_info.flag[inv_flags.objects[inv_flags.select_num].index].fight_spirit+" "+language.gwn_other.language[language.language].text[67];
}
else{
lab_fight_spirit.enabled = false;
}
}

public void Activate()
{
inv_flags.objects.Clear();
// The row count is the number of banners divided by the column count, rounded up, plus one extra
// row.
inv_flags.scale.y = Mathf.Ceil(script_info.flag.Length/inv_flags.scale.x)+1;
for (int i = 0; i < script_info.flag.Length; i++)
{
ClassISObject flag_object = new ClassISObject();
flag_object.price = script_info.flag[i].price;
flag_object.image = script_info.flag[i].image;
flag_object.index = i;
// Index 0 is tested first, so entry 0 always shows its own label and never the equipped one. Other
// entries show equipped, then owned-or-free, and otherwise no text.
if (i == 0)
{
flag_object.text_0 = language.gwn_other.language[language.language].text[32];
}
else
{
if (script_game.script_unit.global_unit.flag == i)
{
flag_object.text_0 = language.gwn_other.language[language.language].text[31];
}
else{
if (PlayerPrefs.GetInt("flag"+i) == 1 || script_info.flag[i].price == 0)
{
flag_object.text_0 = language.gwn_other.language[language.language].text[29];
}
else{
flag_object.text_0 = string.Empty;
}
}
}
inv_flags.objects.Add(flag_object);
}
// After sorting, select_num is a list position, so flag_object.index is what identifies the banner.
inv_flags.Sort2();
// The label is refreshed for whatever entry is selected after the rebuild and sort.
CheckFightSpirit();
}

}
