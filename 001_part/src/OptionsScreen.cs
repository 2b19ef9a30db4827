using UnityEngine;

/// <summary>
/// Options panel for the music, sound and notification toggles and the version label.
/// </summary>
public class OptionsScreen : MonoBehaviour
{
	[SerializeField] private TextMesh m_version_text_mesh;
	
	public void init()
	{		
	}
	
	public void toggle_music_on_off()
	{
	}
	
	public void toggle_sound_on_off()
	{
	}
	
	/// <summary>
	/// Notification state is held in the static flag on Notification.
	/// </summary>
	public void toggle_notification_on_off()
	{
	}
	
	public void deactivate_options_screen()
	{
	}
	
}
