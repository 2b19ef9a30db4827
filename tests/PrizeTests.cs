/*
 * Checks the prizes screen in the arcade for collection set 0. It covers counts per rarity, the
 * tier that limits trade-ins, and trade-ins with their coins, level and rank. It also covers drag
 * scrolling and the upgrade of older saved keys. collect adds the same number to every rarity plus
 * an optional single extra; trade_in taps the trade button, confirms and waits a second. Trade-in
 * state is read back after Play.restart to show it is saved.
 */
using UnityEngine;
using Xunit;

public class PrizeTests
{
    private const string SET0 = "PrizesScreen/main_panel/set0/";
    /// <summary>
    /// Rarity names in set order; count0 is VERY_COMMON and count1 is COMMON, as the first test
    /// reads them.
    /// </summary>
    private static readonly string[] RARITIES = { "VERY_COMMON", "COMMON", "UNCOMMON", "RARE", "VERY_RARE" };

    private static void collect(int lines, string extra = null)
    {
        foreach (string rarity in RARITIES) Play.tap("CollectionSetManager", "increment_prize", "0", rarity, lines.ToString());
        if (extra != null) Play.tap("CollectionSetManager", "increment_prize", "0", extra, "1");
    }

    private static void trade_in()
    {
        Play.tap(SET0 + "trade_button", "OnInput");
        Play.tap("PrizesScreen/sell_confirmation/ok_button", "OnInput");
        Engine.run(1f);
    }

