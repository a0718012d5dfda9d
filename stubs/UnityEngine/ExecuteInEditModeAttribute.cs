// Stand-in for UnityEngine.ExecuteInEditModeAttribute: runs a script in the editor too (editor only; no effect here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditModeAttribute : Attribute
    {    }
}
