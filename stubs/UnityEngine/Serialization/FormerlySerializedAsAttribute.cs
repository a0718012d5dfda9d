// Stand-in for UnityEngine.Serialization.FormerlySerializedAsAttribute: an old field name for saved data (editor data only; the namespace is named in using lines).
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
