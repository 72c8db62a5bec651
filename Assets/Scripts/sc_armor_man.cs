using UnityEngine;

/// <summary>
/// The armourer's stock: objects[i].value are the items of shop category i (win_armorman).
/// </summary>
public class sc_armor_man : MonoBehaviour {
	public ClassInt[] objects;
}
