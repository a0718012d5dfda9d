// Stand-in for UnityEngine.RPC (RPCAttribute): marks a method legacy networking may call.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute
    {
    }
}
