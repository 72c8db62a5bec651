/*
 * Moves and turns its object as a free-flying camera. Each frame, the vertical and horizontal axes
 * step it along its own forward and right directions, and mouse movement changes its pitch and
 * yaw.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_camera_fly : MonoBehaviour {
    public float speed;
    public float rotation_speed;
    public sc_camera_fly () {
        speed = 200;
        rotation_speed = 200;
    }

    public virtual void Start () {
    }

    public virtual void Update () {
        // Each test fires only when the axis is nonzero, so only the sign of the input matters,
        // not its size: any forward input moves a full speed*deltaTime, such as 200*0.02 = 4 units
        // per frame.
        if (!(Input.GetAxis("Vertical") >= 0)) this.transform.position = this.transform.position - this.transform.TransformDirection(Vector3.forward * speed * Time.deltaTime);
        if (!(Input.GetAxis("Vertical") <= 0)) this.transform.position = this.transform.position + this.transform.TransformDirection(Vector3.forward * speed * Time.deltaTime);
        if (!(Input.GetAxis("Horizontal") <= 0)) this.transform.position = this.transform.position + this.transform.TransformDirection(Vector3.right * speed * Time.deltaTime);
        if (!(Input.GetAxis("Horizontal") >= 0)) this.transform.position = this.transform.position + this.transform.TransformDirection(Vector3.left * speed * Time.deltaTime);
        // Moving the mouse up lowers the x angle, which pitches the view upward.
        float pitch = this.transform.localEulerAngles.x - Input.GetAxis("Mouse Y") * rotation_speed * Time.deltaTime;
        Vector3 pitchAngles = this.transform.localEulerAngles;
        pitchAngles.x = pitch;
        this.transform.localEulerAngles = pitchAngles;
        float yaw = this.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * rotation_speed * Time.deltaTime;
        Vector3 yawAngles = this.transform.localEulerAngles;
        yawAngles.y = yaw;
        this.transform.localEulerAngles = yawAngles;
    }

    public virtual void Main () {
    }
}
