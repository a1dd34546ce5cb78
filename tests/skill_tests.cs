/*
 * Presses the skill icons and checks each skill's effect on heroes and enemies, its energy cost
 * and its cooldown in Move.skill_time. The expected energies fit a start of 150; for example,
 * heal's cost of 35 leaves 115. In every check here, the first index of skill_time matches the
 * hero given to play_with, and the second index is the skill's slot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The team skills that Move runs from the skill icons.
public class team_skill_tests
{
    [Fact]
    public void heal_costs_35_adds_50_to_each_hero_up_to_its_health_and_cools_down()
    {
        game.play_with(0);
        // Hero 0 is dropped to 50, so the +50 heal brings it to 100. Hero 1, already at 500, stays
        // there, which shows the heal stops at the hero's health.
        game.hero(0).SetFloat("darah", 50);
        game.press("heal_can");
        game.run(0.1f);
        Assert.Equal(115, Move.energy);
        Assert.Equal(100, game.hero(0).GetFloat("darah"));
        Assert.Equal(500, game.hero(1).GetFloat("darah"));
        Assert.True(game.shown("heal_cant(Clone)"));
        Assert.Equal("20", game.text("time"));
    }

    [Fact]
    public void knife_rain_after_a_fireball_hurts_and_stuns_the_enemy_under_the_tap()
    {
        game.play_with(0);
        game.hold_fire();
        game.tap_point(4);
        game.press("fireball_can");
        var target = game.enemy_near(0, 3, 20);
        // The fireball is cast first. Energy is then reset to 150, so the 125 read afterwards
        // shows knife rain's own cost of 25.
        Move.energy = 150;
        game.press("knife_rain_can");
        Assert.True(game.shown("area"));
        game.run(0.2f);
        // Tapping the enemy's spot closes the aiming area and drops the knives there.
        game.tap(target.transform.position);
        Assert.False(game.shown("area"));
        Assert.Equal(125, Move.energy);
        Assert.Equal(15, Move.skill_time[0, 4]);
        Assert.Contains(40f, game.health_drops(1));
        Assert.True(game.anim(target).GetBool("stunt"));
    }

    [Fact]
    public void teleport_marks_the_points_within_20_and_jumps_to_the_tapped_one()
    {
        game.play_with(1);
        game.press("teleport_can");
        // Six markers come up. Tapping point 3 then puts hero 1 there, records it in char_dex[3]
        // and costs 10 energy.
        Assert.Equal(6, Engine.Roots.Count(r => r.name == "teleport_marker(Clone)" && r.activeSelf));
        game.run(0.2f);
        game.tap_point(3);
        Assert.Equal(level_scene.hero_points[3], game.at(1));
        Assert.Equal(140, Move.energy);
        Assert.Equal(1, Move.char_dex[3]);
        Assert.Equal(10, Move.skill_time[1, 4]);
    }

    [Fact]
    public void power_up_arms_every_hero_for_10_seconds_with_the_power_shots()
    {
        game.play_with(2);
        game.enemy_near(2, 14, 20);
        // With damage_plus[2] set to 2, the powered shots are expected to take 62 health per hit.
        Move.damage_plus[2] = 2;
        game.press("powerup_can_");
        Assert.Equal(125, Move.energy);
        Assert.All(Enumerable.Range(0, 3), i => Assert.True(game.hero(i).GetBool("powerup")));
        Assert.Contains(62f, game.health_drops(3));
        game.run(7.1f);
        Assert.False(game.hero(0).GetBool("powerup"));
        Assert.Equal(30, Move.skill_time[2, 3]);
    }

    [Fact]
    public void crystal_spike_stuns_and_hurts_the_enemies_by_the_hero()
    {
        game.play_with(2);
        game.hold_fire();
        var target = game.enemy_near(2, 3, 20);
        game.press("crystal_can");
        Assert.True(game.shown("crystal_spike(Clone)"));
        // 0.4 seconds after the cast, the nearby enemy is stunned and 30 energy has been spent.
        // Three seconds later the spike is gone and its enemy list is empty.
        game.run(0.4f);
        Assert.True(game.anim(target).GetBool("stunt"));
        Assert.Equal(120, Move.energy);
        game.run(3);
        Assert.False(game.shown("crystal_spike(Clone)"));
        Assert.Empty(spike_detect.spike_enm);
    }
}

// The skills each hero binds to its own icons.
public class hero_skill_tests
{
    [Fact]
    public void speed_boost_adds_7_for_5_seconds_then_cools_down()
    {
        game.play_with(0);
        game.press("sp_can");
        // A base speed of 3.5 plus 7 gives 10.5. After 5.1 seconds the speed is back to 3.5 and a
        // 15 second cooldown starts.
        Assert.Equal(10.5f, Move.char_agents[0].speed);
        Assert.True(Move.created[0].transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(120, Move.energy);
        game.run(5.1f);
        Assert.Equal(3.5f, Move.char_agents[0].speed);
        Assert.Equal(15, Move.skill_time[0, 0]);
    }

    [Fact]
    public void range_shows_its_effect_for_5_seconds_then_cools_down()
    {
        game.play_with(0);
        game.press("range_can");
        // Range lights child 0 of hero 0, where speed lit child 1. It costs 10 energy and the
        // effect clears after 5.1 seconds.
        Assert.True(Move.created[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(140, Move.energy);
        game.run(5.1f);
        Assert.False(Move.created[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(15, Move.skill_time[0, 1]);
    }

    [Fact]
    public void extra_range_shoots_an_enemy_beyond_the_normal_range()
    {
        game.play_with(0);
        // The enemy is placed beyond 12, hero 0's range as read in the shop test, yet the extended
        // range lets the hero attack it within 0.2 seconds.
        var enemy = game.enemy_near(0, 20, 30);
        Assert.False(game.hero(0).GetBool("att"));
        game.press("range_can");
        Assert.True(game.run_until(() => game.hero(0).GetBool("att"), 0.2f));
        Assert.True(Vector3.Distance(enemy.transform.position, game.at(0)) > 12);
    }

    [Fact]
    public void fireball_explodes_on_the_enemy_the_hero_faces()
    {
        game.play_with(0);
        // Waiting until hero 0 attacks gives it an enemy to face before the fireball, which costs
        // 15 energy and has a 10 second cooldown.
        Assert.True(game.run_until(() => game.hero(0).GetBool("att"), 20));
        game.hold_fire();
        game.press("fireball_can");
        Assert.Equal(135, Move.energy);
        Assert.Equal(10, Move.skill_time[0, 2]);
        Assert.Contains(25f, game.health_drops(3));
    }

    [Fact]
    public void armour_holds_the_50damage_flag_for_25_seconds()
    {
        game.play_with(1);
        game.press("armor_can");
        // Armour costs 30 energy and sets the 50damage flag, which stays on for 25 seconds and is
        // off by 25.1.
        Assert.True(game.hero(1).GetBool("50damage"));
        Assert.True(Move.created[1].transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(120, Move.energy);
        game.run(25.1f);
        Assert.False(game.hero(1).GetBool("50damage"));
    }

    [Fact]
    public void big_punch_and_laser_hit_the_enemies_at_the_melee_hero()
    {
        game.play_with(1);
        game.hold_fire();
        game.enemy_near(1, 2.6f, 20);
        game.press("bigpunch_can");
        // The big punch costs 25 energy. The laser's beam shows after 0.5 seconds and is gone once
        // its 35 damage lands.
        Assert.Contains(25f, game.health_drops(1.5f));
        Assert.Equal(125, Move.energy);

        game.enemy_near(1, 2.6f, 30);
        game.press("laser_can");
        game.run(0.5f);
        Assert.True(game.shown("beam"));
        Assert.Contains(35f, game.health_drops(1));
        Assert.False(game.shown("beam"));
    }

    [Fact]
    public void shield_adds_50_armour_until_it_goes_off()
    {
        game.play_with(1);
        game.press("shield_can");
        // Shield costs 22 energy and raises the armour to 50. Seven seconds later the shield is
        // gone and the armour is back to 0.
        Assert.Equal(50, game.hero(1).GetInteger("armor"));
        Assert.True(game.shown("shield(Clone)"));
        Assert.Equal(128, Move.energy);
        Assert.Equal(25, Move.skill_time[1, 3]);
        game.run(7);
        Assert.False(game.shown("shield(Clone)"));
        Assert.Equal(0, game.hero(1).GetInteger("armor"));
    }

    [Fact]
    public void bomb_falls_on_the_tap_and_hurts_and_stuns_there()
    {
        game.play_with(2);
        game.hold_fire();
        var target = game.enemy_near(2, 3, 20);
        game.press("bomb_can");
        game.run(0.2f);
        // The bomb waits for a tap. Tapping the enemy's spot 0.2 seconds after the icon spends 22
        // energy and starts a 12 second cooldown.
        game.tap(target.transform.position);
        Assert.Equal(128, Move.energy);
        Assert.Equal(12, Move.skill_time[2, 0]);
        Assert.Contains(40f, game.health_drops(1));
        Assert.True(game.anim(target).GetBool("stunt"));
    }

    [Fact]
    public void magic_circle_slows_the_enemies_in_it_until_it_goes()
    {
        game.play_with(2);
        game.hold_fire();
        var target = game.enemy_near(2, 3, 20);
        game.press("magic_circle_can");
        game.run(0.2f);
        // The circle costs 8 energy. An enemy inside it is retagged enemy_slowed with its slowed
        // flag set, and 2 seconds later it is tagged enemy again.
        game.tap(target.transform.position);
        game.run(0.1f);
        Assert.Equal(142, Move.energy);
        Assert.Equal("enemy_slowed", target.tag);
        Assert.True(game.anim(target).GetBool("slowed"));
        game.run(2);
        Assert.Equal("enemy", target.tag);
    }
}
