/*
 * Popup shown when the player has no plays left. It shows the time until the next play and
 * dismisses itself once one comes back. init must run first to fetch the player and game and hook
 * the two buttons. update refreshes the timer each time it is called.
 */
using UnityEngine;

public class OutOfConsumablesScreen : MonoBehaviour
{
    [SerializeField] private TextMesh m_respawn_timer;
    [SerializeField] private AutoSpriteControlBase m_free_button;
    [SerializeField] private AutoSpriteControlBase m_shop_button;
    [SerializeField] private PopUpPanelManager m_pop_up_panel_manager;
    [SerializeField] private GameUIManager m_game_ui_manager;
        	
    private Player m_player; // Player reference for easier access
	private GameClawz m_game; // Reference to the GameClawz script
	
	public void init()
	{
		m_player = Player.get_instance();
		m_game = GameClawz.s_game;
		m_free_button.SetInputDelegate(free_button_delegate);
		m_shop_button.SetInputDelegate(shop_button_delegate);
	}
	
	public void update()
	{
		// Rounds up, so 0.2 s shows as 0:01. Example: 75.3 s becomes 76, shown as "1:16".
		int seconds = Mathf.CeilToInt(m_game.get_consumable_timer());
		m_respawn_timer.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
		
		// A play came back while the popup was up
		if (gameObject.activeSelf && m_player.get_consumables() > 0)
			dismiss_respawn_popup();
	}				
	
	public void show_respawn_popup()
	{
		// Updates first so the timer text is correct before the panel appears.
		update();
		m_pop_up_panel_manager.BringIn(GetComponent<UIPanelBase>(), MENU_DIRECTION.Forwards);
	}
	
	public void dismiss_respawn_popup()
	{
		m_pop_up_panel_manager.on_panel_dismiss();
	}
	
	// callbacks for respawn buttons
	private void free_button_delegate(ref POINTER_INFO ptr)
	{
		// Reacts only to the action press, ignoring other pointer events.
		if (Utilities.is_action_pressed(ptr))
			m_game_ui_manager.show_tapjoy();
	}

	private void shop_button_delegate(ref POINTER_INFO ptr)
	{
		if (!Utilities.is_action_pressed(ptr))
			return;
		
		// The popup is dismissed before the shop is brought in.
		dismiss_respawn_popup();
		m_game_ui_manager.bring_in_shop_panel();
	}
}
