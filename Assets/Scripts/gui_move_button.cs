using UnityEngine;

/// <summary>
/// Marker of a control that the layout editor (win_button_opt) enables while the controls are placed.
/// </summary>
public class gui_move_button : MonoBehaviour {
}
