/*
 * Records the UAV's position, rotation and model rotation once per frame into a linked list, which
 * becomes a ring after 9999 samples, and plays the samples back one per frame. Nothing happens
 * until power has been switched on once, or while time is paused. When playback reaches the end it
 * stops and rewinds to the head, re-running the destruction if a crash happened.
 */
using UnityEngine;



public class RecordCtrl : MonoBehaviour
{
    private class RePlayMessage
    {
        public Vector3 Positions { get; set; }
        public Quaternion Quaternions { get; set; }
        public Quaternion UAVQuaternions { get; set; }
        public RePlayMessage next = null;
    }
    public bool isRecord = false;
    public bool isPlaying = false;
    private bool start_record = false;
    /// <summary>
    /// Samples since the last reset; at 9999 the ring closes.
    /// </summary>
    private int count;
    private RePlayMessage rePlayMessagesHead;
    private RePlayMessage currentRePlayMessages;
    public Transform UAV;
    private RePlayMessage playingMessages;
    private MoveCtrl moveCtrl;
    private void Awake()
    {
        moveCtrl = GetComponent<MoveCtrl>();
        rePlayMessagesHead = new RePlayMessage();
        currentRePlayMessages = rePlayMessagesHead;
        // Recording, the head and playback all start on the same empty node.
        playingMessages = rePlayMessagesHead;
    }
    void Update()
    {
        if (InputCtrl.Power_Start)
        {
            start_record = true;
        }
        // Frame-based, so playback matches the recorded speed only at a similar frame rate.
        if (!start_record || Time.timeScale == 0) return;
        if (isPlaying)
        {
            RePlay();
        }
        else
        {
            if (!isRecord || GameManager.IsComplete) return;
            ReCord();
        }
    }
    private void RePlay()
    {
        // Playback stops at a node whose next is null, so the empty tail is never shown. Once the
        // ring is closed, it stops at the node just before the head.
        if (playingMessages.next != null && playingMessages.next != rePlayMessagesHead)
        {
            transform.position = playingMessages.Positions;
            transform.rotation = playingMessages.Quaternions;
            UAV.rotation = playingMessages.UAVQuaternions;
            playingMessages = playingMessages.next;
        }
        else
        {
            if (MoveCtrl.IsCollision)
                moveCtrl.DoDestoryAnimate();
            isPlaying = false;
            // Rewinds to the head so the next playback starts over.
            ResetPlay();
        }
    }
    private void ReCord()
    {
        // On the 10000th call, the empty tail links back to the head, making a ring of 10000
        // nodes. After that, head stays equal to the current node's next, so later resets re-set
        // the same link.
        if (count == 9999)
        {
            currentRePlayMessages.next = rePlayMessagesHead;
            count = 0;
        }
        if (currentRePlayMessages.next == null)
        {
            // Before the ring closes, the current node is filled and an empty tail is appended,
            // which the next call fills.
            currentRePlayMessages.Positions = transform.position;
            currentRePlayMessages.Quaternions = transform.rotation;
            currentRePlayMessages.UAVQuaternions = UAV.rotation;
            currentRePlayMessages.next = new RePlayMessage();
        }
        else
        {
            currentRePlayMessages.Positions = transform.position;
            currentRePlayMessages.Quaternions = transform.rotation;
            currentRePlayMessages.UAVQuaternions = UAV.rotation;
            // Once the ring is closed, the head moves on, and playback with it, so replay starts at
            // the oldest remaining sample.
            rePlayMessagesHead = rePlayMessagesHead.next;
            ResetPlay();
        }
        currentRePlayMessages = currentRePlayMessages.next;
        count++;
    }
    public void ResetPlay()
    {
        playingMessages = rePlayMessagesHead;
    }
}
