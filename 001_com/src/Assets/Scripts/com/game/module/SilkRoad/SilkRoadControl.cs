/*
 * Sends the silk road requests to the game server and handles its replies. NetListener binds six
 * command ids to the Fun_73_ handlers, and each handler reads its message from the received
 * stream. For replies that carry a code, 0 means success and any other code goes to
 * ErrorCodeManager. Info and help-count replies go straight into SilkRoadMode. BeginLoad's success
 * reply opens the waiting view, requests the player's own info and accepts task 800000; Go's
 * success reply closes SilkRoadView, shows start rewards and commits that task.
 */
using com.game;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.com.game.module.SilkRoad
{
	internal class SilkRoadControl : BaseControl<SilkRoadControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD(18689, new NetMsgCallback(this.Fun_73_1));
			AppNet.main.addCMD(18690, new NetMsgCallback(this.Fun_73_2));
			AppNet.main.addCMD(18691, new NetMsgCallback(this.Fun_73_3));
			AppNet.main.addCMD(18692, new NetMsgCallback(this.Fun_73_4));
			AppNet.main.addCMD(18693, new NetMsgCallback(this.Fun_73_5));
			AppNet.main.addCMD(18694, new NetMsgCallback(this.Fun_73_6));
		}

		private void Fun_73_6(INetData receiveData)
		{
			SilkRoadsHelpCountMsg_73_6 silkRoadsHelpCountMsg_73_ = new SilkRoadsHelpCountMsg_73_6();
			silkRoadsHelpCountMsg_73_.read(receiveData.GetMemoryStream());
			Singleton<SilkRoadMode>.Instance.UpdateHelpTimeLeft(silkRoadsHelpCountMsg_73_.count);
		}

		private void Fun_73_1(INetData receiveData)
		{
			SilkRoadsInfoMsg_73_1 silkRoadsInfoMsg_73_ = new SilkRoadsInfoMsg_73_1();
			silkRoadsInfoMsg_73_.read(receiveData.GetMemoryStream());
			Singleton<SilkRoadMode>.Instance.UpdateInfo(silkRoadsInfoMsg_73_.info, silkRoadsInfoMsg_73_.flag);
		}

		private void Fun_73_2(INetData receiveData)
		{
			// Closed before the code check, so a failed load also dismisses the waiting view that
			// Load opened.
			Singleton<WaitingView>.Instance.CloseView();
			SilkRoadsPackMsg_73_2 silkRoadsPackMsg_73_ = new SilkRoadsPackMsg_73_2();
			silkRoadsPackMsg_73_.read(receiveData.GetMemoryStream());
			if (silkRoadsPackMsg_73_.code == 0)
			{
				// Each reward is queued first, and addComplete(3) then shows them together in one
				// alert.
				Singleton<SilkRoadView>.Instance.GetInfoAgagin();
				for (int i = 0; i < silkRoadsPackMsg_73_.reward.Count; i++)
				{
					Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(silkRoadsPackMsg_73_.reward[i].id, silkRoadsPackMsg_73_.reward[i].count, silkRoadsPackMsg_73_.reward[i].bind, 0);
				}
				Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
			}
			else
			{
				ErrorCodeManager.ShowError(silkRoadsPackMsg_73_.code);
			}
		}

		private void Fun_73_3(INetData receiveData)
		{
			SilkRoadsStartMsg_73_3 silkRoadsStartMsg_73_ = new SilkRoadsStartMsg_73_3();
			silkRoadsStartMsg_73_.read(receiveData.GetMemoryStream());
			if (silkRoadsStartMsg_73_.code == 0)
			{
				Singleton<SilkRoadView>.Instance.CloseView();
				// Start rewards come from info cached earlier through Fun_73_1, not from this
				// reply; without cached info only a message is shown, yet the task is still
				// committed.
				PCustomDataType.PSilkRoads info = Singleton<SilkRoadMode>.Instance.GetInfo(MeVo.instance.Id);
				if (info == null)
				{
					MessageManager.Show(LanguageManager.GetWord("SilkRoadControl_100"), MessageManager.ShowType.NORMAL);
				}
				else
				{
					for (int i = 0; i < info.startReward.Count; i++)
					{
						Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(info.startReward[i].id, info.startReward[i].count, info.startReward[i].bind, 0);
					}
					Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
				}
				Singleton<TaskModel>.Instance.CommitTask(800000u, 0u);
			}
			else
			{
				ErrorCodeManager.ShowError(silkRoadsStartMsg_73_.code);
			}
		}

		private void Fun_73_4(INetData receiveData)
		{
			SilkRoadsForHelpMsg_73_4 silkRoadsForHelpMsg_73_ = new SilkRoadsForHelpMsg_73_4();
			silkRoadsForHelpMsg_73_.read(receiveData.GetMemoryStream());
			if (silkRoadsForHelpMsg_73_.code == 0)
			{
				MessageManager.Show(LanguageManager.GetWord("SilkRoadControl_200"), MessageManager.ShowType.NORMAL);
				Singleton<SilkRoadView>.Instance.GetInfoAgagin();
			}
			else
			{
				ErrorCodeManager.ShowError(silkRoadsForHelpMsg_73_.code);
			}
		}

		private void Fun_73_5(INetData receiveData)
		{
			SilkRoadsStartPackMsg_73_5 silkRoadsStartPackMsg_73_ = new SilkRoadsStartPackMsg_73_5();
			silkRoadsStartPackMsg_73_.read(receiveData.GetMemoryStream());
			if (silkRoadsStartPackMsg_73_.code == 0)
			{
				// The waiting view stays open while the player's own info is requested again.
				Singleton<WaitingView>.Instance.OpenView(true, null);
				this.GetInfo(MeVo.instance.Id, 1);
				Singleton<TaskModel>.Instance.AccetpTask(800000u, 0u);
			}
			else
			{
				ErrorCodeManager.ShowError(silkRoadsStartPackMsg_73_.code);
			}
		}

		/// <summary>
		/// isOpenView is sent as given; it defaults to 1, the same value Fun_73_5 passes.
		/// </summary>
		public void GetInfo(ulong roleId, byte isOpenView = 1)
		{
			MemoryStream stream = Module_73.write_73_1(roleId, isOpenView);
			AppNet.gameNet.send(stream);
		}

		/// <summary>
		/// Opens the waiting view before sending; Fun_73_2 closes it when the reply arrives.
		/// </summary>
		public void Load(ulong roleId, byte pos, uint num)
		{
			Singleton<WaitingView>.Instance.OpenView(true, null);
			MemoryStream stream = Module_73.write_73_2(roleId, pos, num);
			AppNet.gameNet.send(stream);
		}

		/// <summary>
		/// The reply to this request is handled by Fun_73_3.
		/// </summary>
		public void Go()
		{
			MemoryStream stream = Module_73.write_73_3();
			AppNet.gameNet.send(stream);
		}

		public void ForHelp(ulong roleId, byte pos)
		{
			MemoryStream stream = Module_73.write_73_4(roleId, pos);
			AppNet.gameNet.send(stream);
		}

		public void BeginLoad()
		{
			MemoryStream stream = Module_73.write_73_5();
			AppNet.gameNet.send(stream);
		}
	}
}
