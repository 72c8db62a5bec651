/*
 * Draws its text each IMGUI pass in a rect that gui_button.ScreenRect sizes from screen fractions.
 */
using UnityEngine;

/// <summary>
/// Plain text.
/// </summary>
public class gui_text : MonoBehaviour {
	public string text;
	[SerializeField]
	GUIStyle gui_style = new GUIStyle();

	void OnGUI () {
		GUI.Label(gui_button.ScreenRect(transform), text, gui_style);
	}
}
