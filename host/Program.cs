// The host: plays the engine's part. It registers the scenes, loads the first one (the argument, or
// MainMenuPolice), then reads one command a line from standard input and runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The file name passed to PlayerPrefs.UseFile.
    /// </summary>
    public const string PrefsFile = "PlayerPrefs.txt";
    /// <summary>
    /// Non-public members are included, so call, get and set can reach private methods, fields and
    /// properties.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Returns 2 for an unknown first scene, and 0 once input ends or a quit is requested. One
    /// frame runs right after loading, before any command is read.
    /// </summary>
    public static int Main(string[] args)
    {
        Scenes.Register();
        PlayerPrefs.UseFile(PrefsFile);
        string first = args.Length > 0 ? args[0] : "MainMenuPolice";
        if (!Scenes.Known(first)) { Console.WriteLine("Unknown scene " + first + "; scenes: " + Scenes.Names); return 2; }
        Engine.LoadScene(first);
        Engine.Frame();
        Engine.FlushLog();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Only " #" starts a trailing comment. A '#' with no space before it stays in the
            // word, which lets NAME#2 through.
            int comment = line.IndexOf(" #");
            if (comment >= 0) line = line.Substring(0, comment);
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            // Echoes each command when input comes from a file, so the output reads as a
            // transcript.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line.Trim());
            // Only these exception types become "error:" lines and keep the loop going. Any other
            // exception ends the program.
            try { Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) when (e is HostError || e is FormatException || e is ArgumentException || e is InvalidCastException)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Engine.FlushLog();
        }
        return 0;
    }

    class HostError : Exception { public HostError(string m) : base(m) { } }

    static void Run(string[] w)
    {
        // Each case matches the word count exactly or as a minimum. Commands that change something
        // run a frame afterwards, while get and prefs only print. A call looks only among active
        // objects.
        switch (w[0])
        {
            case "call" when w.Length >= 3: Call(Find(w[1], true), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); Engine.Frame(); break;
            case "key" when w.Length == 2:
                // Key names are matched against KeyCode ignoring case, so "escape" finds Escape.
                if (!Enum.TryParse(w[1], true, out KeyCode k)) throw new HostError("no key " + w[1]);
                Input.Press(k); Engine.Frame(); break;
            case "wait" when w.Length == 2: Engine.Run(Number(w[1])); break;
            case "move" when w.Length == 5:
                Find(w[1], false).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); Engine.Frame(); break;
            case "set" when w.Length >= 4: Set(Find(w[1], false), w[2], string.Join(" ", w.Skip(3))); Engine.Frame(); break;
            case "get" when w.Length == 2: Console.WriteLine(Describe(Find(w[1], false))); break;
            case "get" when w.Length == 3: Console.WriteLine(w[1] + " " + w[2] + " = " + Show(Member(Find(w[1], false), w[2], out var c).GetValue(c))); break;
            // The string value comes first. Only when GetString yields null is the int read, with
            // int.MinValue as its default.
            case "prefs" when w.Length == 2: Console.WriteLine(w[1] + " = " + (PlayerPrefs.HasKey(w[1]) ? Show(PlayerPrefs.GetString(w[1], null) ?? (object)PlayerPrefs.GetInt(w[1], int.MinValue)) : "(not set)")); break;
            default: throw new HostError("unknown command: " + string.Join(" ", w) + " (call, key, wait, move, set, get, prefs)");
        }
    }

    static float Number(string s)
    {
        // Parsing uses the invariant culture, so "1.5" always reads with a dot.
        if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) throw new HostError("not a number: " + s);
        return f;
    }

    /// <summary>An object by name or by the end of its path (A/B), NAME#2 for the second of that name; active ones first, then those under an active parent.</summary>
    static GameObject Find(string spec, bool activeOnly)
    {
        // "Enemy#2" gives nth=2 and spec "Enemy". A '#' at position 0, or a suffix that is not a
        // number, leaves the spec whole with nth=1. The else resets nth because a failed TryParse
        // sets it to 0.
        int nth = 1, hash = spec.LastIndexOf('#');
        if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out nth)) spec = spec.Substring(0, hash); else nth = 1;
        // A match is either the full path or a trailing segment path, so "Target1" finds
        // Gameplay/Mission3/Target1. Ranking puts active objects at 0, objects whose parent is
        // active or absent at 1, and the rest at 2. OrderBy is stable, so ties keep scene order.
        var found = Engine.SceneObjects.Where(g => Path(g) == spec || Path(g).EndsWith("/" + spec))
            .OrderBy(g => g.activeInHierarchy ? 0 : g.transform.parent == null || g.transform.parent.gameObject.activeInHierarchy ? 1 : 2).Where(g => !activeOnly || g.activeInHierarchy).ToList();
        if (found.Count < nth) throw new HostError("no " + (activeOnly ? "active " : "") + "object " + spec + (nth > 1 ? "#" + nth : ""));
        return found[nth - 1];
    }

    static string Path(GameObject g) { return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name; }

    static object Convert(string s, Type t)
    {
        if (t == typeof(string)) return s;
        // Ints go through float and are then truncated, so "2.9" becomes 2.
        if (t == typeof(int)) return (int)Number(s);
        if (t == typeof(float)) return Number(s);
        // Only "true", "1" and "True" give true; any other text gives false.
        if (t == typeof(bool)) return s == "true" || s == "1" || s == "True";
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(GameObject)) return Find(s, false);
        if (typeof(Component).IsAssignableFrom(t))
            return Find(s, false).GetComponent(t) ?? throw new HostError(s + " has no " + t.Name);
        throw new HostError("cannot pass " + t.Name);
    }

    static void Call(GameObject g, string method, string arg)
    {
        // The GameObject itself is searched first, then its components in order. The first method
        // with the right name and parameter count (none without an argument, one with) is the one
        // invoked.
        foreach (var c in g.GetComponents(typeof(Component)).Prepend<object>(g))
        {
            var m = c.GetType().GetMethods(Members).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            try { m.Invoke(c, arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) }); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (in " + c.GetType().Name + "." + method + ")"); }
            return;
        }
        throw new HostError(g.name + " has no method " + method + (arg == null ? "()" : "(arg)"));
    }

    public class Slot
    {
        public FieldInfo Field; public PropertyInfo Property;
        public object GetValue(object o) { return Field != null ? Field.GetValue(o) : Property.GetValue(o); }
        public void SetValue(object o, object v) { if (Field != null) Field.SetValue(o, v); else Property.SetValue(o, v); }
        public Type Type { get { return Field != null ? Field.FieldType : Property.PropertyType; } }
    }

    /// <summary>A field or property of the type or its bases, private ones included; null if there is none.</summary>
    public static Slot Lookup(Type type, string name)
    {
        // Walks from the type up through its bases, checking fields before properties at each
        // level, so the most derived declaration wins.
        for (var t = type; t != null; t = t.BaseType)
        {
            var f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
            if (f != null) return new Slot { Field = f };
            var pr = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
            if (pr != null) return new Slot { Property = pr };
        }
        return null;
    }

    static Slot Member(GameObject g, string spec, out Component component)
    {
        var p = spec.Split('.');
        if (p.Length != 2) throw new HostError("write COMPONENT.MEMBER, not " + spec);
        // Matches the component by its exact type name and takes the first component of that type.
        component = g.GetComponents(typeof(Component)).FirstOrDefault(x => x.GetType().Name == p[0]) ?? throw new HostError(g.name + " has no " + p[0]);
        return Lookup(component.GetType(), p[1]) ?? throw new HostError(p[0] + " has no member " + p[1]);
    }

    static void Set(GameObject g, string spec, string value)
    {
        var anim = g.GetComponent<Animator>();
        // "Animator.Speed" sets the float parameter "Speed", because 9 is the length of
        // "Animator.". This only happens when the object has an Animator.
        if (anim != null && spec.StartsWith("Animator.")) { anim.SetFloat(spec.Substring(9), Number(value)); return; }
        var slot = Member(g, spec, out var c);
        slot.SetValue(c, Convert(value, slot.Type));
    }

    static string Show(object v)
    {
        // A destroyed Unity object tests false and prints as "null". Floats keep at most two
        // decimals, so 2.5 prints as "2.5" and 3 as "3".
        if (v is UnityEngine.Object o) return o ? o.name : "null";
        if (v is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(Show)) + "]";
        if (v is float f) return f.ToString("0.##", CultureInfo.InvariantCulture);
        return v == null ? "null" : v.ToString();
    }

    static string Describe(GameObject g)
    {
        var text = g.GetComponent<UnityEngine.UI.Text>();
        // Three states are told apart: active, switched on under an inactive parent, and switched
        // off. Newlines in a text are shown as \n.
        return Path(g) + ": " + (g.activeInHierarchy ? "active" : g.activeSelf ? "active, under an inactive parent," : "inactive") + " at " + g.transform.position
            + (text != null ? ", text \"" + text.text.Replace("\n", "\\n") + "\"" : "");
    }
}
