/*
 * Forwards a Shoot call to the assigned crusher, doing nothing when none is set.
 */
using UnityEngine;

public class sc_wc_animator : MonoBehaviour
{
    [SerializeField] private sc_wall_crusher2 script;

    private void Shoot()
    {
        if (script)
        {
            script.Shoot();
        }
    }
}
