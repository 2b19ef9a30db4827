// Stand-in for EZ GUI's AutoSpriteControlBase: a control that passes pointer input to its input delegates.
public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public class AutoSpriteControlBase : SpriteBase
{
    public bool controlIsEnabled = true;
    // On a tap the button sends methodToInvoke to scriptWithMethodToInvoke, as the scene wires it.
    public UnityEngine.MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";

    private EZInputDelegate m_input_delegate;

    public void SetInputDelegate(EZInputDelegate del)
    {
        m_input_delegate = del;
    }

    public void AddInputDelegate(EZInputDelegate del)
    {
        m_input_delegate += del;
    }

    public virtual void OnInput(ref POINTER_INFO ptr)
    {
        if (!controlIsEnabled)
            return;
        if (m_input_delegate != null)
            m_input_delegate(ref ptr);
        if (scriptWithMethodToInvoke != null && methodToInvoke.Length > 0 && ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
            scriptWithMethodToInvoke.SendMessage(methodToInvoke);
    }
}
