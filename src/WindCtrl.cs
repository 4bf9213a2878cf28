using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A trigger volume that pushes Player-tagged rigidbodies along dir by force, unless the level is
/// complete or a crash has occurred.
/// </summary>
public class WindCtrl : MonoBehaviour
{
    public Vector3 dir = Vector3.zero;
    public float force = 20;
    public bool IsRandom = false;
    private void Awake()
    {
        // IsRandom is read only here, so changing it later does not start or stop the direction
        // changes.
        if (IsRandom)
            StartCoroutine(RandomDir());
    }
    private IEnumerator RandomDir()
    {
        while (true)
        {
            // A new unit direction every 2 seconds.
            dir = Random.insideUnitSphere.normalized;
            yield return new WaitForSeconds(2);
        }
    }
    private void OnTriggerStay(Collider collider)
    {
        if (collider.tag == "Player")
        {
            if (!GameManager.IsComplete && !MoveCtrl.IsCollision)
            {
                collider.GetComponent<Rigidbody>().AddForce(dir * force);
            }
        }

    }
}
