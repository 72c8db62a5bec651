/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_trade : MonoBehaviour {
	public void Activate () {}
}
