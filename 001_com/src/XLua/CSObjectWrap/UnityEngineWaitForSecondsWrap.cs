/*
 * Exposes UnityEngine.WaitForSeconds to Lua so scripts can construct it. __Register finds this Lua
 * state's ObjectTranslator, registers the type with no instance members, and installs
 * __CreateInstance as its constructor, which checks the arguments and pushes the new object back
 * through that translator.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;

    public class UnityEngineWaitForSecondsWrap
    {
        private static XLua.LuaDLL.lua_CSFunction createInstanceCallback;

        public UnityEngineWaitForSecondsWrap()
        {
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(UnityEngine.WaitForSeconds);
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            Utils.BeginClassRegister(type, L, new XLua.LuaDLL.lua_CSFunction(UnityEngineWaitForSecondsWrap.__CreateInstance), 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only exactly two stack values with the second a Lua number are accepted; any
                // other call reaches the invalid-arguments error below.
                if (LuaDLL.Lua.lua_gettop(L) == 2 && LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
                {
                    // Lua numbers arrive as double and are narrowed to float, so 0.1 becomes the
                    // nearest float.
                    float num = (float) LuaDLL.Lua.lua_tonumber(L, 2);
                    UnityEngine.WaitForSeconds o = new UnityEngine.WaitForSeconds(num);
                    translator.Push(L, o);
                    // Returning 1 tells Lua the pushed object is the single result.
                    return 1;
                }
            }
            catch (Exception exception)
            {
                // A managed exception becomes a Lua error carrying the exception text.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UnityEngine.WaitForSeconds constructor!");
        }
    }
}
