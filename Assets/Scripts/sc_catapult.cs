/*
 * Every 5 s, unless its crew is busy, the catapult hits the team opposite its own sc_siege. With
 * target_type 0 a random man of that team takes 200 damage; otherwise a random siege engine loses
 * 200 health. A target is kept until it is gone.
 */
using UnityEngine;

// катапульта: раз в 5 сек бьёт по бойцам (target_type 0) или орудиям врага
public class sc_catapult : MonoBehaviour {
	public int target_type;
	public bool other_doing;                //расчёт занят другим и не стреляет
	public sc_man_new enemy;
	public sc_siege target_enemy;
	private sc_siege script_siege;
	private sc_game script_game;
	private float timer;

	void Start () {
		script_siege = GetComponent<sc_siege>();
		script_game = GameObject.Find("Game").GetComponent<sc_game>();
	}

	void Update () {
		timer += Time.deltaTime;
		// The timer keeps running while the crew is busy, so the shot comes as soon as other_doing
		// clears.
		if (other_doing || timer < 5f)
			return;
		timer = 0f;
		int enemy_team = 1 - script_siege.team;
		if (target_type == 0) {
			ClassTransformList _units = script_game.team_units[enemy_team];
			if (!enemy && _units._transform.Count > 0)
				enemy = _units._transform[Random.Range(0, _units._transform.Count)].GetComponent<sc_man_new>();
			if (enemy)
				enemy.Damage(200, enemy.transform.position - transform.position, 1, null, 0);
		}
		else {
			ClassTransformList _siege = script_game.team_siege[enemy_team];
			// A broken engine is only switched off, not destroyed, so its death flag drops it as a
			// target.
			if (target_enemy && target_enemy.death)
				target_enemy = null;
			if (!target_enemy && _siege._transform.Count > 0)
				target_enemy = _siege._transform[Random.Range(0, _siege._transform.Count)].GetComponent<sc_siege>();
			if (target_enemy)
				target_enemy.health -= 200;
		}
	}
}
