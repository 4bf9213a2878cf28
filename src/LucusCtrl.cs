/*
 * Keeps this trail object on aim while drawing is enabled, and freezes it once the level completes
 * or drawing is turned off.
 */
using UnityEngine;

public class LucusCtrl : MonoBehaviour
{
    public static bool IsDraw = true;
    public GameObject aim;
    private void Awake()
    {
        transform.position = aim.transform.position;
    }
    void Update()
    {
        if (GameManager.IsComplete) return;
        if (IsDraw)
        {
            transform.position = aim.transform.position;
        }
    }
}
