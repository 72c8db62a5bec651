/*
 * Offers a larger backpack. Each frame it shows the texts, the price and the player's money.
 * Confirming with enough money charges the price, raises max_inventory to 18, closes the window
 * and saves.
 */
using UnityEngine;

public class win_backpack : MonoBehaviour
{
    [SerializeField] private gui_button2 button_back;
    [SerializeField] private gui_button2 button_ok;
    [SerializeField] private gui_text label;
    [SerializeField] private gui_label label1;
    [SerializeField] private gui_label label2;
    [SerializeField] private gui_label money;
    [SerializeField] private gui_label info;
    [SerializeField] private int price;
    [SerializeField] private windows script_windows;
    [SerializeField] private sc_player script_player;
    [SerializeField] private sc_language language;

    private void Start()
    {
    }

    private void Update()
    {
        label.text = language.home.language[language.language].text[2];
        label1.text = language.other.language[language.language].text[4];
        label2.text = price.ToString();
        money.text = script_player.money.ToString();
        info.text = language.other_info.language[language.language].text[2];
        if (button_back.down_pressed)
        {
            script_windows.ActivateWindow(false, 0, 0, false, true, false);
        }

        // With too little money, OK is ignored and no message is shown. The new cap is set on
        // sc_player and also stored under the PlayerPrefs key max_inventory.
        if (button_ok.down_pressed && script_player.money >= price)
        {
            script_player.AddMoney(-price, true);
            script_player.max_inventory = 18;
            PlayerPrefs.SetInt("max_inventory", 18);
            script_windows.ActivateWindow(false, 0, 0, false, true, false);
            script_player.GetComponent<sc_game>().Save();
        }
    }
}
