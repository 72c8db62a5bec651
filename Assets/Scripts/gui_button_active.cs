using UnityEngine;

/// <summary>
/// A button with an on state: a click toggles pressed; callers may set pressed themselves (radio groups).
/// </summary>
public class gui_button_active : gui_button {
	[HideInInspector]
	public bool pressed;
	[SerializeField]
	Texture2D texture_active;

	protected override void OnGUI () {
		if (Click()) pressed = !pressed;
		if (pressed && texture_active) GUI.DrawTexture(rect, texture_active);
	}
}
