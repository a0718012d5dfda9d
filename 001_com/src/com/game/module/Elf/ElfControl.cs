/*
 * Routes the elf-related server messages of group 110 and sends the matching requests. NetListener
 * binds nineteen command ids to Fun_110_n handlers. Each handler reads the payload into its
 * message class; where the message carries a result code, a non-zero code shows the error and
 * usually stops there, otherwise the data goes to an ElfMode update method. The Send_110_n methods
 * build request bytes with Module_110 and write them to gameNet. Send_110_12 and Send_110_13 open
 * the shared WaitingView, which the matching replies close whatever their code; Send_110_15
 * records its id in ElfMode before sending.
 */
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using System.Collections.Generic;

namespace Com.Game.Module.Elf
{
    /// <summary>
    /// Singleton controller; main, used for command registration, and gameNet, used for sending,
    /// come from the BaseControl base, since neither is declared here.
    /// </summary>
    class ElfControl : BaseControl<ElfControl>
    {
        /// <summary>
        /// Binds each command id to its handler through main.addCMD; a handler runs only for the id
        /// it is registered under.
        /// </summary>
        protected override void NetListener()
        {
            // Each id is 110 * 256 plus the message number, so 28161 = 110 * 256 + 1 reaches
            // Fun_110_1 and 28179 = 110 * 256 + 19 reaches Fun_110_19; a new message in this group
            // needs both its id here and its handler.
            main.addCMD(28161u, Fun_110_1);
            main.addCMD(28162u, Fun_110_2);
            main.addCMD(28163u, Fun_110_3);
            main.addCMD(28164u, Fun_110_4);
            main.addCMD(28165u, Fun_110_5);
            main.addCMD(28166u, Fun_110_6);
            main.addCMD(28167u, Fun_110_7);
            main.addCMD(28168u, Fun_110_8);
            main.addCMD(28169u, Fun_110_9);
            main.addCMD(28170u, Fun_110_10);
            main.addCMD(28171u, Fun_110_11);
            main.addCMD(28172u, Fun_110_12);
            main.addCMD(28173u, Fun_110_13);
            main.addCMD(28174u, Fun_110_14);
            main.addCMD(28175u, Fun_110_15);
            main.addCMD(28176u, Fun_110_16);
            main.addCMD(28177u, Fun_110_17);
            main.addCMD(28178u, Fun_110_18);
            main.addCMD(28179u, Fun_110_19);
        }
        #region 协议
        #region Fun
        /// <summary>
        /// Team info reply: read without any result code check and handed straight to
        /// ElfMode.UpdateElfGroup.
        /// </summary>
        private void Fun_110_1(INetData data)
        {
            ElfTeamInfoMsg_110_1 msg = new ElfTeamInfoMsg_110_1();
            msg.read(data.GetMemoryStream());
            ElfMode.Instance.UpdateElfGroup(msg);
        }
        /// <summary>
        /// The store list is refreshed from three replies, this one, 110_6 and 110_9, each through
        /// an UpdateElfStoreList overload taking its own message type.
        /// </summary>
        private void Fun_110_2(INetData data)
        {
            ElfStoreInfoMsg_110_2 msg = new ElfStoreInfoMsg_110_2();
            msg.read(data.GetMemoryStream());
            ElfMode.Instance.UpdateElfStoreList(msg);
        }
        private void Fun_110_3(INetData data)
        {
            ElfLvlUpMsg_110_3 msg = new ElfLvlUpMsg_110_3();
            msg.read(data.GetMemoryStream());
            // A non-zero code means the level up was refused; the error is shown and the early
            // return leaves ElfMode untouched.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            ElfMode.Instance.UpdateElfLvl(msg);
        }
        private void Fun_110_4(INetData data)
        {
            ElfAdvanceMsg_110_4 msg = new ElfAdvanceMsg_110_4();
            msg.read(data.GetMemoryStream());
            // The advance reply here and the star reply in 110_5 have no code check, so every such
            // reply reaches ElfMode.
            ElfMode.Instance.UpdateElfAdvance(msg);
        }
        private void Fun_110_5(INetData data)
        {
            ElfUpgradeStarMsg_110_5 msg = new ElfUpgradeStarMsg_110_5();
            msg.read(data.GetMemoryStream());
            ElfMode.Instance.UpdateElfStar(msg);
        }
        private void Fun_110_6(INetData data)
        {
            ElfDeleteMsg_110_6 msg = new ElfDeleteMsg_110_6();
            msg.read(data.GetMemoryStream());
            ElfMode.Instance.UpdateElfStoreList(msg);
        }
        private void Fun_110_7(INetData data)
        {
            ElfActiveMsg_110_7 msg = new ElfActiveMsg_110_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Passes the whole message for a single activation; the batch reply in 110_13 calls
            // the parameterless UpdateElfActive instead.
            ElfMode.Instance.UpdateElfActive(msg);
        }
        private void Fun_110_8(INetData data)
        {
            ElfGenerateMsg_110_8 msg = new ElfGenerateMsg_110_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                ElfMode.Instance.UpdateElfGenerate();
            }

