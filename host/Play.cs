// The gameplay scenes: one root with Level_manager and the scene controller (Level_Changer for the
// police game, Level_Change for the template), its ten missions as children 0..9, the player rigs,
// the UI panels and the prefabs that the missions instantiate.
using System;
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds a Vector3 from three floats, which keeps each placement call below on a single line.
    /// </summary>
    static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

    /// <summary>
    /// Builds a whole gameplay scene from code. The police flag picks the root name, the controller
    /// type and the mission builder; everything else is shared. The ten missions are created first,
    /// so they are the root's children 0..9 ahead of anything else parented to the root. The
    /// controller later picks a mission with transform.GetChild(index), and it relies on that
    /// order.
    /// </summary>
    static void Play(bool police)
    {
        // The root is also kept in a static so that Target can hand it to the checkpoint
        // components as their parent. The two names differ only in case: "Gameplay" for police,
        // "GamePlay" for the template.
        var root = sceneRoot = Obj(police ? "Gameplay" : "GamePlay");
        // Every mission starts inactive. The controller's Start activates only the chosen one.
        var missions = Many(10, i => Obj("Mission" + (i + 1), root, false));
        // Level_manager sits on the root because the controller reads its player, player_UI,
        // player_Camera and panels arrays through GetComponent. Those arrays are filled by the
        // Inspect call near the end, before the controller is added.
        var manager = Add<Level_manager>(root);

        // Player rigs: 0 the third-person Real_Man with its first-person swap, 1 the bike.
        var man = Obj("Real_Man", tag: "Player");
        Add<ThirdPersonController>(man);
        Add<SphereCollider>(man, "center", V(0, 1, 0), "radius", 1f);
        // Eight bone children are stacked 0.2 apart along y. Hips (index 0) sits at 0.2 and Head
        // (index 7) at 1.6. Select pairs each name with its index.
        foreach (var (bone, i) in new[] { "Hips", "Spine", "Chest", "Neck", "LeftHand", "RightHand", "LeftFoot", "Head" }.Select((b, i) => (b, i)))
            Obj(bone, man, at: V(0, 0.2f * i + 0.2f, 0));
        // The first-person rig starts inactive. It is handed to SwapCharacter and
        // FPS_Player_Position as a reference, together with its player object.
        var fps = Obj("FPS", active: false);
        Obj("FPS_Camera", fps);
        var fpsPlayer = Obj("FPS_Player", fps, tag: "Player");
        Add<FPSPlayer>(fpsPlayer);
        Add<InputControl>(fpsPlayer);
        Add<SphereCollider>(fpsPlayer, "radius", 1f);
        var weapon = Obj("Weapons", fpsPlayer);
        Add<PlayerWeapons>(weapon);
        // The bike is tagged "Car", not "Player", and its Rigidbody has gravity switched off.
        var bike = Obj("Bike", tag: "Car");
        Add<BikeControl>(bike, "activeControl", true);
        Add<Rigidbody>(bike, "useGravity", false);
        Add<AudioSource>(bike, "clip", new AudioClip("bike engine"));
        Add<SphereCollider>(bike, "center", V(0, 0.5f, 0), "radius", 1.5f);
        var tpsCamera = Obj("TPS_Camera");
        // The cameras and playerUI arrays are indexed like Level_manager's player array: 0 is the
        // man and 1 is the bike. The controller switches off entries 0 and 1 of all three arrays
        // together.
        var cameras = new[] { tpsCamera, Obj("Bike_Camera") };
        var canvas = Obj("Canvas");
        var playerUI = new[] { Obj("UI_TPS", canvas), Obj("UI_Bike", canvas) };
        var uiFps = Obj("UI_FPS", canvas, false);
        var mask = Obj("Mask", canvas, false);
        Add<SwapCharacter>(root, "TPS", man, "FPS", fps, "FPS_Player", fpsPlayer, "tpsCamera", tpsCamera,
            "UI_TPS", playerUI[0], "UI_FPS", uiFps, "UI_mask", mask);
        Add<FPS_Player_Position>(Obj("FPS_Player_Position"), "FPS", fps, "FPS_Player", fpsPlayer, "enabled", false);

        // UI panels 0..6 and the texts that the controller and the missions write.
        var objectives = Obj("Objectives", canvas, false);
        // The controller writes the objectives into child 0 of the Objectives panel, and that
        // child is this label.
        Label("ObjectivesText", objectives);
        var popup = Obj("ObjectivePopup", canvas, false);
        Label("ObjectivePopupText", popup);
        var audio = Obj("AudioManager", canvas);
        Add<AudioSource>(audio, "clip", new AudioClip("button"));
        Add<AudioManager>(audio);
        Add<ObjectiveBanner>(popup, "mask", mask, "audio", audio);
        var failed = Obj("Failed", canvas, false);
        Obj("FailedTitle", failed);
        // The Failed panel's children are FailedTitle, then (police only) FailedButtons, then
        // FailedReason. In the police scene FailedReason is child 2, which Level_Changer writes
        // the failure reason into. In the template scene it is child 1.
        if (police) Obj("FailedButtons", failed);
        Label("FailedReason", failed);
        var complete = Obj("Complete", canvas, false);
        Add<LevelCompleteAdd>(complete);
        // The panel order is fixed by the controller's indices: 0 objectives, 1 popup, 2 pause, 3
        // failed, 4 complete, 5 help, 6 rate us.
        var panels = new[] { objectives, popup, Obj("Pause", canvas, false), failed, complete, Obj("Help", canvas, false), Obj("RateUs", canvas, false) };
        var score = Label("Score", canvas);
        // The cooldown slider runs from 0 to 100 and starts hidden. Level_manager receives the
        // Slider component itself.
        var coolDown = Add<Slider>(Obj("CoolDown", canvas, false), "maxValue", 100f);
        // Level_Changer looks this object up by name with GameObject.Find to stop and restart the
        // music, so the name must stay as it is.
        var music = Obj("Background Music");
        Add<AudioSource>(music, "clip", new AudioClip("music"), "loop", true).Play();
        // Element is kept in a static so that every checkpoint made by Target gets the same
        // reference.
        var element = sceneElement = Obj("Element");

        // Prefabs, out of the scene, for Instantiate.
        var bullet = Obj("Bullet");
        // The bullet is a light body (mass 0.04) with no gravity. The enemy shooters receive it as
        // Bulleteprefab.
        Add<Rigidbody>(bullet, "mass", 0.04f, "useGravity", false);
        Add<SphereCollider>(bullet, "radius", 0.25f);
        Add<DestroyBullet>(bullet);
        Add<ObjectDamage>(bullet);
        Engine.MakePrefab(bullet);
        var shot = new AudioClip("gunshot");
        // Builds one enemy template. Without sight, it gets EnemyShooting aimed at the
        // third-person man's transform. With sight and a path, it patrols between two guard
        // points. With sight and no path, it gets DoneEnemyAImoving. In every case the gun child
        // sits at (0, 1.5, 1), in front of the body.
        GameObject Enemy(string name, bool path, bool sight)
        {
            var e = Obj(name);
            Add<CharacterDamageNew>(e);
            Add<Animator>(e);
            Add<NavMeshAgent>(e, "speed", 2f);
            Add<AIController>(e);
            var gun = Obj(name + "Gun", e, at: V(0, 1.5f, 1));
            if (!sight) Add<EnemyShooting>(e, "player", man.transform, "spooner", gun, "Bulleteprefab", bullet, "shotClip", shot);
            else
            {
                Add<DoneEnemySight>(e, "_manager", root, "shootingRange", 30f);
                Add<DoneEnemyShooting>(e, "spooner", gun, "muzzelflash", Obj("MuzzleFlash", gun, false), "Bulleteprefab", bullet, "shotClip", shot);
                // The guard path points are children of the scene root, not of the enemy:
                // GuardPath1 sits at (-15, 0, 20) and GuardPath2 at (15, 0, 20).
                if (path) { Add<DoneEnemyAI>(e); Add<hoMove>(e, "waypoints", Many(2, i => Obj("GuardPath" + (i + 1), root, at: V(30 * i - 15, 0, 20)))); }
                else Add<DoneEnemyAImoving>(e);
            }
            return e;
        }
        // The order matters. Level_manager's enemy field receives this array as it stands, and
        // enemies[2] ("Guard") becomes the template that Guards copies. Guards can only run after
        // this line, which holds because the mission builders run last.
        var enemies = new[] { Enemy("Cop", false, false), Enemy("PathGuard", true, true), Enemy("Guard", false, true) };
        foreach (var e in enemies) Engine.MakePrefab(e);
        guardPrefab = enemies[2];
        var car = Obj("PoliceCar");
        Add<NavMeshAgent>(car, "speed", 5f, "stoppingDistance", 5f);
        Add<AudioSource>(car, "clip", new AudioClip("siren"), "loop", true);
        Add<CarControllerSight>(car, "_manager", root, "shootingRange", 15f);
        // The car gets four wheel children and two patrol points under the root, at (-20, 0, 300)
        // and (20, 0, 300).
        Add<CarAI>(car, "bust_time", 2f, "wheels", Many(4, i => Obj("Wheel" + (i + 1), car)),
            "patrolWayPoints", Many(2, i => Obj("CarPatrol" + (i + 1), root, at: V(40 * i - 20, 0, 300))));
        Engine.MakePrefab(car);
        var heli = Obj("PoliceHeli", at: V(0, 0, 150));
        Add<AudioSource>(heli, "clip", new AudioClip("rotor"), "loop", true);
        // HelicopterModel receives the Rigidbody component directly, so Fit passes it through
        // unchanged. fan1 is the active top fan, while fan2 (the broken fan) and the fire effect
        // start inactive.
        Add<HeliAI>(heli, "_manager", root, "minDistance", 30f, "Height", 20f, "forwardSpeed", 0.5f, "bust_time", 2f,
            "HelicopterModel", Add<Rigidbody>(heli, "useGravity", false), "fan1", Add<RotateTopFan>(Obj("TopFan", heli)).gameObject,
            "fan2", Add<RotateTopFan>(Obj("BrokenFan", heli, false)).gameObject, "fire", Obj("Fire", heli, false),
            "blast", new AudioClip("blast"), "heightDamping", 1f, "m_TurnSpeed", 5f, "m_CurrentTurnAmount", 10f);
        Add<RotateSideFan>(Obj("TailRotor", heli));
        Engine.MakePrefab(heli);

        // Fit turns each GameObject array into the type its field declares. The coolDown slider
        // goes in as a component.
        Inspect(manager, "player", new[] { man, bike }, "player_UI", playerUI, "player_Camera", cameras, "enemy", enemies,
            "policeCar", car, "policeHeli", heli, "coolDown", coolDown, "panels", panels);
        // The same pairs go to either controller. Map_Text, Level_Name and Time are passed as
        // GameObjects, and Fit turns them back into the Text that those fields declare.
        var controller = new object[] { "removeaddbuttons", new[] { Obj("RemoveAds1", canvas), Obj("RemoveAds2", canvas) },
            "Weapon", weapon, "element", element, "Obj_Text", objectives, "Map_text", Label("Map_Text", canvas).gameObject,
            "Level_Name", Label("Level_Name", canvas).gameObject, "timeText", Label("Time", canvas).gameObject, "mask", mask };
        if (police) Inspect(Add<Level_Changer>(root), controller);
        else Inspect(Add<Level_Change>(root), controller);

        Func<int, GameObject, Component> build = police ? PoliceMissions : TemplateMissions;
        for (int i = 0; i < 10; i++)
        {
            var m = missions[i];
            // Spawn is created before the mission script adds anything, so it is child 0 of every
            // mission.
            Obj("Spawn", m);
            var script = build(i, m);
            // Every mission script, whichever builder made it, also gets the root, element, the
            // score label and the mask.
            Inspect(script, "parent", root, "element", element, "score", score, "UI_mask", mask);
        }
    }

    /// <summary>
    /// These three statics are set while Play runs. Target and Guards read them, so those helpers
    /// only work after Play has assigned them.
    /// </summary>
    static GameObject sceneRoot, sceneElement, guardPrefab;

    /// <summary>A checkpoint trigger with its component; the swapping ones place the other rig at NAMEPos, 5 units aside.</summary>
    static GameObject Target<T>(GameObject m, string name, float z, bool active) where T : Component, new()
    {
        // For example, Target(m, "Target2", 200, false) makes an inactive trigger of radius 3 at
        // (0, 0, 200) and a marker Target2Pos at (5, 0, 200).
        var w = Obj(name, m, active, V(0, 0, z));
        Add<SphereCollider>(w, "isTrigger", true, "radius", 3f);
        var c = Add<T>(w, "element", sceneElement);
        if (!(c is Target_Detection_Player)) Inspect(c, "parent", sceneRoot, "pos", Obj(name + "Pos", m, at: V(5, 0, z)).transform);
        return w;
    }

    static GameObject[] Spawns(GameObject m, int n, float z)
    {
        // Lays out a centred row 20 apart, turned 180° about y. With n=3 the x positions are -20,
        // 0 and 20. With n=2 they are -10 and 10. With n=1 the single spawn sits at 0.
        return Many(n, i => { var s = Obj("EnemySpawn" + (i + 1), m, at: V(20 * i - 10 * (n - 1), 0, z)); s.transform.localEulerAngles = V(0, 180, 0); return s; });
    }

    /// <summary>Guards standing in the scene, as the template missions' enemies and mission 7's gangsters.</summary>
    static GameObject[] Guards(GameObject m, string name, int n, float z)
    {
        // Copies guardPrefab n times into a centred row 16 apart, facing back along z. With n=2
        // the copies stand at x -8 and 8. They are named NAME1, NAME2 and so on.
        return Many(n, i =>
        {
            var g = UnityEngine.Object.Instantiate(guardPrefab);
            g.name = name + (i + 1);
            g.transform.SetParent(m.transform);
            g.transform.localPosition = V(16 * i - 8 * (n - 1), 0, z);
            g.transform.localEulerAngles = V(0, 180, 0);
            return g;
        });
    }

    static Component PoliceMissions(int i, GameObject m)
    {
        // The values shared by all police missions: startPlayer is 1 (the bike) for missions 3 and
        // 4 (indices 2 and 3) and 0 otherwise, with 300 for time_local. Each case appends its own
        // pairs and flattens them with ToArray.
        var w = new object[] { "startPlayer", i == 2 || i == 3 ? 1 : 0, "time_local", 300f };
        switch (i)
        {
            case 0: return Add<L1script>(m, w.Concat(new object[] { "objective", new bool[3], "enemy", Spawns(m, 2, 200), "waypoints",
                new[] { Target<Target_Detection>(m, "Target1", 100, true), Target<Target_Achieve>(m, "Target2", 200, false) } }).ToArray());
            case 1: return Add<L2script>(m, w.Concat(new object[] { "objective", new bool[1], "enemy", Spawns(m, 3, 20), "waypoints",
                new[] { Target<Target_Detection_Player>(m, "Target1", 100, true) } }).ToArray());
            // Mission 3 has no checkpoints, so an empty array is passed rather than null.
            case 2: return Add<L3script>(m, w.Concat(new object[] { "objective", new bool[2], "enemy", Spawns(m, 2, 30), "waypoints", new GameObject[0] }).ToArray());
            case 3: return Add<L4script>(m, w.Concat(new object[] { "objective", new bool[2], "enemy", Spawns(m, 3, 120), "waypoints",
                new[] { Target<Target_Detection>(m, "Target1", 100, true), Target<Target_Achieve>(m, "Target2", 200, false) } }).ToArray());
            case 4: return Add<L5script>(m, w.Concat(new object[] { "objective", new bool[2], "enemy", Spawns(m, 1, 150), "waypoints",
                new[] { Target<Target_Achieve>(m, "Target1", 100, true) } }).ToArray());
            case 5: return Add<L6script>(m, w.Concat(new object[] { "objective", new bool[2], "kill", 2, "enemy", Spawns(m, 3, 20), "waypoints",
                new[] { Target<Target_Detection_Player>(m, "Target1", 100, false) } }).ToArray());
            case 6:
                // Mission 7 adds copies of the guard as gangsters, plus a boss whose path
                // component starts disabled. The boss's two path points sit at z 70 and 90.
                // EnemyBossRun gets the gangsters as its group.
                var gangsters = Guards(m, "Gangster", 2, 40);
                var boss = Obj("Boss", m, at: V(0, 0, 50));
                Add<Animator>(boss);
                Add<hoMove>(boss, "waypoints", Many(2, k => Obj("BossPath" + (k + 1), m, at: V(0, 0, 70 + 20 * k))), "enabled", false, "speed", 5f);
                Add<bl_MiniMapItem>(boss);
                Add<EnemyBossRun>(boss, "group", gangsters);
                return Add<L7script>(m, w.Concat(new object[] { "objective", new bool[2], "enemy", Spawns(m, 3, 120), "waypoints",
                    new[] { Target<Target_Detection_Player>(m, "Target1", 100, false) } }).ToArray());
            case 7: return Add<L8script>(m, w.Concat(new object[] { "objective", new bool[3], "enemy", Spawns(m, 2, 200), "waypoints",
                new[] { Target<Target_Detection>(m, "Target1", 100, true), Target<Target_Achieve>(m, "Target2", 200, false) } }).ToArray());
            case 8: return Add<L9script>(m, w.Concat(new object[] { "objective", new bool[2], "enemy", Spawns(m, 2, 120), "waypoints",
                new[] { Target<Target_Achieve>(m, "Target1", 100, true) } }).ToArray());
            // The default branch builds mission 10 (index 9), and it also catches any index
            // outside 0..8.
            default: return Add<L10script>(m, w.Concat(new object[] { "objective", new bool[4], "kill", 3, "enemy", Spawns(m, 3, 120), "waypoints",
                new[] { Target<Target_Achieve>(m, "Target1", 100, true), Target<Target_Detection_Player>(m, "Target2", 200, false) } }).ToArray());
        }
    }

    /// <summary>The template missions: their enemies stand in the scene; a kill count and checkpoints in each mission's order.</summary>
    static Component TemplateMissions(int i, GameObject m)
    {
        // These tables are indexed by mission. kills also sets how many guards are placed. For
        // example, i=6 gives 1 guard, an active first target of type Target_Detection, a second
        // target of the same type, three objectives and both checkpoints.
        int[] kills = { 2, 2, 2, 2, 1, 1, 1, 2, 2, 2 };
        bool[] firstActive = { true, false, false, true, false, false, true, true, false, false };
        bool[] firstSwaps = { true, false, true, true, false, false, true, true, false, true };
        var first = firstSwaps[i] ? Target<Target_Detection>(m, "Target1", 100, firstActive[i]) : Target<Target_Detection_Player>(m, "Target1", 100, firstActive[i]);
        // A second target is created for every mission, even for those (indices 1, 4 and 5) whose
        // waypoints list leaves it out. It starts active only in mission 9 (i==8).
        var second = i == 6 ? Target<Target_Detection>(m, "Target2", 200, false) : Target<Target_Detection_Player>(m, "Target2", 200, i == 8);
        // The objective array has 1 slot for i=5, 2 slots for i=1, 4 and 8, and 3 slots otherwise.
        var inspector = new object[] { "startPlayer", 0, "time_local", 300f, "kill", kills[i], "enemy", Guards(m, "Enemy", kills[i], 40),
            "objective", new bool[i == 5 ? 1 : i == 1 || i == 4 || i == 8 ? 2 : 3], "waypoints", i == 1 || i == 4 || i == 5 ? new[] { first } : new[] { first, second } };
        // Holds one adder per mission, in mission order. Index i picks the script type, with each
        // name used as it stands.
        var add = new Func<GameObject, object[], Component>[] { Add<L1_Script>, Add<L2_Script>, Add<L3_Script>, Add<L4_Script>,
            Add<L5_Script>, Add<L6_Script>, Add<L7_Script>, Add<L8_script>, Add<L9_Script>, Add<L10_Script> };
        return add[i](m, inspector);
    }
}
