// Stand-in for the engine components that the scripts use: Animator (parameters, the last state
// played, and a child shown while a bool parameter is true, as an animation clip would),
// AudioSource (plays counted), SpriteRenderer, and the script attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        List<(string parameter, GameObject child)> shows = new List<(string, GameObject)>();
        HashSet<string> triggers = new HashSet<string>();
        public string state { get; private set; }

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name)
        {
            parameters[name] = true;
            triggers.Add(name);
        }
        public void Play(string stateName) => state = stateName;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;

        // Shows child only while the bool parameter is true (the start's attack hitboxes).
        public void ShowWhile(string parameter, GameObject child) => shows.Add((parameter, child));
        internal void Show()
        {
            foreach (var (parameter, child) in shows)
                if (child != null) child.SetActive(GetBool(parameter));
            // A trigger is used up by the frame that plays it.
            foreach (string t in triggers) parameters[t] = false;
            triggers.Clear();
        }

        internal override Component CloneEngine()
        {
            var a = (Animator)MemberwiseClone();
            a.parameters = new Dictionary<string, object>(parameters);
            a.triggers = new HashSet<string>(triggers);
            a.shows = new List<(string, GameObject)>(shows);
            return a;
        }
        internal void Remap(Func<GameObject, GameObject> map)
        {
            for (int i = 0; i < shows.Count; i++) shows[i] = (shows[i].parameter, map(shows[i].child));
        }
    }

    public class AudioSource : Behaviour
    {
        public int plays { get; private set; }
        public void Play() => plays++;
    }

    public class SpriteRenderer : Component
    {
        public string sortingLayerName = "Default";
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
