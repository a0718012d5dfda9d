/*
 * Links tower network commands to handlers that decode each reply, write its fields into the
 * ClimbTowerMode singleton and show an error for any nonzero code. It also runs the flow after a
 * tower battle. ReciveChallengeResult plays an effect and then either goes on to GoNext or takes
 * the failure path. GoNext offers the next floor in a confirm dialog, and a one-second vp_Timer
 * countdown updates the tip until it changes scene or ends the challenge. remainSecond and
 * nextMapId are shared between GoNext and the countdown methods, so GoNext sets them before any
 * timer starts. ChallengeEnd quits the copy and reopens the tower view.
 */
using System.IO;
using com.game;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Story;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;
using XLua;
using com.net;
using com.net.interfaces;

namespace Com.Game.Module.ClimbTower
{
	public class ClimbTowerControl : BaseControl<ClimbTowerControl>
	{
		private float remainSecond;

		private uint nextMapId;

		private ConfirmView toNextView;

		private string Countnum;

		public bool isGetCount;

		protected override void NetListener()
		{
			// Each command id is mapped to the handler that decodes its reply.
			AppNet.main.addCMD(2068u, Fun_8_20);
			AppNet.main.addCMD(2069u, Fun_8_21);
			AppNet.main.addCMD(2070u, Fun_8_22);
			AppNet.main.addCMD(2071u, Fun_8_23);
			AppNet.main.addCMD(2075u, Fun_8_27);
			AppNet.main.addCMD(2077u, Fun_8_29);
			AppNet.main.addCMD(7169u, Fun_28_1);
		}

		private void Fun_28_1(INetData data)
		{
			MedalInfoMsg_28_1 medalInfoMsg_28_ = new MedalInfoMsg_28_1();
			medalInfoMsg_28_.read(data.GetMemoryStream());
			MeVo.instance.medalID = medalInfoMsg_28_.medal;
		}

		private void Fun_8_29(INetData receiveData)
		{
			// Closes the waiting view that OpenBox opened. A zero code needs nothing more here.
			Singleton<WaitingView>.Instance.CloseView();
			DungeonTowerOpenBoxMsg_8_29 dungeonTowerOpenBoxMsg_8_ = new DungeonTowerOpenBoxMsg_8_29();
			dungeonTowerOpenBoxMsg_8_.read(receiveData.GetMemoryStream());
			if (dungeonTowerOpenBoxMsg_8_.code != 0)
			{
				ErrorCodeManager.ShowError(dungeonTowerOpenBoxMsg_8_.code);
			}
		}

		private void Fun_8_20(INetData data)
		{
			// The whole decoded message goes to the mode, which applies the tower status.
			Singleton<WaitingView>.Instance.CloseView();
			DungeonTowerInfoMsg_8_20 dungeonTowerInfoMsg_8_ = new DungeonTowerInfoMsg_8_20();
			dungeonTowerInfoMsg_8_.read(data.GetMemoryStream());
			Singleton<ClimbTowerMode>.Instance.UpdateTowerStatus(dungeonTowerInfoMsg_8_);
		}

		private void Fun_8_21(INetData data)
		{
			DungeonGetTowerRewardMsg_8_21 dungeonGetTowerRewardMsg_8_ = new DungeonGetTowerRewardMsg_8_21();
			dungeonGetTowerRewardMsg_8_.read(data.GetMemoryStream());
			if (dungeonGetTowerRewardMsg_8_.code == 0)
			{
				// The shown amounts are the mode's pending totals, read before the next lines zero
				// them, so this order matters.
				MessageManager.Show(LanguageManager.GetWord("ClimbTowerControl_100") + Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse);
				MessageManager.Show(LanguageManager.GetWord("ClimbTowerControl_200") + Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse);
				Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse = 0u;
				Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse = 0u;
			}
			else
			{
				ErrorCodeManager.ShowError(dungeonGetTowerRewardMsg_8_.code);
			}
		}

