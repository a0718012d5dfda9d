////GuildRedPacketControl
////描   述：工会红包协议控制器(协议号：113)

using UnityEngine;
using com.game;
using com.u3d.bases.consts;
using Com.Game.Module.Waiting;
using com.net;
using com.net.interfaces;
using Proto;
using com.game.Public.Message;
using PCustomDataType;
using com.game.module.test;
using Assets.Scripts.com.game.module.RedPacket;
using com.game.manager;
using com.game.data;
using com.game.sound;
using com.game.module.Chat;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Registers the module 113 handlers and routes each decoded server message to
    /// GuildRedPacketMode or RedPacketMode. Each handler reads the whole stream into its message
    /// before touching any model.
    /// </summary>
    public class GuildRedPacketControl : BaseControl<GuildRedPacketControl>
    {
        #region 协议注册

        //T 公会红包广播(113, 1)
        //F payRedPacketGuildNoticeMsg(coding:ascii):
        //状态位(byte); 
        //时间(int); 
        //发送红包信息集合([PRedPacketGuildNotice:pbean]);
        //字段： 状态位 -> state; 时间 -> time; 发送红包信息集合 -> list; 

        //T 公会红包信息汇总(113, 2)
        //F payRedPacketGuildInfoMsg(coding:ascii):
        //状态位(byte); 
        //时间(int); 
        //发送红包信息集合([PRedPacketGuildInfo:pbean]);
        //字段：状态位 -> state; 时间 -> time; 发送红包信息集合 -> list; 

        //T 发送新红包(113, 3)
        //F payRedPacketSendMsg(coding:ascii):
        //错误码(int); 
        //红包Id(int);
        //字段：错误码(0表示成功) -> code; 红包Id -> packetId;

        //T 有新红包提示(113, 4)
        //F payRedPacketNewMsg(coding:ascii):
        //目标Id集合(Vector(null):PPayRedPacketNew);
        //字段：目标Id集合 -> list;

        //T 领取红包(113, 5)
        //F payRedPacketPacketDetailMsg(coding:ascii):
        //错误码(int); 
        //红包数据([PSendPayRedPacket:pbean]);
        //字段：错误码 -> code； 红包数据 -> packet；

        //T 24小时内最佳红包0V0(113, 6)
        //F payRedPacketShowRoleLuckMsg(coding:ascii):
        //状态位(byte);
        //红包Id(int);
        //总条目(byte);
        //当前条目(byte);
        //TDiamNum(byte);
        //RDiamNum(byte);
        //最佳玩家Id(int);
        //红包领取集合([PRecvPacketRole:pbean]); 
        //字段：状态位 -> state; 红包id -> packetId;  总条目 -> totalPage; 当前条目 -> page; TDiamNum -> recvNum; RDiamNum -> totalNum; 最佳玩家Id -> bestId; 红包领取集合 -> list;

        //T 查看我的红包信息(113, 7)
        //F payRedPacketSendInfoMsg(coding:ascii):
        //状态位(byte); 
        //频道(byte);
        //总条目(byte);
        //当前条目(byte);
        //我的红包信息集合([PSendPayRedPacket:pbean]);  
        //字段：状态位 -> state; 频道 -> channel; 总条目 -> totalPage; 当前条目 -> page; 我的红包信息集合 -> list; 

        //T 抢红包(113, 8)
        //F payRedPacketGrabMsg(coding:ascii):
        //状态码(int);  
        //红包Id(int);
        //领取钻石(int: 抢成功则服务器发回);
        //字段：状态位 -> code; 红包Id -> packetId; 领取钻石 -> receiveDiam; 

        //T 过期红包删除通知(113, 9)
        //F payRedPacketDeleteNewMsg(coding:ascii):
        //红包Id(int); 
        //字段：红包ID -> packetId;
        protected override void NetListener()
        {
			//T 公会红包广播(113, 1)
			AppNet.main.addCMD (28929u, Fun_113_1);

            //T 公会红包信息汇总(113, 2)
            AppNet.main.addCMD(28930u, Fun_113_2);

            //T 发送新红包(113, 3)
            AppNet.main.addCMD(28931u, Fun_113_3);

            //T 有新红包提示(113, 4)
            AppNet.main.addCMD(28932u, Fun_113_4);

            //T 领取红包(113, 5)
            AppNet.main.addCMD(28933u, Fun_113_5);

            //T 24小时内最佳红包0V0(113, 6)
            AppNet.main.addCMD(28934u, Fun_113_6);

            //T 查看我的红包信息(113, 7)
            AppNet.main.addCMD(28935u, Fun_113_7);

            //T 抢红包(113, 8)
            AppNet.main.addCMD(28936u, Fun_113_8);

			//T 过期红包删除通知(113, 9)
			AppNet.main.addCMD(28937u, Fun_113_9);
        }

        /////<summary>
        ///// 公会红包广播(113, 1)
        /////</summary>
		private void Fun_113_1(INetData receiveData)
		{
			// Command ids are (module << 8) | sub-id. For example, 113 * 256 + 1 = 28929, so a new
			// sub-id n must be registered as 28928 + n.
			var msg = new PayRedPacketGuildNoticeMsg_113_1 ();
			msg.read (receiveData.GetMemoryStream ());
			Singleton<GuildRedPacketMode>.Instance.UpdateGuildRedPacketNotice (msg);
			// The waiting overlay is closed only after the model has been updated, so the view
			// never shows stale data without a spinner.
			Singleton<WaitingView>.Instance.CloseView ();
		}


        /////<summary>
        ///// 公会红包信息汇总(113, 2)
        /////</summary>
		private void Fun_113_2(INetData receiveData)
		{
			var msg = new PayRedPacketGuildInfoMsg_113_2 ();
			msg.read (receiveData.GetMemoryStream ());
			Singleton<GuildRedPacketMode>.Instance.UpdateGuildRedPacket (msg);
			Singleton<WaitingView>.Instance.CloseView ();
		}

        /////<summary>
        ///// 发送新红包(113, 3)
        /////</summary>
		private void Fun_113_3(INetData receiveData)
		{
			var msg = new PayRedPacketSendMsg_113_3 ();

			msg.read (receiveData.GetMemoryStream ());
			// A nonzero code means the send failed. The model is only told of a successful send,
			// so listeners never see a failed packet id.
			if (msg.code != 0) {
				ErrorCodeManager.ShowError (msg.code);
			} else {
				// The success toast and the model update happen only on code 0. The waiting view
				// is closed on both paths.
				MessageManager.Show (LanguageManager.GetWord ("GuildRedPacketControl_100"),MessageManager.ShowType.NORMAL);
				Singleton<GuildRedPacketMode>.Instance.UpdateGuildRedPacketState (msg);
			}
			Singleton<WaitingView>.Instance.CloseView ();
		}


        /////<summary>
        ///// 有新红包提示(113, 4)
        /////</summary>
		private void Fun_113_4(INetData receiveData)
		{
			var msg = new PayRedPacketNewMsg_113_4 ();
			msg.read (receiveData.GetMemoryStream ());
			// New-packet hints go to the shared RedPacketMode tip list, not to the guild model, so
			// the hint list covers more than guild packets.
			Singleton<RedPacketMode>.Instance.UpdatePayRedPakectTipsList (msg.list);
			Singleton<WaitingView>.Instance.CloseView ();
		}


        /////<summary>
        ///// 领取红包(113, 5)
        /////</summary>
		private void Fun_113_5(INetData receiveData)
		{
			var msg = new PayRedPacketPacketDetailMsg_113_5 ();
			msg.read (receiveData.GetMemoryStream ());
			// On failure the packet is dropped from the tip list, so a hint for a packet that
			// can't be claimed doesn't stay visible. This reads msg.packet even when the code is
			// nonzero.
			if (msg.code != 0) {
				ErrorCodeManager.ShowError (msg.code);
				Singleton<RedPacketMode>.Instance.RemovePayRedPacketTipsData (msg.packet.packetId);
			} else {
				// Both models are updated on success: RedPacketMode for the detail display and
				// GuildRedPacketMode for guild listeners.
				Singleton<RedPacketMode>.Instance.UpdateRedPacketDetails (msg);

				//工会红包
				Singleton<GuildRedPacketMode>.Instance.UpdateGuildRedPacketInfo(msg);

			}

			Singleton<WaitingView>.Instance.CloseView ();
		}


        /////<summary>
        ///// 24小时内最佳红包0V0(113, 6)
        /////</summary>
		private void Fun_113_6(INetData receiveData)
		{
			var msg = new PayRedPacketShowRoleLuckMsg_113_6 ();
			msg.read (receiveData.GetMemoryStream ());
			Singleton<GuildRedPacketMode>.Instance.UpdateGuildRedPacketLuckList (msg);
			Singleton<WaitingView>.Instance.CloseView ();
		}

        /////<summary>
        ///// 查看我的红包信息(113, 7)
        /////</summary>
		private void Fun_113_7(INetData receiveData)
		{
			var msg = new PayRedPacketSendInfoMsg_113_7 ();
			msg.read (receiveData.GetMemoryStream ());
			Singleton<GuildRedPacketMode>.Instance.UpdateGuildRedPacketMySendInfo (msg);
			Singleton<WaitingView>.Instance.CloseView ();
		}

        /////<summary>
        ///// 抢红包(113, 8)
        /////</summary>
		private void Fun_113_8(INetData receiveData)
		{
			var msg = new PayRedPacketGrabMsg_113_8 ();
			msg.read (receiveData.GetMemoryStream ());
			// On any failure the grab is still ended in RedPacketMode with 0 diamonds, so the rob
			// state is always cleared.
			if (msg.code != 0) {
				Singleton<RedPacketMode>.Instance.RobOver (msg.packetId, 0, true);
				// For this one code the rob view keeps playing its scale animation and no error is
				// shown. Every other code shows the error and closes the view.
				if (msg.code == 5406) {
					Singleton<RedPacketRobView>.Instance.ShowTweenScale ();
				} else {
					ErrorCodeManager.ShowError (msg.code);
					Singleton<RedPacketRobView>.Instance.CloseView ();
				}


			} else {
				// On success the server sends back the diamonds gained, and they are passed to
				// RobOver.
				Singleton<RedPacketMode>.Instance.RobOver (msg.packetId, msg.receiveDiam, true);
				Singleton<RedPacketRobView>.Instance.ShowTweenScale ();
				Singleton<WaitingView>.Instance.CloseView ();
			}
		}

        /////<summary>
        ///// 过期红包删除通知(113, 9)
        /////</summary>
		private void Fun_113_9(INetData receiveData)
		{
			var msg = new PayRedPacketDeleteNewMsg_113_9();
			msg.read (receiveData.GetMemoryStream ());
			// Expired packets are only removed from the tip list. No waiting view is closed here
			// because this is a server push, not a reply to a request.
			Singleton<RedPacketMode>.Instance.RemovePayRedPacketTipsData (msg.packetId);
		}

        #endregion
    }
}
