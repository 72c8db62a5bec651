/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_tribute : MonoBehaviour {
	public void Activate () {}
}
