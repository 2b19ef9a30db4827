// Stand-in for EZ GUI's UIPanelBase: a panel that comes in (Go) and goes out (Go("inactive")),
// switching its GameObject and UIRenderer alpha and then calling its transition delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
    public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);

    public bool showingPanel;

    private TransitionCompleteDelegate m_transition_delegates;
    private List<TransitionCompleteDelegate> m_temp_transition_delegates = new List<TransitionCompleteDelegate>();

    public void AddTransitionDelegate(TransitionCompleteDelegate del)
    {
        m_transition_delegates += del;
    }

    /// <summary>Called once, when the next transition completes.</summary>
    public void AddTempTransitionDelegate(TransitionCompleteDelegate del)
    {
        m_temp_transition_delegates.Add(del);
    }

    public void Go()
    {
        Go("ACTIVE");
    }

    /// <summary>"inactive" (any case) takes the panel out; any other state brings it in.</summary>
    public void Go(string state)
    {
        bool show = state.ToLowerInvariant() != "inactive";
        showingPanel = show;
        if (show)
            gameObject.SetActive(true);

        UIRenderer ui_renderer = GetComponent<UIRenderer>();
        if (ui_renderer != null)
            ui_renderer.set_alpha(show ? 1f : 0f);

        if (!show)
            gameObject.SetActive(false);

        EZTransition transition = new EZTransition();
        TransitionCompleteDelegate[] temp = m_temp_transition_delegates.ToArray();
        m_temp_transition_delegates.Clear();
        foreach (TransitionCompleteDelegate del in temp)
            del(this, transition);
        if (m_transition_delegates != null)
            m_transition_delegates(this, transition);
    }

    /// <summary>Stops a pending delayed transition.</summary>
    public void Reset()
    {
        StopAllCoroutines();
    }
}