            // Runs after both branches, so the waiting overlay closes on success and on error
            // alike; moving it into the else would leave it open after a failed generate.
            Waiting.WaitingView.Instance.CloseView();
        }
        private void Fun_110_9(INetData data)
        {
            ElfUpdateMsg_110_9 msg = new ElfUpdateMsg_110_9();
            msg.read(data.GetMemoryStream());
            ElfMode.Instance.UpdateElfStoreList(msg);
        }
        private void Fun_110_10(INetData data)
        {
            ElfPutonEquipMsg_110_10 msg = new ElfPutonEquipMsg_110_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On a successful equip only the tip view is closed; the reply is not passed to
            // ElfMode.
            ElfEquipTipView.Instance.CloseView();
        }
        private void Fun_110_11(INetData data)
        {
            ElfPutoffEquipMsg_110_11 msg = new ElfPutoffEquipMsg_110_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Mirrors 110_10: on failure the tip view stays open and the error is shown instead.
            ElfEquipTipView.Instance.CloseView();
        }
        private void Fun_110_12(INetData data)
        {
            ElfDestroyMsg_110_12 msg = new ElfDestroyMsg_110_12();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // Takes no message data; a zero code alone triggers the update after a batch
                // release.
                ElfMode.Instance.UpdateElfDestory();
            }

