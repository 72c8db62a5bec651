/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_auto_fight : MonoBehaviour {
	public void Activate () {}
}
