using UnityEngine;

/// <summary>
/// Watches the touch (or mouse) and raises onGesture when a press is released after moving at
/// least Minimum pixels along m_directions. Instance creates the recognizer when the scene has none.
/// </summary>
public class SwipeGestureRecognizer : MonoBehaviour
{
    public enum Direction
    {
        Horizontal,
        Vertical,
        Any,
    }

    public delegate void GestureDelegate(ref POINTER_INFO ptr);

    private static SwipeGestureRecognizer s_instance = null;

    public Direction m_directions = Direction.Any;
    public float Minimum = 50.0f;
    public event GestureDelegate onGesture;

    private bool m_tracking = false;
    private Vector3 m_start_position;
    private Vector3 m_last_position;

    public static SwipeGestureRecognizer Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new GameObject("SwipeGestureRecognizer").AddComponent<SwipeGestureRecognizer>();

            return s_instance;
        }
    }

    private void Awake()
    {
        if (s_instance == null)
            s_instance = this;
    }

    // Lets go of the handlers, so a destroyed scene's objects are not kept by the static instance
    private void OnDestroy()
    {
        onGesture = null;
    }

    private void Update()
    {
        if (s_instance != this)
            return;

        user_action touch = Utilities.get_touch_on_screen();

        if (touch != null)
        {
            m_last_position = new Vector3(touch.x, touch.y, 0.0f);

            if (!m_tracking)
            {
                m_tracking = true;
                m_start_position = m_last_position;
            }
            return;
        }

        if (!m_tracking)
            return;

        m_tracking = false;

        Vector3 delta = m_last_position - m_start_position;
        float distance = (m_directions == Direction.Horizontal) ? Mathf.Abs(delta.x) :
                            (m_directions == Direction.Vertical) ? Mathf.Abs(delta.y) :
                                delta.magnitude;

        if (distance < Minimum || onGesture == null)
            return;

        POINTER_INFO ptr = new POINTER_INFO();
        ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
        ptr.origPos = m_start_position;
        ptr.devicePos = m_last_position;
        ptr.inputDelta = delta;
        onGesture(ref ptr);
    }
}
