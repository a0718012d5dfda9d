// Stand-in for xLua's marking attributes (Hotfix, LuaCallCSharp, CSharpCallLua, GCOptimize, DoNotGen, MonoPInvokeCallback): markers only, no code is generated from them.
using System;

namespace XLua
{
    // flag: a HotfixFlag of the game's own XLua/XLuaEnums.cs, which this assembly cannot see.
    public class HotfixAttribute : Attribute
    {
        public HotfixAttribute(object flag = null) { }
    }

    // flag: a GenFlag of the game's own XLua/XLuaEnums.cs.
    public class LuaCallCSharpAttribute : Attribute
    {
        public LuaCallCSharpAttribute(object flag = null) { }
    }

    public class CSharpCallLuaAttribute : Attribute { }

    public class GCOptimizeAttribute : Attribute { }

    public class DoNotGenAttribute : Attribute { }

    // Hotfix injection markers on message methods (Proto, PCustomDataType): markers only.
    public class InjectAttribute : Attribute { }

    public class LuaHotFixAttribute : Attribute { }

    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
