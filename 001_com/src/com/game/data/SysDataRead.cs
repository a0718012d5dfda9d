/*
 * Lets an XLua hotfix bridge, when one is set, act on each new instance during construction.
 */
using UnityEngine;

namespace com.game.data
{
    public partial class SysDataRead
    {
        static XLua.DelegateBridge _c__Hotfix0_ctor;
        static XLua.DelegateBridge __Hotfix0_Read;

        public SysDataRead()
        {
            XLua.DelegateBridge bridge = _c__Hotfix0_ctor;
            // With no hotfix set, the constructor does nothing.
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }
    }
}
