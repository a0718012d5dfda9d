/*
 * Handles the client side of the convoy feature's network traffic. NetListener maps each module 85
 * action id to a handler. Each handler deserializes its message from the packet stream, then
 * either passes the data to the ConvoyMode singleton or shows a notice; a nonzero result code is
 * sent to ErrorCodeManager instead. The internal and public request methods build outgoing packets
 * with Module_85.write_* and send them through AppNet.gameNet. The reply to each request comes
 * back later through the matching handler.
 */
using Proto;
using System.IO;
using com.game;
using com.game.module.test;
using com.game.module.Convoy;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Chat;

namespace Assets.Scripts.com.game.module.Convoy
{
    /// <summary>
    /// Accessed as Singleton&lt;ConvoyControl&gt;.Instance. Its one field, msg_85_10, is a single
    /// message object reused for every rob-times packet, rather than a new one per packet.
    /// </summary>
    class ConvoyControl : BaseControl<ConvoyControl>
    {
        //保存被劫去信息，做缓存
        private ConvoyUpdateBeRobbedTimesMsg_85_10 msg_85_10 = new ConvoyUpdateBeRobbedTimesMsg_85_10();

        /// <summary>
        /// Registers handlers on AppNet.main; without an entry here, packets for that action never
        /// reach this class.
        /// </summary>
        protected override void NetListener()
        {
            // Runs the base class registration first, then adds the convoy handlers.
            base.NetListener();

            AppNet.main.addCMD(Module_85.ACTION_85_1, Fun_85_1);
            AppNet.main.addCMD(Module_85.ACTION_85_2, Fun_85_2);
            AppNet.main.addCMD(Module_85.ACTION_85_3, Fun_85_3);
            AppNet.main.addCMD(Module_85.ACTION_85_4, Fun_85_4);
            AppNet.main.addCMD(Module_85.ACTION_85_5, Fun_85_5);
            AppNet.main.addCMD(Module_85.ACTION_85_6, Fun_85_6);
            AppNet.main.addCMD(Module_85.ACTION_85_8, Fun_85_8);
            AppNet.main.addCMD(Module_85.ACTION_85_9, Fun_85_9);
            AppNet.main.addCMD(Module_85.ACTION_85_10, Fun_85_10);
            AppNet.main.addCMD(Module_85.ACTION_85_11, Fun_85_11);
            AppNet.main.addCMD(Module_85.ACTION_85_12, Fun_85_12);
            AppNet.main.addCMD(Module_85.ACTION_85_13, Fun_85_13);
        }

        /// <summary>
        /// Reads the name from the message and shows it in a normal notice built from the
        /// ConvoyControl_100 format word.
        /// </summary>
        private void Fun_85_13(global::com.net.interfaces.INetData receiveData)
        {
            ConvoyFairyBeKilledMsg_85_13 mst = new ConvoyFairyBeKilledMsg_85_13();
            mst.read(receiveData.GetMemoryStream());

            MessageManager.Show(string.Format(LanguageManager.GetWord("ConvoyControl_100"), mst.name), MessageManager.ShowType.NORMAL);
        }

        /// <summary>
        /// A nonzero code is shown as an error; a zero code has no visible effect in this handler.
        /// </summary>
        private void Fun_85_12(global::com.net.interfaces.INetData receiveData)
        {
            ConvoyFlyToMeMsg_85_12 mst = new ConvoyFlyToMeMsg_85_12();
            mst.read(receiveData.GetMemoryStream());

            if (mst.code != 0)
            {
                ErrorCodeManager.ShowError(mst.code);
                return;
            }
        }

