using UnityEngine;

/// <summary>
/// Plays sound effects and keeps the sound and music on/off settings in PlayerPrefs. The host has
/// no audio device, so a played effect is printed.
/// </summary>
public class SoundManagerScript : MonoBehaviour
{
    private const string SOUND_ON_KEY = "sound_on";
    private const string MUSIC_ON_KEY = "music_on";

    public static void SFX_play(string sfx_name)
    {
        if (!get_sound_on())
            return;

        Debug.Log("[Sound] " + sfx_name);
    }

    public static bool get_sound_on()
    {
        return PlayerPrefs.GetInt(SOUND_ON_KEY, 1) != 0;
    }

    public static void set_sound_on(bool sound_on)
    {
        PlayerPrefs.SetInt(SOUND_ON_KEY, sound_on ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static bool get_music_on()
    {
        return PlayerPrefs.GetInt(MUSIC_ON_KEY, 1) != 0;
    }

    public static void set_music_on(bool music_on)
    {
        PlayerPrefs.SetInt(MUSIC_ON_KEY, music_on ? 1 : 0);
        PlayerPrefs.Save();
    }
}
