/*
 * Plays levels through the game helper: each test starts a level, presses play, advances frames at
 * 50 per second, taps hero points, and then checks the scripts' static state (Move, e_point),
 * animator parameters and positions. Hero health is the animator float "darah", and enemy health
 * is "health".
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Selecting and moving heroes, heroes and enemies fighting, energy pickups.
public class combat_tests
{
    /// <summary>
    /// Tapping point 2, where hero 2 stands, moves the "blue" marker there. Tapping the free point
    /// 5 then records in Move.char_dex that slot 5 holds hero 2 and slot 2 is empty (-1).
    /// </summary>
    [Fact]
    public void a_tap_on_a_hero_selects_it_and_a_tap_on_a_free_point_walks_it_there()
    {
        game.start(2);
        game.press("play");
        game.run(0.2f);
        var blue = GameObject.Find("blue").transform;

        game.tap_point(2);
        Assert.True(game.shown("mage_pic(Clone)"));
        Assert.False(game.shown("mm_pic(Clone)"));
        Assert.Equal(level_scene.hero_points[2], blue.position);

        game.tap_point(5);
        Assert.Equal(2, Move.char_dex[5]);
        Assert.Equal(-1, Move.char_dex[2]);
        Assert.Equal(level_scene.hero_points[5], blue.position);
        game.run(1);
        var v = Move.char_agents[2].velocity;
        // The hero's speed parameter must match the agent's velocity taken as |x| + |z|, to 3
        // decimals.
        Assert.Equal(Mathf.Abs(v.x) + Mathf.Abs(v.z), game.hero(2).GetFloat("speed"), 3);
        game.run(4);
        Assert.Equal(level_scene.hero_points[5], game.at(2));
        // Once the hero has left, the colored marker stays behind at its old point 2.
        Assert.True(Move.point_colored[2].activeSelf);
        Assert.Equal(level_scene.hero_points[2], Move.point_colored[2].transform.position);
    }

    [Fact]
    public void a_death_moves_the_selection_only_off_the_dead_hero_and_shows_the_new_picture()
    {
        // Hero 2 is selected here, so hero 0's death must not move the marker off point 2. Only
        // hero 2's own death moves the selection, to point 1.
        game.play_with(2);
        var blue = GameObject.Find("blue").transform;
        game.hero(0).SetFloat("darah", 0);
        game.run(0.1f);
        Assert.Equal(level_scene.hero_points[2], blue.position);
        Assert.True(game.shown("mage_pic(Clone)"));
        Assert.False(game.shown("tank_pic(Clone)"));

        game.hero(2).SetFloat("darah", 0);
        game.run(0.1f);
        Assert.Equal(level_scene.hero_points[1], blue.position);
        Assert.True(game.shown("tank_pic(Clone)"));
        Assert.False(game.shown("mage_pic(Clone)"));
    }

    [Fact]
    public void a_tap_at_a_whole_second_still_walks_the_selected_hero()
    {
        // Fourteen seconds of 50 frames each put the tap on a whole second. No hero is tapped
        // first, so the test expects hero 0 to be the one selected.
        game.start(2);
        game.press("play");
        game.run(14);
        game.tap(level_scene.hero_points[4]);
        game.run(3);
        Assert.Equal(level_scene.hero_points[4], game.at(0));
    }

    [Fact]
    public void ranged_and_melee_heroes_kill_the_first_enemies()
    {
        game.start(2);
        game.press("play");
        // Health is sampled once per frame over 20 seconds, so 40 and 45 must each appear as a
        // single drop between two frames.
        var drops = game.health_drops(20);
        Assert.Contains(40f, drops);
        Assert.Contains(45f, drops);
        Assert.Equal(3, e_point.deads);
    }

    /// <summary>Runs until an enemy's hit lands on a hero, and returns how much it took.</summary>
    static float next_hit(float max_seconds)
    {
        var heroes = Enumerable.Range(0, 3).Select(game.hero).ToArray();
        var before = heroes.Select(h => h.GetFloat("darah")).ToArray();
        // Fails the test if no hero has lost health within max_seconds * 50 frames.
        Assert.True(game.run_until(() => heroes.Where((h, i) => h.GetFloat("darah") < before[i]).Any(), max_seconds));
        // A hit on any of the three heroes counts: for example, 100 before and 92 after returns 8.
        return heroes.Select((h, i) => before[i] - h.GetFloat("darah")).Max();
    }

    [Fact]
    public void an_enemy_reaches_a_hero_and_hits_it_less_through_armour()
    {
        game.start(2);
        game.press("play");
        // With no ranges the heroes never fire, so the first hit comes from an enemy. In this
        // level that hit is 8.
        game.hold_fire();
        Assert.Equal(8, next_hit(60));
        for (int i = 0; i < 3; i++)
        {
            game.hero(i).SetInteger("armor", 25);
        }
        // grunt 8, archer 10, brute 12: a quarter less each
        Assert.Contains(next_hit(60), new[] { 6f, 7.5f, 9f });
        for (int i = 0; i < 3; i++)
        {
            game.hero(i).SetBool("50damage", true);
        }
        // With "50damage" set, each armoured value is halved again: 6 to 3, 7.5 to 3.75 and 9 to
        // 4.5.
        Assert.Contains(next_hit(60), new[] { 3f, 3.75f, 4.5f });
    }

    [Fact]
    public void an_enemy_hit_adds_the_attack_upgrade_not_the_health_one()
    {
        game.start(3);
        game.press("play");
        Assert.Equal(3, e_point.enemy_health_upg[0]);
        Assert.Equal(1, e_point.enemy_attak_upg[0]);
        // The 9 is the grunt's 8 plus the attack upgrade of 1, not 8 plus the health upgrade of 3.
        Assert.Equal(9, next_hit(60));
    }

    [Fact]
    public void a_dead_enemy_pays_and_goes_back_to_its_pool_and_is_new_when_reused()
    {
        game.start(2);
        game.press("play");
        Assert.True(game.run_until(() => e_point.enm.Count == 2, 6));
        var first = e_point.enm.ToList();
        game.run(0.1f);
        float energy = Move.energy;
        // Single() checks that exactly one of the first two enemies has left e_point.enm. That
        // enemy pays 1 coin and 5 energy.
        Assert.True(game.run_until(() => e_point.deads == 2, 20));
        var dead = first.Except(e_point.enm).Single();
        Assert.Equal(1, Move.coins);
        Assert.Equal(energy + 5, Move.energy);
        game.run(3.1f);
        // About three seconds after its death the enemy is deactivated rather than destroyed, so
        // the same object can come back.
        Assert.False(dead.activeSelf);

        Assert.True(game.run_until(() => dead.activeSelf, 30));
        game.run(0.1f);
        Assert.Contains(dead, e_point.enm);
        // The reused enemy must start over with 80 health and an enabled collider.
        Assert.Equal(80, game.anim(dead).GetFloat("health"));
        Assert.True(dead.GetComponent<BoxCollider>().enabled);
    }

    static GameObject pickup_on_free_point()
    {
        GameObject found = null;
        // The lambda stores the match in found as a side effect. A pickup's name is taken as its
        // point index, and int.Parse throws if it is not a number. Indexes above 2 are chosen.
        Assert.True(game.run_until(() => (found = Engine.Roots.Where(r => r.activeSelf && r.GetComponent<potion>() != null)
            .FirstOrDefault(p => int.Parse(p.name) > 2)) != null, 6));
        game.run(0.1f);
        return found;
    }

    [Fact]
    public void a_hero_walking_onto_a_pickup_gains_its_energy_and_the_pickup_is_gone()
    {
        game.start(2);
        game.press("play");
        var pickup = pickup_on_free_point();
        int point = int.Parse(pickup.name);
        var sound = GameObject.Find("pick_sound").GetComponent<AudioSource>();
        int played = sound.played;
        float energy = Move.energy;

        game.tap_point(point);
        game.run(5);
        Assert.False(pickup.activeSelf);
        Assert.Equal(energy + 10, Move.energy);
        // AudioSource.Play only counts plays in the stub, so one pickup must raise the count by
        // exactly one.
        Assert.Equal(played + 1, sound.played);
    }

    [Fact]
    public void pickup_energy_stops_at_150()
    {
        game.start(2);
        game.press("play");
        var pickup = pickup_on_free_point();
        // 145 plus the pickup's 10 would be 155, so the energy must stop at 150.
        Move.energy = 145;
        game.tap_point(int.Parse(pickup.name));
        game.run(5);
        Assert.Equal(150, Move.energy);
    }

    [Fact]
    public void slowed_enemies_run_at_full_speed_again_once_the_slow_motion_area_ends()
    {
        game.play_with(2);
        game.press("slowmo_effect_can");
        game.run(0.2f);
        game.tap(new Vector3(4, 0, 2));
        Assert.True(game.shown("slowmo_area(Clone)"));
        // play_with leaves 150 energy, so placing the slow-motion area costs 25.
        Assert.Equal(125, Move.energy);

        game.run(26);
        // The enemy farthest from hero 2 is chosen, and its "slowed" flag is then set by hand.
        var slowed = e_point.enm.OrderByDescending(e => Vector3.Distance(e.transform.position, game.at(2))).First();
        var agent = slowed.GetComponent<UnityEngine.AI.NavMeshAgent>();
        // left slowed away from the area, as the magic circle leaves an enemy
        game.anim(slowed).SetBool("slowed", true);
        game.run(0.1f);
        // A slowed enemy moves at 1.75, half of its full 3.5.
        Assert.Equal(1.75f, agent.speed);

        Assert.True(game.run_until(() => !game.shown("slowmo_area(Clone)"), 5));
        game.run(0.1f);
        Assert.False(game.anim(slowed).GetBool("slowed"));
        Assert.Equal(3.5f, agent.speed);
        Assert.Equal(40, Move.skill_time[2, 2]);
    }
}
