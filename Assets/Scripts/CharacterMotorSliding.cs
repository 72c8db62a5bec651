/*
 * Holds serializable sliding settings whose defaults are set in the constructor; the shown code
 * only stores them and reads none.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterMotorSliding {
    public bool enabled;
    public float slidingSpeed;
    public float sidewaysControl;
    public float speedControl;

    public CharacterMotorSliding () {
        enabled = true;
        slidingSpeed = 15;
        sidewaysControl = 1.0f;
        speedControl = 0.4f;
    }
}
