// Stand-in for xLua's ObjectTranslator, ObjectTranslatorPool, Utils and LuaDLL.Lua, as the game's generated wrappers
// (XLua/CSObjectWrap) call them: there is no native Lua state, so registering does nothing and a Lua call fails.
using System;

namespace XLua
{
    public class ObjectTranslator
    {
        public void Push(IntPtr L, object o) => throw new NotSupportedException("no Lua state under the stand-in");
    }

    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();

        public ObjectTranslator Find(IntPtr L) => new ObjectTranslator();
    }

    public static class Utils
    {
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id) { }
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, object csIndexer, object csNewIndexer, Type base_type, object arrayIndexer, object arrayNewIndexer) { }
        public static void BeginClassRegister(Type type, IntPtr L, Delegate creator, int class_field_count, int static_getter_count, int static_setter_count) { }
        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator) { }
    }
}

namespace XLua.LuaDLL
{
    public static class Lua
    {
        static Exception NoLua() => new NotSupportedException("no Lua state under the stand-in");

        public static int lua_gettop(IntPtr L) => throw NoLua();
        // dynamic: compared with the game's own XLua.LuaTypes, which this assembly cannot see.
        public static dynamic lua_type(IntPtr L, int index) => throw NoLua();
        public static double lua_tonumber(IntPtr L, int index) => throw NoLua();
        public static int luaL_error(IntPtr L, string message) => throw NoLua();
    }
}
