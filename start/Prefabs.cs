// The prefabs that the editor would hold, built in code: one generic builder for any fighter
// class, the on-screen panels, and the blank projectiles and children that stand in for the art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Builds fighter, panel and projectile GameObjects from types found by reflection and fills their
/// public fields.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// las masks get GroundLayer; every other LayerMask gets the opposing side's layer.
    /// </summary>
    public const int GroundLayer = 8, PlaLayer = 9, EneLayer = 10;
    /// <summary>
    /// Every type lookup by name searches this one assembly.
    /// </summary>
    public static readonly Assembly Game = typeof(FightWanted).Assembly;

    // The networked pairs: host and join heroes with their panels (Zoro has none).
    public static readonly Dictionary<string, (string host, string join, string hostPanel, string joinPanel)> Net =
        new Dictionary<string, (string, string, string, string)>(StringComparer.OrdinalIgnoreCase)
        {
            // The comparer is case-insensitive, so "net luffy" finds this entry; Zoro's null
            // panels make Program call the hero's own methods.
            ["Luffy"] = ("LufyHost", "LuffyJoin", "DK1", "DK1_1"),
            ["Sanji"] = ("SanjiH", "SanjiJ", "DK3", "DK3_3"),
            ["Zoro"] = ("ZoroH", "ZoroJ", null, null),
        };
    /// <summary>
    /// Enemy-side names that the suffix rule in EnemySide misses.
    /// </summary>
    static readonly string[] OtherEnemies = { "HaiQuan", "HqBan", "Enemy", "Enen", "LuffyJoin", "SanjiJ", "ZoroJ" };

    // The numeric Inspector values that the scripts need non-zero.
    static readonly Dictionary<string, float> Values = new Dictionary<string, float>
    {
        ["speed"] = 5, ["jumpHigh"] = 10, ["MaxAttTimer"] = 0.3f, ["ScaleX"] = 3, ["ScaleY"] = 3,
        ["max1"] = 2, ["max2"] = 3, ["max3"] = 4, ["hu"] = 0.5f, ["hu1"] = 0.5f, ["hu2"] = 0.5f,
        ["mauMax"] = 10, ["maumax"] = 1, ["gol"] = 5, ["bounty"] = 3, ["t3Max"] = 0.5f, ["die"] = 2, ["diee"] = 2,
    };

    // Where each child sits, in the fighter's own (scaled) frame: ce at the feet, attt ahead.
    static readonly Dictionary<string, Vector3> Places = new Dictionary<string, Vector3>
    {
        ["ce"] = new Vector3(0, -0.3f, 0), ["attt"] = new Vector3(1.5f, 0, 0), ["en"] = new Vector3(1.5f, 0, 0),
        ["ban"] = new Vector3(0.3f, 0, 0),
    };

    /// <summary>
    /// Requires a public instance speed field and a non-public instance OnTriggerEnter2D.
    /// </summary>
    public static bool IsFighter(Type t) =>
        t.IsSubclassOf(typeof(MonoBehaviour)) && t.GetField("speed") != null &&
        t.GetMethod("OnTriggerEnter2D", BindingFlags.NonPublic | BindingFlags.Instance) != null;
    /// <summary>
    /// Ordinal sorting fixes the list order.
    /// </summary>
    public static readonly List<Type> Fighters = Game.GetTypes().Where(IsFighter).OrderBy(t => t.Name, StringComparer.Ordinal).ToList();
    /// <summary>
    /// A case-sensitive suffix test: PeronaE ends in E and counts as an enemy, while Peronaa does
    /// not.
    /// </summary>
    public static bool EnemySide(Type t) => Regex.IsMatch(t.Name, "(En|E|Ene|PE)$") || OtherEnemies.Contains(t.Name);

    // The player-controlled heroes and their panels, in ControlN order; the AI allies.
    public static readonly List<Type> Panels =
        Enumerable.Range(0, 100).Select(n => Game.GetType("Control" + n)).Where(t => t != null).ToList();
    /// <summary>
    /// Panels holds each existing ControlN for N 0..99, in order; each names its hero through a
    /// public player field, and a ControlN without that field throws here.
    /// </summary>
    public static readonly List<Type> Heroes = Panels.Select(p => p.GetField("player").FieldType).ToList();
    /// <summary>
    /// AI allies: non-enemy fighters ending in Pla, P, Pl or PP that no panel drives.
    /// </summary>
    public static readonly List<Type> Allies =
        Fighters.Where(t => !EnemySide(t) && Regex.IsMatch(t.Name, "(Pla|P|Pl|PP)$") && !Heroes.Contains(t)).ToList();

    public static GameObject Fighter(Type type)
    {
        bool ene = EnemySide(type);
        var go = new GameObject(type.Name) { tag = ene ? "ene" : "pla", layer = ene ? EneLayer : PlaLayer };
        go.transform.localScale = new Vector3(3, 3, 1);
        go.AddComponent<Rigidbody2D>();
        Animator anim = go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.6f);
        // Sits 0.3 ahead in local space, which is 0.9 in world space at scale 3.
        GameObject hit = Child(go, "hitbox");
        hit.transform.localPosition = new Vector3(0.3f, 0, 0);
        // Enemy hitboxes get danh1, the tag Peronaa's trigger handles; the Net join heroes get
        // danh instead.
        hit.tag = ene && !Net.Values.Any(n => n.join == type.Name) ? "danh1" : "danh";
        var box = hit.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.3f, 0.4f);
        box.isTrigger = true;
        hit.SetActive(false);
        anim.ShowWhile("att", hit);
        Fill(go, go.AddComponent(type), ene);
        go.MakePrefab();
        return go;
    }

    public static GameObject Panel(Type type)
    {
        var go = new GameObject(type.Name);
        go.AddComponent<NetworkView>();
        Fill(go, go.AddComponent(type), false);
        go.MakePrefab();
        return go;
    }

    // Sets a script's Inspector fields: blank children, projectiles, layers and numbers.
    static void Fill(GameObject go, Component script, bool ene)
    {
        // One projectile is made lazily for each Fill and then shared: every unnamed GameObject
        // field and all 9 slots of each GameObject[] point at it.
        GameObject shot = null;
        GameObject Shot() => shot ??= Projectile(ene);
        // Only public instance fields are set; private ones such as Peronaa's mybody are left to
        // the script's own Start.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Transform[] fields get 9 separate children that share the field's name. Pla and plaa
            // stay null. A number is set only when Values has the name and the type is float or
            // int, for example speed 5 and hu1 0.5.
            Type t = f.FieldType;
            if (t == typeof(Transform)) f.SetValue(script, Child(go, f.Name).transform);
            else if (t == typeof(Transform[])) f.SetValue(script, Enumerable.Range(0, 9).Select(i => Child(go, f.Name).transform).ToArray());
            else if (t == typeof(GameObject[])) f.SetValue(script, Enumerable.Repeat(Shot(), 9).ToArray());
            else if (t == typeof(GameObject) && f.Name is "Giap" or "au3" or "b1" or "b2" or "b3" or "Chan") f.SetValue(script, Child(go, f.Name));
            else if (t == typeof(GameObject) && f.Name is not ("Pla" or "plaa")) f.SetValue(script, Shot());
            else if (t == typeof(LayerMask))
                f.SetValue(script, (LayerMask)(1 << (f.Name == "las" ? GroundLayer : ene ? PlaLayer : EneLayer)));
            else if (Values.TryGetValue(f.Name, out float v) && (t == typeof(float) || t == typeof(int)))
                f.SetValue(script, t == typeof(int) ? (object)(int)v : v);
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();
        go.AddComponent<SpriteRenderer>();
        go.transform.SetParent(parent.transform);
        // Unknown names sit at the parent's origin; ce at -0.3 lies 0.9 below the centre at scale
        // 3.
        go.transform.localPosition = Places.TryGetValue(name, out Vector3 p) ? p : Vector3.zero;
        return go;
    }

    // A blank projectile with its side's hit tag, removed on touching the other side.
    static GameObject Projectile(bool ene)
    {
        var go = new GameObject("shot") { tag = ene ? "danh1" : "danh", layer = ene ? EneLayer : PlaLayer };
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        go.AddComponent(ene ? typeof(DieEne) : typeof(DiePla));
        go.MakePrefab();
        return go;
    }
}
