/*
 * A window component with no state; calling Activate does nothing.
 */
using UnityEngine;

public class gwn_respect_clans_menu : MonoBehaviour {
	public void Activate () {}
}
