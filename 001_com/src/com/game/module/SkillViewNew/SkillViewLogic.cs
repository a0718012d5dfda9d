using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.vo;

namespace com.game.module.SkillViewNew
{
    /// <summary>
    /// The checks before a skill is raised: a next level exists, the player's level reaches it
    /// and the gold (beiley) is there. CheckSkillCanUpgrade tells the player what is missing.
    /// </summary>
    public static class SkillViewLogic
    {
        public static bool IsMoneyEnough(SysSkillBaseVo svo)
        {
            return svo != null && MeVo.instance.gold >= (ulong)svo.beiley;
        }

        public static bool CanUpgrade(SysSkillBaseVo svo)
        {
            SysSkillBaseVo next = svo == null ? null : BaseDataMgr.instance.GetSysSkillBaseVo((uint)svo.next);
            return next != null && next.lvl <= MeVo.instance.Level && IsMoneyEnough(svo);
        }

        public static bool CheckSkillCanUpgrade(SysSkillBaseVo svo)
        {
            if (svo == null)
            {
                return false;
            }
            SysSkillBaseVo next = BaseDataMgr.instance.GetSysSkillBaseVo((uint)svo.next);
            if (next == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SkillViewLogic_400"));
                return false;
            }
            if (next.lvl > MeVo.instance.Level)
            {
                MessageManager.Show(LanguageManager.GetWord("SkillViewLogic_200"));
                return false;
            }
            if (!IsMoneyEnough(svo))
            {
                MessageManager.Show(LanguageManager.GetWord("SkillViewLogic_500"));
                return false;
            }
            return true;
        }
    }
}
