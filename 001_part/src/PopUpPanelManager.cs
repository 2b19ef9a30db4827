/*
 * Manages popups. Grabs are disabled while a popup is up. On close, it dismisses the popup, clears
 * all three close callbacks, removes the darkened background and re-enables grabs, and only then
 * runs the callback that matches how the popup was closed.
 */
using System;

public class PopUpPanelManager : UIPanelManager
{
    private GameUIManager m_gui_mgr;

    /// <summary>
    /// Set by whoever brings a popup in; the one matching how the popup closed is called once.
    /// </summary>
    public Action m_dismissed_event;
    public Action m_dismissed_with_ok_event;
    public Action m_dismissed_with_cancel_event;

    public PopUpPanelManager()
    {
        clear_events();
    }

    public void init(GameUIManager gui_mgr)
    {
        m_gui_mgr = gui_mgr;
        // Starts with no current panel, and GameUIManager checks that before opening popups.
        curPanel = null;
    }

    public void on_panel_dismiss()
    {
        close(m_dismissed_event);
    }

    public void on_panel_dismiss_with_ok()
    {
        close(m_dismissed_with_ok_event);
    }

    public void on_panel_dismiss_with_cancel()
    {
        close(m_dismissed_with_cancel_event);
    }

    /// <summary>
    /// The callback is passed in before Dismiss clears the fields, so it still runs, and it runs
    /// once.
    /// </summary>
    private void close(Action closed_event)
    {
        Dismiss(MENU_DIRECTION.Forwards);
        if (closed_event != null)
            closed_event();
    }

    private void clear_events()
    {
        m_dismissed_event = null;
        m_dismissed_with_ok_event = null;
        m_dismissed_with_cancel_event = null;
    }

    public override void BringIn(UIPanelBase panel, MENU_DIRECTION dir)
    {
        base.BringIn(panel, dir);
        m_gui_mgr.disable_grabs();
    }

    public override void Dismiss(MENU_DIRECTION dir)
    {
        base.Dismiss(dir);
        clear_events();
        m_gui_mgr.turn_off_darkened_background();
        m_gui_mgr.enable_grabs();
    }
}
