using UnityEngine;

// стрелка на врага; без цели прячется
public class sc_arrow : MonoBehaviour {
	public Transform target;

	void Update () {
		if (target)
			transform.LookAt(target);
		else
			gameObject.SetActive(false);
	}
}
