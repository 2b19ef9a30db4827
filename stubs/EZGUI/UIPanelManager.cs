// Stand-in for EZ GUI's UIPanelManager: keeps one current panel; bringing one in takes the previous out.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
    protected UIPanelBase curPanel;

    public UIPanelBase CurrentPanel
    {
        get { return curPanel; }
    }

    public void BringIn(UIPanelBase panel)
    {
        BringIn(panel, MENU_DIRECTION.Auto);
    }

    public virtual void BringIn(UIPanelBase panel, MENU_DIRECTION dir)
    {
        if (curPanel != null && curPanel != panel)
            curPanel.Go("inactive");
        curPanel = panel;
        panel.Go();
    }

    public virtual void Dismiss(MENU_DIRECTION dir)
    {
        if (curPanel != null)
            curPanel.Go("inactive");
        curPanel = null;
    }
}
