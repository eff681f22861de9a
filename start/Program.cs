// The start program: does the engine's part. It opens the Menu scene, reads one command a line
// from standard input, turns it into what the on-screen button would call, runs the frames the
// command needs and prints one status line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame is 1/60 s; a command other than wait runs Step, 0.1 s, which is 6 frames.
    /// </summary>
    const float Dt = 1 / 60f, Step = 0.1f;
    /// <summary>
    /// HashSet.Add returns false for a repeat, so each error line reaches standard error only once.
    /// </summary>
    static readonly HashSet<string> shown = new HashSet<string>();

    // The fight commands and the panel method each one presses; ZoroH, which has no panel, gets
    // the hero's own method.
    static readonly Dictionary<string, (string panel, string hero)> Buttons = new Dictionary<string, (string, string)>
    {
        // The panel method is tried first; the hero method is used only for ZoroH.
        ["left"] = ("cLeft", "Left"), ["right"] = ("cRight", "Right"), ["stop"] = ("cThoi", "Thooi"),
        ["jump"] = ("dJumpp", "JuMp"), ["attack"] = ("eAttackkkk", "ATTACKK"), ["skill1"] = ("fSkill1", "Skill1"),
        ["skill2"] = ("gSkill2", "Skill2"), ["skill3"] = ("hSkill3", "Skill3"),
    };

    /// <summary>
    /// Prints one status line at start, then one line per non-blank command until end of input or
    /// exit: the refusal text, or the new status if the command was accepted.
    /// </summary>
    public static void Main()
    {
        Open();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "exit")
        {
            if (line.Trim() == "") continue;
            Console.WriteLine(Command(line) ?? Status());
            foreach (string e in PlayerLoop.errors.Where(shown.Add)) Console.Error.WriteLine(e);
        }
    }

    /// <summary>
    /// Scenes must be registered before the first load; the Step run gives the menu 6 frames before
    /// the first status.
    /// </summary>
    public static void Open()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Run(Step);
    }

    /// <summary>
    /// Frames are seconds / Dt rounded: wait 0.25 gives 15 frames and 0.1 gives 6.
    /// </summary>
    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Dt); i++)
        {
            PlayerLoop.Frame(Dt);
            Scenes.Update();
        }
    }

    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // FindObjectOfType for a script class known only at run time.
    public static MonoBehaviour Find(Type type) =>
        (MonoBehaviour)typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null);

    // Carries out one command and runs its frames; returns the one-line answer of a refusal, else null.
    public static string Command(string line)
    {
        // Main skips blank lines, so w[0] exists; a blank line passed here directly would throw.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every accepted command runs this long; only wait changes it.
        float seconds = Step;
        switch (w[0])
        {
            case "fight" or "buy" or "quit" or "delete":
                WantMenu menu = Find<WantMenu>();
                if (menu == null) return "no menu here";
                if (w[0] == "fight") menu.Fightt();
                else if (w[0] == "buy") menu.Buy();
                else if (w[0] == "quit") menu.Quitt();
                else menu.Dele();
                break;
            case "board":
                PlayServe serve = Find<PlayServe>();
                if (serve == null) return "no menu here";
                serve.Showwww();
                break;
            case "back":
                ShopBu shop = Find<ShopBu>();
                if (shop == null) return "no shop here";
                shop.Qui();
                break;
            case "save":
                Kiemvang gold = Find<Kiemvang>();
                if (gold == null) return "no fight here";
                gold.LuuVang();
                break;
            case "spawn":
                // The name must match exactly, with case, and belong to an enemy-side fighter or
                // to Plaayer. It is checked before the scene, so a bad name is reported from any
                // scene.
                Type enemy = w.Length > 1 ? Prefabs.Fighters.FirstOrDefault(t => t.Name == w[1] && (Prefabs.EnemySide(t) || t.Name == "Plaayer")) : null;
                if (enemy == null) return "no enemy-side fighter named " + (w.Length > 1 ? w[1] : "");
                if (SceneManager.GetActiveScene().name != "Fight") return "no fight here";
                GameObject hero = Hero()?.gameObject;
                // 6 from the hero, on the side with room inside the walls (ground from x -15 to 15).
                float x = hero != null ? hero.transform.position.x : -6;
                // Steps 6 right unless that reaches 14 or more, then 6 left: a hero at 0 gives 6,
                // a hero at 10 gives 4, and no hero gives 0.
                x += x + 6 < 14 ? 6 : -6;
                // A fresh prefab is built for every spawn.
                UnityEngine.Object.Instantiate(Prefabs.Fighter(enemy), new Vector3(x, 1, 0), Quaternion.identity);
                break;
            case "net":
                if (w.Length < 2 || !Prefabs.Net.ContainsKey(w[1])) return "net takes Luffy, Sanji or Zoro";
                // Stored as typed; Net's case-insensitive comparer still finds it in Hero.
                Scenes.NetHero = w[1];
                SceneManager.LoadScene("Net");
                break;
            case "pick":
                // Non-numbers become -1 and fail the range check; "pick 2" stores 2 in pla1 and 0
                // in both helper keys.
                int[] n = w.Skip(1).Select(s => int.TryParse(s, out int v) ? v : -1).ToArray();
                int heroes = Prefabs.Heroes.Count, allies = Prefabs.Allies.Count;
                if (n.Length < 1 || n.Length > 3 || n[0] < 1 || n[0] > heroes || n.Skip(1).Any(v => v < 0 || v > allies))
                    return "pick takes K (1.." + heroes + ") and up to two helpers N P (0.." + allies + ")";
                string[] keys = { "pla1", "pla11", "pla111" };
                for (int i = 0; i < 3; i++) PlayerPrefs.SetInt(keys[i], i < n.Length ? n[i] : 0);
                break;
            case "wait":
                // The invariant culture makes "0.5" parse on any locale; zero or a negative number
                // is refused.
                if (w.Length < 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds <= 0)
                    return "wait takes a number of seconds";
                break;
            default:
                if (!Buttons.TryGetValue(w[0], out var button)) return "unknown command: " + w[0];
                MonoBehaviour target = Panel();
                string method = button.panel;
                // With no panel found, a ZoroH receives the hero method name instead.
                if (target == null && Find<ZoroH>() is ZoroH zoro) (target, method) = (zoro, button.hero);
                if (target == null) return "no hero panel here";
                // The method must be public and take no arguments.
                target.GetType().GetMethod(method).Invoke(target, null);
                break;
        }
        Run(seconds);
        return null;
    }

    // The on-screen panel of the hero: a ControlN, or the DK panel of the host.
    static MonoBehaviour Panel() =>
        Prefabs.Panels.Concat(new[] { "DK1", "DK3" }.Select(Prefabs.Game.GetType))
            .Select(Find).FirstOrDefault(p => p != null);

    // The player's hero: the picked one in a fight, the host in the Net scene.
    static MonoBehaviour Hero()
    {
        string scene = SceneManager.GetActiveScene().name;
        // A value outside 1..hero count, including an unset key, yields no hero.
        int k = PlayerPrefs.GetInt("pla1");
        Type type = scene == "Net" ? Prefabs.Game.GetType(Prefabs.Net[Scenes.NetHero].host)
                  : scene == "Fight" && k >= 1 && k <= Prefabs.Heroes.Count ? Prefabs.Heroes[k - 1] : null;
        return type == null ? null : Find(type);
    }

    public static string Status()
    {
        var parts = new List<string> { "scene " + SceneManager.GetActiveScene().name };
        MonoBehaviour hero = Hero();
        if (hero != null) parts.Add("hero " + hero.GetType().Name + " " + (Vector2)hero.transform.position);
        string Health(string bar, float mau) => bar + " " + mau.ToString("0.0", CultureInfo.InvariantCulture);
        bool net = SceneManager.GetActiveScene().name == "Net";
        // Health comes from HelPla and HelEne in Net and from HealthPla and HealthEne elsewhere,
        // printed with one decimal.
        parts.Add(net ? Health("HelPla", HelPla.Mau) : Health("HealthPla", HealthPla.Mau));
        parts.Add(net ? Health("HelEne", HelEne.Mau) : Health("HealthEne", HealthEne.Mau));
        parts.Add("gold " + Kiemvang.va + " score " + Kiemvang.wan);
        // Lists which of the panel's b1, b2 and b3 objects are active; each panel found here needs
        // those public GameObject fields.
        MonoBehaviour panel = Panel();
        if (panel != null)
            parts.Add("buttons" + string.Concat(new[] { "b1", "b2", "b3" }
                .Where(b => ((GameObject)panel.GetType().GetField(b).GetValue(panel)).activeSelf).Select(b => " " + b)));
        // Only existing objects named gold, wanted or score appear, and each needs a Text
        // component.
        var texts = new[] { "gold", "wanted", "score" }.Select(GameObject.Find).Where(g => g != null)
            .Select(g => g.name + "=\"" + g.GetComponent<Text>().text + "\"");
        parts.Add("texts " + string.Join(" ", texts));
        // Added only while EndFight's thoat object is active.
        if (Find<EndFight>() is EndFight end && end.thoat.activeSelf) parts.Add("exit panel shown");
        return string.Join(" | ", parts);
    }
}
