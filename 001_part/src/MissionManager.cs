using System;
using UnityEngine;

/// <summary>
/// Keeps the player's current mission, its progress and its rewards; owned by Player and saved
/// with it. The missions are read from Resources/missions, one a line:
/// description|target|experience|currency|consumables.
/// </summary>
public class MissionManager
{
    private const string MISSIONS_RESOURCE = "missions";
    private const string CURRENT_MISSION_KEY = "mission_current";
    private const string PROGRESS_KEY = "mission_progress";

    private class Mission
    {
        public string m_description;
        public int m_target;
        public int m_experience_reward;
        public int m_currency_reward;
        public int m_consumable_reward;
    }

    private Mission[] m_missions;

    /// <summary>
    /// Raised whenever the mission progress changes, a new mission included.
    /// </summary>
    public event Action m_onprogress_event;
    /// <summary>
    /// Raised when the mission reaches its target and its rewards are given; the mission stays
    /// current until start_next_mission.
    /// </summary>
    public event Action m_oncomplete_event;

    private int m_current_mission;
    private int m_progress;

    public MissionManager()
    {
        string[] lines = ResourceLoader.load<TextAsset>(MISSIONS_RESOURCE).text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        m_missions = new Mission[lines.Length];

        for (int i = 0; i < lines.Length; ++i)
        {
            string[] values = lines[i].Split('|');
            m_missions[i] = new Mission();
            m_missions[i].m_description = values[0];
            m_missions[i].m_target = int.Parse(values[1]);
            m_missions[i].m_experience_reward = int.Parse(values[2]);
            m_missions[i].m_currency_reward = int.Parse(values[3]);
            m_missions[i].m_consumable_reward = int.Parse(values[4]);
        }

        m_current_mission = PlayerPrefs.GetInt(CURRENT_MISSION_KEY, 0) % m_missions.Length;
        m_progress = PlayerPrefs.GetInt(PROGRESS_KEY, 0);

        // A mission completed before its screen was closed has given its rewards already //
        if (m_progress >= m_missions[m_current_mission].m_target)
            start_next_mission();
    }

    public void save_instance_data()
    {
        PlayerPrefs.SetInt(CURRENT_MISSION_KEY, m_current_mission);
        PlayerPrefs.SetInt(PROGRESS_KEY, m_progress);
    }

    /// <summary>
    /// Counts collected prizes; at the target the rewards go to the player and m_oncomplete_event
    /// is raised. Nothing more counts until the next mission starts.
    /// </summary>
    public void increment_progress(int amount)
    {
        Mission mission = m_missions[m_current_mission];

        if (m_progress >= mission.m_target)
            return;

        m_progress = Mathf.Min(m_progress + amount, mission.m_target);
        save_instance_data();

        if (m_onprogress_event != null)
            m_onprogress_event();

        if (m_progress < mission.m_target)
            return;

        Player player = Player.get_instance();
        player.add_experience(mission.m_experience_reward);
        player.increment_total_grabs(mission.m_consumable_reward);
        player.add_currency(mission.m_currency_reward, true);

        if (m_oncomplete_event != null)
            m_oncomplete_event();
    }

    /// <summary>
    /// After the last mission the list starts again.
    /// </summary>
    public void start_next_mission()
    {
        m_current_mission = (m_current_mission + 1) % m_missions.Length;
        m_progress = 0;
        save_instance_data();

        if (m_onprogress_event != null)
            m_onprogress_event();
    }

    public string mission_description()
    {
        return m_missions[m_current_mission].m_description;
    }

    public string mission_progress_description()
    {
        return m_progress + " / " + m_missions[m_current_mission].m_target;
    }

    public float mission_progress_ratio()
    {
        return (float)m_progress / m_missions[m_current_mission].m_target;
    }

    public int get_current_mission_experience_reward()
    {
        return m_missions[m_current_mission].m_experience_reward;
    }

    public int get_current_mission_currency_reward()
    {
        return m_missions[m_current_mission].m_currency_reward;
    }

    public int get_current_mission_consumable_reward()
    {
        return m_missions[m_current_mission].m_consumable_reward;
    }
}
