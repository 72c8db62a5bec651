using UnityEngine;
using System;

/// <summary>
/// Serializable, so Unity shows and stores these fields together in the Inspector.
/// </summary>
[Serializable]
public class ClassTownInterior
{
	public Transform interior_point;
	public string interior_name;
	public sc_interior interior;
	public sc_door_trigger door;
}
