/*
 * Drives the arcade scene's reward paths and checks what the player holds afterwards. It covers
 * the generic reward tiers, the timed double bonus on top of them, and a bomb's flight and the
 * push it gives. Each test starts from arcade(), so amounts are compared with values read after
 * loading rather than with fixed totals.
 */
using UnityEngine;
using Xunit;

public class BonusTests
{
    /// <summary>
    /// Play.fresh runs before the arcade loads, so every test starts from a new player; the Player
    /// singleton is then handed back.
    /// </summary>
    private static Player arcade()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE, 0.2f);
        return Player.get_instance();
    }

    [Fact]
    public void generic_reward_grants_the_tier_it_is_activated_at()
    {
        Player player = arcade();
        BonusManager bonus_mgr = BonusManager.get_instance();
        int coins = player.get_currency();
        int plays = player.get_consumables();
        Play.tap("GenericReward", "activate_bonus", "0");
        Assert.Equal(coins + 50, player.get_currency());
        Assert.Equal(plays + 5, player.get_consumables());
        Assert.NotNull(GameObject.Find("Prize(Clone)"));
        // Tier 1 on top of tier 0 leaves coins 150 above the start, so tier 1 alone adds 100
        // coins, and experience then stands at 20.
        Play.tap("GenericReward", "activate_bonus", "1");
        Assert.Equal(coins + 150, player.get_currency());
        Assert.Equal(20f, player.get_experience());
        Assert.Equal(15, bonus_mgr.get_current_energy());
        // past the last tier the last one is granted: maxima
        Play.tap("GenericReward", "activate_bonus", "7");
        // Adding 100 energy only reaches "25", so energy stops there.
        Play.tap("BonusManager", "add_energy", "100");
        Assert.Equal("25", Play.text("GameUIManager/energy_text_mesh"));
        Assert.Equal(1, player.get_backstock_rank());
        Play.no_errors();
    }

    [Fact]
    public void double_bonus_doubles_a_copy_of_the_tier_while_it_runs()
    {
        Player player = arcade();
        int coins = player.get_currency();
        Play.tap("BonusManager", "activate_x2_money_and_xp");
        Play.tap("GenericReward", "activate_bonus", "1");
        Play.tap("GenericReward", "activate_bonus", "1");
        // each time twice the tier's own amounts: the tier itself is left as it was
        Assert.Equal(coins + 400, player.get_currency());
        Assert.Equal(80f, player.get_experience());
        Assert.Equal("20", Play.text("GameUIManager/energy_text_mesh"));
        // a tier not affected by the double bonus
        Play.tap("GenericReward", "activate_bonus", "2");
        Play.tap("BonusManager", "add_energy", "100");
        Assert.Equal("25", Play.text("GameUIManager/energy_text_mesh"));
        // 31 s of play is past the double bonus, so tier 0 pays its plain 50: 400 + 50 = 450.
        Engine.run(31f);
        Play.tap("GenericReward", "activate_bonus", "0");
        Assert.Equal(coins + 450, player.get_currency());
        Play.no_errors();
    }

    [Fact]
    public void bomb_flies_in_an_arc_and_pushes_the_body_near_its_target()
    {
        arcade();
        Rigidbody ball = GameObject.Find("Ball").GetComponent<Rigidbody>();
        // The target is (2,0,0). Halfway through, the bomb is still near x 0 but above y 1, so it
        // travels in an arc and not a straight line. The ball has not moved yet.
        Play.tap("Bomb", "init", "2,0,0");
        Engine.run(0.5f);
        Vector3 halfway = GameObject.Find("Bomb").transform.position;
        Assert.InRange(halfway.x, -1f, 1f);
        Assert.True(halfway.y > 1f);
        Assert.Equal(Vector3.zero, ball.velocity);
        // By 1.1 s in all, the bomb has been removed and the ball moves up and toward +x, away
        // from the blast.
        Engine.run(0.6f);
        Assert.Null(GameObject.Find("Bomb"));
        Assert.True(ball.velocity.x > 0 && ball.velocity.y > 0);
        Play.no_errors();
    }
}
