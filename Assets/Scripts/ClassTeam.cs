/*
 * Serializable holder for a list of Transforms, editable in Unity's Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ClassTeam
{
    public List<Transform> unit = new List<Transform>();
}
