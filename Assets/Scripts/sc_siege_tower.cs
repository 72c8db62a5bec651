using UnityEngine;

// осадная башня / корабль с опускаемой платформой
public class sc_siege_tower : MonoBehaviour {
	public bool open_platform;
	[SerializeField]
	private Animator animator;

	public void OpenPlatform() {
		open_platform = false;
		if (animator)
			animator.SetInteger("open", 1);
	}
	//возврат в бой: целая, платформа закрыта
	public void Restart() {
		sc_siege _siege = GetComponent<sc_siege>();
		_siege.health = _siege.health_max;
		_siege.death = false;
		open_platform = true;
		if (animator)
			animator.SetInteger("open", 0);
		gameObject.SetActive(true);
	}
}
