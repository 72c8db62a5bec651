/*
 * Spawns the player, then tries to spawn an animal near the camera every 5 to 10 seconds. Each try
 * picks a random angle, places a point 30 units from the camera and raycasts down to find the
 * ground height. It rejects trees, triggers and any spot beyond ±400 on x or z, then instantiates
 * a random prefab and gives it this script and sc_game. One second after a try that was not
 * rejected, animals farther than create_distance + 50 from the camera are dropped from both animal
 * lists and destroyed. This class only removes entries from the public animals list.
 */
using UnityEngine;
using System.Collections.Generic;

public class sc_forest2: MonoBehaviour
{
	[SerializeField]
	private Transform spawn_player;
	[SerializeField]
	private Transform camera_transform;
    [SerializeField]
    private Transform[] spawn_point;
	[SerializeField]
	private Transform[] animals_ob;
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
    private win_addtoinventory script_addinv;

	[SerializeField]
	private int max_animals;
	[SerializeField]
	private int create_distance;

	private sc_man script_man;

    private ClassGlobalUnit player;

	public List<Transform> animals = new List<Transform>();

	void Start () 
    {
		script_game.CreateUnit (null, 0, 0, spawn_player.position, spawn_player.eulerAngles, true, 1, 0, true);
		Invoke ("CreateAnimal", Random.Range (5f, 10f));
		// This replaces any Inspector value. A missing "mans_town" key reads as 0, so the cap is
		// 3.
		max_animals = PlayerPrefs.GetInt ("mans_town") + 3;
	}

    void AfterStart()
    {
    }

	void Update () 
    {
	}

	void CreateAnimal()
	{
		// The next try is scheduled first, so the loop keeps running even when this try returns
		// early.
		Invoke ("CreateAnimal", Random.Range (5f, 10f));
		// One try in three is skipped. The check uses >, so a new animal is still allowed when
		// Count equals max_animals.
		if (Random.Range (0, 3) == 0 || animals.Count > max_animals)
			return;
		float new_Angle = Random.value * 360;
		RaycastHit hit;
		Vector3 new_position = camera_transform.position;
		// Subtracting 90 turns the angle before taking cos and sin. For example, an angle of 90
		// gives cos 0 = 1 and sin 0 = 0, which is an offset of (30, 0, 0).
		new_position += new Vector3( 30 * Mathf.Cos((new_Angle - 90) * Mathf.Deg2Rad), 0, 30 * Mathf.Sin((new_Angle - 90) * Mathf.Deg2Rad));
		// The ray starts 200 above the point and is 500 long, so it finds ground up to 300 below
		// the camera height.
		if (Physics.Raycast (new_position + new Vector3 (0, 200, 0), Vector3.down, out hit, 500)) {
			new_position = new Vector3 (new_position.x, hit.point.y, new_position.z);
			if (hit.transform.tag == "tree" || hit.transform.tag == "trigger"
			   || new_position.x < -400 || new_position.x > 400 || new_position.z < -400 || new_position.z > 400)
				return;
			Transform new_object = (Transform)Instantiate (animals_ob [Random.Range (0, animals_ob.Length)], new_position,Quaternion.Euler(0, Random.value * 360, 0));
			new_object.GetComponent<sc_animal> ().script_forest = this;
			new_object.GetComponent<sc_animal> ().script_game = script_game;
		}
		// Cleanup only runs after a try that was not rejected, whether or not the ray hit
		// anything.
		Invoke ("DestroyAnimals", 1);
	}

	void DestroyAnimals()
	{
		// ToArray iterates over a copy, so Remove can run inside the loop.
		foreach (Transform animal in animals.ToArray()) {
			// Destroyed transforms compare as false and are skipped, but they stay in the list.
			if(!animal)
				continue;
			float distance = Vector3.Distance(camera_transform.position, animal.position);
			if(distance > create_distance + 50)
			{
				animals.Remove(animal);
				script_game.animals.Remove(animal);
				Destroy(animal.gameObject);
			}

		}
	}

    public void AddToInventory(int[] _objects)
    {
        script_addinv.AddToInventory(_objects);
    }
}
