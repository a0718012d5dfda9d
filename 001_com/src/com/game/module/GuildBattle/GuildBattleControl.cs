/*
 * Client-side controller for the guild war feature, speaking protocol 55 with the game server.
 * Request methods build a packet with Module_55 and send it on AppNet.gameNet. Replies and server
 * pushes arrive at the Func_55_n handlers, which decode a typed message from the packet stream and
 * pass its fields to the GuildBattleMode singleton, a view, or the message and error managers.
 * Requests and replies share a subcommand number; for example, StartMatch sends 55-4 and Func_55_4
 * handles the answer. StartMatch and GetReward open the waiting view, and the matching reply
 * handler closes it.
 */
using System.Collections.Generic;
using System.IO;
using Proto;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.Role;
using com.net;
using com.net.interfaces;
using PCustomDataType;

namespace com.game.module.GuildBattle
{
    /// <summary>
    /// The handlers below are private and run only after NetListener has bound them to their
    /// command ids.
    /// </summary>
    public class GuildBattleControl: BaseControl<GuildBattleControl> {

		/// <summary>
		/// The ids run in order, so subcommand n is registered at 14080 + n. For example, 55-16 is
		/// 14096, which is why GiveCollect's reply reaches Func_55_16.
		/// </summary>
		protected override void NetListener()
		{
			// Command ids 14081 to 14100 map to protocol 55 subcommands 1 to 20 (14081 is 55-1,
			// 14100 is 55-20).
			AppNet.main.addCMD(14081u, Func_55_1);
			AppNet.main.addCMD(14082u, Func_55_2);
			AppNet.main.addCMD(14083u, Func_55_3);
			AppNet.main.addCMD(14084u, Func_55_4);
			AppNet.main.addCMD(14085u, Func_55_5);
			AppNet.main.addCMD(14086u, Func_55_6);
			AppNet.main.addCMD(14087u, Func_55_7);
			AppNet.main.addCMD(14088u, Func_55_8);
			AppNet.main.addCMD(14089u, Func_55_9);
			AppNet.main.addCMD(14090u, Func_55_10);
			AppNet.main.addCMD(14091u, Func_55_11);
			AppNet.main.addCMD(14092u, Func_55_12);
			AppNet.main.addCMD(14093u, Func_55_13);
			AppNet.main.addCMD(14094u, Func_55_14);
			AppNet.main.addCMD(14095u, Func_55_15);
			AppNet.main.addCMD(14096u, Func_55_16);
			AppNet.main.addCMD(14097u, Func_55_17);
			AppNet.main.addCMD(14098u, Func_55_18);
			AppNet.main.addCMD(14099u, Func_55_19);
			AppNet.main.addCMD(14100u, Func_55_20);
        }

        /// <summary>
        /// 公会战开始或者结束
        /// </summary>
        /// <param name="receiveData"></param>
        private void Func_55_1(INetData receiveData)
        {
            GuildWarStateMsg_55_1 msg = new GuildWarStateMsg_55_1();
            msg.read(receiveData.GetMemoryStream());
            // Only state 5 turns this off, so an end of phase 2 updates the battle state without
            // the usual message.
            bool isShowMessage=true;

            // The server state is mapped to a phase number for GuildBattleMode. State 1 starts
            // phase 1. State 2 stores the round and then ends phase 1. States 3 and 4 both start
            // phase 2. State 5 ends phase 2. For example, state 4 with time t calls BattleStart(2,
            // t) and then OnGuildBattleChange(true).
            if(msg.state==1)
            {
                Singleton<GuildBattleMode>.Instance.BattleStart(1,msg.time);
            }
            else if(msg.state==2)
            {
                Singleton<GuildBattleMode>.Instance.UpdateRound(msg.round);
                Singleton<GuildBattleMode>.Instance.BattleEnd(1);
            }
            else if (msg.state == 3 || msg.state == 4)
            {
                Singleton<GuildBattleMode>.Instance.BattleStart(2, msg.time);
            }
            else if (msg.state == 5)
            {
                isShowMessage = false;
                Singleton<GuildBattleMode>.Instance.BattleEnd(2);
            }

            // These two calls run for every state, including values no branch matches. An unknown
            // state therefore still triggers a change notification that shows the message and
            // refreshes canJoin.
            Singleton<GuildBattleMode>.Instance.OnGuildBattleChange(isShowMessage);
            Singleton<GuildBattleMode>.Instance.UpdateCanJoin(msg.canJoin);
        }

