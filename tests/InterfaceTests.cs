/*
 * Loads the arcade and checks the in-game interface run by GameUIManager. This covers the HUD
 * texts, the hardware back button's path through shop panel, quit popup and scene change, and
 * panel-change delegates. It also covers stacked timers, the XP bar, the out-of-plays popup, and
 * options and ad settings that must outlast Play.restart. Changes made on Player reach the screen
 * only after an Engine.tick, which is why ticks follow them.
 */
using System;
using UnityEngine;
using Xunit;

public class InterfaceTests
{
    /// <summary>
    /// The play count is set before the load, so the HUD's first text already shows it (7 in the
    /// first test).
    /// </summary>
    private static GameUIManager start(int plays)
    {
        Play.fresh();
        Player.get_instance().set_consumables(plays);
        Play.load(Scenes.ARCADE, 0.2f);
        return UnityEngine.Object.FindObjectOfType<GameUIManager>();
    }

    [Fact]
    public void hud_texts_follow_the_player_and_back_asks_to_quit()
    {
        start(7);
        Assert.Equal("7", Play.text("GameUIManager/plays"));
        Player.get_instance().add_currency(40, false);
        Player.get_instance().increment_total_grabs(3);
        // One frame after the changes the HUD shows plays 7 + 3 = 10 and coins 0 + 40 = 40.
        Engine.tick(Program.FRAME);
        Assert.Equal("10", Play.text("GameUIManager/plays"));
        Assert.Equal("40", Play.text("GameUIManager/coins"));

        // The back button steps through four states. From the shop it returns to MainPanel, and
        // from the main panel it opens the quit popup. Pressed again it closes the popup, and once
        // more it reopens it, where OK leads to the LOADING scene.
        Play.tap("GameUIManager", "bring_in_shop_panel");
        Play.tap("GameUIManager", "hardware_button_pressed");
        Assert.True(GameObject.Find("MainPanel") != null);
        Play.tap("GameUIManager", "hardware_button_pressed");
        Assert.Equal("Quit to the main menu?", Play.text("GameUIManager/PopUps/QuitPopup/text"));
        Play.tap("GameUIManager", "hardware_button_pressed");
        Assert.Null(GameObject.Find("QuitPopup"));
        Play.tap("GameUIManager", "hardware_button_pressed");
        Play.tap("PopUps", "on_panel_dismiss_with_ok");
        Engine.tick(Program.FRAME);
        Assert.Equal(Scenes.LOADING, Application.loadedLevelName);
        Play.no_errors();
    }

    [Fact]
    public void panel_change_delegates_fire_for_their_panel_until_unregistered()
    {
        GameUIManager gui = start(5);
        int shop_calls = 0, main_calls = 0;
        // on_shop is kept in a variable so the same delegate instance can be handed to unregister
        // later; a new lambda would not match it.
        Action on_shop = () => ++shop_calls;
        gui.register_panel_change_delegate(on_shop, PanelChange.SHOP_PANEL);
        gui.register_panel_change_delegate(() => ++main_calls, PanelChange.MAIN_PANEL);
        // Opening the shop fires only the shop delegate, and going back fires only the main one,
        // once each.
        Play.tap("GameUIManager", "bring_in_shop_panel");
        Play.tap("GameUIManager", "hardware_button_pressed");
        Assert.Equal(1, shop_calls);
        Assert.Equal(1, main_calls);
        gui.unregister_panel_change_delegate(on_shop, PanelChange.SHOP_PANEL);
        // After unregistering, opening the shop again leaves shop_calls at 1.
        Play.tap("GameUIManager", "bring_in_shop_panel");
        Assert.Equal(1, shop_calls);
        Play.no_errors();
    }

    [Fact]
    public void timers_stack_count_down_and_move_up_when_one_above_ends()
    {
        start(5);
        // Timers are keyed by name. The second Bonus adds its 1 s to the first, giving 2 + 1 = 3 s
        // ("0:03"), and Energy sits in the slot below at y -0.5.
        Play.tap("GameUIManager", "add_timer", "2", "Bonus");
        Play.tap("GameUIManager", "add_timer", "4", "Energy");
        Play.tap("GameUIManager", "add_timer", "1", "Bonus");
        Assert.Equal("0:03", Play.text("GameUIManager/Timers/timer_position/Bonus/timer_text_mesh"));
        Transform energy = GameObject.Find("Energy").transform;
        Assert.Equal(-0.5f, energy.localPosition.y, 3);
        // After 3.5 s the 3 s Bonus timer has ended and is removed. Energy has 0.5 s left, shown
        // as "0:01", and has moved up into the freed slot at y 0.
        Engine.run(3.5f);
        Assert.Null(GameObject.Find("Bonus"));
        Assert.Equal("0:01", Play.text("GameUIManager/Timers/timer_position/Energy/timer_text_mesh"));
        Assert.Equal(0f, energy.localPosition.y, 3);
        Engine.run(1f);
        Assert.Null(GameObject.Find("Energy"));
        Play.no_errors();
    }

