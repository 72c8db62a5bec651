using UnityEngine;

/// <summary>
/// Preview of a unit's body. It keeps what is to be shown and switches its object on or off.
/// </summary>
public class sc_body_screen : MonoBehaviour {
	public int scene, pose, flag, index;
	public ClassGlobalUnit unit;
	//какие части показывать
	public bool[] show;

	public void Activate (bool active, int _scene, int _pose, int _flag, int _index) {
		scene = _scene;
		pose = _pose;
		flag = _flag;
		index = _index;
		gameObject.SetActive (active);
	}

	public void CreateUnit (ClassGlobalUnit _unit, params bool[] _show) {
		unit = _unit;
		show = _show;
	}
}
