using UnityEngine;

/// <summary>
/// Popup shown when the player runs out of plays, with a timer and free and shop buttons.
/// </summary>
public class OutOfConsumablesScreen : MonoBehaviour
{
    [SerializeField] private TextMesh m_respawn_timer;
        	
    private Player m_player; // Player reference for easier access
	private GameClawz m_game; // Reference to the GameClawz script
	
	public void init()
	{
		
	}
	
	/// <summary>
	/// Called by the owner each frame to refresh the respawn timer text.
	/// </summary>
	public void update()
	{
	}				
	
	public void show_respawn_popup()
	{
	}
	
	public void dismiss_respawn_popup()
	{
	}
	
	// callbacks for respawn buttons
	private void free_button_delegate(ref POINTER_INFO ptr)
	{
	}

	private void shop_button_delegate(ref POINTER_INFO ptr)
	{
	}
}
