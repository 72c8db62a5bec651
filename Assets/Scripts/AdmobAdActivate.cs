/*
 * Switches its own GameObject off as soon as the component wakes.
 */
using UnityEngine;

public class AdmobAdActivate : MonoBehaviour {	
	[SerializeField]
	int level;
	[SerializeField]
	int show_index;

	
	void Awake()
	{
		// Runs in Awake, so the object is hidden before it ever updates.
		gameObject.SetActive(false);
	}
}