        /// <summary>
        /// 击杀玩家得积分
        /// </summary>
        /// <param name="data"></param>
        private void Func_55_20(INetData data)
        {
            GuildWarKillTipsMsg_55_20 msg = new GuildWarKillTipsMsg_55_20();
            msg.read(data.GetMemoryStream());

            // The score earned for the kill is appended to the localized tip text.
            MessageManager.Show(LanguageManager.GetWord("GuildBattleControl_700") + msg.score, MessageManager.ShowType.NORMAL);
        }

        #region 公会战领取采集奖励

        /// <summary>
        /// 公会战领取采集奖励
        /// </summary>
        public void GiveCollect()
        {
            // The request takes no arguments, and its reply is handled by Func_55_16.
            MemoryStream stream = Module_55.write_55_16();
            AppNet.gameNet.send(stream);
        }

        private void Func_55_16(INetData data)
        {
            GuildWarGiveCollectMsg_55_16 msg = new GuildWarGiveCollectMsg_55_16();
            msg.read(data.GetMemoryStream());

            // A nonzero code shows the server error and returns before the score message, so the
            // message appears only when the code is 0.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            MessageManager.Show(LanguageManager.GetWord("GuildBattleControl_800") + msg.score, MessageManager.ShowType.NORMAL);
        }

        #endregion

        #region 公会战出boss
        private void Func_55_17(INetData data)
        {
            GuildWarBossBornMsg_55_17 msg = new GuildWarBossBornMsg_55_17();
            msg.read(data.GetMemoryStream());

            // The text is a fixed localized line routed through GuildBattleMode rather than
            // MessageManager.
            Singleton<GuildBattleMode>.Instance.OnShowMessage(LanguageManager.GetWord("GuildBattleControl_900"));
        }
        #endregion

        #region 公会战boss击杀
        private void Func_55_18(INetData data)
        {
            GuildWarBossDieMsg_55_18 msg = new GuildWarBossDieMsg_55_18();
            msg.read(data.GetMemoryStream());

            // The localized template gets the killer's guild name as its first argument and the
            // score as its second.
            Singleton<GuildBattleMode>.Instance.OnShowMessage(string.Format(LanguageManager.GetWord("GuildBattleControl_1000"), msg.guildName, msg.score));
        }
        #endregion

        #region 公会战结果
        private void Func_55_19(INetData data)
        {
            GuildWarResultMsg_55_19 msg = new GuildWarResultMsg_55_19();
            msg.read(data.GetMemoryStream());

            // The whole decoded result message is handed to the result view.
            Singleton<GuildBattleResultView>.Instance.OpenView(msg);
        }
        #endregion

