/*
 * Holds a ClassClan reference; its Start and Update methods do nothing.
 */
using UnityEngine;

public class sc_copy_clan : MonoBehaviour
{
    public ClassClan clan;
    
    void Start ()
    {
	
    }
    
    void Update () 
    {
    
    }
}
