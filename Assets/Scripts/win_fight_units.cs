/*
 * Lets the player pick a unit from units for a fight, showing its level, cost, stats and a body
 * preview. The caller sets units and type before opening the window. With type 0 the chosen unit
 * goes straight to script_fight.Fight; with type 1 the two units and the picked index go to the
 * bet window. Each frame script_windows.list_index picks the shown unit, and its select_list flag
 * tells Update to recompute armor and redraw the preview. The bow toggle writes script_fight.bow
 * in type 0 and only mirrors it in type 1.
 */
using System;
using UnityEngine;

public class win_fight_units : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (this.type == 0)
		{
			this.script_fight.bow = this.tumbler_bow.pressed;
		}
		else
		{
			this.tumbler_bow.pressed = this.script_fight.bow;
		}
		this.tumbler_bow.text = this.language.shop_objects[1].language[this.language.language].text[3];
		if (this.units.Length > 0)
		{
			this.unit = this.units[this.script_windows.list_index];
			this.label_level.text = this.unit.level + "-" + this.language.window_level.language[this.language.language].text[0];
			// Cost is level × script_fight.money plus the last computed defence; level 3, money 20
			// and defence 5 give 65.
			this.label_money.text = (this.unit.level * this.script_fight.money + this.defence).ToString();
			this.label_0.text = this.language.other.language[this.language.language].text[16];
			this.label[0].text = this.language.window_level.language[this.language.language].text[2];
			this.label[1].text = this.language.window_level.language[this.language.language].text[3];
			this.label[2].text = this.language.window_level.language[this.language.language].text[4];
			this.label[3].text = this.language.window_level.language[this.language.language].text[5];
			// Labels show values scaled to 100, while bars use raw ranges: health 750 shows 75/100
			// and fills 750 of 1000, and armor 250 shows 50/100 and fills 250 of 500.
			this.bar[0].text = this.unit.health / 10 + "/" + 100;
			this.bar[1].text = this.unit.power + "/" + 100;
			this.bar[2].text = this.unit.accuracy + "/" + 100;
			this.bar[3].text = this.armor / 5 + "/" + 100;
			this.bar[0].count_1 = this.unit.health;
			this.bar[0].count_0 = 1000f;
			this.bar[1].count_1 = this.unit.power;
			this.bar[1].count_0 = 100f;
			this.bar[2].count_1 = this.unit.accuracy;
			this.bar[2].count_0 = 100f;
			this.bar[3].count_1 = this.armor;
			this.bar[3].count_0 = 500f;
		}
		if (this.script_windows.select_list)
		{
			this.armor = this.script_game.CalculateArmor(this.unit, false);
			this.defence = this.script_game.CalculateArmor(this.unit, true);
			this.body_screen.CreateUnit(this.unit, true, true, true, false, false, true);
			// Clearing the flag limits the recompute and preview rebuild to once per selection.
			this.script_windows.select_list = false;
		}
		if (this.button_ok.down_pressed)
		{
			this.body_screen.gameObject.SetActive(false);
			this.script_windows.ActivateWindow(false, 0, 0, false, true, false);
			// Both exits hide the preview, close the window, show the player again and set its
			// sc_man attack flag to false.
			this.script_player.player.gameObject.SetActive(true);
			this.script_player.player.GetComponent<sc_man>().attack = false;
			if (this.type == 0)
			{
				this.script_fight.Fight(true, 0, 1, null, this.units[this.script_windows.list_index]);
			}
			if (this.type == 1)
			{
				this.script_bet.unit1 = this.units[0];
				this.script_bet.unit2 = this.units[1];
				// team is the picked list index, 0 or 1 for the two units.
				this.script_bet.team = this.script_windows.list_index;
				this.script_windows.ActivateWindow(true, 15, 0, false, true, false);
			}
		}
		if (this.button_back.down_pressed)
		{
			this.body_screen.gameObject.SetActive(false);
			this.script_windows.ActivateWindow(false, 0, 0, false, true, false);
			this.script_player.player.gameObject.SetActive(true);
			this.script_player.player.GetComponent<sc_man>().attack = false;
		}
	}

	public void Activate()
	{
		this.tumbler_bow.enabled = this.script_fight.can_bow;
		if (this.units.Length > 0)
		{
			// Hides the player while the preview of units[0] is shown; the button handlers show it
			// again.
			this.script_player.player.gameObject.SetActive(false);
			this.unit = this.units[0];
			this.armor = this.script_game.CalculateArmor(this.unit, false);
			this.defence = this.script_game.CalculateArmor(this.unit, true);
			this.body_screen.gameObject.SetActive(true);
			this.body_screen.CreateUnit(this.unit, true, true, true, false, false, true);
			this.list.Reset();
			for (int i = 0; i < this.units.Length; i++)
			{
				this.list.names.Add(this.units[i].name);
			}
			this.script_windows.SelectList(0);
		}
		// The int overload of Range excludes the upper bound, so bow_roll is 0 or 1 and bow starts
		// on half the time when can_bow allows it.
		int bow_roll = UnityEngine.Random.Range(0, 2);
		if (this.script_fight.can_bow && bow_roll == 0)
		{
			this.script_fight.bow = true;
		}
		else
		{
			this.script_fight.bow = false;
		}
	}

	[SerializeField]
	private gui_button2 button_ok;

	[SerializeField]
	private gui_button2 button_back;

	[SerializeField]
	private gui_tumbler tumbler_bow;

	[SerializeField]
	private gui_list list;

	[SerializeField]
	private gui_text label_level;

	[SerializeField]
	private gui_label label_money;

	[SerializeField]
	private gui_label label_0;

	[SerializeField]
	private gui_text[] label;

	[SerializeField]
	private gui_bar[] bar;

	[SerializeField]
	private windows script_windows;

	[SerializeField]
	private sc_player script_player;

	[SerializeField]
	private sc_info script_info;

	[SerializeField]
	private sc_game script_game;

	[SerializeField]
	private sc_underground script_fight;

	[SerializeField]
	private win_bet script_bet;

	[SerializeField]
	private sc_language language;

	[SerializeField]
	private sc_body_screen body_screen;

	[HideInInspector]
	public ClassGlobalUnit[] units;

	[HideInInspector]
	public int type;

	private ClassGlobalUnit unit;

	public int armor;

	private int defence;
}
