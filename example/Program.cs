/*
 * Runs the game from a script. Main loads the scene through Host.Load(GameScene.Build), then reads
 * one command per line and hands its words to Run. Run advances frames, presses keys, calls
 * methods, sets fields, fires triggers or prints objects. Objects are found by name among
 * Host.Objects, and Convert turns text into parameter and field types. A failing command prints a
 * line starting with "?" and the loop moves on to the next line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the game's scene and runs it from commands, one a line, from a file or standard
/// input, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        // Commands are echoed whenever input does not come from a terminal, so the output reads as
        // a transcript.
        bool echo = args.Length > 0 || Console.IsInputRedirected;
        Host.Load(GameScene.Build);
        string line;
        // Reading stops at end of input or as soon as a frame has set HasQuit.
        while (!Host.HasQuit && (line = input.ReadLine()) != null)
        {
            // A null separator splits on any whitespace, so "  hold Space 0.5 " gives hold, Space
            // and 0.5.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with # are skipped without being
            // echoed.
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            if (echo)
                Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown by an invoked method, so the inner message
                // is printed when there is one. A missing word shows up here as an index error.
                Console.WriteLine("? " + (e.InnerException ?? e).Message);
            }
        }
    }

    private static void Run(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                // Host.Run rounds seconds times 60 to whole frames, so "wait 0.5" runs 30 frames.
                Host.Run(Number(w[1]));
                break;
            case "press":
                // A press lasts one frame: 1/60 of a second rounds to exactly one frame.
                Hold(w[1], 1f / 60f);
                break;
            case "hold":
                Hold(w[1], Number(w[2]));
                break;
            case "call":
                Call(Find(w[1]), w[2], w.Skip(3).ToArray());
                break;
            case "set":
                // The first component on the object with a public field of that name wins.
                Component target = Find(w[1]).GetComponents<Component>().FirstOrDefault(c => c.GetType().GetField(w[2]) != null)
                    ?? throw new ArgumentException("no field " + w[2] + " on " + w[1]);
                FieldInfo field = target.GetType().GetField(w[2]);
                field.SetValue(target, Convert(w[3], field.FieldType));
                break;
            case "touch":
                Host.Touch(Find(w[1]), Find(w[2]).GetComponent<Collider2D>());
                break;
            case "show":
                foreach (GameObject go in w.Length > 1 ? new[] { Find(w[1]) } : Host.Objects)
                    Show(go);
                break;
            default:
                throw new ArgumentException("commands: wait S, press KEY, hold KEY S, call OBJECT METHOD [ARGS], set OBJECT FIELD VALUE, touch OBJECT OTHER, show [OBJECT]");
        }
    }

    /// <summary>
    /// Key names are matched ignoring case, so "space" works. Host.Press only registers a new press
    /// when the key is not already held.
    /// </summary>
    private static void Hold(string key, float seconds)
    {
        KeyCode code = (KeyCode)Enum.Parse(typeof(KeyCode), key, true);
        Host.Press(code);
        Host.Run(seconds);
        Host.Release(code);
    }

    /// <summary>The first public method of that name on the object's components that takes the arguments.</summary>
    private static void Call(GameObject go, string name, string[] args)
    {
        // Components are tried in order, and each one's public methods of that name with the same
        // argument count. A FormatException while converting moves on to the next candidate; any
        // other conversion error ends the command.
        foreach (Component c in go.GetComponents<Component>())
            foreach (MethodInfo m in c.GetType().GetMethods().Where(m => m.Name == name && m.GetParameters().Length == args.Length))
            {
                object[] values;
                try
                {
                    values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
                }
                catch (FormatException)
                {
                    continue;
                }
                object result = m.Invoke(c, values);
                if (m.ReturnType != typeof(void))
                    Console.WriteLine("= " + result);
                return;
            }
        throw new ArgumentException("no method " + name + " with " + args.Length + " arguments on " + go.name);
    }

    /// <summary>
    /// Enum.IsDefined matches exact names only, so "1" or a wrongly cased name throws
    /// FormatException, which lets Call try another overload. A Component type takes the first
    /// component of that type on the named object. Any type not listed receives the raw word.
    /// </summary>
    private static object Convert(string s, Type type)
    {
        if (type == typeof(float))
            return Number(s);
        if (type == typeof(int))
            return int.Parse(s, CultureInfo.InvariantCulture);
        if (type == typeof(bool))
            return bool.Parse(s);
        if (type.IsEnum)
            return Enum.IsDefined(type, s) ? Enum.Parse(type, s) : throw new FormatException(s);
        if (type == typeof(GameObject))
            return Find(s);
        if (typeof(Component).IsAssignableFrom(type))
            return Find(s).GetComponents<Component>().First(type.IsInstanceOfType);
        return s;
    }

    private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// With duplicate names, the object created first wins.
    /// </summary>
    private static GameObject Find(string name) =>
        Host.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    private static void Show(GameObject go)
    {
        Transform t = go.transform;
        var line = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "{0} active={1} pos={2} z={3:F1} scale={4}",
            go.name, go.activeSelf, t.position, t.localRotation.eulerAngles.z, t.localScale));
        SpriteRenderer spr = go.GetComponent<SpriteRenderer>();
        // Reading the material creates the renderer's default material on first use, so show can
        // create it as it prints.
        if (spr)
            line.AppendFormat(CultureInfo.InvariantCulture, " alpha={0:F2} order={1} layer={2} shader={3}", spr.color.a, spr.sortingOrder, spr.sortingLayerID, spr.material.shader.name);
        Graphic img = go.GetComponent<Graphic>();
        if (img)
            line.AppendFormat(CultureInfo.InvariantCulture, " alpha={0:F2}", img.color.a);
        // Behaviours whose enabled flag is off are listed by type name.
        string[] off = go.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name).ToArray();
        if (off.Length > 0)
            line.Append(" disabled=" + string.Join(",", off));
        Console.WriteLine(line);
    }
}
