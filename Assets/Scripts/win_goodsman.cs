/*
 * Runs the goodsman menu: back closes the window, button 0 hands the goodsman's objects to the
 * goods shop and opens window 19, and button 1 opens window 7.
 */
using UnityEngine;

public class win_goodsman : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.label.text = this.language.entrance.language[this.language.language].text[7];
		if (this.button_back.down_pressed)
		{
			this.script_windows.ActivateWindow(false, 0, 0, false, true, false);
		}
		this.button[0].text = this.language.other.language[this.language.language].text[5];
		this.button[1].text = this.language.other.language[this.language.language].text[7];
		for (int i = 0; i < this.button.Length; i++)
		{
			if (this.button[i].down_pressed)
			{
				if (i == 0)
				{
					// Assigned before the window is requested, so the shop already holds this list
					// when it opens.
					this.shop_goods.objects = this.script_goodsman.objects;
					this.script_windows.ActivateWindow(true, 19, 0, false, true, false);
				}
				else if (i == 1)
				{
					this.script_windows.ActivateWindow(true, 7, 0, false, true, false);
				}
			}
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

	[SerializeField]
	private sc_goodsman script_goodsman;

	[SerializeField]
	private win_shop_goods shop_goods;
}