            // Closes the overlay opened in Send_110_12 on success or error; inside the else a
            // failed release would leave it up.
            WaitingView.Instance.CloseView();
        }
        private void Fun_110_13(INetData data)
        {
            ElfBatchActiveMsg_110_13 msg = new ElfBatchActiveMsg_110_13();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // No message is handed on for the batch result, so the parameterless overload is
                // used.
                ElfMode.Instance.UpdateElfActive();
            }

            // Closes the overlay opened by Send_110_13 regardless of the code.
            Waiting.WaitingView.Instance.CloseView();
        }
        private void Fun_110_14(INetData data)
        {
            ElfEarnListMsg_110_14 msg = new ElfEarnListMsg_110_14();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The earnings list reply is passed whole, but only when its code is zero.
            ElfMode.Instance.UpdateEarnList(msg);
        }
        private void Fun_110_15(INetData data)
        {
            ElfFigureMsg_110_15 msg = new ElfFigureMsg_110_15();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // No message is passed; the one request detail held on the client is ElfMode.elfID,
            // set by Send_110_15 before that request goes out.
            ElfMode.Instance.UpdateElfFIGURE();
        }
        private void Fun_110_16(INetData data)
        {
            ElfSoulMsg_110_16 msg = new ElfSoulMsg_110_16();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            ElfMode.Instance.UpdateElfSOUL();
        }
        private void Fun_110_17(INetData data)
        {
            ElfCombineMsg_110_17 msg = new ElfCombineMsg_110_17();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Unlike the figure and soul replies, the combine reply hands its full message to
            // ElfMode.
            ElfMode.Instance.UpdateElfCOMBINE(msg);
        }
        private void Fun_110_18(INetData data)
        {
            ElfSkillListMsg_110_18 msg = new ElfSkillListMsg_110_18();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            ElfMode.Instance.UpdateSkillList(msg);
        }
        private void Fun_110_19(INetData data)
        {
            ElfSkillOnMsg_110_19 msg = new ElfSkillOnMsg_110_19();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // A refused skill toggle returns before UpdateSkillOn, so ElfMode keeps its previous
            // state.
            ElfMode.Instance.UpdateSkillOn(msg);
        }
        #endregion
        #region Send
        public void Send_110_1()
        {
            // Team info request with no fields; its answer arrives as 110_1.
            var bytes = Module_110.write_110_1();
            gameNet.send(bytes);
        }
        /// <summary>
        /// 仓库列表
        /// </summary>
        /// <param name="qlty"></param>
        public void Send_110_2(byte qlty)
        {
            // qlty is written as a single byte; Send_110_16 calls this with 0.
            var bytes = Module_110.write_110_2(qlty);
            gameNet.send(bytes);
        }
        /// <summary>
        /// 精灵升级（0 标识修炼 -1 标识一键修炼）
        /// </summary>
        /// <param name="id"></param>
        /// <param name="list"></param>
        public void Send_110_3(uint id, List<PCustomDataType.PKeyValue> list)
        {
            // id and the key-value list are passed to Module_110 as given; success is applied only
            // when the 110_3 reply has a zero code.
            var bytes = Module_110.write_110_3(id, list);
            gameNet.send(bytes);
        }
        /// <summary>
        /// 进化升级
        /// </summary>
        /// <param name="id"></param>
        /// <param name="eatId"></param>
        public void Send_110_4(uint id, List<uint> eatId)
        {
            // eatId is passed as given; the 110_4 reply updates ElfMode without a code check.
            var bytes = Module_110.write_110_4(id, eatId);
            gameNet.send(bytes);
        }
        /// <summary>
        /// 精灵升星
        /// </summary>
        /// <param name="id"></param>
        public void Send_110_5(uint id)
        {
            var bytes = Module_110.write_110_5(id);
            gameNet.send(bytes);
        }
        /// <summary>
        /// 图鉴操作
        /// opt:1备战，2取消备战
        /// </summary>
        /// <param name="id"></param>
        /// <param name="opt"></param>
        /// <param name="pos"></param>
        public void Send_110_7(uint id, byte opt, byte pos)
        {
            // opt and pos are written as single bytes; the 110_7 reply applies the change only on
            // a zero code.
            var bytes = Module_110.write_110_7(id, opt, pos);
            gameNet.send(bytes);
        }
        /// <summary>
        /// 精灵产生
        /// </summary>
        /// <param name="id"></param>
        public void Send_110_8(ushort id)
        {
            // Its reply handler, Fun_110_8, closes WaitingView in every case.
            var bytes = Module_110.write_110_8(id);
            gameNet.send(bytes);
        }
        /// <summary>
        /// 穿戴装备
        /// </summary>
        /// <param name="elfId">穿戴装备的精灵id</param>
        /// <param name="goodsId">装备唯一id</param>
        public void Send_110_10(ushort elfId, uint goodsId)
        {
            // Sending changes nothing locally; a successful 110_10 reply only closes
            // ElfEquipTipView.
            var bytes = Module_110.write_110_10(elfId, goodsId);
            gameNet.send(bytes);
        }
        /// <summary>
        /// 脱下装备
        /// </summary>
        /// <param name="elfId"></param>
        /// <param name="pos">装备位置</param>
        public void Send_110_11(ushort elfId, byte pos)
        {
            // pos selects the slot to clear; the 110_11 reply, like 110_10, closes the tip view on
            // success.
            var bytes = Module_110.write_110_11(elfId, pos);
            gameNet.send(bytes);
        }
        /// <summary>
        /// 批量放生
        /// </summary>
        /// <param name="elfList"></param>
        public void Send_110_12(List<uint> elfList)
        {
            var bytes = Module_110.write_110_12(elfList);
            gameNet.send(bytes);
            // Opened after sending so the overlay covers the wait for the 110_12 reply, which
            // closes it.
            WaitingView.Instance.OpenView();
        }
        /// <summary>
        /// 批量图鉴操作
        /// </summary>
        /// <param name="elfList"></param>
        public void Send_110_13(List<PCustomDataType.PKeyValue> elfList)
        {
            var bytes = Module_110.write_110_13(elfList);
            gameNet.send(bytes);
            // Same pairing as the release request: the 110_13 reply closes this overlay.
            WaitingView.Instance.OpenView();
        }
        /// <summary>
        /// 收益信息获取
        /// </summary>
        public void Send_110_14()
        {
            var bytes = Module_110.write_110_14();
            // No fields; the 110_14 reply delivers the earnings list.
            gameNet.send(bytes);
        }
        /// <summary>
        /// 图鉴成就技能开启
        /// </summary>
        /// <param name="elfID">图鉴ID</param>
        public void Send_110_15(uint elfID)
        {
            var bytes = Module_110.write_110_15(elfID);
            // Stored before sending so ElfMode already holds the id when the 110_15 reply is
            // handled; the assignment stays even if that reply reports an error.
            Singleton<ElfMode>.Instance.elfID = elfID;
            gameNet.send(bytes);
        }
        /// <summary>
        /// 精灵之魂附体技能
        /// </summary>
        /// <param name="id"></param>
        /// <param name="list"></param>
        public void Send_110_16(uint id, List<PCustomDataType.PKeyValue> list)
        {
            var bytes = Module_110.write_110_16(id, list);
            gameNet.send(bytes);
            // Right after the soul request, a store list request with qlty 0 is sent, so a 110_2
            // reply refreshes the store list through UpdateElfStoreList.
            Singleton<ElfControl>.Instance.Send_110_2(0);
        }
        /// <summary>
        /// 精灵组合技能
        /// </summary>
        /// <param name="list"></param>
        public void Send_110_17(List<uint> list)
        {
            var bytes = Module_110.write_110_17(list);
            // The list of ids is written as given; the 110_17 reply passes its full message to
            // ElfMode on success.
            gameNet.send(bytes);
        }
        /// <summary>
        /// 技能列表获取
        /// </summary>
        public void Send_110_18()
        {
            var bytes = Module_110.write_110_18();
            // No fields; the 110_18 reply delivers the skill list.
            gameNet.send(bytes);
        }
        /// <summary>
        /// 技能开启状态修改
        /// </summary>
        /// <param name="skillId"></param>
        public void Send_110_19(uint skillId)
        {
            var bytes = Module_110.write_110_19(skillId);
            // Sends only the skill id; the 110_19 reply updates ElfMode.UpdateSkillOn when its
            // code is zero.
            gameNet.send(bytes);
        }
        #endregion
        #endregion
    }
}
