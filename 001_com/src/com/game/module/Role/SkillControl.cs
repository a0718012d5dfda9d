/*
 * Sends skill and refine requests and applies the answers to SkillMode, except for 13_9, which
 * makes a monster on the map cast a skill. Every handler reads its message from the packet stream;
 * those with a result code show the error and, all but the 13_35 handler, stop there. Learning,
 * one-key learning and refine upgrades are answered with the old and new id, which SkillMode
 * swaps. Points arrive either as pushes or as the answer to a purchase.
 */
using System.Collections.Generic;
using System.IO;
using Proto;
using com.game.cmd;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// Skill learning and refining (module 13). Created after the first scene entry; it asks for
    /// the refine skills at once, the skill list comes pushed by the server (13_4).
    /// </summary>
    public class SkillControl : BaseControl<SkillControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(CMD.CMD_13_3, Fun_13_3);
            AppNet.main.addCMD(CMD.CMD_13_4, Fun_13_4);
            AppNet.main.addCMD(CMD.CMD_13_5, Fun_13_5);
            AppNet.main.addCMD(CMD.CMD_13_6, Fun_13_6);
            AppNet.main.addCMD(CMD.CMD_13_9, Fun_13_9);
            AppNet.main.addCMD(CMD.CMD_13_21, Fun_13_21);
            AppNet.main.addCMD(CMD.CMD_13_22, Fun_13_22);
            AppNet.main.addCMD(CMD.CMD_13_23, Fun_13_23);
            AppNet.main.addCMD(CMD.CMD_13_24, Fun_13_24);
            AppNet.main.addCMD(CMD.CMD_13_30, Fun_13_30);
            AppNet.main.addCMD(CMD.CMD_13_34, Fun_13_34);
            AppNet.main.addCMD(CMD.CMD_13_35, Fun_13_35);
            // Sent after all handlers are registered, so the 13_21 answer finds Fun_13_21 already
            // in place.
            Send(Module_13.write_13_21());
        }

        public void LearnSkill(uint skillId)
        {
            SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            // The next level's id comes from the skill config; a skill with no config sends 0.
            Send(Module_13.write_13_5(skillId, vo == null ? 0 : (uint)vo.next));
        }

        public void OneKeyLearnSkill(uint skillId)
        {
            Send(Module_13.write_13_6(skillId));
        }

        public void OnSkillAllUpClick()
        {
            // A copy of the hero's skill list is passed, so the message is built from a list that
            // later changes to MeVo.skills cannot touch.
            Send(Module_13.write_13_35(new List<uint>(MeVo.instance.skills)));
        }

        public void UpgradeRefineSkill(uint refineId, bool autoBuyPoint)
        {
            Send(Module_13.write_13_22(refineId, autoBuyPoint));
        }

        private void Send(MemoryStream ms)
        {
            AppNet.gameNet.send(ms);
        }

        private void Fun_13_3(INetData data)
        {
            SkillPointMsg_13_3 msg = new SkillPointMsg_13_3();
            msg.read(data.GetMemoryStream());
            // restPoint is stored as the pet skill points.
            Singleton<SkillMode>.Instance.SetPetSkillPoint(msg.restPoint);
        }

        private void Fun_13_4(INetData data)
        {
            SkillInfoMsg_13_4 msg = new SkillInfoMsg_13_4();
            msg.read(data.GetMemoryStream());
            Singleton<SkillMode>.Instance.SetSkillInfo(msg);
        }

        // 13_9: on a map the server fights on (its monsters' AI waits), a monster uses its skill.
        private void Fun_13_9(INetData data)
        {
            SkillMonUseMsg_13_9 msg = new SkillMonUseMsg_13_9();
            msg.read(data.GetMemoryStream());
            // Monsters are looked up by the id as a string; a monster that is not on the map, or
            // has no controller, is skipped.
            MonsterDisplay monster = AppMap.Instance.GetMonster(msg.id.ToString());
            if (monster != null && monster.Controller != null)
            {
                monster.Controller.SkillController.UseSkillById(msg.skillId);
            }
        }

        private void Fun_13_5(INetData data)
        {
            SkillStudyMsg_13_5 msg = new SkillStudyMsg_13_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // SkillMode swaps the learnt skill for the next id in the answer.
            Singleton<SkillMode>.Instance.ReplaceSkill(msg.skillId, msg.nextId);
        }

        private void Fun_13_6(INetData data)
        {
            SkillOneKeyStudyMsg_13_6 msg = new SkillOneKeyStudyMsg_13_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<SkillMode>.Instance.ReplaceSkill(msg.skillId, msg.newId);
        }

        private void Fun_13_21(INetData data)
        {
            SkillRefineInfoMsg_13_21 msg = new SkillRefineInfoMsg_13_21();
            msg.read(data.GetMemoryStream());
            // The list is handed to SetRefineSkills whole.
            Singleton<SkillMode>.Instance.SetRefineSkills(msg.list);
        }

        private void Fun_13_22(INetData data)
        {
            SkillUpgradeRefineMsg_13_22 msg = new SkillUpgradeRefineMsg_13_22();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // A successful upgrade swaps the old refine id for the new one.
            Singleton<SkillMode>.Instance.ReplaceRefineSkill(msg.refineId, msg.newRefineId);
        }

        private void Fun_13_23(INetData data)
        {
            SkillRefinePointMsg_13_23 msg = new SkillRefinePointMsg_13_23();
            msg.read(data.GetMemoryStream());
            // Both the push here and the purchase answer in Fun_13_24 end in SetRefinePoint with
            // the message's point field.
            Singleton<SkillMode>.Instance.SetRefinePoint(msg.point);
        }

        private void Fun_13_24(INetData data)
        {
            SkillBuyRefinePointMsg_13_24 msg = new SkillBuyRefinePointMsg_13_24();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<SkillMode>.Instance.SetRefinePoint(msg.point);
        }

        private void Fun_13_30(INetData data)
        {
            SkillSeqKillMsg_13_30 msg = new SkillSeqKillMsg_13_30();
            msg.read(data.GetMemoryStream());
            Singleton<SkillMode>.Instance.SetSeqKill(msg);
        }

        private void Fun_13_34(INetData data)
        {
            SkillBackKillFlagMsg_13_34 msg = new SkillBackKillFlagMsg_13_34();
            msg.read(data.GetMemoryStream());
            // type and id are passed on as received.
            Singleton<SkillMode>.Instance.SetBackKillFlag(msg.type, msg.id);
        }

        private void Fun_13_35(INetData data)
        {
            SkillOneKeyUpAllMsg_13_35 msg = new SkillOneKeyUpAllMsg_13_35();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                // This handler does not return on error, so MoneyLittle runs after both outcomes.
                ErrorCodeManager.ShowError(msg.code);
            }
            Singleton<SkillMode>.Instance.MoneyLittle();
        }
    }
}
