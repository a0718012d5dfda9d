//GuildRedPacketMode
//描   述：工会红包模型(协议号：113)

using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.utils;
using com.net;
using com.game;
using PCustomDataType;
using com.u3d.bases.consts;
using Com.Game.Utils;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Waiting;
using Proto;
using com.game.module.Chat;
using Assets.Scripts.com.game.module.RedPacket;
using com.game.Public.Message;
using com.game.vo;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Holds red packet state for the guild and world channels. Parsed protocol 113 messages from
    /// GuildRedPacketControl come in through the Update methods and are passed on to listeners with
    /// one of the byte codes below. The Send methods build requests whose replies return through
    /// that controller. Paged replies for the lucky list and the world list are merged here across
    /// pages.
    /// </summary>
    public class GuildRedPacketMode : BaseMode<GuildRedPacketMode>
    {
        #region  ModelAttribute

        /// <summary>
        /// Codes handed to DataUpdateWithParam or DataUpdate so listeners can tell which message
        /// arrived. Each Update method uses its own code, and UPDATE_WORLD is raised only after the
        /// world list is rebuilt.
        /// </summary>
        public static readonly byte UPDATE_GUILD_RED_PACKET_NOTICE = 1;
        public static readonly byte UPDATE_GUILD_RED_PACKET = 2;
        public static readonly byte UPDATE_GUILD_RED_PACKET_STATE = 3;
        public static readonly byte UPDATE_GUILD_NEW_RED_PACKET = 4;
        public static readonly byte UPDATE_GUILD_RED_PACKET_INFO = 5;
        public static readonly byte UPDATE_GUILD_RED_PACKET_LUCK_LIST = 6;
        public static readonly byte UPDATE_GUILD_RED_PACKET_MYSEND_INFO = 7;
        public static readonly byte UPDATE_WORLD = 8;

        /// <summary>
        /// 系统红包集合（世界）
        /// </summary>
        public PayRedPacketSendInfoMsg_113_7 RedPacketSystemList = new PayRedPacketSendInfoMsg_113_7();

        /// <summary>
        /// 给UI 的信息(世界)
        /// </summary>
        public List<PSendRedPacket> RedPacketSystemsendlist = new List<PSendRedPacket>();

		/// <summary>
		/// 最佳玩家
		/// </summary>
		public PayRedPacketShowRoleLuckMsg_113_6 EveryOneLuckyData;

        #endregion

        #region 构造函数

        public GuildRedPacketMode()
        {
        }

        #endregion

        #region  Function

        /// <summary>
        /// 发送公会红包广播
        /// </summary>
        public void UpdateGuildRedPacketNotice(PayRedPacketGuildNoticeMsg_113_1 msg)
        {
            // No state is kept here. The message object itself reaches listeners, as in the other
            // single-line Update methods.
            DataUpdateWithParam(UPDATE_GUILD_RED_PACKET_NOTICE, msg);
        }

        /// <summary>
        /// 发送公会红包信息汇总
        /// </summary>
        public void UpdateGuildRedPacket(PayRedPacketGuildInfoMsg_113_2 msg)
        {
            DataUpdateWithParam(UPDATE_GUILD_RED_PACKET, msg);
        }

        /// <summary>
        /// 发送新红包
        /// </summary>
        public void UpdateGuildRedPacketState(PayRedPacketSendMsg_113_3 msg)
        {
            DataUpdateWithParam(UPDATE_GUILD_RED_PACKET_STATE, msg);
        }

        /// <summary>
        /// 有新红包提示
        /// </summary>
        public void UpdateGuildNewRedPacketState(PayRedPacketNewMsg_113_4 msg)
        {
            DataUpdateWithParam(UPDATE_GUILD_NEW_RED_PACKET, msg);
        }

        /// <summary>
        /// 领取红包
        /// </summary>
        public void UpdateGuildRedPacketInfo(PayRedPacketPacketDetailMsg_113_5 msg)
        {
            DataUpdateWithParam(UPDATE_GUILD_RED_PACKET_INFO, msg);
        }

        /// <summary>
        /// 24小时内最佳红包0V0
        /// </summary>
        public void UpdateGuildRedPacketLuckList(PayRedPacketShowRoleLuckMsg_113_6 msg)
        {
			// Sorts this page newest first: for times 100 and 250 the comparer returns 150,
			// placing the 250 entry ahead. Only this page is sorted, so after merging the list is
			// ordered within each page, not across pages.
			msg.list.Sort ((PRecvPacketRole a, PRecvPacketRole b) => {
				return (int)(b.time - a.time);
			});

				// Page 1, or a page for a different packet, replaces the stored data with this
				// very message object.
				if(msg.page==1 || msg.packetId!=EveryOneLuckyData.packetId){
					EveryOneLuckyData = msg;
				}else
				{
					// A page that is not exactly the next one is dropped and listeners are not
					// notified. This covers page 4 arriving after page 2, and a repeated page 2.
					if(EveryOneLuckyData.page+1!=msg.page){
						return;
					}
					// Header fields take the newest page's values, and the received entries are
					// appended to the stored list.
					EveryOneLuckyData.page = msg.page;
					EveryOneLuckyData.totalPage = msg.totalPage;
					EveryOneLuckyData.bestId = msg.bestId;
					EveryOneLuckyData.recvNum = msg.recvNum;
					EveryOneLuckyData.totalNum = msg.totalNum;
					EveryOneLuckyData.list.AddRange(msg.list);
		}
            // Listeners get this page's message, not the merged EveryOneLuckyData. The two are the
            // same object only when the data was just replaced.
            DataUpdateWithParam(UPDATE_GUILD_RED_PACKET_LUCK_LIST, msg);    
        }

        /// <summary>
        /// 查看我的红包信息
        /// </summary>
        public void UpdateGuildRedPacketMySendInfo(PayRedPacketSendInfoMsg_113_7 msg)
        {
			// Channel 1, the GUILD value of RedPacketChannel, is passed straight to listeners. Any
			// other channel is treated as the world list and merged page by page.
			if (msg.channel == 1) {
				DataUpdateWithParam(UPDATE_GUILD_RED_PACKET_MYSEND_INFO, msg);

        } else
        {
			if(msg.page==1){
				RedPacketSystemList = msg;
			}else {
				// Same paging rule as the lucky list: only the page after the stored one is
				// appended, and anything else returns without rebuilding or notifying.
				if(RedPacketSystemList.page+1!=(msg.page)){
					return;
				}
				RedPacketSystemList.page = msg.page;
				RedPacketSystemList.totalPage = msg.totalPage;
				RedPacketSystemList.list.AddRange(msg.list);
			}

			// The UI list is rebuilt from the whole merged list on every accepted page, so after
			// pages 1 and 2 it holds the entries of both. Each entry is copied into a
			// PSendRedPacket with type 3.
			RedPacketSystemsendlist.Clear();

			for (int i = 0; i < RedPacketSystemList.list.Count; i++)
            {
				PSendRedPacket senditem= new PSendRedPacket();
                senditem.type = 3;
					senditem.packetId = RedPacketSystemList.list[i].packetId;
					senditem.money = RedPacketSystemList.list[i].money;
					senditem.packetNum = RedPacketSystemList.list[i].packetNum;
					senditem.recvNum = RedPacketSystemList.list[i].recvNum;
					senditem.time = RedPacketSystemList.list[i].time;
					RedPacketSystemsendlist.Add (senditem);
            }


                // Raised without a param, so listeners read RedPacketSystemsendlist for the world
                // data.
                DataUpdate(UPDATE_WORLD);    
        }            
        }
        #endregion

        #region Method



        /// <summary>
        /// 公会红包广播
        /// </summary>
        public void SendGetRedPacketNotice(int page)
        {
            // The page is cast to byte, so in the default unchecked context a value such as 256
            // wraps to 0.
            var vo = Module_113.write_113_1((byte)page);
            AppNet.gameNet.send(vo);
        }

        /// <summary>
        /// 公会红包信息汇总
        /// </summary>
        public void SendGetRedPacket(int page)
        {
            var vo = Module_113.write_113_2((byte)page);
            AppNet.gameNet.send(vo);
        }

        /// <summary>
        /// 工会发送红包
        /// </summary>
        public void SendRedPacketSend(uint packetId, byte packetNum, string blessWords)
        {
            // The (113, 3) reply is handled by GuildRedPacketControl.Fun_113_3. It shows an error
            // or a success message, and on success calls UpdateGuildRedPacketState.
            var vo = Module_113.write_113_3(packetId, packetNum, blessWords);
            AppNet.gameNet.send(vo);
        }

        /// <summary>
        /// 工会红包详请
        /// </summary>
        public void SendRedPacketInfo(uint packetId)
        {
            var vo = Module_113.write_113_5(packetId);
            AppNet.gameNet.send(vo);
        }

        /// <summary>
        /// 工会24小时
        /// </summary>
        public void SendRedPacketLuckList(uint packetId, byte page)
        {
            // Replies reach UpdateGuildRedPacketLuckList, which keeps only page 1 or the page
            // after the stored one, so pages must be requested in order starting at 1.
            var vo = Module_113.write_113_6(packetId, page);
            AppNet.gameNet.send(vo);
        }

        /// <summary>
        /// 工会我的红包
        /// </summary>
        public void SendRedPacketMySendInfo(RedPacketChannel channel, byte page)
        {
            // The channel byte comes back in the (113, 7) reply and decides which branch
            // UpdateGuildRedPacketMySendInfo takes.
            var vo = Module_113.write_113_7((byte)channel, page);
            AppNet.gameNet.send(vo);
        }

        /// <summary>
        /// 抢红包
        /// </summary>
        public void SendRedPacketGrab(uint packetId)
        {
            // The (113, 8) reply calls RedPacketMode.RobOver with the diamonds received, or with 0
            // on any nonzero code.
            var vo = Module_113.write_113_8(packetId);
            AppNet.gameNet.send(vo);
        }
        #endregion

        /// <summary>
        /// Sent as a byte by SendRedPacketMySendInfo. GUILD matches the channel value 1 tested in
        /// UpdateGuildRedPacketMySendInfo.
        /// </summary>
        public enum RedPacketChannel
        {
            WORLD=0,  //世界频道
            GUILD = 1
        }
    }
}
