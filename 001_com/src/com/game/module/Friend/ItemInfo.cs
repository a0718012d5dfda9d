/*
 * Holds a search flag and a linked TalkVo, both public fields set by callers; the constructor only
 * forwards to its bridge when one is set.
 */
namespace Com.Game.Module.Friend
{
    using XLua;

    [GCOptimize, LuaCallCSharp]
    public class ItemInfo
    {
        public bool isSearching;
        public TalkVo taskVo;
        private static DelegateBridge _c__Hotfix0_ctor;

        public ItemInfo()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }
    }
}
