using UnityEngine;

/// <summary>
/// A forest animal: wanders, turning now and then; it is in the forest's and the game's animal
/// lists while it lives.
/// </summary>
public class sc_animal : MonoBehaviour {
	[HideInInspector]
	public sc_forest2 script_forest;
	[HideInInspector]
	public sc_game script_game;

	[SerializeField]
	float speed = 2;

	void Start () {
		script_forest.animals.Add(transform);
		script_game.animals.Add(transform);
		Invoke("Turn", Random.Range(2f, 6f));
	}

	void Update () {
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	void Turn () {
		Invoke("Turn", Random.Range(2f, 6f));
		transform.Rotate(0, Random.Range(-90f, 90f), 0);
	}

	void OnDestroy () {
		script_forest.animals.Remove(transform);
		script_game.animals.Remove(transform);
	}
}
