/*
 * Base for protocol messages: a static code of zero, an empty virtual read from a MemoryStream for
 * subclasses to override, and per-instance extra values keyed by string.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Proto
{
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public class BaseProto
    {
        protected Dictionary<string, object> exData;

        public static int getCode() { return 0; }

        public virtual void read(System.IO.MemoryStream msdata) { }

        /// <summary>
        /// The store is created on first write, and a repeated key replaces its old value instead
        /// of making Add throw.
        /// </summary>
        public void SetExData(string key, object val)
        {
            if(exData == null) 
                exData = new Dictionary<string, object>();
            if (exData.ContainsKey(key))
                exData.Remove(key);

            exData.Add(key, val);

        }

        /// <summary>
        /// Returns null if nothing was ever set or the key is absent.
        /// </summary>
        public object GetExData(string key)
        {
            object target = null;
            if (exData != null)
                exData.TryGetValue(key, out target);
            
            return target;
        }
    }  
}
