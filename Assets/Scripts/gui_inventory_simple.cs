using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Grid of shop slots (image, caption text_0, or the price when text_0 is empty); scale is the grid
/// size in slots (x columns, y rows). A click sets select and select_num.
/// </summary>
public class gui_inventory_simple : MonoBehaviour {
	public List<ClassISObject> objects = new List<ClassISObject>();
	public Vector2 scale = new Vector2(4f, 1f);
	[HideInInspector]
	public bool select;
	[HideInInspector]
	public int select_num;
	[SerializeField]
	Vector2 slot_size = new Vector2(0.1f, 0.1f);
	[SerializeField]
	Texture2D texture_select;
	Vector2 scroll;

	// cheapest first; equal prices keep their order
	public void Sort2 () {
		objects = objects.OrderBy(o => o.price).ToList();
	}

	void OnGUI () {
		Vector2 s = new Vector2(Screen.width * slot_size.x, Screen.height * slot_size.y);
		int c = (int)scale.x;
		scroll = GUI.BeginScrollView(gui_button.ScreenRect(transform), scroll, new Rect(0, 0, s.x * scale.x, s.y * scale.y));
		for (int i = 0; i < objects.Count; i++) {
			Rect b = new Rect(s.x * (i % c), s.y * (i / c), s.x, s.y);
			if (objects[i].image) GUI.DrawTexture(b, objects[i].image);
			if (GUI.Button(b, string.IsNullOrEmpty(objects[i].text_0) ? objects[i].price.ToString() : objects[i].text_0)) {
				select = true;
				select_num = i;
			}
			if (texture_select && i == select_num) GUI.DrawTexture(b, texture_select);
		}
		GUI.EndScrollView();
	}
}
