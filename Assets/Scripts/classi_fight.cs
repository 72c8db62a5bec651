/*
 * Plain serializable records used by the battle code: fields only, no methods, so every rule about
 * their values lives in the scripts that fill and read them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// слот бойца в очереди боя
[Serializable]
public class ClassFU
{
	public ClassGlobalUnit unit;
	public ClassGlobalTypeUnit global_unit;
	public Transform point;
	public int team;
	public bool player;
	public bool player_unit;
	public bool catapult;
	public int catapult_index;
	public int flag;
}

// потери сторон
[Serializable]
public class ClassAutoFightUnit
{
	/// <summary>
	/// Both lists start empty on construction, so Add works at once.
	/// </summary>
	public List<ClassGlobalTypeUnit> unit_0 = new List<ClassGlobalTypeUnit>();
	public List<ClassGlobalTypeUnit> unit_1 = new List<ClassGlobalTypeUnit>();
}

[Serializable]
public class ClassTransformList
{
	public List<Transform> _transform = new List<Transform>();
}

// добыча после боя
[Serializable]
public class ClassBooty
{
	public bool active;
}

[Serializable]
public class ClassWar
{
}
