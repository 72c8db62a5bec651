/*
 * Component whose LateUpdate and Main bodies are empty, so it does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class SplashScript_Legacy : MonoBehaviour {
    public virtual void LateUpdate () {
    }

    public virtual void Main () {
    }
}
