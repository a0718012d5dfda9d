/*
 * Sends the holy-item requests of server module 121 and handles the replies. Each public method
 * encodes a request and sends it. Each reply arrives later through a callback registered in
 * NetListener. The callback decodes the reply, shows an error when the code is nonzero, and
 * otherwise hands the result to the HalidomMode singleton, which notifies listeners. The
 * isRequestActive flag links setPuton to its reply.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using System.IO;
using com.net;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Halidom
{
	class HalidomControl:BaseControl<HalidomControl>
	{
		#region 功能性函数
		/// <summary>
		/// Binds each command code to its reply handler, so results come back through these
		/// callbacks rather than as return values of the request methods.
		/// </summary>
		protected override void NetListener ()
		{
			AppNet.main.addCMD(Module_121.CMD_121_1, Fun_121_1);	//获取所有圣器
			AppNet.main.addCMD(Module_121.CMD_121_2, Fun_121_2);	//设置圣器穿戴
			AppNet.main.addCMD(Module_121.CMD_121_3, Fun_121_3);	//设置圣器脱下
			AppNet.main.addCMD(Module_121.CMD_121_4, Fun_121_4);	//激活圣器
			AppNet.main.addCMD(Module_121.CMD_121_5, Fun_121_5);	//获取圣器激活时间
			AppNet.main.addCMD(Module_121.CMD_121_6, Fun_121_6);	//圣器祭祀
		}

		/// <summary>
		/// Set by setPuton and cleared after every put-on reply, so only a reply that follows a
		/// local request can show the put-on notice.
		/// </summary>
		bool isRequestActive;
		#endregion

		//圣殿祭祀
		public void HolyCast(ushort id,byte type)
		{
			MemoryStream stream = Module_121.write_121_6 (id,type);
			AppNet.gameNet.send (stream);
		}
		void Fun_121_6 (INetData data)
		{
			HolyCastMsg_121_6 msg = new HolyCastMsg_121_6();
			msg.read(data.GetMemoryStream());
			// A nonzero code means the server refused, so the error is shown and the model is left
			// untouched.
			if (msg.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
				return;
			}
			MessageManager.Show (LanguageManager.GetWord("HalidomControl_100"), MessageManager.ShowType.NORMAL);
			// The model stores the cast level returned by the server and raises UPDATE_CAST.
			Singleton<HalidomMode>.Instance.UpdateCast (msg.lvl);

		}
		//获取圣器激活时间
		public void requestHolyActiveTime(){
			MemoryStream stream = Module_121.write_121_5 ();
			AppNet.gameNet.send (stream);
		}
		void Fun_121_5 (INetData data)
		{
			HolyActiveTimeMsg_121_5 msg = new HolyActiveTimeMsg_121_5();
			msg.read(data.GetMemoryStream());
			// The time is stored without raising an update, so views must read HolyActiveTime
			// themselves.
			Singleton<HalidomMode>.Instance.UpdateHolyActiveTime (msg.time);
		}

		//激活圣物
		public void requestHolyActive(ushort id){
			MemoryStream stream = Module_121.write_121_4 (id);
			AppNet.gameNet.send (stream);
		}

		void Fun_121_4 (INetData data)
		{
			HolyActiveMsg_121_4 msg = new HolyActiveMsg_121_4();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// The reply carries no data, so the model only raises UPDATE_ACTIVE for listeners to
			// refresh.
			Singleton<HalidomMode>.Instance.UpdateHolyActive ();
		}

		//设置圣物脱下
		public void SetTakeoff(ushort id){
			MemoryStream stream = Module_121.write_121_3 (id);
			AppNet.gameNet.send (stream);
		}

		void Fun_121_3 (INetData data)
		{
			HolyTakeoffMsg_121_3 msg = new HolyTakeoffMsg_121_3();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<HalidomMode>.Instance.UpdateTakeoff (msg);
		}
		//穿戴圣物
		public void setPuton(ushort id){
			// Marks the coming reply as answering this request before it is sent.
			isRequestActive = true;
			MemoryStream stream = Module_121.write_121_2 (id);
			AppNet.gameNet.send (stream);
		}
		void Fun_121_2 (INetData data)
		{
			HolyPutonMsg_121_2 msg = new HolyPutonMsg_121_2();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
			}
			else
			{
                // A putonId of 0 shows no notice, even after a local request.
                if (isRequestActive && msg.putonId != 0)
                {
					MessageManager.Show(LanguageManager.GetWord("HolyView_400"), MessageManager.ShowType.NORMAL);
                }
				Singleton<HalidomMode>.Instance.UpdatePuton (msg);
			}
			// Reset on both success and failure, so a later unrequested put-on reply does not show
			// the notice.
			isRequestActive = false;
		}

		//获取所有圣物
		public void GetInfo(){
			MemoryStream stream = Module_121.write_121_1 ();
			AppNet.gameNet.send (stream);
		}

		void Fun_121_1 (INetData data)
		{
			HolyInfoMsg_121_1 msg = new HolyInfoMsg_121_1();
			msg.read(data.GetMemoryStream());
			// Replaces the model's whole list, which the model's lookups read.
			Singleton<HalidomMode>.Instance.Updateholylist(msg.list);
		}
	}
}
