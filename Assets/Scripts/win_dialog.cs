/*
 * Runs a branching conversation built from the serialized dialog nodes. LoadDialog removes the old
 * buttons, spawns one gui_button2 per node button, shows the node's text and money, and runs the
 * node's function. Update sends a pressed button to its target node or to DialogFunction, whose
 * positive result overrides that target. DialogFunction reads and changes the talking man's state
 * in script_man_talk and can charge money, add fame or recruit a soldier.
 */
using System.Collections.Generic;
using UnityEngine;

public class win_dialog : MonoBehaviour
{
    [SerializeField] private gui_button2 button_back;
    [SerializeField] private Transform button_ob;
    [SerializeField] private gui_box gui_text;
    [SerializeField] private gui_label lab_money;
    [SerializeField] private ClassDialog[] dialog;
    /// <summary>
    /// index is the current node. Back closes the window from node 0 or from a node marked back,
    /// and otherwise returns to node 0.
    /// </summary>
    [SerializeField] private int index;
    [SerializeField] private float button_step;
    [SerializeField] private Vector2 button_pos;
    [SerializeField] private Vector2 button_scale;
    [SerializeField] private windows script_windows;
    [SerializeField] private sc_language language;
    [SerializeField] private sc_info script_info;
    [SerializeField] private sc_game script_game;

    /// <summary>
    /// Spawned buttons keep the order of dialog[index].button, so list position i maps to node
    /// button i.
    /// </summary>
    private List<gui_button2> button = new List<gui_button2>();

    private void Start()
    {
    }

    private void Update()
    {
        button_back.text = language.menu_button.language[language.language].text[2];
        if (button_back.down_pressed)
        {
            button_back.down_pressed = false;
            if (index == 0 || dialog[index].back)
            {
                script_windows.ActivateWindow(false, 0, 0, false, true, false);
            }
            else
            {
                LoadDialog(0);
            }
        }

        for (int i = 0; i < button.Count; i++)
        {
            if (button[i].down_pressed)
            {
                button[i].down_pressed = false;
                int d = 0;
                int f = 0;
                // The target is the button's dialog index when positive, replaced by a positive
                // DialogFunction result, and 0 stays on the current node. For example, dialog 3
                // with a function returning 4 loads node 4.
                if (dialog[index].button[i].dialog > 0)
                {
                    d = dialog[index].button[i].dialog;
                }

                if (dialog[index].button[i].function > 0)
                {
                    f = DialogFunction(dialog[index].button[i].function);
                    if (f > 0)
                    {
                        d = f;
                    }
                }

                if (d > 0)
                {
                    LoadDialog(d);
                }
            }
        }
    }

    private void LoadDialog(int _index)
    {
        ResetDialog();
        index = _index;
        for (int i = 0; i < dialog[index].button.Length; i++)
        {
            Transform newObject = Instantiate(button_ob);
            gui_button2 script = newObject.GetComponent<gui_button2>();
            newObject.parent = transform;
            // Buttons stack from button_pos by button_step per index, so a step of -0.5 places the
            // third button 1 unit below the first.
            newObject.localPosition = new Vector3(button_pos.x, button_pos.y + button_step * i, 0f);
            newObject.localScale = new Vector3(button_scale.x, button_scale.y, 1f);
            script.text = language.gwn_dialog.language[language.language].text[dialog[index].button[i].name];
            button.Add(script);
        }

        // Text id 0 means the node has no text.
        if (dialog[index].text == 0)
        {
            gui_text.text = string.Empty;
        }
        else
        {
            gui_text.text = language.gwn_dialog.language[language.language].text[dialog[index].text];
        }

        // The node's function runs on entry and its result is ignored. Function 1 can call
        // LoadDialog(1) from here, and this call then goes on with node 1's money.
        if (dialog[index].function > 0)
        {
            DialogFunction(dialog[index].function);
        }

        if (dialog[index].money > 0)
        {
            lab_money.enabled = true;
            lab_money.text = dialog[index].money.ToString();
        }
        else
        {
            lab_money.enabled = false;
        }
    }

