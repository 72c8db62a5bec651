using UnityEngine;

/// <summary>
/// A forest animal: it is in the forest's and the game's animal lists from its start; sc_forest2
/// takes it out of both when it leaves.
/// </summary>
public class sc_animal : MonoBehaviour {
	[HideInInspector]
	public sc_forest2 script_forest;
	[HideInInspector]
	public sc_game script_game;

	void Start () {
		script_forest.animals.Add(transform);
		script_game.animals.Add(transform);
	}
}
