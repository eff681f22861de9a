// Stand-in for Unity's player loop, which the start program and the tests drive a frame at a time:
// Awake and Start, Update, coroutines, InvokeRepeating, animation, physics, then the due destroys
// and the scene load that LoadScene asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static double now;
        // What the scripts threw, as Unity's console would log it; the loop goes on.
        public static readonly List<string> errors = new List<string>();
        static int frame;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, MethodInfo method, double next, float rate)> invokes =
            new List<(MonoBehaviour, MethodInfo, double, float)>();
        static readonly Dictionary<Object, double> doomed = new Dictionary<Object, double>(ReferenceEqualityComparer.Instance);

        // Runs one frame of dt seconds of real time, scaled by Time.timeScale.
        public static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            now += Time.deltaTime;
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && Alive(mb))
                {
                    mb.started = true;
                    // Awake runs here, on the first frame after the object exists and only if the
                    // script is enabled, followed at once by Start. Unity calls Awake as soon as
                    // the object is created, even for a disabled script.
                    Call(mb, "Awake");
                    Call(mb, "Start");
                }
                if (Alive(mb)) Call(mb, "Update");
            }
            foreach (Coroutine co in coroutines.ToList())
                if (co.resumeFrame < frame && co.resumeAt <= now + 1e-6) Resume(co);
            for (int i = 0; i < invokes.Count; i++)
            {
                var (owner, method, next, rate) = invokes[i];
                if (next > now + 1e-6 || !Alive(owner)) continue;
                invokes[i] = (owner, method, rate > 0 ? next + rate : double.MaxValue, rate);
                Safe(owner, method.Name, () => method.Invoke(owner, null));
            }
            invokes.RemoveAll(x => x.owner.destroyed || x.next == double.MaxValue);
            foreach (GameObject go in GameObject.Live())
                go.GetComponent<Animator>()?.Show();
            // Physics takes one step of the frame's scaled delta after Update and the coroutines.
            // Unity instead steps physics at a fixed timestep, before Update.
            Physics2D.Step(Time.deltaTime);
            foreach (var pair in doomed.Where(d => d.Value <= now + 1e-6).ToList())
            {
                doomed.Remove(pair.Key);
                Kill(pair.Key);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            SceneManagement.SceneManager.LoadPending();
        }

        public static void Run(float seconds, float dt = 1 / 60f)
        {
            for (int i = 0; i < Math.Round(seconds / dt); i++) Frame(dt);
        }

        // Destroys every object, kept ones included, and forgets the pending work: a clean slate.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.scene.ToList()) Kill(go);
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            errors.Clear();
            Time.timeScale = 1;
        }

        static bool Alive(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        static List<MonoBehaviour> Behaviours() =>
            GameObject.Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();

        static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = mb.Message(name);
            if (m == null) return;
            object r = null;
            Safe(mb, name, () => r = m.Invoke(mb, null));
            if (r is IEnumerator e) mb.StartCoroutine(e);
        }

        internal static void SendMessage(GameObject go, string name, object arg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = mb.Message(name);
                if (m != null) Safe(mb, name, () => m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }));
            }
        }

        static void Safe(MonoBehaviour mb, string what, Action call)
        {
            try { call(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException t) e = t.InnerException;
                errors.Add(e.GetType().Name + " in " + mb.GetType().Name + "." + what + ": " + e.Message + " " + e.StackTrace?.Split("\n")[0].Trim());
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            bool more = false;
            if (co.owner.gameObject.activeInHierarchy && !co.owner.destroyed)
                Safe(co.owner, "coroutine", () => more = co.routine.MoveNext());
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            co.resumeFrame = frame;
            // Any yielded value other than WaitForSeconds just waits one frame. Unity would run a
            // yielded IEnumerator to its end as a nested coroutine first.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string name, float time, float rate) =>
            invokes.Add((owner, owner.Message(name), now + time, rate));

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            double at = now + delay;
            if (!doomed.TryGetValue(obj, out double t) || at < t) doomed[obj] = at;
        }

        internal static void Kill(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                GameObject.scene.Remove(go);
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
