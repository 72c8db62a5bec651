/*
 * Shows one help text, picked by script_windows.help_simple_index in the current language, and
 * hides its own object when the back button is pressed.
 */
using UnityEngine;

public class gwn_help_simple : MonoBehaviour 
{
[SerializeField]
private gui_button2 button_back;
[SerializeField]
private gui_label info;
[SerializeField]
private global_windows script_windows;
[SerializeField]
private sc_language language;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	button_back.text = language.menu_button.language[language.language].text[2];
	// The text is read again every frame, so changing help_simple_index while the window is open
	// updates it.
	info.text = language.gwn_help_simple.language[language.language].text[script_windows.help_simple_index];
	
	if (button_back && button_back.down_pressed)
	{
	button_back.down_pressed = false;
	// Closing only hides this object and does not touch the window history.
	gameObject.active = false;
	}
	}
}
