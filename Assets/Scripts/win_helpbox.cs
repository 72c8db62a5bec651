/*
 * Shows a help text picked by the index passed to Activate, which also makes the box visible; the
 * back or background button hides it again, and the text refreshes each frame in the current
 * language.
 */
using UnityEngine;

public class win_helpbox : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.info.text = this.language.helpbox.language[this.language.language].text[this.info_num];
		if (this.button_back.down_pressed || this.button_backround.down_pressed)
		{
			base.gameObject.SetActive(false);
		}
	}

	public void Activate(int _index)
	{
		base.gameObject.SetActive(true);
		this.info_num = _index;
	}

	[SerializeField]
	private gui_button2 button_backround;

	[SerializeField]
	private gui_button2 button_back;

	[SerializeField]
	private gui_label info;

	[SerializeField]
	private sc_language language;

	private int info_num;
}
