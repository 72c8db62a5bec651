using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The doctor's goods, handed to the goods shop (win_doctor).
/// </summary>
public class sc_doctor : MonoBehaviour {
	public List<int> objects = new List<int>();
}
