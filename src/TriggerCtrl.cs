using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Any collider resting here with power off completes the level and stops recording and the trail.
/// </summary>
public class TriggerCtrl : MonoBehaviour
{
    public RecordCtrl recordCtrl;
    private void OnTriggerStay(Collider collider)
    {
        if (!InputCtrl.Power_Start)
        {
            GameManager.IsComplete = true;
            recordCtrl.isRecord = false;
            LucusCtrl.IsDraw = false;
        }

    }
}
