/*
 * Sends the mark (铭印) requests and handles their replies. NetListener registers one callback per
 * command code on AppNet.main. Each request method builds its message through Module_14 and sends
 * it on AppNet.gameNet. Each Fun_14_x handler reads the reply from the data's memory stream and
 * passes the result to the MarkMode singleton. The summon, ten-summon and recycle handlers first
 * close the waiting view, then on a nonzero code show the error and return, so MarkMode changes
 * only on success. The status query and soul value replies carry no code and are applied directly.
 */
namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    using global::com.game;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.Public.Message;
    using global::com.net;
    using global::com.net.interfaces;
    using Proto;

    /// <summary>
    /// 铭印控制器
    /// </summary>
    internal class MarkControl : BaseControl<MarkControl>
    {
        /// <summary>
        /// 网络消息监听
        /// </summary>
        protected override void NetListener()
        {
            // 铭印状态查询
            AppNet.main.addCMD(0x0e0d, new NetMsgCallback(Fun_14_13));
            // 铭印召唤
            AppNet.main.addCMD(0x0e0e, new NetMsgCallback(Fun_14_14));
            // 铭印回收
            AppNet.main.addCMD(0x0e0f, new NetMsgCallback(Fun_14_15));
            // 铭印镶嵌
            AppNet.main.addCMD(0x0e10, new NetMsgCallback(Fun_14_16));
            // 铭印升级
            AppNet.main.addCMD(0x0e11, new NetMsgCallback(Fun_14_17));
            // 唤力值更新
            AppNet.main.addCMD(0x0e12, new NetMsgCallback(Fun_14_18));
            // 铭印十次召唤请求
            AppNet.main.addCMD(0x0e1e, new NetMsgCallback(Fun_14_30));
        }

        #region 请求

        /// <summary>
        /// 铭印状态查询
        /// </summary>
        public void request13(uint id = 0)
        {
            // When the caller passes no id it defaults to 0, and the value goes unchanged to
            // write_14_13.
            var ms = Module_14.write_14_13(id);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 铭印召唤
        /// </summary>
        public void request14(uint id)
        {
            var ms = Module_14.write_14_14(id);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 铭印回收
        /// </summary>
        public void request15(uint id)
        {
            var ms = Module_14.write_14_15(id);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 铭印镶嵌
        /// </summary>
        public void request16(uint id, byte pos)
        {
            // pos is a byte slot index sent along with the mark id; the upgrade request below
            // sends the same id and pos pair.
            var ms = Module_14.write_14_16(id, pos);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 铭印升级
        /// </summary>
        public void request17(uint id, byte pos)
        {
            var ms = Module_14.write_14_17(id, pos);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 召唤铭印十次
        /// </summary>
        /// <param name="id"></param>
        public void ReqSmeltCallMarkTen(uint id)
        {
            // This sends a single request; its reply arrives at the 0x0e1e handler Fun_14_30, not
            // at Fun_14_14.
            var ms = Module_14.write_14_30(id);
            AppNet.gameNet.send(ms);
        }

        #endregion

        #region 接收
        /// <summary>
        /// 铭印状态查询回补
        /// </summary>
        private void Fun_14_13(INetData data)
        {
            SmeltMarksMsg_14_13 smeltmarks = new SmeltMarksMsg_14_13();
            // The status reply has no result code, so its contents go straight to MarkMode, which
            // replaces its mark list, remaining free count and price.
            smeltmarks.read(data.GetMemoryStream());
            Singleton<MarkMode>.Instance.updateMarksInfo(smeltmarks);
        }

        /// <summary>
        /// 铭印召唤回补
        /// </summary>
        private void Fun_14_14(INetData data)
        {
            SmeltCallMarkMsg_14_14 smeltcallmark = new SmeltCallMarkMsg_14_14();
            smeltcallmark.read(data.GetMemoryStream());

            // The view is closed before the code check, so it closes on failure as well as on
            // success.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();//请求回来关闭等待界面

            if (smeltcallmark.code != 0)
            {
                ErrorCodeManager.ShowError(smeltcallmark.code);
                // On failure MarkView's updateCallback is cleared before returning, and MarkMode
                // is left untouched.
                Singleton<MarkView>.Instance.updateCallback = null;
                return;
            }
            // id is the mark that was used up and markId is the one received; MarkMode removes the
            // first and adds the second only when markId is nonzero.
            Singleton<MarkMode>.Instance.summomMarkSucced(smeltcallmark.id, smeltcallmark.markId, smeltcallmark.remainTime, smeltcallmark.price);
        }
        /// <summary>
        /// 召唤铭印十次回补
        /// </summary>
        private void Fun_14_30(INetData data)
        {
            SmeltCallMarkTenMsg_14_30 smeltcallMarkTen = new SmeltCallMarkTenMsg_14_30();
            smeltcallMarkTen.read(data.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();//请求回来关闭等待界面
            if (smeltcallMarkTen.code != 0)
            {
                ErrorCodeManager.ShowError(smeltcallMarkTen.code);
                Singleton<MarkView>.Instance.updateCallback = null;
                return;
            }

            // The ten-summon reply goes through the same single-summon update, so only the one id
            // and markId pair in the message reaches the list.
            Singleton<MarkMode>.Instance.summomMarkSucced(smeltcallMarkTen.id, smeltcallMarkTen.markId, smeltcallMarkTen.remainTime, smeltcallMarkTen.price);

            // The notice appears only on success; its text is a localized fragment, the time
            // field, a second fragment and markSoul, joined with no separators added here.
            MessageManager.Show(LanguageManager.GetWord("MarkControl_100") + smeltcallMarkTen.time + LanguageManager.GetWord("MarkControl_200") + smeltcallMarkTen.markSoul, MessageManager.ShowType.NORMAL);
        }

        /// <summary>
        /// 铭印回收回补
        /// </summary>
        private void Fun_14_15(INetData data)
        {
            SmeltRecycleMarkMsg_14_15 smeltRecycleMark = new SmeltRecycleMarkMsg_14_15();
            smeltRecycleMark.read(data.GetMemoryStream());

            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();//请求回来关闭等待界面

            if (smeltRecycleMark.code != 0)
            {
                ErrorCodeManager.ShowError(smeltRecycleMark.code);
                return;
            }
            // A recycle only removes the mark from the unembedded list; nothing is added.
            Singleton<MarkMode>.Instance.recycleMarkSucced(smeltRecycleMark.id);
        }

        /// <summary>
        /// 铭印镶嵌回补
        /// </summary>
        private void Fun_14_16(INetData data)
        {
            SmeltInlayMarkMsg_14_16 sInlayMarkMsg = new SmeltInlayMarkMsg_14_16();
            sInlayMarkMsg.read(data.GetMemoryStream());

            // Unlike the summon and recycle replies, the inlay and upgrade replies do not close
            // the waiting view.
            if (sInlayMarkMsg.code != 0)
            {
                ErrorCodeManager.ShowError(sInlayMarkMsg.code);
                return;
            }
            // The whole message is passed on, but MarkMode only uses its id to drop the inlaid
            // mark from the unembedded list.
            Singleton<MarkMode>.Instance.embedSucced(sInlayMarkMsg);
        }

        /// <summary>
        /// 铭印升级回补
        /// </summary>
        private void Fun_14_17(INetData data)
        {
            SmeltUpgradeMarkMsg_14_17 sUpgradeMarkMsg = new SmeltUpgradeMarkMsg_14_17();
            sUpgradeMarkMsg.read(data.GetMemoryStream());

            if (sUpgradeMarkMsg.code != 0)
            {
                ErrorCodeManager.ShowError(sUpgradeMarkMsg.code);
                return;
            }

            // The upgrade reply carries nothing MarkMode reads; it only raises refresh code 13.
            Singleton<MarkMode>.Instance.markUpSucced();
        }

        /// <summary>
        /// 唤力值变更
        /// </summary>
        private void Fun_14_18(INetData data)
        {
            SmeltSoulMsg_14_18 sSoul = new SmeltSoulMsg_14_18();
            sSoul.read(data.GetMemoryStream());

            // There is no code check, so every soul message overwrites the stored value and raises
            // code 18.
            Singleton<MarkMode>.Instance.setWakanValue(sSoul.soul);
        }
        #endregion
    }
}
