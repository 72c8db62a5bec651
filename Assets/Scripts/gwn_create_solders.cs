/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_create_solders : MonoBehaviour {
	public void Activate () {}
}
