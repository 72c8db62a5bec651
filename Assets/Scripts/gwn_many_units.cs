/*
 * Shows the units held in script_windows.unit_0 as a list, each entry labelled with its localized
 * name and unit count. The window lets the player either go back or send the player object toward
 * the unit selected in the list. Activate fills the list, and Update refreshes the captions and
 * acts on button presses each frame.
 */
using UnityEngine;

public class gwn_many_units : MonoBehaviour {
    [SerializeField]
    private gui_button2 button_back;

    [SerializeField]
    private gui_button2 button_go;

    [SerializeField]
    private gui_list list;

    [SerializeField]
    private global_windows script_windows;

    [SerializeField]
    private sc_info script_info;

    [SerializeField]
    private sc_language language;

    [SerializeField]
    private sc_global_player script_player;

    private void Start() {
    }

    private void Update() {
        // Captions are re-read every frame, so a language change appears without reopening the
        // window.
        button_back.text = language.menu_button.language[language.language].text[2];
        button_go.text = language.gwn_other.language[language.language].text[6];
        if (button_back.down_pressed) {
            script_windows.ActivateWindow(false, 0, 0, b_1: true);
        }

        if (button_go.down_pressed) {
            script_windows.ActivateWindow(false, 0, 0, b_1: true);
            // The move target is the unit at list_index_0, the selection index kept by
            // script_windows. Vector3.zero goes in as the position alongside that transform.
            script_player.player.GetComponent<sc_global_move>().Go(Vector3.zero, script_windows.unit_0[script_windows.list_index_0].transform);
        }
    }

    public void Activate() {
        // The list is reset before filling, so calling Activate again does not duplicate entries.
        list.Reset();
        for (int i = 0; i < script_windows.unit_0.Count; i++) {
            // A unit whose name text is "Guards" with unit_count 12 becomes "Guards(12)". Names
            // and colors are appended in step, so index i refers to the same unit in both lists.
            list.names.Add(language.unit_name.language[language.language].text[script_windows.unit_0[i].global_unit.name_index] + "(" + script_windows.unit_0[i].global_unit.unit_count + ")");
            list.colors.Add(script_windows.unit_0[i].color);
        }

        script_windows.SelectList(0, 0);
    }
}
