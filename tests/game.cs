using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays a level of the example's scene as the host does: taps, presses and waits. The scripts'
/// statics outlive a scene load, so each start puts them back to their first values.
/// </summary>
public static class game
{
    static readonly List<(FieldInfo field, object value)> first_values = typeof(Move).Assembly.GetTypes()
        .Where(t => t.Namespace == null)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, copy(f.GetValue(null)))).ToList();

    static object copy(object value) =>
        value is Array a ? a.Clone() : value is IList list ? Activator.CreateInstance(value.GetType(), list) : value;

    public static void start(int lvl, bool test = false)
    {
        foreach (var (field, value) in first_values)
        {
            field.SetValue(null, copy(value));
        }
        Time.timeScale = 1f;
        PlayerPrefs.DeleteAll();
        level_scene.register(test);
        Engine.Load(lvl);
        Engine.Frame();
    }

    public static void run(float seconds) => Engine.Run(seconds);

    /// <summary>Level 2 playing, past the two seconds the heroes take to bind their skills, with energy to spend and hero i selected.</summary>
    public static void play_with(int i)
    {
        start(2);
        press("play");
        run(2.1f);
        Move.energy = 150;
        if (i > 0)
        {
            tap_point(i);
        }
        run(0.1f);
    }

    /// <summary>The heroes take no target, so the enemies walk up to them.</summary>
    public static void hold_fire() => Move.range_list = new float[3];

    /// <summary>Runs frames until done holds, for at most max_seconds; returns whether it held.</summary>
    public static bool run_until(Func<bool> done, float max_seconds)
    {
        for (int i = 0; i < max_seconds * 50 && !done(); i++)
        {
            Engine.Frame();
        }
        return done();
    }

    public static void tap(Vector3 p)
    {
        Engine.Tap(p.x, p.z);
        Engine.Frame();
    }

    public static void press(string name)
    {
        Assert.True(Engine.Press(name), "no active " + name);
        Engine.Frame();
    }

    /// <summary>Taps a point and lets click_delay run.</summary>
    public static void tap_point(int index)
    {
        tap(level_scene.hero_points[index]);
        run(0.1f);
    }

    public static Animator hero(int i) => Move.char_animators[i];
    public static Vector3 at(int i) => Move.created[i].transform.position;
    public static bool shown(string name) => GameObject.Find(name) != null;
    public static string text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    public static Animator anim(GameObject enemy) => enemy.GetComponent<Animator>();

    /// <summary>Runs until a live enemy is within distance of hero i, and returns it.</summary>
    public static GameObject enemy_near(int i, float distance, float max_seconds)
    {
        GameObject found = null;
        run_until(() => (found = e_point.enm.FirstOrDefault(e => Vector3.Distance(e.transform.position, at(i)) < distance)) != null, max_seconds);
        Assert.NotNull(found);
        return found;
    }

    /// <summary>Runs for seconds and gathers every drop of the enemies' health seen between frames.</summary>
    public static List<float> health_drops(float seconds)
    {
        var drops = new List<float>();
        var last = new Dictionary<GameObject, float>();
        for (int i = 0; i < seconds * 50; i++)
        {
            foreach (var e in e_point.enm.ToList())
            {
                float h = anim(e).GetFloat("health");
                if (last.TryGetValue(e, out float before) && h < before)
                {
                    drops.Add((float)Math.Round(before - h, 2));
                }
                last[e] = h;
            }
            Engine.Frame();
        }
        return drops;
    }
}
