using UnityEngine;

// камера игрока
public class sc_camera : MonoBehaviour {
	public sc_arrow arrow;
}
