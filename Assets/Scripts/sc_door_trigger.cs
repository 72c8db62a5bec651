/*
 * Keeps the transform of whatever stays inside this trigger, and clears it on exit or after a
 * second with no stay event.
 */
using UnityEngine;

public class sc_door_trigger : MonoBehaviour {
	public Transform hit_object;
	public Transform point;
	private float hit_timer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(this.hit_object)
		{
			hit_timer += Time.deltaTime;
			// Each stay event resets the timer, so this runs only once stay events have stopped
			// for over a second.
			if(hit_timer > 1.0f)
			{
				hit_timer = 0.0f;
				this.hit_object = null;
			}
		}
	}
	
	void OnTriggerStay(Collider collision)
	{
		hit_object = collision.transform;
		hit_timer = 0.0f;
	}
	
	void OnTriggerExit(Collider collision)
	{
		this.hit_object = null;
	}
}
