/*
 * Plain serializable data classes with no methods. Unity can show them in the Inspector and save
 * them with the objects that hold them. Other scripts read and write their public fields directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ClassOS
{
    public Texture2D texture;
    public int price;
    public int type;
}

[Serializable]
public class ClassOSList
{
    /// <summary>
    /// Unlike the List fields here, this array has no initializer, so it is null when built in
    /// code.
    /// </summary>
    public ClassOS[] element;
}

[Serializable]
public class ClassFIInfo
{
    public int fame;
    public int respect;
    public int throne;
    public int spirit;
    public int stamina;
    public int player_count;
    public int friend_count;
}

[Serializable]
public class ClassGlobalSector
{
    public Vector3 _position;
    /// <summary>
    /// Initialized so that Add works at once on an instance created with new.
    /// </summary>
    public List<sc_global_unit> unit = new List<sc_global_unit>();
}

[Serializable]
public class ClassBisnes
{
    public int price;
    public int profit;
}

[Serializable]
public class ClassFlag
{
    public int price;
    public int fight_spirit;
    public Texture2D image;
}

[Serializable]
public class ClassRespect
{
    public string name;
    public int respect;
}

[Serializable]
public class ClassIntAndCount
{
    public int value;
    public int count;
}
