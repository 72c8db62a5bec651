using UnityEngine;

/// <summary>
/// Moves an army over the global map toward a point or after a target, and hides it in a town.
/// </summary>
public class sc_global_move : MonoBehaviour {
	public float speed = 10f;
	//согласие лорда идти за игроком и идти к замку: 0 - да, 1 - нет
	public int dialog_want_gome, dialog_want_gocastle;
	[HideInInspector]
	public sc_global_bot script_bot;
	sc_global_game script_game;

	//иконка армии по отряду global_unit.squad
	[SerializeField]
	Renderer icon;
	[SerializeField]
	Texture2D[] icons;

	Vector3 point;
	Transform target;
	bool go, hide;

	void Start () {
		script_bot = GetComponent<sc_global_bot> ();
		script_game = GameObject.Find ("Game").GetComponent<sc_global_game> ();
		dialog_want_gome = Random.Range (0, 2);
		dialog_want_gocastle = Random.Range (0, 2);
	}

	void Update () {
		if (!go) return;
		// A target is followed for as long as it is set; a bare point ends the move on arrival. The player's
		// army stops at its target too, and meets what it reached.
		if (target) point = target.position;
		point.y = transform.position.y;
		transform.LookAt (point);
		transform.position = Vector3.MoveTowards (transform.position, point, speed * Time.deltaTime);
		bool player = script_game.script_unit.transform == transform;
		if (transform.position != point || target && !player) return;
		go = false;
		if (player) script_game.Meet (target);
	}

	// A hidden army leaves its town when it is sent anywhere.
	public void Go (Vector3 _point, Transform _target) {
		if (hide) Hide (false, null);
		point = _point;
		target = _target;
		go = true;
	}

	public void TargetFriend (sc_global_unit friend) {
		Go (friend.transform.position, friend.transform);
	}

	// _hide true puts the army inside town t (it stops and its renderers turn off); false shows it.
	public void Hide (bool _hide, Transform t) {
		hide = _hide;
		if (_hide) {
			go = false;
			transform.position = t.position;
		}
		foreach (Renderer r in GetComponentsInChildren<Renderer> ()) r.enabled = !_hide;
	}

	public void CreateDefaultIcon () {
		icon.material.SetTexture ("_MainTex", icons [GetComponent<sc_global_unit> ().global_unit.squad]);
	}
}
