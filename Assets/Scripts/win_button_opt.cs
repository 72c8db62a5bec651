/*
 * Lets the player rearrange and configure the on-screen touch controls. Activate records the
 * default button positions once, remembers which input panels were visible, and shows every panel
 * with the moving components on and the normal buttons off. It also hides the other elements.
 * DeActivate restores the remembered visibility and the normal buttons. SaveButton writes each
 * opt_button position and both tumbler states to PlayerPrefs, while the tumblers change the fire
 * button and joystick at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class win_button_opt : MonoBehaviour
{
    [SerializeField] private windows script_windows;
    [SerializeField] private gui_button2 but_back;
    [SerializeField] private gui_button2 but_save;
    [SerializeField] private gui_button2 but_default;
    [SerializeField] private gui_tumbler tumbler_fire;
    [SerializeField] private gui_tumbler tumbler_joystick;
    [SerializeField] private gui_box info;
    [SerializeField] private Transform[] deactivate_elements;
    [SerializeField] private Button[] deactivate_buttons;
    /// <summary>
    /// These hold each panel's visibility as captured by ActivateInput for DeActivateInput to
    /// restore. Without a prior Activate, they restore every panel as hidden.
    /// </summary>
    private bool activate_input_man;
    private bool activate_input_spectator;
    private bool activate_input_horse;
    private bool activate_input2;
    private bool activate_defence;

    private void Start()
    {
        // Texts are set only once here, so a later language change does not update them.
        info.text = script_windows.language.menu_options.language[script_windows.language.language].text[29];
        but_default.text = script_windows.language.menu_options.language[script_windows.language.language].text[26];
        tumbler_fire.text = script_windows.language.menu_options.language[script_windows.language.language].text[28];
        tumbler_joystick.text = script_windows.language.menu_options.language[script_windows.language.language].text[27];
        but_save.text = script_windows.language.game_menu.language[script_windows.language.language].text[1];
    }

    private void Update()
    {
        if (but_back.down_pressed)
        {
            // Each press flag is cleared after handling so the action does not repeat while the
            // flag stays set.
            but_back.down_pressed = false;
            // Input is restored before the window closes so the controls return to normal play.
            DeActivate();
            script_windows.ActivateWindow(false, 0, 0, false, true, false);
        }

        if (but_default.down_pressed)
        {
            but_default.down_pressed = false;
            script_windows.DefaultButtonOpt();
        }

        if (but_save.down_pressed)
        {
            but_save.down_pressed = false;
            SaveButton();
        }

        if (tumbler_fire.down_pressed)
        {
            tumbler_fire.down_pressed = false;
            if (tumbler_fire.pressed)
            {
                // A pressed fire tumbler sets radius_max to 0 and an unpressed one sets 1.
                // Activate reads this back by checking for exactly 1.
                script_windows.script_input.but_fire.radius_max = 0f;
            }
            else
            {
                script_windows.script_input.but_fire.radius_max = 1f;
            }
        }

        if (tumbler_joystick.down_pressed)
        {
            tumbler_joystick.down_pressed = false;
            // The joystick's statical flag mirrors the tumbler directly.
            script_windows.script_input.joystick.statical = tumbler_joystick.pressed;
        }
    }

    public void Activate()
    {
        // Defaults are captured before any editing, so the def_ keys hold the untouched layout.
        StartSaveButton();
        ActivateInput();
        DeactivateElements(false);
        // Any radius_max other than exactly 1 shows the fire tumbler as pressed.
        if (script_windows.script_input.but_fire.radius_max == 1f)
        {
            tumbler_fire.pressed = false;
        }
        else
        {
            tumbler_fire.pressed = true;
        }

        tumbler_joystick.pressed = script_windows.script_input.joystick.statical;
    }

    public void DeActivate()
    {
        DeActivateInput();
    }

    /// <summary>
    /// Saves each button under its name plus pos_x and pos_y. A RectTransform button stores
    /// anchorMin and any other stores localPosition. def_ keys are not touched, and two buttons
    /// with the same name share keys, with the later one winning.
    /// </summary>
    public void SaveButton()
    {
        for (int i = 0; i < script_windows.script_input.opt_button.Length; i++)
        {
            if (script_windows.script_input.opt_button[i].GetComponent<RectTransform>())
            {
                PlayerPrefs.SetFloat(script_windows.script_input.opt_button[i].name + "pos_x",
                    script_windows.script_input.opt_button[i].GetComponent<RectTransform>().anchorMin.x);
                PlayerPrefs.SetFloat(script_windows.script_input.opt_button[i].name + "pos_y",
                    script_windows.script_input.opt_button[i].GetComponent<RectTransform>().anchorMin.y);
            }
            else
            {
                PlayerPrefs.SetFloat(script_windows.script_input.opt_button[i].name + "pos_x",
                    script_windows.script_input.opt_button[i].localPosition.x);
                PlayerPrefs.SetFloat(script_windows.script_input.opt_button[i].name + "pos_y",
                    script_windows.script_input.opt_button[i].localPosition.y);
            }
        }

        // Tumbler states are stored as 1 or 0 under fire_static and joystick_static.
        if (tumbler_fire.pressed)
        {
            PlayerPrefs.SetInt("fire_static", 1);
        }
        else
        {
            PlayerPrefs.SetInt("fire_static", 0);
        }

        if (tumbler_joystick.pressed)
        {
            PlayerPrefs.SetInt("joystick_static", 1);
        }
        else
        {
            PlayerPrefs.SetInt("joystick_static", 0);
        }
    }

    public void StartSaveButton()
    {
        for (int i = 0; i < script_windows.script_input.opt_button.Length; i++)
        {
            // The button_ plus name flag makes this a one-time capture per name. For a button
            // named fire, the first call writes firepos_x, firepos_y, firedef_pos_x, firedef_pos_y
            // and button_fire. Later calls skip it.
            if (!PlayerPrefs.HasKey("button_" + script_windows.script_input.opt_button[i].name))
            {
                if (script_windows.script_input.opt_button[i].GetComponent<RectTransform>())
                {
                    PlayerPrefs.SetFloat(script_windows.script_input.opt_button[i].name + "pos_x",
                        script_windows.script_input.opt_button[i].GetComponent<RectTransform>().anchorMin.x);
                    PlayerPrefs.SetFloat(script_windows.script_input.opt_button[i].name + "pos_y",
                        script_windows.script_input.opt_button[i].GetComponent<RectTransform>().anchorMin.y);
                    PlayerPrefs.SetFloat(script_windows.script_input.opt_button[i].name + "def_pos_x",
                        script_windows.script_input.opt_button[i].GetComponent<RectTransform>().anchorMin.x);
                    PlayerPrefs.SetFloat(script_windows.script_input.opt_button[i].name + "def_pos_y",
                        script_windows.script_input.opt_button[i].GetComponent<RectTransform>().anchorMin.y);
                }
                else
                {
                    PlayerPrefs.SetFloat(script_windows.script_input.opt_button[i].name + "pos_x",
                        script_windows.script_input.opt_button[i].localPosition.x);
                    PlayerPrefs.SetFloat(script_windows.script_input.opt_button[i].name + "pos_y",
                        script_windows.script_input.opt_button[i].localPosition.y);
                    PlayerPrefs.SetFloat(script_windows.script_input.opt_button[i].name + "def_pos_x",
                        script_windows.script_input.opt_button[i].localPosition.x);
                    PlayerPrefs.SetFloat(script_windows.script_input.opt_button[i].name + "def_pos_y",
                        script_windows.script_input.opt_button[i].localPosition.y);
                }

                PlayerPrefs.SetInt("button_" + script_windows.script_input.opt_button[i].name, 1);
            }
        }
    }

    private void ActivateInput()
    {
        // The current visibility is captured before anything is forced, so the real play state is
        // kept.
        activate_input_man = script_windows.script_input.input_man.gameObject.activeSelf;
        activate_input_spectator = script_windows.script_input.input_cpectator.gameObject.activeSelf;
        activate_input_horse = script_windows.script_input.input_horse.gameObject.activeSelf;
        activate_input2 = script_windows.script_input.input_buttons2.gameObject.activeSelf;
        activate_defence = script_windows.script_input.ui_but_defence1.gameObject.activeSelf;
        // Every panel except the spectator one is forced visible so all controls can be placed
        // together.
        script_windows.script_input.input_man.gameObject.SetActive(true);
        script_windows.script_input.input_cpectator.gameObject.SetActive(false);
        script_windows.script_input.input_horse.gameObject.SetActive(true);
        script_windows.script_input.input_buttons2.gameObject.SetActive(true);
        script_windows.script_input.ui_but_dismount.gameObject.SetActive(true);
        script_windows.script_input.ui_but_defence1.gameObject.SetActive(true);
        script_windows.script_input.ui_but_defence2.gameObject.SetActive(true);
        ActivateButtonComponents(true);
    }

    private void DeActivateInput()
    {
        script_windows.script_input.input_man.gameObject.SetActive(activate_input_man);
        script_windows.script_input.input_cpectator.gameObject.SetActive(activate_input_spectator);
        script_windows.script_input.input_horse.gameObject.SetActive(activate_input_horse);
        script_windows.script_input.input_buttons2.gameObject.SetActive(activate_input2);
        // The dismount button is hidden on exit because its earlier state is not recorded. Both
        // defence buttons take defence1's recorded state.
        script_windows.script_input.ui_but_dismount.gameObject.SetActive(false);
        script_windows.script_input.ui_but_defence1.gameObject.SetActive(activate_defence);
        script_windows.script_input.ui_but_defence2.gameObject.SetActive(activate_defence);
        ActivateButtonComponents(false);
        DeactivateElements(true);
    }

    /// <summary>
    /// Passing true enables gui_move_button and disables Button and gui_convas_button, and false
    /// does the reverse. Each control therefore runs one set of components at a time.
    /// </summary>
    private void ActivateButtonComponents(bool _activate)
    {
        for (int i = 0; i < script_windows.script_input.opt_button.Length; i++)
        {
            if (script_windows.script_input.opt_button[i].GetComponent<gui_move_button>())
            {
                script_windows.script_input.opt_button[i].GetComponent<gui_move_button>().enabled = _activate;
            }

            if (script_windows.script_input.opt_button[i].GetComponent<Button>())
            {
                script_windows.script_input.opt_button[i].GetComponent<Button>().enabled = !_activate;
            }

            if (script_windows.script_input.opt_button[i].GetComponent<gui_convas_button>())
            {
                script_windows.script_input.opt_button[i].GetComponent<gui_convas_button>().enabled = !_activate;
            }
        }
    }

    /// <summary>
    /// Passing true shows and enables everything listed. Activate passes false, which hides
    /// deactivate_elements and turns off deactivate_buttons, but_fire and the joystick during
    /// editing. DeActivateInput passes true.
    /// </summary>
    private void DeactivateElements(bool _activate)
    {
        for (int i = 0; i < deactivate_elements.Length; i++)
        {
            deactivate_elements[i].gameObject.SetActive(_activate);
        }

        for (int i = 0; i < deactivate_buttons.Length; i++)
        {
            deactivate_buttons[i].enabled = _activate;
        }

        script_windows.script_input.but_fire.enabled = _activate;
        script_windows.script_input.joystick.enabled = _activate;
    }
}
