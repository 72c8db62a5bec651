/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_booty : MonoBehaviour {
	public void Activate () {}
}
