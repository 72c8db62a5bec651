/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_wp_aply : MonoBehaviour {
	public void Activate () {}
}
