/*
 * Checks achievements through the Play and Engine helpers: each test starts with Play.fresh, loads
 * the arcade scene and runs half a second, then taps prize collection or calls BonusManager and
 * reads achievement labels and private fields under AchievementSystem. Two tests quit and restart
 * to check what persists, and all end with Play.no_errors.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AchievementTests
{
    private static void collect(int amount)
    {
        // The arguments go as text; in the first test collect(4) and then collect(1) add up to the
        // five that the label asks for.
        Play.tap("CollectionSetManager", "increment_prize", "0", "COMMON", amount.ToString());
    }

    private static T achievement<T>(string name) where T : Achievement
    {
        // GameObject.Find follows a slash path only from an active root object, so
        // AchievementSystem must be one and the child must be active too.
        return GameObject.Find("AchievementSystem/" + name).GetComponent<T>();
    }

    [Fact]
    public void collected_prizes_complete_the_achievement_at_its_target()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE, 0.5f);
        collect(4);
        Assert.Equal("Win 5 prizes", Play.text("AchievementSystem/collect_prizes"));
        Assert.False(Play.field<bool>(achievement<ItemCollectionAchievement>("collect_prizes"), "m_achieved"));
        collect(1);
        Assert.Equal("Won 5 prizes!", Play.text("AchievementSystem/collect_prizes"));
        Assert.True(Play.field<bool>(achievement<ItemCollectionAchievement>("collect_prizes"), "m_achieved"));
        Play.no_errors();
    }

    [Fact]
    public void a_used_bonus_and_a_completed_mission_count()
    {
        Play.fresh();
        Engine.load_level(Scenes.ARCADE);
        BonusManager bonus = Object.FindObjectOfType<BonusManager>();
        Engine.run(0.5f);
        bonus.on_bonus_used(BonusManager.BonusTypes.BONUS_STRONG_CLAW);
        for (int i = 0; i < 3; ++i) bonus.on_bonus_used(BonusManager.BonusTypes.BONUS_BOMB);
        Assert.Equal("Used 3 bombs!", Play.text("AchievementSystem/use_bombs"));
        collect(3);
        Assert.Equal(1, Play.field<int>(achievement<MissionCompleteAchievement>("complete_missions"), "m_current_progress"));
        Play.no_errors();
    }

    [Fact]
    public void progress_and_completion_survive_a_restart()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE, 0.5f);
        collect(5);
        Engine.quit();
        Play.restart();
        Play.load(Scenes.ARCADE, 0.5f);
        Assert.Equal("Won 5 prizes!", Play.text("AchievementSystem/collect_prizes"));
        Assert.True(Play.field<bool>(achievement<ItemCollectionAchievement>("collect_prizes"), "m_achieved"));
        Assert.Equal(1, Play.field<int>(achievement<MissionCompleteAchievement>("complete_missions"), "m_current_progress"));
        Play.no_errors();
    }

    [Fact]
    public void each_case_study_rolls_its_case_once_and_keeps_it()
    {
        List<string> cases = new List<string>();
        System.Action<string, string> record = (key, value) => cases.Add(key + "=" + value);
        // Subscribed before Play.fresh so the first roll is seen, and removed in finally since the
        // static event would otherwise keep recording in later tests.
        CaseStudy.on_new_ab_case_event += record;
        try
        {
            Play.fresh();
            Play.load(Scenes.ARCADE, 0.5f);
            Assert.Single(cases);
            int saved = PlayerPrefs.GetInt("ab_first_session_case", -1);
            // A saved 0 maps to A and anything else to B, with -1 meaning no key was stored.
            Assert.Equal("ab_first_session=" + (saved == 0 ? "A" : "B"), cases[0]);
            Engine.quit();
            Play.restart();
            Play.load(Scenes.ARCADE, 0.5f);
            // After the restart the event fires again with the same case, so the first entry
            // appears twice.
            Assert.Equal(new[] { cases[0], cases[0] }, cases);
            Play.no_errors();
        }
        finally { CaseStudy.on_new_ab_case_event -= record; }
    }
}
