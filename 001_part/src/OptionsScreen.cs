/*
 * Options panel that shows the game version, mirrors the music and sound settings on two toggle
 * buttons and flips them, forwards the notification toggle, and closes itself through the
 * GameUIManager.
 */
using UnityEngine;

public class OptionsScreen : MonoBehaviour
{
	[SerializeField] private TextMesh m_version_text_mesh;
	[SerializeField] private UIStateToggleBtn m_music_toggle;
	[SerializeField] private UIStateToggleBtn m_sound_toggle;
	
	// Toggle state 0 is on, 1 is off
	public void init()
	{
		m_version_text_mesh.text = "v" + GameBase.get_version();
		m_music_toggle.SetToggleState(SoundManagerScript.get_music_on() ? 0 : 1);
		m_sound_toggle.SetToggleState(SoundManagerScript.get_sound_on() ? 0 : 1);
	}
	
	public void toggle_music_on_off()
	{
		// Sets the flipped value, then reads it back, so the button shows the state that was
		// actually stored.
		SoundManagerScript.set_music_on(!SoundManagerScript.get_music_on());
		m_music_toggle.SetToggleState(SoundManagerScript.get_music_on() ? 0 : 1);
	}
	
	public void toggle_sound_on_off()
	{
		SoundManagerScript.set_sound_on(!SoundManagerScript.get_sound_on());
		m_sound_toggle.SetToggleState(SoundManagerScript.get_sound_on() ? 0 : 1);
	}
	
	public void toggle_notification_on_off()
	{
		// Flips only the static flag. No button state is updated here.
		Notification.toggle_notifications();
	}
	
	public void deactivate_options_screen()
	{
		FindObjectOfType<GameUIManager>().set_options_panel_active(false);
	}
	
}
