/*
 * Flies the UAV rigidbody and runs its crash and replay states. While powered, Update turns yaw
 * input into dir and tilts the visual model, and FixedUpdate applies that rotation and blends the
 * velocity toward a target set by the sticks. Hitting anything not tagged Terrains sets
 * IsCollision, knocks the UAV back and spins the model. Touching terrain after that, or too fast,
 * plays the destruction. After a crash or on completion, P or button 2 starts RecordCtrl playback.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class MoveCtrl : MonoBehaviour
{
    private Vector3 dir = Vector3.zero;
    /// <summary>
    /// Visual tilt per unit of stick: 3 degrees of pitch for forward and 3 of roll for right.
    /// </summary>
    private Vector3 forward_rotate = new Vector3(3, 0, 0);
    private Vector3 right_rotate = new Vector3(0, 0, 3);
    public static float speed = 10;
    public static float up_down_speed = 8;
    public static float rotate_speed = 30;
    [Header("========输入端口========")]
    public InputCtrl input_ctrl;
    private Rigidbody rb;
    private Vector3 velocity = Vector3.zero;
    [Header("========飞行动画========")]
    public Animator animator;
    public ParticleSystem particle;
    public static bool IsCollision = false;
    /// <summary>
    /// Last inputs read in FixedUpdate; Update also uses them to tilt the model.
    /// </summary>
    private float right = 0;
    private float forward = 0;
    private float up = 0;
    public Transform rotate_uav;
    private Vector3 collision_v3;
    private RecordCtrl recordCtrl;
    private float burn_speed;
    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        // dir starts from the current angles, so the first MoveRotation keeps the starting
        // heading.
        dir = transform.eulerAngles;
        recordCtrl = GetComponent<RecordCtrl>();
    }
    void Update()
    {
        if (GameManager.IsComplete) //判定是否达到目标点
        {
            if (Input.GetKeyDown(KeyCode.JoystickButton2) || Input.GetKeyDown(KeyCode.P))
            {
                if (recordCtrl.isPlaying)
                    recordCtrl.ResetPlay();
                else
                    recordCtrl.isPlaying = true;
                rotate_uav.gameObject.SetActive(true);

                animator.SetBool("Start", true);
            }
        }
        else if (IsCollision)
        {
            GameManager.IsComplete = false;
            // While the model is visible and not replaying, it spins each frame by the axis from
            // the collision, scaled by 10 as Euler angles, so the spin speed depends on frame
            // rate.
            if (rotate_uav.gameObject.activeInHierarchy && !recordCtrl.isPlaying)
                rotate_uav.Rotate(collision_v3 * 10);
            else if ((Input.GetKeyDown(KeyCode.JoystickButton2) || Input.GetKeyDown(KeyCode.P)) && particle.isStopped)
            {
                DoRePlay();
            }
        }
        else
        {
            if (InputCtrl.Power_Start)
            {
                rb.useGravity = false;
                switch (GameManager.layoutMode)
                {
                    case LayoutMode.中国手:
                        // 中国手 yaws from the right stick's horizontal axis; the other two layouts
                        // use the left stick.
                        if (input_ctrl.key_R_horizontal_intensity != 0f)
                        {
                            dir += transform.up * input_ctrl.key_R_horizontal_intensity * Time.deltaTime * rotate_speed;
                        }
                        break;
                    case LayoutMode.日本手:
                    case LayoutMode.美国手:
                        if (input_ctrl.key_horizontal_intensity != 0f)
                        {
                            dir += transform.up * input_ctrl.key_horizontal_intensity * Time.deltaTime * rotate_speed;
                        }
                        break;
                }
            }
            else
                rb.useGravity = true;
            // Vertical speed kept for OnCollisionEnter, which destroys the UAV on a terrain impact
            // faster than 15.
            burn_speed = rb.velocity.y;
            animator.SetBool("Start", InputCtrl.Power_Start);
            // Example: forward 1 and right 0.5 give the model the body angles plus (3, 0, -1.5).
            rotate_uav.eulerAngles = transform.eulerAngles + forward_rotate * forward + -right_rotate * right;
        }
    }
    private void FixedUpdate()
    {
        if (!IsCollision && InputCtrl.Power_Start && !GameManager.IsComplete)
        {

            rb.MoveRotation(Quaternion.Euler(dir));
            switch (GameManager.layoutMode)
            {
                case LayoutMode.中国手:
                    forward = input_ctrl.key_vertical_intensity;
                    right = input_ctrl.key_horizontal_intensity;
                    up = input_ctrl.key_R_vertical_intensity;

                    break;
                case LayoutMode.日本手:
                    forward = input_ctrl.key_vertical_intensity;
                    right = input_ctrl.key_R_horizontal_intensity;
                    up = input_ctrl.key_R_vertical_intensity;
                    break;
                case LayoutMode.美国手:
                    forward = input_ctrl.key_R_vertical_intensity;
                    right = input_ctrl.key_R_horizontal_intensity;
                    up = input_ctrl.key_vertical_intensity;
                    break;
            }

            velocity.x = right;
            velocity.z = forward;
            if (InputCtrl.Power_Start)
                velocity.y = up;
            // The stick's magnitude is kept: forward 0.3 alone targets 3 units per second. The
            // scaling is then applied on world axes.
            velocity = transform.TransformVector(velocity);
            velocity.x *= speed;
            velocity.z *= speed;
            velocity.y *= up_down_speed;
            // Each physics step closes 5% of the gap. Example: from 0 toward 10 gives 0.5, then
            // 0.975.
            rb.velocity = Vector3.Lerp(rb.velocity, velocity, 0.05f);
            // The animator's RotateSpeed follows the climb input.
            animator.SetFloat("RotateSpeed", up);

        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        // Any contact not tagged Terrains counts as a crash.
        if (collision.collider.tag != "Terrains")
        {
            IsCollision = true;
            rb.useGravity = true;
            // Unit vector from the first contact point toward the UAV. The impulse pushes 100
            // along it and 10 downward.
            collision_v3 = (transform.position - collision.contacts[0].point).normalized;
            rb.AddForce(collision_v3 * 100 + Vector3.down * 10, ForceMode.Impulse);
            // The cross product with up gives a horizontal axis perpendicular to the push, used as
            // the spin axis in Update.
            collision_v3 = Vector3.Cross(collision_v3, Vector3.up);
        }
        else if (IsCollision && !particle.isPlaying && !recordCtrl.isPlaying)
        {
            DoDestoryAnimate();
        }
        else
        {
            // A hard landing: burn_speed -20 destroys the UAV, while -10 lands safely.
            if (Mathf.Abs(burn_speed) > 15)
            {
                DoDestoryAnimate();
            }
        }
    }
    /// <summary>
    /// Hides the model, plays the particles, marks the crash, stops the trail and recording, and
    /// clears burn_speed.
    /// </summary>
    public void DoDestoryAnimate()
    {
        rotate_uav.gameObject.SetActive(false);
        particle.Play();
        IsCollision = true;
        LucusCtrl.IsDraw = false;
        recordCtrl.isRecord = false;
        burn_speed = 0;
    }
    /// <summary>
    /// Replay is allowed only after a crash or completion; if it is already playing, it restarts
    /// from the head.
    /// </summary>
    public void DoRePlay()
    {
        if (IsCollision || GameManager.IsComplete)
        {
            if (recordCtrl.isPlaying)
                recordCtrl.ResetPlay();
            else
                recordCtrl.isPlaying = true;
            rotate_uav.gameObject.SetActive(true);
            animator.SetBool("Start", true);
        }
    }
}
