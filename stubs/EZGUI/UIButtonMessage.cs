// Stand-in for EZ GUI's UIButtonMessage: which pointer event of a button sends its message.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnPress,
        OnRelease
    }

    public Trigger trigger;
}
