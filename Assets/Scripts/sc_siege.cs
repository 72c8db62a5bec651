using System.Collections.Generic;
using UnityEngine;

// осадное орудие: команда, прочность, расчёт
public class sc_siege : MonoBehaviour {
	public int team;
	public bool player;
	public sc_scuad_soldier script_squad_gui;
	public bool death;
	public int health;
	public int health_max;
	private sc_game script_game;

	void Start () {
		script_game = GameObject.Find("Game").GetComponent<sc_game>();
		health = health_max;
	}
	//целое орудие стоит в списке своей команды, разбитое выходит из боя
	void Update () {
		List<Transform> _list = script_game.team_siege[team]._transform;
		if (health <= 0) {
			death = true;
			_list.Remove(transform);
			gameObject.SetActive(false);
		}
		else if (!_list.Contains(transform))
			_list.Add(transform);
	}
}
