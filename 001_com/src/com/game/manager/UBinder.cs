/*
 * Resolves type names during deserialization by searching only the executing assembly, ignoring
 * assemblyName; a name not found there yields null.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using XLua;

namespace com.game.manager
{
    [Hotfix]
    public class UBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            return executingAssembly.GetType(typeName);
        }
    }
}
