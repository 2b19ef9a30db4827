/*
 * Shows the hideable part of the HUD and the tutorial arrows on it. Each BringIn reports the panel
 * to GameUIManager, shows arrows that are still waiting, and restarts a timer that dismisses the
 * HUD after m_hud_hide_time. Dismiss cancels that timer, hides the arrows on the hideable part
 * while keeping them waiting, and reports a null panel. Arrow state lives in ArrowInstanceData
 * objects that init builds from m_arrow_objects, so init must run before any other call.
 */
using System;
using UnityEngine;

public partial class MainSubHUDManager : UIPanelManager
{
    /// <summary>
    /// m_is_showing means the arrow was asked for and is waiting to be shown, which is separate
    /// from whether it is visible now. The base position and scale are recorded at load so that a
    /// pulse can be undone.
    /// </summary>
    [Serializable]
    private class ArrowInstanceData
    {
        public GameObject m_arrow;
        public bool m_on_hideable_hud;
        public bool m_is_showing;
        private Vector3 m_base_position;
        private Vector3 m_pulsating_base_scale;

        public void reset_position_and_scale()
        {
            // The tween is stopped first so that it cannot overwrite the restored position and
            // scale on the next frame.
            iTween.Stop(m_arrow);
            m_arrow.transform.localPosition = m_base_position;
            m_arrow.transform.localScale = m_pulsating_base_scale;
        }

        public void set_arrow_visible(bool is_visible)
        {
            m_arrow.SetActive(is_visible);
        }

        public void set_is_showing(bool new_val)
        {
            m_is_showing = new_val;
        }

        public void set_pulsating_base_scale(Vector3 new_scale)
        {
            m_pulsating_base_scale = new_scale;
        }

        public void set_base_position(Vector3 new_position)
        {
            m_base_position = new_position;
        }
    }

    /// <summary>
    /// The part of the display that hides itself after m_hud_hide_time.
    /// </summary>
    [SerializeField] private UIPanelBase m_hideable_hud_panel;
    [SerializeField] private float m_hud_hide_time;
    /// <summary>
    /// Tutorial arrows, indexed by Arrows.
    /// </summary>
    [SerializeField] private GameObject[] m_arrow_objects;
    [SerializeField] private float m_arrow_pulsate_scale;
    [SerializeField] private float m_arrow_pulsate_time;

    private GameUIManager m_game_ui_manager;
    private ArrowInstanceData[] m_arrows;

    /// <summary>
    /// The reference is set before BringIn, because BringIn calls back into m_game_ui_manager.
    /// </summary>
    public void init(GameUIManager game_ui_manager)
    {
        m_game_ui_manager = game_ui_manager;
        load_tutorial_objects();
        BringIn(m_hideable_hud_panel, MENU_DIRECTION.Forwards);
    }

    private void load_tutorial_objects()
    {
        m_arrows = new ArrowInstanceData[m_arrow_objects.Length];
        for (int i = 0; i < m_arrows.Length; ++i)
        {
            m_arrows[i] = new ArrowInstanceData();
            m_arrows[i].m_arrow = m_arrow_objects[i];
            // Decides whether stop_arrows_on_hideable_hud hides this arrow when the HUD is
            // dismissed.
            m_arrows[i].m_on_hideable_hud = m_arrow_objects[i].transform.IsChildOf(m_hideable_hud_panel.transform);
            m_arrows[i].set_base_position(m_arrow_objects[i].transform.localPosition);
            m_arrows[i].set_pulsating_base_scale(m_arrow_objects[i].transform.localScale);
            m_arrows[i].set_arrow_visible(false);
        }
    }

    private void start_wait_for_hud_hide()
    {
        start_wait_for_hud_hide(m_hud_hide_time);
    }

    /// <summary>
    /// Cancelling first means only one hide is ever pending, and each call pushes the hide back by
    /// the full time.
    /// </summary>
    private void start_wait_for_hud_hide(float time)
    {
        stop_waiting_for_hud_hide();
        // Invoke finds the method by its name string.
        Invoke("hide_hud_immediate", time);
    }

    public void hide_hud_immediate()
    {
        Dismiss(MENU_DIRECTION.Forwards);
    }

    public void stop_waiting_for_hud_hide()
    {
        CancelInvoke("hide_hud_immediate");
    }

    public override void BringIn(UIPanelBase panel, MENU_DIRECTION dir)
    {
        base.BringIn(panel, dir);
        m_game_ui_manager.switched_to_sub_panel(panel);
        // Arrows asked for while the HUD was hidden appear once it comes back in.
        turn_on_arrows_if_pending();
        start_wait_for_hud_hide();
    }

    private void turn_on_arrows_if_pending()
    {
        foreach (ArrowInstanceData arrow in m_arrows)
        {
            // The activeSelf check keeps arrows that are already visible from restarting their
            // pulse.
            if (arrow.m_is_showing && !arrow.m_arrow.activeSelf)
            {
                arrow.set_arrow_visible(true);
                start_animating(arrow);
            }
        }
    }

    public override void Dismiss(MENU_DIRECTION dir)
    {
        // Cancelled first so that a hide still pending cannot dismiss the HUD a second time.
        stop_waiting_for_hud_hide();
        stop_arrows_on_hideable_hud();
        base.Dismiss(dir);
        m_game_ui_manager.switched_to_sub_panel(null);
    }

    public void show_menu(Arrows which)
    {
        // The Arrows values index m_arrows in the same order as m_arrow_objects.
        m_arrows[(int)which].set_is_showing(true);
        BringIn(m_hideable_hud_panel, MENU_DIRECTION.Forwards);
    }

    public void show_menu_and_tool_tips(Arrows which, HelpTipItem.HelpItemTypes helpTip)
    {
        show_menu(which);
        m_game_ui_manager.display_help_message(helpTip);
    }

    private void start_animating(ArrowInstanceData arrow)
    {
        // Resetting first means the target comes from the base scale, not from a scale partway
        // through a pulse. With a base of 1 and a pulsate scale of 1.2, the arrow loops between 1
        // and 1.2.
        arrow.reset_position_and_scale();
        iTween.ScaleTo(arrow.m_arrow, iTween.Hash("scale", arrow.m_arrow.transform.localScale * m_arrow_pulsate_scale,
                                                  "time", m_arrow_pulsate_time, "looptype", "pingPong"));
    }

    public void restart_animating()
    {
        foreach (ArrowInstanceData arrow in m_arrows)
            if (arrow.m_arrow.activeSelf)
                start_animating(arrow);
    }

    /// <summary>
    /// Stops the motion but leaves the arrows visible and still waiting.
    /// </summary>
    public void stop_pulsating()
    {
        foreach (ArrowInstanceData arrow in m_arrows)
            arrow.reset_position_and_scale();
    }

    /// <summary>
    /// Unlike Dismiss, this also drops the waiting request, so the arrows do not come back with the
    /// HUD.
    /// </summary>
    public void hide_arrows()
    {
        foreach (ArrowInstanceData arrow in m_arrows)
        {
            arrow.set_is_showing(false);
            arrow.reset_position_and_scale();
            arrow.set_arrow_visible(false);
        }
    }

    /// <summary>
    /// Arrows on the hiding part go out with it but stay pending, to come back with it.
    /// </summary>
    private void stop_arrows_on_hideable_hud()
    {
        foreach (ArrowInstanceData arrow in m_arrows)
        {
            if (arrow.m_on_hideable_hud && arrow.m_arrow.activeSelf)
            {
                arrow.reset_position_and_scale();
                arrow.set_arrow_visible(false);
            }
        }
    }
}
