using System;
using System.IO;
using UnityEngine;
using Xunit;

// Opens the start program's Menu on a clean slate, with saved data of the test's own.
public static class Game
{
    public static void Fresh(string saved = "")
    {
        PlayerLoop.Reset();
        string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllText(file, saved);
        PlayerPrefs.path = file;
        UnityEngine.Random.InitState(1);
        Program.Open();
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Assert.Null(Program.Command(c));
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // A blank object at a place, with a box collider and, unless sprite is false, a sprite, as the scenes' art would be.
    public static GameObject Thing(string tag, float x, float y, bool trigger = true, bool sprite = true)
    {
        var go = new GameObject(tag) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>().isTrigger = trigger;
        if (sprite) go.AddComponent<SpriteRenderer>();
        return go;
    }

    public static GameObject Place(Type fighter, float x, float y) =>
        UnityEngine.Object.Instantiate(Prefabs.Fighter(fighter), new Vector3(x, y, 0), Quaternion.identity);
}
