using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// War or peace (war, set before opening) between the player's clan and a clan picked from the list.
/// </summary>
public class gwn_war_peace : MonoBehaviour 
{
[SerializeField]
private gui_button2 button_back;
[SerializeField]
private gui_button2 button_ok;
[SerializeField]
private gui_list list;
[SerializeField]
private global_windows script_windows;
[SerializeField]
private sc_info script_info;
[SerializeField]
private sc_global_game script_game;
[SerializeField]
private sc_language language;
public bool war;
private int player_clan;
//кланы в списке
private List<int> clans = new List<int>();

	void Update () 
	{
	button_back.text = language.menu_button.language[language.language].text[2];
	// The caption is gwn_king's war or peace button text.
	button_ok.text = language.gwn_king.language[language.language].text[war ? 1 : 2];
	
	if (button_back.down_pressed)
	{
	button_back.down_pressed = false;
	script_windows.Back();
	}
	
	if (button_ok.down_pressed)
	{
	button_ok.down_pressed = false;
	if (clans.Count > 0)
	{
	int c = clans[script_windows.list_index_0];
	if (war)
	{
	script_game.AddDeclareWar(player_clan, c, 0, string.Empty);
	}
	else{
	script_info.clan[player_clan].respect[c] = 0;
	script_info.clan[c].respect[player_clan] = 0;
	}
	}
	script_windows.Back();
	}
	}
	
	public void Activate()
	{
	player_clan = script_game.script_unit.global_unit.clan;
	list.Reset();
	clans.Clear();
	for (int i = 0; i < script_info.all_clans.Length; i++)
	{
	int c = script_info.all_clans[i];
	// War lists the clans at peace with the player's clan, peace those at war (respect -1).
	// Bandits are left out of both.
	if (c != player_clan && !script_info.clan[c].bandits && (script_info.clan[player_clan].respect[c] == -1) != war)
	{
	clans.Add(c);
	list.names.Add(language.clan_name.language[language.language].text[script_info.clan[c].index]);
	list.colors.Add(script_info.clan[c].color);
	}
	}
	script_windows.SelectList(0, 0);
	}

}
