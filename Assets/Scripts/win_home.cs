/*
 * Runs the home menu, whose three buttons open windows 10, 12 and 25 with localized captions,
 * while back closes the menu. Activate disables the third button when the max_inventory value in
 * PlayerPrefs is 18.
 */
using UnityEngine;

public class win_home : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.label.text = this.language.other.language[this.language.language].text[10];
		if (this.button_back.down_pressed)
		{
			this.script_windows.ActivateWindow(false, 0, 0, false, true, false);
		}
		for (int i = 0; i < this.button.Length; i++)
		{
			this.button[i].text = this.language.home.language[this.language.language].text[i];
			if (this.button[i].down_pressed)
			{
				if (i == 0)
				{
					this.script_windows.ActivateWindow(true, 10, 0, false, true, false);
				}
				if (i == 1)
				{
					this.script_windows.ActivateWindow(true, 12, 0, false, true, false);
				}
				if (i == 2)
				{
					this.script_windows.ActivateWindow(true, 25, 0, false, true, false);
					// Only this button clears its press after opening, so window 25 is requested
					// once per press.
					this.button[i].down_pressed = false;
				}
			}
		}
	}

	public void Activate()
	{
		if (PlayerPrefs.GetInt("max_inventory") == 18)
		{
			this.button[2].enabled = false;
		}
	}

	[SerializeField]
	private gui_button2 button_back;

	[SerializeField]
	private gui_text label;

	[SerializeField]
	private gui_button2[] button;

	[SerializeField]
	private windows script_windows;

	[SerializeField]
	private sc_language language;
}
