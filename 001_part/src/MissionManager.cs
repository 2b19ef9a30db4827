using System;
using UnityEngine;

/// <summary>
/// Keeps the player's current mission, its progress and its rewards; owned by Player and saved
/// with it.
/// </summary>
public class MissionManager
{
    private const string CURRENT_MISSION_KEY = "mission_current";
    private const string PROGRESS_KEY = "mission_progress";

    private class Mission
    {
        public string m_description;
        public int m_target;
        public int m_experience_reward;
        public int m_currency_reward;
        public int m_consumable_reward;

        public Mission(string description, int target, int experience_reward, int currency_reward, int consumable_reward)
        {
            m_description = description;
            m_target = target;
            m_experience_reward = experience_reward;
            m_currency_reward = currency_reward;
            m_consumable_reward = consumable_reward;
        }
    }

    private static readonly Mission[] s_missions =
    {
        new Mission("WIN 3 PRIZES", 3, 50, 100, 2),
        new Mission("WIN 10 PRIZES", 10, 120, 250, 5),
        new Mission("USE 5 POWERS", 5, 200, 400, 8),
    };

    /// <summary>
    /// Raised whenever the mission progress changes.
    /// </summary>
    public event Action m_onprogress_event;

    private int m_current_mission;
    private int m_progress;

    public MissionManager()
    {
        m_current_mission = Mathf.Clamp(PlayerPrefs.GetInt(CURRENT_MISSION_KEY, 0), 0, s_missions.Length - 1);
        m_progress = PlayerPrefs.GetInt(PROGRESS_KEY, 0);
    }

    public void save_instance_data()
    {
        PlayerPrefs.SetInt(CURRENT_MISSION_KEY, m_current_mission);
        PlayerPrefs.SetInt(PROGRESS_KEY, m_progress);
    }

    public string mission_description()
    {
        return s_missions[m_current_mission].m_description;
    }

    public string mission_progress_description()
    {
        return m_progress + " / " + s_missions[m_current_mission].m_target;
    }

    public int get_current_mission_experience_reward()
    {
        return s_missions[m_current_mission].m_experience_reward;
    }

    public int get_current_mission_currency_reward()
    {
        return s_missions[m_current_mission].m_currency_reward;
    }

    public int get_current_mission_consumable_reward()
    {
        return s_missions[m_current_mission].m_consumable_reward;
    }
}
