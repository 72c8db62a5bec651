/*
 * Mirrors the player's health, satiety and stamina into three bars and localizes the labels every
 * frame, and the back button closes the window. Update reads the language that Start takes from
 * the windows script.
 */
using UnityEngine;

public class win_health : MonoBehaviour
{
	private void Start()
	{
		// This replaces the serialized language reference with the windows script's one.
		this.language = this.script_windows.language;
	}

	private void Update()
	{
		// Health shows as a percentage: 100 / (max / health). Example: 40 of 80 shows 50. Satiety
		// and stamina show divided by 10, truncated.
		this.bar[0].text = (int)(100f / ((float)this.script_player.script_man.health_max / this.script_player.script_man.health)) + "/" + 100;
		// Each bar gets the raw current value in count_1 and the raw maximum in count_0, unlike
		// the scaled text above it.
		this.bar[0].count_1 = this.script_player.script_man.health;
		this.bar[0].count_0 = this.script_player.script_man.health_max;
		this.bar[1].text = this.script_player.satiety / 10 + "/" + this.script_player.satiety_max / 10;
		this.bar[1].count_1 = this.script_player.satiety;
		this.bar[1].count_0 = this.script_player.satiety_max;
		this.bar[2].text = (int)(this.script_player.stamina / 10f) + "/" + this.script_player.stamina_max / 10;
		this.bar[2].count_1 = this.script_player.stamina;
		this.bar[2].count_0 = this.script_player.stamina_max;
		// Label i takes health text i, so the health table needs at least as many entries as there
		// are labels.
		for (int i = 0; i < this.label.Length; i++)
		{
			this.label[i].text = this.language.health.language[this.language.language].text[i];
		}
		if (this.button_back.down_pressed)
		{
			this.script_windows.ActivateWindow(false, 0, 0, false, true, false);
		}
	}

	[SerializeField]
	private gui_button2 button_back;

	[SerializeField]
	private gui_text[] label;

	[SerializeField]
	private gui_bar[] bar;

	[SerializeField]
	private windows script_windows;

	[SerializeField]
	private sc_player script_player;

	[SerializeField]
	private sc_language language;
}
