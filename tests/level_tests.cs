/*
 * Plays levels through the game helpers and checks the wave panels, spawn counts, tutorial lines,
 * time controls and the dead counts that end a level. The tests read shared static state such as
 * e_point.enm, e_point.deads and Move.coins. The wave panel holds time at a 0.01 scale until play
 * is pressed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Level waves, the tutorial, the controls and the wave rules: the level scripts driven through the
// example's scene.
public class level_tests
{
    [Fact]
    public void level_2_wave_1_spawns_on_play_and_the_wave_2_panel_follows_the_kills()
    {
        game.start(2);
        Assert.True(game.shown("wave"));
        Assert.Equal("1", game.text("num_wave"));
        Assert.Equal(0.01f, Time.timeScale);

        game.press("play");
        Assert.False(game.shown("wave"));
        Assert.Equal(1f, Time.timeScale);
        // After 5.5 seconds the first wave of level 2 has two enemies out.
        game.run(5.5f);
        Assert.Equal(2, e_point.enm.Count);

        // Up to 80 seconds are run until the panel returns. By then 7 enemies are dead, none are
        // left and no created hero has been destroyed.
        Assert.True(game.run_until(() => game.shown("wave"), 80));
        Assert.Equal("2", game.text("num_wave"));
        Assert.Equal(7, e_point.deads);
        Assert.Empty(e_point.enm);
        Assert.All(Move.created, h => Assert.True(h != null));
    }

    [Fact]
    public void tutorial_moves_selects_kills_and_opens_the_shop_before_wave_1()
    {
        game.start(1);
        Assert.Equal("Click The Green Circle To Move Selected Character", game.text("tutor_text"));

        // The tutorial line advances after a tap on point 3 and then after a tap on point 1, each
        // followed by half a second.
        game.tap_point(3);
        game.run(0.5f);
        Assert.Equal("Select Another Character By Clicking The Circle", game.text("tutor_text"));

        game.tap_point(1);
        game.run(0.5f);
        Assert.Equal("Kill The Enemies", game.text("tutor_text"));
        Assert.Equal(300, Move.coins);
        Assert.Equal(2, e_point.enm.Count);

        // The shop prompt comes within 40 seconds, and while it shows, the wave panel stays
        // hidden.
        Assert.True(game.run_until(() => game.text("tutor_text") == "Click Character Picture to Buy Items", 40));
        Assert.True(game.shown("buy_items"));
        Assert.False(game.shown("wave"));

        game.press("tank_pic");
        Assert.True(game.shown("1"));
        // Closing the shop ends the tutorial, and after 0.6 seconds the wave 1 panel appears.
        game.press("close");
        game.run(0.6f);
        Assert.False(e_point.tutorialing);
        Assert.True(game.shown("wave"));
        Assert.Equal("1", game.text("num_wave"));
    }

    [Fact]
    public void level_4_starts_its_first_wave_when_play_is_pressed()
    {
        game.start(4);
        Assert.Equal("1", game.text("num_wave"));
        game.press("play");
        Assert.False(game.shown("wave"));
        game.run(5.5f);
        Assert.Equal(4, e_point.enm.Count);
    }

    [Fact]
    public void test_mode_plays_level_3_wave_3_spawns_on_play()
    {
        game.start(3, true);
        game.press("play");
        Assert.True(game.run_until(() => e_point.enm.Count > 0, 6));
        Assert.Equal(4, e_point.enm.Count);
    }

    [Fact]
    public void pause_stops_time_and_fast_forward_triples_it()
    {
        game.start(2);
        game.press("play");
        game.press("pause");
        Assert.True(game.shown("paused"));
        float t = Time.time;
        // While paused, two seconds of running leave Time.time unchanged, and fast forward keeps
        // the scale at 0.
        game.run(2);
        Assert.Equal(t, Time.time);
        game.press("fast_forward");
        Assert.Equal(0f, Time.timeScale);

        game.press("resume");
        Assert.False(game.shown("paused"));
        game.press("fast_forward");
        Assert.True(game.shown("normal_speed"));
        t = Time.time;
        // Fast forward triples the scale, so one real second adds 3 to Time.time, checked to two
        // decimals.
        game.run(1);
        Assert.Equal(t + 3, Time.time, 2);
        game.press("normal_speed");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void home_loads_scene_0_and_resets_the_game()
    {
        game.start(2);
        game.press("play");
        Move.coins = 40;
        game.press("home");
        // Home loads scene 0 with no root objects left and zeroes both the coins and the dead
        // count.
        Assert.Equal(0, Engine.Scene);
        Assert.Empty(Engine.Roots);
        Assert.Equal(0, Move.coins);
        Assert.Equal(0, e_point.deads);
    }

    [Fact]
    public void the_last_threshold_finishes_the_level_saves_it_and_next_loads_the_next()
    {
        game.start(2);
        game.press("play");
        // A count of 43 dead is level 2's last threshold. Within 0.6 seconds the finish panel
        // shows and the level number 2 is saved under "lv".
        e_point.deads = 43;
        game.run(0.6f);
        Assert.True(game.shown("finish"));
        Assert.Equal(2, PlayerPrefs.GetInt("lv"));

        game.press("next");
        // Next loads scene 3, the following level, whose wave panel then shows with the dead count
        // back at 0.
        Assert.Equal(3, Engine.Scene);
        game.run(0.1f);
        Assert.True(game.shown("wave"));
        Assert.Equal(0, e_point.deads);
    }

    [Fact]
    public void levels_6_and_7_finish_after_their_last_wave()
    {
        game.start(6);
        game.press("play");
        e_point.deads = 158;
        game.run(0.6f);
        Assert.True(game.shown("finish"));

        game.start(7);
        game.press("play");
        // On level 7 a count of 158 dead no longer finishes the level. It brings up the wave panel
        // labelled Final, and only 188 dead, after that wave is played, ends the level.
        game.run(0.6f);
        e_point.deads = 158;
        game.run(0.6f);
        Assert.False(game.shown("finish"));
        Assert.Equal("Final", game.text("num_wave"));
        game.press("play");
        game.run(0.6f);
        e_point.deads = 188;
        game.run(0.6f);
        Assert.True(game.shown("finish"));
    }
}
