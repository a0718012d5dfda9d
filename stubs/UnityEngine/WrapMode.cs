// Stand-in for UnityEngine.WrapMode: what a clip does at its end (Once and Default stop it, Loop starts it again, ClampForever holds the last frame).
namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        ClampForever = 8
    }
}
