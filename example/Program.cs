/*
 * Runs a text-driven session of one level. It reads the level number or "test" from the command
 * line, registers the scene builders, loads the level and runs one frame. It then reads commands
 * from standard input until end of input, feeds each to the engine, and prints the screen again
 * after every command that was understood. screen() walks the canvas and the game's static state
 * to print what a player would see.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds level N's scene and passes the player's typed taps and presses to it,
/// printing the screen after each command.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Both the default and the current culture are set to invariant, so "1.5" parses the same
        // on every machine and the "0.0" formats print a dot.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string arg = args.Length > 0 ? args[0] : "1";
        bool test = arg == "test";
        // With "test", the && stops before TryParse runs, so lvl keeps this 3 and the test run
        // plays level 3. With no argument, arg is "1" and TryParse sets lvl to 1.
        int lvl = 3;
        if (!test && (!int.TryParse(arg, out lvl) || lvl < 1 || lvl > 7))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- N   (N: 1-7 or test)");
            return 2;
        }
        level_scene.register(test);
        Engine.Load(lvl);
        Engine.Frame();
        Console.Write(screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries makes runs of spaces count as one, and a blank line gives no
            // words and is skipped without echo.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            // A tap needs exactly two numbers after it. "tap 1 2 3" matches no branch and gets the
            // usage line, with no frame and no screen.
            if (words[0] == "tap" && words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float z))
            {
                Engine.Tap(x, z);
                Engine.Frame();
            }
            else if (words[0] == "press" && words.Length == 2)
            {
                // When Press returns false, no frame runs and the screen is not reprinted.
                if (!Engine.Press(words[1]))
                {
                    Console.WriteLine("no active UI element " + words[1]);
                    continue;
                }
                Engine.Frame();
            }
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds))
            {
                Engine.Run(seconds);
            }
            else if (words[0] != "show")
            {
                Console.WriteLine("commands: tap X Z | press NAME | wait SECONDS | show");
                continue;
            }
            Console.Write(screen());
        }
        return 0;
    }

    /// <summary>
    /// Prints only x and z, the ground plane; y is left out.
    /// </summary>
    static string at(Vector3 p) => $"({p.x:0.0}, {p.z:0.0})";

    /// <summary>The panels that are up and their texts, coins, energy, heroes, live enemies, and the skill icons shown.</summary>
    public static string screen()
    {
        var s = new StringBuilder();
        s.AppendLine($"scene {Engine.Scene}  time {Time.time:0.0}  speed {Time.timeScale}");
        // Before char_manager.Awake has run, skill is null and no panel counts as an icon.
        // "(Clone)" is added because the canvas children are copies made from these icon objects,
        // and Unity gives copies that suffix.
        var icons = char_manager.skill == null ? new string[0] :
            char_manager.skill.Cast<GameObject>().Concat(char_manager.skillc.Cast<GameObject>()).Where(g => g != null).Select(g => g.name + "(Clone)").ToArray();
        var canvas = GameObject.Find("canvas");
        for (int i = 0; canvas != null && i < canvas.transform.childCount; i++)
        {
            var panel = canvas.transform.GetChild(i);
            if (!panel.gameObject.activeSelf)
            {
                continue;
            }
            if (icons.Contains(panel.name))
            {
                // icon() gives "cant" icons a Text child named "time" and "can" icons a plain
                // "progress" child. A Text on the first child therefore marks the icon as
                // unusable, and its text is shown only while enabled.
                var time = panel.GetChild(0).GetComponent<Text>();
                bool cant = time != null;
                s.AppendLine($"  icon {panel.name.Replace("(Clone)", "")} {(cant ? "cant" : "can")}{(cant && time.enabled ? " " + time.text : "")}");
                continue;
            }
            s.Append("  panel " + panel.name);
            foreach (var t in texts(panel))
            {
                s.Append($"  {t.name}: \"{t.text.Replace(Environment.NewLine, " ")}\"");
            }
            s.AppendLine();
        }
        if (Move.created != null && Move.char_animators != null)
        {
            s.AppendLine($"coins {Move.coins}  energy {Move.energy}");
            int selected = -1;
            // The selected hero is the one whose point has the "blue" marker within 0.1 of it.
            // Move.char_dex turns that point index into a hero slot. If several points match, the
            // last one wins.
            var move = Engine.Roots.Select(r => r.GetComponent<Move>()).FirstOrDefault(m => m != null);
            for (int i = 0; move != null && i < move.point.Length; i++)
            {
                if (Vector3.Distance(move.point[i].position, move.blue.transform.position) < 0.1f)
                {
                    selected = Move.char_dex[i];
                }
            }
            for (int i = 0; i < 3; i++)
            {
                var anim = Move.char_animators[i];
                // Max health is the base health_num plus the bonus in Move.health_plus. For
                // example, 300 base plus 25 bonus prints "/325".
                s.AppendLine(Move.created[i] == null || anim == null ? $"hero {i + 1}: dead" :
                    $"hero {i + 1}: darah {anim.GetFloat("darah"):0.#}/{Move.created[i].GetComponent<character>().health_num + Move.health_plus[i]:0.#} at {at(Move.created[i].transform.position)}{(selected == i ? " selected" : "")}");
            }
        }
        foreach (var e in e_point.enm ?? new System.Collections.Generic.List<GameObject>())
        {
            s.AppendLine($"enemy {e.name}: health {e.GetComponent<Animator>().GetFloat("health"):0.#} at {at(e.transform.position)}");
        }
        return s.ToString();
    }

    /// <summary>
    /// Depth first, a node's own Text comes before its children's. Disabled or empty Texts are
    /// skipped, and so are inactive children along with everything under them.
    /// </summary>
    static System.Collections.Generic.IEnumerable<Text> texts(Transform t)
    {
        var text = t.GetComponent<Text>();
        if (text != null && text.enabled && text.text != "")
        {
            yield return text;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                foreach (var child in texts(t.GetChild(i)))
                {
                    yield return child;
                }
            }
        }
    }
}