    [Fact]
    public void gained_xp_moves_the_bar_and_a_full_bar_levels_up()
    {
        start(5);
        UIProgressBar bar = GameObject.Find("GameUIManager/LevelUpHUD/bar").GetComponent<UIProgressBar>();
        // Half a bar of XP shows as 0.5 after a second. A further 1 overfills the bar, so level 2
        // shows with the "level_2" icon and the bar starts again at 0.
        Play.tap("GameUIManager", "gain_xp", "0.5", "LevelManager", "1");
        Engine.run(1f);
        Assert.Equal(0.5f, bar.value, 3);
        Play.tap("GameUIManager", "gain_xp", "1", "LevelManager", "1");
        Engine.run(3f);
        Assert.Equal("2", Play.text("GameUIManager/LevelUpHUD/level_icon/level"));
        Assert.Equal("level_2", GameObject.Find("level_icon").GetComponent<PackedSprite>().Name);
        Assert.Equal(0f, bar.value, 3);
        Play.no_errors();
    }

    [Fact]
    public void options_toggles_flip_and_survive_a_restart()
    {
        start(5);
        Play.tap("GameUIManager", "set_options_panel_active", "true");
        Play.tap("Options", "toggle_music_on_off");
        Play.tap("Options", "toggle_sound_on_off");
        Play.tap("Options", "deactivate_options_screen");
        Assert.Null(GameObject.Find("Options"));
        // Quit and restart keep only saved state, so the options read here come from storage:
        // music is off and both toggles are in state 1.
        Engine.quit();
        Play.restart();
        Play.load(Scenes.ARCADE, 0.2f);
        Play.tap("GameUIManager", "set_options_panel_active", "true");
        Assert.False(SoundManagerScript.get_music_on());
        Assert.Equal(1, GameObject.Find("music_toggle").GetComponent<UIStateToggleBtn>().StateNum);
        Assert.Equal(1, GameObject.Find("sound_toggle").GetComponent<UIStateToggleBtn>().StateNum);
        Play.no_errors();
    }

    [Fact]
    public void out_of_plays_popup_shows_the_respawn_timer_and_its_buttons_pay_nothing()
    {
        start(0);
        // The private m_consumable_timer is set by reflection to 65 s, which shows as 1:05 after a
        // frame.
        Scenes.field(typeof(GameBase), "m_consumable_timer").SetValue(GameClawz.s_game, 65f);
        Engine.tick(Program.FRAME);
        Assert.Equal("1:05", Play.text("GameUIManager/PopUps/OutOfPlays/respawn_timer"));
        // Reachability is changed only around the free button's tap and then restored. Even with a
        // network, the tap adds no plays and the popup stays.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Play.tap("free_button", "OnInput");
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.Equal("0", Play.text("GameUIManager/plays"));
        Assert.True(GameObject.Find("OutOfPlays") != null);
        // The popup follows the play count: one play hides it and zero brings it back. The shop
        // button then closes it and opens ShopPanel.
        Player.get_instance().increment_total_grabs(1);
        Engine.tick(Program.FRAME);
        Assert.Null(GameObject.Find("OutOfPlays"));
        Player.get_instance().set_consumables(0);
        Engine.tick(Program.FRAME);
        Assert.True(GameObject.Find("OutOfPlays") != null);
        Play.tap("shop_button", "OnInput");
        Assert.Null(GameObject.Find("OutOfPlays"));
        Assert.True(GameObject.Find("ShopPanel") != null);
        Play.no_errors();
    }

    [Fact]
    public void ads_turned_off_for_good_stay_off_after_a_restart()
    {
        start(5);
        Assert.NotNull(GameObject.Find("GameUIManager/offer_wall_button/badge"));
        // Opening the offer wall clears its badge.
        Play.tap("GameUIManager", "show_tapjoy");
        Assert.Null(GameObject.Find("GameUIManager/offer_wall_button/badge"));
        Play.tap("GameUIManager", "show_play_haven_interstitial");
        // Disabling ads hides playhaven_button and is saved. After a restart, enable_ads leaves
        // m_ads_enabled false and the button stays hidden.
        Play.tap("GameUIManager", "set_ads_disabled", "true");
        Assert.Null(GameObject.Find("playhaven_button"));
        Engine.quit();
        Play.restart();
        Play.load(Scenes.ARCADE, 0.2f);
        Play.tap("GameUIManager", "enable_ads");
        Assert.False(Play.field<bool>(UnityEngine.Object.FindObjectOfType<GameUIManager>(), "m_ads_enabled"));
        Assert.Null(GameObject.Find("playhaven_button"));
        Play.no_errors();
    }
}
