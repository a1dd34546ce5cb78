/*
 * Builds a level's scene in code when the engine asks for scene 1 to 7. build first makes the
 * ground, the camera and the shared prefabs (spells, three heroes, four enemy templates, pickups).
 * Then it makes the canvas panels and health bars, and finally the char_manager, Move and e_point
 * objects. Each of those gets the prefabs and UI built before it, so build must keep that order.
 * Clicks are wired through EventTrigger entries that call a named method on a target, sometimes
 * with an argument such as a point or box index.
 */
using System.Collections.Generic;
using EZObjectPools;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the part of a level's scene: the objects the scripts look up or read, as blank
/// placeholders, and the prefabs they instantiate. Heroes and enemies stand on the ground (y 0);
/// their boxes reach from y 1 down to y -10 because the scripts cast their rays from below the body.
/// </summary>
public static class level_scene
{
    /// <summary>
    /// Six hero standing points. Move gets one clickable point per entry, and the green pool is
    /// sized to this count.
    /// </summary>
    public static readonly Vector3[] hero_points =
    {
        new Vector3(0, 0, 0), new Vector3(-6, 0, 4), new Vector3(6, 0, 4),
        new Vector3(-8, 0, -6), new Vector3(8, 0, -6), new Vector3(2, 0, 12),
    };
    /// <summary>
    /// Eight enemy spawn points, around 20 to 30 units out from the centre.
    /// </summary>
    public static readonly Vector3[] spawn_points =
    {
        new Vector3(-30, 0, 2), new Vector3(30, 0, 2), new Vector3(4, 0, 30), new Vector3(-4, 0, -30),
        new Vector3(-25, 0, 20), new Vector3(25, 0, 20), new Vector3(-25, 0, -20), new Vector3(25, 0, -20),
    };

    /// <summary>Scenes 1–7 are levels 1–7, so next_lvl2 loads the next level; test sets e_point's test mode.</summary>
    public static void register(bool test)
    {
        for (int n = 1; n <= 7; n++)
        {
            // The copy is needed because all iterations of a C# for loop share one n. Without it,
            // every lambda would see n after the loop, which is 8.
            int lvl = n;
            Engine.Scenes[lvl] = () => build(lvl, test);
        }
    }

    /// <summary>
    /// worldPositionStays is false, so position is local to the parent. A child of the tank at
    /// (0,1,1.5) stays at that offset from the tank.
    /// </summary>
    static GameObject obj(string name, GameObject parent, Vector3 position, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.transform.localPosition = position;
        go.SetActive(active);
        return go;
    }

    static GameObject obj(string name, GameObject parent = null, bool active = true) => obj(name, parent, Vector3.zero, active);

