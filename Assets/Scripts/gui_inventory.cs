using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grid of item slots; objects are indexes into sc_info.objects, scale the grid size in slots
/// (x columns, y rows). A click selects the slot and reports it to the hub's SelectObject as list select_index.
/// </summary>
public class gui_inventory : MonoBehaviour {
	public List<int> objects = new List<int>();
	public Vector2 scale = new Vector2(4f, 1f);
	[SerializeField]
	Vector2 slot_size = new Vector2(0.1f, 0.1f);
	[SerializeField]
	Texture2D texture_select;
	[SerializeField]
	int select_index;
	[SerializeField]
	sc_info script_info;
	[SerializeField]
	sc_language language;
	[SerializeField]
	windows script_windows;
	[SerializeField]
	global_windows script_global_windows;
	int select_num;
	Vector2 scroll;

	public void Reset () {
		select_num = 0;
		scroll = Vector2.zero;
	}

	// sends the current slot to the hub again
	public void SelectObject () {
		if (script_windows) script_windows.SelectObject(select_index, objects, select_num);
		else script_global_windows.SelectObject(select_index, objects, select_num);
	}

	// by item type, then by index
	public void Sort () {
		objects.Sort((a, b) => script_info.objects[a].type != script_info.objects[b].type ? script_info.objects[a].type.CompareTo(script_info.objects[b].type) : a.CompareTo(b));
	}

	void OnGUI () {
		Vector2 slot = new Vector2(Screen.width * slot_size.x, Screen.height * slot_size.y);
		int columns = (int)scale.x;
		// the list may have shrunk since the click
		if (select_num >= objects.Count) select_num = objects.Count - 1;
		scroll = GUI.BeginScrollView(gui_button.ScreenRect(transform), scroll, new Rect(0, 0, slot.x * scale.x, slot.y * scale.y));
		for (int i = 0; i < objects.Count; i++) {
			var item = script_info.objects[objects[i]];
			Rect rect = new Rect(slot.x * (i % columns), slot.y * (i / columns), slot.x, slot.y);
			if (GUI.Button(rect, language.object_name.language[language.language].text[item.name_index])) {
				select_num = i;
				SelectObject();
			}
			if (item.image) GUI.DrawTexture(rect, item.image);
			if (texture_select && i == select_num) GUI.DrawTexture(rect, texture_select);
		}
		GUI.EndScrollView();
	}
}
