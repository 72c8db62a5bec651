/*
 * Runs a squad command panel. squad_menu stores, for each soldier slot, the chosen squad, the
 * chosen command and whether that choice is active. Button presses update this state and call the
 * matching methods on squad_ob. ActivateParam then redraws the button highlights from the state.
 * Catapult buttons act directly on every sc_catapult in team_siege[0]. Closing the panel hides it
 * and turns the squad button and the input object back on.
 */
using UnityEngine;

[System.Serializable]
public class ClassSquadMenu
{
    public bool activate;
    /// <summary>
    /// Defaults apply until a button is chosen. They are only highlighted once activate becomes
    /// true.
    /// </summary>
    public int squad = 2;
    public int command = 1;
}

public class sc_squard_menu : MonoBehaviour 
{
    [SerializeField]
    private Transform input;
    public ClassSquadMenu[] squad_menu;

    [SerializeField]
    private gui_convas_button but_squad_player;
    [SerializeField]
    private gui_button_active[] but_solder;
    [SerializeField]
    private gui_button_active[] but_squad;
    [SerializeField]
    private gui_button_active[] but_command;
    [SerializeField]
    private gui_button_active[] but_cat_com;
    [SerializeField]
    private gui_button_active[] but_cat_tar;
    [SerializeField]
    private gui_button2 but_close;
    [SerializeField]
    private sc_squad[] squad_ob;
    [SerializeField]
    private sc_player script_player;
    [SerializeField]
    private sc_game script_game;

    private int solder;
    /// <summary>
    /// False after a squad is picked for slot 2. The next command for slot 0 first reapplies slot
    /// 0's squad and sets this back to true.
    /// </summary>
    private bool all_squad = true;

	// Use this for initialization
	void Start () 
    {
        ActivateParam();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // but_squad is indexed with the same i as but_solder, so it needs at least as many
        // entries.
        for (int i = 0; i < but_solder.Length; i++)
        {
            if (but_solder[i].down_pressed)
            {
                solder = i;
                squad_ob[solder].Solders(i);
                ActivateParam();
            }

            // This uses solder, which may have changed earlier in this same iteration.
            if (but_squad[i].down_pressed)
            {
                squad_menu[solder].squad = i;
                ActivateSquadMenu();
                squad_ob[solder].Squad(i);
                if (solder == 2)
                    all_squad = false;
                ActivateParam();
            }
        }
        for (int i = 0; i < but_command.Length; i++)
        {
            if (but_command[i].down_pressed)
            {
                squad_menu[solder].command = i;
                ActivateSquadMenu();
                // For example, pick squad 1 for slot 2, then press command 3 on slot 0.
                // Squad(squad_menu[0].squad) runs first, then SquadCommand(3).
                if (!all_squad && solder == 0)
                {
                    squad_ob[solder].Squad(squad_menu[solder].squad);
                    all_squad = true;
                }
                squad_ob[solder].SquadCommand(i);
                ActivateParam();
            }
        }
        if (but_close.down_pressed)
        {
            // The press is cleared so that it is not seen again when the panel is shown next.
            but_close.down_pressed = false;
            gameObject.SetActive(false);
            but_squad_player.Enabled(true);
            input.gameObject.SetActive(true);
        }

        for (int i = 0; i < but_cat_com.Length; i++)
        {
            if (but_cat_com[i].down_pressed)
            {
                ActivateButtons(but_cat_com, i, true);
                CatapultCommand(0, i);
            }
        }
        for (int i = 0; i < but_cat_tar.Length; i++)
        {
            if (but_cat_tar[i].down_pressed)
            {
                ActivateButtons(but_cat_tar, i, true);
                CatapultCommand(1, i);
            }
        }
	}

    /// <summary>
    /// Makes the buttons behave like radio buttons. Only _index can be pressed, and only when
    /// _activate is true. Every other button is released, and an out-of-range index releases all of
    /// them.
    /// </summary>
    void ActivateButtons(gui_button_active[] _buttons, int _index, bool _activate)
    {
        for (int i = 0; i < _buttons.Length; i++)
        {
            if(i == _index)
                _buttons[i].pressed = _activate;
            else
                _buttons[i].pressed = false;
        }
    }

    void ActivateParam()
    {
        ActivateButtons(but_solder, solder, true);
        // A slot that is not active shows no squad or command highlighted.
        ActivateButtons( but_squad, squad_menu[solder].squad, squad_menu[solder].activate);
        ActivateButtons(but_command, squad_menu[solder].command, squad_menu[solder].activate);
    }

    /// <summary>
    /// Slot 0 deactivates slots 1 and 2 and squad_ob[2]. Slots 1 and 2 both active deactivate slot
    /// 0. Slots 0 and 1 activate squad_ob[0], and slot 2 activates squad_ob[2]. For example,
    /// activate slot 1 and then slot 2, and slot 0 is switched off. squad_menu and squad_ob each
    /// need at least 3 entries.
    /// </summary>
    void ActivateSquadMenu()
    {
        squad_menu[solder].activate = true;
        if (solder == 0)
        {
            squad_menu[1].activate = false;
            squad_menu[2].activate = false;
            squad_ob[2].activate = false;
        }
        if (solder == 1 || solder == 2)
            if (squad_menu[1].activate && squad_menu[2].activate)
                squad_menu[0].activate = false;
        if(solder == 0 || solder == 1)
            squad_ob[0].activate = true;
        if(solder == 2)
            squad_ob[2].activate = true;
    }

    /// <summary>
    /// With _type 0, index 0 turns other_doing on, index 1 turns it off, and other indices change
    /// nothing. With _type 1, the index becomes target_type and the current enemy fields are
    /// cleared, so no old target stays set under the new type.
    /// </summary>
    void CatapultCommand(int _type, int _index)
    {
        for (int i = 0; i < script_game.team_siege[0]._transform.Count; i++)
        {
            Transform weapon = script_game.team_siege[0]._transform[i];
            sc_catapult script_catapult = weapon.GetComponent<sc_catapult>();
            // Siege units without an sc_catapult are skipped.
            if (script_catapult)
            {
                if (_type == 0)
                {
                    if (_index == 0)
                    {
                        script_catapult.other_doing = true;
                    }
                    else if (_index == 1)
                    {
                        script_catapult.other_doing = false;
                    }
                }
                if (_type == 1)
                {
                    script_catapult.target_type = _index;
                    script_catapult.enemy = null;
                    script_catapult.target_enemy = null;
                }
            }
        }
    }
}
