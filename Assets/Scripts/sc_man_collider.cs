/*
 * A spawn marker for a town unit. After a random delay of 0.1 to 1 seconds it creates a unit from
 * man's clan and type at its own position and rotation. It gives the new bot the path, its point
 * and the dialog type, then destroys itself. If any collider stays in its trigger before then, it
 * is destroyed and no unit is spawned.
 */
using UnityEngine;
using System;

[Serializable]
public class ClassTownMan
{
    public int clan;
    public int type;
    public int procent;
    public int type_man;
}

public class sc_man_collider : MonoBehaviour 
{
    [HideInInspector]
    public ClassPathPoint point;
    [HideInInspector]
    public sc_game script_game;
    [HideInInspector]
    public sc_path script_path;
    public ClassTownMan man;

	void Start () 
	{
        // The name is written in full because System is also imported, and it has its own Random.
        Invoke("Create", UnityEngine.Random.Range(0.1f, 1f));
	}

    void OnTriggerStay(Collider _collision)
    {
        // Any overlap at all removes the marker, even one with scenery.
        if (_collision)
            Destroy(gameObject);
    }

    void Create()
    {
        Transform new_man = script_game.CreateUnit(null, man.clan, man.type, transform.position,
            transform.eulerAngles, false, 0, 1, false);
        sc_bot_town script_man = new_man.GetComponent<sc_bot_town>();
        script_man.script_path = script_path;
        script_man.SetPoint(point);
        script_man.dialog_type_man = man.type_man;
        Destroy(gameObject);
    }
}
