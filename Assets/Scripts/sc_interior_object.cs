using UnityEngine;

/// <summary>
/// Holds the pints points only; Start and Update are empty.
/// </summary>
public class sc_interior_object : MonoBehaviour 
{
	public Transform[] pints;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
