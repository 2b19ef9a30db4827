using UnityEngine;

/// <summary>
/// Help text that appears on request and hides itself after m_time_to_live.
/// </summary>
public class ShopHelp : MonoBehaviour
{
	[SerializeField] private GameObject m_text_box;
	[SerializeField] private string m_help_text;	
	[SerializeField] private float m_time_to_live;
	
	private TextMesh m_textMesh;
	private ForceDeactivate m_forceDeactivate;
	
	/// <summary>
	/// m_canShow blocks repeat showing and m_showing tracks visibility.
	/// </summary>
	private bool m_canShow = true;
	private bool m_showing = false;
	
	public void init()
	{
				
	}
	
	public void showHelp() 
	{
	}
	
	public void hideHelp() 
	{
	}	
}
