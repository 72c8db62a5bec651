using UnityEngine;

// показ меню отрядов: пока оно открыто, управление и кнопка отрядов скрыты (Close меню их возвращает)
public class sc_squad_controll : MonoBehaviour {
	[SerializeField]
	private Transform menu, input;
	[SerializeField]
	private gui_convas_button button;

	public void Activate(bool _active) {
		menu.gameObject.SetActive(_active);
		input.gameObject.SetActive(!_active);
		button.Enabled(!_active);
	}
}
