using UnityEngine;

public class FloatingCtrl : MonoBehaviour
{
    public Vector3 floating_dir;
    private Rigidbody rb;
    public static float force = 10;
    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }
    void FixedUpdate()
    {
        // A new random direction every physics step gives jitter rather than steady drift;
        // outside GPS mode the push is three times stronger.
        floating_dir = Random.insideUnitSphere.normalized;
        if (GameManager.flyModel == FlyModel.GPS模式)
        {
            rb.AddForce(floating_dir * force);
        }
        else
        {
            rb.AddForce(floating_dir * force * 3);
        }
    }
}
