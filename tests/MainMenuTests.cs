/*
 * Drives the loading screen and main menu. It checks plays regained while away, machine panel
 * swipes, scene changes, the paid second machine, the daily bonus and quitting. Time away is
 * simulated by move_back, which shifts a saved player timestamp into the past. restart_menu then
 * quits, restarts and reloads the menu, so the shifted time is read at start. The culture test
 * swaps CultureInfo.CurrentCulture and puts it back in finally.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Object paths of texts and popups read by several tests.
    /// </summary>
    const string ARCADE_PLAYS = "MainMenu/arcade_panel/current_grabs_text_mesh_arcade";
    const string REGEN_TITLE = "MainMenu/grab_regen_max_machine_title_text";
    const string POPUP = "MainMenu/space_machine_purchase_popup";
    const string BONUS_TEXT = "MainMenu/daily_bonus_screen/daily_bonus_text";

    /// <summary>
    /// Quit, restart and a 1 s menu load, so the menu starts from saved state only.
    /// </summary>
    static void restart_menu()
    {
        Engine.quit();
        Play.restart();
        Play.load(Scenes.MAIN_MENU, 1f);
    }

    /// <summary>
    /// Parses the stored time with the invariant culture and takes the given hours off. It writes
    /// the result back in month-first invariant form and saves it, so the next start sees that many
    /// more hours since the saved time.
    /// </summary>
    static void move_back(Func<Player, string> get, Action<Player, string> set, int hours)
    {
        Player p = Player.get_instance();
        set(p, DateTime.Parse(get(p), CultureInfo.InvariantCulture).AddHours(-hours).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
        p.SaveToDisk();
    }

    [Fact]
    public void loading_dots_lead_a_start_to_the_main_menu_whose_first_log_on_saves_the_starting_plays()
    {
        Play.fresh();
        // a run that ended while loading left its scene choice; this start is the process's first
        PlayerPrefs.SetString(TEXT_CONSTANTS.SCENE_TO_LOAD, Scenes.ARCADE);
        typeof(LoadingScreen).GetField("s_has_started", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        Play.load(Scenes.LOADING, 0.6f);
        Assert.Equal(".", Play.text("LoadingScreen/dotdotdot"));
        // After 0.6 s the dots text shows one dot. By 3 s the main menu is loaded, not the saved
        // ARCADE choice, and the choice's key is removed.
        Engine.run(2.4f);
        Assert.Equal(Scenes.MAIN_MENU, Application.loadedLevelName);
        Assert.False(PlayerPrefs.HasKey(TEXT_CONSTANTS.SCENE_TO_LOAD));
        Assert.Equal(TEXT_CONSTANTS.DEFAULT_FIRST_TIME_MACHINE_PLAYS.ToString(), Play.text(ARCADE_PLAYS));
        Assert.Equal("ARCADE REGEN", Play.text(REGEN_TITLE));
        Assert.Null(GameObject.Find("IntroBlackScreen"));
        // After a restart, the first log-on's starting plays are read back from the player's saved
        // totals.
        restart_menu();
        Assert.Equal(TEXT_CONSTANTS.DEFAULT_FIRST_TIME_MACHINE_PLAYS, Player.get_instance().get_total_grabs()[(int)MACHINE_TYPE.ARCADE]);
        Play.no_errors();
    }

    [Fact]
    public void offline_regeneration_grows_the_plays_up_to_the_cap()
    {
        Play.fresh();
        Play.load(Scenes.MAIN_MENU, 1f);
        // A fresh menu shows 20 plays (see the swipe test), and 5 hours back yields 25, one play
        // per hour. Then 50 more hours add only 10: 25 + 10 = 35, matching "10 MAX".
        move_back(p => p.get_claw_cooldown(), (p, t) => p.set_claw_cooldown(t), 5);
        restart_menu();
        Assert.Equal("25", Play.text(ARCADE_PLAYS));
        move_back(p => p.get_claw_cooldown(), (p, t) => p.set_claw_cooldown(t), 50);
        restart_menu();
        Assert.Equal("35", Play.text(ARCADE_PLAYS));
        Assert.Equal("10 MAX", Play.text("MainMenu/grab_regen_max_amount_text"));
        Play.no_errors();
    }

    [Fact]
    public void a_day_first_phone_reads_the_saved_month_first_dates()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo day_first = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        // Day-first short dates on the current culture still read the saved month-first time
        // right, giving the same 25 as with the default culture.
        day_first.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
        CultureInfo.CurrentCulture = day_first;
        try
        {
            Play.fresh();
            Play.load(Scenes.MAIN_MENU, 1f);
            move_back(p => p.get_claw_cooldown(), (p, t) => p.set_claw_cooldown(t), 5);
            restart_menu();
            Assert.Equal("25", Play.text(ARCADE_PLAYS));
            Play.no_errors();
        }
        finally
        {
            // Restored even when an assert fails, so later tests keep the culture they had.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void swipes_switch_the_machine_panels_and_regen_max_text()
    {
        Play.fresh();
        Play.load(Scenes.MAIN_MENU, 1f);
        // A release off the arcade button at devicePos x 300 counts as a swipe to the space panel,
        // which hides the arcade plays text.
        POINTER_INFO drag = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.RELEASE_OFF, devicePos = new Vector3(300, 0, 0) };
        GameObject.Find("play_arcade_button").GetComponent<AutoSpriteControlBase>().OnInput(ref drag);
        Assert.Equal("SPACE REGEN", Play.text(REGEN_TITLE));
        Assert.Null(GameObject.Find(ARCADE_PLAYS));
        // swipe_input_handler brings back the arcade panel with its 20 plays.
        Play.tap("MainMenu", "swipe_input_handler");
        Assert.Equal("ARCADE REGEN", Play.text(REGEN_TITLE));
        Assert.Equal("20", Play.text(ARCADE_PLAYS));
        Play.no_errors();
    }

    [Fact]
    public void play_arcade_goes_through_loading_to_the_arcade()
    {
        Play.fresh();
        Play.load(Scenes.MAIN_MENU, 1f);
        Play.tap("MainMenu", "load_scene_one");
        Assert.Equal(Scenes.LOADING, Application.loadedLevelName);
        Engine.run(3f);
        Assert.Equal(Scenes.ARCADE, Application.loadedLevelName);
        Play.no_errors();
    }

    [Fact]
    public void paid_purchase_unlocks_the_space_machine()
    {
        // StoreKitBinding is reset before and after, so the paid mark reaches no other test.
        StoreKitBinding.reset();
        Play.fresh();
        Play.load(Scenes.MAIN_MENU, 1f);
        Play.tap("MainMenu", "load_scene_two");
        // Marked paid before the purchase attempt, so the purchase unlocks space and saves
        // player_has_unlocked_space. load_scene_two then reaches the SPACE scene.
        StoreKitBinding.mark_paid(TEXT_CONSTANTS.SECOND_MACHINE_PRODUCT_ID);
        Play.tap("MainMenu", "try_purchase_second_machine");
        StoreKitBinding.reset();
        Assert.Equal("SPACE REGEN", Play.text(REGEN_TITLE));
        Assert.Equal(1, PlayerPrefs.GetInt("player_has_unlocked_space"));
        Play.tap("MainMenu", "load_scene_two");
        Engine.run(3f);
        Assert.Equal(Scenes.SPACE, Application.loadedLevelName);
        Play.no_errors();
    }

    [Fact]
    public void unpaid_purchase_fails_and_shows_the_popup_again()
    {
        StoreKitBinding.reset();
        Play.fresh();
        Play.load(Scenes.MAIN_MENU, 1f);
        Play.tap("MainMenu", "load_scene_two");
        // Nothing is marked paid, so the purchase fails: the popup stays, space stays locked and
        // the menu scene remains.
        Play.tap("MainMenu", "try_purchase_second_machine");
        Assert.NotNull(GameObject.Find(POPUP));
        Assert.False(Player.get_instance().get_has_unlocked_space());
        Assert.Equal(Scenes.MAIN_MENU, Application.loadedLevelName);
        Play.tap("MainMenu", "dismiss_space_machine_purchase_popup");
        Assert.Null(GameObject.Find(POPUP));
        Assert.Equal("20", Play.text(ARCADE_PLAYS));
        Play.no_errors();
    }

    [Fact]
    public void next_day_log_on_shows_the_daily_bonus_and_collecting_it_pays()
    {
        Play.fresh();
        Play.load(Scenes.MAIN_MENU, 1f);
        Assert.Null(GameObject.Find(BONUS_TEXT));
        // Moving the start time 24 h back makes this log-on the next day, which shows day 1's
        // bonus. Collecting adds its 50 coins to HOME_UNLOCK_PRIZE_CURRENCY, and a further restart
        // on the same day shows nothing.
        move_back(p => p.get_start_time(), (p, t) => p.set_start_time(t), 24);
        restart_menu();
        Assert.Equal("DAY 1 BONUS\n50 COINS", Play.text(BONUS_TEXT));
        Play.tap("MainMenu", "collect_daily_bonus");
        Assert.Null(GameObject.Find(BONUS_TEXT));
        Assert.Equal(TEXT_CONSTANTS.HOME_UNLOCK_PRIZE_CURRENCY + 50, PlayerPrefs.GetInt("player_currency"));
        restart_menu();
        Assert.Null(GameObject.Find(BONUS_TEXT));
        Play.no_errors();
    }

    [Fact]
    public void daily_reward_escalates_then_repeats()
    {
        Play.fresh();
        Play.load(Scenes.MAIN_MENU, 1f);
        // Rewards for days 1 to 6, where day 6 repeats day 4's "10 PLAYS". Only the line after the
        // newline is compared.
        string[] expected = { "50 COINS", "5 PLAYS", "100 XP", "10 PLAYS", "100 COINS", "10 PLAYS" };
        for (int day = 1; day <= expected.Length; ++day)
        {
            Play.tap("DailyBonus", "init", day.ToString());
            Assert.EndsWith("\n" + expected[day - 1], Play.text(BONUS_TEXT));
        }
        Play.no_errors();
    }

    [Fact]
    public void pause_recomputes_the_plays_and_ask_to_quit_quits()
    {
        Play.fresh();
        Play.load(Scenes.MAIN_MENU, 1f);
        // The cooldown is moved 3 h back while paused. Resuming plus one frame recomputes the
        // plays: 20 + 3 = 23.
        Engine.pause(true);
        move_back(p => p.get_claw_cooldown(), (p, t) => p.set_claw_cooldown(t), 3);
        Engine.pause(false);
        Engine.tick(Program.FRAME);
        Assert.Equal("23", Play.text(ARCADE_PLAYS));
        // ask_to_quit shows the dark exit screen and requests the quit within 3 s.
        Play.tap("MainMenu", "ask_to_quit");
        Assert.NotNull(GameObject.Find("darkened_exit_screen"));
        Engine.run(3f);
        Assert.True(Engine.quit_requested);
        Play.no_errors();
    }
}
