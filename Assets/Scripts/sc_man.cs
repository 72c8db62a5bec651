using UnityEngine;

/// <summary>
/// A man of a local scene: whether he is the player, his attack state, health and the weapon in hand.
/// </summary>
public class sc_man : MonoBehaviour {
	public bool player;
	public bool attack;
	public int health, health_max;
	//номер выбранного оружия
	public int weapon;

	public void WeaponSelect(int _weapon)
	{
		weapon = _weapon;
	}
}
