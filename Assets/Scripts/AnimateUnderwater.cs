/*
 * Scrolls four texture layers of the attached renderer's material. Each frame, every offset is set
 * to elapsed game time times its speed, so offsets are absolute rather than accumulated. Start
 * scales the inspector speeds down by ten once, before the first Update.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimateUnderwater : MonoBehaviour {
    public Vector2 texture1Speed;
    public Vector2 texture2Speed;
    public Vector2 distort1Speed;
    public Vector2 distort2Speed;
    private Vector2 texture1UV;
    private Vector2 texture2UV;
    private Vector2 distortionMap1UV;
    private Vector2 distortionMap2UV;

    public virtual void Start () {
        // Because of this division, an inspector value is ten times the offset change per second.
        // For example, a speed of (1, 0) becomes (0.1, 0), so at Time.time 5 the offset is (0.5,
        // 0).
        this.texture1Speed /= 10;
        this.texture2Speed /= 10;
        this.distort1Speed /= 10;
        this.distort2Speed /= 10;
    }

    public virtual void Update () {
        this.texture1UV.x = Time.time * this.texture1Speed.x;
        this.texture1UV.y = Time.time * this.texture1Speed.y;
        this.texture2UV.x = Time.time * this.texture2Speed.x;
        this.texture2UV.y = Time.time * this.texture2Speed.y;
        this.distortionMap1UV.x = Time.time * this.distort1Speed.x;
        this.distortionMap1UV.y = Time.time * this.distort1Speed.y;
        this.distortionMap2UV.x = Time.time * this.distort2Speed.x;
        this.distortionMap2UV.y = Time.time * this.distort2Speed.y;
        this.GetComponent<Renderer>().material.SetTextureOffset("_Texture1", this.texture1UV);
        this.GetComponent<Renderer>().material.SetTextureOffset("_Texture2", this.texture2UV);
        this.GetComponent<Renderer>().material.SetTextureOffset("_DistortionMap1", this.distortionMap1UV);
        this.GetComponent<Renderer>().material.SetTextureOffset("_DistortionMap2", this.distortionMap2UV);
    }

    public virtual void Main () {
    }
}
