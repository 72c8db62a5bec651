/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_shop_siege : MonoBehaviour {
	public void Activate () {}
}
