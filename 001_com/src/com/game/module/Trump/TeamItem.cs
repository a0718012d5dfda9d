/*
 * Unity component carrying a uint id and pos.
 */
namespace Com.Game.Module.Trump
{
    using UnityEngine;
    using XLua;

    internal class TeamItem : MonoBehaviour
    {
        public uint id;
        public uint pos;

        private static DelegateBridge _c__Hotfix0_ctor;

        public TeamItem()
        {
            // If the bridge is set, this instance goes to XLua; otherwise the constructor does
            // nothing.
            DelegateBridge hotfix = _c__Hotfix0_ctor;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
        }
    }
}
