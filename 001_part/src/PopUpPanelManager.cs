public class PopUpPanelManager : UIPanelManager
{
    public PopUpPanelManager()
    {
    }

    public void init(GameUIManager gui_mgr)
    {
    }

    /// <summary>
    /// Dismissing with OK or with Cancel each has its own entry point, so callers can tell the two
    /// results apart.
    /// </summary>
    public void on_panel_dismiss()
    {
    }

    public void on_panel_dismiss_with_ok()
    {
    }

    public void on_panel_dismiss_with_cancel()
    {
    }

    public override void BringIn(UIPanelBase panel, MENU_DIRECTION dir)
    {
    }

    public override void Dismiss(MENU_DIRECTION dir)
    {
    }
}
