/// <summary>
/// A bare caption button (the main menu buttons of the global map).
/// </summary>
public class gui_button_empty : gui_button {
}
