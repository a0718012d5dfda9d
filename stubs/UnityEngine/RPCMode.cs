// Stand-in for UnityEngine.RPCMode: who a legacy networking RPC goes to.
namespace UnityEngine
{
    public enum RPCMode
    {
        Server = 0,
        Others = 1,
        All = 2,
        OthersBuffered = 5,
        AllBuffered = 6
    }
}
