using System;
using UnityEngine;

public partial class MainSubHUDManager : UIPanelManager
{
    [Serializable]
    private class ArrowInstanceData
    {
        public void reset_position_and_scale()
        {
        }

        public void set_arrow_visible(bool is_visible)
        {
        }

        public void set_is_showing(bool new_val)
        {
        }

        public void set_pulsating_base_scale(Vector3 new_scale)
        {
        }

        public void set_base_position(Vector3 new_position)
        {
        }
    }

    /// <summary>
    /// Takes the game interface manager that owns this heads-up display.
    /// </summary>
    public void init(GameUIManager game_ui_manager)
    {
    }

    private void load_tutorial_objects()
    {
    }

    private void start_wait_for_hud_hide()
    {
    }

    /// <summary>
    /// time is the delay in seconds before the heads-up display hides.
    /// </summary>
    private void start_wait_for_hud_hide(float time)
    {
    }

    public void hide_hud_immediate()
    {
    }

    public void stop_waiting_for_hud_hide()
    {
    }

    public override void BringIn(UIPanelBase panel, MENU_DIRECTION dir)
    {
    }

    /// <summary>
    /// Arrows requested while the display was hidden are shown once it is brought back in.
    /// </summary>
    private void turn_on_arrows_if_pending()
    {
    }

    public override void Dismiss(MENU_DIRECTION dir)
    {
    }

    public void show_menu(Arrows which)
    {
    }

    /// <summary>
    /// Shows the arrows named by which, together with the help tip for helpTip.
    /// </summary>
    public void show_menu_and_tool_tips(Arrows which, HelpTipItem.HelpItemTypes helpTip)
    {
    }

    private void start_animating(ArrowInstanceData arrow)
    {
    }

    public void restart_animating()
    {
    }

    public void stop_pulsating()
    {
    }

    public void hide_arrows()
    {
    }

    private void stop_an_arrow_on_hideable_hud()
    {
    }
}
