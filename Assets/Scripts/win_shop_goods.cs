using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Goods shop: lists the stock handed over by win_goodsman or win_doctor (or, with sh_objects, the
/// armourer's category that win_armorman hands to the hub) and sells the chosen item into the
/// player's inventory.
/// </summary>
public class win_shop_goods : MonoBehaviour {
	[SerializeField] private gui_button2 button_back;
	[SerializeField] private gui_button2 button_buy;
	[SerializeField] private gui_label money;
	[SerializeField] private gui_inventory inventory;
	[SerializeField] private windows script_windows;
	[SerializeField] private sc_language language;
	[SerializeField] private sc_player script_player;
	[SerializeField] private sc_info script_info;
	[SerializeField] private bool sh_objects;
	[HideInInspector] public List<int> objects = new List<int>();

	void Update () {
		money.text = script_player.money.ToString();
		button_buy.text = language.other.language[language.language].text[19];
		// Item 0 is nothing. A full inventory opens help 1, as win_addtoinventory does.
		if (button_buy.down_pressed && script_windows.object_index > 0 && script_player.money >= script_info.objects[script_windows.object_index].price) {
			if (script_player.inventory.Count < script_player.max_inventory) {
				script_player.AddMoney(-script_info.objects[script_windows.object_index].price, true);
				script_player.inventory.Add(script_windows.object_index);
				script_windows.ActivateWindow(false, 0, 0, false, true, false);
				script_player.GetComponent<sc_game>().Save();
			} else {
				script_windows.helpbox.Activate(1);
			}
		}
		if (button_back.down_pressed)
			script_windows.ActivateWindow(false, 0, 0, false, true, false);
	}

	/// <summary>
	/// Fills the grid with the stock and selects the first item, as win_bar does.
	/// </summary>
	public void Activate()
	{
		inventory.Reset();
		inventory.objects = Functions.ReturnList(sh_objects ? script_windows.sh_objects : objects);
		inventory.Sort();
		inventory.scale.y = inventory.objects.Count / inventory.scale.x + 1f;
		script_windows.SelectObject(0, inventory.objects, 0);
	}
}
