// Stand-in for UnityEngine.SceneManagement: a scene is built by the builder that the start
// registered under its name; loading one, at the end of the frame, destroys every object that
// DontDestroyOnLoad did not keep.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active, pending;

        public static void Register(string name, Action build) => builders[name] = build;
        public static Scene GetActiveScene() => new Scene { name = active };
        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (GameObject go in GameObject.scene.Where(g => g.transform.parent == null && !g.keep).ToList())
                PlayerLoop.Kill(go);
            active = name;
            builders[name]();
        }
    }
}
