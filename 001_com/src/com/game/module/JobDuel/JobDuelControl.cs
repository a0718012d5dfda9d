/*
 * Routes one game module's incoming network messages to handlers and builds and sends its outgoing
 * requests. NetListener binds command ids to handlers. Each handler reads a message object from
 * the packet's stream and then updates the shared JobDuelMode singleton, opens or closes views, or
 * both. Handlers for messages that carry a code show an error on a nonzero code and leave state
 * and views untouched. The public methods write request streams and send them over AppNet.gameNet;
 * GetRankList and GetVsTable first consult JobDuelMode, whose paging and TryUpdateVsTable result
 * decide whether anything is sent.
 */
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.net;
using com.net.interfaces;
using System.IO;

namespace com.game.module.JobDuel
{
	class JobDuelControl : BaseControl<JobDuelControl>
	{
		/// <summary>
		/// Handlers run only for the ids registered here through AppNet.main, so a new handler
		/// needs its own addCMD line.
		/// </summary>
		protected override void NetListener()
		{
			AppNet.main.addCMD(26113u, Fun_102_1);
			AppNet.main.addCMD(26114u, Fun_102_2);
			AppNet.main.addCMD(26115u, Fun_102_3);
			AppNet.main.addCMD(26116u, Fun_102_4);
			AppNet.main.addCMD(26117u, Fun_102_5);
			AppNet.main.addCMD(26118u, Fun_102_6);
			AppNet.main.addCMD(26119u, Fun_102_7);
			AppNet.main.addCMD(26120u, Fun_102_8);
			AppNet.main.addCMD(26121u, Fun_102_9);
			AppNet.main.addCMD(26122u, Fun_102_10);
			AppNet.main.addCMD(26123u, Fun_102_11);
			AppNet.main.addCMD(26124u, Fun_102_12);
			AppNet.main.addCMD(26125u, Fun_102_13);
			AppNet.main.addCMD(26126u, Fun_102_14);
			AppNet.main.addCMD(26127u, Fun_102_15);
			AppNet.main.addCMD(26129u, Fun_102_17);
			AppNet.main.addCMD(26130u, Fun_102_18);
			AppNet.main.addCMD(26131u, Fun_102_19);
			AppNet.main.addCMD(26132u, Fun_102_20);
		}

		private void Fun_102_20(INetData data)
		{
			Proto.JobDuelVsBattleScoreMsg_102_20 proto = new Proto.JobDuelVsBattleScoreMsg_102_20();
			proto.read(data.GetMemoryStream());
			// The score message is passed whole to the mode, while some other handlers pass only
			// single fields such as section, type or result.
			Singleton<JobDuelMode>.Instance.UpdateVsScore(proto);
		}

		private void Fun_102_19(INetData data)
		{
			Proto.JobDuelVsSingleResultMsg_102_19 proto = new Proto.JobDuelVsSingleResultMsg_102_19();
			proto.read(data.GetMemoryStream());
			Singleton<JobDuelMode>.Instance.UpdateVsResult(proto);
		}

		private void Fun_102_18(INetData data)
		{
			Proto.JobDuelSectionMsg_102_18 proto = new Proto.JobDuelSectionMsg_102_18();
			proto.read(data.GetMemoryStream());
			Singleton<JobDuelMode>.Instance.UpdateMySection(proto.section);
		}

		private void Fun_102_17(INetData data)
		{
			Proto.JobDuelVsBattleResultMsg_102_17 proto = new Proto.JobDuelVsBattleResultMsg_102_17();
			proto.read(data.GetMemoryStream());
			Singleton<JobDuelMode>.Instance.OnVsBattleResult(proto.type, proto.result);
		}

		private void Fun_102_15(INetData data)
		{
			Proto.JobDuelMyVsMsg_102_15 proto = new Proto.JobDuelMyVsMsg_102_15();
			proto.read(data.GetMemoryStream());
			Singleton<JobDuelMode>.Instance.OnMyVs(proto);
		}

		private void Fun_102_14(INetData data)
		{
			Proto.JobDuelSeeTotalBetTimesMsg_102_14 proto = new Proto.JobDuelSeeTotalBetTimesMsg_102_14();
			proto.read(data.GetMemoryStream());
			// A nonzero code is shown through ErrorCodeManager and the mode is not updated, so
			// UpdateTotalBet only ever receives messages whose code is zero.
			if(proto.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(proto.code);
			}
			else
			{
				Singleton<JobDuelMode>.Instance.UpdateTotalBet(proto);
			}
		}

		private void Fun_102_13(INetData data)
		{
			Proto.JobDuelBetMsg_102_13 proto = new Proto.JobDuelBetMsg_102_13();
			proto.read(data.GetMemoryStream());
			if(proto.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(proto.code);
			}
			else
			{
				// Like the total-bet handler, UpdateBet is reached only when the code is zero.
				Singleton<JobDuelMode>.Instance.UpdateBet(proto);
			}
		}

