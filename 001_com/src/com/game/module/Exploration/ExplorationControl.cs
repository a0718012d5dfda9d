/*
 * Receives dungeon exploration messages 8_30 and 8_31 from the network, decodes them and forwards
 * them to ExplorationMode. It also opens the exploration view.
 */
using com.game.data;
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using XLua;
using com.game.vo;
using com.game.utils;
using com.game;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using Proto;
namespace Com.Game.Module.Exploration
{
	public class ExplorationControl:BaseControl<ExplorationControl>
	{
		public  ExplorationControl ()
		{
		}

		protected override void NetListener ()
		{
			// Command numbers 2078 and 2079 map to messages 8_30 and 8_31.
			AppNet.main.addCMD (2078u, new NetMsgCallback (Fun_8_30));
			AppNet.main.addCMD (2079u, new NetMsgCallback (Fun_8_31));
		}

		public void Fun_8_30 (INetData data)
		{
			DungeonExplorationMsg_8_30 msg = new DungeonExplorationMsg_8_30 ();
			msg.read (data.GetMemoryStream ());
			Singleton<ExplorationMode>.Instance.updateAllData(msg);
		}

		public void Fun_8_31 (INetData data)
		{
			DungeonRefreshExplorationMsg_8_31 msg31 = new DungeonRefreshExplorationMsg_8_31 ();
			msg31.read (data.GetMemoryStream ());

			// A nonzero result code shows the error and leaves ExplorationMode unchanged.
			if (msg31.code != 0) {
				
				ErrorCodeManager.ShowError (msg31.code);
				return;
			} 
			Singleton<ExplorationMode>.Instance.updateList (msg31);
		}


		public void OpenView ()
		{
			Singleton<ExplorationView>.Instance.OpenView();
		}
	}
}
