using UnityEngine;

/// <summary>
/// A canvas (UI) button; Enabled shows or hides it.
/// </summary>
public class gui_convas_button : MonoBehaviour {
	public void Enabled (bool _active) {
		gameObject.SetActive(_active);
	}
}
