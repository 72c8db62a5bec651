using UnityEngine;

/// <summary>
/// The player's army on the global map and its destination marker.
/// </summary>
public class sc_global_player : MonoBehaviour {
	public Transform player;
	public Transform target;
	[HideInInspector]
	public sc_global_move script_move;

	void Start () {
		script_move = player.GetComponent<sc_global_move> ();
	}
}