		private void Fun_102_12(INetData data)
		{
			Proto.JobDuelVsTableMsg_102_12 proto = new Proto.JobDuelVsTableMsg_102_12();
			proto.read(data.GetMemoryStream());
			Singleton<JobDuelMode>.Instance.OnVsTable(proto);
		}

		private void Fun_102_11(INetData data)
		{
			Proto.JobDuelStartFightMsg_102_11 startFight = new Proto.JobDuelStartFightMsg_102_11();
			startFight.read(data.GetMemoryStream());
			// The time value picks one of three states. At 0, game control is enabled. At 1 to 3,
			// the ready view closes and the visible countdown starts from that value. Above 3, the
			// ready view is shown and game control is disabled. For example, a message with 5
			// followed by one with 3 first shows the ready view, then closes it and counts down
			// from 3.
			var time = startFight.time;
			if(time == 0)
			{
				PkStartCountdownControl.SetGameControl(true);
			}
			else if(time <= 3)
			{
				// The IsOpened checks make repeated messages in the same range harmless, because
				// the view is opened or closed only once.
				if (Singleton<JobDuelReadyView>.Instance.IsOpened) Singleton<JobDuelReadyView>.Instance.CloseView();
				PkStartCountdownControl.StartCountdown(time);
			}
			else
			{
				if (!Singleton<JobDuelReadyView>.Instance.IsOpened) Singleton<JobDuelReadyView>.Instance.OpenView();
				PkStartCountdownControl.SetGameControl(false);
			}
		}

		private void Fun_102_10(INetData data)
		{
			Proto.JobDuelPkRobotResultMsg_102_10 proto = new Proto.JobDuelPkRobotResultMsg_102_10();
			proto.read(data.GetMemoryStream());
		}

		private void Fun_102_9(INetData data)
		{
			Proto.JobDuelPkTypeMsg_102_9 proto = new Proto.JobDuelPkTypeMsg_102_9();
			proto.read(data.GetMemoryStream());
			Singleton<JobDuelMode>.Instance.UpdateRobot(proto.robot);
		}

		private void Fun_102_8(INetData data)
		{
			Proto.JobDuelMopUpMsg_102_8 proto = new Proto.JobDuelMopUpMsg_102_8();
			proto.read(data.GetMemoryStream());
			if(proto.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(proto.code);
			}
			else
			{
				// Only the mop-up state is passed on, and only when the code is zero.
				Singleton<JobDuelMode>.Instance.OnMopUp(proto.mopUpState);
			}
		}

		private void Fun_102_7(INetData data)
		{
			Proto.JobDuelBattleResultMsg_102_7 proto = new Proto.JobDuelBattleResultMsg_102_7();
			proto.read(data.GetMemoryStream());
			Singleton<JobDuelMode>.Instance.OnResult(proto);
		}

		private void Fun_102_6(INetData data)
		{
			// The matching view is closed before the stream is read, so it closes even if reading
			// or the mode update fails.
			Singleton<MatchingView>.Instance.CloseView();
			Proto.JobDuelMatchResultMsg_102_6 proto = new Proto.JobDuelMatchResultMsg_102_6();
			proto.read(data.GetMemoryStream());
			Singleton<JobDuelMode>.Instance.UpdateMathOk(proto);
		}

		private void Fun_102_5(INetData data)
		{
			Proto.JobDuelCancelMatchMsg_102_5 proto = new Proto.JobDuelCancelMatchMsg_102_5();
			proto.read(data.GetMemoryStream());
			// On a nonzero code the matching view stays open, so the player is still shown as
			// matching.
			if(proto.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(proto.code);
			}
			else
			{
				Singleton<MatchingView>.Instance.CloseView();
			}
		}

		private void Fun_102_4(INetData data)
		{
			Proto.JobDuelClickMatchMsg_102_4 proto = new Proto.JobDuelClickMatchMsg_102_4();
			proto.read(data.GetMemoryStream());
			if(proto.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(proto.code);
			}
			else
			{
				// The view's cancel callback sends the cancel request through CancelMatch, the
				// same path used by ApplyMatch(false).
				Singleton<MatchingView>.Instance.OpenView(() =>
				{
					CancelMatch();
				});
			}
		}

		private void Fun_102_3(INetData data)
		{
			// This closes the waiting view that GetRankList opens after sending its request.
			Singleton<WaitingView>.Instance.CloseView();
			Proto.JobDuelQualifyRankMsg_102_3 proto = new Proto.JobDuelQualifyRankMsg_102_3();
			proto.read(data.GetMemoryStream());
			Singleton<JobDuelMode>.Instance.OnRank(proto);
		}

