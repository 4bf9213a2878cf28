/*
 * Shows the live distance to the UAV as a label turned toward it. The font is scaled by the
 * current distance over the starting distance. Within 20 units the label is cleared and the
 * particles stop.
 */
using UnityEngine;

public class DistanceUI : MonoBehaviour
{
    public TextMesh text;
    public Transform Uav;
    public ParticleSystem particle;
    private float fontSize;
    private float init_distance;
    private float current_distance;
    private void Start()
    {
        fontSize = text.fontSize;
        init_distance = Vector3.Distance(transform.position, Uav.position);
    }
    private void Update()
    {
        current_distance = Vector3.Distance(transform.position, Uav.position);
        if (current_distance < 20)
        {
            text.text = string.Empty;
            particle.Stop();
        }
        else
        {
            transform.LookAt(Uav);
            if (particle.isStopped)
                particle.Play();
            text.text = current_distance.ToString("#");
            // Example: font 40 at a start distance of 100 becomes 20 at distance 50.
            text.fontSize = (int)(fontSize * (current_distance / init_distance));
        }

    }
}
