/*
 * Sends wing requests to the game server and handles the replies. Each requestN method writes a
 * Module_51 stream and sends it on AppNet.gameNet, and NetListener binds each reply id to a
 * Fun_51_N handler. Most handlers read the reply, show ErrorCodeManager's message and stop when
 * the code is nonzero, and otherwise pass the result to the WingNewMode singleton. Replies 51_6
 * and 51_7 have no request method here and skip the code check. NetListener also loads WingMode's
 * configuration lists.
 */
using com.game.module.test;
using com.net.interfaces;
using System.IO;
using Proto;
using UnityEngine;
using com.game.manager;
using com.game.module.fight.arpg;
using com.game.Public.Message;
using com.game.vo;
using com.game.Public.Confirm;
using com.game;
using com.game.consts;
using com.game.module.effect;
using com.game.data;
using UnityEngine.UI;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingControl : BaseControl<WingControl>
    {

        #region  初始化
        protected override void NetListener()
        {
            // Each reply id maps to exactly one handler, so a handler only ever sees messages of
            // the type it reads.
            AppNet.main.addCMD(Module_51.MSG_WING_INFO_1, Fun_51_1);
            AppNet.main.addCMD(Module_51.MSG_WING_ADVANCE_2, Fun_51_2);
            AppNet.main.addCMD(Module_51.MSG_WING_TALENT_3, Fun_51_3);
            AppNet.main.addCMD(Module_51.MSG_WING_GROW_4, Fun_51_4);
            AppNet.main.addCMD(Module_51.MSG_WING_SKILL_UPDATE_6, Fun_51_6);
            AppNet.main.addCMD(Module_51.MSG_WING_SKILL_ZF_7, Fun_51_7);
            AppNet.main.addCMD(Module_51.MSG_WING_GET_ADVANCE_REWARD_8, Fun_51_8);
            AppNet.main.addCMD(Module_51.MSG_WING_CHANGE_FIGURE_9, Fun_51_9);
            // These replies are registered by raw command id instead of a Module_51 constant; their
            // handlers read the skill upgrade, equip and unequip messages, so the ids must stay
            // paired with those readers.
            AppNet.main.addCMD(13061u, Fun_51_5);
            AppNet.main.addCMD(13066u, Fun_51_10);
            AppNet.main.addCMD(13067u, Fun_51_11);

            // InitConfig builds WingMode's wing id lists, so they are filled from the point the
            // listeners are registered.
            Singleton<WingMode>.Instance.InitConfig();
        }

        /// <summary>
        /// 请求翅膀信息
        /// </summary>
        public void request1()
        {
            // Asks for the full wing state; the answer comes back through Fun_51_1.
            MemoryStream stream = Module_51.write_51_1();
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_1(INetData data)
        {
            WingInfoMsg_51_1 msg = new WingInfoMsg_51_1();

            msg.read(data.GetMemoryStream());

            // No result code is checked for this reply; the read message goes to WingNewMode as
            // is.
            Singleton<WingNewMode>.Instance.UpdateWinginfoMsg(msg);
        }
        #endregion

        #region 进阶

        /// <summary>
        /// 请求进阶
        /// </summary>
        /// <param name="auto"></param>
        public void request2(bool auto)
        {
            // The auto flag is written into the request unchanged; Fun_51_2 handles the reply.
            MemoryStream stream = Module_51.write_51_2(auto);
            AppNet.gameNet.send(stream);
        }
        private void Fun_51_2(INetData data)
        {
            WingAdvanceMsg_51_2 msg = new WingAdvanceMsg_51_2();

            msg.read(data.GetMemoryStream());

            // On failure only the error is shown: no effect plays and WingNewMode is not updated,
            // so the check must stay before both.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            //双倍进阶时播放特效
            if (msg.isDouble == 1)
            {
                // The effect is created at the origin, then the callback moves it to local z 60
                // and puts it on the TopUI layer.
                EffectMgr.Instance.CreateUIEffect(global::com.game.utils.UrlUtils.GetUIEffectUrl("30003"), Vector3.zero, null, true, delegate(GameObject obj)
                {
                    obj.transform.localPosition = new Vector3(0, 0, 60);
                    NGUITools.SetLayer(obj, LayerMask.NameToLayer(Assets.Scripts.com.game.ui.component.RenderQueue.NameList.TopUI.ToString()));
                }, false, true, false);
            }

            // The model is updated whether or not the double-advance effect was played.
            Singleton<WingNewMode>.Instance.UpdateJinjieMsg(msg);
        }
        #endregion

        #region 资质
        /// <summary>
        /// 请求资质
        /// </summary>
        public void request3()
        {
            // Carries no arguments; the talent result comes back in Fun_51_3.
            MemoryStream stream = Module_51.write_51_3();
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_3(INetData data)
        {
            WingTalentUpMsg_51_3 msg = new WingTalentUpMsg_51_3();

            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<WingNewMode>.Instance.UpdateZiZhiMsg(msg);
        }
        #endregion

        #region 成长
        /// <summary>
        /// 请求成长
        /// </summary>
        public void request4()
        {
            // Carries no arguments; the growth result comes back in Fun_51_4.
            MemoryStream stream = Module_51.write_51_4();
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_4(INetData data)
        {
            WingGrowUpMsg_51_4 msg = new WingGrowUpMsg_51_4();

            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<WingNewMode>.Instance.UpdateGrowUpMsg(msg);
        }
        #endregion

        #region 行炼
        /// <summary>
        /// 行炼
        /// </summary>
        public void request5(byte skill)
        {
            // The skill byte is written into the request; the reply arrives under raw id 13061 and
            // is handled by Fun_51_5.
            MemoryStream stream = Module_51.write_51_5(skill);
            AppNet.gameNet.send(stream);
        }
        private void Fun_51_5(INetData data)
        {
            WingSkillUpMsg_51_5 msg = new WingSkillUpMsg_51_5();

            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // UpdateSkillMsg takes no data, so the reply is read only for its result code.
            Singleton<WingNewMode>.Instance.UpdateSkillMsg();
        }
        #endregion

        #region 翅膀技能更新
        /// <summary>
        /// Has no matching request here and checks no result code; every message read is forwarded.
        /// </summary>
        private void Fun_51_6(INetData data)
        {
            WingSkillUpdateMsg_51_6 msg = new WingSkillUpdateMsg_51_6();

            msg.read(data.GetMemoryStream());

            Singleton<WingNewMode>.Instance.UpdateSkillUpMsg(msg);
        }

        #endregion

        #region 转阳符
        private void Fun_51_7(INetData data)
        {
            // The payload is never read; the arrival of the message alone triggers the update.
            Singleton<WingNewMode>.Instance.UpdateZFvMsg();
        }
        #endregion

        #region 拿取进阶奖励

        public void request8(byte lvl)
        {
            // The lvl byte is written into the reward-claim request; Fun_51_8 handles the reply.
            MemoryStream stream = Module_51.write_51_8(lvl);
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_8(INetData data)
        {
            WingGetAdvanceRewardMsg_51_8 msg = new WingGetAdvanceRewardMsg_51_8();

            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only success is signalled; no reward data from the message reaches the model.
            Singleton<WingNewMode>.Instance.UpdatelqjlMsg();
        } 
        #endregion

        #region 形象切换
        public void request9(byte lvl)
        {
            // The lvl byte is written into the appearance-change request; Fun_51_9 handles the
            // reply.
            MemoryStream stream = Module_51.write_51_9(lvl);
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_9(INetData data)
        {
            WingChangeFigureMsg_51_9 msg = new WingChangeFigureMsg_51_9();

            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // 形象切换成功
            Singleton<WingNewMode>.Instance.UpdateImage();
        } 
        #endregion


        public void request10(uint goodsid)
        {
            // Sends the goods id of the equipment to put on; the reply arrives under raw id 13066.
            MemoryStream stream = Module_51.write_51_10(goodsid);
            AppNet.gameNet.send(stream);
        }
        private void Fun_51_10(INetData data)
        {
            WingPutonEquipMsg_51_10 msg = new WingPutonEquipMsg_51_10();

            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Equip and unequip both end in this same refresh, so one method covers equipment
            // changes in both directions.
            Singleton<WingNewMode>.Instance.UpdataWingEquip2();//更新装备
        }

        public void request11(uint goodsid)
        {
            // Sends the goods id of the equipment to take off; the reply arrives under raw id
            // 13067.
            MemoryStream stream = Module_51.write_51_11(goodsid);
            AppNet.gameNet.send(stream);
        }
        private void Fun_51_11(INetData data)
        {
            WingPutoffEquipMsg_51_11 msg = new WingPutoffEquipMsg_51_11();

            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<WingNewMode>.Instance.UpdataWingEquip2();//更新装备
        }

    }
}
