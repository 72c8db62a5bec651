using System;
using UnityEngine;

// Сохранённое дерево: место, поворот, масштаб и папка (0 - TreeChild, 1 - OtherTrees).
[Serializable]
public class ClassSaveTree{
	public Vector3 _position;
	public Vector3 rotation;
	public Vector3 scale;
	public int parent;
}
