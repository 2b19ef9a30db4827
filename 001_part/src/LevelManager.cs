using UnityEngine;

/// <summary>
/// Level data of a machine scene.
/// </summary>
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Level icon sprite per level, starting at level 1; levels past the end keep the last one.
    /// </summary>
    [SerializeField] private string[] m_arcade_level_sprite_names;

    public string get_arcade_sprite_name_for_level(int level)
    {
        if (m_arcade_level_sprite_names == null || m_arcade_level_sprite_names.Length == 0)
            return "";

        return m_arcade_level_sprite_names[Mathf.Clamp(level - 1, 0, m_arcade_level_sprite_names.Length - 1)];
    }
}
