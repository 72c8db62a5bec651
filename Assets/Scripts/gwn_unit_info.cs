/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_unit_info : MonoBehaviour {
	public void Activate () {}
}
