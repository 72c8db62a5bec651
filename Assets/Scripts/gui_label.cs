using UnityEngine;

/// <summary>
/// Text label over an optional texture. With shadow set a black copy (text_shadow if given: the text
/// without rich-text tags) is drawn first, slightly offset.
/// </summary>
public class gui_label : MonoBehaviour {
	public string text, text_shadow;
	public Color color = Color.white;
	public GUIStyle gui_style = new GUIStyle();
	public Texture2D texture;
	[SerializeField]
	bool shadow;

	void OnGUI () {
		Rect r = gui_button.ScreenRect(transform);
		if (texture) GUI.DrawTexture(r, texture);
		if (shadow) {
			float s = (Screen.width + Screen.height) * 0.00015f;
			GUI.color = Color.black;
			GUI.Label(new Rect(r.x + s, r.y + s, r.width, r.height), string.IsNullOrEmpty(text_shadow) ? text : text_shadow, gui_style);
		}
		GUI.color = color;
		GUI.Label(r, text, gui_style);
		GUI.color = Color.white;
	}
}
