/*
 * Shows one mail message. On every frame the label is built from the sender clan's localized name,
 * the gwn_mail text at mail_index and the sending unit's name, all read from script_windows.mail.
 * Back closes the window through ActivateWindow(false, …).
 */
using UnityEngine;

public class gwn_mail : MonoBehaviour 
{
[SerializeField]
private gui_button2 button_back;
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
		ClassClan mail_clan = script_info.clan[script_windows.mail.clan];
		// The clan index from the mail selects both the clan and its localized name.
		string clan_name = language.clan_name.language[language.language].text[script_windows.mail.clan];
		string unit_name = script_windows.mail.unit.global_unit.name_text;
		
		button_back.text = language.menu_button.language[language.language].text[2];
		// The label uses rich-text color tags, and text_shadow gets the same words without the
		// tags.
		label.text = "<color=blue>"+clan_name+"</color> "+language.gwn_mail.language[language.language].text[script_windows.mail_index]+" <color=green>"+unit_name+"</color>";
		label.text_shadow = clan_name+" "+language.gwn_mail.language[language.language].text[script_windows.mail_index]+" "+unit_name;
		
		if (button_back && button_back.down_pressed)
		{
		button_back.down_pressed = false;
		script_windows.ActivateWindow(false, 0, 0, true);
		}
	}
}
