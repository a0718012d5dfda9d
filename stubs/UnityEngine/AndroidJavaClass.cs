// Stand-in for UnityEngine.AndroidJavaClass: a Java class on Android; this host has no Java VM, so every call throws.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