		private void Fun_8_22(INetData data)
		{
			DungeonTowerResetMsg_8_22 dungeonTowerResetMsg_8_ = new DungeonTowerResetMsg_8_22();
			dungeonTowerResetMsg_8_.read(data.GetMemoryStream());
			if (dungeonTowerResetMsg_8_.code == 0)
			{
				// A successful reset copies the map id, the reset count and the price into the
				// mode.
				Singleton<ClimbTowerMode>.Instance.LastMapId = dungeonTowerResetMsg_8_.mapid;
				Singleton<ClimbTowerMode>.Instance.ResetTimes = dungeonTowerResetMsg_8_.resetTime;
				Singleton<ClimbTowerMode>.Instance.Price = dungeonTowerResetMsg_8_.price;
			}
			else
			{
				ErrorCodeManager.ShowError(dungeonTowerResetMsg_8_.code);
			}
		}

		private void Fun_8_23(INetData data)
		{
			DungeonSpiritSoulMsg_8_23 dungeonSpiritSoulMsg_8_ = new DungeonSpiritSoulMsg_8_23();
			dungeonSpiritSoulMsg_8_.read(data.GetMemoryStream());
			Singleton<ClimbTowerMode>.Instance.CurSpiritSoul = dungeonSpiritSoulMsg_8_.spiritSoul;
		}

