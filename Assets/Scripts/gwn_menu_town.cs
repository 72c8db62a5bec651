/*
 * Runs a town menu with the same structure as the location menu: captions refresh each frame, and
 * one button press is handled per frame through an else-if chain. It adds a fight button whose
 * caption depends on whether the player shares the town's clan, and an oath button that branches
 * on clan membership. The oath result is applied in a second step: the press sets apply_index 1
 * and back_level 8. Later, when script_windows.apply is true, the clan change is carried out and
 * the flag is cleared.
 */
using UnityEngine;

public class gwn_menu_town : MonoBehaviour {
    [SerializeField]
    private gui_button2 button_back;

    [SerializeField]
    private gui_button2 button_solders;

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
    private gui_button2 button_fight;

    [SerializeField]
    private gui_button2 button_oath;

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
    private sc_global_player script_player;

    [SerializeField]
    private sc_global_game script_game;

    private void Start() {
    }

    private void Update() {
        button_back.text = language.menu_button.language[language.language].text[2];
        if (button_solders) {
            button_solders.text = language.gwn_town.language[language.language].text[0];
        }

        button_recruit.text = language.gwn_town.language[language.language].text[0];
        button_mercenary.text = language.gwn_town.language[language.language].text[1];
        button_market.text = language.gwn_town.language[language.language].text[2];
        button_oath.text = language.gwn_town.language[language.language].text[3];
        if (button_town) {
            button_town.text = language.gwn_town.language[language.language].text[11];
        }

        if (button_ships) {
            button_ships.text = language.gwn_town.language[language.language].text[7];
        }

        if (button_bis) {
            button_bis.text = language.gwn_town.language[language.language].text[8];
        }

        // Same clan uses global_menu text 2, and any other clan uses gwn_town text 4. Either way
        // the button opens window 5.
        if (script_player.player.GetComponent<sc_global_unit>().global_unit.clan == script_windows.global_unit_1.global_unit.clan) {
            button_fight.text = language.global_menu.language[language.language].text[2];
        }
        else {
            button_fight.text = language.gwn_town.language[language.language].text[4];
        }

        button_wait.text = language.gwn_town.language[language.language].text[5];
        if (button_back.down_pressed) {
            script_windows.ActivateWindow(false, 0, 0, b_1: true);
            script_game.script_unit.GetComponent<sc_global_move>().CreateDefaultIcon();
            script_game.VisualSave();
            script_info.Invoke("Save", 0.1f);
        }
        else if (button_solders && button_solders.down_pressed) {
            button_solders.down_pressed = false;
            script_windows.ActivateWindow(true, 52, 0, b_1: true);
        }
        else if (button_recruit.down_pressed) {
            button_recruit.down_pressed = false;
            if (script_windows.unit_1.Count > 0 && script_windows.unit_1[0].GetComponent<sc_global_build>() &&
                script_windows.unit_1[0].GetComponent<sc_global_build>().recruit.unit.Count > 0) {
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
        else if (button_fight.down_pressed) {
            button_fight.down_pressed = false;
            script_windows.ActivateWindow(true, 5, 0, b_1: true);
        }
        else if (button_oath.down_pressed) {
            button_oath.down_pressed = false;
            sc_global_unit player_unit = script_player.player.GetComponent<sc_global_unit>();
            // A player in a non-zero clan other than the town's gets help 3. A clanless player in
            // a town with another clan needs at least (difficulty + 1) * 5 units; difficulty 2
            // needs 15. A player whose clan equals the town's, including both being 0, opens
            // window 9 with help 2.
            if (player_unit.global_unit.clan != 0 && player_unit.global_unit.clan != script_windows.global_unit_1.global_unit.clan) {
                script_windows.help_index = 3;
                script_windows.ActivateWindow(true, 12, 0, b_1: true);
            }
            else if (player_unit.global_unit.clan == 0 && player_unit.global_unit.clan != script_windows.global_unit_1.global_unit.clan) {
                if (player_unit.global_unit.unit_count < (script_info.difficulty + 1) * 5) {
                    script_windows.help_index = 17;
                    // The unit threshold is passed with a leading space, for example " 15".
                    script_windows.help_text_1 = " " + (script_info.difficulty + 1) * 5;
                    script_windows.ActivateWindow(true, 12, 0, b_1: true);
                }
                else {
                    script_windows.help_index = 1;
                    script_windows.ActivateWindow(true, 9, 0, b_1: true);
                }
            }
            else if (player_unit.global_unit.clan == script_windows.global_unit_1.global_unit.clan) {
                script_windows.help_index = 2;
                script_windows.ActivateWindow(true, 9, 0, b_1: true);
            }

            // These two values are set after every oath branch, including the help-window ones.
            script_windows.apply_index = 1;
            script_windows.back_level = 8;
        }
        else if (button_market.down_pressed) {
            button_market.down_pressed = false;
            script_windows.ActivateWindow(true, 16, 0, b_1: true);
        }
        else if (button_wait.down_pressed) {
            button_wait.down_pressed = false;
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

        // apply is checked every frame, whatever button was pressed. It is handled once and then
        // cleared together with apply_index.
        if (script_windows.apply) {
            if (script_windows.apply_index == 1) {
                sc_global_unit player_unit = script_player.player.GetComponent<sc_global_unit>();
                // The clan test is evaluated again here, at apply time. If neither case matches,
                // nothing changes, but apply is still cleared.
                if (player_unit.global_unit.clan == 0 && player_unit.global_unit.clan != script_windows.global_unit_1.global_unit.clan) {
                    // Joining resets throne, lord_support and the throne save, then calls SetKing
                    // with 0 and moves the player into the town's clan. Random.Range on ints
                    // excludes the upper bound, so the respect gain is 5 to 14.
                    script_info.throne = 0;
                    script_info.lord_support = 0;
                    script_info.ResetThroneSave();
                    script_info.SetKing(player_unit, 0);
                    player_unit.NewClan(script_windows.global_unit_1.global_unit.clan);
                    script_game.AddClanRespect(0, script_windows.global_unit_1.global_unit.clan, Random.Range(5, 15));
                }
                else if (player_unit.global_unit.clan == script_windows.global_unit_1.global_unit.clan) {
                    // Leaving resets the same throne values and sets the player's clan to 0 before
                    // SetKing runs with 1. AddDeclareWar then takes the former clan first and 0
                    // second.
                    script_info.throne = 0;
                    script_info.lord_support = 0;
                    script_info.ResetThroneSave();
                    player_unit.NewClan(0);
                    script_info.SetKing(player_unit, 1);
                    script_game.AddDeclareWar(script_windows.global_unit_1.global_unit.clan, 0, 11, string.Empty);
                    Debug.Log("ResetThroneSave");
                }
            }

            script_windows.apply = false;
            script_windows.apply_index = 0;
        }
    }

    public void Activate() {
        // As in the location menu, this indexes unit_1[0] when lab_arena is assigned and only ever
        // switches the label on.
        if (lab_arena && script_windows.unit_1[0].GetComponent<sc_global_build>().arena > 0) {
            lab_arena.gameObject.SetActive(value: true);
        }
    }
}
