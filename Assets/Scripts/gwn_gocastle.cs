/*
 * Lets the player pick a clan building as the destination for the player's global unit. Activate
 * fills the list from the attack flag: with attack off it holds the player's own clan, and with
 * attack on it holds the hostile clans. Because Activate reads attack, the flag has to be set
 * before Activate is called. Go hands the selected building to the unit's bot and closes the
 * window.
 */
using UnityEngine;

public class gwn_gocastle : MonoBehaviour 
{
[SerializeField]
private gui_button2 button_back;
[SerializeField]
private gui_button2 button_go;
[SerializeField]
private gui_clan_towns list;
[SerializeField]
private global_windows script_windows;
[SerializeField]
private sc_info script_info;
[SerializeField]
private sc_global_game script_game;
[SerializeField]
private sc_language language;
[HideInInspector]
public bool attack = false;
private int player_clan;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	button_back.text = language.menu_button.language[language.language].text[2];
	button_go.text = language.gwn_other.language[language.language].text[6];
	
	if (attack)
	{
	list.text = language.gwn_army.language[language.language].text[3];
	}
	else{
	list.text = language.gwn_army.language[language.language].text[7];
	}
	
	if (button_go.down_pressed)
	{
	button_go.down_pressed = false;
	sc_global_move script_move = script_windows.global_unit_1.GetComponent<sc_global_move>();
	// select_num picks the clan and select_num2 picks its building. The order is sent only when
	// the unit has a bot, but the window closes either way.
	if (script_move.script_bot) script_move.script_bot.GoToBuild(list.clan[list.select_num].building[list.select_num2]);
	script_windows.Back();
	}
	
	if (button_back.down_pressed)
	{
	button_back.down_pressed = false;
	script_windows.Back();
	}
	}
	
	void AddCastles()
	{
	list.Reset();
	list.clan.Add(script_info.clan[player_clan]);
	// Selection is reset to the first clan and its first building after each refill.
	script_windows.SelectList(0, 0);
	}
	
	void AddEnemy()
	{
	list.Reset();
	// respect is indexed by clan, so position i in it refers to script_info.clan[i].
	for (int i = 0; i < script_info.clan[player_clan].respect.Length; i++)
	{
	if (script_info.clan[player_clan].respect[i] == -1)
	{
	// Enemies are clans whose respect is -1 and that own at least one building, except clans
	// flagged as bandits.
	if (script_info.clan[i].building.Count > 0 && !script_info.clan[i].bandits)
	{
	list.clan.Add(script_info.clan[i]);
	}
	}
	}
	script_windows.SelectList(0, 0);
	}
	
	public void Activate()
	{
	player_clan = script_game.script_unit.global_unit.clan;
	if (attack)
	{
	AddEnemy();
	}
	else{
	AddCastles();
	}
	}

}
