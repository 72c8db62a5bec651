using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolling list of rows (names, tinted by colors where given). A click selects the row and reports
/// it to the hub: windows.SelectList(row) or global_windows.SelectList(row, select_index).
/// </summary>
public class gui_list : MonoBehaviour {
	public List<string> names = new List<string>();
	public List<Color> colors = new List<Color>();
	[SerializeField]
	float row_size = 0.08f;
	[SerializeField]
	Texture2D texture_select;
	[SerializeField]
	windows script_windows;
	[SerializeField]
	global_windows script_global_windows;
	[SerializeField]
	int select_index;
	int select_num;
	Vector2 scroll;

	public void Reset () {
		names.Clear();
		colors.Clear();
		select_num = 0;
		scroll = Vector2.zero;
	}

	void OnGUI () {
		Rect r = gui_button.ScreenRect(transform);
		float h = Screen.height * row_size;
		scroll = GUI.BeginScrollView(r, scroll, new Rect(0, 0, r.width, h * names.Count));
		for (int i = 0; i < names.Count; i++) {
			Rect b = new Rect(0, h * i, r.width, h);
			GUI.color = i < colors.Count ? colors[i] : Color.white;
			bool but = GUI.Button(b, names[i]);
			GUI.color = Color.white;
			if (texture_select && i == select_num) GUI.DrawTexture(b, texture_select);
			if (but) {
				select_num = i;
				if (script_windows) script_windows.SelectList(i);
				else script_global_windows.SelectList(i, select_index);
			}
		}
		GUI.EndScrollView();
	}
}
