using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game of a local scene (object "Game", beside sc_player): the clock, the pause, the units of
/// the scene and the player's state, which Save writes to PlayerPrefs and Start reads back.
/// </summary>
public class sc_game : MonoBehaviour {
	public Transform _camera;
	public Transform player;
	//катапульта с расчётом (образец)
	public Transform squad_catapult;

	public bool pause;
	//режим боя (бой, арена): боты сражаются
	public bool fight;
	//бой перезапускается: юниты убраны
	public bool restart;

	//время: час, минута, день недели (0..6)
	public Vector3 time = new Vector3(12, 0, 0);
	//игровых минут в секунду
	[SerializeField]
	float time_speed = 1;

	public List<Transform> units = new List<Transform>();
	public List<Transform> animals = new List<Transform>();
	//юниты и осадные орудия по командам
	public ClassTransformList[] team_units = { new ClassTransformList(), new ClassTransformList() };
	public ClassTransformList[] team_siege = { new ClassTransformList(), new ClassTransformList() };

	public sc_language language;
	public sc_player script_player;
	public sc_info script_info;
	//бой сцены: после Restart снова выводит юнитов
	public sc_fight script_fight;

	// Use this for initialization
	void Start () {
		// a new game starts fed and rested
		script_player.satiety = PlayerPrefs.HasKey("satiety") ? PlayerPrefs.GetInt("satiety") : script_player.satiety_max;
		script_player.stamina = PlayerPrefs.HasKey("stamina") ? PlayerPrefs.GetInt("stamina") : script_player.stamina_max;
		if (PlayerPrefs.HasKey("hour"))
			time = new Vector3(PlayerPrefs.GetFloat("hour"), PlayerPrefs.GetFloat("minute"), PlayerPrefs.GetFloat("weekday"));
	}

	// Update is called once per frame
	void Update () {
		time.y += Time.deltaTime * time_speed;
		if (time.y >= 60) {
			time.y -= 60;
			time.x++;
		}
		if (time.x >= 24) {
			time.x = 0;
			time.z = (time.z + 1) % 7;
		}
	}

	/// <summary>
	/// Money, inventory, max_inventory, fame and the army are sc_info's and saved by its Save. A fallen
	/// player is saved, and loaded, wounded: with 1 health.
	/// </summary>
	public void Save()
	{
		PlayerPrefs.SetInt("satiety", script_player.satiety);
		PlayerPrefs.SetInt("stamina", script_player.stamina);
		if (script_player.script_man)
			PlayerPrefs.SetInt("health", Mathf.Max(1, script_player.script_man.health));
		PlayerPrefs.SetFloat("hour", time.x);
		PlayerPrefs.SetFloat("minute", time.y);
		PlayerPrefs.SetFloat("weekday", time.z);
		script_info.Save();
	}

	public void AddFame(int _fame)
	{
		script_info.fame += _fame;
	}

	/// <summary>
	/// One soldier of clan/type joins the player's army (script_info.global_unit[0]), in his stack if
	/// there is one. false when the army is full. The caller takes the price and saves.
	/// </summary>
	public bool AddSolder(int _clan, int _type)
	{
		ClassGlobalMapUnit army = script_info.global_unit[0];
		if (army.unit_count >= army.max_units)
			return false;
		ClassGlobalTypeUnit stack = army.unit.Find(u => u.clan == _clan && u.type == _type);
		if (stack == null) {
			stack = new ClassGlobalTypeUnit();
			stack.clan = _clan;
			stack.type = _type;
			army.unit.Add(stack);
		}
		stack.count++;
		army.ColculateSolders();
		return true;
	}

	/// <summary>
	/// Sum of info[0] of the unit's worn objects: armour (types 0-2 and 6), or with defence the
	/// shields (types 3 and 10). Object 0 is "nothing".
	/// </summary>
	public int CalculateArmor(ClassGlobalUnit _unit, bool _defence)
	{
		int armor = 0;
		for (int i = 0; i < _unit.armor.Length; i++) {
			int k = _unit.armor[i].value[0];
			int t = script_info.objects[k].type;
			if (k > 0 && (_defence ? t == 3 || t == 10 : t < 3 || t == 6))
				armor += (int)script_info.objects[k].info[0];
		}
		return armor;
	}

	/// <summary>
	/// Makes a man in code: a BoxCollider and sc_man; in a town (_kind 1) sc_bot_town walking with
	/// sc_man_new; with _fight sc_man_new and, in fight mode (fight), unless he is the player, sc_bot_new. _unit null takes
	/// clan _clan's unit _type. He joins units and team_units[_team] (_team -1: no team).
	/// </summary>
	public Transform CreateUnit(ClassGlobalUnit _unit, int _clan, int _type, Vector3 _position, Vector3 _euler, bool _player, int _team, int _kind, bool _fight)
	{
		restart = false;
		ClassGlobalUnit unit = Functions.CopyCGU(_unit ?? script_info.clan[_clan].units[_type]);
		Transform man = new GameObject(unit.name).transform;
		man.position = _position;
		man.eulerAngles = _euler;
		BoxCollider box = man.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.9f, 0);
		box.size = new Vector3(0.6f, 1.8f, 0.6f);
		sc_man s_man = man.gameObject.AddComponent<sc_man>();
		s_man.player = _player;
		s_man.health_max = unit.health;
		s_man.health = _player && PlayerPrefs.HasKey("health") ? Mathf.Max(1, PlayerPrefs.GetInt("health")) : unit.health;
		if (_kind == 1 || _fight) {
			sc_man_new s_new = man.gameObject.AddComponent<sc_man_new>();
			s_new.unit = unit;
			s_new.level = unit.level;
			s_new.clan = _clan;
			s_new.type = _type;
			s_new.team = _team;
			if (_kind == 1)
				man.gameObject.AddComponent<sc_bot_town>().script_man = s_new;
			if (fight && !_player)
				man.gameObject.AddComponent<sc_bot_new>();
		}
		units.Add(man);
		if (_team >= 0)
			team_units[_team]._transform.Add(man);
		if (_player) {
			player = man;
			script_player.player = man;
			script_player.script_man = s_man;
		}
		return man;
	}

	/// <summary>
	/// Clears the scene for a new battle: every unit and catapult leaves it and the lists (the scene's
	/// own siege engines stay and join again); a second later the battle brings its units in again.
	/// </summary>
	public void Restart()
	{
		restart = true;
		for (int i = 0; i < units.Count; i++) {
			if (units[i])
				Destroy(units[i].gameObject);
		}
		units.Clear();
		for (int i = 0; i < team_units.Length; i++) {
			team_units[i]._transform.Clear();
			//выключенная катапульта в этом кадре уже не встаёт в список снова
			foreach (Transform _s in team_siege[i]._transform)
				if (_s.GetComponent<sc_catapult>()) {
					_s.gameObject.SetActive(false);
					Destroy(_s.gameObject);
				}
			team_siege[i]._transform.Clear();
		}
		//павший игрок уже не в units, но ещё на сцене
		if (player)
			Destroy(player.gameObject);
		player = null;
		script_fight.Invoke("AddUnits", 1f);
	}
}
