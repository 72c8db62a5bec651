using UnityEngine;

/// <summary>
/// The input controls of a local scene: the control sets, the option buttons that win_button_opt
/// places, the fire button, the joystick and the loading bar.
/// </summary>
public class sc_input : MonoBehaviour {
	public Transform[] opt_button;
	public Transform input_man, input_cpectator, input_horse, input_buttons2;
	public Transform ui_but_defence1, ui_but_defence2, ui_but_dismount;
	public gui_fire_button but_fire;
	public gui_joystick joystick;
	//полоса загрузки
	public Transform bar, bar_tarhsform;
	public gui_text text_bar;
}
