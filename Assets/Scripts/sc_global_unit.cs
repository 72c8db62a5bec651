using UnityEngine;

/// <summary>
/// An army (lord) on the global map.
/// </summary>
public class sc_global_unit : MonoBehaviour {
	public ClassGlobalMapUnit global_unit;
	//цвет клана
	public Color color;
	//юнит в бою
	public bool fight;
	//ответ лорда о троне и о воеводе: 0 - не спрашивали, 1 - да, 2 - нет
	public int d_throne, d_warlord;

	//флаг над армией
	[SerializeField]
	Renderer flag;

	sc_info script_info;

	void Start () {
		script_info = GameObject.Find ("Info").GetComponent<sc_info> ();
		color = script_info.clan [global_unit.clan].color;
		GameObject.Find ("Game").GetComponent<sc_global_game> ().unit.Add (transform);
	}

	public void ActivateFlag () {
		flag.material.SetTexture ("_MainTex", script_info.flag [global_unit.flag].image);
	}

	public void ColculateSolders () {
		global_unit.ColculateSolders ();
	}

	public void NewClan (int clan) {
		script_info.clan [global_unit.clan].global_unit.Remove (global_unit);
		global_unit.clan = clan;
		script_info.clan [clan].global_unit.Add (global_unit);
		color = script_info.clan [clan].color;
	}
}
