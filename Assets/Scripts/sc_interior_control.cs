/*
 * Runs the UI of an interior scene. It hides the soldier labels, then every second looks through
 * sc_game.units for a unit other than the player within 1.5 of the player and links it as the talk
 * partner in both directions. While a partner exists and the game is not paused, the talk button
 * shows text 6 and opens window 28 with that partner. Moving more than 2 away unlinks both sides.
 * The quit button stores fame in preferences, sets "LoadLevel" to 0 and loads the "Loading" scene.
 */
using UnityEngine;

public class sc_interior_control : MonoBehaviour 
{
    [SerializeField]
    private sc_game script_game;
    [SerializeField]
    private windows script_windows;
    [SerializeField]
    private sc_language language;
    [SerializeField]
    private sc_info script_info;
    [SerializeField]
    private gui_button2 button_quit;
    [SerializeField]
    private gui_button2 button_talk;

    [SerializeField]
    private Transform lab_solders;
    [SerializeField]
    private Transform lab_solders_fon;

    [SerializeField]
    private sc_bot_town talk_man;

	// Use this for initialization
	void Start () 
    {
        lab_solders.gameObject.SetActive(false);
        lab_solders_fon.gameObject.SetActive(false);
        Invoke("FindManTalk", 1);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(talk_man && !script_game.pause)
        {
            if (!button_talk.enabled)
                button_talk.enabled = true;
            button_talk.text = language.other.language[language.language].text[6];
            if (button_talk.down_pressed)
            {
                // Clearing down_pressed makes one press open the window only once.
                button_talk.down_pressed = false;
                button_talk.enabled = false;
                script_windows.script_man_talk = talk_man;
                script_windows.ActivateWindow(true, 28, 0, false, true, false);
            }
            float distance = Vector3.Distance(talk_man.transform.position, script_game.player.position);
            // The pickup radius of 1.5 and the drop radius of 2 leave a margin, so standing near
            // the edge does not link and unlink every second.
            if (distance > 2)
            {
                talk_man.talk_man = null;
                talk_man = null;
            }
        }
        else
            if(button_talk.enabled)
                button_talk.enabled = false;
        if (button_quit.down_pressed)
        {
             PlayerPrefs.SetInt("fame", script_info.fame);
            // Time.timeScale carries over between scenes, so it is set back to 1 so the next scene
            // does not start frozen or slowed.
            Time.timeScale = 1f;
            PlayerPrefs.SetInt("LoadLevel", 0);
            Application.LoadLevel("Loading");
        }
	}

    void FindManTalk()
    {
        // The next search is scheduled first, so polling continues while a partner is linked and
        // after it is dropped.
        Invoke("FindManTalk", 1);
        if (talk_man)
            return;
        for (int i = 0; i < script_game.units.Count; i++)
        {
            Transform man = script_game.units[i];
            if (man != script_game.player)
            {
                float distance = Vector3.Distance(man.position, script_game.player.position);
                if (distance < 1.5f)
                {
                    // The first matching unit in units order becomes the partner, and the loop
                    // stops there.
                    talk_man = man.GetComponent<sc_bot_town>();
                    talk_man.talk_man = script_game.player.GetComponent<sc_man_new>();
                    return;
                }
            }
        }
    }
}
