/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_cs_inventory : MonoBehaviour {
	public void Activate () {}
}