        /// <summary>
        /// Posts a help request into chat for every receiver, and also tells the requester that
        /// their request went out.
        /// </summary>
        private void Fun_85_11(global::com.net.interfaces.INetData receiveData)
        {
            ConvoySeekForHelpMsg_85_11 mst = new ConvoySeekForHelpMsg_85_11();
            mst.read(receiveData.GetMemoryStream());

            if (mst.code != 0)
            {
                ErrorCodeManager.ShowError(mst.code);
                return;
            }

            // The format arguments are the link tag, the requester's roleId and a colour code, so
            // the chat line can carry a link tied to that role.
            string content = string.Format(LanguageManager.GetWord("ConvoyControl_200"), "LINK_TAG_CONVOY_HELP", mst.roleId, "[09C600]");
            // Passes the requester's profile fields from the message so the chat entry shows their
            // name, level, vip, icon and chat decorations.
            Singleton<ChatMode>.Instance.AddMsg(mst.roleId, mst.name, mst.sex, mst.job, mst.lvl, mst.vip, content, 3, mst.customIcon, true, mst.chatBeautify, mst.photoFrame, mst.chatBubble);

            // The extra notice appears only when the requester is the local player.
            if (mst.roleId == MeVo.instance.Id)
            {
                MessageManager.Show(LanguageManager.GetWord("ConvoyControl_300"), MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// Uses the cached msg_85_10 object instead of a new one for each packet.
        /// </summary>
        private void Fun_85_10(global::com.net.interfaces.INetData receiveData)
        {
            // Empties robRoles before the read, so the list starts clear for each new packet.
            msg_85_10.robRoles.Clear();
            msg_85_10.read(receiveData.GetMemoryStream());

            // Passes the convoy id, the robbing roles and the robbed times to ConvoyMode.
            Singleton<ConvoyMode>.Instance.UpdateRobData(msg_85_10.id, msg_85_10.robRoles, msg_85_10.times);
        }

        private void Fun_85_1(global::com.net.interfaces.INetData receiveData)
        {
            ConvoyInfoMsg_85_1 msg = new ConvoyInfoMsg_85_1();
            msg.read(receiveData.GetMemoryStream());

            // Hands the whole info message to ConvoyMode, with no result-code check.
            Singleton<ConvoyMode>.Instance.UpdateInfo(msg);
        }

        private void Fun_85_2(global::com.net.interfaces.INetData receiveData)
        {
            ConvoyDoubleStateMsg_85_2 msg = new ConvoyDoubleStateMsg_85_2();
            msg.read(receiveData.GetMemoryStream());

            // Forwards only the double-reward state.
            Singleton<ConvoyMode>.Instance.UpdateDoubleState(msg.state);
        }

        private void Fun_85_3(global::com.net.interfaces.INetData receiveData)
        {
            ConvoyRefreshFairyMsg_85_3 msg = new ConvoyRefreshFairyMsg_85_3();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code == 0)
            {
                // Looks up the refreshed fairy's config by msg.fairy, only to get its name for the
                // notice.
                ConvoyVo vo = BaseDataMgr.instance.GetDataById<ConvoyVo>(msg.fairy);
                MessageManager.Show(string.Format(LanguageManager.GetWord("ConvoyControl_400"), vo.name), MessageManager.ShowType.NORMAL);

                // Updates the mode after the notice. This runs only on code 0.
                Singleton<ConvoyMode>.Instance.UpdateRefreshElf(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_85_4(global::com.net.interfaces.INetData receiveData)
        {
            ConvoyStartMsg_85_4 msg = new ConvoyStartMsg_85_4();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code == 0)
            {
                // On success, ConvoyMode gets the remaining convoy count sent by the server.
                Singleton<ConvoyMode>.Instance.UpdateConvoyStart(msg.restConvoyTimes);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Reply to GiveUp; a nonzero code is shown as an error.
        /// </summary>
        private void Fun_85_5(global::com.net.interfaces.INetData receiveData)
        {
            ConvoyQuitMsg_85_5 mst = new ConvoyQuitMsg_85_5();
            mst.read(receiveData.GetMemoryStream());

            if (mst.code != 0)
            {
                ErrorCodeManager.ShowError(mst.code);
                return;
            }
        }

        /// <summary>
        /// Reply to SubMit; a nonzero code is shown as an error.
        /// </summary>
        private void Fun_85_6(global::com.net.interfaces.INetData receiveData)
        {
            ConvoyCommitMsg_85_6 msg = new ConvoyCommitMsg_85_6();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void Fun_85_8(global::com.net.interfaces.INetData receiveData)
        {
            ConvoyFailMsg_85_8 msg = new ConvoyFailMsg_85_8();
            msg.read(receiveData.GetMemoryStream());

        }

        /// <summary>
        /// Reply to Call; on success the fairy id from the server replaces the current one in
        /// ConvoyMode.
        /// </summary>
        private void Fun_85_9(global::com.net.interfaces.INetData receiveData)
        {
            ConvoyCallMsg_85_9 mst = new ConvoyCallMsg_85_9();
            mst.read(receiveData.GetMemoryStream());

            if (mst.code == 0)
            {
                Singleton<ConvoyMode>.Instance.UpdateElf(mst.fairy);
            }
            else
            {
                ErrorCodeManager.ShowError(mst.code);
            }
        }

        /// <summary>
        /// Sends the 85_9 request; its result arrives in Fun_85_9.
        /// </summary>
        internal void Call()
        {
            MemoryStream stream = Module_85.write_85_9();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 刷新妖精
        /// </summary>
        public void Refresh(bool isAutoBuy = false)
        {
            // The result arrives in Fun_85_3. isAutoBuy is written into the request.
            MemoryStream stream = Module_85.write_85_3(isAutoBuy);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// fairy is the one-based slot number that ConvoyItem computes from its parent object's
        /// name. The result arrives in Fun_85_4.
        /// </summary>
        internal void Convoy(byte fairy)
        {
            MemoryStream stream = Module_85.write_85_4(fairy);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Sends the commit request; Fun_85_6 handles the reply.
        /// </summary>
        internal void SubMit()
        {
            MemoryStream stream = Module_85.write_85_6();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Sends the help request; the server's broadcast is handled in Fun_85_11.
        /// </summary>
        internal void ForHelp()
        {
            MemoryStream stream = Module_85.write_85_11();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Asks to fly to roleId's convoy; the reply arrives in Fun_85_12.
        /// </summary>
        internal void Help(ulong roleId)
        {
            // A request with the local player's own id is never sent.
            if (roleId == MeVo.instance.Id)
            {
                return;
            }

            MemoryStream stream = Module_85.write_85_12(roleId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Sends the quit request; Fun_85_5 handles the reply.
        /// </summary>
        internal void GiveUp()
        {
            MemoryStream stream = Module_85.write_85_5();
            AppNet.gameNet.send(stream);
        }
    }
}
