using UnityEngine;

/// <summary>
/// The touch joystick; statical keeps it in place (stored as "joystick_static").
/// </summary>
public class gui_joystick : MonoBehaviour {
	public bool statical;
}
