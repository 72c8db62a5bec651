/*
 * Notice window that shows a localized message each frame. When OK is pressed it clears the press
 * and closes itself through the windows controller.
 */
using UnityEngine;

public class win_closed : MonoBehaviour
{
    [SerializeField] private gui_button2 button_ok;
    [SerializeField] private gui_label info;
    [SerializeField] private windows script_windows;
    [SerializeField] private sc_language language;

    private void Start()
    {
    }

    private void Update()
    {
        info.text = language.other_info.language[language.language].text[1];
        if (button_ok.down_pressed)
        {
            button_ok.down_pressed = false;
            script_windows.ActivateWindow(false, 0, 0, false, true, false);
        }
    }
}