        #region 领取奖励
        /// <summary>
        /// 领取奖励结果
        /// </summary>
        /// <param name="data"></param>
        private void Func_55_10(INetData data)
        {
            // The waiting view opened by GetReward is closed before decoding, so it closes on both
            // success and error.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            GuildWarGetRewardMsg_55_10 msg = new GuildWarGetRewardMsg_55_10();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // On success the model is told which reward ids the server confirmed.
                Singleton<GuildBattleMode>.Instance.UpdateReward(msg.id);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion

        #region 公会战排行
        /// <summary>
        /// 获取公会战排行
        /// </summary>
        public void GetGuildWarRank()
        {
            // The reply to this request is handled by Func_55_14, which forwards the list to
            // OnWarRank.
            MemoryStream stream = Module_55.write_55_14();
            AppNet.gameNet.send(stream);
        }

        private void Func_55_2(INetData data)
        {
            GuildWarStartMsg_55_2 msg = new GuildWarStartMsg_55_2();
            msg.read(data.GetMemoryStream());

            // The phase type comes straight from the message here, while Func_55_1 derives it from
            // a state value.
            Singleton<GuildBattleMode>.Instance.BattleStart(msg.type, msg.time);
        }

        private void Func_55_3(INetData data)
        {
            GuildWarEndMsg_55_3 msg = new GuildWarEndMsg_55_3();
            msg.read(data.GetMemoryStream());

            Singleton<GuildBattleMode>.Instance.BattleEnd(msg.type);
        }

        /// <summary>
        /// 排行榜列表
        /// </summary>
        /// <param name="data"></param>
        private void Func_55_6(INetData data) {

            GuildWarScoreRankMsg_55_6 msg = new GuildWarScoreRankMsg_55_6();
            msg.read(data.GetMemoryStream());

            // The whole message is passed on, so the model reads the rank entries from it.
            Singleton<GuildBattleMode>.Instance.UpdateRankInfo(msg);
        }

        /// <summary>
        /// The result is negative when p1 has the smaller rank number. For example, ranks 3 and 5
        /// give -2, which sorts entries in ascending rank order.
        /// </summary>
        private int RankListSort(PGuildWarScoreRank p1, PGuildWarScoreRank p2)
        {
            return p1.rank - p2.rank;
        }

        /// <summary>
        /// 个人分数排名和分数
        /// </summary>
        /// <param name="data"></param>
        private void Func_55_7(INetData data) {
            GuildWarSelfInfoMsg_55_7 msg = new GuildWarSelfInfoMsg_55_7();
            msg.read(data.GetMemoryStream());

            // This answers the request from GetSelfInfo.
            Singleton<GuildBattleMode>.Instance.UpdateSelfInfo(msg);
        }

        /// <summary>
        /// 所有实时战况记录
        /// </summary>
        /// <param name="data"></param>
        private void Func_55_8(INetData data)
        {
            GuildWarRealRecordMsg_55_8 msg = new GuildWarRealRecordMsg_55_8();
            msg.read(data.GetMemoryStream());

            // All live records arrive at once and replace the model's copy, unlike Func_55_9,
            // which sends one record.
            Singleton<GuildBattleMode>.Instance.UpdateRealRecord(msg);
        }
        #endregion

        #region 公会战匹配
        /// <summary>
        /// 开始匹配
        /// </summary>
        public void StartMatch()
        {
            // The waiting view is opened before the send and stays open until Func_55_4 receives
            // the reply.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
            MemoryStream stream = Module_55.write_55_4();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 取消匹配
        /// </summary>
        public void CancelMatch()
        {
            // MatchingView also calls this method, because Func_55_4 passes it in as the cancel
            // callback.
            MemoryStream stream = Module_55.write_55_5();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 开始匹配
        /// </summary>
        private void Func_55_4(INetData data)
        {
            // The waiting view closes first, whatever code the server returns.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            GuildWarStartMatchMsg_55_4 msg = new GuildWarStartMatchMsg_55_4();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // The matching view opens only on success, and its cancel action sends request
                // 55-5.
                Singleton<MatchingView>.Instance.OpenView(CancelMatch);
            }
            else 
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// 取消匹配
        /// </summary>
        private void Func_55_5(INetData data)
        {
            GuildWarCancelMatchMsg_55_5 msg = new GuildWarCancelMatchMsg_55_5();
            msg.read(data.GetMemoryStream());

            // On failure the matching view stays open and the error is shown. It closes only when
            // the code is 0.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MatchingView>.Instance.CloseView();
        }
        #endregion

        /// <summary>
        /// 某一场战报的更新
        /// </summary>
        /// <param name="data"></param>
        private void Func_55_9(INetData data) {
            GuildWarRecordUpdateMsg_55_9 msg = new GuildWarRecordUpdateMsg_55_9();
            msg.read(data.GetMemoryStream());

            // Only the single updated record in msg.info is passed to the model.
            Singleton<GuildBattleMode>.Instance.UpdateRecord(msg.info);
        }

        #region 公会战图腾积分排行榜 55-11
        /// <summary>
        /// 公会战图腾积分排行榜协议
        /// </summary>
        /// <param name="data"></param>
        private void Func_55_11(INetData data) {
            GuildWarTotemRankMsg_55_11 msg = new GuildWarTotemRankMsg_55_11();
            msg.read(data.GetMemoryStream());

            // Only the list is forwarded. This answers GetGuildWarTotemRank.
            Singleton<GuildBattleMode>.Instance.OnWarTotemRank(msg.list);
        }
        #endregion

        #region 公会战玩家积分排行榜 55-12
        public void GetGuildWarRoleRank()
        {
            // The reply is handled by Func_55_12, which forwards the player score list to
            // OnWarRoleRank.
            MemoryStream stream = Module_55.write_55_12();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 公会战玩家积分排行榜数据
        /// </summary>
        /// <param name="data"></param>
        private void Func_55_12(INetData data)
        {
            GuildWarRoleRankMsg_55_12 msg = new GuildWarRoleRankMsg_55_12();
            msg.read(data.GetMemoryStream());

            Singleton<GuildBattleMode>.Instance.OnWarRoleRank(msg.list);
        }
        #endregion

        #region 公会战图腾积分排行榜请求 55-11
        /// <summary>
        /// 请求公会战图腾积分排行榜
        /// </summary>
        public void GetGuildWarTotemRank()
        {
            // The reply is handled by Func_55_11.
            MemoryStream stream = Module_55.write_55_11();
            AppNet.gameNet.send(stream);
        }
        #endregion

        #region 公会战进入人数 55-13
        /// <summary>
        /// 公会战进入人数
        /// </summary>
        public void GetGuildEnterNum()
        {
            // The reply is handled by Func_55_13, which forwards the entry count to OnEnterNum.
            MemoryStream stream = Module_55.write_55_13();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 公会战进入人数协议
        /// </summary>
        /// <param name="data"></param>
        private void Func_55_13(INetData data)
        {
            GuildWarEnterNumMsg_55_13 msg = new GuildWarEnterNumMsg_55_13();
            msg.read(data.GetMemoryStream());

            Singleton<GuildBattleMode>.Instance.OnEnterNum(msg.num);
        }
        #endregion

        #region 公会战公会排行榜 55-14
        /// <summary>
        /// 公会战公会排行榜协议
        /// </summary>
        /// <param name="data"></param>
        private void Func_55_14(INetData data)
        {
            GuildWarRankMsg_55_14 msg = new GuildWarRankMsg_55_14();
            msg.read(data.GetMemoryStream());

            // Only msg.info is forwarded to the guild ranking model.
            Singleton<GuildBattleMode>.Instance.OnWarRank(msg.info);
        }
        #endregion


        #region //55-15下发占领旗子公会名字

        private void Func_55_15(INetData data)
        {
            GuildWarFlagMsg_55_15 msg = new GuildWarFlagMsg_55_15();
            msg.read(data.GetMemoryStream());

            // This calls the same change notification as Func_55_1, but passes the message's flag
            // field instead of the show-message switch.
            Singleton<GuildBattleMode>.Instance.OnGuildBattleChange(msg.flag);
        }
        #endregion
        
        /// <summary>
        /// 得到自己的公会战个人信息
        /// </summary>
        public void GetSelfInfo()
        {
            // The reply is handled by Func_55_7, which passes it to UpdateSelfInfo.
            MemoryStream stream = Module_55.write_55_7();
            AppNet.gameNet.send(stream);
        }

        #region 客户端请求排行榜信息
        /// <summary>
        /// page排行榜页数
        /// </summary>
        /// <param name="page"></param>
        internal void GetRankInfo(byte page)
        {
            // The page is sent as a single byte, so it ranges from 0 to 255. The reply is handled
            // by Func_55_6.
            MemoryStream stream = Module_55.write_55_6(page);
            AppNet.gameNet.send(stream);
        }
        #endregion

        #region 获取奖励
        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="id">奖励ID</param>
        internal void GetReward(List<ushort> id)
        {
            // The waiting view opened here is closed by Func_55_10, which also marks the confirmed
            // ids with UpdateReward when the code is 0.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
            MemoryStream stream = Module_55.write_55_10(id);
            AppNet.gameNet.send(stream);
        }
        #endregion
    }
}
