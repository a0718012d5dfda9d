/*
 * Keeps a buff on the owner while its HP ratio is at or below spcArg[0] ten-thousandths. Update
 * checks the ratio each frame and removes the buff when HP rises above that line; Clear also
 * removes it.
 */
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.Buff;
using Com.Game.Module.Role;


namespace com.u3d.bases.controller.passiveSkill
{
    internal class PassiveSkillHPChangAddBuff : PassiveSkillBaseAction
    {
        bool isAdd = false;
        ulong curHp = 0;

        public override void Update()
        {
            BaseRoleVo rv = controller.Me.GetMeVoByType<BaseRoleVo>();
            // Unchanged HP skips the check. HP is cached only after the cooldown test, so a change
            // seen during a cooldown is handled once the cooldown ends.
            if (curHp == rv.CurHp)
            {
                return;
            }
            if (IsCD)
            {
                return;
            }
            curHp = rv.CurHp;
            // Example: Hp 2000 and CurHp 600 give a ratio of 3000; with spcArg[0] 3000 the buff is
            // added.
            if (!isAdd &&(curHp * 10000f / rv.Hp) <= skillVO.spcArg[0]) {
                StartCD();
                Singleton<BuffMode>.Instance.AddBuff((uint)skillVO.buff_id[0], (uint)skillVO.buff_id[1], controller.Me, NeedSyn, controller.Me);
                isAdd = true;
            } else if (isAdd && (curHp * 10000f / rv.Hp) > skillVO.spcArg[0]) {
                StartCD();
                Singleton<BuffMode>.Instance.RemoveBuff((uint)skillVO.buff_id[0],controller.Me,NeedSyn);
                isAdd = false;
            }
        }

        public override void Clear()
        {
            if (isAdd)
            {
                Singleton<BuffMode>.Instance.RemoveBuff((uint)skillVO.buff_id[0], controller.Me, NeedSyn);
                isAdd = false;
            }
        }
    }
}
