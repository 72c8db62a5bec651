/*
 * Empty MonoBehaviour; adding it to an object adds no behaviour.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class sc_class : MonoBehaviour
{
    
}
