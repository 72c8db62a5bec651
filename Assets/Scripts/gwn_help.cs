/*
 * Shows a help or message window. The label joins help_text_0, the localized gwn_help entry at
 * help_index and help_text_1, all of which the caller sets on script_windows beforehand. Both
 * buttons clear the prefix and suffix so the next message starts without them. button_ok can be
 * absent, in which case only the back path runs.
 */
using UnityEngine;

public class gwn_help : MonoBehaviour 
{
[SerializeField]
private gui_button2 button_back;
[SerializeField]
private gui_button2 button_ok;
[SerializeField]
private gui_label label;
[SerializeField]
private global_windows script_windows;
[SerializeField]
private sc_info script_info;
[SerializeField]
private sc_language language;


	void Start () 
	{
	
	}
	
	void Update ()
	{
	button_back.text = language.menu_button.language[language.language].text[2];
	
	if (button_ok)
	{
	button_ok.text = language.menu_button.language[language.language].text[0];
	}
	
	label.text = script_windows.help_text_0+language.gwn_help.language[language.language].text[script_windows.help_index]+script_windows.help_text_1;
	
	if (button_back && button_back.down_pressed)
	{
	script_windows.help_text_0 = string.Empty;
	script_windows.help_text_1 = string.Empty;
	button_back.down_pressed = false;
	
	// When back_level is 14, Back reopens window 14 and resets back_level to -1. Otherwise, if
	// add_level is set, the history is cleared and window 24 is opened; in any other case Back is
	// called.
	if (script_windows.back_level == 14)
	{
	script_windows.ActivateWindow(true, script_windows.back_level, 0, true);
	script_windows.back_level = -1;
	}
	else{
	if (script_info.add_level)
	{
	script_windows.history.Clear();
	script_windows.ActivateWindow(true, 24, 0, true);
	}
	else{
	script_windows.Back();
	}
	}
	}
	if (button_ok && button_ok.down_pressed)
	{
	script_windows.help_text_0 = string.Empty;
	script_windows.help_text_1 = string.Empty;
	button_ok.down_pressed = false;
	// OK sets apply so that the window which asked for confirmation can act on apply_index. It
	// then closes and returns to back_level when that is 0 or more.
	script_windows.apply = true;
	script_windows.ActivateWindow(false, 0, 0, true);
	
	if (script_windows.back_level >= 0)
	{
	script_windows.ActivateWindow(true, script_windows.back_level, 0, true);
	script_windows.back_level = -1;
	}
	}
	}
	
}
