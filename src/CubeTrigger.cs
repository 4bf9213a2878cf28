/*
 * Anything staying in this trigger counts one pickup, then the cube hides.
 */
using UnityEngine;

public class CubeTrigger : MonoBehaviour
{
    public FourSceneCtrl Ctrl;
    private void OnTriggerStay(Collider collider)
    {
        Ctrl.SubCount();
        gameObject.SetActive(false);
    }
}
