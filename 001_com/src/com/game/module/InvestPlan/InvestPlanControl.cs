/*
 * Client side of the module 29 messages. NetListener maps server command numbers to Fun_29_xx
 * handlers, and each handler reads its message from the stream and passes the result to
 * InvestPlanMode or shows it. The request methods build a stream with Module_29.write_29_xx and
 * send it on AppNet.gameNet. Several reply handlers close the WaitingView that the list items open
 * on click. buyPlanName carries the bought plan's title from BuyInvestPlan to the purchase reply.
 */
using System.IO;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using com.game.data;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
namespace com.game.module.InvestPlan
{
    class InvestPlanControl : BaseControl<InvestPlanControl>
    {
        /// <summary>
        /// Starts as a localized default. BuyInvestPlan overwrites it with the plan title, and
        /// Fun_29_12 puts it in the success message, so the last purchase sent decides the name
        /// shown.
        /// </summary>
        private string buyPlanName = LanguageManager.GetWord("InvestPlanControl_800");

        /// <summary>
        /// Each command number is bound to its handler here; the handler then runs whenever that
        /// command arrives.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(7435u, Fun_29_11);
            AppNet.main.addCMD(7436u, Fun_29_12);
            AppNet.main.addCMD(7437u, Fun_29_13);
            AppNet.main.addCMD(7438u, Fun_29_14);
            AppNet.main.addCMD(7439u, Fun_29_15);
            AppNet.main.addCMD(7440u, Fun_29_16);
            AppNet.main.addCMD(7454u, Fun_29_30);
            AppNet.main.addCMD(7455u, Fun_29_31);
            AppNet.main.addCMD(7456u, Fun_29_32);
            AppNet.main.addCMD(7457u, Fun_29_33);
            AppNet.main.addCMD(7461u, Fun_29_37);
            AppNet.main.addCMD(7475u, Fun_29_51);
        }

        private void Fun_29_51(INetData data)
        {
            GiftPayRankInfoMsg_29_51 msg = new GiftPayRankInfoMsg_29_51();
            msg.read(data.GetMemoryStream());
            Singleton<InvestPlanMode>.Instance.UpdatePayTopList(msg.list);
        }

        //查询新手计划数据返回
        public void Fun_29_11(INetData data)
        {
            GiftInvestmentPlanInfoMsg_29_11 msg = new GiftInvestmentPlanInfoMsg_29_11();
            msg.read(data.GetMemoryStream());

            // The isUpdate flag is passed through with the info; what it means is left to
            // UpdateInvestInfo.
            Singleton<InvestPlanMode>.Instance.UpdateInvestInfo(msg.isUpdate, msg.info);
        }