		private void Fun_102_2(INetData data)
		{
			Proto.JobDuelQualifyInfoMsg_102_2 proto = new Proto.JobDuelQualifyInfoMsg_102_2();
			proto.read(data.GetMemoryStream());
			Singleton<JobDuelMode>.Instance.OnQualifyInfo(proto);
		}

		private void Fun_102_1(INetData data)
		{
			Proto.JobDuelStateMsg_102_1 proto = new Proto.JobDuelStateMsg_102_1();
			proto.read(data.GetMemoryStream());
			Singleton<JobDuelMode>.Instance.OnState(proto.state, proto.countdown);
		}

		public void GetQualifyInfo()
		{
			MemoryStream stream = Proto.Module_102.write_102_2();
			AppNet.gameNet.send(stream);
		}

		public void GetRankList(byte job, byte section)
		{
			// This is the paging guard. Once PageSum is known (above zero) and Page has reached
			// it, nothing is sent. For example, with PageSum 3, Page 3 returns early, while Page 2
			// requests page 3. With PageSum 0, a request always goes out.
			if(Singleton<JobDuelMode>.Instance.PageSum > 0 && (Singleton<JobDuelMode>.Instance.Page >= Singleton<JobDuelMode>.Instance.PageSum))	return;
			MemoryStream stream = Proto.Module_102.write_102_3(job, section, (byte)(Singleton<JobDuelMode>.Instance.Page + 1));
			AppNet.gameNet.send(stream);
			// The waiting view is opened only after the request has been sent, and it stays open
			// until a rank message reaches Fun_102_3.
			Singleton<WaitingView>.Instance.OpenView();
		}

		public void CancelMatch()
		{
			MemoryStream stream = Proto.Module_102.write_102_5();
			AppNet.gameNet.send(stream);
		}

		public void ApplyMatch(bool _isMatch)
		{
			if(_isMatch)
			{
				MemoryStream stream = Proto.Module_102.write_102_4();
				AppNet.gameNet.send(stream);
			}
			else
			{
				CancelMatch();
			}
		}

		/// <summary>
		/// The operation byte is forwarded unchanged; its meaning is set by the receiving side.
		/// </summary>
		public void Mopup(byte mopUpOpr)
		{
			MemoryStream stream = Proto.Module_102.write_102_8(mopUpOpr);
			AppNet.gameNet.send(stream);
		}

		public void FightEnd()
		{
			// With HP above zero, the player leaves the instance through ApplyQuitCopy. Otherwise,
			// the failure view's ReviveReturnCity path is used. The result view is closed in both
			// cases.
			if(com.game.vo.MeVo.instance.CurHp > 0)
			{
				Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy();
			}
			else
			{
				Singleton<Com.Game.Module.Copy.CopyFailView>.Instance.ReviveReturnCity();
			}

			Singleton<JobDuelResultView>.Instance.CloseView();
		}

		public void PlayerDeath(u3d.bases.display.character.PlayerDisplay playerDisplay)
		{
			// The result is reported from the local player's side: if the dead player's id equals
			// the local player's id, PkResult.IFail is sent, and otherwise PkResult.Iwin.
			if (playerDisplay.GetVo().Id == com.game.vo.MeVo.instance.Id)
			{
				SendResult(PkResult.IFail);
			}
			else
			{
				SendResult(PkResult.Iwin);
			}
		}

		private void SendResult(PkResult pkResult)
		{
			// The PkResult value is narrowed to a single byte for the request.
			MemoryStream stream = Proto.Module_102.write_102_10((byte)pkResult);
			AppNet.gameNet.send(stream);
		}

		public void GetVsTable(byte job, byte section)
		{
			// When TryUpdateVsTable returns true for this job and section, no request is sent.
			if(Singleton<JobDuelMode>.Instance.TryUpdateVsTable(job, section))	return;
			MemoryStream stream = Proto.Module_102.write_102_12(job, section);
			AppNet.gameNet.send(stream);
		}

		public void SeeTotalBet(byte job, byte section, byte type, byte index)
		{
			MemoryStream stream = Proto.Module_102.write_102_14(job, section, type, index);
			AppNet.gameNet.send(stream);
		}

		/// <summary>
		/// betTimes is the only ushort argument; the other four are bytes, just as in SeeTotalBet.
		/// </summary>
		public void Bet(byte job, byte section, byte type, byte index, ushort betTimes)
		{
			MemoryStream stream = Proto.Module_102.write_102_13(job, section, type, index, betTimes);
			AppNet.gameNet.send(stream);
		}

		public void IntoMyVs()
		{
			// Entering the match only changes the scene; no request is sent from this method.
			Singleton<com.game.module.map.MapMode>.Instance.changeScene(60003u);
		}
	}
}
