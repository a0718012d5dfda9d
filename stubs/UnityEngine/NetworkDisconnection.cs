// Stand-in for UnityEngine.NetworkDisconnection: why a legacy networking connection ended.
namespace UnityEngine
{
    public enum NetworkDisconnection
    {
        LostConnection = 20,
        Disconnected = 21
    }
}
