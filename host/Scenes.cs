// The scenes that the code loads, built in code as the editor would have saved them: objects,
// components and the inspector values and references that the scripts read.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The names that Known accepts and that error messages list. Each one has a builder in
    /// Register.
    /// </summary>
    static readonly string[] order = { "MainMenu", "ModeSelection", "LevelSelection", "GamePlay", "Starting", "MainMenuPolice", "Gameplay" };

    public static void Register()
    {
        // "GamePlay" and "Starting" both build the template gameplay scene. "Gameplay" builds the
        // police one.
        Engine.AddScene("MainMenu", () => TemplateMenu(false));
        Engine.AddScene("ModeSelection", () => TemplateMenu(true));
        Engine.AddScene("LevelSelection", TemplateLevels);
        Engine.AddScene("GamePlay", () => Play(false));
        Engine.AddScene("Starting", () => Play(false));
        Engine.AddScene("MainMenuPolice", PoliceMenu);
        Engine.AddScene("Gameplay", () => Play(true));
    }
    public static bool Known(string name) { return order.Contains(name); }
    public static string Names { get { return string.Join(", ", order); } }

    // ---- building blocks -------------------------------------------------------------------

    static GameObject Obj(string name, GameObject parent = null, bool active = true, Vector3? at = null, string tag = null)
    {
        var g = new GameObject(name);
        // The parent is set before the local position, so the position is relative to the parent.
        // Activation comes last.
        if (parent != null) g.transform.SetParent(parent.transform);
        if (at.HasValue) g.transform.localPosition = at.Value;
        if (tag != null) g.tag = tag;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(GameObject g, params object[] inspector) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        // The empty defaults are filled in first, so any inspector value given afterwards
        // overwrites them.
        Serialized(c);
        Inspect(c, inspector);
        return c;
    }

    /// <summary>As the editor saves them, public arrays and strings are empty, not null.</summary>
    static void Serialized(object c)
    {
        // Only public instance fields are filled. Private serialized fields are left as they are.
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType == typeof(string)))
                f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : (object)"");
    }

    /// <summary>Sets inspector values by name, private serialized fields included: name, value, name, value...</summary>
    static void Inspect(object target, params object[] pairs)
    {
        // Takes the pairs two at a time, so the list must alternate name and value. Names are
        // resolved through Program.Lookup, bases and private members included. A name that no
        // field or property carries yields a null slot, and setting it throws.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            var slot = Program.Lookup(target.GetType(), (string)pairs[i]);
            slot.SetValue(target, Fit(pairs[i + 1], slot.Type));
        }
    }

    /// <summary>Turns GameObject lists into the array type that the field holds (GameObject[], Transform[], Button[]...).</summary>
    static object Fit(object v, Type type)
    {
        // An element type of Transform takes each object's transform. Any other element type uses
        // GetComponent, which yields null for an object lacking that component.
        if (v is GameObject[] gs && type.IsArray && type != typeof(GameObject[]))
        {
            var a = Array.CreateInstance(type.GetElementType(), gs.Length);
            for (int i = 0; i < gs.Length; i++) a.SetValue(type.GetElementType() == typeof(Transform) ? gs[i].transform : (object)gs[i].GetComponent(type.GetElementType()), i);
            return a;
        }
        // A single object is converted the same way. Values that are not GameObjects, such as a
        // Slider or a float[], pass through unchanged.
        if (v is GameObject g && type != typeof(GameObject)) return type == typeof(Transform) ? g.transform : (object)g.GetComponent(type);
        return v;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        return Add<Text>(Obj(name, parent, active), "text", text);
    }

    /// <summary>
    /// Calls make with 0 through n-1, in order.
    /// </summary>
    static GameObject[] Many(int n, Func<int, GameObject> make) { return Enumerable.Range(0, n).Select(make).ToArray(); }

    /// <summary>A grid's buttons, in a container of their own so that their sibling index is their number: GridNAMEn, each with its lock GridNAMELockn.</summary>
    static GameObject[] GridButtons(GameObject grid, string name, string sprite, int n)
    {
        // For example, GridLevel3 has sibling index 2 in its container, and its only child is
        // GridLevelLock3.
        var container = Obj("Grid" + name + "Buttons", grid);
        return Many(n, i =>
        {
            var b = Obj("Grid" + name + (i + 1), container);
            Add<Image>(b, "sprite", new Sprite(sprite + (i + 1)));
            Obj("Grid" + name + "Lock" + (i + 1), b);
            return b;
        });
    }

    /// <summary>
    /// Numbering starts at 1: Sprites("level", 3) gives level1, level2 and level3. The "level
    /// pressed " prefix carries a trailing space, so its sprites are named "level pressed 1" and so
    /// on.
    /// </summary>
    static Sprite[] Sprites(string prefix, int n) { return Enumerable.Range(1, n).Select(i => new Sprite(prefix + i)).ToArray(); }

    // ---- police menu -----------------------------------------------------------------------

    static void PoliceMenu()
    {
        var canvas = Obj("Canvas");
        var main = Obj("MainMenu", canvas);
        var levels = Obj("LevelSelection", canvas, false);
        Obj("LevelsTitle", levels);
        Obj("LevelsBack", levels);
        var buttons = Obj("LevelButtons", levels);
        var levelButtons = Many(10, i =>
        {
            // Each level button has Highlight as child 0 and its lock as child 1. The Locks list
            // built for LockHandler takes child 1.
            var b = Obj("Level" + (i + 1), buttons);
            Add<Button>(b);
            Obj("Highlight" + (i + 1), b, false);
            Obj("LevelLock" + (i + 1), b);
            return b;
        });
        var grid = Obj("LevelGrid", levels);
        var gridLocked = Obj("GridLocked", grid, false);
        var gridLevels = GridButtons(grid, "Level", "level", 10);

        var weapons = Obj("WeaponSelection", canvas, false);
        // Only the first weapon image starts active, and each image holds its own two lock
        // children.
        var images = Many(4, i => Obj("Weapon" + (i + 1), weapons, i == 0));
        var weaponLocks = Many(4, i => Obj("WeaponLock" + (i + 1), images[i], false));
        var weaponGates = Many(4, i => Obj("WeaponLevelLock" + (i + 1), images[i]));
        // Three sliders with a maximum of 10. specs_value holds twelve numbers, as many as four
        // weapons times three sliders.
        var specs = Many(3, i => Add<Slider>(Obj(new[] { "Damage", "Range", "FireRate" }[i], weapons), "maxValue", 10f).gameObject);
        var outOfCash = Obj("OutOfCash", weapons, false);
        var weaponGrid = Obj("WeaponGrid", weapons);
        var gridWeaponLocked = Obj("GridWeaponLocked", weaponGrid, false);
        var gridWeapons = GridButtons(weaponGrid, "Weapon", "weapon", 4);
        var store = Obj("Store", canvas, false);
        var exit = Obj("ExitDialog", canvas, false);
        var mask = Obj("Mask", canvas, false);
        // The UI array's order is main menu, levels, weapons, store. Level buttons and locked
        // panels are passed as GameObjects and fitted to the declared field types.
        var handler = Add<UI_Handler>(canvas, "UI", new[] { main, levels, weapons, store }, "LevelDefault", levelButtons,
            "exitDialog", exit, "mask", mask, "loadingImage", Obj("Loading", canvas, false),
            "lockPanel", Obj("LevelLocked", canvas, false), "weaponlockPanel", Obj("WeaponLocked", canvas, false),
            "outOfCash", outOfCash, "Removeaddbutton", Obj("RemoveAds", canvas));
        Add<LockHandler>(canvas, "Locks", levelButtons.Select(b => b.transform.GetChild(1).gameObject).ToArray(), "Weapons", weaponGates);
        Add<WeaponSelection>(weapons, "images", images, "locks", weaponLocks, "specs", specs,
            "specs_value", new float[] { 3, 4, 6, 6, 3, 3, 7, 6, 8, 9, 10, 2 }, "dollar", new[] { 0, 1000, 2500, 4000 },
            "hint", Label("Hint", weapons).gameObject, "price", Label("Price", weapons).gameObject,
            "money", Label("Money", weapons).gameObject, "buy", Obj("Buy", weapons, false), "OutofCash", outOfCash);
        Add<UI_LevelManager_Templete1>(grid, "handler", handler, "lockedPanel", gridLocked,
            "NormalImages", Sprites("level", 10), "PressedImages", Sprites("level pressed ", 10), "levelNumbers", gridLevels);
        Add<UI_WeaponManager_Templete1>(weaponGrid, "handler", handler, "lockedPanel", gridWeaponLocked,
            "NormalImages", Sprites("weapon", 4), "PressedImages", Sprites("weapon pressed ", 4), "WeaponsNumbers", gridWeapons);
    }
}
