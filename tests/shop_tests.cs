/*
 * Opens a hero's upgrade panel from its picture, then selects a tier and buys it, checking the
 * coins, the price and effect text and the hero's stats. The panel slows time to 0.1 while it is
 * open, and closing it restores 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The upgrade shop that a hero's picture opens.
public class shop_tests
{
    [Fact]
    public void a_tier_is_bought_with_enough_coins_and_unlocks_the_next()
    {
        game.play_with(0);
        Move.coins = 250;
        game.press("mm_pic");
        Assert.True(game.shown("0"));
        Assert.Equal(0.1f, Time.timeScale);

        game.press("range_1_mm");
        Assert.Equal("300", game.text("cost"));
        Assert.Equal("Range" + System.Environment.NewLine + "+2", game.text("effect"));
        // With 250 coins against a 300 price, buy changes nothing: the coins stay at 250 and hero
        // 0's range reads 12.
        game.press("buy");
        Assert.Equal(250, Move.coins);
        Assert.Equal(12, Move.range_list[0]);

        Move.coins = 1000;
        game.press("range_2_mm");
        Assert.Equal("300", game.text("cost"));
        // A paid tier gives 1000 − 300 = 700 coins and 12 + 2 = 14 range. The panel then moves to
        // the next step, 400 for +2.5, and turns the tier's image white.
        game.press("buy");
        Assert.Equal(700, Move.coins);
        Assert.Equal(14, Move.range_list[0]);
        Assert.Equal(1, Move.purchase_sound.played);
        Assert.Equal("400", game.text("cost"));
        Assert.Equal("Range" + System.Environment.NewLine + "+2.5", game.text("effect"));
        Assert.Equal(Color.white, GameObject.Find("range_2_mm").transform.GetChild(0).GetComponent<RawImage>().color);

        // This step gives 700 − 400 = 300 coins and 14 + 2.5 = 16.5 range. With 550 coins the next
        // step brings the range to 20, after which the third tier offers no buy button.
        game.press("buy");
        Assert.Equal(300, Move.coins);
        Assert.Equal(16.5f, Move.range_list[0]);
        Move.coins = 550;
        game.press("buy");
        Assert.Equal(20, Move.range_list[0]);
        game.press("range_3_mm");
        Assert.False(game.shown("buy"));
        game.press("close");
        Assert.False(game.shown("0"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void an_armour_tier_sets_armour_and_adds_health()
    {
        game.play_with(1);
        Move.coins = 300;
        game.press("tank_pic");
        game.press("armor1_tank");
        // 300 coins buy the first armour tier: the coins drop to 0, the armour becomes 5, and the
        // health bonus of 40 lifts the tank from 500 to 540.
        game.press("buy");
        Assert.Equal(0, Move.coins);
        Assert.Equal(5, game.hero(1).GetInteger("armor"));
        Assert.Equal(40, Move.health_plus[1]);
        Assert.Equal(540, game.hero(1).GetFloat("darah"));
    }
}
