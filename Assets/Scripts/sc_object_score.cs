using UnityEngine;

/// <summary>
/// The hunting score of the scene; sc_forest pays for every 5.
/// </summary>
public class sc_object_score : MonoBehaviour {
	public int score;
}
