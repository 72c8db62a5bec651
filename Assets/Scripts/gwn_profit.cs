/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_profit : MonoBehaviour {
	public void Activate () {}
}
