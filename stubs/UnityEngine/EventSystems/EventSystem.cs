// Stand-in for UnityEngine.EventSystems.EventSystem: uGUI's input dispatcher (the namespace is named in using lines; no input here).
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }
}
