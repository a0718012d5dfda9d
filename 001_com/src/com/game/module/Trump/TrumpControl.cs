/*
 * Connects the trump feature to the game server in both directions. Request methods build a stream
 * with a Module_38 or Module_21 writer and send it through AppNet.gameNet. The server's reply
 * comes back by command id to the handler that NetListener registered. Each handler decodes its
 * message, often closes the waiting overlay, shows any nonzero code through ErrorCodeManager and
 * passes successful data to TrumpMode, the player's vo, chat or the UI effect manager. NetListener
 * must have run before any reply arrives, and it also loads the TrumpLogic and TrumpMode
 * configuration. The only state kept on this object is prevSendTime.
 */
using System;
using System.IO;
using Com.Game.Module.Waiting;
using Com.Game.Module.Chat;
using com.net;
using com.net.interfaces;
using Proto;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using com.game.vo;
using com.game.data;
using com.game;
using com.game.utils;
using com.game.module.effect;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Controller for the trump network messages, built on BaseControl with itself as the type
    /// argument; NetListener overrides the base hook that registers handlers.
    /// </summary>
    class TrumpControl : BaseControl<TrumpControl>
    {
        /// <summary>
        /// Game time, from UnityEngine.Time.time in seconds, when SendShowToChat last ran; it is
        /// public, so other code can read or reset it.
        /// </summary>
        public float prevSendTime = 0;

        /// <summary>
        /// Binds every reply command id to its handler and then initialises configuration, so after
        /// this runs both the handlers and the config tables are ready.
        /// </summary>
        override protected void NetListener()
        {

            // Each id packs module and sub-command as module*256+sub; for example 38*256+1 = 9729
            // routes reply 38_1 to ReceiveTrumpList, and 9732 (38_4) goes to ReceiveUpQuality.
            AppNet.main.addCMD(9729, ReceiveTrumpList);
            AppNet.main.addCMD(9730, Fun_38_2);
            AppNet.main.addCMD(9731, Fun_38_3);
            AppNet.main.addCMD(9732, ReceiveUpQuality);
            AppNet.main.addCMD(9733, Fun_38_5);
            AppNet.main.addCMD(9734, Fun_38_6);
            AppNet.main.addCMD(9735, Fun_38_7);
            AppNet.main.addCMD(9749, Fun_38_21);
            AppNet.main.addCMD(9750, Fun_38_22);
            AppNet.main.addCMD(9763, Fun_38_35);
            AppNet.main.addCMD(9764, Fun_38_36);
            AppNet.main.addCMD(9765, Fun_38_37);
            AppNet.main.addCMD(9766, Fun_38_38);
            // This id belongs to module 21 rather than 38: 21*256+8 = 5384, which matches the
            // PetActivateMsg_21_8 read in ReceiveActiveAPet.
            AppNet.main.addCMD(5384, ReceiveActiveAPet);

            AppNet.main.addCMD(9777, Fun_38_49);
            AppNet.main.addCMD(9778, Fun_38_50);
            AppNet.main.addCMD(9779, Fun_38_51);
            AppNet.main.addCMD(9780, Fun_38_52);
            AppNet.main.addCMD(9782, Fun_38_54);

            AppNet.main.addCMD(9783, Fun_38_55);
            AppNet.main.addCMD(9784, Fun_38_56);


            // Config loading runs after all handlers are registered, once for the static
            // TrumpLogic and once for the TrumpMode instance.
            TrumpLogic.InitConfig();
            Singleton<TrumpMode>.Instance.InitConfig();
        }

        /// <summary>
        /// Shows the waiting overlay before sending, so the player is blocked until Fun_38_7
        /// handles the reply and closes it.
        /// </summary>
        public void Send_38_7(uint petId)
        {
            Singleton<Waiting.WaitingView>.Instance.OpenView(true);
            MemoryStream stream = Module_38.write_38_7(petId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Handles reply 38_7: it decodes first, then closes the overlay on both success and
        /// failure, so the view never stays open after a reply.
        /// </summary>
        private void Fun_38_7(INetData receiveData)
        {
            TrumpTransMsg_38_7 data = new TrumpTransMsg_38_7();
            data.read(receiveData.GetMemoryStream());
            Singleton<Waiting.WaitingView>.Instance.CloseView();
            if(data.code != 0)
            {
                ErrorCodeManager.ShowError(data.code);
            }
            else
            {
                // On code 0 the mode gets the trump id, its new trans level and talent directly
                // from the reply; no other client state changes here.
                Singleton<TrumpMode>.Instance.UpdateReborn(data.trumpId,data.transLvl, data.talent);
                
            }

        }

        /// <summary>
        /// Reply 38_38 only reports failure; when the code is 0 this handler leaves client state as
        /// it is.
        /// </summary>
        private void Fun_38_38(INetData data)
        {
            var flagMessage = new TrumpEquipUpgradeMsg_38_38();
            flagMessage.read(data.GetMemoryStream());
            if (flagMessage.code != 0)
            {
                ErrorCodeManager.ShowError(flagMessage.code);
                return;
            }
        }

        /// <summary>
        /// Like the other equip replies, a nonzero code is shown and code 0 changes nothing here.
        /// </summary>
        private void Fun_38_37(INetData data)
        {
            var flagMessage = new TrumpOneKeyInlayMsg_38_37();
            flagMessage.read(data.GetMemoryStream());
            if (flagMessage.code != 0)
            {
                ErrorCodeManager.ShowError(flagMessage.code);
                return;
            }
        }

        /// <summary>
        /// Reports the code of the remove-equip reply; nothing is updated on success.
        /// </summary>
        private void Fun_38_36(INetData data)
        {
            var flagMessage = new TrumpRemoveEquipMsg_38_36();
            flagMessage.read(data.GetMemoryStream());
            if (flagMessage.code != 0)
            {
                ErrorCodeManager.ShowError(flagMessage.code);
                return;
            }
        }

        /// <summary>
        /// Reports the code of the inlay reply; nothing is updated on success.
        /// </summary>
        private void Fun_38_35(INetData data)
        {
            var flagMessage = new TrumpInlayEquipMsg_38_35();
            flagMessage.read(data.GetMemoryStream());
            if (flagMessage.code != 0)
            {
                ErrorCodeManager.ShowError(flagMessage.code);
                return;
            }
        }

        public void SendUpgradeRebirthSkill(uint id, byte type)
        {
        }

        public void SendRebirth(uint id)
        {
            return;
        }

        public void SendMelting(uint id, uint equipId, uint upgradeId)
        {
            return;
        }

        public void SendWaarAll(uint id)
        {
            return;
        }

        public void SendWearPetEquip(uint id, uint itemId)
        {
            return;
        }

        public void SendRemovePetEquip(uint id, uint goodsId)
        {
            return;
        }

        /// <summary>
        /// 请求灵宝列表
        /// </summary>
        public void SendRequestForTrumpList()
        {
   
            // The list request carries no arguments; the answer comes back through
            // ReceiveTrumpList.
            var stream = Module_38.write_38_1();

            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Replaces or refreshes the mode's trump list from reply 38_1; the isUpdate flag is passed
        /// on unchanged together with the list.
        /// </summary>
        private void ReceiveTrumpList(INetData data)
        {
            var m = new TrumpInfoMsg_38_1();
            m.read(data.GetMemoryStream());
            UnityEngine.Debug.Log("38_1:" +m.list.Count);
            Singleton<TrumpMode>.Instance.SetTrumpList(m.list, m.isUpdate);

     
        }

        public void SendHpChange(ulong petID, ulong hp)
        {
            // The 64-bit pet id is cast to uint before writing, so only its low 32 bits are sent,
            // while hp keeps its full ulong width.
            var stream = Module_38.write_38_18((uint)petID,hp);
            AppNet.gameNet.send(stream);
        }

        public void PetRelive(uint petId)
        {
            // Fire-and-forget: no overlay is opened, and no handler for 38_19 is registered in
            // NetListener.
            var stream = Module_38.write_38_19(petId);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        ///请求灵宝
        /// </summary>
        public void Send_38_2(uint petId)
        {
            // Opens the waiting overlay, which Fun_38_2 closes as soon as the reply arrives.
            Singleton<WaitingView>.Instance.OpenView(true);
            var stream = Module_38.write_38_2(petId);
            AppNet.gameNet.send(stream);
        }

        private void Fun_38_2(INetData data)
        {
            // The overlay is closed before decoding, so it is dismissed even if reading the reply
            // fails.
            Singleton<WaitingView>.Instance.CloseView();
            var newTrump = new TrumpGenerateMsg_38_2();
            newTrump.read(data.GetMemoryStream());
            UnityEngine.Debug.Log("38_2:"+newTrump.trumpId);
            if (newTrump.code != 0)
            {
                ErrorCodeManager.ShowError(newTrump.code);
            }
            // This statistics step is reported after every 38_2 reply, including ones whose code
            // is nonzero.
            com.net.debug.StatisLog.SendNewbieStep(10370);

        }

        /// <summary>
        /// 灵宝衍化
        /// </summary>
        public void Send_38_3(uint trumpId, byte autoBuy, byte useReplace)
        {
            // Unlike Send_38_2, no overlay is opened here, but Fun_38_3 still calls CloseView.
            UnityEngine.Debug.Log("Send38_3");
            var stream = Module_38.write_38_3(trumpId, autoBuy,useReplace);
            AppNet.gameNet.send(stream);
        }

        private void Fun_38_3(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            var message = new TrumpEvolveMsg_38_3();
            message.read(data.GetMemoryStream());
            UnityEngine.Debug.Log("Fun38_3:" + message.trumpId);
            // The mode receives the evolve message before the code is checked, so UpdateEvolve
            // also runs for failed replies and must cope with them.
            Singleton<TrumpMode>.Instance.UpdateEvolve(message);
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
                return;
            }
            else
            {
                // The newbie statistics step is reported only when the evolve succeeded.
                com.net.debug.StatisLog.SendNewbieStep(10390);
            }
        }

        /// <summary>
        /// 品质突破请求
        /// </summary>
        public void SendUpQuality(uint uid)
        {
        }


        private void ReceiveUpQuality(INetData data)
        {
            // Reply to the quality breakthrough, registered under 9732 (38_4).
            var message = new TrumpBreakThroughMsg_38_4();
            message.read(data.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
                return;
            }
            else
            {
                // On success the player's own vo is asked for the trump with the reply's id, and a
                // null result is skipped.
                TrumpVo trumpVo = AppMap.Instance.me.GetMeVoByType<PlayerVo>().GetLingBaoVO(message.id);
                if (trumpVo != null)
                {
                    // Re-applies the trump to the player's map object so that the new quality
                    // takes effect there.
                    AppMap.Instance.me.ResetPet(trumpVo);
                }
                com.net.debug.StatisLog.SendNewbieStep(10380);
            }
 
        }

        /// <summary>
        /// 升级技能
        /// </summary>
        public void SendUpSkill(uint petId)
        {
        }

        /// <summary>
        /// 灵宝培养 38—5
        /// </summary>
        public void Send_38_5(uint trumpId,bool isAuto)
        {
            // isAuto is passed straight to the writer; no overlay is opened for this request.
            var stream = Module_38.write_38_5(trumpId, isAuto);
            AppNet.gameNet.send(stream);
        }

        private void Fun_38_5(INetData data)
        {
            TrumpTrainMsg_38_5 msg = new TrumpTrainMsg_38_5();
            msg.read(data.GetMemoryStream());
            // The overlay is closed on both outcomes, and only a code of 0 reaches UpdateTrain.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            else
            {
                Singleton<TrumpMode>.Instance.UpdateTrain(msg);
            }
        }

        public void Send_38_6(uint uid)
        {
            UnityEngine.Debug.Log("Send38_6" + uid);
            // Asks the server to save the result of training; Fun_38_6 handles the reply.
            var stream = Module_38.write_38_6(uid);
            AppNet.gameNet.send(stream);
        }

        private void Fun_38_6(INetData data)
        {
            TrumpTrainSaveMsg_38_6 msg = new TrumpTrainSaveMsg_38_6();
            msg.read(data.GetMemoryStream());
            UnityEngine.Debug.Log("Fun38_6" + msg.trumpId);
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            else
            {
                // The mode stores the saved training only after a code of 0; a failure leaves it
                // as it was.
                Singleton<TrumpMode>.Instance.UpdateTrainSave(msg);
            }
        }

        /// <summary>
        /// 学习技能
        /// </summary>
        public void SendLearnSkill(uint id, uint bookId)
        {
        }

        /// <summary>
        /// 请求衍化点数刷新
        /// </summary>
        public void SendRequestTrumpPoint()
        {
            return;
        }


        /// <summary>
        /// 宠物品级使用
        /// </summary>
        public void SendUseTrumpExpItem(byte location, uint id, uint goodsId, ushort count)
        {
            return;
        }


        /// <summary>
        /// 发送激活宠物请求
        /// </summary>
        /// <param name="petId"></param>
        public void ActiveAPet(uint petId)
        {
            // petId is narrowed to ushort, so only values up to 65535 reach the server unchanged.
            var stream = Module_21.write_21_8((ushort)petId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Reply 21_8, registered under id 5384; only a failure has a visible effect.
        /// </summary>
        private void ReceiveActiveAPet(INetData data)
        {
            var m = new PetActivateMsg_21_8();
            m.read(data.GetMemoryStream());
            if (m.code != 0)
            {
                ErrorCodeManager.ShowError(m.code);
                return;
            }

            else
            {
                
            }

        }

        /// <summary>
        /// 发送宝物信息到聊天
        /// </summary>
        public void SendShowToChat(byte chatType,uint trumpId)
        {
            // Stamped before anything is sent, so the time updates even if the server later
            // rejects the showcase.
            prevSendTime = UnityEngine.Time.time;

            TrumpVo trump = Singleton<TrumpMode>.Instance.GetTrumpById(trumpId);
            SysTrumpVo sysT = trump.SysTrump;
            string trumpName = LanguageManager.GetWord("TrumpControl_200");

            // The notice is shown at once on sending, before any reply, with the looked-up word
            // formatted into the TrumpControl_100 template.
            MessageManager.Show(string.Format(LanguageManager.GetWord("TrumpControl_100"), trumpName), MessageManager.ShowType.NORMAL);
            // The chat channel goes out with the trump id, and the server echoes it back as
            // m.chatType in Fun_38_21.
            var stream = Module_38.write_38_21(trumpId, chatType);
            AppNet.gameNet.send(stream);
        }

        private void Fun_38_21(INetData data)
        {
            TrumpShowMsg_38_21 m = new TrumpShowMsg_38_21();
            m.read(data.GetMemoryStream());
            string msg = string.Empty;
            if (m.code == 0)
            {
                // The trump is looked up in the static base data by id, so the name and quality
                // come from config and not from the player's instance.
                var sysTrump = com.game.manager.BaseDataMgr.instance.GetDataById<SysTrumpVo>(m.trumpId);
                // ConvertColorFormat returns a format string for the quality, and the name fills
                // its placeholder.
                msg = string.Format(com.game.consts.GoodsConst.ConvertColorFormat(sysTrump.qlty, true), sysTrump.name);
                // On success the showcase, the trump's name in its quality colour, is added to chat
                // under the sender's role, name, look and chat decoration fields from the reply.
                Singleton<ChatMode>.Instance.AddMsg(m.roleId, m.name, m.sex, m.job, m.lvl, m.vip, msg, m.chatType, m.customIcon,
                    true, m.chatBeautify, m.photoFrame, m.chatBubble);
            }
            else
            {
                // A failed showcase only shows the error, and no chat line is added.
                ErrorCodeManager.ShowError(m.code);
            }
        }

        /// <summary>
        /// 查看灵宝信息
        /// </summary>
        public void SendGetTrumpShow(ulong roleId, uint id)
        {
            // Viewing one's own trump is skipped on the client, and no request is sent when roleId
            // is the player's own id.
            if (roleId == MeVo.instance.Id)
            {
                return;
            }
            else
            {
                // The target role id and the trump id are sent together, and Fun_38_22 receives
                // the answer.
                MemoryStream stream = Module_38.write_38_22(roleId,id);
                AppNet.gameNet.send(stream);
            }
        }

        public void Fun_38_22(INetData data)
        {
            // Only the error branch does anything here; a code of 0 returns silently.
            var msg = new TrumpGetShowMsg_38_22();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// 重置技能加点
        /// </summary>
        public void ResetPetSKillPoint(uint petId)
        {
            return;
        }

        /// <summary>
        /// 灵宝进阶数据请求 38-49
        /// </summary>
        public void Send_38_49()
        {
            // Requests the advance data; no overlay is opened here, although Fun_38_49 closes one.
            MemoryStream stream = Module_38.write_38_49();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 灵宝进阶数据返回 38-49
        /// </summary>
        /// <param name="data"></param>
        public void Fun_38_49(INetData data)
        {
            // No code check: the decoded advance info goes to the mode whatever code it holds.
            Singleton<WaitingView>.Instance.CloseView();
            TrumpAdvanceInfoMsg_38_49 msg = new TrumpAdvanceInfoMsg_38_49();
            msg.read(data.GetMemoryStream());
            Singleton<TrumpMode>.Instance.UpdateTrumpAdvanceInfo(msg);
        }

        /// <summary>
        /// 灵宝进阶升级 38-50
        /// </summary>
        /// <param name="isauto"></param>
        public void Send_38_50(bool isauto)
        {
            MemoryStream stream = Module_38.write_38_50(isauto);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 灵宝进阶升级返回 38-50
        /// </summary>
        /// <param name="data"></param>
        public void Fun_38_50(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            TrumpAdvanceMsg_38_50 msg = new TrumpAdvanceMsg_38_50();
            msg.read(data.GetMemoryStream());
            // The error is shown without returning, so the double effect and the mode update below
            // still run for failed replies.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            // When isDouble is 1, UI effect "30003" is spawned, placed at local position (0,0,60)
            // and moved to the TopUI layer so it draws above the other UI.
            if (msg.isDouble == 1)
            {
                EffectMgr.Instance.CreateUIEffect(UrlUtils.GetUIEffectUrl("30003"), UnityEngine.Vector3.zero, null, true, (UnityEngine.GameObject obj) =>
                {
                    obj.transform.localPosition = new UnityEngine.Vector3(0, 0, 60);
                    NGUITools.SetLayer(obj, UnityEngine.LayerMask.NameToLayer("TopUI"));
                }, false, true, false);
            }
            // The mode receives a failure flag: code 0 gives false and any other code gives true.
            Singleton<TrumpMode>.Instance.UpdateTrumpAdvance(msg.code != 0 ? true : false);
        }

        /// <summary>
        /// 灵宝进阶天赋升级 38-51
        /// </summary>
        public void Send_51()
        {
            // The talent upgrade takes no arguments, and its reply is handled by Fun_38_51.
            MemoryStream stream = Module_38.write_38_51();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 灵宝进阶天赋升级返回 38-51
        /// </summary>
        /// <param name="data"></param>
        public void Fun_38_51(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            TrumpTalentUpMsg_38_51 msg = new TrumpTalentUpMsg_38_51();
            msg.read(data.GetMemoryStream());
            // As in Fun_38_49, the message goes to the mode without a code check.
            Singleton<TrumpMode>.Instance.UpdateTrumpAdvanceTalent(msg);
        }

        /// <summary>
        /// 灵宝进阶成长上限升级 38-52
        /// </summary>
        public void Send_38_52()
        {
            MemoryStream stream = Module_38.write_38_52();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 灵宝进阶成长上限升级返回 38-52
        /// </summary>
        /// <param name="data"></param>
        public void Fun_38_52(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            TrumpGrowUpMsg_38_52 msg = new TrumpGrowUpMsg_38_52();
            msg.read(data.GetMemoryStream());
            // A failure returns early, so the mode only sees successful grow-up replies.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TrumpMode>.Instance.UpdateTrumpAdvanceGrowUp(msg);
        }

        /// <summary>
        /// 灵宝进阶领取奖励 38-54
        /// </summary>
        /// <param name="lvl"></param>
        public void Send_54(byte lvl)
        {
            // lvl is written as a byte and picks the advance reward level to claim.
            MemoryStream stream = Module_38.write_38_54(lvl);
            AppNet.gameNet.send(stream);
            UnityEngine.Debug.Log("Send38_54////////");
        }

        /// <summary>
        /// 灵宝进阶领取奖励 38-54
        /// </summary>
        /// <param name="data"></param>
        public void Fun_38_54(INetData data)
        {
            // The overlay is closed before decoding, and the mode is only notified after a code of
            // 0.
            Singleton<WaitingView>.Instance.CloseView();
            TrumpGetAdvanceRewardMsg_38_54 msg = new TrumpGetAdvanceRewardMsg_38_54();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // No payload is passed, and the mode is just told that a reward was claimed.
            Singleton<TrumpMode>.Instance.UpdateGetAdvanceReward();
        }

        public void Send_55(uint id)
        {
            // Put-on request; its reply goes to Fun_38_55.
            MemoryStream stream = Module_38.write_38_55(id);
            AppNet.gameNet.send(stream);
        }

        public void Fun_38_55(INetData data)
        {
            // Both the put-on and take-off replies refresh through the same UpdateTrumpEquip call,
            // but only when the code is 0.
            Singleton<WaitingView>.Instance.CloseView();
            TrumpPutonEquipMsg_38_55 msg = new TrumpPutonEquipMsg_38_55();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TrumpMode>.Instance.UpdateTrumpEquip();
        }

        public void Send_56(uint id)
        {
            MemoryStream stream = Module_38.write_38_56(id);
            AppNet.gameNet.send(stream);
        }

        public void Fun_38_56(INetData data)
        {
            // Closed before the reply is read, matching Fun_38_55.
            Singleton<WaitingView>.Instance.CloseView();

            TrumpPutoffEquipMsg_38_56 msg = new TrumpPutoffEquipMsg_38_56();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Same refresh as after putting equipment on; the reply's fields are not passed along.
            Singleton<TrumpMode>.Instance.UpdateTrumpEquip();
        }
    }
}
