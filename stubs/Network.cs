// Stand-in for Unity's legacy networking: a NetworkView whose RPCs reach the [RPC] methods of this
// process's copy for All and AllBuffered. Others and OthersBuffered go to other peers, and a single
// headless process has none.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }

    [AttributeUsage(AttributeTargets.Method)]
    public class RPC : Attribute { }

    public class NetworkView : Behaviour
    {
        public bool isMine { get; set; }

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            if (mode != RPCMode.All && mode != RPCMode.AllBuffered) return;
            foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = mb.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (m != null && m.IsDefined(typeof(RPC))) m.Invoke(mb, args);
            }
        }
    }
}

namespace UnityEngine.Networking { internal class Namespace { } }
