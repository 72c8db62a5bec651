/// <summary>
/// The common caption button.
/// </summary>
public class gui_button2 : gui_button {
	// held: a click holds the button for the frame in which down_pressed is set
	public bool pressed {
		get { return down_pressed; }
	}

	// OnDisable clears the press
	public void EnabledFalse () {
		enabled = false;
	}
}
