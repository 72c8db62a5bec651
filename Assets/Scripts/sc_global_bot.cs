using System;
using UnityEngine;

[Serializable]
public class ClassBuilding
{
	public Transform point;
}

/// <summary>
/// The bot of a lord's army on the global map: GoToBuild sends the army to a building.
/// </summary>
public class sc_global_bot : MonoBehaviour {
	public void GoToBuild (ClassBuilding build) {
		GetComponent<sc_global_move> ().Go (build.point.position, null);
	}
}