    static GameObject prefab(string name, bool active = true)
    {
        var go = Engine.Prefab(name);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Made with a RectTransform from the start, so later casts of ui() transforms to RectTransform
    /// (energy_bar, energy_back) hold.
    /// </summary>
    static GameObject ui(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static BoxCollider box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
    {
        var b = go.AddComponent<BoxCollider>();
        b.center = center;
        b.size = size;
        b.isTrigger = trigger;
        return b;
    }

    static GameObject button(string name, GameObject parent, Object target, string method, object argument = null, bool active = true)
    {
        var go = ui(name, parent, active);
        on_click(go, target, method, argument);
        return go;
    }

    /// <summary>
    /// An existing EventTrigger is reused, and each call adds one more entry. With a null target
    /// the entry is added with no call.
    /// </summary>
    static void on_click(GameObject go, Object target, string method, object argument = null)
    {
        var trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
        var entry = new EventTrigger.Entry();
        if (target != null)
        {
            entry.callback.AddPersistentCall(target, method, argument);
        }
        trigger.triggers.Add(entry);
    }

    static Text text(string name, GameObject parent, string value = "")
    {
        var t = ui(name, parent).AddComponent<Text>();
        t.text = value;
        return t;
    }

    /// <summary>A health bar: the scripts scale its first child's first child.</summary>
    static GameObject bar(GameObject go, string tag = "Untagged")
    {
        go.tag = tag;
        obj("fill", obj("frame", go));
        return go;
    }

    /// <summary>
    /// With AutoResize on, TryGetNextObject adds a copy when none is free. size is only how many
    /// copies the pool starts from.
    /// </summary>
    static EZObjectPool pool(GameObject go, GameObject template, int size)
    {
        var p = go.AddComponent<EZObjectPool>();
        p.Template = template;
        p.PoolSize = size;
        p.AutoResize = true;
        p.InstantiateImmediate = true;
        return p;
    }

    /// <summary>
    /// Only a "spell"-tagged prefab without range damage starts active. mm_spell (40, false) is
    /// active, while fireball ("spell", true) and the "shield", "kunai" and "circle_magic" ones
    /// start inactive.
    /// </summary>
    static spell spell_prefab(string name, string tag, float damage, bool range_damage)
    {
        var go = prefab(name, tag == "spell" && !range_damage);
        go.tag = tag;
        var s = go.AddComponent<spell>();
        s.ps = go.AddComponent<ParticleSystem>();
        s.damage = damage;
        s.range_damage = range_damage;
        return s;
    }

    /// <summary>
    /// The "type" parameter carries the value passed to hero(): 0 for mm and mage, 1 for tank.
    /// </summary>
    static AnimatorController hero_controller(int type) => new AnimatorController()
        .State("idle").State("trans", "trans").State("att", "att").State("beam", "beam").State("dead", "dead")
        .Parameter("type", type).Trigger("dead").Trigger("beam").Trigger("bigpunch").Trigger("fireball")
        .Transition(null, "dead", 0, "dead")
        .Transition(null, "beam", 0, "beam")
        .Transition("idle", "trans", 0, "att")
        .Transition("trans", "idle", 0, "att", AnimatorConditionMode.IfNot)
        .Transition("trans", "att", 0.3f)
        .Transition("att", "idle", 0, "att", AnimatorConditionMode.IfNot)
        .Transition("att", "trans", 1.2f, "att")
        .Transition("beam", "idle", 1.2f);

    /// <summary>
    /// An enemy leaves "run" for "delay" once its "speed" parameter drops below 0.1. The "att"
    /// state is tagged per enemy, so the ninja's attack state carries "ninja_att" and the others
    /// "att".
    /// </summary>
    static AnimatorController enemy_controller(string att_tag) => new AnimatorController()
        .State("run").State("delay", "delay").State("att", att_tag).State("dead", "dead")
        .Trigger("dead")
        .Transition(null, "dead", 0, "dead")
        .Transition("run", "delay", 0, "speed", AnimatorConditionMode.Less, 0.1f)
        .Transition("delay", "att", 0.5f)
        .Transition("att", "run", 1f);

    /// <summary>
    /// Only type 0 heroes get a plain spell prefab, at 40 damage. Only powered heroes (mm and mage
    /// here) get the 60-damage power spell and its explosion. The tank gets neither.
    /// </summary>
    static GameObject hero(string name, int type, float range, float health, GameObject shot, GameObject skill_explosion, GameObject explosion, bool powered)
    {
        var go = prefab(name);
        go.tag = "Player";
        var anim = go.AddComponent<Animator>();
        anim.controller = hero_controller(type);
        var agent = go.AddComponent<NavMeshAgent>();
        go.AddComponent<AudioSource>();
        box(go, new Vector3(0, -4.5f, 0), new Vector3(1.5f, 11, 1.5f));
        obj("effect", go, false);
        obj("speedy", go, false).AddComponent<AudioSource>();
        var c = go.AddComponent<character>();
        c.anim = anim;
        c.agent_char = agent;
        c.range = range;
        c.health_num = health;
        c.exp_shoot = shot;
        c.exp_shoot_explosion = skill_explosion;
        c.exlode = explosion;
        if (type == 0)
        {
            c.spell = spell_prefab(name + "_spell", "spell", 40, false).gameObject;
        }
        if (powered)
        {
            c.powerup_spell = spell_prefab(name + "_power_spell", "spell", 60, false).gameObject;
            c.powerup_explode = prefab(name + "_power_explosion");
        }
        return go;
    }

    /// <summary>
    /// Templates start inactive and are copied at spawn. The child named by type is "0", "1" or
    /// "2", and ninja and brute both use "2". Only the "ninja_att" enemy gets sword objects, with
    /// the sword itself hidden.
    /// </summary>
    static GameObject enemy_type(string name, string type, float health, float damage, string att_tag, AnimatorController controller)
    {
        var go = prefab(name, false);
        go.tag = "enemy";
        var e = go.AddComponent<enemy>();
        e.anim = go.AddComponent<Animator>();
        e.anim.controller = controller;
        e.agent = go.AddComponent<NavMeshAgent>();
        e.agent.stoppingDistance = 2;
        e.box = box(go, new Vector3(0, -4.5f, 0), new Vector3(1, 11, 1));
        e.health = health;
        e.damage_num = damage;
        e.damage_skill = 5;
        e.coins_get = 1;
        obj(type, go);
        if (att_tag == "ninja_att")
        {
            e.sword = obj("sword", go, false);
            e.sword_holder = obj("sword_holder", go);
            e.sword_holder2 = obj("sword_holder2", go);
        }
        return go;
    }

    /// <summary>One board per hero: close, four columns of three tiers (box index = column + 4 * (tier - 1)), the frame, the buy button and the texts.</summary>
    static GameObject board(string name, string[] boxes, string[] selectors, string[] effects)
    {
        // Made straight from Engine.Prefab and deactivated. Boards stay hidden until a script
        // shows them.
        var go = Engine.Prefab(name);
        go.SetActive(false);
        var b = go.AddComponent<item_board>();
        ui("close", go).AddComponent<EventTrigger>();
        b.box = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            // Each box calls the selector for its column and passes its own index. Box 6 calls
            // selectors[2] with 6.
            b.box[i] = button(boxes[i], go, b, selectors[i % 4], i);
            // Box 6 is column 2, row 1, so it sits at (200, -100).
            b.box[i].transform.localPosition = new Vector3(i % 4 * 100, -i / 4 * 100, 0);
            // The first tier's locks are white and the two higher tiers' locks are grey.
            ui("lock", b.box[i]).AddComponent<RawImage>().color = i < 4 ? Color.white : Color.grey;
        }
        b.frame = ui("frame", go).transform;
        // The buy button starts hidden.
        b.button = button("buy", go, b, "purchase", null, false);
        b.cost = text("cost", go);
        b.effect = text("effect", go);
        b.effect2 = text("effect2", go);
        b.eff = effects;
        return go;
    }

    /// <summary>
    /// Replaces "#" with the tier number. Index 5 takes column 1 at tier 2, so "speed_#_mm" becomes
    /// "speed_2_mm".
    /// </summary>
    static string[] tiers(params string[] columns)
    {
        var names = new string[12];
        for (int i = 0; i < 12; i++)
        {
            names[i] = columns[i % 4].Replace("#", (i / 4 + 1).ToString());
        }
        return names;
    }

    /// <summary>
    /// Program.screen reads the first child to tell the two kinds apart, so each icon gets exactly
    /// one child here.
    /// </summary>
    static GameObject icon(string name, bool cant)
    {
        var go = prefab(name, false);
        go.AddComponent<EventTrigger>();
        if (cant)
        {
            text("time", go);
        }
        else
        {
            ui("progress", go);
        }
        return go;
    }

    public static void build(int lvl, bool test)
    {
        // The ground's top face is at y 0: a 0.1-thick box centred 0.05 below.
        box(obj("ground"), new Vector3(0, -0.05f, 0), new Vector3(200, 0.1f, 200));
        // The camera is 50 units straight above the centre of the field.
        var cam = obj("camera", null, new Vector3(0, 50, 0));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();

        // prefabs
        var explosion = prefab("explosion");
        var skill_explosion = prefab("skill_explosion", false);
        var fireball = spell_prefab("fireball", "spell", 25, true).gameObject;
        var shield = spell_prefab("shield", "shield", 0, true).gameObject;
        var bomb = spell_prefab("bomb", "kunai", 0, true).gameObject;
        // The bomb uses the "kunai" tag and is flipped 180 degrees about x.
        bomb.transform.localRotation = Quaternion.Euler(180, 0, 0);
        var circle = spell_prefab("circle_magic", "circle_magic", 0, true).gameObject;
        var kunai = spell_prefab("kunai", "kunai", 0, true).gameObject;

        var mm = hero("mm", 0, 12, 300, fireball, skill_explosion, explosion, true);
        var tank = hero("tank", 1, 4.5f, 500, shield, skill_explosion, explosion, false);
        var mage = hero("mage", 0, 14, 250, bomb, skill_explosion, explosion, true);
        // The tank's extras: its slash and punch values, the big flag, the punch trigger that
        // bigpunch fills with enemies, and the beam with its start and end 1 and 8 units ahead.
        var tc = tank.GetComponent<character>();
        tc.tank_speed = 1.2f;
        tc.slash_damage = 45;
        tc.big = true;
        tc.bigpnc_col = obj("punch", tank, new Vector3(0, 1, 1.5f), false);
        box(tc.bigpnc_col, Vector3.zero, new Vector3(3, 2, 3), true);
        tc.bigpnc_col.AddComponent<bigpunch>();
        tc.bigpnc_effect = obj("punch_effect", tank, false);
        tc.beam = obj("beam", tank, false);
        tc.beam.AddComponent<LineRenderer>();
        tc.beam_start = obj("beam_start", tank, new Vector3(0, 1.5f, 1), false);
        tc.beam_end = obj("beam_end", tank, new Vector3(0, 1.5f, 8), false);
        var mc = mage.GetComponent<character>();
        mc.mage_circle = circle;
        // The mage's 23 by 23 click area calls area_clicked on the mage's character. Move's own
        // area further down is 14 by 14 and calls Move.
        mc.area = obj("area", mage, new Vector3(0, 0.25f, 0), false);
        box(mc.area, Vector3.zero, new Vector3(23, 0.2f, 23));
        on_click(mc.area, mc, "area_clicked");

        var potion_prefab = prefab("potion");
        // Each potion gives 10 energy. Its 2 by 2 trigger box is what potion.OnTriggerEnter reacts
        // to.
        potion_prefab.AddComponent<potion>().energy = 10;
        box(potion_prefab, Vector3.zero, new Vector3(2, 2, 2), true);
        var spike = prefab("crystal_spike", false);
        box(spike, new Vector3(0, 1, 0), new Vector3(8, 2, 8), true);
        spike.AddComponent<spike_detect>();
        var slowmo_area = prefab("slowmo_area", false);

        // Four enemy templates. manager.enm_attack and enm_health below repeat only the first
        // three's damage and health (grunt, archer, brute).
        var enemies = new[]
        {
            enemy_type("grunt", "0", 80, 8, "att", enemy_controller("att")),
            enemy_type("archer", "1", 100, 10, "att", enemy_controller("att")),
            enemy_type("brute", "2", 140, 12, "att", enemy_controller("att")),
            enemy_type("ninja", "2", 90, 10, "ninja_att", enemy_controller("ninja_att")),
        };

        // canvas
        var canvas = obj("canvas");
        var hud = ui("hud", canvas);
        var coins = text("coins", hud, "0");
        var energy_back = ui("energy_back", hud);
        var energy_bar = ui("energy_bar", hud);
        var follow = ui("follow", hud);
        // The wave panel starts hidden. Its six current and upgrade slots are handed to e_point at
        // the end of build.
        var wave = ui("wave", canvas, false);
        var num_wave = text("num_wave", wave);
        var current = new Transform[6];
        var upgrade = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            current[i] = ui("current" + i, wave).transform;
            upgrade[i] = ui("upgrade" + i, wave).transform;
        }
        var finish = ui("finish", canvas, false);
        var over = ui("game_over", canvas, false);
        var paused = ui("paused", canvas, false);
        // The tutorial opens only on level 1 and never in test mode.
        var tutor_box = ui("tutorial", canvas, lvl == 1 && !test);
        var tutor_text = text("tutor_text", tutor_box);
        var buy_items = ui("buy_items", canvas, false);
        var transparant = ui("transparant", canvas, false);

        bar(obj("health_bar"), "health_bar");
        bar(obj("health_bar2"), "health_bar2");
        bar(obj("health_bar3"));

        // char_manager: pictures, boards and skills, five slots a hero
        var manager = obj("char_manager").AddComponent<char_manager>();
        var pics = new List<GameObject>();
        // Each hero picture starts hidden, with a "face" child and a clickable "skill" child.
        foreach (var name in new[] { "mm_pic", "tank_pic", "mage_pic" })
        {
            var pic = prefab(name, false);
            pic.AddComponent<EventTrigger>();
            ui("face", pic);
            ui("skill", pic).AddComponent<EventTrigger>();
            pics.Add(pic);
        }
        manager.char_image = pics.ToArray();
        // The boards follow hero order: mm, tank, mage. Each gets twelve box names, four column
        // selectors and twelve effect texts indexed like the boxes. The tank's names don't fit one
        // pattern, so they are listed out instead of built by tiers().
        manager.char_item = new[]
        {
            board("mm_items", tiers("range_#_mm", "speed_#_mm", "armor_#_mm", "damage_#_mm"),
                new[] { "range_mm", "speed_mm", "armor_mm", "damage_mm" },
                new[] { "Range*+2", "Speed*+1", "Armor 5*Health +10", "Damage*+1.5", "Range*+2.5", "Speed*+1.5", "Armor 10*Health +25", "Damage*+3.5", "Range*+3.5", "Speed*+2", "Armor 15*Health +45", "Damage*+6" }),
            board("tank_items", new[] { "attack1_tank", "speed1_tank", "armor1_tank", "att_speed1_tank", "attack2_tank", "speed2_tank", "armor2_tank2", "att_speed2_tank", "attack3_tank", "speed3_tank", "armor3_tank", "att_speed3_tank" },
                new[] { "attack_tank", "speed_tank", "armor_tank", "attspeed_tank" },
                new[] { "Damage*+2", "Speed*+0.5", "Armor 5*Health +40", "Attack speed*+1.5", "Damage*+2.5", "Speed*+1", "Armor 10*Health +100", "Attack speed*+2", "Damage*+3.5", "Speed*+1.5", "Armor 20*Health +180", "Attack speed*+3" }),
            board("mage_items", tiers("attack#_mage", "speed#_mage", "CD#_mage", "armor#_mage"),
                new[] { "attack_mage", "speed_mage", "cdreduct_mage", "armor_mage" },
                new[] { "Damage*+2", "Speed*+1", "Cooldown*-1", "Armor 5*Health +10", "Damage*+2.5", "Speed*+1.5", "Cooldown*-2", "Armor 10*Health +25", "Damage*+3.5", "Speed*+2", "Cooldown*-2", "Armor 15*Health +45" }),
        };
        // Five skills per hero in hero order. char_manager.Awake reads index i * 5 + j as hero i,
        // slot j, so entries 0 to 4 are mm's.
        var skills = new[]
        {
            "sp_can", "range_can", "fireball_can", "heal_can", "knife_rain_can",
            "armor_can", "bigpunch_can", "laser_can", "shield_can", "teleport_can",
            "bomb_can", "magic_circle_can", "slowmo_effect_can", "powerup_can_", "crystal_can",
        };
        manager.skill_list = new GameObject[15];
        manager.skillc_list = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            manager.skill_list[i] = icon(skills[i], false);
            // Makes the unusable icon's name: "sp_can" becomes "sp_cant", and "powerup_can_" first
            // loses its trailing underscore, then becomes "powerup_cant".
            manager.skillc_list[i] = icon(skills[i].TrimEnd('_').Replace("_can", "_cant"), true);
        }
        // Costs and cooldowns use the same fifteen-slot layout as the skill names.
        manager.cost_list = new[] { 30, 10, 15, 35, 25, 30, 25, 30, 22, 10, 22, 8, 25, 25, 30 };
        manager.time_list = new[] { 15, 15, 10, 20, 15, 30, 10, 12, 25, 10, 12, 10, 40, 30, 15 };
        manager.enm_attack = new float[] { 8, 10, 12 };
        manager.enm_health = new float[] { 80, 100, 140 };

