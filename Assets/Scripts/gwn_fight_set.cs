using System;
using UnityEngine;

/// <summary>
/// Window 5, before a battle: Fight hands it over. It makes the FightInfo object that sc_fight reads, the
/// player's army (global_unit_0) as team 0 against global_unit_1's, one catapult a side; at a town a gate,
/// the town defending (team 1) and a ram and a tower in the player's stock; and loads level 6.
/// </summary>
public class gwn_fight_set : MonoBehaviour {
	[SerializeField]
	gui_button2 button_fight;
	[SerializeField]
	global_windows script_windows;
	[SerializeField]
	sc_info script_info;
	[SerializeField]
	sc_language language;

	public void Activate () {}

	void Update () {
		button_fight.text = language.gwn_other.language [language.language].text [21];
		if (!button_fight.down_pressed) return;
		// the FightInfo of an earlier battle goes
		Destroy (GameObject.Find ("FightInfo"));
		sc_fight_info fi = new GameObject ("FightInfo").AddComponent<sc_fight_info> ();
		// kept through the load: its own Start would come after it
		DontDestroyOnLoad (fi.gameObject);
		fi.gate = script_windows.global_unit_1.GetComponent<sc_global_build> () ? 1 : 0;
		fi.team = fi.gate;
		fi.booty = new ClassBooty ();
		fi.info = new ClassFIInfo { player_count = 1 };
		fi.FU_0.Add (script_windows.global_unit_0.global_unit);
		fi.FU_1.Add (script_windows.global_unit_1.global_unit);
		int catapult = Array.FindIndex (script_info.objects, o => o.objects_name.Length > 0 && o.objects_name [0] == "catapult");
		fi.siege_weapon_0.Add (catapult);
		fi.siege_weapon_1.Add (catapult);
		fi.team_set.Add (new ClassFightTeam { siege_ram = fi.gate, siege_tower = fi.gate });
		fi.team_set.Add (new ClassFightTeam ());
		script_windows.LoadLevel (6);
	}
}
