/*
 * Siege engine crew: SetTeam stores its team and whether it is selected.
 */
using UnityEngine;

// расчёт осадного орудия
public class sc_scuad_soldier : MonoBehaviour {
	public int team;
	public bool select;

	public void SetTeam(int _team, bool _select) {
		team = _team;
		select = _select;
	}
}
