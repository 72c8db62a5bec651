/*
 * Stats window. On every frame it redraws five localized labels and five bars for fame, respect,
 * throne, spirit and lord_support, each measured against a fixed maximum of 1000. Back returns
 * through script_windows.Back.
 */
using UnityEngine;

public class gwn_info : MonoBehaviour 
{
[SerializeField]
private gui_button2 button_back;
[SerializeField]
private gui_label[] label;
[SerializeField]
private gui_bar[] bar;
[SerializeField]
private global_windows script_windows;
[SerializeField]
private sc_language language;
[SerializeField]
private sc_info script_info;


	void Start () 
	{
	
	}
	
	void Update () 
	{
	button_back.text = language.menu_button.language[language.language].text[2];
	label[0].text = language.gwn_info.language[language.language].text[0];
	label[1].text = language.gwn_info.language[language.language].text[1];
	label[2].text = language.gwn_info.language[language.language].text[2];
	label[3].text = language.gwn_info.language[language.language].text[3];
	// The fifth label takes text entry 8, not 4.
	label[4].text = language.gwn_info.language[language.language].text[8];
	// Bar text reads "value/1000", so fame 250 shows "250/1000". count_1 holds the current value
	// and count_0 the maximum used to fill the bar.
	bar[0].text = script_info.fame+"/"+1000;
	bar[1].text = script_info.respect+"/"+1000;
	bar[2].text = script_info.throne+"/"+1000;
	bar[3].text = script_info.spirit+"/"+1000;
	bar[4].text = script_info.lord_support+"/"+1000;
	bar[0].count_1 = script_info.fame;
	bar[0].count_0 = 1000;
	bar[1].count_1 = script_info.respect;
	bar[1].count_0 = 1000;
	bar[2].count_1 = script_info.throne;
	bar[2].count_0 = 1000;
	bar[3].count_1 = script_info.spirit;
	bar[3].count_0 = 1000;
	bar[4].count_1 = script_info.lord_support;
	bar[4].count_0 = 1000;
	
	if (button_back.down_pressed)
	{
	button_back.down_pressed = false;
	script_windows.Back();
	}
	}
}