        //购买计划返回
        public void Fun_29_12(INetData data)
        {
            GiftBuyInvestmentPlanMsg_29_12 msg = new GiftBuyInvestmentPlanMsg_29_12();
            msg.read(data.GetMemoryStream());
            // The waiting view is closed before the code is checked, so it closes on both success
            // and failure.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // Message is the localized prefix, then the saved plan title, then the localized
                // suffix.
                MessageManager.Show(LanguageManager.GetWord("InvestPlanControl_400") + buyPlanName + LanguageManager.GetWord("InvestPlanControl_500"), MessageManager.ShowType.NORMAL);
            }
        }

        //领取返回
        public void Fun_29_13(INetData data)
        {
            GiftGetInvestmentPlanRewardMsg_29_13 msg = new GiftGetInvestmentPlanRewardMsg_29_13();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // On success only the claimed plan id is forwarded to UpdateInvestInfoByBuy. On
                // failure the error code is shown and the mode is untouched.
                Singleton<InvestPlanMode>.Instance.UpdateInvestInfoByBuy(msg.id);
            }
        }

        //充值活动信息返回
        public void Fun_29_14(INetData data)
        {
            GiftPayActivityInfoMsg_29_14 msg = new GiftPayActivityInfoMsg_29_14();
            msg.read(data.GetMemoryStream());
            Singleton<InvestPlanMode>.Instance.SetPayActivityInfo(msg.info);
        }

        //更新充值活动信息返回
        public void Fun_29_15(INetData data)
        {
            GiftUpdatePayActivityInfoMsg_29_15 msg = new GiftUpdatePayActivityInfoMsg_29_15();
            msg.read(data.GetMemoryStream());
            Singleton<InvestPlanMode>.Instance.UpdatePayActivityInfo(msg.info);
        }

        //领取活动奖励返回
        public void Fun_29_16(INetData data)
        {
            GiftGetPayActivityRewardMsg_29_16 msg = new GiftGetPayActivityRewardMsg_29_16();
            msg.read(data.GetMemoryStream());
            // Unlike the 29_12, 29_13 and 29_32 replies, this handler does not close WaitingView.
            if(msg.code==0)
                Singleton<InvestPlanMode>.Instance.GetPayActivityReward(msg.id, msg.index);
            else
                ErrorCodeManager.ShowError(msg.code);
        }

        /// <summary>
        /// Sends the activity id and reward index. The 29_16 reply returns them to
        /// GetPayActivityReward on success.
        /// </summary>
        public void GetActivitiesReward(uint id, byte index)
        {
            MemoryStream stream = Module_29.write_29_16(id, index);
            AppNet.gameNet.send(stream);
        }

        public void RequestActivitiesInfo()
        {
            MemoryStream stream = Module_29.write_29_14();
            AppNet.gameNet.send(stream);
        }

        //查询新手计划数据
        public void RequestInvestPlanInfo()
        {
            MemoryStream stream = Module_29.write_29_11();
            AppNet.gameNet.send(stream);
        }

        //购买计划
        public void BuyInvestPlan(ushort id)
        {
            MemoryStream stream = Module_29.write_29_12(id);
            AppNet.gameNet.send(stream);

            // The plan row is read by the same id right after sending, and its title is kept so
            // the purchase reply can name the plan.
            var data = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(id);
            //save info
            buyPlanName = data.title;
        }

        //领取奖励
        public void GetInvestPlanReward(ushort id)
        {
            MemoryStream stream = Module_29.write_29_13(id);
            AppNet.gameNet.send(stream);
        }

        //特惠请求好礼信息
        public void RequestHaoliInfo()
        {
            MemoryStream stream = Module_29.write_29_30();
            AppNet.gameNet.send(stream);
        }

        //领取特惠好礼奖励
        public void GetHaoliReward(uint id, byte index)
        {
            MemoryStream stream = Module_29.write_29_32(id, index);
            AppNet.gameNet.send(stream);
        }

        public void Fun_29_30(INetData data)
        {
            GiftSuperGiftInfoMsg_29_30 msg = new GiftSuperGiftInfoMsg_29_30();
            msg.read(data.GetMemoryStream());
            Singleton<InvestPlanMode>.Instance.UpdateHaoliList(msg.info);
        }

        //推送活动新的参加信息
        public void Fun_29_31(INetData data)
        {
            GiftUpdateSuperGiftInfoMsg_29_31 msg = new GiftUpdateSuperGiftInfoMsg_29_31();
            msg.read(data.GetMemoryStream());
            // Pushes one entry's change as id, index, count and state, with no request needed from
            // this side.
            Singleton<InvestPlanMode>.Instance.UpdateHaoliInfo(msg.id, msg.index, msg.count, msg.state);
        }

        //领取好礼结果
        public void Fun_29_32(INetData data)
        {
            GiftGetSuperGiftRewardMsg_29_32 msg = new GiftGetSuperGiftRewardMsg_29_32();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                // The claimed id and index are forwarded only on success; any other code goes to
                // the shared error display.
                Singleton<InvestPlanMode>.Instance.UpdateHaoliReward(msg.id, msg.index);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void Fun_29_33(INetData data)
        {
            GiftUpdateSuperGiftLimitMsg_29_33 msg = new GiftUpdateSuperGiftLimitMsg_29_33();
            msg.read(data.GetMemoryStream());
            Singleton<InvestPlanMode>.Instance.UpdateHaoliLimit(msg.data);
        }

        private void Fun_29_37(INetData data)
        {
            GiftFbShareMsg_29_37 msg = new GiftFbShareMsg_29_37();
            msg.read(data.GetMemoryStream());
            // On success a fixed goods entry is added to the new items alert and the alert is
            // completed. Nonzero codes show nothing.
            if (msg.code == 0)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(100001u, 20u, 0, 0);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            }
        }

        public void GetFacebookReward(byte type)
        {
            MemoryStream stream = Module_29.write_29_37(type);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Requests the list that Fun_29_51 passes to UpdatePayTopList.
        /// </summary>
        public void GetPayTopListInfo()
        {
            MemoryStream stream = Module_29.write_29_51();
            AppNet.gameNet.send(stream);
        }
    }
}
