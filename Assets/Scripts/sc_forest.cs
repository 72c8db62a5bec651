/*
 * Sets up a forest scene around the player. It takes a copy of the first unit of the first clan,
 * sets its six armor values and spawns it through sc_game, then turns the camera to face the spawn
 * direction. A short delay later it selects weapon 1 on the spawned man. Each frame, a score of 5
 * or more is turned into 300 money and a save.
 */
using UnityEngine;

public class sc_forest: MonoBehaviour
{
	[SerializeField]
	private Transform spawn_player;
    [SerializeField]
    private Transform[] spawn_point;
    [SerializeField]
    private sc_game script_game;
    [SerializeField]
    private windows script_windows;
    [SerializeField]
    private sc_info script_info;
	[SerializeField]
    private sc_hitarea hit_area;
    [SerializeField]
    private gui_button2 button;
    [SerializeField]
    private sc_language language;
    [SerializeField]
    private sc_player script_player;
    [SerializeField]
    private sc_object_score script_score;
	private sc_man script_man;

    private ClassGlobalUnit player;

	void Start () 
    {
        player = Functions.CopyCGU(script_info.clan[0].units[0]);
        player.armor[0].value[0] = 0;
        player.armor[1].value[0] = 231;
        player.armor[2].value[0] = 586;
        player.armor[3].value[0] = 0;
        player.armor[4].value[0] = 56;
        player.armor[5].value[0] = 0;

        script_game.CreateUnit(player, 3, 0, spawn_player.position, spawn_player.eulerAngles, true, 0, 0, true);
		script_game._camera.eulerAngles = spawn_player.eulerAngles;
		script_man = script_game.player.GetComponent<sc_man> ();
        // The delay puts WeaponSelect on a later frame than the one in which CreateUnit ran.
        Invoke("AfterStart", 0.1f);
	}

    void AfterStart()
    {
		script_man.WeaponSelect(1);
    }

	void Update () 
    {
        if (script_score.score >= 5)
        {
            script_player.AddMoney(300, true);
            // The score is reset to 0 so that each 5 points pays once, not on every frame until it
            // drops.
            script_score.score = 0;
            script_game.Save();
        }
	}
}
