using UnityEngine;

/// <summary>
/// Touch button of InputManager: pressed while held, down_pressed in the first frame of the hold.
/// </summary>
public class Button0 : gui_button {
	bool pressed;

	protected override void OnGUI () {
		bool b = GUI.RepeatButton(rect, text);
		down_pressed = b && !pressed;
		pressed = b;
	}

	public bool IsDownPressed () {
		return down_pressed;
	}

	public bool IsPressed () {
		return pressed;
	}
}
