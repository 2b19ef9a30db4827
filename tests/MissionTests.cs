/*
 * Checks the arcade mission flow: the HUD and info screen texts for the current mission, and
 * progress from collected prizes. It also checks the rewards paid when a mission completes, and
 * that the next mission appears only after the complete screen's OK. collect feeds progress by
 * adding COMMON prizes to set 0. Both progress and a pending completion outlast a quit to the menu
 * and a Play.restart.
 */
using UnityEngine;
using Xunit;

public class MissionTests
{
    private const string HUD = "GameUIManager/MissionHUD/";
    private const string INFO = "GameUIManager/MissionInfoScreen/panel/";
    private const string COMPLETE = "GameUIManager/MissionCompleteScreen/panel/rewards/";

    private static void collect(int amount)
    {
        // Each prize counted here moves the mission by one: collect(1) turns "0 / 3" into "1 / 3".
        Play.tap("CollectionSetManager", "increment_prize", "0", "COMMON", amount.ToString());
    }

    [Fact]
    public void hud_and_info_screen_show_the_current_mission()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE, 0.5f);
        Assert.Equal("WIN 3 PRIZES", Play.text(HUD + "mission_text_mesh"));
        Assert.Equal("0 / 3", Play.text(HUD + "progress_text_mesh"));
        collect(1);
        Assert.Equal("1 / 3", Play.text(HUD + "progress_text_mesh"));
        Engine.run(1f);
        // The progress text changes at once, but the bar only shows 1/3 after a second of play.
        Assert.Equal(1f / 3f, GameObject.Find(HUD + "progress_bar").GetComponent<UIProgressBar>().value, 3);

        Play.tap("MissionInfoScreen", "bring_in");
        Assert.Equal("WIN 3 PRIZES", Play.text(INFO + "mission_text"));
        Assert.Equal("1 / 3", Play.text(INFO + "progress_text"));
        Assert.Equal("50", Play.text(INFO + "rewards/reward_experience_amount_text_mesh"));
        Assert.Equal("100", Play.text(INFO + "rewards/reward_currency_amount_text_mesh"));
        Assert.Equal("2", Play.text(INFO + "rewards/reward_consumable_amount_text_mesh"));
        Play.tap("MissionInfoScreen", "on_dismiss");
        Assert.Null(GameObject.Find(INFO + "mission_text"));
        Play.no_errors();
    }

    [Fact]
    public void completing_a_mission_gives_its_rewards_and_starts_the_next()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        // The first arcade load's opening screens are out of the way on the second, so the
        // complete screen can show.
        Play.load(Scenes.ARCADE, 0.5f); // a second visit: the first one's screens are gone
        Player player = Player.get_instance();
        int coins = player.get_currency(), plays = player.get_consumables();
        // Five prizes on a three-prize mission stop at "3 / 3". 2.5 s later the complete screen
        // shows, and its rewards are already paid: coins +100, plays +2, 50 xp.
        collect(5);
        Assert.Equal("3 / 3", Play.text(HUD + "progress_text_mesh"));
        Engine.run(2.5f);
        Assert.Equal("50", Play.text(COMPLETE + "reward_experience_amount_text_mesh"));
        Assert.Equal("100", Play.text(COMPLETE + "reward_currency_amount_text_mesh"));
        Assert.Equal("2", Play.text(COMPLETE + "reward_consumable_amount_text_mesh"));
        Assert.Equal(coins + 100, player.get_currency());
        Assert.Equal(plays + 2, player.get_consumables());
        Assert.Equal(50f, player.get_experience());

        // Until OK nothing advances, and another prize still leaves "3 / 3". OK switches missions
        // only after 1.5 s, to WIN 10 PRIZES with a 250-coin reward that is not yet paid.
        collect(1);
        Assert.Equal("3 / 3", Play.text(HUD + "progress_text_mesh"));
        Play.tap("MissionCompleteScreen", "ok_pressed_logic");
        Assert.Equal("WIN 3 PRIZES", Play.text(HUD + "mission_text_mesh"));
        Engine.run(1.5f);
        Assert.Null(GameObject.Find(COMPLETE + "reward_currency_amount_text_mesh"));
        Assert.Equal("WIN 10 PRIZES", Play.text(HUD + "mission_text_mesh"));
        Assert.Equal("0 / 10", Play.text(HUD + "progress_text_mesh"));
        Assert.Equal("250", Play.text(INFO + "rewards/reward_currency_amount_text_mesh"));
        Assert.Equal(coins + 100, player.get_currency());
        Play.no_errors();
    }

    [Fact]
    public void a_mission_finished_before_leaving_brings_its_screen_at_the_next_visit()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE, 0.5f);
        collect(3);
        // A mission completed before quit_to_main brings its complete screen back on the next
        // arcade load.
        Play.tap("GameClawz", "quit_to_main");
        Play.load(Scenes.ARCADE, 2.5f);
        Assert.Equal("100", Play.text(COMPLETE + "reward_currency_amount_text_mesh"));
        Play.tap("MissionCompleteScreen", "ok_pressed_logic");
        Engine.run(1.5f);
        Assert.Equal("0 / 10", Play.text(HUD + "progress_text_mesh"));
        Play.no_errors();
    }

    [Fact]
    public void mission_progress_survives_a_restart()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE, 0.5f);
        collect(2);
        Engine.quit();
        Play.restart();
        // "2 / 3" comes back from storage after the restart.
        Play.load(Scenes.ARCADE, 0.5f);
        Assert.Equal("2 / 3", Play.text(HUD + "progress_text_mesh"));

        // completed but its screen never closed: the next mission waits after the restart
        collect(1);
        Engine.quit();
        Play.restart();
        Play.load(Scenes.ARCADE, 0.5f);
        Assert.Equal("WIN 10 PRIZES", Play.text(HUD + "mission_text_mesh"));
        Assert.Equal("0 / 10", Play.text(HUD + "progress_text_mesh"));
        Play.no_errors();
    }
}
