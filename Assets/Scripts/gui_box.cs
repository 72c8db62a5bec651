using UnityEngine;

/// <summary>
/// Text in a box.
/// </summary>
public class gui_box : MonoBehaviour {
	public string text;

	void OnGUI () {
		GUI.Box(gui_button.ScreenRect(transform), text);
	}
}
