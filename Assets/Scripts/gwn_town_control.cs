/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_town_control : MonoBehaviour {
	public void Activate () {}
}
