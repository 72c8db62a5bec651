using System;
using UnityEngine;

[Serializable]
public class ClassBuilding
{
	public Transform point;
}

/// <summary>
/// A lord's own will on the global map; the player can send it to a building.
/// </summary>
public class sc_global_bot : MonoBehaviour {
	public void GoToBuild (ClassBuilding build) {
		GetComponent<sc_global_move> ().Go (build.point.position, null);
	}
}
