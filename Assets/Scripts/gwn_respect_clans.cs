/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_respect_clans : MonoBehaviour {
	public void Activate () {}
}
