using UnityEngine;

// показ меню отрядов
public class sc_squad_controll : MonoBehaviour {
	[SerializeField]
	private Transform menu;

	public void Activate(bool _active) {
		menu.gameObject.SetActive(_active);
	}
}
