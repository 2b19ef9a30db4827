// Stand-in for EZ GUI's UIStateToggleBtn: a two-state button; a tap moves it to the next state.
public class UIStateToggleBtn : AutoSpriteControlBase
{
    private const int STATE_COUNT = 2;

    private int m_state;

    public int StateNum
    {
        get { return m_state; }
    }

    public void SetToggleState(int state)
    {
        m_state = state % STATE_COUNT;
    }

    public override void OnInput(ref POINTER_INFO ptr)
    {
        base.OnInput(ref ptr);
        if (controlIsEnabled && ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
            SetToggleState(m_state + 1);
    }
}
