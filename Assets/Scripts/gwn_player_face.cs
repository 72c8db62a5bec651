/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_player_face : MonoBehaviour {
	public void Activate () {}
}
