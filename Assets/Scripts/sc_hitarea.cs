/*
 * Sets hit while a collider whose root has an sc_man flagged player stays inside at normal time.
 * Any collider leaving the trigger clears it.
 */
using UnityEngine;

public class sc_hitarea : MonoBehaviour 
{
	public bool hit;

	void OnTriggerStay(Collider _collision)
	{
		if (_collision.transform.root.GetComponent<sc_man> () 
		    && _collision.transform.root.GetComponent<sc_man> ().player && Time.timeScale == 1f)
			hit = true;
	}

	void OnTriggerExit(Collider _collision)
	{
			hit = false;
	}
}
