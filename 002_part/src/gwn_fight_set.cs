using UnityEngine;

public class gwn_fight_set : MonoBehaviour {
	public void Activate () {}
}
