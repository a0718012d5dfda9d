using System;

namespace com.game.Public.UICommon
{
    /// <summary>Marks a member the Lua side is not to call.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public class DoNotToLuaAttribute : Attribute
    {
    }
}
