// Stand-in for xLua's LuaEnv: holds the global table and the loaders; it runs no Lua, and no Lua script ships.
using System;
using System.Collections.Generic;

namespace XLua
{
    public class LuaEnv
    {
        public delegate byte[] CustomLoader(ref string filepath);

        readonly List<CustomLoader> loaders = new List<CustomLoader>();

        public LuaTable Global { get; } = new LuaTable();

        public LuaTable NewTable() => new LuaTable();

        public void AddLoader(CustomLoader loader) => loaders.Add(loader);

        public object[] DoString(string chunk) => throw new NotSupportedException("no Lua runs under the stand-in: " + chunk);

        public void Tick() { }
    }
}
