using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Talk with a lord (global_windows.global_unit_1), built from ClassDialog entries as win_dialog
/// does, entry 0 being the root. A button goes to its entry (dialog) and/or calls
/// global_windows.DialogFunction (function), whose positive result is the lord_answer text shown.
/// An entry with a function is a fork: when DialogDoubleFunction(function) is false the next
/// entry is shown in its place.
/// </summary>
public class gwn_dialog : MonoBehaviour 
{
[SerializeField]
private gui_button2 button_back;
[SerializeField]
private Transform button_ob;
[SerializeField]
private gui_box gui_text;
[SerializeField]
private gui_label lab_money;
[SerializeField]
private ClassDialog[] dialog;
[SerializeField]
private float button_step;
[SerializeField]
private Vector2 button_pos;
[SerializeField]
private Vector2 button_scale;
[SerializeField]
private global_windows script_windows;
[SerializeField]
private sc_language language;
private int index;
private List<gui_button2> button = new List<gui_button2>();

	void Update () 
	{
	button_back.text = language.menu_button.language[language.language].text[2];
	if (button_back.down_pressed)
	{
	button_back.down_pressed = false;
	// Back closes the window at the root or on entries flagged back, elsewhere it returns to the root.
	if (index == 0 || dialog[index].back) script_windows.ActivateWindow(false, 0);
	else LoadDialog(0);
	}
	
	for (int i = 0; i < button.Count; i++)
	{
	if (button[i].down_pressed)
	{
	button[i].down_pressed = false;
	var b = dialog[index].button[i];
	// The function runs first: functions 3, 5, 7 and 8 may open another window.
	int answer = b.function > 0 ? script_windows.DialogFunction(b.function) : 0;
	if (b.dialog > 0) LoadDialog(b.dialog);
	if (answer > 0) gui_text.text = language.lord_answer.language[language.language].text[answer];
	break;
	}
	}
	}
	
	void LoadDialog(int _index)
	{
	if (dialog[_index].function > 0 && !script_windows.DialogDoubleFunction(dialog[_index].function)) _index++;
	for (int i = 0; i < button.Count; i++) Destroy(button[i].gameObject);
	button.Clear();
	index = _index;
	for (int i = 0; i < dialog[index].button.Length; i++)
	{
	Transform t = Instantiate(button_ob);
	t.parent = transform;
	t.localPosition = new Vector3(button_pos.x, button_pos.y + button_step * i, 0f);
	t.localScale = new Vector3(button_scale.x, button_scale.y, 1f);
	gui_button2 script = t.GetComponent<gui_button2>();
	script.text = language.lord_dialog.language[language.language].text[dialog[index].button[i].name];
	button.Add(script);
	}
	// Text 0 means an entry without text; the money label shows only a positive amount.
	gui_text.text = dialog[index].text == 0 ? string.Empty : language.lord_dialog.language[language.language].text[dialog[index].text];
	lab_money.enabled = dialog[index].money > 0;
	lab_money.text = dialog[index].money.ToString();
	}
	
	public void Activate()
	{
	LoadDialog(0);
	}

}
