/*
 * Each category is a fixed static instance holding its name, and EVENT_CALL writes that name, the
 * action and the label, joined by spaces, to the Unity log.
 */
using UnityEngine;

/// <summary>
/// Analytics event categories; an event call is printed.
/// </summary>
public class AdmAction
{
    public static readonly AdmAction MINIGAME_FLICK = new AdmAction("MINIGAME_FLICK");
    public static readonly AdmAction MAIN_MENU = new AdmAction("MAIN_MENU");

    private string m_category;

    /// <summary>
    /// Private, so the static fields above are the only categories that can exist.
    /// </summary>
    private AdmAction(string category)
    {
        m_category = category;
    }

    public void EVENT_CALL(string action, string label)
    {
        Debug.Log("[Analytics] " + m_category + " " + action + " " + label);
    }
}
