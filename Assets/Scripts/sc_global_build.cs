using UnityEngine;

/// <summary>
/// A town or castle on the global map: its arena and the recruit and mercenary pools.
/// </summary>
public class sc_global_build : MonoBehaviour {
	public int arena;
	public ClassGlobalMapUnit recruit = new ClassGlobalMapUnit ();
	public ClassGlobalMapUnit mercenary = new ClassGlobalMapUnit ();
}
