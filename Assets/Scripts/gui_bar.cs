using UnityEngine;

/// <summary>
/// Progress bar: the fill is count_1 of count_0 (max) wide, with text over it.
/// </summary>
public class gui_bar : MonoBehaviour {
	public string text;
	public float count_0, count_1;
	[SerializeField]
	Texture2D texture_back, texture_bar;
	[SerializeField]
	GUIStyle gui_style = new GUIStyle();

	void OnGUI () {
		Rect r = gui_button.ScreenRect(transform);
		if (texture_back) GUI.DrawTexture(r, texture_back);
		if (texture_bar) GUI.DrawTexture(new Rect(r.x, r.y, r.width * Mathf.Clamp(count_1 / count_0, 0f, 1f), r.height), texture_bar);
		GUI.Label(r, text, gui_style);
	}
}
