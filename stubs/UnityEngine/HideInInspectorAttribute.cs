// Stand-in for UnityEngine.HideInInspectorAttribute: hides a field in the editor (editor only; no effect here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspectorAttribute : Attribute
    {    }
}
