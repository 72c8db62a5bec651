using UnityEngine;

/// <summary>
/// IMGUI button, the base of the other buttons. Its rect is localPosition/localScale as fractions of the
/// screen. A click sets down_pressed, which holds through the next Updates and is cleared in LateUpdate.
/// </summary>
public class gui_button : MonoBehaviour {
	public string text;
	[HideInInspector]
	public bool down_pressed;
	int frame;

	public static Rect ScreenRect (Transform t) {
		return new Rect(Screen.width * t.localPosition.x, Screen.height * t.localPosition.y, Screen.width * t.localScale.x, Screen.height * t.localScale.y);
	}

	protected Rect rect {
		get { return ScreenRect(transform); }
	}

	protected virtual void OnGUI () {
		Click();
	}

	// true in the frame of the click
	protected bool Click () {
		if (!GUI.Button(rect, text)) return false;
		down_pressed = true;
		frame = Time.frameCount;
		return true;
	}

	// OnGUI comes after LateUpdate, so the press is cleared only after a whole frame of Updates saw it
	protected void LateUpdate () {
		if (frame != Time.frameCount) down_pressed = false;
	}

	// a disabled button keeps no press for the frame it is enabled again
	protected void OnDisable () {
		down_pressed = false;
	}
}
