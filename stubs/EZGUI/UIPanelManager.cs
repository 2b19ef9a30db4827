// Stand-in for EZ GUI's UIPanelManager: keeps one current panel among its children.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
    protected UIPanelBase curPanel;

    public UIPanelBase CurrentPanel
    {
        get { return curPanel; }
    }

    public void BringIn(string panel_name)
    {
        foreach (UIPanelBase panel in GetComponentsInChildren<UIPanelBase>(true))
            if (panel.name == panel_name)
            {
                BringIn(panel, MENU_DIRECTION.Auto);
                return;
            }
        Debug.LogWarning("UIPanelManager: no panel named " + panel_name);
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

    public void Dismiss()
    {
        Dismiss(MENU_DIRECTION.Auto);
    }

    public virtual void Dismiss(MENU_DIRECTION dir)
    {
        if (curPanel != null)
            curPanel.Go("inactive");
        curPanel = null;
    }
}