        // Move
        var move_obj = obj("move");
        move_obj.AddComponent<AudioSource>();
        obj("purchase_sound", move_obj).AddComponent<AudioSource>();
        obj("pick_sound", move_obj).AddComponent<AudioSource>();
        var move = move_obj.AddComponent<Move>();
        // Each point gets a flat 4 by 4 click box that calls point_clicked with the point's index.
        move.point = new Transform[hero_points.Length];
        for (int i = 0; i < hero_points.Length; i++)
        {
            var p = obj("point" + i, null, hero_points[i]);
            box(p, new Vector3(0, 0.1f, 0), new Vector3(4, 0.2f, 4));
            on_click(p, move, "point_clicked", i);
            move.point[i] = p.transform;
        }
        move.follow = follow.transform;
        move.energy_bar = (RectTransform)energy_bar.transform;
        move.enr = (RectTransform)energy_back.transform;
        // "blue" starts hidden. Program.screen finds the selected hero by its distance to a point.
        move.blue = obj("blue", null, false);
        move.area = obj("area", null, new Vector3(0, 0.2f, 0), false);
        box(move.area, Vector3.zero, new Vector3(14, 0.2f, 14));
        on_click(move.area, move, "area_clicked");
        move.kunai = kunai;
        move.tele_area = prefab("teleport_marker");
        move.teleport_ef = prefab("teleport_smoke", false);
        move.slowmo_area = slowmo_area;
        move.speedy_ef = obj("speedy_effect", null, false);
        move.armor_ef = obj("armor_effect", null, false);
        move.spike = spike;
        move.canva = canvas;
        move.tutor_box = tutor_box;
        move.tutor_text = tutor_text;
        move.over = over;
        move.paused = paused;
        move.transparant = transparant;
        move.coins_txt = coins;
        var regen = button("regen", hud, move, "regen");
        move.regen_pic = regen.AddComponent<RawImage>();
        move.regen_timer = text("regen_timer", regen);
        button("pause", hud, move, "pause");
        move.forward = button("fast_forward", hud, move, "fast_forward");
        // The normal-speed button starts hidden next to fast forward.
        move.stop = button("normal_speed", hud, move, "stop_forward", null, false);
        button("home", hud, move, "tohome");
        button("resume", paused, move, "pause");
        button("home", paused, move, "tohome");
        button("home", over, move, "tohome");
        button("home", finish, move, "tohome");
        // Move's two pools: one green object per hero point, and three kunai to start.
        move.green_pool = pool(obj("green_pool"), prefab("green"), hero_points.Length);
        move.kunai_pool = pool(obj("kunai_pool"), kunai, 3);
        // The hero list has the same order as the pictures, boards and skill rows.
        move.char_list = new[] { mm, tank, mage };

        // e_point
        var level = obj("level");
        // The potion pool sits on the same object as e_point, eight copies to start.
        pool(level, potion_prefab, 8);
        var e = level.AddComponent<e_point>();
        e.lvl = lvl;
        e.test = test;
        e.point = new Transform[spawn_points.Length];
        for (int i = 0; i < spawn_points.Length; i++)
        {
            e.point[i] = obj("spawn" + i, null, spawn_points[i]).transform;
        }
        e.tutor_box = tutor_box;
        e.tutor_text = tutor_text;
        e.finish = finish;
        e.energy = ui("energy_icon", hud);
        e.buy_items = buy_items;
        e.jumlah_enm = 250;
        // The enemy health bars come from a pool of fifteen copies of a bar-shaped template.
        e.health_pool = pool(obj("enemy_bars"), bar(prefab("enemy_bar")), 15);
        e.enemy_obj = enemies;
        e.canv_onplay = hud;
        e.canv_wave = wave;
        e.num_wave = num_wave;
        e.current = current;
        e.upgrade = upgrade;
        button("play", wave, e, "start_click");
        // The finish panel's next button passes lvl + 1 to next_lvl2.
        button("next", finish, e, "next_lvl2", lvl + 1);
    }
}
