/*
 * Runs a location menu. Each frame it refreshes the captions, then handles at most one button
 * press through an else-if chain, opening other windows through script_windows. The solders1,
 * ships, bis and town buttons are optional and are tested for presence before use. Recruit and
 * mercenary read the first building in unit_1 and hand its unit list and price to script_windows
 * before opening window 2. Back triggers an icon reset, a visual save and a delayed save.
 */
using UnityEngine;

public class gwn_menu_st : MonoBehaviour {
    [SerializeField]
    private gui_button2 button_back;

    [SerializeField]
    private gui_button2 button_solders1;

    [SerializeField]
    private gui_button2 button_recruit;

    [SerializeField]
    private gui_button2 button_mercenary;

    [SerializeField]
    private gui_button2 button_market;

    [SerializeField]
    private gui_button2 button_ships;

    [SerializeField]
    private gui_button2 button_bis;

    [SerializeField]
    private gui_button2 button_solders;

    [SerializeField]
    private gui_button2 button_control;

    [SerializeField]
    private gui_button2 button_wait;

    [SerializeField]
    private gui_button2 button_town;

    [SerializeField]
    private gui_label lab_arena;

    [SerializeField]
    private global_windows script_windows;

    [SerializeField]
    private sc_info script_info;

    [SerializeField]
    private sc_language language;

    [SerializeField]
    private sc_global_game script_game;

    private void Start() {
    }

    private void Update() {
        button_back.text = language.menu_button.language[language.language].text[2];
        button_recruit.text = language.gwn_town.language[language.language].text[0];
        button_mercenary.text = language.gwn_town.language[language.language].text[1];
        button_market.text = language.gwn_town.language[language.language].text[2];
        button_solders.text = language.global_menu.language[language.language].text[2];
        button_control.text = language.gwn_town.language[language.language].text[6];
        button_wait.text = language.gwn_town.language[language.language].text[5];
        // Unity's object test treats an unassigned reference as false, so a menu without this
        // button skips it.
        if (button_town) {
            button_town.text = language.gwn_town.language[language.language].text[11];
        }

        if (button_solders1) {
            button_solders1.text = language.gwn_town.language[language.language].text[0];
        }

        if (button_ships) {
            button_ships.text = language.gwn_town.language[language.language].text[7];
        }

        if (button_bis) {
            button_bis.text = language.gwn_town.language[language.language].text[8];
        }

        // CreateDefaultIcon and VisualSave run immediately, and Save follows 0.1 seconds later.
        if (button_back.down_pressed) {
            script_windows.ActivateWindow(false, 0, 0, b_1: true);
            script_game.script_unit.GetComponent<sc_global_move>().CreateDefaultIcon();
            script_game.VisualSave();
            script_info.Invoke("Save", 0.1f);
        }
        else if (button_solders1 && button_solders1.down_pressed) {
            // Each handled press clears down_pressed itself before opening the next window.
            button_solders1.down_pressed = false;
            script_windows.ActivateWindow(true, 55, 0, b_1: true);
        }
        else if (button_recruit.down_pressed) {
            button_recruit.down_pressed = false;
            // Recruiting needs a first unit_1 entry with sc_global_build and a non-empty recruit
            // list. The && order checks Count before indexing. Otherwise help_index 0 is set and
            // window 12 opens.
            if (script_windows.unit_1.Count > 0 && script_windows.unit_1[0].GetComponent<sc_global_build>() &&
                script_windows.unit_1[0].GetComponent<sc_global_build>().recruit.unit.Count > 0) {
                // global_unit, units_recruit and unit_price are all set before ActivateWindow, so
                // they are in place when window 2 opens. Recruits cost 5 here and mercenaries 50.
                script_windows.global_unit = script_windows.unit_1[0].GetComponent<sc_global_build>().recruit;
                script_windows.units_recruit = true;
                script_windows.unit_price = 5;
                script_windows.ActivateWindow(true, 2, 1, b_1: false);
            }
            else {
                script_windows.help_index = 0;
                script_windows.ActivateWindow(true, 12, 0, b_1: true);
            }
        }
        else if (button_mercenary.down_pressed) {
            button_mercenary.down_pressed = false;
            if (script_windows.unit_1.Count > 0 && script_windows.unit_1[0].GetComponent<sc_global_build>() &&
                script_windows.unit_1[0].GetComponent<sc_global_build>().mercenary.unit.Count > 0) {
                script_windows.global_unit = script_windows.unit_1[0].GetComponent<sc_global_build>().mercenary;
                script_windows.unit_price = 50;
                script_windows.units_recruit = true;
                script_windows.ActivateWindow(true, 2, 1, b_1: false);
            }
            else {
                script_windows.help_index = 0;
                script_windows.ActivateWindow(true, 12, 0, b_1: true);
            }
        }
        else if (button_solders.down_pressed) {
            button_solders.down_pressed = false;
            // back_level and body_screen_interior are set before window 11 opens.
            script_windows.back_level = 10;
            script_windows.body_screen_interior = 1;
            script_windows.ActivateWindow(true, 11, 1, b_1: false);
        }
        else if (button_market.down_pressed) {
            button_market.down_pressed = false;
            script_windows.ActivateWindow(true, 16, 0, b_1: true);
        }
        else if (button_control.down_pressed) {
            button_control.down_pressed = false;
            script_windows.ActivateWindow(true, 33, 0, b_1: true);
        }
        else if (button_wait.down_pressed) {
            button_wait.down_pressed = false;
            // Hides global_unit_0 at global_unit_1's transform, then closes the menu.
            script_windows.global_unit_0.GetComponent<sc_global_move>().Hide(_hide: true, script_windows.global_unit_1.transform);
            script_windows.ActivateWindow(false, 0, 0, b_1: true);
        }
        else if (button_ships && button_ships.down_pressed) {
            button_ships.down_pressed = false;
            script_windows.ActivateWindow(true, 44, 0, b_1: true);
        }
        else if (button_bis && button_bis.down_pressed) {
            button_bis.down_pressed = false;
            script_windows.ActivateWindow(true, 46, 0, b_1: true);
        }
        else if (button_town && button_town.down_pressed) {
            button_town.down_pressed = false;
            script_windows.ActivateWindow(true, 58, 0, b_1: true);
        }
    }

    public void Activate() {
        // When lab_arena is assigned, this indexes unit_1[0] and reads its sc_global_build. The
        // label is only ever switched on here when arena is above 0, never off.
        if (lab_arena && script_windows.unit_1[0].GetComponent<sc_global_build>().arena > 0) {
            lab_arena.gameObject.SetActive(value: true);
        }
    }
}
