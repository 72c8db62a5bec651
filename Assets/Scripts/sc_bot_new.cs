using UnityEngine;

// бот боя: идёт к ближайшему врагу и раз в секунду бьёт его
public class sc_bot_new : MonoBehaviour {
	public sc_fight script_fight;
	public bool castle;
	public int tactic_team;
	public bool tactic_defence;
	private sc_man_new script_man;
	private sc_game script_game;
	private sc_squad[] squad;
	private int solders;                    //свои солдаты в меню отрядов: 1 - мечники, 2 - лучники (с луком)
	private float timer;

	void Start () {
		script_man = GetComponent<sc_man_new>();
		script_game = GameObject.Find("Game").GetComponent<sc_game>();
		//отряды игрока слушают команды меню отрядов
		if (script_fight && script_man.team == 0 && script_game.script_player.squad_menu) {
			squad = script_game.script_player.squad_menu.GetComponentsInChildren<sc_squad>(true);
			// The length check keeps armour slot 4 from being read when the unit has fewer slots.
			solders = script_man.unit.armor.Length > 4 && script_man.unit.armor[4].value[0] > 0 ? 2 : 1;
		}
	}

	void Update () {
		sc_man_new _enemy = null;
		float _dis = Mathf.Infinity;
		for (int i = 0; i < script_game.units.Count; i++) {
			sc_man_new _m = script_game.units[i].GetComponent<sc_man_new>();
			// A unit with a team below zero belongs to neither side and is never picked as a
			// target.
			if (_m && _m.team >= 0 && _m.team != script_man.team) {
				float _d = Vector3.Distance(transform.position, _m.transform.position);
				if (_d < _dis) {
					_dis = _d;
					_enemy = _m;
				}
			}
		}
		// The timer keeps running with no enemy in reach, so the first hit can land as soon as the
		// bot closes in.
		timer += Time.deltaTime;
		if (!_enemy)
			return;
		//защитники замка держат позиции; бот слушает активный отряд своих солдат, иначе отряд всех (0); команда 0 - стоять
		bool _hold = castle && tactic_defence && script_man.team == tactic_team;
		if (squad != null) {
			sc_squad _squad = null;
			for (int i = 0; i < squad.Length; i++) {
				// A squad of the bot's own soldiers wins whatever its position; squad 0 is taken
				// only while nothing is chosen yet.
				if (squad[i].activate && (squad[i].solders == solders || (squad[i].solders == 0 && !_squad)))
					_squad = squad[i];
			}
			if (_squad && _squad.command == 0)
				_hold = true;
		}
		Vector3 _pos = _enemy.transform.position;
		transform.LookAt(new Vector3(_pos.x, transform.position.y, _pos.z));
		// Within 2 units the bot stops moving and strikes for 10 plus power, at most once a
		// second.
		if (_dis > 2f) {
			if (!_hold)
				transform.Translate(Vector3.forward * 3f * Time.deltaTime);
		}
		else if (timer >= 1f) {
			timer = 0f;
			_enemy.Damage(10 + script_man.unit.power, transform.forward, 0, script_man, 1);
		}
	}
}
