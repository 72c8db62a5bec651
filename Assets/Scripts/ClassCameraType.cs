/*
 * Holds serializable camera settings; the constructor sets height, flang and rotate_speed and
 * leaves the other fields at zero.
 */
using System;

[Serializable]
public class ClassCameraType {
    public float zoom;
    public float height;
    public float flang;
    public int look;
    public UnityEngine.Vector3 look_angle;
    public float rotate_speed;

    public ClassCameraType () {
        height = 1;
        flang = 1;
        rotate_speed = 10;
    }
}
