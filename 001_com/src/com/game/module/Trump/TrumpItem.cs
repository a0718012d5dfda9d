/*
 * Unity component carrying one uint id; its constructor hands this instance to XLua only when the
 * static bridge is set.
 */
namespace Com.Game.Module.Trump
{
    using UnityEngine;
    using XLua;

    internal class TrumpItem : MonoBehaviour
    {
        public uint id;

        private static DelegateBridge _c__Hotfix0_ctor;

        public TrumpItem()
        {
            DelegateBridge hotfix = _c__Hotfix0_ctor;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
        }
    }
}
