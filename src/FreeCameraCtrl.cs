/*
 * Flies a free camera rigidbody only after a crash or once the level is complete. The four input
 * axes map to forward, strafe, climb and yaw according to the stick layout, the same way MoveCtrl
 * maps them. Q, E or the shoulder buttons tilt the rotateForUpDown child within pitch limits.
 */
using UnityEngine;

public class FreeCameraCtrl : MonoBehaviour
{
    public GameObject Uav = null;
    public InputCtrl input_ctrl;
    public float speed = 10;
    public float up_down_speed = 8;
    public float rotate_speed = 40;
    private float right = 0;
    private float forward = 0;
    private float up = 0;
    private Rigidbody rb;
    public Transform rotateForUpDown;
    /// <summary>
    /// Accumulated Euler angles starting at zero; MoveRotation sets an absolute rotation, so the
    /// first active frame replaces the starting rotation with these angles.
    /// </summary>
    private Vector3 dir = Vector3.zero;
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (MoveCtrl.IsCollision || GameManager.IsComplete)
        {
            // The pitch checks here repeat the ones inside the rotate methods.
            if ((Input.GetKey(KeyCode.JoystickButton4) || Input.GetKey(KeyCode.Q)) && pitch > -85)
            {
                CamRotateDown();
            }
            else if ((Input.GetKey(KeyCode.JoystickButton5) || Input.GetKey(KeyCode.E)) && pitch < 80)
            {
                CamRotateUp();
            }
            switch (GameManager.layoutMode)
            {
                case LayoutMode.中国手:
                    forward = input_ctrl.key_vertical_intensity;
                    right = input_ctrl.key_horizontal_intensity;
                    up = input_ctrl.key_R_vertical_intensity;
                    // Yaw rate example: right stick fully sideways with rotate_speed 40 turns 40
                    // degrees per second.
                    dir += transform.up * input_ctrl.key_R_horizontal_intensity * Time.deltaTime * rotate_speed;
                    break;
                case LayoutMode.日本手:
                    forward = input_ctrl.key_vertical_intensity;
                    right = input_ctrl.key_R_horizontal_intensity;
                    up = input_ctrl.key_R_vertical_intensity;
                    dir += transform.up * input_ctrl.key_horizontal_intensity * Time.deltaTime * rotate_speed;
                    break;
                case LayoutMode.美国手:
                    forward = input_ctrl.key_R_vertical_intensity;
                    right = input_ctrl.key_R_horizontal_intensity;
                    up = input_ctrl.key_vertical_intensity;
                    dir += transform.up * input_ctrl.key_horizontal_intensity * Time.deltaTime * rotate_speed;
                    break;
            }
            rb.MoveRotation(Quaternion.Euler(dir));
            // Forward and strafe follow the body's axes at speed, while climb uses world up at
            // up_down_speed. Example: forward 1 for 0.1 s moves 1 unit.
            rb.MovePosition(transform.position + ((transform.forward * forward + transform.right * right) * speed + Vector3.up * up * up_down_speed) * Time.deltaTime);
        }

    }
    /// <summary>
    /// Pitch is tracked in degrees as in FPSCameraCtrl, and each step caps it to -85..80.
    /// </summary>
    private float pitch = 0;
    /// <summary>
    /// Tilt rate of 30 degrees per second about x.
    /// </summary>
    public Vector3 v3 = new Vector3(30, 0, 0);
    public void CamRotateUp()
    {
        // Unlike FPSCameraCtrl, there is no active-object check here, so drags from CamUICtrl tilt
        // this camera even while it is hidden.
        if (pitch >= 80) return;
        rotateForUpDown.Rotate(-v3 * Time.deltaTime);
        pitch += v3.x * Time.deltaTime;
    }
    public void CamRotateDown()
    {
        if (pitch <= -85) return;
        rotateForUpDown.Rotate(v3 * Time.deltaTime);
        pitch -= v3.x * Time.deltaTime;
    }
}
