// Stand-in for UnityEngine.Events.UnityAction: a callback without arguments (the namespace is named in using lines).
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
