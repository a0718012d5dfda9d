/*
 * Sends module 110 requests for the camp backyard houses to the game server and feeds the decoded
 * replies into the CampBackyardMode singleton. NetListener binds four command ids to reply
 * handlers. Each Request method writes its message and sends it over the game connection. List and
 * info replies are stored in the mode. Select and reward replies carry a result code: a nonzero
 * code is shown as an error, while success either re-requests the list or signals the reward.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Com.Game.Module.Camp
{
	internal class CampBackyardControl : BaseControl<CampBackyardControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD(28180u, new NetMsgCallback(Fun_110_20));
			AppNet.main.addCMD(28181u, new NetMsgCallback(Fun_110_21));
			AppNet.main.addCMD(28182u, new NetMsgCallback(Fun_110_22));
			AppNet.main.addCMD(28183u, new NetMsgCallback(Fun_110_23));
		}

		public void RequestElfCampHouseListMsg()
		{
			MemoryStream ms = Module_110.write_110_20();
			AppNet.gameNet.send(ms);
		}

		private void Fun_110_20(INetData data)
		{
			ElfCampHouseListMsg_110_20 elfCampHouseListMsg_110_ = new ElfCampHouseListMsg_110_20();
			elfCampHouseListMsg_110_.read(data.GetMemoryStream());
			Singleton<CampBackyardMode>.Instance.UpdateElfCampHouseListMsg(elfCampHouseListMsg_110_);
		}

		public void RequestElfCampHouseInfoMsg()
		{
			MemoryStream ms = Module_110.write_110_21();
			AppNet.gameNet.send(ms);
		}

		private void Fun_110_21(INetData data)
		{
			ElfCampHouseInfoMsg_110_21 elfCampHouseInfoMsg_110_ = new ElfCampHouseInfoMsg_110_21();
			elfCampHouseInfoMsg_110_.read(data.GetMemoryStream());
			Singleton<CampBackyardMode>.Instance.UpdateElfCampHouseInfoMsg(elfCampHouseInfoMsg_110_);
		}

		public void RequestElfCampHouseSelectMsg(List<uint> list)
		{
			MemoryStream ms = Module_110.write_110_22(list);
			AppNet.gameNet.send(ms);
		}

		private void Fun_110_22(INetData data)
		{
			ElfCampHouseSelectMsg_110_22 elfCampHouseSelectMsg_110_ = new ElfCampHouseSelectMsg_110_22();
			elfCampHouseSelectMsg_110_.read(data.GetMemoryStream());
			// A nonzero code goes to ErrorCodeManager, and no refresh follows.
			if (elfCampHouseSelectMsg_110_.code != 0)
			{
				ErrorCodeManager.ShowError(elfCampHouseSelectMsg_110_.code);
			}
			else
			{
				// The select reply carries no list, so the list is fetched again; that reply
				// reaches UpdateElfCampHouseListMsg and raises update code 1.
				RequestElfCampHouseListMsg();
			}
		}

		public void RequestElfCampHouseRewardMsg()
		{
			MemoryStream ms = Module_110.write_110_23();
			AppNet.gameNet.send(ms);
		}

		private void Fun_110_23(INetData data)
		{
			ElfCampHouseRewardMsg_110_23 elfCampHouseRewardMsg_110_ = new ElfCampHouseRewardMsg_110_23();
			elfCampHouseRewardMsg_110_.read(data.GetMemoryStream());
			if (elfCampHouseRewardMsg_110_.code != 0)
			{
				ErrorCodeManager.ShowError(elfCampHouseRewardMsg_110_.code);
			}
			else
			{
				// Nothing from the reply is passed on; the mode only raises update code 4 for its
				// listeners.
				Singleton<CampBackyardMode>.Instance.UpdateElfCampHouseRewardMsg();
			}
		}
	}
}
