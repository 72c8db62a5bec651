using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The title text over a scrolling list of the buildings (towns) of every clan in clan, one row each.
/// A click selects clan row select_num and its building select_num2.
/// </summary>
public class gui_clan_towns : MonoBehaviour {
	public List<ClassClan> clan = new List<ClassClan>();
	[HideInInspector]
	public int select_num, select_num2;
	public string text;
	[SerializeField]
	float row_size = 0.08f;
	[SerializeField]
	Texture2D texture_select;
	[SerializeField]
	GUIStyle gui_style = new GUIStyle();
	Vector2 scroll;

	public void Reset () {
		clan.Clear();
		select_num = 0;
		select_num2 = 0;
		scroll = Vector2.zero;
	}

	void OnGUI () {
		Rect r = gui_button.ScreenRect(transform);
		float h = Screen.height * row_size;
		int n = 0;
		for (int i = 0; i < clan.Count; i++) n += clan[i].building.Count;
		GUI.Label(new Rect(r.x, r.y, r.width, h), text, gui_style);
		scroll = GUI.BeginScrollView(new Rect(r.x, r.y + h, r.width, r.height - h), scroll, new Rect(0, 0, r.width, h * n));
		n = 0;
		for (int i = 0; i < clan.Count; i++) {
			for (int j = 0; j < clan[i].building.Count; j++, n++) {
				Rect b = new Rect(0, h * n, r.width, h);
				if (GUI.Button(b, clan[i].nation + " " + (j + 1))) {
					select_num = i;
					select_num2 = j;
				}
				if (texture_select && i == select_num && j == select_num2) GUI.DrawTexture(b, texture_select);
			}
		}
		GUI.EndScrollView();
	}
}
