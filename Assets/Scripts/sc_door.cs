/*
 * A door that shows a button while the player stands in its trigger and, when the button is
 * pressed, saves the game and either moves the player to another level through the "Loading" scene
 * or opens a window. A repeating timer compares the game clock with an hour range and a weekday
 * mask, tints the door and its minimap icon, and sets the open flag that Update reads. The door
 * shares state with the windows script through its en_ fields: it writes entrance data before
 * activating a window, then polls en_button and en_button_back each frame. The target level and
 * spawn point reach the loading scene through PlayerPrefs.
 */
using UnityEngine;

public class sc_door : MonoBehaviour
{
    [SerializeField]
    private gui_button2 button;
    [SerializeField]
    private int level;
    [SerializeField]
    private int point;
    [SerializeField]
    private int money;
    [SerializeField]
    private int window_num;
    [SerializeField]
    private int entrance_num;
    [SerializeField]
    private bool open = true;
    [SerializeField]
    private bool interior;
    [SerializeField]
    private Vector2 limit_hour = new Vector2(1, 24);
    [SerializeField]
    private bool[] limit_week = new bool[7];
    [SerializeField]
    private Color32 color_normal;
    [SerializeField]
    private Color32 color_closed;
    [SerializeField]
    public bool can_closed;
    [SerializeField]
    private windows script_windows;
    [SerializeField]
    private sc_player script_player;
    [SerializeField]
    private sc_game script_game;
    [SerializeField]
    private sc_language language;
    [SerializeField]
    private Renderer mesh_renderer;
    [SerializeField]
    private Renderer icon_mesh_renderer;
    /// <summary>
    /// This holds the icon's starting color so that TimeLimits can restore it after showing red.
    /// </summary>
    private Color32 icon_color; 
    
    private void Start ()
    {
        // The first check runs 0.1 s after start, then every 2 s.
        Invoke("TimeLimits", 0.1f);
        // Start needs a child named mission_place, while minimap_plane is optional, which is why
        // every icon access checks for null.
        mesh_renderer = transform.Find("mission_place").transform.GetComponent<Renderer>();
        if (transform.Find("minimap_plane"))
            icon_mesh_renderer = transform.Find("minimap_plane").transform.GetComponent<Renderer>();
        // Update stays off until the player stands in the trigger.
        enabled = false;
        if (icon_mesh_renderer)
            icon_color = icon_mesh_renderer.material.color;
    }
    
    private void Update ()
    {
        // The label comes from the current language's entrance text at entrance_num and is
        // refreshed each frame while the door is active.
        button.text = language.entrance.language[language.language].text[entrance_num];
        if (button.down_pressed)
        {
            // The game is saved before either path, whether or not the door is open.
            script_game.Save();
            if (open)
            {
                // Exterior doors with a windows script ask for confirmation in window window_num
                // and pass on the fee; other doors load at once and charge nothing.
                if (!interior && script_windows)
                {
                    button.EnabledFalse();
                    script_windows.en_num = entrance_num;
                    script_windows.en_money = money;
                    script_windows.ActivateWindow(true, window_num, 0, false, true, false);
                }
                else
                    LoadLevel();
            }
            else if (script_windows)
            {
                button.EnabledFalse();
                script_windows.en_num = entrance_num;
                script_windows.en_limithour = limit_hour;
                script_windows.en_limitweek = limit_week;
                // Window 22 is the closed notice, and it receives the opening hours and weekdays
                // to show.
                script_windows.ActivateWindow(true, 22, 0, false, true, false);
            }
        }
        // The fee is paid only once the window sets en_button. If the player has too little money
        // the flag stays set and the check repeats each frame.
        if (script_windows)
        {
            if (script_windows.en_button && script_player.money >= money)
            {
                script_windows.ActivateWindow(false, window_num, 0, false, true, false);
                script_windows.en_button = false;
                script_player.AddMoney(-money, true);
                PlayerPrefs.SetInt("LoadLevel", level);
				// Without a point, the stored spawn point keeps its earlier value.
				if (point > 0)
					PlayerPrefs.SetInt("spawn_point", point);
                Application.LoadLevel("Loading");
            }
            // The back button only closes the window, and no money is taken.
            if (script_windows.en_button_back)
            {
                script_windows.ActivateWindow(false, window_num, 0, false, true, false);
                script_windows.en_button_back = false;
            }
        }        
    }
    
    private void OnTriggerStay(Collider _collision)
    {
        // Only the player's root object shows the button, only while time runs at normal speed,
        // and only once per entry.
        if (_collision.transform.root.GetComponent<sc_man>() && _collision.transform.root.GetComponent<sc_man>().player && !button.enabled && Time.timeScale == 1)
        {
            enabled = true;
            button.enabled = true;
        }
    }
    
    private void OnTriggerExit(Collider _collision)
    {
        // The door is hidden when any collider leaves the trigger, not only the player.
        if (button.enabled)
        {
            enabled = false;
            button.enabled = false;
        }
    }
    
    private void TimeLimits()
    {
        // Rescheduling first keeps the loop running, whatever happens below.
        Invoke("TimeLimits", 2);
        if (limit_week[(int)script_game.time.z] && script_game.time.x >= limit_hour.x && script_game.time.x < limit_hour.y)
        {
            if (!interior)
            {
                mesh_renderer.material.SetColor("_TintColor", color_normal);
                if (icon_mesh_renderer)
                    icon_mesh_renderer.material.color = icon_color;
                open = true;
            }
        }
        else if (!interior)
        {
            mesh_renderer.material.SetColor("_TintColor", color_closed);
            if (icon_mesh_renderer)
                icon_mesh_renderer.material.color = Color.red;
            open = false;
        }
        else if (can_closed)
        {
            // Interior doors never change tint or the open flag. With can_closed set, they show
            // window 23 and send the player out three seconds later.
            button.EnabledFalse();
            script_windows.ActivateWindow(true, 23, 0, false, true, false);
            Invoke("LoadLevel", 3);
        }
    }
    
    /// <summary>
    /// This repeats the paid path without the fee or a window.
    /// </summary>
    private void LoadLevel()
    {
        script_game.Save();
        PlayerPrefs.SetInt("LoadLevel", level);
        if (point > 0)
            PlayerPrefs.SetInt("spawn_point", point);
        Application.LoadLevel("Loading");
    }
}
