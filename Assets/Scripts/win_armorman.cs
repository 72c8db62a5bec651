/*
 * Menu for one armor shop, chosen by type. Each frame it refreshes the localized title and button
 * texts. A pressed category button hands that category's item list from sc_armor_man to the
 * windows controller and opens window 4.
 */
using UnityEngine;

public class win_armorman : MonoBehaviour
{
    [SerializeField] private gui_button2 button_back;
    [SerializeField] private gui_button2 button_sale;
    [SerializeField] private gui_text label;
    [SerializeField] private gui_button2[] button;
    [SerializeField] private windows script_windows;
    [SerializeField] private sc_language language;
    [SerializeField] private sc_body_screen body_screen;
    [SerializeField] private sc_armor_man script_armorman;
    [SerializeField] private int type;

    private void Start()
    {
    }

    private void Update()
    {
        label.text = language.shop_name.language[language.language].text[type];
        button_sale.text = language.other.language[language.language].text[7];
        for (int i = 0; i < button.Length; i++)
        {
            button[i].text = language.shop_objects[type].language[language.language].text[i];
            if (button[i].down_pressed)
            {
                // The list goes through Functions.ReturnList, the selection starts at item 0, and
                // sh_num records the category before the window opens.
                script_windows.sh_objects = Functions.ReturnList(script_armorman.objects[i].value);
                script_windows.object_index = 0;
                script_windows.sh_num = i;
                script_windows.ActivateWindow(true, 4, 0, false, true, false);
            }
        }

        if (button_back.down_pressed)
        {
            // Back closes the window and Sale opens window 7.
            script_windows.ActivateWindow(false, 0, 0, false, true, false);
        }

        if (button_sale.down_pressed)
        {
            script_windows.ActivateWindow(true, 7, 0, false, true, false);
        }
    }
}
