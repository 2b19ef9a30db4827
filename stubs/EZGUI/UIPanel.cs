// Stand-in for EZ GUI's UIPanel: a UIPanelBase with its slide types, hide_panel and a delayed exit.
using System.Collections;
using UnityEngine;

public class UIPanel : UIPanelBase
{
    public PanelShowHideType th;
    public PanelShowHideType tp;

    public void hide_panel()
    {
        Go("inactive");
    }

    /// <summary>Takes the panel out after delay seconds.</summary>
    public void GoAfter(float delay)
    {
        StartCoroutine(go_after(delay));
    }

    private IEnumerator go_after(float delay)
    {
        yield return new WaitForSeconds(delay);
        Go("inactive");
    }
}
