/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_shop : MonoBehaviour {
	public void Activate () {}
}
