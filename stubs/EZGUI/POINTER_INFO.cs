// Stand-in for EZ GUI's POINTER_INFO: one pointer's input event. A default POINTER_INFO is a tap.
using UnityEngine;

public struct POINTER_INFO
{
    public enum INPUT_EVENT
    {
        TAP,
        NO_CHANGE,
        PRESS,
        RELEASE,
        RELEASE_OFF,
        DRAG
    }

    public INPUT_EVENT evt;
    public Vector3 devicePos;
    public Vector3 origPos;
    public Vector3 inputDelta;
}
