/*
 * Plays through the coin shop list in the arcade scene. Items must be refused when coins are short
 * or a lock applies, and buying must take the cost and switch the puzzle frame. Within a group
 * only one unlocked item shows as in use. One test checks that a store item grants plays only once
 * billing is marked paid. Another checks that the arrows hide, the list scrolls and the help box
 * closes after its time. Each test starts from Play.fresh.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Looks up a child of the shop list; null means the object is absent, which the tests use to
    /// check that buttons and icons were removed.
    /// </summary>
    private static GameObject find(string path) { return GameObject.Find("Shop/list/" + path); }

    [Fact]
    public void coin_item_is_refused_without_enough_coins_then_bought_sets_its_frame()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        Player player = Player.get_instance();
        Assert.Equal("100", Play.text("Shop/list/gold_frame_item/buy_button/cost"));
        Assert.Equal("RANK 3", Play.text("Shop/list/claw_info/strength_text"));
        Assert.Equal("RANK 0", Play.text("Shop/list/regen_info/energy_regen_text"));

        // 60 coins is under the cost of 100, so the tap leaves 60 and the classic frame; adding 50
        // makes 110, and buying leaves 110 - 100 = 10.
        player.add_currency(60, false);
        Play.tap("gold_frame_item", "invoke_method");
        Assert.Equal(60, player.get_currency());
        Assert.Equal("classic frame", Play.text("PuzzleScreen/puzzle_0/frame/ClassicFrame(Clone)"));

        player.add_currency(50, false);
        Play.tap("gold_frame_item", "invoke_method");
        Assert.Equal(10, player.get_currency());
        Assert.Equal("gold frame", Play.text("PuzzleScreen/puzzle_0/frame/GoldFrame(Clone)"));
        Assert.Null(find("gold_frame_item/buy_button"));
        Assert.True(player.is_shop_item_unlocked("gold_frame_item"));
        Play.no_errors();
    }

    [Fact]
    public void store_item_grants_its_plays_only_when_billing_is_paid()
    {
        Play.fresh();
        // Unlike the other shop tests this one runs the loading scene first; an unpaid tap leaves
        // plays at 20, and after mark_paid the second tap adds 25, giving 45.
        Play.load(Scenes.LOADING, 3f);
        Play.load(Scenes.ARCADE);
        Play.tap("store_item", "invoke_method");
        Assert.NotNull(find("store_item/buy_button"));
        Assert.False(Player.get_instance().is_shop_item_unlocked("store_item"));
        Assert.Equal("20", Play.text("GameUIManager/plays"));
        StoreKitBinding.mark_paid("grabs_25");
        Play.tap("store_item", "invoke_method");
        Assert.Equal("45", Play.text("GameUIManager/plays"));
        Play.no_errors();
    }

    [Fact]
    public void level_and_trade_in_locks_show_their_icon_and_block_buying()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        Player player = Player.get_instance();
        // With 1000 coins only the locks can block buying, so the balance must stay at 1000.
        player.add_currency(1000, false);
        Assert.Equal("5", Play.text("Shop/list/level_item/locked_icon/text"));
        Assert.Equal("Prizeline 2", Play.text("Shop/list/trade_in_item/locked_icon/text"));
        Play.tap("level_item", "invoke_method");
        Play.tap("trade_in_item", "invoke_method");
        Assert.Equal(1000, player.get_currency());
        Assert.Null(find("level_item/buy_button"));

        Engine.run(1f);
        // After one second the lock icon's alpha has dropped below 1.
        Assert.True(find("level_item/locked_icon").GetComponent<PackedSprite>().color.a < 1f);

        // A trade-in value of 1 does not bring the buy button back, 2 removes the lock icon;
        // buying then costs 300, leaving 700.
        Play.tap("trade_in_item", "check_for_unlock_on_trade_in", "1");
        Assert.Null(find("trade_in_item/buy_button"));
        Play.tap("trade_in_item", "check_for_unlock_on_trade_in", "2");
        Assert.Null(find("trade_in_item/locked_icon"));
        Play.tap("trade_in_item", "invoke_method");
        Assert.Equal(700, player.get_currency());
        Play.tap("BonusManager", "add_energy", "100");
        Assert.Equal("25", Play.text("GameUIManager/energy_text_mesh"));
        Play.no_errors();
    }

    [Fact]
    public void choosing_an_unlocked_item_leaves_only_it_active_in_its_group()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        // A locked item cannot be chosen, so the classic frame keeps its in-use icon.
        Play.tap("gold_frame_item", "turn_on_off_item");
        Assert.NotNull(find("classic_frame_item/in_use_icon"));
        Assert.Null(find("gold_frame_item/in_use_icon"));

        Player.get_instance().add_currency(100, false);
        Play.tap("gold_frame_item", "invoke_method");
        Assert.Null(find("classic_frame_item/in_use_icon"));
        Play.tap("classic_frame_item", "turn_on_off_item");
        Assert.NotNull(find("classic_frame_item/in_use_icon"));
        Assert.Null(find("gold_frame_item/in_use_icon"));
        // The first tap puts the gold frame in use and the second turns it off, after which the
        // classic frame shows as in use again.
        Play.tap("gold_frame_item", "turn_on_off_item");
        Play.tap("gold_frame_item", "turn_on_off_item");
        Assert.NotNull(find("classic_frame_item/in_use_icon"));
        Assert.Equal("classic frame", Play.text("PuzzleScreen/puzzle_1/frame/ClassicFrame(Clone)"));
        Play.no_errors();
    }

    [Fact]
    public void arrows_blink_and_scroll_the_list_and_help_hides_after_its_time()
    {
        Play.fresh();
        // Loading runs only 0.2 seconds so the up arrow is still shown; the 2-second run then
        // removes it.
        Play.load(Scenes.ARCADE, 0.2f);
        Assert.Equal("^", Play.text("Shop/arrow_up"));
        Engine.run(2f);
        Assert.Null(GameObject.Find("Shop/arrow_up"));

        Transform list = GameObject.Find("Shop/list").transform;
        // Two downward moves settle at y 2 within two decimal places, and one upward move brings
        // the list back to 0.
        Play.tap("list", "move_list_down");
        Play.tap("list", "move_list_down");
        Engine.run(2f);
        Assert.Equal(2f, list.localPosition.y, 2);
        Play.tap("list", "move_list_up");
        Engine.run(2f);
        Assert.Equal(0f, list.localPosition.y, 2);

        Play.tap("help", "showHelp");
        Assert.Equal("Buy a frame with coins, then tap it to use it.", Play.text("Shop/help/text_box/text"));
        // 3.1 seconds after showHelp the text box must be gone.
        Engine.run(3.1f);
        Assert.Null(GameObject.Find("Shop/help/text_box"));
        Play.no_errors();
    }
}
