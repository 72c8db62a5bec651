/*
 * Data for building interiors. It holds object slots with their placement points, business layouts
 * with animal, worker, trader and provider points, and the sc_interior component. That component
 * stores the chosen business type, a point index, a door trigger and a create flag. Its Start and
 * Update are empty, so it only carries data.
 */
using UnityEngine;
using System;

[Serializable]
public class ClassCBInteriorObject
{
	public int object_index;
	public sc_interior_object script_object;
	public Transform transform_object;
	public Transform point;
}

[Serializable]
public class ClassCBInteriorObjectArray
{
	public ClassCBInteriorObject[] interior_object;
}

[Serializable]
public class ClassInteriorType
{
	public string name;
	public Transform current;
	public ClassCBInteriorObject[] current_object;

	public Transform[] animals;
	public Transform[] worker_points;
	public Transform trader_point;
	public Transform provider_point;
}

public class sc_interior : MonoBehaviour 
{
	public sc_interior.EnumBuisneseType buisnese_type;
	public int buisnese_point;
	public sc_door_trigger door_trigger;
	public ClassInteriorType[] buisnese;
	public bool create;

	/// <summary>
	/// The value -1 for none stays separate from the four business kinds, which are numbered 0 to
	/// 3.
	/// </summary>
	public enum EnumBuisneseType{none = -1, coop = 0, Pigsty = 1, Cow = 2, Stable = 3}

	void Start () 
	{
	}

	void Update () 
	{
	}
}
