using UnityEngine;

/// <summary>
/// Map icon that follows its target over the ground, keeping its own height.
/// </summary>
public class sc_icon_player : MonoBehaviour {
	public Transform target;

	void Update () {
		transform.position = new Vector3 (target.position.x, transform.position.y, target.position.z);
	}
}
