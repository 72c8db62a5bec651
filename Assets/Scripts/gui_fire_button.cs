using UnityEngine;

/// <summary>
/// The touch fire button; radius_max 0 keeps it in place (stored as "fire_static").
/// </summary>
public class gui_fire_button : MonoBehaviour {
	public float radius_max = 1;
}
