/*
 * Doctor menu that refreshes its localized title and button texts each frame. Back closes it,
 * button 0 opens window 18, and button 1 hands sc_doctor's objects to the goods shop and opens
 * window 19.
 */
using UnityEngine;

public class win_doctor : MonoBehaviour
{
    [SerializeField] private gui_button2 button_back;
    [SerializeField] private gui_text label;
    [SerializeField] private gui_button2[] button;
    [SerializeField] private windows script_windows;
    [SerializeField] private sc_language language;
    [SerializeField] private sc_doctor script_doctor;
    [SerializeField] private win_shop_goods shop_goods;

    private void Start()
    {
    }

    private void Update()
    {
        label.text = language.entrance.language[language.language].text[6];
        if (button_back.down_pressed)
        {
            script_windows.ActivateWindow(false, 0, 0, false, true, false);
        }

        for (int i = 0; i < button.Length; i++)
        {
            button[i].text = language.doctor.language[language.language].text[i];
            if (button[i].down_pressed)
            {
                if (i == 0)
                {
                    script_windows.ActivateWindow(true, 18, 0, false, true, false);
                }

                if (i == 1)
                {
                    // The goods list is assigned before window 19 opens so it shows the doctor's
                    // stock. Buttons past index 1 only show text.
                    shop_goods.objects = script_doctor.objects;
                    script_windows.ActivateWindow(true, 19, 0, false, true, false);
                }
            }
        }
    }
}
