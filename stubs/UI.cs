// Stand-in for UnityEngine.UI's Text: keeps the text a script writes, for the start to print.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

// The scripts only name these namespaces; a type in each makes them exist.
namespace UnityEngine.Events { internal class Namespace { } }
namespace UnityEngine.EventSystems { internal class Namespace { } }