		private void Fun_8_27(INetData data)
		{
			DungeonTowerMopupMsg_8_27 dungeonTowerMopupMsg_8_ = new DungeonTowerMopupMsg_8_27();
			dungeonTowerMopupMsg_8_.read(data.GetMemoryStream());
			if (dungeonTowerMopupMsg_8_.code == 0)
			{
				// The totals restart at zero and are summed over the floors the loop walks.
				Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add = 0;
				Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add = 0;
				SysThroughVo tower = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.LastMapId);
				// Walks the tower chain from LastMapId toward MaxId. A LastMapId of 0 starts at
				// MapId, and every later step moves to the floor's next and adds that floor's
				// points. The walk stops when next is not positive, a floor is missing or MaxId is
				// no longer above LastMapId. Example: LastMapId 0, MapId 10, MaxId 12, floors
				// linked 10→11→12: floors 10, 11 and 12 are added.
				while (Singleton<ClimbTowerMode>.Instance.LastMapId == 0 || (tower != null && tower.next > 0 && Singleton<ClimbTowerMode>.Instance.MaxId > Singleton<ClimbTowerMode>.Instance.LastMapId))
				{
					if (Singleton<ClimbTowerMode>.Instance.LastMapId == 0)
					{
						Singleton<ClimbTowerMode>.Instance.LastMapId = Singleton<ClimbTowerMode>.Instance.MapId;
					}
					else
					{
						Singleton<ClimbTowerMode>.Instance.LastMapId = (uint)tower.next;
					}
					tower = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.LastMapId);
					if (tower != null)
					{
						Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add += tower.spirit_point;
						Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add += tower.soul_point;
					}
				}
				// Whatever the walk reached, LastMapId ends at MaxId.
				Singleton<ClimbTowerMode>.Instance.LastMapId = Singleton<ClimbTowerMode>.Instance.MaxId;
				Singleton<ClimbTowerMode>.Instance.ResetTimes = Singleton<ClimbTowerMode>.Instance.ResetTimes;
				// Tower info is requested again only while the box is open.
				if (Singleton<ClimbTowerMode>.Instance.IsBoxOpen)
				{
					Singleton<ClimbTowerMode>.Instance.GetTowerInfo();
				}
			}
			else
			{
				ErrorCodeManager.ShowError(dungeonTowerMopupMsg_8_.code);
			}
		}

		private void OnSuccess()
		{
			EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, GoNext);
		}

		public void ReciveChallengeResult(byte result)
		{
			if (result == 1)
			{
				// If a story is already playing, or no exit-scene story starts for this map,
				// success runs at once. Otherwise OnSuccess is handed to the story as its
				// callback.
				if (MapMode.InStory || !Singleton<StoryControl>.Instance.PlayExitSceneStory((uint)MapParser.Instance.MapResouceId, OnSuccess))
				{
					OnSuccess();
				}
			}
			else
			{
				// Any result other than 1 is treated as failure.
				EffectMgr.Instance.CreateUIEffect("30009", Vector3.zero, ChallengeFailResultAnimCallBack);
			}
		}

		private void ChallengeFailResultAnimCallBack()
		{
			// With HP left, the copy is quit normally. With none, the player revives back in the
			// city and a pay prompt opens. The tower view is opened after both branches.
			if (MeVo.instance.CurHp > 0)
			{
				ChallengeEnd();
			}
			else
			{
				Singleton<CopyFailView>.Instance.ReviveReturnCity();
				Singleton<MapControl>.Instance.ShowPay("ShowPay");
				Debug.Log("没血失败");
			}
			Singleton<ClimbTowerView>.Instance.OpenView(true);
		}

		private string UpdateCountInfo()
		{
			SysThroughVo tower = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.MapId);
			// Caches and returns " x " plus the current floor's spirit points.
			Countnum = " x " + tower.spirit_point;
			return Countnum;
		}

		private void CheckAutoToNext()
		{
			// Each call lowers remainSecond by one and schedules itself again only while a confirm
			// dialog is open, so closing the dialog stops the countdown. At zero it closes the
			// dialog and changes scene. Example: GoNext sets 5, and the fifth tick reaches 0.
			remainSecond -= 1f;
			if (remainSecond > 0f)
			{
				if (ConfirmMgr.Instance.CurrentConfirmView != null)
				{
					ConfirmMgr.Instance.CurrentConfirmView.labTips.text = GetNextTip();
					vp_Timer.In(1f, CheckAutoToNext);
				}
			}
			else
			{
				if (ConfirmMgr.Instance.CurrentConfirmView != null)
				{
					ConfirmMgr.Instance.CurrentConfirmView.CloseView();
				}
				Singleton<MapMode>.Instance.changeScene(nextMapId, true, 5f, 1.5f);
			}
		}

		private void CheckAutoGoHome()
		{
			remainSecond -= 1f;
			// This countdown works like CheckAutoToNext, but at zero it ends the challenge.
			if (remainSecond > 0f)
			{
				if (ConfirmMgr.Instance.CurrentConfirmView != null)
				{
					ConfirmMgr.Instance.CurrentConfirmView.labTips.text = GetGoHomeTip();
					vp_Timer.In(1f, CheckAutoGoHome);
				}
			}
			else
			{
				if (ConfirmMgr.Instance.CurrentConfirmView != null)
				{
					ConfirmMgr.Instance.CurrentConfirmView.CloseView();
				}
				ChallengeEnd();
			}
		}

		private string GetNextTip()
		{
			SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(nextMapId);
			// This is the same check GoNext uses to start CheckAutoToNext, so the tip shows a
			// countdown only when one is running.
			if (MeVo.instance.Level >= 43 && mapVo != null && mapVo.lvl <= MeVo.instance.Level)
			{
				return string.Format(LanguageManager.GetWord("ClimbTowerControl_300"), remainSecond);
			}
			return LanguageManager.GetWord("ClimbTowerControl_301");
		}

		private string GetGoHomeTip()
		{
			return string.Format(LanguageManager.GetWord("ClimbTowerControl_700"), remainSecond);
		}

		private void GetPanel()
		{
			GameObject gameObject = GameObject.Find("Map/Stages/16000/Plane002");
			if (gameObject == null)
			{
				return;
			}
			// Turns off the Animator on that stage object when the object exists; otherwise
			// nothing happens.
			gameObject.GetComponent<Animator>().enabled = false;
		}

		public void GoNext()
		{
			// Clears any pending auto-advance timer before a new flow starts.
			vp_Timer.CancelAll("CheckAutoToNext");
			uint num = Singleton<ClimbTowerMode>.Instance.MapId;
			SysThroughVo thv = BaseDataMgr.instance.GetTower(num);
			if (thv != null)
			{
				// The current floor is recorded as LastMapId before moving on.
				Singleton<ClimbTowerMode>.Instance.LastMapId = num;
				num = (uint)thv.next;
				// A next that is not positive means there is no further floor, so the challenge
				// ends.
				if (num > 0)
				{
					thv = BaseDataMgr.instance.GetTower(num);
					remainSecond = 5f;
					nextMapId = (uint)thv.map_id;
					SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(nextMapId);
					// If the player meets the next map's level, they may continue or leave.
					// Otherwise the dialog offers only ways out, under a go-home countdown.
					if (MeVo.instance.Level >= mapVo.lvl)
					{
						isGetCount = true;
						GetPanel();
						if (MeVo.instance.Level >= 43 && mapVo != null && mapVo.lvl <= MeVo.instance.Level)
						{
							vp_Timer.In(1f, CheckAutoToNext);
						}
						// The first button checks the level again when clicked, then picks up
						// drops and changes scene, or shows an error and quits. The second button
						// quits. Both cancel the countdown and clear toNextView.
						ConfirmMgr.Instance.ShowSelectOneAlert3(GetNextTip(), "SELECT_ONE", delegate
						{
							vp_Timer.CancelAll("CheckAutoToNext");
							SysMapVo mapVo2 = BaseDataMgr.instance.GetMapVo(nextMapId);
							if (mapVo2.lvl <= MeVo.instance.Level)
							{
								Singleton<MapControl>.Instance.PickDropItems();
								Singleton<MapMode>.Instance.changeScene((uint)thv.map_id, true, 5f, 1.5f);
							}
							else
							{
								MessageManager.ShowError(LanguageManager.GetWord("ClimbTowerControl_600"));
								Singleton<CopyMode>.Instance.ApplyQuitCopy(false);
							}
							toNextView = null;
						}, LanguageManager.GetWord("ClimbTowerControl_400"), delegate
						{
							vp_Timer.CancelAll("CheckAutoToNext");
							Singleton<CopyMode>.Instance.ApplyQuitCopy(false);
							toNextView = null;
						}, LanguageManager.GetWord("ClimbTowerControl_500"));
					}
					else
					{
						GetPanel();
						isGetCount = false;
						vp_Timer.In(1f, CheckAutoGoHome);
						// Both buttons close the dialog, cancel the countdown and end the
						// challenge.
						ConfirmMgr.Instance.ShowSelectOneAlert3(GetNextTip(), "SELECT_ONE", delegate
						{
							if (ConfirmMgr.Instance.CurrentConfirmView != null)
							{
								ConfirmMgr.Instance.CurrentConfirmView.CloseView();
							}
							vp_Timer.CancelAll("CheckAutoGoHome");
							ChallengeEnd();
						}, LanguageManager.GetWord("ClimbTowerControl_400"), delegate
						{
							if (ConfirmMgr.Instance.CurrentConfirmView != null)
							{
								ConfirmMgr.Instance.CurrentConfirmView.CloseView();
							}
							vp_Timer.CancelAll("CheckAutoGoHome");
							ChallengeEnd();
						}, LanguageManager.GetWord("ClimbTowerControl_500"));
					}
				}
				else
				{
					ChallengeEnd();
				}
			}
			else
			{
				ChallengeEnd();
			}
		}

		public void ChallengeEnd()
		{
			Singleton<CopyMode>.Instance.ApplyQuitCopy(false);
			Singleton<ClimbTowerView>.Instance.OpenView(true);
		}

		public void CloseClimbTowerView()
		{
			Singleton<ClimbTowerRewardView>.Instance.CloseView();
			Singleton<ClimbTowerInfoView>.Instance.CloseView();
			Singleton<ClimbTowerMainView>.Instance.CloseView();
			Singleton<ClimbTowerView>.Instance.CloseView();
		}

		public void OpenBox()
		{
			// The waiting view stays up until the box reply handler closes it.
			Singleton<WaitingView>.Instance.OpenView();
			MemoryStream data = Proto.Module_8.write_8_29();
			AppNet.gameNet.send(data);
		}
	}
}
