/*
 * Counts down pickups from four; at zero it shows End and sets the message text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FourSceneCtrl : MonoBehaviour
{
    public int count = 4;
    public GameObject End;
    public Text message;
    public void SubCount()
    {
        count--;
        if (count == 0)
        {
            End.SetActive(true);
            message.text = "收集完毕，前往红色地标";
        }
    }
}
