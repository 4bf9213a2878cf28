using UnityEngine;

public class FPSCameraCtrl : MonoBehaviour
{
    public Transform camera_transfrom;
    public Vector3 v3 = new Vector3(30, 0, 0);
    public InputCtrl input;
    /// <summary>
    /// pitch is the accumulated tilt in degrees, which each step keeps within -85..80; one frame's
    /// step can overshoot the bound.
    /// </summary>
    private float pitch = 0;
    void Start()
    {
        input = GetComponent<InputCtrl>();
    }
    void Update()
    {
        if ((Input.GetKey(KeyCode.JoystickButton4) || Input.GetKey(KeyCode.Q)) && pitch > -85)
        {
            CamRotateDown();
        }
        else if ((Input.GetKey(KeyCode.JoystickButton5) || Input.GetKey(KeyCode.E)) && pitch < 80)
        {
            CamRotateUp();
        }


    }
    public void CamRotateUp()
    {
        // Skipped while the camera is inactive, so pitch never moves without the camera.
        if (!camera_transfrom.gameObject.activeInHierarchy || pitch >= 80) return;
        // Negative x tilts up; pitch changes by the same amount to stay in step.
        camera_transfrom.Rotate(-v3 * Time.deltaTime);
        pitch += v3.x * Time.deltaTime;
    }
    public void CamRotateDown()
    {
        if (!camera_transfrom.gameObject.activeInHierarchy || pitch <= -85) return;
        camera_transfrom.Rotate(v3 * Time.deltaTime);
        pitch -= v3.x * Time.deltaTime;
    }
}
