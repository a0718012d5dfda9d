/*
 * Keeps the client's free-for-all PVP mode in step with the server: request methods build protocol
 * 59 packets through Module_59 and send them, and the private Func_59_* handlers registered in
 * NetListener decode the replies. Replies are written into the shared PVPLuanDouMode singleton
 * (rank pages, own info, live battle record, title, activity end time). The matching numeric code
 * is then passed to DataUpdate so views can refresh. Some handlers open or close views directly
 * (waiting, matching, record, reward popup). Battle updates (59_6) only apply after a full record
 * (59_5) has been stored, and reward claims rely on selfInfo from 59_3.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game.utils;
using Proto;
using com.game.module.SystemData;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.data;
using com.game.manager;
using com.net.interfaces;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouControl : BaseControl<PVPLuanDouControl>
    {
        /// <summary>
        /// Registers each handler for its command id and then asks for the activity state at once,
        /// so the mode knows whether the event is running without waiting for user action.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(15105, Func_59_1);
            AppNet.main.addCMD(15106, Func_59_2);
            AppNet.main.addCMD(15107, Func_59_3);
            AppNet.main.addCMD(15108, Func_59_4);
            AppNet.main.addCMD(15109, Func_59_5);
            AppNet.main.addCMD(15110, Func_59_6);

            AppNet.main.addCMD(15114, Func_59_10);
            AppNet.main.addCMD(15115, Func_59_11);
            AppNet.main.addCMD(15116, Func_59_12);

            RequestActivityState();
        }

        public void RequestActivityState()
        {
            MemoryStream stream = Module_59.write_59_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// A state of 1 means the event is open: msg.time is added in seconds to the current server
        /// time to give the end date. Any other state sets the end date to now, so IsActivityTime
        /// turns false. It also closes the matching view and raises LUANDOU_EXIT (1005).
        /// </summary>
        private void Func_59_1(INetData data)
        {
            PvpLdStateMsg_59_1 msg = new PvpLdStateMsg_59_1();
            msg.read(data.GetMemoryStream());

            DateTime Today = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            if(msg.state == 1)
            {
                // Going through the mode's ShowTips setter also refreshes activity button 99.
                Singleton<PVPLuanDouMode>.Instance.ShowTips = true;
                Today = Today.AddSeconds(msg.time);
                Singleton<PVPLuanDouMode>.Instance.ActOverDate = Today;

                if(msg.state == 1)
                {
                    Singleton<Experience.ExperienceMode>.Instance.OpenActivityOpenHintView(99);
                }
            }
            else
            {
                Singleton<PVPLuanDouMode>.Instance.ActOverDate  = Today;
                Singleton<PVPLuanDouMode>.Instance.ShowTips     = false;
                Singleton<MatchingView>.Instance.CloseView();

                Singleton<PVPLuanDouMode>.Instance.DataUpdate(1005);
            }
        }

        /// <summary>
        /// Pages are requested one ahead of RankCurrPage, which starts at 0, so the first call asks
        /// for page 1. The waiting view stays open until Func_59_2 closes it.
        /// </summary>
        public void RequestRankList()
        {
            MemoryStream stream = Module_59.write_59_2((byte)(Singleton<PVPLuanDouMode>.Instance.RankCurrPage + 1));
            AppNet.gameNet.send(stream);

            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
        }

        private void Func_59_2(INetData data)
        {
            PvpLdRankMsg_59_2 msg = new PvpLdRankMsg_59_2();
            msg.read(data.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            // Page 1 resets the list so a fresh first request does not stack on older pages. The
            // clear happens before the page > sum check, so an empty result still leaves the list
            // empty.
            if(msg.page == 1)
            {
                Singleton<PVPLuanDouMode>.Instance.rankList.Clear();
            }
            // A page past the total adds nothing and leaves RankCurrPage unchanged, so the next
            // request asks for the same page again.
            if(msg.page > msg.sum)
            {
                return;
            }

            Singleton<PVPLuanDouMode>.Instance.rankList.AddRange(msg.rank);
            Singleton<PVPLuanDouMode>.Instance.RankPageMax      = msg.sum;
            Singleton<PVPLuanDouMode>.Instance.RankCurrPage     = msg.page;
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(1000);
        }

        public void RequestSelfInfo()
        {
            MemoryStream stream = Module_59.write_59_3();
            AppNet.gameNet.send(stream);
        }

        private void Func_59_3(INetData data)
        {
            PvpLdSelfInfoMsg_59_3 msg = new PvpLdSelfInfoMsg_59_3();
            msg.read(data.GetMemoryStream());
            // The whole message is kept as selfInfo; GetSelfRankInfo and Func_59_12 read from it
            // later.
            Singleton<PVPLuanDouMode>.Instance.selfInfo = msg;

            Singleton<PVPLuanDouMode>.Instance.DataUpdate(1002);
        }

        private void Func_59_4(INetData data)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            PvpLdRecordMsg_59_4 msg = new PvpLdRecordMsg_59_4();
            msg.read(data.GetMemoryStream());
            Singleton<PvpLdRecordView>.Instance.OpenView(msg);
        }

        private void Func_59_5(INetData data)
        {
            PvpLdRealRecordMsg_59_5 msg = new PvpLdRealRecordMsg_59_5();
            msg.read(data.GetMemoryStream());
            // Replaces the stored battle record; Func_59_6 later patches this same object in
            // place.
            Singleton<PVPLuanDouMode>.Instance.battleInfo = msg;
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(1003);
        }

        /// <summary>
        /// Applies incremental changes to the record stored by Func_59_5 and is ignored until that
        /// record exists. Each entry's type picks the field to overwrite, and types outside 1 to 7
        /// are skipped. UPDATE_BATTLE_INFO is raised once after all entries.
        /// </summary>
        private void Func_59_6(INetData data)
        {
            PvpLdRecordUpdateMsg_59_6 msg = new PvpLdRecordUpdateMsg_59_6();
            msg.read(data.GetMemoryStream());
            PvpLdRealRecordMsg_59_5 old = Singleton<PVPLuanDouMode>.Instance.battleInfo;

            if (old == null) { return; }
            // 逻辑处理部分
            foreach (var item in msg.info)
            {
                switch (item.type)
                {
                    case 1:
                        old.kill = item.val;
                        break;
                    case 2:
                        old.assist = item.val;
                        break;
                    case 3:
                        old.dead = item.val;
                        break;
                    case 4:
                        // Values above 255 are truncated by the byte cast.
                        old.roleNum = (byte)item.val;
                        break;
                    case 5:
                        Singleton<PVPLuanDouMode>.Instance.MyTitle = item.val;
                        Singleton<PVPLuanDouMode>.Instance.DataUpdate(1004);
                        break;
                    case 6:
                        // The gain is shown before the overwrite, e.g. score 100 updated to 130
                        // displays the word followed by 30.
                        Public.Message.MessageManager.Show(LanguageManager.GetWord("PVPLuanDouControl_100") + (item.val - old.score), Public.Message.MessageManager.ShowType.NORMAL);
                        old.score = item.val;
                        break;
                    case 7:
                        // A message appears only when the value rises; a drop is stored silently.
                        if (item.val > old.hurtAdd)
                        {
                            Public.Message.MessageManager.Show(LanguageManager.GetWord("PVPLuanDouControl_200") + (item.val - old.hurtAdd) + LanguageManager.GetWord("PVPLuanDouControl_300"), Public.Message.MessageManager.ShowType.NORMAL);
                        }
                        old.hurtAdd = item.val;
                        break;
                }
            }
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(1003);
        }

        public void StartMatchTos()
        {
            MemoryStream stream = Module_59.write_59_10();
            AppNet.gameNet.send(stream);
        }
        public void RequestTodayLog()
        {
            MemoryStream stream = Module_59.write_59_4();
            AppNet.gameNet.send(stream);
        }
        private void Func_59_10(INetData data)
        {
            PvpLdStartMatchMsg_59_10 msg = new PvpLdStartMatchMsg_59_10();
            msg.read(data.GetMemoryStream());

            // Code 5903 shows msg.cd before a localized word instead of the generic error text.
            // Every other nonzero code goes to ErrorCodeManager.
            if (msg.code != 0)
            {
                if (msg.code == 5903)
                {
                    Public.Message.MessageManager.Show("" + msg.cd + LanguageManager.GetWord("PVPLuanDouControl_400"), Public.Message.MessageManager.ShowType.NORMAL);
                    return;
                }

                Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Already inside the free-for-all map, so no matching view is opened.
            if (MapParser.Instance.IsLuanDou)
                return;

            // The callback passed to the matching view closes it and sends a cancel request, so
            // leaving the view also leaves the queue.
            Singleton<MatchingView>.Instance.OpenView(() => {
                Singleton<MatchingView>.Instance.CloseView();

                CancelMatchTos();
            });
        }

        public void CancelMatchTos()
        {
            MemoryStream stream = Module_59.write_59_11();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Only failures are acted on; a successful cancel needs no client change here.
        /// </summary>
        private void Func_59_11(INetData data)
        {
            PvpLdCancelMatchMsg_59_11 msg = new PvpLdCancelMatchMsg_59_11();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        public void GetRewardTos(System.Collections.Generic.List<ushort> ids)
        {
            MemoryStream stream = Module_59.write_59_12(ids);
            AppNet.gameNet.send(stream);
        }
        private void Func_59_12(INetData data)
        {
            PvpLdGetRewardMsg_59_12 msg = new PvpLdGetRewardMsg_59_12();
            msg.read(data.GetMemoryStream());

            if(msg.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // 飘窗处理
            foreach (uint item in msg.id)
            {
                SysLuandouGoalRewardVo vo = BaseDataMgr.instance.GetDataById<SysLuandouGoalRewardVo>(item);
                int[] rewards = StringUtils.GetStringToInt(vo.reward);
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods((uint)rewards[0], (uint)rewards[1], 0, 0);
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);

            // Requires selfInfo to have been set by a 59_3 reply. The claimed ids are appended to
            // rewardState before UPDATE_SELF_INFO lets views refresh.
            Singleton<PVPLuanDouMode>.Instance.selfInfo.rewardState.AddRange(msg.id);
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(1002);
        }
    }
}
