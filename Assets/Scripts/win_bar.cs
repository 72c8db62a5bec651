/*
 * Bar window. Activate fills the gui_inventory with the configured objects and selects the first
 * one. Update buys the item at script_windows.object_index, charges its price, and adds its
 * info[0] value to satiety, health and stamina alike before closing and saving.
 */
using System.Collections.Generic;
using UnityEngine;

public class win_bar : MonoBehaviour
{
    [SerializeField] private gui_button2 button_back;
    [SerializeField] private gui_button2 button_buy;
    [SerializeField] private gui_label money;
    [SerializeField] private gui_inventory inventory;
    [SerializeField] private windows script_windows;
    [SerializeField] private sc_language language;
    [SerializeField] private sc_player script_player;
    [SerializeField] private sc_info script_info;
    [SerializeField] private List<int> objects = new List<int>();

    private void Start()
    {
    }

    private void Update()
    {
        money.text = script_player.money.ToString();
        button_buy.text = language.other.language[language.language].text[19];
        // Index 0 can never be bought, even with enough money. The price is read before the index
        // test, so object_index must be a valid sc_info index.
        if (button_buy.down_pressed && script_player.money >= script_info.objects[script_windows.object_index].price &&
            script_windows.object_index > 0)
        {
            script_player.AddMoney(-script_info.objects[script_windows.object_index].price, true);
            script_player.AddSatiety((int)script_info.objects[script_windows.object_index].info[0]);
            script_player.AddHealth((int)script_info.objects[script_windows.object_index].info[0]);
            script_player.AddStamina((int)script_info.objects[script_windows.object_index].info[0]);
            script_windows.ActivateWindow(false, 0, 0, false, true, false);
            script_player.GetComponent<sc_game>().Save();
        }

        if (button_back.down_pressed)
        {
            script_windows.ActivateWindow(false, 0, 0, false, true, false);
        }
    }

    public void Activate()
    {
        inventory.Reset();
        inventory.objects = Functions.ReturnList(objects);
        inventory.Sort();
        // scale.y becomes count / scale.x + 1 in float arithmetic, so 7 items with scale.x 3 gives
        // about 3.33.
        inventory.scale.y = inventory.objects.Count / inventory.scale.x + 1f;
        script_windows.SelectObject(0, inventory.objects, 0);
    }
}