    [Fact]
    public void prizes_are_counted_traded_in_and_kept_over_a_restart()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        // One of each plus an extra COMMON: COMMON holds 2 and the others 1, so the tier is x1.
        collect(1, "COMMON");
        Assert.Equal("2", Play.text(SET0 + "count1"));
        Assert.Equal("x1", Play.text(SET0 + "trade_button/tier_count_text(Clone)"));
        int coins = Player.get_instance().get_currency();
        Play.tap(SET0 + "trade_button", "OnInput");
        Assert.Equal("Trade in a line of\nTOYS for a bonus?", Play.text("PrizesScreen/sell_confirmation/confirm_text"));
        // Confirming a trade-in takes one of each prize, dropping the counts to 0 and 1 and the
        // tier to x0. Coins rise by 50, and the set moves to LEVEL 2, BRONZE 50%.
        Play.tap("PrizesScreen/sell_confirmation/ok_button", "OnInput");
        Engine.run(1f);
        Assert.Null(GameObject.Find("PrizesScreen/sell_confirmation"));
        Assert.Equal("0", Play.text(SET0 + "count0"));
        Assert.Equal("1", Play.text(SET0 + "count1"));
        Assert.Equal("x0", Play.text(SET0 + "trade_button/tier_count_text(Clone)"));
        Assert.Equal(coins + 50, Player.get_instance().get_currency());
        Assert.Equal("LEVEL 2", Play.text(SET0 + "trade_in_level_text_mesh"));
        Assert.Equal("BRONZE 50%", Play.text(SET0 + "trade_in_rank_text_mesh"));
        // the second set is above the player's level
        Assert.Equal("LEVEL 3", Play.text("PrizesScreen/main_panel/set1/level_locked_text_mesh"));
        Assert.Null(GameObject.Find(SET0 + "level_locked_text_mesh"));
        // The quit saves the trade-in count before the restart reads it back.
        Engine.quit();
        Assert.Equal(1, PlayerPrefs.GetInt("prizes_screen_traded_in_0"));
        Play.restart();
        Play.load(Scenes.ARCADE);
        Assert.True(Play.field<bool>(Object.FindObjectOfType<PrizesScreen>(), "m_traded_in_for_first_time"));
        Assert.Equal("1", Play.text(SET0 + "count1"));
        Assert.Equal("LEVEL 2", Play.text(SET0 + "trade_in_level_text_mesh"));
        Assert.Equal("BRONZE 50%", Play.text(SET0 + "trade_in_rank_text_mesh"));
        Play.no_errors();
    }

    [Fact]
    public void the_prizes_panel_shows_the_chosen_set_and_follows_drags()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        Transform list = GameObject.Find("PrizesScreen/main_panel").transform;
        // Showing set 1 on the prizes panel puts the list at y 4.3, and a drag of -1 moves it to
        // 3.3. Once the main panel is active, a drag of -2 leaves it there.
        Play.tap("PrizesScreen", "set_show_collection_set", "1");
        Play.tap("GameUIManager", "activate_panel_change_delegate", "PRIZES_PANEL");
        Engine.run(1f);
        Assert.Equal(4.3f, list.localPosition.y, 2);
        POINTER_INFO drag = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.DRAG, inputDelta = new Vector3(0, -1, 0) };
        GameObject.Find(SET0 + "trade_button").GetComponent<AutoSpriteControlBase>().OnInput(ref drag);
        Assert.Equal(3.3f, list.localPosition.y, 2);
        Play.tap("GameUIManager", "activate_panel_change_delegate", "MAIN_PANEL");
        drag.inputDelta = new Vector3(0, -2, 0);
        GameObject.Find(SET0 + "trade_button").GetComponent<AutoSpriteControlBase>().OnInput(ref drag);
        Assert.Equal(3.3f, list.localPosition.y, 2);
        Play.no_errors();
    }

    [Fact]
    public void the_tier_is_the_fewest_collected_of_the_sets_prizes()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        collect(2);
        // The tier is the smallest count. Two of each with RARE at 5 gives x2, and one more of
        // each other rarity makes 3 and 5, giving x3.
        Play.tap("CollectionSetManager", "increment_prize", "0", "RARE", "3");
        Assert.Equal("x2", Play.text(SET0 + "trade_button/tier_count_text(Clone)"));
        foreach (string rarity in RARITIES)
            if (rarity != "RARE") Play.tap("CollectionSetManager", "increment_prize", "0", rarity, "1");
        Assert.Equal("x3", Play.text(SET0 + "trade_button/tier_count_text(Clone)"));
        Assert.Equal(3, CollectionSetManager.get_instance().get_collection_sets()[0].get_tier());
    }

    [Fact]
    public void trade_ins_step_through_the_ranks()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        // Starting from 3 of each, the first trade-in gives LEVEL 2, BRONZE 50%; the second gives
        // SILVER 0%; the third gives LEVEL 4, SILVER 33%.
        collect(3);
        trade_in();
        trade_in();
        Assert.Equal("SILVER 0%", Play.text(SET0 + "trade_in_rank_text_mesh"));
        int coins = Player.get_instance().get_currency();
        trade_in();
        Assert.Equal("SILVER 33%", Play.text(SET0 + "trade_in_rank_text_mesh"));
        Assert.Equal("LEVEL 4", Play.text(SET0 + "trade_in_level_text_mesh"));
        // the third trade-in grants the bonus's third tier, which gives no coins
        Assert.Equal(coins, Player.get_instance().get_currency());
        Play.no_errors();
    }

    [Fact]
    public void older_saved_data_is_patched_on_load()
    {
        Play.fresh();
        // version 0, under the set's older name: only the trade-in level, which counted the trade-ins
        PlayerPrefs.SetInt("collection_set_0_TOIS_level", 3);
        // Loading converts the old key: a saved level of 3 gives LEVEL 4 and SILVER 33%, the same
        // as three trade-ins. The old key is then removed and version 1 is saved under TOYS.
        Play.load(Scenes.ARCADE);
        Assert.Equal("LEVEL 4", Play.text(SET0 + "trade_in_level_text_mesh"));
        Assert.Equal("SILVER 33%", Play.text(SET0 + "trade_in_rank_text_mesh"));
        Assert.False(PlayerPrefs.HasKey("collection_set_0_TOIS_level"));
        Assert.Equal(1, PlayerPrefs.GetInt("collection_set_0_TOYS_version"));
        Play.no_errors();
    }
}
