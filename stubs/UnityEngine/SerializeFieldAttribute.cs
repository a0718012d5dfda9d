// Stand-in for UnityEngine.SerializeFieldAttribute: saves a private field with the object (editor only; no effect here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeFieldAttribute : Attribute
    {    }
}
