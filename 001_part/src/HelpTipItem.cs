using System;
using UnityEngine;

/// <summary>
/// A help tip shown in the game interface.
/// </summary>
public class HelpTipItem : MonoBehaviour
{
    public enum HelpItemTypes
    {
        NO_INTERNET_CONNECTION,
        SHOP,
        PRIZES,
        PUZZLE,
        MISSION,
    }

    [SerializeField] private TextMesh m_help_text_mesh;
    /// <summary>
    /// One text per help type, indexed by HelpItemTypes.
    /// </summary>
    [SerializeField] private string[] m_help_texts;

    private HelpItemTypes m_help_item_type;

    /// <summary>
    /// Raised with the type of the tip that closed.
    /// </summary>
    public Action<HelpItemTypes> m_on_close_event;

    /// <summary>
    /// Shows the tip for time seconds, closing the one showing first.
    /// </summary>
    public void show(HelpItemTypes help_item_type, float time)
    {
        if (gameObject.activeSelf)
            close();

        m_help_item_type = help_item_type;
        m_help_text_mesh.text = m_help_texts[(int)help_item_type];
        gameObject.SetActive(true);
        Invoke("close", time);
    }

    public void close()
    {
        gameObject.SetActive(false);
        if (m_on_close_event != null)
            m_on_close_event(m_help_item_type);
    }
}
