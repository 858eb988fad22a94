// Stand-in for the EasyTouch 3 gesture plug-in (it can't be had here): each frame turns Input's touches into its static events.
using System.Collections.Generic;
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public delegate void TouchDownHandler(Gesture gesture);
    public delegate void TouchUpHandler(Gesture gesture);
    public delegate void SwipeStartHandler(Gesture gesture);
    public delegate void SwipeHandler(Gesture gesture);
    public delegate void SwipeEndHandler(Gesture gesture);
    public delegate void TouchStart2FingersHandler(Gesture gesture);
    public delegate void PinchOutHandler(Gesture gesture);
    public delegate void PinchEndHandler(Gesture gesture);
    public delegate void Cancel2FingersHandler(Gesture gesture);

    public static event TouchDownHandler On_TouchDown;
    public static event TouchUpHandler On_TouchUp;
    public static event SwipeStartHandler On_SwipeStart;
    public static event SwipeHandler On_Swipe;
    public static event SwipeEndHandler On_SwipeEnd;
    public static event TouchStart2FingersHandler On_TouchStart2Fingers;
    public static event PinchOutHandler On_PinchOut;
    public static event PinchEndHandler On_PinchEnd;
    public static event Cancel2FingersHandler On_Cancel2Fingers;

    // On by default, as in the plug-in's inspector. Twist is never recognised here.
    static bool s_pinch = true;
    static bool s_twist = true;

    public static void SetEnablePinch(bool enable) { s_pinch = enable; }
    public static void SetEnableTwist(bool enable) { s_twist = enable; }

    /// <summary>
    /// EasyTouch has no such call. Host.Reset uses it to drop every subscriber and turn both
    /// switches back on between runs.
    /// </summary>
    internal static void ResetStatic()
    {
        On_TouchDown = null;
        On_TouchUp = null;
        On_SwipeStart = null;
        On_Swipe = null;
        On_SwipeEnd = null;
        On_TouchStart2Fingers = null;
        On_PinchOut = null;
        On_PinchEnd = null;
        On_Cancel2Fingers = null;
        s_pinch = true;
        s_twist = true;
    }

    class Finger
    {
        public int id;
        public Vector2 start;
        public Vector2 last;
        public bool swiping;
    }

    readonly List<Finger> m_fingers = new List<Finger>();
    float m_pinchDistance;
    bool m_pinched;

    // One-finger events: that finger's id and position. Two-finger events: the midpoint, with the finger
    // that arrived (TouchStart2Fingers), the first finger (PinchOut) or the finger that lifted (PinchEnd, Cancel2Fingers).
    void Update()
    {
        var present = new List<Touch>();
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            Finger known = m_fingers.Find(f => f.id == t.fingerId);
            if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) present.Add(t);
            else if (known != null) known.last = t.position;
        }

        foreach (Finger f in m_fingers.ToArray())
        {
            if (present.Exists(t => t.fingerId == f.id)) continue;
            if (m_fingers.Count == 2)
            {
                Gesture g2 = Two(f.id, 0);
                if (m_pinched && On_PinchEnd != null) On_PinchEnd(g2);
                m_pinched = false;
                if (On_Cancel2Fingers != null) On_Cancel2Fingers(g2);
            }
            m_fingers.Remove(f);
            Gesture g = One(f);
            if (f.swiping && On_SwipeEnd != null) On_SwipeEnd(g);
            if (On_TouchUp != null) On_TouchUp(g);
        }

        foreach (Touch t in present)
        {
            Finger f = m_fingers.Find(x => x.id == t.fingerId);
            if (f != null)
            {
                bool moved = t.position.x != f.last.x || t.position.y != f.last.y;
                f.last = t.position;
                if (f.swiping)
                {
                    if (moved && On_Swipe != null) On_Swipe(One(f));
                }
                else if (moved && m_fingers.Count == 1 && Distance(t.position, f.start) > 5f)
                {
                    f.swiping = true;
                    if (On_SwipeStart != null) On_SwipeStart(One(f));
                }
                continue;
            }
            f = new Finger { id = t.fingerId, start = t.position, last = t.position };
            m_fingers.Add(f);
            if (On_TouchDown != null) On_TouchDown(One(f));
            if (m_fingers.Count == 2)
            {
                m_pinchDistance = Distance(m_fingers[0].last, m_fingers[1].last);
                m_pinched = false;
                if (On_TouchStart2Fingers != null) On_TouchStart2Fingers(Two(f.id, 0));
            }
        }

        if (m_fingers.Count == 2)
        {
            float d = Distance(m_fingers[0].last, m_fingers[1].last);
            // Only a widening gap raises an event. Fingers closing together report nothing here,
            // whereas EasyTouch raises On_PinchIn for that.
            if (s_pinch && d > m_pinchDistance)
            {
                m_pinched = true;
                if (On_PinchOut != null) On_PinchOut(Two(m_fingers[0].id, d - m_pinchDistance));
            }
            m_pinchDistance = d;
        }
    }

    static Gesture One(Finger f) { return new Gesture { position = f.last, fingerIndex = f.id }; }

    Gesture Two(int fingerId, float deltaPinch)
    {
        Vector2 a = m_fingers[0].last, b = m_fingers[1].last;
        return new Gesture { position = new Vector2((a.x + b.x) / 2, (a.y + b.y) / 2), fingerIndex = fingerId, deltaPinch = deltaPinch };
    }

    static float Distance(Vector2 a, Vector2 b) { return Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
}
