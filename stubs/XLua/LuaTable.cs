// Stand-in for xLua's LuaTable: a plain table of keys to values (no Lua state behind it).
using System.Collections.Generic;

namespace XLua
{
    public class LuaTable
    {
        readonly Dictionary<object, object> values = new Dictionary<object, object>();

        public void Set<TKey, TValue>(TKey key, TValue value) => values[key] = value;

        public void Get<TKey, TValue>(TKey key, out TValue value)
        {
            value = values.TryGetValue(key, out object v) && v is TValue t ? t : default;
        }

        public TValue Get<TKey, TValue>(TKey key)
        {
            Get(key, out TValue value);
            return value;
        }

        public T Get<T>(string key) => Get<string, T>(key);
    }
}
