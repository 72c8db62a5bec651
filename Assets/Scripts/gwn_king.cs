/*
 * Menu for a king or warlord. Activate shows buttons according to global_unit[0].king: 1 enables
 * war, peace, throne and diplomacy; 2 enables king and warlord; any other value closes the window.
 * Update localizes the buttons and routes each press to another window. Throne, warlord and a
 * successful king claim go through confirmation window 9, where help_index chooses the message and
 * apply_index marks the pending action.
 */
using UnityEngine;

public class gwn_king : MonoBehaviour 
{
[SerializeField]
private gui_button2 button_back;
[SerializeField]
private gui_button2 button_army;
[SerializeField]
private gui_button2 button_war;
[SerializeField]
private gui_button2 button_peace;
[SerializeField]
private gui_button2 button_throne;
[SerializeField]
private gui_button2 button_king;
[SerializeField]
private gui_button2 button_warlord;
[SerializeField]
private gui_button2 button_diplomacy;
[SerializeField]
private global_windows script_windows;
[SerializeField]
private sc_global_game script_game;
[SerializeField]
private sc_info script_info;
[SerializeField]
private sc_language language;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	button_back.text = language.menu_button.language[language.language].text[2];
	button_army.text = language.gwn_king.language[language.language].text[0];
	button_war.text = language.gwn_king.language[language.language].text[1];
	button_peace.text = language.gwn_king.language[language.language].text[2];
	button_throne.text = language.gwn_king.language[language.language].text[3];
	button_warlord.text = language.gwn_king.language[language.language].text[4];
	button_king.text = language.gwn_king.language[language.language].text[5];
	button_diplomacy.text = language.gwn_king.language[language.language].text[6];
	
	if (button_back.down_pressed)
	{
	script_windows.ActivateWindow(false, 0, 0, true);
	}
	
	if (button_army.down_pressed)
	{
	button_army.down_pressed = false;
	script_windows.ActivateWindow(true, 30, 0, true);
	}
	if (button_war.down_pressed)
	{
	button_war.down_pressed = false;
	// The war flag must be set on window 31 before it is activated, because war and peace share
	// that window.
	script_windows.window[31].GetComponent<gwn_war_peace>().war = true;
	script_windows.ActivateWindow(true, 31, 0, true);
	}
	if (button_peace.down_pressed)
	{
	button_peace.down_pressed = false;
	script_windows.window[31].GetComponent<gwn_war_peace>().war = false;
	script_windows.ActivateWindow(true, 31, 0, true);
	}
	if (button_throne.down_pressed)
	{
	button_throne.down_pressed = false;
	script_windows.help_index = 12;
	script_windows.apply_index = 5;
	script_windows.ActivateWindow(true, 9, 0, true);
	}
	if (button_warlord.down_pressed)
	{
	button_warlord.down_pressed = false;
	script_windows.help_index = 21;
	script_windows.apply_index = 7;
	script_windows.ActivateWindow(true, 9, 0, true);
	}
	if (button_diplomacy.down_pressed)
	{
	button_diplomacy.down_pressed = false;
	script_windows.ActivateWindow(true, 62, 0, true);
	}
	if (button_king.down_pressed)
	{
	button_king.down_pressed = false;
	// All windows are closed first, and then either a requirement message or the confirmation
	// opens.
	script_windows.ActivateWindow(false, 0, 0, true);
	// Requirements are checked in order: fame, then respect, then throne of at least 10 per global
	// unit in the player's clan. The first one that fails opens message window 12 with help 7, 8
	// or 9 and the needed amount as a suffix. For example, with 4 units a throne of 35 fails with
	// " 40". If all pass, confirmation 10 opens with apply_index 4.
	if (script_info.fame < script_info.info_king_fame)
	{
	script_windows.help_index = 7;
	script_windows.help_text_1 = " "+script_info.info_king_fame;
	script_windows.ActivateWindow(true, 12, 0, true);
	}
	else
	if (script_info.respect < script_info.info_king_respect)
	{
	script_windows.help_index = 8;
	script_windows.help_text_1 = " "+script_info.info_king_respect;
	script_windows.ActivateWindow(true, 12, 0, true);
	}
	else
	if (script_info.throne < script_info.clan[script_info.global_unit[0].clan].global_unit.Count*10)
	{
	script_windows.help_index = 9;
	script_windows.help_text_1 = " "+script_info.clan[script_info.global_unit[0].clan].global_unit.Count*10;
	script_windows.ActivateWindow(true, 12, 0, true);
	}
	else
	{
	script_windows.help_index = 10;
	script_windows.apply_index = 4;
	script_windows.ActivateWindow(true, 9, 0, true);
	}
	}
	
	}
	
	public void Activate()
	{
	if (script_info.global_unit[0].king == 1)
	{
	button_war.enabled = true;
	button_peace.enabled = true;
	button_throne.enabled = true;
	button_diplomacy.enabled = true;
	button_king.enabled = false;
	button_warlord.enabled = false;
	}
	else
	if (script_info.global_unit[0].king == 2)
	{
	button_war.enabled = false;
	button_peace.enabled = false;
	button_throne.enabled = false;
	button_diplomacy.enabled = false;
	button_king.enabled = true;
	button_warlord.enabled = true;
	}
	else{
	script_windows.ActivateWindow(false, 0, 0, true);
	}
	}

}
