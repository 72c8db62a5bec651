/// <summary>
/// On/off switch: a click toggles pressed and sets down_pressed.
/// </summary>
public class gui_tumbler : gui_button_active {
}
