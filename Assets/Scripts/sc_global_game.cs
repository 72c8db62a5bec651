using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ClassTime
{
	public int day1;
}

/// <summary>
/// Game of the global map (object "Game"): money, fame and clan relations, pause and the short
/// on-screen notes (money change, "saved").
/// </summary>
public class sc_global_game : MonoBehaviour {
	public sc_info script_info;
	//юнит игрока
	public sc_global_unit script_unit;
	//все юниты карты
	public List<Transform> unit = new List<Transform>();
	public ClassTime time = new ClassTime();
	public LayerMask lm_global_unit;

	[SerializeField]
	global_windows script_windows;
	[SerializeField]
	sc_language language;
	[SerializeField]
	GUIStyle gui_style = new GUIStyle();

	int money_visual;
	bool visual_money, visual_save;

	public void AddMoney (int money, bool visual) {
		script_info.money += money;
		if (visual) {
			// Changes add up while the note shows; a window switch or 3 s of map time clear it.
			money_visual += money;
			visual_money = true;
			CancelInvoke ("MoneyVisualFalse");
			Invoke ("MoneyVisualFalse", 3f);
		}
	}

	public void MoneyVisualFalse () {
		visual_money = false;
		money_visual = 0;
	}

	public void AddFame (int num) {
		script_info.fame += num;
	}

	public void AddThrone (int num) {
		script_info.throne += num;
	}

	public void AddLordSupport (int num) {
		script_info.lord_support += num;
	}

	public void AddClanRespect (int clan0, int clan1, int respect) {
		script_info.clan [clan0].respect [clan1] += respect;
		script_info.clan [clan1].respect [clan0] += respect;
	}

	//respect -1 - война; причина и текст остаются в global_windows
	public void AddDeclareWar (int clan0, int clan1, int reason, string text) {
		script_info.clan [clan0].respect [clan1] = -1;
		script_info.clan [clan1].respect [clan0] = -1;
		script_windows.clan_0 = clan0;
		script_windows.clan_1 = clan1;
		script_windows.war_reason = reason;
		script_windows.war_reason_text = text;
	}

	public void VisualSave () {
		visual_save = true;
		CancelInvoke ("SaveVisualFalse");
		Invoke ("SaveVisualFalse", 2f);
	}

	void SaveVisualFalse () {
		visual_save = false;
	}

	// The player's army stopped and meets the units it reached (within 2 of it, or only the army it followed):
	// a town goes into unit_1 and opens its menu, gwn_menu_st's (10, with town control) for a town of the
	// player's clan, gwn_menu_town's (8) otherwise; one army goes into unit_0 and opens the lord dialog (3),
	// several the list of window 53.
	public void Meet (Transform target) {
		global_windows w = script_windows;
		w.global_unit_0 = script_unit;
		w.unit_0.Clear ();
		w.unit_1.Clear ();
		foreach (Transform t in unit)
			if (target ? t == target : t != script_unit.transform && Vector3.Distance (t.position, script_unit.transform.position) < 2)
				(t.GetComponent<sc_global_build> () ? w.unit_1 : w.unit_0).Add (t.GetComponent<sc_global_unit> ());
		if (w.unit_1.Count > 0) {
			w.global_unit_1 = w.unit_1 [0];
			w.ActivateWindow (true, w.global_unit_1.global_unit.clan == script_unit.global_unit.clan ? 10 : 8);
		} else if (w.unit_0.Count == 1) {
			w.global_unit_1 = w.unit_0 [0];
			w.ActivateWindow (true, 3);
		} else if (w.unit_0.Count > 1) {
			w.ActivateWindow (true, 53);
		}
	}

	// time is the map's time scale while the window is open: 0 stops the map. Closing restores 1.
	public void Pause (bool active, int time) {
		Time.timeScale = active ? time : 1;
	}

	// Armour (defence false) sums info[0] of the worn items of types 0-2 and 6; defence sums the
	// shields (types 3 and 10), as sc_game does.
	public int CalculateArmor (ClassGlobalUnit unit, bool defence) {
		int sum = 0;
		for (int i = 0; i < unit.armor.Length; i++) {
			ClassObject item = script_info.objects [unit.armor [i].value [0]];
			if (unit.armor [i].value [0] > 0 && (defence ? item.type == 3 || item.type == 10 : item.type < 3 || item.type == 6)) {
				sum += (int)item.info [0];
			}
		}
		return sum;
	}

	// screenPos comes from Camera.WorldToScreenPoint (y up); the label box is centred above it.
	public void DrawText (Vector3 screenPos, string text, int size, Color color) {
		gui_style.fontSize = (Screen.width + Screen.height) / 100 + size;
		gui_style.normal.textColor = color;
		GUI.Label (new Rect (screenPos.x - Screen.width * 0.1f, Screen.height - screenPos.y - gui_style.fontSize * 1.5f, Screen.width * 0.2f, gui_style.fontSize * 1.5f), text, gui_style);
	}

	void OnGUI () {
		if (visual_money) {
			DrawText (new Vector3 (Screen.width * 0.5f, Screen.height * 0.85f), (money_visual > 0 ? "+" : "") + money_visual, 4, money_visual < 0 ? Color.red : Color.white);
		}
		if (visual_save) {
			DrawText (new Vector3 (Screen.width * 0.5f, Screen.height * 0.5f), language.global_menu.language [language.language].text [4], 4, Color.white);
		}
	}
}
