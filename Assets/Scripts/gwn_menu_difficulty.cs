/*
 * Shows the current difficulty with its icon, plus a page of kill and death statistics read from
 * PlayerPrefs. Update refreshes the captions and difficulty every frame and handles the back
 * button through script_windows.Back. Activate reads the counters only once, so they show the
 * values stored at the moment the window opened.
 */
using UnityEngine;

public class gwn_menu_difficulty : MonoBehaviour {
    [SerializeField]
    private global_windows script_windows;

    [SerializeField]
    private sc_info script_info;

    [SerializeField]
    private sc_language language;

    [SerializeField]
    private gui_button2 button_back;

    [SerializeField]
    private gui_label box_difficulty;

    [SerializeField]
    private gui_label lab_difficulty;

    [SerializeField]
    private gui_label lab_kills;

    [SerializeField]
    private gui_label lab_deaths;

    [SerializeField]
    private gui_label lab_kills_bow;

    [SerializeField]
    private gui_label lab_kills_sword;

    [SerializeField]
    private gui_label lab_kills_axe;

    [SerializeField]
    private gui_label lab_kills_spear;

    [SerializeField]
    private gui_label lab_kills_mace;

    [SerializeField]
    private gui_label lab_kills_crossbow;

    [SerializeField]
    private gui_label lab_deaths_bow;

    [SerializeField]
    private gui_label lab_deaths_sword;

    [SerializeField]
    private gui_label lab_deaths_axe;

    [SerializeField]
    private gui_label lab_deaths_spear;

    [SerializeField]
    private gui_label lab_deaths_mace;

    [SerializeField]
    private gui_label lab_deaths_crossbow;

    private void Start() {
    }

    private void Update() {
        button_back.text = language.menu_button.language[language.language].text[2];
        // difficulty indexes both the gwn_difficulty texts and icon_difficulty, so both need an
        // entry for every difficulty value.
        box_difficulty.text = language.gwn_other.language[language.language].text[27] + " - " + language.gwn_difficulty.language[language.language].text[script_info.difficulty];
        lab_difficulty.texture = script_info.icon_difficulty[script_info.difficulty];
        if (button_back.down_pressed) {
            script_windows.Back();
        }
    }

    public void Activate() {
        // The keys are used exactly as spelled, "stats_kils" included. GetInt returns 0 for a
        // missing key, so counters that were never written show 0.
        lab_kills.text = language.gwn_other.language[language.language].text[71] + " - " + PlayerPrefs.GetInt("stats_kils");
        lab_deaths.text = language.gwn_other.language[language.language].text[72] + " - " + PlayerPrefs.GetInt("stats_deaths");
        // Each per-weapon key appends the same object_name index that picks the caption. For
        // example, index 7 gives the key "stats_kils_weapon7", which keeps the caption and counter
        // paired.
        lab_kills_bow.text = language.object_name.language[language.language].text[7] + " - " + PlayerPrefs.GetInt("stats_kils_weapon" + 7);
        lab_kills_sword.text = language.object_name.language[language.language].text[4] + " - " + PlayerPrefs.GetInt("stats_kils_weapon" + 4);
        lab_kills_axe.text = language.object_name.language[language.language].text[5] + " - " + PlayerPrefs.GetInt("stats_kils_weapon" + 5);
        lab_kills_spear.text = language.object_name.language[language.language].text[6] + " - " + PlayerPrefs.GetInt("stats_kils_weapon" + 6);
        lab_kills_mace.text = language.object_name.language[language.language].text[35] + " - " + PlayerPrefs.GetInt("stats_kils_weapon" + 35);
        lab_kills_crossbow.text = language.object_name.language[language.language].text[51] + " - " + PlayerPrefs.GetInt("stats_kils_weapon" + 51);
        // Deaths use the same indices under the "stats_deaths_weapon" prefix, so each death row
        // lines up with its kill row.
        lab_deaths_bow.text = language.object_name.language[language.language].text[7] + " - " + PlayerPrefs.GetInt("stats_deaths_weapon" + 7);
        lab_deaths_sword.text = language.object_name.language[language.language].text[4] + " - " + PlayerPrefs.GetInt("stats_deaths_weapon" + 4);
        lab_deaths_axe.text = language.object_name.language[language.language].text[5] + " - " + PlayerPrefs.GetInt("stats_deaths_weapon" + 5);
        lab_deaths_spear.text = language.object_name.language[language.language].text[6] + " - " + PlayerPrefs.GetInt("stats_deaths_weapon" + 6);
        lab_deaths_mace.text = language.object_name.language[language.language].text[35] + " - " + PlayerPrefs.GetInt("stats_deaths_weapon" + 35);
        lab_deaths_crossbow.text = language.object_name.language[language.language].text[51] + " - " + PlayerPrefs.GetInt("stats_deaths_weapon" + 51);
    }
}
