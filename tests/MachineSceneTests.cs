/*
 * Runs the arcade machine scene and checks what GameClawz and its helpers do across scene loads
 * and restarts. This covers play regeneration up to a cap, saving on quit, version-update
 * delegates, coin notifications paid once per start, queued on-screen messages, link buttons in
 * the main menu, and particle effects. Coins are read from the player's private m_currency field.
 * Several tests pair Engine.quit with Play.restart to show that state kept in PlayerPrefs outlives
 * a process.
 */
using UnityEngine;
using Xunit;

public class MachineSceneTests
{
    /// <summary>
    /// Path of the extra-coins message object under the scene's MessageManager, used for both its
    /// text and its transform.
    /// </summary>
    private const string MESSAGE = "GameClawz/MessageManager/msg_extra_coins";

    private static int coins() { return Play.field<int>(Player.get_instance(), "m_currency"); }

    [Fact]
    public void the_play_timer_gives_plays_up_to_the_limit_and_quitting_saves_them()
    {
        Play.fresh();
        // Loaded with 60.5 s elapsed, a fresh player holds 1 play. At 30 plays, 61 more seconds
        // add none, so 30 is not below the regeneration limit.
        Play.load(Scenes.ARCADE, 60.5f);
        Assert.Equal(1, Player.get_instance().get_consumables());
        Player.get_instance().set_consumables(30);
        Engine.run(61f);
        Assert.Equal(30, Player.get_instance().get_consumables());
        Player.get_instance().set_consumables(3);
        // Quitting writes the current count, 3, to player_total_grabs_arcade at once, and the main
        // menu is loaded within 3 s.
        Play.tap("GameClawz", "quit_to_main");
        Assert.Equal(3, PlayerPrefs.GetInt("player_total_grabs_arcade"));
        Engine.run(3f);
        Assert.Equal(Scenes.MAIN_MENU, Application.loadedLevelName);
        Play.no_errors();
    }

