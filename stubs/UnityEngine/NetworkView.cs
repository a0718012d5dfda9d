// Stand-in for UnityEngine.NetworkView: Unity's legacy peer networking; no peers here: this side owns its view and RPCs go nowhere.
namespace UnityEngine
{
    public class NetworkView : Behaviour
    {
        public bool isMine { get { return true; } }

        public void RPC(string name, RPCMode mode, params object[] args) { }
    }
}
