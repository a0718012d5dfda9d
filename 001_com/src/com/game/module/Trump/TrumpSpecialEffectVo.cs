/*
 * Plain data object for a special effect: value, start effect, facing flag and duration, plus
 * generic rate and argument slots.
 */
namespace Com.Game.Module.Trump
{
    using XLua;

    public class TrumpSpecialEffectVo
    {
        public int value;
        public int startEffect;
        public bool rotationForMain; // 是否将特效面朝向角色
        public float effectTime;

        #region 各个异常状态参数
        public int rate;
        public int intArg1;
        public int intArg2;
        public int intArg3;
        public string strArg;
        public int[] effects;      // 会出现的特效列表
        public int skillId;
        #endregion

        private static DelegateBridge _c__Hotfix0_ctor;

        public TrumpSpecialEffectVo()
        {
            // strArg starts empty, not null, and is set before the XLua bridge call, which
            // therefore already sees it assigned.
            strArg = string.Empty;
            DelegateBridge hotfix = _c__Hotfix0_ctor;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
        }
    }
}
