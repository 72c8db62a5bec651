using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The window hub of the local scenes (town, home, forest, interiors, arena, battle): the local twin
/// of global_windows, with the state that the win_* windows share.
/// </summary>
public class windows : MonoBehaviour {
	public Transform[] window;
	public ClassGWSit[] window_sit;

	public win_helpbox helpbox;
	public sc_input script_input;
	public sc_player script_player;
	public sc_language language;

	[SerializeField]
	sc_game script_game;

	//с кем говорит игрок (окно диалога)
	[HideInInspector]
	public sc_bot_town script_man_talk;

	//вход: номер места, плата, часы и дни работы; кнопки окна входа
	[HideInInspector]
	public int en_num, en_money;
	[HideInInspector]
	public Vector2 en_limithour;
	[HideInInspector]
	public bool[] en_limitweek;
	[HideInInspector]
	public bool en_button, en_button_back;

	//выбранный предмет и выбранный пункт списка
	[HideInInspector]
	public int object_index, list_index;
	[HideInInspector]
	public bool select_list;

	//screen_horse: предметы выбранного раздела магазина
	[HideInInspector]
	public List<int> sh_objects = new List<int>();
	[HideInInspector]
	public int sh_num;

	//армии сторон в бою
	[HideInInspector]
	public List<ClassGlobalMapUnit> global_unit_0, global_unit_1;

	/// <summary>
	/// Opens (or, with _active false, closes) window _num; every other window is switched off.
	/// While it is open the game is paused and time runs at _time, or at window_sit[_num].time when
	/// _time is 0 (0 stops the scene); the camera stays on only if window_sit[_num]._camera.
	/// The callers always pass (false, true, false) for the last three.
	/// </summary>
	public void ActivateWindow(bool _active, int _num, int _time, bool _camera, bool _pause, bool _input)
	{
		script_game.pause = _active;
		Time.timeScale = _active ? (_time > 0 ? _time : window_sit[_num].time) : 1;
		// при закрытии камера всегда включается
		script_game._camera.gameObject.SetActive(!_active || window_sit[_num]._camera);
		// Only the first component found in this order gets Activate.
		for (int i = 0; i < window.Length; i++) {
			if (i == _num) {
				window [i].gameObject.SetActive (_active);
				if (_active) {
					if (window [i].GetComponent<win_bar> ()) {
						window [i].GetComponent<win_bar> ().Activate ();
					} else if (window [i].GetComponent<win_button_opt> ()) {
						window [i].GetComponent<win_button_opt> ().Activate ();
					} else if (window [i].GetComponent<win_dialog> ()) {
						window [i].GetComponent<win_dialog> ().Activate ();
					} else if (window [i].GetComponent<win_entrance> ()) {
						window [i].GetComponent<win_entrance> ().Activate ();
					} else if (window [i].GetComponent<win_fight_loss> ()) {
						window [i].GetComponent<win_fight_loss> ().Activate ();
					} else if (window [i].GetComponent<win_fight_solders> ()) {
						window [i].GetComponent<win_fight_solders> ().Activate ();
					} else if (window [i].GetComponent<win_fight_units> ()) {
						window [i].GetComponent<win_fight_units> ().Activate ();
					} else if (window [i].GetComponent<win_global_map> ()) {
						window [i].GetComponent<win_global_map> ().Activate ();
					} else if (window [i].GetComponent<win_home> ()) {
						window [i].GetComponent<win_home> ().Activate ();
					} else if (window [i].GetComponent<win_shop_goods> ()) {
						window [i].GetComponent<win_shop_goods> ().Activate ();
					}
				}
			} else {
				window [i].gameObject.SetActive (false);
			}
		}
	}

	//выбор пункта списка
	public void SelectList(int _num)
	{
		list_index = _num;
		select_list = true;
	}

	/// <summary>
	/// Takes object _object of _objects as the selected one; past the end the last is taken, an empty
	/// list gives 0. The local scenes have one list, so _index is not needed.
	/// </summary>
	public void SelectObject(int _index, List <int> _objects, int _object)
	{
		if (_object >= _objects.Count) _object = _objects.Count - 1;
		object_index = _objects.Count > 0 ? _objects [_object] : 0;
	}

	public void LoadLevel(int _level)
	{
		// Time scale is restored to 1 before the scene change; the level reaches the Loading scene
		// through PlayerPrefs.
		Time.timeScale = 1;
		PlayerPrefs.SetInt("LoadLevel", _level);
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Puts the option buttons back at the default positions that win_button_opt stored
	/// ("&lt;name&gt;def_pos_x/y": anchorMin of a RectTransform, else localPosition).
	/// </summary>
	public void DefaultButtonOpt()
	{
		for (int i = 0; i < script_input.opt_button.Length; i++) {
			Transform b = script_input.opt_button [i];
			Vector2 pos = new Vector2 (PlayerPrefs.GetFloat (b.name + "def_pos_x"), PlayerPrefs.GetFloat (b.name + "def_pos_y"));
			RectTransform r = b.GetComponent<RectTransform> ();
			if (r) {
				// anchorMax moves with anchorMin, so the button keeps its size
				r.anchorMax += pos - r.anchorMin;
				r.anchorMin = pos;
			} else {
				b.localPosition = new Vector3 (pos.x, pos.y, b.localPosition.z);
			}
		}
	}
}
