/*
 * Runs an in-game menu whose buttons map to actions by array index, with each caption taken from
 * the game_menu text at the same index. Button 0 calls ActivateWindow. Button 1 does the same and
 * then saves. Button 2 leaves through the Loading scene, and button 3 saves and quits.
 */
using UnityEngine;

public class gwn_menu : MonoBehaviour {
    [SerializeField]
    private gui_text label;

    [SerializeField]
    private gui_button2[] button;

    [SerializeField]
    private global_windows script_windows;

    [SerializeField]
    private sc_language language;

    [SerializeField]
    private sc_global_game script_game;

    [SerializeField]
    private sc_info script_info;

    private void Start() {
    }

    private void Update() {
        for (int i = 0; i < button.Length; i++) {
            button[i].text = language.game_menu.language[language.language].text[i];
            if (!button[i].down_pressed) {
                continue;
            }

            if (i == 0) {
                script_windows.ActivateWindow(false, 0, 0, b_1: true);
            }

            if (i == 1) {
                script_windows.ActivateWindow(false, 0, 0, b_1: true);
                script_game.VisualSave();
                // Save runs 0.1 seconds later through Invoke, so VisualSave above always runs
                // first.
                script_info.Invoke("Save", 0.1f);
            }

            if (i == 2) {
                Object.Destroy(GameObject.Find("FightInfo"));
                // Time scale is restored to 1 before the scene change, and LoadLevel is stored as
                // -1 in PlayerPrefs.
                Time.timeScale = 1f;
                PlayerPrefs.SetInt("LoadLevel", -1);
                Application.LoadLevel("Loading");
            }

            if (i == 3) {
                script_info.Save();
                Application.Quit();
            }
        }
    }
}
