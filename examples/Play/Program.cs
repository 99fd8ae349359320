// The host's part of the game: loads a scene built in code, reads one input line a step from stdin
// and runs frames through the engine stand-in, printing the log.
//   FRAMES [KEY ...] [Axis=value ...] [mouse=X,Y] [click] [scroll=N]   run FRAMES frames with that input
//   show [NAME]                                                         print active objects (or one)
//   send NAME METHOD [ARG ...]                                          call a method as an animation event would
//   # comment
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs the example from the command line: the scene named by the first argument is built, then
/// `Run` handles each line of standard input in turn.
/// </summary>
public static class Program
{
    /// <summary>
    /// Exit code 2 means the name is not in `Scenes.Names`. `Register` must run before `LoadScene`,
    /// which looks the builder up by name. The loop ends at end of input and returns 0.
    /// </summary>
    public static int Main(string[] args)
    {
        Scenes.Register();
        string scene = args.Length > 0 ? args[0] : "island";
        if (!Scenes.Names.Contains(scene))
        {
            Console.Error.WriteLine($"unknown scene '{scene}'; scenes: {string.Join(", ", Scenes.Names)}");
            return 2;
        }
        // `Reset` seeds `Random` with 0 and clears the frame count, log, input and physics, so the
        // same scene and the same input lines give the same run.
        Host.Reset();
        Host.LoadScene(scene);
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
        return 0;
    }

    /// <summary>Runs one input line.</summary>
    public static void Run(string line)
    {
        // Everything from the first '#' on is dropped, so a line that is only a comment ends up
        // with no words and returns below.
        int hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "show") { Show(words.Length > 1 ? string.Join(" ", words.Skip(1)) : null); return; }
        // For send, the second and third words are the object and method names, and every later
        // word is one argument.
        if (words[0] == "send") { Send(words[1], words[2], words.Skip(3).ToArray()); return; }
        int frames = int.Parse(words[0]);
        var keys = new System.Collections.Generic.List<KeyCode>();
        var axes = new System.Collections.Generic.List<string>();
        bool click = false;
        // Each word is tested in this order: the bare word click, mouse=X,Y, scroll=N, then any
        // other NAME=value as an axis with underscores read as spaces (Mouse_X=0.5 sets axis
        // "Mouse X" to 0.5), and otherwise a `KeyCode` name that is held.
        foreach (string w in words.Skip(1))
        {
            string[] kv = w.Split('=');
            if (w == "click") click = true;
            else if (kv[0] == "mouse") Input.SetMouse(Vector(kv[1]));
            else if (kv[0] == "scroll") Input.Scroll(Number(kv[1]));
            else if (kv.Length == 2) { string axis = kv[0].Replace('_', ' '); axes.Add(axis); Input.SetAxis(axis, Number(kv[1])); }
            else { KeyCode k = Enum.Parse<KeyCode>(w); keys.Add(k); Input.HoldKey(k); }
        }
        if (click) Input.SetButton(true);
        Host.Step(frames);
        // Held keys, the axes named on this line and the button are let go once the frames have
        // run, so they last only for this line; the mouse position stays where it was set.
        foreach (KeyCode k in keys) Input.ReleaseKey(k);
        foreach (string a in axes) Input.SetAxis(a, 0);
        if (click) Input.SetButton(false);
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static Vector2 Vector(string s)
    {
        string[] p = s.Split(',');
        return new Vector2(Number(p[0]), Number(p[1]));
    }

    /// <summary>
    /// The first `MonoBehaviour`, in component order, with a public method of that name taking as
    /// many parameters as there are arguments gets the call. `Vector2` parameters are read as X,Y
    /// and the rest go through `Convert.ChangeType`. If no component matches, nothing happens.
    /// </summary>
    static void Send(string name, string method, string[] args)
    {
        GameObject g = GameObject.Find(name);
        foreach (MonoBehaviour c in Host.Components(g).OfType<MonoBehaviour>())
        {
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            object[] values = m.GetParameters().Select((p, i) =>
                p.ParameterType == typeof(Vector2) ? Vector(args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            m.Invoke(c, values);
            return;
        }
    }

    static void Show(string name)
    {
        foreach (GameObject g in Host.Objects.Where(g => name == null || g.name == name))
        {
            Console.WriteLine($"{g.name} pos={g.transform.position} rot={g.transform.rotation}");
            foreach (Component c in Host.Components(g))
            {
                // Lists public instance fields, then public non-indexed properties except those
                // declared by `Component`, `Object` or `Behaviour` themselves.
                var values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => (f.Name, f.GetValue(c)))
                    .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.DeclaringType != typeof(Behaviour) && p.GetIndexParameters().Length == 0)
                        .Select(p => (p.Name, p.GetValue(c))));
                Console.WriteLine($"  {c.GetType().Name}: " + string.Join(" ", values.Select(v => $"{v.Item1}={Format(v.Item2)}")));
            }
        }
    }

    /// <summary>
    /// The string case must come before `IEnumerable`, since a string would otherwise print as a
    /// list of its characters. Dictionaries show only their keys; other collections format each
    /// element in turn.
    /// </summary>
    static string Format(object v) => v switch
    {
        null => "null",
        string s => s,
        IDictionary d => "{" + string.Join(",", d.Keys.Cast<object>()) + "}",
        IEnumerable e => "[" + string.Join(",", e.Cast<object>().Select(Format)) + "]",
        _ => v.ToString(),
    };
}
