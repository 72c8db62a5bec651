using UnityEngine;

// отряд игрока: приказ солдатам (читает sc_bot_new), command 0 - стоять, 1 - в атаку
public class sc_squad : MonoBehaviour {
	public bool activate;
	public int solders;
	public int squad;
	public int command = 1;

	public void Solders(int _solders) {
		solders = _solders;
	}

	public void Squad(int _squad) {
		squad = _squad;
	}

	public void SquadCommand(int _command) {
		command = _command;
	}
}
