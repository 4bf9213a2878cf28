/*
 * Keeps one of three camera objects active and switches between them on C or joystick button 0.
 * During replay it cycles through free, third-person and first-person views using count. After a
 * crash it forces the free view. Otherwise it swaps third-person and first-person.
 * RecordCtrl.isPlaying and the static MoveCtrl.IsCollision choose the branch.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
    public GameObject tps_camera;
    public GameObject fps_camera;
    public GameObject free_camera;
    public RecordCtrl recordCtrl;
    private int count = 0;
    private void Awake()
    {
        // Replaces any inspector value with the RecordCtrl on this same object.
        recordCtrl = GetComponent<RecordCtrl>();
    }
    private void Update()
    {
        // If all three views are off, third-person is restored, so the screen never stays without
        // an active camera.
        if (!tps_camera.activeInHierarchy && !fps_camera.activeInHierarchy && !free_camera.activeInHierarchy)
        {
            tps_camera.SetActive(true);
            fps_camera.SetActive(false);
            free_camera.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.C) || Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            ChangeCamView();
        }
    }
    public void ChangeCamView()
    {

        if (recordCtrl.isPlaying)
        {
            // Trace from zero: the first press shows free and count becomes 1, then third-person
            // and 2, then first-person and 3. The fourth press takes the else branch, shows free
            // and sets 0, and the increment makes it 1, so the cycle repeats.
            if (count == 0)
            {
                tps_camera.SetActive(false);
                fps_camera.SetActive(false);
                free_camera.SetActive(true);
            }
            else if (count == 1)
            {
                tps_camera.SetActive(true);
                fps_camera.SetActive(false);
                free_camera.SetActive(false);
            }
            else if (count == 2)
            {
                tps_camera.SetActive(false);
                fps_camera.SetActive(true);
                free_camera.SetActive(false);
            }
            else
            {
                tps_camera.SetActive(false);
                fps_camera.SetActive(false);
                free_camera.SetActive(true);
                count = 0;
            }

            count++;
        }
        else if (MoveCtrl.IsCollision)
        {
            tps_camera.SetActive(false);
            fps_camera.SetActive(false);
            free_camera.SetActive(true);
        }
        else
        {
            // This swaps first-person and third-person; from the free view it goes to third-person.
            tps_camera.SetActive(!tps_camera.activeInHierarchy);
            // This reads the third-person state already flipped on the line above, so first-person
            // always ends up opposite to it.
            fps_camera.SetActive(!tps_camera.activeInHierarchy);
            free_camera.SetActive(false);
        }

    }
}
