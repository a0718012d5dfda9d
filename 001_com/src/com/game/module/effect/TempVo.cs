/*
 * Pairs a CommonEffectControler with the url it retained, so IntervalUpdate can release that url
 * once the component is destroyed.
 */
namespace com.game.module.effect
{
    using System.Runtime.CompilerServices;
    using XLua;

    public class TempVo
    {
        public CommonEffectControler controler;
        public string url;
        private static DelegateBridge _c__Hotfix0_ctor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TempVo()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }
    }
}
