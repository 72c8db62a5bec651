/*
 * Drives a siege machine at a gate and back. While gate_script exists, the machine rolls forward
 * and steers toward the gate until it is within gate_distance, then stops and attacks. Once the
 * gate object is gone, it backs away within 15 units, steering toward a heading 90 degrees from
 * its starting yaw, and then idles. Restart puts a deactivated machine back at its recorded start
 * pose.
 */
using UnityEngine;

public class sc_wall_crusher2 : MonoBehaviour
{
    [SerializeField] private AudioClip[] sound_hit;
    [SerializeField] private float speed = 10f;
    [SerializeField] private float rotation_speed = 2f;
    [SerializeField] private float gate_distance = 6f;
    [SerializeField] private sc_gate gate_script;
    [SerializeField] private sc_siege script_siege;
    [SerializeField] private int damage = 100;
    [SerializeField] private Animator animator;
    private Vector3 target_position;
    private Vector3 angle;
    private float distance;
    private float angle_diff;
    private float timer;
    private float end_angle;
    private bool rotate = true;
    private Vector3 start_position;
    private Vector3 start_rotation;

    private void Awake()
    {
        start_position = transform.position;
        start_rotation = transform.eulerAngles;
    }

    private void Start()
    {
        target_position = gate_script.transform.position;
        // The target point is fixed here from the gate's position at Start and is never refreshed,
        // and the retreat heading is the starting yaw plus 90 degrees.
        end_angle = transform.eulerAngles.y + 90f;
    }

    private void Update()
    {
        // Distance is measured on the XZ plane, so a height difference between machine and gate
        // does not delay arrival.
        distance = Vector3.Distance(new Vector3(transform.position.x, 0f, transform.position.z),
            new Vector3(target_position.x, 0f, target_position.z));
        angle = Quaternion.LookRotation(target_position - transform.position).eulerAngles;
        if (gate_script)
        {
            if (distance > gate_distance)
            {
                angle_diff = Functions.AngleSingle180(transform.eulerAngles.y - angle.y);
                GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.forward * speed);
                Anim(1);
            }
            else
            {
                Anim(2);
                timer += Time.deltaTime;
                // Timed hits every 5 seconds run only when no animator is assigned; with one,
                // Shoot depends on outside callers such as sc_wc_animator.
                if (!animator && timer >= 5f)
                {
                    Shoot();
                    timer = 0f;
                }

                // Making the body kinematic holds it in place at the gate; the retreat branch
                // switches physics back on.
                if (!GetComponent<Rigidbody>().isKinematic)
                {
                    GetComponent<Rigidbody>().isKinematic = true;
                }
            }
        }
        else if (distance < 15f)
        {
            // A destroyed gate fails Unity's null check on gate_script, so the machine reverses
            // along its back direction until it is 15 units away.
            Anim(1);
            if (GetComponent<Rigidbody>().isKinematic)
            {
                GetComponent<Rigidbody>().isKinematic = false;
            }

            angle_diff = Functions.AngleSingle180(transform.eulerAngles.y - end_angle);
            GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.back * speed);
        }
        else
        {
            // Past 15 units, rotate stays false until Restart, so steering stops for good.
            Anim(0);
            rotate = false;
        }

        if (rotate)
        {
            // A 2-degree dead zone stops it from swinging around the target heading; turning runs
            // at rotation_speed degrees per second.
            if (angle_diff > 2f)
            {
                transform.eulerAngles -= new Vector3(0f, Time.deltaTime * rotation_speed, 0f);
            }
            else if (angle_diff < -2f)
            {
                transform.eulerAngles += new Vector3(0f, Time.deltaTime * rotation_speed, 0f);
            }
        }
    }

    private void Anim(int _anim)
    {
        if (animator)
        {
            animator.SetInteger("doing", _anim);
        }
    }

    public void Shoot()
    {
        GetComponent<AudioSource>().clip = sound_hit[Random.Range(0, sound_hit.Length)];
        GetComponent<AudioSource>().Play();
        // The integer Random.Range excludes its upper bound, so damage 100 deals 100 to 199.
        gate_script.Damage(Random.Range(damage, damage * 2), transform.TransformDirection(Vector3.forward));
    }

    public void Restart()
    {
        // Only a deactivated machine whose gate still exists is restarted.
        if (gameObject.activeSelf || !gate_script) return;
        script_siege.death = false;
        script_siege.health = script_siege.health_max;
        // A zero vector counts as an unrecorded pose and is left unchanged.
        if (start_position != Vector3.zero)
        {
            transform.position = start_position;
        }

        if (start_rotation != Vector3.zero)
        {
            transform.eulerAngles = start_rotation;
        }

        GetComponent<Rigidbody>().isKinematic = false;
        rotate = true;
        timer = 0f;
        gameObject.SetActive(true);
    }
}
