/*
 * Holds a fighter's unit data and takes his hits, while his health lives on the sc_man beside it.
 * A lethal hit reports the death, and the killer's experience, to sc_fight. It then drops him from
 * the scene's unit lists.
 */
using UnityEngine;

// боец: здоровье, смерть, радость
public class sc_man_new : MonoBehaviour {
	public ClassGlobalUnit unit;
	public int level;
	public int clan;
	public int type;
	public int team;
	public sc_fight script_fight;
	public ClassFU fight_unit;
	private sc_game script_game;

	void Awake () {
		script_game = GameObject.Find("Game").GetComponent<sc_game>();
	}

	//урон здоровью sc_man; _attacker получает _exp опыта за убийство; павший игрок остаётся на сцене
	public void Damage(int _damage, Vector3 _dir, int _type, sc_man_new _attacker, int _exp) {
		sc_man _man = GetComponent<sc_man>();
		// A man already at zero health ignores further hits, so his death is handled once.
		if (_man.health <= 0)
			return;
		_man.health -= _damage;
		if (_man.health > 0)
			return;
		if (script_fight) {
			script_fight.DeathUnit(fight_unit);
			if (_attacker && _attacker.fight_unit != null)
				script_fight.AddExperience(_attacker.fight_unit, _exp);
		}
		script_game.units.Remove(transform);
		if (team >= 0)
			script_game.team_units[team]._transform.Remove(transform);
		// The fallen player stays on the scene; sc_game.Restart destroys him later.
		if (!_man.player)
			Destroy(gameObject);
	}
	//радость победы
	void Cheer() {
		Animator _anim = GetComponent<Animator>();
		// Not every man has an Animator.
		if (_anim)
			_anim.SetInteger("cheer", 1);
	}
}
