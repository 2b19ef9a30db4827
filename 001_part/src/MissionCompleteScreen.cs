/*
 * Shows the mission-complete dialog and hands the OK to the mission manager. init subscribes to
 * mission completion and adds start_next_mission to m_ok_pressed_event. Completion waits a second,
 * then either brings the dialog in or, if a dialog is still up, marks one as pending. OK or a
 * swipe hides the panel, raises m_ok_pressed_event, then brings in any pending dialog. A mission
 * already complete at init is handled like a fresh completion.
 */
using UnityEngine;

public partial class MissionCompleteScreen : MonoBehaviour
{
    [SerializeField] private MissionRewardsGroup m_current_rewards_group;
    [SerializeField] private Transform m_current_rewards_center;

    /// <summary>
    /// Both the completion check and the bring-in wait this long, so a dialog appears about two
    /// seconds after completion.
    /// </summary>
    private const float TIME_BEFORE_MAIN_PANEL_CHECK = 1.0f;
    private UIPanelBase m_mission_complete_panel;
    private int m_current_experience_reward;
    private int m_current_currency_reward;
    private int m_current_consumables_reward;

    /// <summary>
    /// True from bring_in until the panel has finished hiding after OK. wait_for_dismiss does
    /// nothing while it is false.
    /// </summary>
    private bool m_waiting_for_dismiss;
    /// <summary>
    /// Set when a mission completes while a dialog is still up; main_panel_callback clears it and
    /// brings in the next dialog.
    /// </summary>
    private bool m_waiting_to_display;

    public System.Action m_ok_pressed_event;

    // THE MISSION MANAGER OUTLIVES THE SCENE //
    private void OnDestroy()
    {
        Player.get_instance().get_mission_manager().m_oncomplete_event -= mission_complete_callback;
    }

    public void init(GameUIManager game_ui_manager)
    {
        MissionManager mission_manager = Player.get_instance().get_mission_manager();

        // The first UIPanelBase found under this object, including inactive ones, is the dialog
        // panel.
        m_mission_complete_panel = GetComponentsInChildren<UIPanelBase>(true)[0];
        m_current_rewards_group.init();
        mission_manager.m_oncomplete_event += mission_complete_callback;
        // After this, m_ok_pressed_event is never null, which on_input relies on.
        m_ok_pressed_event += mission_manager.start_next_mission;

        // A mission completed on an earlier visit still waits for this screen //
        if (mission_manager.mission_progress_ratio() >= 1.0f)
            mission_complete_callback();
    }

    private void mission_complete_callback()
    {
        StartCoroutine(wait_for_mission_complete());
    }

    private void check_to_display_mission_complete_dialog()
    {
        if (m_waiting_for_dismiss)
        {   // Main screen just went away while still waiting to dismiss //
            m_waiting_to_display = true;
        }
        else if (!m_mission_complete_panel.showingPanel)
        {   // Wait some small amount of time before we display //
            StartCoroutine(wait_for_main_panel());
        }
    }

    private void set_up_mission_information()
    {
        Player player = Player.get_instance();
        MissionManager mission_manager = player.get_mission_manager();

        m_current_experience_reward = mission_manager.get_current_mission_experience_reward();
        m_current_currency_reward = mission_manager.get_current_mission_currency_reward();
        m_current_consumables_reward = mission_manager.get_current_mission_consumable_reward();

        Debug.Log("m_current_experience_reward: " + m_current_experience_reward);
        Debug.Log("m_current_currency_reward: " + m_current_currency_reward);
        Debug.Log("m_current_consumables_reward: " + m_current_consumables_reward);

        refresh_rewards();
    }

    // Call to get the screen to transition onto the screen
    public void bring_in()
    {
        set_up_mission_information();

        SoundManagerScript.SFX_play(SoundstageScript.MISSION_COMPLETE);
        m_mission_complete_panel.Reset();
        m_mission_complete_panel.Go();
        // Set with the panel going in, so an OK from now on can dismiss it.
        m_waiting_for_dismiss = true;

        Transform bg_transform = m_current_rewards_group.gameObject.transform.Find("BG");
        // Touches on the rewards background go to on_input.
        TouchStateTracker.register_button_with_input_delegate(bg_transform.GetInstanceID(), on_input);

        SwipeGestureRecognizer swipe_recognizer = SwipeGestureRecognizer.Instance;
        swipe_recognizer.m_directions = SwipeGestureRecognizer.Direction.Horizontal;
        // This subscription is removed again in wait_for_dismiss.
        swipe_recognizer.onGesture += swipe_gesture;

        gameObject.AddComponent<SwipeGestureRecognizer>();
    }

    private void main_panel_callback()
    {
        if (m_waiting_to_display)
        {
            StartCoroutine(wait_for_main_panel());
            // Cleared after the coroutine starts, so one pending completion brings in exactly one
            // dialog.
            m_waiting_to_display = false;
        }
    }

    private void refresh_rewards()
    {
        m_current_rewards_group.refresh_from_new_data(m_current_experience_reward,
                                                        m_current_currency_reward,
                                                        m_current_consumables_reward);
    }

    // A dialog held back shows once the game is back //
    private void return_from_pause()
    {
        main_panel_callback();
    }

    private void OnApplicationPause(bool paused)
    {
        if (!paused)
            return_from_pause();
    }

    public void ok_pressed_logic()
    {
        StartCoroutine(wait_for_dismiss());
    }

    private System.Collections.IEnumerator wait_for_mission_complete()
    {
        yield return new WaitForSeconds(TIME_BEFORE_MAIN_PANEL_CHECK);

        check_to_display_mission_complete_dialog();
    }

    private System.Collections.IEnumerator wait_for_main_panel()
    {
        yield return new WaitForSeconds(TIME_BEFORE_MAIN_PANEL_CHECK);

        bring_in();
    }

    private System.Collections.IEnumerator wait_for_dismiss()
    {
        // Repeated OK or swipe events after the first are ignored.
        if (!m_waiting_for_dismiss)
            yield break;

        SwipeGestureRecognizer.Instance.onGesture -= swipe_gesture;
        m_mission_complete_panel.Go("inactive");

        // start_next_mission runs only once the panel has fully left the screen.
        while (m_mission_complete_panel.showingPanel)
            yield return null;

        m_waiting_for_dismiss = false;

        if (m_ok_pressed_event != null)
            m_ok_pressed_event();

        // The main panel is back: a mission completed meanwhile shows now //
        main_panel_callback();
    }

    // A swipe dismisses the screen as OK does //
    private void swipe_gesture(ref POINTER_INFO ptr)
    {
        ok_pressed_logic();
    }

    public void on_input(ref POINTER_INFO ptr)
    {
        UIButtonMessage button_message = transform.root.gameObject.GetComponent<UIButtonMessage>();

        // Since init always fills m_ok_pressed_event, after init the trigger is OnRelease. OnPress
        // is chosen only when no handler has been added.
        if (Input.GetKeyDown("joystick button 2") || m_ok_pressed_event != null || Input.GetKeyDown("return"))
        {
            button_message.trigger = UIButtonMessage.Trigger.OnRelease;
        }
        else
        {
            button_message.trigger = UIButtonMessage.Trigger.OnPress;
        }
    }
}