    private void ResetDialog()
    {
        for (int i = 0; i < button.Count; i++)
        {
            // Destroy takes effect at the end of the frame, but the list is cleared right away, so
            // later presses see only the new buttons.
            Destroy(button[i].gameObject);
        }

        button.Clear();
        gui_text.text = string.Empty;
    }

    public void Activate()
    {
        LoadDialog(0);
    }

    /// <summary>
    /// Returns a node to jump to, or 0 for none. Function 1 loads node 1 when the man does not want
    /// to talk, and function 3 grants 3 fame in that same case. Function 2 grants fame only once,
    /// picking node 4 if already granted, 3 if unwilling, or 2 after granting. Function 4 handles
    /// recruiting, and function 5 recruits while also paying dialog_dept.
    /// </summary>
    private int DialogFunction(int _function)
    {
        int next_index = 0;
        if (_function == 1)
        {
            if (script_windows.script_man_talk.dialog_want_talk == 0)
            {
                LoadDialog(1);
            }
        }
        else if (_function == 2)
        {
            if (script_windows.script_man_talk.dialog_fame)
            {
                next_index = 4;
            }
            else if (script_windows.script_man_talk.dialog_want_fame == 0)
            {
                next_index = 3;
            }
            else
            {
                script_game.AddFame(3);
                script_windows.script_man_talk.dialog_fame = true;
                next_index = 2;
            }
        }
        else if (_function == 3)
        {
            if (script_windows.script_man_talk.dialog_want_talk == 0)
            {
                script_game.AddFame(3);
            }
        }
        else if (_function == 4)
        {
            // Recruit outcomes: type 0 goes to node 10, an unwilling man to 3, and a man owed a
            // debt to 6, where node 6 shows the debt as its money. An already recruited man (10)
            // goes to 7, and any other case tries to pay and recruit.
            if (script_windows.script_man_talk.dialog_type_man == 0)
            {
                next_index = 10;
            }
            else if (script_windows.script_man_talk.dialog_want_recruit == 0)
            {
                next_index = 3;
            }
            else if (script_windows.script_man_talk.dialog_want_recruit == 1)
            {
                next_index = 6;
                dialog[next_index].money = script_windows.script_man_talk.dialog_dept;
            }
            else if (script_windows.script_man_talk.dialog_want_recruit == 10)
            {
                next_index = 7;
            }
            else
            {
                // The price is price_index times level times 5, divided by 2 and truncated. For
                // example, price_index 3 at level 3 gives 45 / 2 = 22.5, stored as 22.
                int price = (int)(script_windows.script_man_talk.script_man.unit.price_index *
                                  script_windows.script_man_talk.script_man.level * 5 / 2f);
                if (script_info.money >= price)
                {
                    // Money is taken only when AddSolder succeeds. Success marks the man as
                    // recruited (10), saves and goes to node 5. A failed AddSolder leads to node
                    // 9, and too little money leads to node 8.
                    if (script_game.AddSolder(script_windows.script_man_talk.script_man.clan,
                            script_windows.script_man_talk.script_man.type))
                    {
                        script_windows.script_man_talk.dialog_want_recruit = 10;
                        script_info.AddMoney(-price);
                        script_game.Save();
                        next_index = 5;
                    }
                    else
                    {
                        next_index = 9;
                    }
                }
                else
                {
                    next_index = 8;
                }
            }
        }
        else if (_function == 5)
        {
            int price = (int)(script_windows.script_man_talk.script_man.unit.price_index *
                             script_windows.script_man_talk.script_man.level * 5 / 2f);
            // The debt is added to the price in both the check and the charge, so price 22 plus
            // debt 10 needs and takes 32.
            if (script_info.money >= price + script_windows.script_man_talk.dialog_dept)
            {
                if (script_game.AddSolder(script_windows.script_man_talk.script_man.clan,
                        script_windows.script_man_talk.script_man.type))
                {
                    script_windows.script_man_talk.dialog_want_recruit = 10;
                    script_info.AddMoney(-(price + script_windows.script_man_talk.dialog_dept));
                    script_game.Save();
                    next_index = 5;
                }
                else
                {
                    next_index = 9;
                }
            }
            else
            {
                next_index = 8;
            }
        }

        return next_index;
    }
}
