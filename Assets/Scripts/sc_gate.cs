/*
 * Castle gate: each Damage call takes from its health, and at zero or below it is destroyed.
 */
using UnityEngine;

// ворота замка
public class sc_gate : MonoBehaviour {
	public int health;

	public void Damage(int _damage, Vector3 _dir) {
		health -= _damage;
		if (health <= 0)
			Destroy(gameObject);
	}
}
