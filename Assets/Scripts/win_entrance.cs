/*
 * Drives a confirm dialog whose texts are looked up by script_windows.en_num in the current
 * language, and each frame shows en_money beside the player's money. Its buttons only set flags on
 * script_windows for other code to read: en_button latches true on ok and is not cleared here,
 * while en_button_back follows the back button frame by frame. Activate must run first, because
 * Update reads money from the player that Activate copies in.
 */
using UnityEngine;

public class win_entrance : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.label_1.text = this.language.other.language[this.language.language].text[1];
		this.label_0.text = this.language.entrance.language[this.language.language].text[this.script_windows.en_num];
		this.label_0.text = this.language.entrance.language[this.language.language].text[this.script_windows.en_num];
		this.info.text = this.language.entrance_info.language[this.language.language].text[this.script_windows.en_num];
		this.money.text = this.script_windows.en_money.ToString();
		this.money1.text = this.script_player.money.ToString();
		if (this.button_ok.down_pressed)
		{
			this.script_windows.en_button = true;
		}
		if (this.button_back.down_pressed)
		{
			this.script_windows.en_button_back = true;
		}
		else
		{
			this.script_windows.en_button_back = false;
		}
	}

	public void Activate()
	{
		this.script_player = this.script_windows.script_player;
	}

	[SerializeField]
	private gui_button2 button_ok;

	[SerializeField]
	private gui_button2 button_back;

	[SerializeField]
	private gui_text label_0;

	[SerializeField]
	private gui_text label_1;

	[SerializeField]
	private gui_label money;

	[SerializeField]
	private gui_label money1;

	[SerializeField]
	private gui_label info;

	[SerializeField]
	private windows script_windows;

	[SerializeField]
	private sc_language language;

	private sc_player script_player;
}
