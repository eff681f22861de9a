// The scenes, built in code as the editor's scenes would hold them, and registered with the
// SceneManager stand-in under their names.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder creates one scene's objects in code. Fight also leaves a camera and two marines
/// inactive in waiting, and Update activates them later.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Net uses this as the key into Prefabs.Net to choose the host and joining fighters and their
    /// panels.
    /// </summary>
    public static string NetHero = "Luffy";
    /// <summary>
    /// Shared by Fight, which fills it, and Update, which activates the entries once and then
    /// empties it.
    /// </summary>
    static readonly List<GameObject> waiting = new List<GameObject>();

    /// <summary>
    /// These names must match the strings that MenuButtons and Shop store, such as "Fight", "Shop"
    /// and "Menu".
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Menu", Menu);
        SceneManager.Register("Shop", Shop);
        SceneManager.Register("Fight", Fight);
        SceneManager.Register("Net", Net);
    }

    /// <summary>
    /// Callers keep the returned GameObject, not the Text component on it.
    /// </summary>
    static GameObject Text(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<Text>();
        return go;
    }

    static void Menu()
    {
        var gold = new GameObject("Goldd").AddComponent<Goldd>();
        gold.score = Text("gold");
        gold.wantedd = Text("wanted");
        MenuButtons(new GameObject("WantMenu"));
        var ad = new GameObject("QCfull");
        ad.AddComponent<QCfull>();
        // The ad object leaves the live scene before it is handed to PlayServe, so scene searches
        // and physics no longer see it.
        ad.MakePrefab();
        new GameObject("PlayServe").AddComponent<PlayServe>().ad = ad;
    }

    /// <summary>
    /// Menu and Fight's exit panel both use this, so both offer the same three scene names.
    /// </summary>
    static void MenuButtons(GameObject go)
    {
        var menu = go.AddComponent<WantMenu>();
        menu.ten1 = "Fight";
        menu.sho = "Shop";
        menu.man = "Menu";
    }

    static void Shop()
    {
        var shop = new GameObject("ShopBu").AddComponent<ShopBu>();
        shop.score = Text("gold");
        shop.ten = "Menu";
    }

    // Ground from x -15 to 15 with its top at y 0, and a wall at each end.
    static void Arena()
    {
        // The ground is centred at y -0.5 with height 1, so its top is at 0. Each wall is 1 wide
        // and centred at x ±15.5, so its inner face is at ±15, and it spans y -1 to 11.
        Block("ground", "ground", new Vector3(0, -0.5f, 0), new Vector2(30, 1));
        Block("wall", "wall", new Vector3(-15.5f, 5, 0), new Vector2(1, 12));
        Block("wall", "wall", new Vector3(15.5f, 5, 0), new Vector2(1, 12));
    }
    static void Block(string name, string tag, Vector3 at, Vector2 size)
    {
        // With no Rigidbody2D, the physics step treats these blocks as fixed walls and pushes
        // bodies out of them.
        var go = new GameObject(name) { tag = tag, layer = Prefabs.GroundLayer };
        go.transform.position = at;
        go.AddComponent<BoxCollider2D>().size = size;
        go.AddComponent<SpriteRenderer>();
    }

    static void Fight()
    {
        Arena();
        new GameObject("HealthPla").AddComponent<HealthPla>().mauMax = 10;
        new GameObject("HealthEne").AddComponent<HealthEne>().mauMax = 10;
        var fight = new GameObject("FightWanted").AddComponent<FightWanted>();
        fight.play = Prefabs.Heroes.Select(Prefabs.Fighter).ToArray();
        fight.playy = Prefabs.Allies.Select(Prefabs.Fighter).ToArray();
        // Each panel gets its HuyControl before being stored in the fight.
        fight.Contr = Prefabs.Panels.Select(p =>
        {
            GameObject panel = Prefabs.Panel(p);
            panel.AddComponent<HuyControl>();
            return panel;
        }).ToArray();
        fight.Sum = new GameObject("Sum").transform;
        fight.Sum.position = new Vector3(-6, 1, 0);
        var gold = new GameObject("Kiemvang").AddComponent<Kiemvang>();
        gold.score = Text("gold");
        gold.diem = Text("score");
        // The exit panel's buttons: fight again, shop, or back to the Menu.
        var exit = new GameObject("exit panel");
        MenuButtons(exit);
        // The panel is inactive, so GameObject searches skip it until something activates it.
        // EndFight keeps it as thoat.
        exit.SetActive(false);
        new GameObject("EndFight").AddComponent<EndFight>().thoat = exit;
        // The camera and the marines wait, inactive, until the hero is in the fight.
        waiting.Clear();
        var camera = new GameObject("Main Camera");
        camera.AddComponent<CameraMove>();
        camera.SetActive(false);
        waiting.Add(camera);
        // The marines stand at x 4 and x 8, on the enemy side of x 0, one unit above the ground
        // top.
        foreach (var (name, x) in new[] { ("HaiQuan", 4f), ("HqBan", 8f) })
        {
            var marine = Object.Instantiate(Prefabs.Fighter(Prefabs.Game.GetType(name)), new Vector3(x, 1, 0), Quaternion.identity);
            marine.SetActive(false);
            waiting.Add(marine);
        }
    }

    // Called after each frame: what waits joins once a fighter of the player's side is in.
    public static void Update()
    {
        // Returns when nothing waits or no active object is tagged "pla". The first frame one
        // appears, the waiting objects are activated.
        if (waiting.Count == 0 || GameObject.FindGameObjectWithTag("pla") == null) return;
        // Entries destroyed meanwhile compare equal to null and are skipped.
        foreach (GameObject go in waiting.Where(g => g != null)) go.SetActive(true);
        // Clearing the list means the release happens only once per Fight.
        waiting.Clear();
    }

    static void Net()
    {
        Arena();
        new GameObject("HelPla").AddComponent<HelPla>().mauMax = 10;
        new GameObject("HelEne").AddComponent<HelEne>().mauMax = 10;
        // The host goes at x -4 and is owned here. The joining fighter goes at x 4 and is not
        // owned.
        var pair = Prefabs.Net[NetHero];
        Peer(pair.host, pair.hostPanel, -4, true);
        Peer(pair.join, pair.joinPanel, 4, false);
    }

    static void Peer(string hero, string panel, float x, bool mine)
    {
        var go = Object.Instantiate(Prefabs.Fighter(Prefabs.Game.GetType(hero)), new Vector3(x, 1, 0), Quaternion.identity);
        go.AddComponent<NetworkView>().isMine = mine;
        // A null panel name means this fighter gets no panel. A panel prefab must already carry a
        // NetworkView for the next lines.
        if (panel == null) return;
        var p = Object.Instantiate(Prefabs.Panel(Prefabs.Game.GetType(panel)), Vector3.zero, Quaternion.identity);
        p.GetComponent<NetworkView>().isMine = mine;
    }
}
