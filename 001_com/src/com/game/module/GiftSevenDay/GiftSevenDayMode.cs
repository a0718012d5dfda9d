/*
 * Caches the seven-day achievement snapshot sent by the server and keeps it current with
 * incremental patches. OnInfo replaces the whole snapshot. UpdateInfo, UpdateDailyReward,
 * UpdateReward and OnGetDailyReward edit entries inside it and return early while no snapshot
 * exists, so OnInfo must arrive first. Each change is announced through DataUpdateWithParam with
 * UPDATE_IINFO or UPDATE_DAILY_REWARD, and the whole Info is passed along. ShowTips and IsOpen are
 * recomputed from the snapshot on every read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.Experience;
using com.game.module.test;
using Com.Game.Module.TopList;
using Proto;

namespace com.game.module.GiftSevenDay
{
	internal class GiftSevenDayMode : BaseMode<GiftSevenDayMode>
	{
		public GiftSevenDayAchieveMsg_29_63 Info { get; private set; }

		/// <summary>
		/// True when any unlocked day has something pending: an achievement with a non-empty doList
		/// and type at most openDays, a daily reward in state 1 for a day up to openDays, or a
		/// ranking entry with goalState 1 at an index i where i + 1 is at most openDays. For
		/// example, with openDays 3, specialArr[3] is skipped because 4 &gt; 3.
		/// </summary>
		public override bool ShowTips
		{
			get
			{
				bool result = false;
				if (this.Info != null)
				{
					using (List<PCustomDataType.PAchieve>.Enumerator enumerator = this.Info.list.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							PCustomDataType.PAchieve el = enumerator.Current;
							if (el.doList.Count > 0 && el.type <= this.Info.openDays)
							{
								result = true;
								break;
							}
						}
					}
					if (!result)
					{
						using (List<PCustomDataType.PSevenDayDailyReward>.Enumerator enumerator2 = this.Info.dailyReward.GetEnumerator())
						{
							while (enumerator2.MoveNext())
							{
								PCustomDataType.PSevenDayDailyReward el2 = enumerator2.Current;
								if (el2.state == 1 && el2.day <= this.Info.openDays)
								{
									result = true;
									break;
								}
							}
						}
					}
					// Each value in specialArr is used as a key into m_AcitivitysDicSpecial, so
					// every one must be present there.
					if (!result && Singleton<RankMode>.Instance.m_AcitivitysDicSpecial.Count > 0)
					{
						for (int i = 0; i < Singleton<RankMode>.Instance.specialArr.Count; i++)
						{
							if (i + 1 <= this.Info.openDays && Singleton<RankMode>.Instance.m_AcitivitysDicSpecial[Singleton<RankMode>.Instance.specialArr[i]].goalState == 1)
							{
								result = true;
								break;
							}
						}
					}
				}
				return result;
			}
		}

		public bool IsOpen
		{
			get
			{
				// Needs a snapshot, and an openDays value of 8 or more makes it false.
				return OpenLevelLimitManager.CheckOpenState(286, false) && this.Info != null && this.Info.openDays < 8;
			}
		}

		public void OnInfo(GiftSevenDayAchieveMsg_29_63 msg)
		{
			this.Info = msg;
			Singleton<ExperienceMode>.Instance.UpdateActBtn(286, this.IsOpen);
			base.DataUpdateWithParam(UPDATE_IINFO, this.Info);
			base.DataUpdateWithParam(UPDATE_DAILY_REWARD, this.Info);
		}

		public void UpdateInfo(GiftSevenDayUpdateMsg_29_65 msg)
		{
			if (this.Info == null)
			{
				return;
			}
			// Achievements are matched on type and subtype. An unknown pair is appended, and a
			// known one gets its doList and n replaced from the message.
			PCustomDataType.PAchieve achieve = this.Info.list.Find((PCustomDataType.PAchieve p) => p.type == msg.type && p.subtype == msg.subtype);
			if (achieve == null)
			{
				achieve = new PCustomDataType.PAchieve();
				achieve.type = msg.type;
				achieve.subtype = msg.subtype;
				achieve.doList = msg.doList;
				achieve.n = msg.n;
				this.Info.list.Add(achieve);
			}
			else
			{
				achieve.doList = msg.doList;
				achieve.n = msg.n;
			}
			base.DataUpdateWithParam(UPDATE_IINFO, this.Info);
		}

		public void UpdateDailyReward(GiftSevenDayDailyRewardUpdateMsg_29_67 msg)
		{
			if (this.Info == null)
			{
				return;
			}
			PCustomDataType.PSevenDayDailyReward reward = this.Info.dailyReward.Find((PCustomDataType.PSevenDayDailyReward p) => p.day == msg.day);
			if (reward == null)
			{
				return;
			}
			reward.n = msg.n;
			reward.state = msg.rewardState;
			base.DataUpdateWithParam(UPDATE_DAILY_REWARD, this.Info);
		}

		public void UpdateReward(ushort id)
		{
			if (this.Info == null)
			{
				return;
			}
			// Moves the id from the first achievement whose doList holds it into that
			// achievement's doneList. When no list holds it, nothing is broadcast.
			PCustomDataType.PAchieve p = this.Info.list.Find((PCustomDataType.PAchieve a) => a.doList.Contains((uint)id));
			if (p != null)
			{
				p.doList.Remove((uint)id);
				p.doneList.Add((uint)id);
				base.DataUpdateWithParam(UPDATE_IINFO, this.Info);
			}
		}

		public void OnGetDailyReward(byte days)
		{
			if (this.Info == null)
			{
				return;
			}
			PCustomDataType.PSevenDayDailyReward p = this.Info.dailyReward.Find((PCustomDataType.PSevenDayDailyReward r) => r.day == days);
			// Set to 2 after a successful claim. ShowTips counts only state 1, so this day no
			// longer raises the tip.
			p.state = 2;
			base.DataUpdateWithParam(UPDATE_DAILY_REWARD, this.Info);
		}

		/// <summary>
		/// Event keys for DataUpdateWithParam that let listeners tell achievement changes apart
		/// from daily reward changes.
		/// </summary>
		public const byte UPDATE_IINFO = 1;

		public const byte UPDATE_DAILY_REWARD = 2;
	}
}
