using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player of a local scene (on "Game", beside sc_game). Money and inventory are the game state
/// of sc_info, so the global map sees what is spent here; satiety and stamina are saved by sc_game.
/// </summary>
public class sc_player : MonoBehaviour {
	public int satiety, satiety_max = 1000;
	public int stamina, stamina_max = 1000;

	public Transform player;
	public Transform squad_menu;
	public sc_man script_man;
	public sc_input script_input;
	public sc_camera script_camera;

	[SerializeField]
	sc_info script_info;

	public int money {
		get { return script_info.money; }
		set { script_info.money = value; }
	}

	public List<int> inventory {
		get { return script_info.inventory; }
	}

	public int max_inventory {
		get { return script_info.max_inventory; }
		set { script_info.max_inventory = value; }
	}

	//visual: the local scenes show the money in their windows, so there is nothing more to show.
	//Stored at once: a door takes its fee after the save, just before the next scene.
	public void AddMoney(int _money, bool _visual)
	{
		money += _money;
		PlayerPrefs.SetInt("money", money);
	}

	public void AddSatiety(int _satiety)
	{
		satiety = Mathf.Clamp(satiety + _satiety, 0, satiety_max);
	}

	public void AddStamina(int _stamina)
	{
		stamina = Mathf.Clamp(stamina + _stamina, 0, stamina_max);
	}

	public void AddHealth(int _health)
	{
		script_man.health = Mathf.Clamp(script_man.health + _health, 0, script_man.health_max);
	}
}
