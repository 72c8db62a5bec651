using UnityEngine;

// арена: поединок игрока с бойцом или двух бойцов, ставки
public class sc_underground : MonoBehaviour {
	public bool bow;                        //бой на луках
	public bool can_bow;
	public int money;                       //награда за уровень соперника
	[SerializeField]
	private Transform[] point;              //места бойцов
	private sc_game script_game;
	private Transform[] fighter = new Transform[2];
	private bool fight;
	private bool player_fight;
	private int prize;
	private int bet;
	private int bet_team;
	private Vector3 player_position, player_euler;          //где игрок стоял до поединка

	void Start () {
		script_game = GameObject.Find("Game").GetComponent<sc_game>();
	}
	//бой до гибели одного из бойцов (павший бот уничтожен, у павшего игрока нет здоровья)
	void Update () {
		if (fight && (Fallen(0) || Fallen(1)))
			EndFight(Fallen(0) ? 1 : 0);
	}

	bool Fallen(int _i) {
		return !fighter[_i] || fighter[_i].GetComponent<sc_man>().health <= 0;
	}
	//пока идёт бой, новый не начинается
	public void Fight(bool _player, int _clan, int _type, ClassGlobalUnit _unit1, ClassGlobalUnit _unit2) {
		if (fight)
			return;
		int _t = 0;
		player_fight = _player;
		if (_player) {
			fighter[0] = script_game.script_player.player;
			player_position = fighter[0].position;
			player_euler = fighter[0].eulerAngles;
			fighter[0].position = point[0].position;
			fighter[0].eulerAngles = point[0].eulerAngles;
			fighter[0].GetComponent<sc_man>().WeaponSelect(bow ? 1 : 0);
			_t = fighter[0].GetComponent<sc_man_new>().team;
			//награда как в окне выбора соперника
			prize = _unit2.level * money + script_game.CalculateArmor(_unit2, true);
		}
		else
			fighter[0] = script_game.CreateUnit(_unit1, _clan, _type, point[0].position, point[0].eulerAngles, false, 0, 0, true);
		fighter[1] = script_game.CreateUnit(_unit2, _clan, _type, point[1].position, point[1].eulerAngles, false, 1 - _t, 0, true);
		fight = true;
	}
	//ставка на бойца team (0 - первый, 1 - второй), деньги уже сняты; пока идёт бой, они возвращаются
	public void DoBet(int _team, int _bet) {
		if (fight) {
			script_game.script_player.AddMoney(_bet, true);
			return;
		}
		bet_team = _team;
		bet = _bet;
	}

	void EndFight(int _winner) {
		fight = false;
		if (player_fight && _winner == 0)
			script_game.script_player.AddMoney(prize, true);
		if (bet > 0 && bet_team == _winner)
			script_game.script_player.AddMoney(bet * 2, true);
		bet = 0;
		if (player_fight) {
			fighter[0].position = player_position;
			fighter[0].eulerAngles = player_euler;
			//павший игрок встаёт раненым и снова в своей команде
			sc_man _man = fighter[0].GetComponent<sc_man>();
			if (_man.health <= 0) {
				_man.health = 1;
				script_game.units.Add(fighter[0]);
				script_game.team_units[fighter[0].GetComponent<sc_man_new>().team]._transform.Add(fighter[0]);
			}
		}
		Transform _w = fighter[_winner];
		if (_w) {
			_w.GetComponent<sc_man_new>().Invoke("Cheer", 1f);
			//бот-победитель не ищет нового врага (игрока) и уходит с арены
			if (_w.GetComponent<sc_bot_new>()) {
				Destroy(_w.GetComponent<sc_bot_new>());
				script_game.units.Remove(_w);
				script_game.team_units[_w.GetComponent<sc_man_new>().team]._transform.Remove(_w);
				Destroy(_w.gameObject, 3f);
			}
		}
		script_game.Save();
	}
}
