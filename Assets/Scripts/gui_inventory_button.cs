using UnityEngine;

/// <summary>
/// Equipment slot: shows the item texture; the caller marks the current slot with pressed.
/// </summary>
public class gui_inventory_button : gui_button {
	public Texture2D texture;
	[HideInInspector]
	public bool pressed;
	[SerializeField]
	Texture2D texture_select;

	protected override void OnGUI () {
		Click();
		if (texture) GUI.DrawTexture(rect, texture);
		if (pressed && texture_select) GUI.DrawTexture(rect, texture_select);
	}
}
