/*
 * Holds the two camera controllers that CamUICtrl tilts from drag input.
 */
using UnityEngine;

public class CameraListUI : MonoBehaviour
{
    public FreeCameraCtrl freeCameraCtrl;
    public FPSCameraCtrl fPSCameraCtrl;
}