    [Fact]
    public void a_saved_version_that_differs_is_updated_once_through_the_delegates()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        Assert.Equal(1f, PlayerPrefs.GetFloat("game_version"));
        string updates = "";
        GameClawz.s_game.register_update_version_delegate((from, to) => updates += from + ">" + to + " ");
        // Lowering the saved version to 0.5 makes the next check call each delegate with (0.5, 1)
        // and save 1 again. The second check therefore finds nothing to update, and the log holds
        // one entry.
        PlayerPrefs.SetFloat("game_version", 0.5f);
        GameClawz.s_game.check_versioning();
        GameClawz.s_game.check_versioning();
        Assert.Equal("0.5>1 ", updates);
        Assert.Equal(1f, PlayerPrefs.GetFloat("game_version"));
    }

    [Fact]
    public void a_due_notification_pays_its_coins_once_a_start()
    {
        Play.fresh();
        Play.load(Scenes.LOADING);
        Play.load(Scenes.ARCADE);
        // A start through LOADING then ARCADE leaves 25 coins and schedules the 50-coin alert.
        Assert.Equal(25, coins());
        Assert.Contains(CPNotifications.scheduledLocalNotifications, n => n.alertBody == "50 coins are waiting for you!");
        // Loading the arcade again and pausing pays nothing more, so coins stay at 25.
        Play.load(Scenes.ARCADE);
        Engine.pause(true);
        Assert.Equal(25, coins());

        // Two toggles around a pause leave no alert scheduled and remove alert 0's saved fire
        // date.
        Notification.toggle_notifications();
        Engine.pause(true);
        Notification.toggle_notifications();
        Assert.Empty(CPNotifications.scheduledLocalNotifications);
        Assert.False(PlayerPrefs.HasKey("notification_params_0fire_date"));

        Engine.quit();
        Play.restart();
        Play.load(Scenes.LOADING);
        Play.load(Scenes.ARCADE);
        // After the restart, coins reach 50, which is 25 more than before.
        Assert.Equal(50, coins());
        Play.no_errors();
    }

    [Fact]
    public void alerts_fired_between_two_starts_are_paid_at_the_next_machine_start()
    {
        Play.fresh();
        Play.load(Scenes.LOADING);
        Play.load(Scenes.ARCADE);
        Engine.quit();
        Play.restart();
        GameClawz.s_game = null;    // a new process has run no machine scene yet
        // Every saved alert that has a fire date is moved to a day ago, so all count as fired
        // before this start.
        for (int i = 0; i < PlayerPrefs.GetInt("notifications_count"); ++i)
            if (PlayerPrefs.HasKey("notification_params_" + i + "fire_date"))
                PlayerPrefs.SetString("notification_params_" + i + "fire_date", System.DateTime.Now.AddDays(-1).ToString());
        Play.load(Scenes.LOADING, 3f);
        // The pause and resume happen in the loading scene before menu_coins is read, so anything
        // they pay is excluded from the +75.
        Engine.pause(true);
        Engine.pause(false);
        int menu_coins = coins();
        Play.load(Scenes.ARCADE);
        // this start's next day and the earlier third day; the log-on alert pays nothing
        Assert.Equal(menu_coins + 75, coins());
        // Paid alerts are removed from storage, so alert 1's event name is gone.
        Assert.False(PlayerPrefs.HasKey("notification_params_1event_name"));
        Play.no_errors();
    }

    [Fact]
    public void a_message_grows_at_its_location_with_its_text_and_is_gone_after_its_lifetime()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        MessageManager messages = Object.FindObjectOfType<MessageManager>();
        // The message shows at (0,4,0) with the given text "+50". It starts below full size and
        // reaches scale 1 within a second, and it is counted as showing.
        Play.tap("MessageManager", "display_message", "MSG_EXTRA_COINS", "+50");
        Assert.Equal("+50", Play.text(MESSAGE + "/text"));
        Transform message = GameObject.Find(MESSAGE).transform;
        Assert.Equal(new Vector3(0, 4, 0), message.position);
        Assert.True(message.localScale.x < 1f);
        Assert.Equal(1, Play.field<int>(messages, "m_messages_showing"));
        Engine.run(1f);
        Assert.Equal(1f, message.localScale.x);
        // asked for while one shows: it waits its turn
        Play.tap("MessageManager", "display_message", "MSG_EXTRA_COINS", "");
        Assert.Equal("+50", Play.text(MESSAGE + "/text"));
        // After 1.1 s the first message has ended and the queued one shows, its empty text
        // replaced by "EXTRA COINS!". About 2 s later it is gone too and the count is back to 0.
        Engine.run(1.1f);
        Assert.Equal("EXTRA COINS!", Play.text(MESSAGE + "/text"));
        Engine.run(2.1f);
        Assert.Null(GameObject.Find(MESSAGE));
        Assert.Equal(0, Play.field<int>(messages, "m_messages_showing"));

        // With MainPanel set to "inactive", the extra-grabs message is not shown, while
        // out-of-grabs still shows "OUT OF PLAYS".
        GameObject.Find("MainPanel").GetComponent<UIPanel>().Go("inactive");
        Play.tap("MessageManager", "display_message", "MSG_EXTRA_GRABS", "");
        Play.tap("MessageManager", "display_message", "MSG_OUT_OF_GRABS", "");
        Assert.Null(GameObject.Find("msg_extra_grabs"));
        Assert.Equal("OUT OF PLAYS", Play.text("GameClawz/MessageManager/msg_out_of_grabs/text"));
        Play.no_errors();
    }

    [Fact]
    public void a_link_button_tap_rewards_opens_the_page_and_stays_used_after_a_restart()
    {
        Play.fresh();
        // Level 3 is set before the load. The arcade shows no rate-us button, and no like-us
        // button appears during quit_to_main.
        PlayerPrefs.SetInt("player_arcade_level", 3);
        Play.load(Scenes.ARCADE);
        Assert.Null(GameObject.Find("rate_us_button"));
        Play.tap("GameClawz", "quit_to_main");
        Assert.Null(GameObject.Find("like_us_button"));
        Engine.run(7f);
        Assert.Equal(Scenes.MAIN_MENU, Application.loadedLevelName);
        Assert.Equal("Like us! +5 plays", Play.text("LinkBtnManager/like_us_button/text"));
        int plays = Player.get_instance().get_consumables();
        // Using the button pays 5 plays and hides it. The arcade load afterwards keeps a single
        // LinkBtnManager.
        Play.tap("like_us_button", "link_button_used");
        Assert.Equal(plays + 5, Player.get_instance().get_consumables());
        Assert.Null(GameObject.Find("like_us_button"));
        Play.load(Scenes.ARCADE);
        Assert.Single(Object.FindObjectsOfType<LinkBtnManager>());

        Engine.quit();
        Play.restart();
        // With keep-trying set after the restart, link_button_1 stays USED and its button stays
        // hidden.
        PlayerPrefs.SetInt("player_keep_trying_link_buttons", 1);
        Play.load(Scenes.ARCADE);
        Assert.Equal((int)LinkBtnManager.LinkBtnStatus.USED, PlayerPrefs.GetInt("link_button_1"));
        Assert.Null(GameObject.Find("like_us_button"));
        Play.no_errors();
    }

    [Fact]
    public void effects_emit_with_their_overrides_until_their_time_to_live_runs_out()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        ParticleEmitter level = GameObject.Find("level_fx").GetComponent<ParticleEmitter>();
        // FX_LEVEL_UP emits with minEmission 50. After 1.1 s, past its time to live of 1, emission
        // stops and minEmission is back to 10.
        Play.tap("FXManager", "activate_fx", "FX_LEVEL_UP", "1", "50", "60");
        Assert.True(level.emit);
        Assert.Equal(50f, level.minEmission);
        Engine.run(1.1f);
        Assert.False(level.emit);
        Assert.Equal(10f, level.minEmission);

        // The clone at (1,2,0) emits while the original explosion_fx stays off, and the clone is
        // destroyed within 1.6 s.
        Play.tap("FXManager", "clone_and_activate_fx", "FX_EXPLOSION", "1,2,0");
        GameObject clone = GameObject.Find("explosion_fx(Clone)");
        Assert.True(clone.GetComponent<ParticleEmitter>().emit);
        Assert.Equal(new Vector3(1, 2, 0), clone.transform.position);
        Assert.False(GameObject.Find("explosion_fx").GetComponent<ParticleEmitter>().emit);
        Engine.run(1.6f);
        Assert.Null(GameObject.Find("explosion_fx(Clone)"));
        Play.no_errors();
    }
}
