// Stand-in for UnityEngine.RequireComponent: marks a script that needs another component (the editor adds it; not enforced here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
