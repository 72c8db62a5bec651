/*
 * Betting window for an underground fight. Preset buttons set the bet from money, and the label
 * shows the current bet. OK with enough money deducts the bet, registers it for team, starts the
 * fight between unit1 and unit2, closes the window and saves.
 */
using UnityEngine;

public class win_bet : MonoBehaviour
{
    [SerializeField] private gui_label label;
    [SerializeField] private gui_button2 button_back;
    [SerializeField] private gui_button2 button_ok;
    [SerializeField] private gui_button2[] button;
    [SerializeField] private int[] money;
    [SerializeField] private windows script_windows;
    [SerializeField] private sc_language language;
    [SerializeField] private sc_player script_player;
    [SerializeField] private sc_underground script_fight;
    /// <summary>
    /// unit1, unit2 and team are not set in this class, so they must be assigned before OK is
    /// pressed.
    /// </summary>
    [HideInInspector] public ClassGlobalUnit unit1;
    [HideInInspector] public ClassGlobalUnit unit2;
    [HideInInspector] public int team;
    private int bet;

    private void Start()
    {
        // The bet starts at the first preset, so money needs at least one entry. Button i shows
        // money[i], so money must be at least as long as button.
        bet = money[0];
    }

    private void Update()
    {
        label.text = language.other.language[language.language].text[18] + ": " + bet;
        for (int i = 0; i < button.Length; i++)
        {
            button[i].text = money[i].ToString();
            if (button[i].down_pressed)
            {
                bet = money[i];
            }
        }

        if (button_back.down_pressed)
        {
            script_windows.ActivateWindow(false, 0, 0, false, true, false);
        }

        if (button_ok.down_pressed && script_player.money >= bet)
        {
            script_player.AddMoney(-bet, true);
            script_fight.DoBet(team, bet);
            script_fight.Fight(false, 1, 1, unit1, unit2);
            script_windows.ActivateWindow(false, 0, 0, false, true, false);
            script_player.GetComponent<sc_game>().Save();
        }
    }
}
