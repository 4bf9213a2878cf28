/*
 * Dragging this scroll view tilts both the free and first-person cameras up or down, each drag
 * event taking one tilt step through the handlers collected in CameraListUI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class CamUICtrl : ScrollRect
{
    CameraListUI cameraList;
    private void Awake()
    {
        cameraList = GetComponent<CameraListUI>();
    }
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);

        // The sign is measured from where the press began, not from the previous event, so holding
        // the pointer above the start keeps tilting up.
        float y = eventData.position.y - eventData.pressPosition.y;
        if (y > 0)
        {
            cameraList.freeCameraCtrl.CamRotateUp();
            cameraList.fPSCameraCtrl.CamRotateUp();
        }
        else if (y < 0)
        {
            cameraList.freeCameraCtrl.CamRotateDown();
            cameraList.fPSCameraCtrl.CamRotateDown();
        }
    }
}
