/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_shop2 : MonoBehaviour {
	public void Activate () {}
}
