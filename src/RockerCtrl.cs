using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// On-screen joystick built on ScrollRect. The dragged content is kept within a circle of 20% of
/// the view's width, and the stick is exposed as a direction scaled by an intensity from 0 to 1.
/// </summary>
public class RockerCtrl : ScrollRect
{
    private float m_radius = 0f;
    public float m_rocker_intensity;
    public Vector2 m_rocker_dir;
    void Start()
    {
        // Example: a width of 200 gives a radius of 40.
        m_radius = (transform as RectTransform).sizeDelta.x * 0.2f;
    }
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        Vector2 dir = content.anchoredPosition;
        if (dir.magnitude > m_radius)
        {
            dir = dir.normalized * m_radius;
            SetContentAnchoredPosition(dir);
        }
        // Example: a drag of 20 with radius 40 gives an intensity of 0.5.
        m_rocker_intensity = dir.magnitude / m_radius;
        m_rocker_dir = dir.normalized;
    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        // Releasing the stick zeroes the output.
        m_rocker_intensity = 0;
        m_rocker_dir = Vector2.zero;
    }
    public Vector2 GetIntensityDir() => m_rocker_dir * m_rocker_intensity;
}
