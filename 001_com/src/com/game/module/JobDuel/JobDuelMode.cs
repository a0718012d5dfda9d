/*
 * Keeps the client state of the job duel activity: ranking pages, the current phase and its end
 * time, the player's qualify info, sweep state and section, the finals vs data, and the vs tables
 * and bets. The message handlers store what the server sends, then call DataUpdateWithParam with
 * one of the UPDATE_ codes so that listeners redraw. Several handlers also refresh the activity
 * buttons through ExperienceMode. OnResult sets AutoMatchNext, and OnEnterCity reads it to fetch
 * qualify info again and apply for a new match a second later. It also builds the section and job
 * toggle tabs that the views use.
 */
using com.game.data;
using com.game.manager;
using com.game.module.login.rolecreate;
using com.game.module.test;
using com.game.Public.Confirm;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.JobDuel
{
	/// <summary>
	/// A singleton through BaseMode, reached as JobDuelMode.Instance.
	/// </summary>
	class JobDuelMode : BaseMode<JobDuelMode>
	{
		#region 数据缓存

		#region 静态常量
		/// <summary>
		/// The first argument of DataUpdateWithParam. Listeners use it to tell which data changed,
		/// so each code must stay distinct.
		/// </summary>
		public const byte UPDATE_STATE = 1;
		public const byte UPDATE_QUALIFYINFO = 2;
		public const byte UPDATE_RANK = 3;
		public const byte UPDATE_MATCH_OK = 4;
		public const byte UPDATE_MOPUP = 5;
		public const byte UPDATE_MYSECTION = 6;
		public const byte UPDATE_VSTABE = 7;
		public const byte UPDATE_VSBET = 8;
		public const byte UPDATE_TOTAL_BET_TIMES = 9;
		public const byte UPDATE_VS_SCORE = 10;
		public const byte UPDATE_VS_RESULT = 11;
		#endregion

		/// <summary>
		/// The containers are made here so that the handlers can add to them or index them without
		/// null checks. rankList is replaced later when page 1 arrives.
		/// </summary>
		public JobDuelMode()
		{
			rankList = new List<PJobDuelRank>();
			VsTable = new Dictionary<int, List<PJobDuelVs>>();
			VsBet = new Dictionary<int, List<PJobDuelBet>>();
		}

		/// <summary>
		/// 当前页数
		/// </summary>
		public byte Page { get; set; }

		/// <summary>
		/// 总页面
		/// </summary>
		public byte PageSum { get; private set; }

		/// <summary>
		/// 刷新好友排行榜玩家下标
		/// </summary>
		public int flashIndex { get; private set; }

		/// <summary>
		/// 当前状态
		/// </summary>
		public JobDuelState state { get; private set; }

		/// <summary>The phases the guide's way in tells apart: up to NOT_OPEN (the ranking is over, the finals not open) the duel view opens, after it the bet view.</summary>
		public static class State
		{
			public const JobDuelState NOT_OPEN = JobDuelState.rankingEnd;
		}

		/// <summary>
		/// 当前状态截止时间
		/// </summary>
		public float stateEndTime { get; private set; }

		/// <summary>
		/// 扫荡状态
		/// </summary>
		public byte mopUpState { get; private set; }

		/// <summary>
		/// 我目前段位
		/// </summary>
		public byte MySection { get; private set; }

		/// <summary>
		/// 活动是否开始
		/// </summary>
		public bool IsStartJD
		{
			get
			{
				// The flag is true only while feature 376 is open and the state is ranking.
				// OnState pushes this value to the activity button with the same id.
				return OpenLevelLimitManager.CheckOpenState(376) && state == JobDuelState.ranking;
			}
		}

		/// <summary>
		/// 能否显示竞猜活动
		/// </summary>
		public bool IsShowBet
		{
			get
			{
				// This relies on the order of the JobDuelState values, because the state must lie
				// strictly between signUp and over.
				return OpenLevelLimitManager.CheckOpenState(377) && state > JobDuelState.signUp && state < JobDuelState.over;
			}
		}


		/// <summary>
		/// A mopUpState of 1 means the sweep is done and 0 means a sweep is possible. Any other
		/// value makes both flags false.
		/// </summary>
		public bool IsMopup { get { return mopUpState == 1; } }
		public bool isCanMopuo { get { return mopUpState == 0; } }

		public bool isOpenMyVs
		{
			get { return OpenLevelLimitManager.CheckOpenState(378) && MyVsData !=null; }
		}
		/// <summary>
		/// 排行数据
		/// </summary>
		public List<PJobDuelRank> rankList;


		/// <summary>
		/// 接收好友排行
		/// </summary>
		/// <param name="msg"></param>
		public void OnRank(JobDuelQualifyRankMsg_102_3 msg)
		{
			Page = msg.page;
			PageSum = msg.sum;
			// flashIndex marks where the new rows start. For example, with 20 rows loaded, a page
			// 2 of 20 rows sets flashIndex to 20 and the list grows to 40. Page 0 or 1 replaces
			// the list and resets flashIndex to 0.
			flashIndex = rankList.Count;
			if (Page <= 1)
			{
				flashIndex = 0;
				rankList = msg.list;
			}
			else
			{
				rankList.AddRange(msg.list);
			}
			DataUpdateWithParam(UPDATE_RANK);
		}

		public void OnState(byte state, System.UInt32 countdown)
		{
			this.state = (JobDuelState)state;
			// The server countdown in seconds becomes an absolute realtimeSinceStartup time. A
			// countdown of 60 at 100.5 gives 160.5, and the time left is stateEndTime minus the
			// current time.
			stateEndTime = countdown + Time.realtimeSinceStartup;
			// The buttons must be refreshed after state is assigned, because IsStartJD and
			// IsShowBet read it.
			Experience.ExperienceMode.Instance.UpdateActBtn(376, IsStartJD);
			Experience.ExperienceMode.Instance.UpdateActBtn(377, IsShowBet);
			DataUpdateWithParam(UPDATE_STATE, state);
		}



		/// <summary>
		/// 我的数据
		/// </summary>
		public JobDuelQualifyInfoMsg_102_2 MyInfo { get; private set; }

		/// <summary>
		/// 收到我的数据
		/// </summary>
		/// <param name="msg"></param>
		public void OnQualifyInfo(JobDuelQualifyInfoMsg_102_2 msg)
		{
			MyInfo = msg;
			mopUpState = msg.mopUpState;
			DataUpdateWithParam(UPDATE_QUALIFYINFO, msg);
		}


		/// <summary>
		/// 扫荡胜利
		/// </summary>
		public void OnMopUp(byte mopUpState)
		{
			this.mopUpState = mopUpState;
			DataUpdateWithParam(UPDATE_MOPUP, mopUpState);
		}

		/// <summary>
		/// 匹配成功
		/// </summary>
		/// <param name="msg"></param>
		public void UpdateMathOk(JobDuelMatchResultMsg_102_6 msg)
		{
			//匹配时防止旧数据
			if (String.IsNullOrEmpty(msg.name))
			{
				// A random name is filled in so that the match view never shows an empty opponent
				// name.
				msg.name = RoleRandomNameMode.Instance.getRandomName(1, 0);
			}
			DataUpdateWithParam(UPDATE_MATCH_OK, msg);
		}

		public void UpdateRobot(List<PRobot> list)
		{
			// SetRobotAi is passed as the callback that is run with the robot's display.
			PlayerRobotMgr.Instance.SetRobot(list, SetRobotAi);
		}

		//设置原地打坐ai
		public void SetRobotAi(PlayerDisplay enemyDisplay)
		{
			if (enemyDisplay != null)
			{
				MapParser.Instance.NeedSyn = false;
				enemyDisplay.Controller.AiController.SetAi(true);
				// The enemy's camp is set against the player's own: camp 1 gives the enemy 2, and
				// any other camp gives it 1.
				enemyDisplay.GetMeVoByType<com.game.vo.PlayerVo>().fightCamp = (byte)(com.game.vo.MeVo.instance.fightCamp == 1 ? 2 : 1);
			}
		}
		/// <summary>
		/// 更新自己段位
		/// </summary>
		/// <param name="section"></param>
		public void UpdateMySection(byte section)
		{
			MySection = section;
			DataUpdateWithParam(UPDATE_MYSECTION, MySection);
		}


		/// <summary>
		/// 收到我的决斗对阵列表
		/// </summary>
		/// <param name="msg"></param>
		public void OnMyVs(JobDuelMyVsMsg_102_15 msg)
		{
			// A null message clears the finals data, closes the finals view and hides button 378,
			// since isOpenMyVs needs non-null data. A message with state 2 asks the player to
			// confirm, then enters the vs.
			MyVsData = msg;
			Experience.ExperienceMode.Instance.UpdateActBtn(378, isOpenMyVs);
			if (MyVsData == null)
			{
				JobDueFinalsView.Instance.CloseView();
			}
			else
			{
				// This is an absolute end time built the same way as stateEndTime.
				MyVsTime = msg.countdown + UnityEngine.Time.realtimeSinceStartup;
				if (MyVsData.state == 2)
				{
					ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("JobDuelMode_100"), "OK", delegate
					{
						JobDuelControl.Instance.IntoMyVs();
					});
				}
			}
		}

		/// <summary>
		/// VS对战结果
		/// </summary>
		/// <param name="type"></param>
		/// <param name="result"></param>
		public void OnVsBattleResult(byte type, byte result)
		{
			// The finals data is cleared first, which closes the finals view before the result
			// view opens.
			OnMyVs(null);
			string desc = null;
			// Result 1 and every other result use separate texts. Type 1 uses a fixed text, and
			// other types fill a template with a part chosen by whether the type is 2.
			if (result == 1)
			{
				if (type == 1)
				{
					desc = LanguageManager.GetWord("JobDuelMode_200");
				}
				else
				{
					desc = string.Format(LanguageManager.GetWord("JobDuelMode_300"), type == 2 ? "" : "半");
				}
			}
			else
			{
				if (type == 1)
				{
					desc = LanguageManager.GetWord("JobDuelMode_400");
				}
				else
				{
					desc = string.Format(LanguageManager.GetWord("JobDuelMode_500"), type == 2 ? LanguageManager.GetWord("JobDuelMode_600") : LanguageManager.GetWord("JobDuelMode_700"));
				}
			}
			JobDuelResultView.Instance.OpenView(result, desc);
		}

		/// <summary>
		/// 我的VS排行榜
		/// </summary>
		public JobDuelMyVsMsg_102_15 MyVsData;

		public float MyVsTime;

		/// <summary>
		/// 标记下一次进城是否尝试报名
		/// </summary>
		public bool AutoMatchNext;

		/// <summary>
		/// 计算一个职业一个段位所属的序号
		/// </summary>
		/// <param name="job"></param>
		/// <param name="section"></param>
		/// <returns></returns>
		public int GetVsTableIndex(byte job, byte section)
		{
			// For example, job 2 and section 3 give 203. Keys stay distinct while the section is
			// below 100.
			return job * 100 + section;
		}

		/// <summary>
		/// 转盘对阵表
		/// </summary>
		public Dictionary<int, List<PJobDuelVs>> VsTable;
		/// <summary>
		/// 下注
		/// </summary>
		public Dictionary<int, List<PJobDuelBet>> VsBet;


		// 转盘对阵表
		public void OnVsTable(JobDuelVsTableMsg_102_12 msg)
		{
			// The whole list for this job and section is replaced, and listeners receive the whole
			// dictionary.
			VsTable[GetVsTableIndex(msg.job, msg.section)] = msg.list;
			DataUpdateWithParam(UPDATE_VSTABE, VsTable);
		}

		/// <summary>
		/// 下注信息
		/// </summary>
		/// <param name="msg"></param>
		public void UpdateBet(JobDuelBetMsg_102_13 msg)
		{
			int index = GetVsTableIndex(msg.job, msg.section);
			// An update merges the bets. For each incoming bet, entries with the same type and
			// index are removed before the new one is added, which leaves one entry per pair. This
			// happens only when a list already exists for the key. A message that is not an update
			// replaces the list.
			if (msg.isUpdate)
			{
				if (VsBet.ContainsKey(index))
				{
					foreach (var nBet in msg.list)
					{
						VsBet[index].RemoveAll(b => b.type == nBet.type && b.index == nBet.index);
						VsBet[index].Add(nBet);
					}
				}
			}
			else
			{
				VsBet[index] = msg.list;
			}
			DataUpdateWithParam(UPDATE_VSBET, VsBet);
		}

		/// <summary>
		/// 比赛会播报转盘下注信息
		/// </summary>
		/// <param name="msg"></param>
		public void UpdateTotalBet(JobDuelSeeTotalBetTimesMsg_102_14 msg)
		{
			DataUpdateWithParam(UPDATE_TOTAL_BET_TIMES, msg.diam);
		}

		/// <summary>
		/// This lets a view reuse a cached table. When one exists it is broadcast again and the
		/// method returns true; otherwise it returns false without broadcasting.
		/// </summary>
		public bool TryUpdateVsTable(byte job, byte section)
		{
			if (VsTable.ContainsKey(GetVsTableIndex(job, section)))
			{
				DataUpdateWithParam(UPDATE_VSTABE, VsTable);
				return true;
			}
			return false;
		}

		/// <summary>
		/// 收到战斗录像
		/// </summary>
		/// <param name="msg"></param>
		public void OnResult(JobDuelBattleResultMsg_102_7 msg)
		{
			// The fight is stopped on the client first: the countdown effect is cleared and the AI
			// of every player and pet is turned off. Then the result view opens and AutoMatchNext
			// is flagged.
			PkStartCountdownControl.ClearTimeEffect();
			foreach (var p in AppMap.Instance.playerList)
			{
				// Players that lack a controller or an AI controller are skipped.
				if (p == null || p.Controller == null || p.Controller.AiController == null)
					continue;
				p.Controller.AiController.SetAi(false);
				p.SetPetAIEnabled(false);
			}
			JobDuelResultView.Instance.OpenView(msg);
			AutoMatchNext = true;
		}

		/// <summary>
		/// 收到进城了
		/// </summary>
		public void OnEnterCity()
		{
			if (AutoMatchNext)
			{
				// Qualify info is refreshed at once, and the rematch waits one second. If the duel
				// view is not open by then, AutoMatchNext stays true, so the next city entry tries
				// again.
				JobDuelControl.Instance.GetQualifyInfo();
				//播完战斗播这里
				vp_Timer.In(1, () =>
				{
					//没有暂离才跳转
					if (JobDuelView.Instance.IsOpened)
					{
						JobDuelView.Instance.ApplyMatch();
						AutoMatchNext = false;
					}
				});
			}
		}


		/// <summary>
		/// InitJobDuelTab indexes these labels by tab position. The array has six entries, so it
		/// can label six sections.
		/// </summary>
		static string[] numName = new string[] {
			LanguageManager.GetWord("JobDuelMode_800"),
			LanguageManager.GetWord("JobDuelMode_900"),
			LanguageManager.GetWord("JobDuelMode_1000"),
			LanguageManager.GetWord("JobDuelMode_1100"),
			LanguageManager.GetWord("JobDuelMode_1200"),
			LanguageManager.GetWord("JobDuelMode_1300") };
		/// <summary>
		/// 等级切换
		/// </summary>
		/// <param name="onSectionChange"></param>
		public void InitJobDuelTab(UIGrid grid, Action<byte> onSectionChange)
		{
			var list = BaseDataMgr.instance.GetDataListByType<SysJobDuelRankVo>();
			// The dictionary removes duplicate config rows by section, and the last row wins. Its
			// count sets how many tabs are built.
			Dictionary<uint, SysJobDuelRankVo> dic = new Dictionary<uint, SysJobDuelRankVo>();
			foreach (var vo in list)
			{
				dic[vo.section] = vo;
			}
			UIToggle toggle = null;
			// The first toggle is the existing child named "0", and each later toggle is cloned
			// from the one before it. The names count down: with 6 sections, i=0 is named "6" and
			// i=5 is named "1".
			for (uint i = 0; i < dic.Count; i++)
			{
				if (i == 0)
				{
					toggle = NGUITools.FindInChild<UIToggle>(grid.gameObject, "0");
				}
				else
				{
					toggle = NGUITools.AddChild(grid.gameObject, toggle.gameObject).GetComponent<UIToggle>();
				}
				toggle.name = (dic.Count - i).ToString();
				// The section is copied on each pass so that every closure keeps its own value,
				// which is i+1.
				var section = i + 1;
				toggle.onStateChange = (s) =>
				{
					if (s) onSectionChange((byte)section);
				};
				var labels = toggle.gameObject.GetComponentsInChildren<UILabel>(true);
				var label = labels[0];
				var sectionStr = string.Format(LanguageManager.GetWord("JobDuelMode_1400"), numName[i]);
				// The first two child labels both get the same section text.
				labels[1].text = sectionStr;
				label.text = sectionStr;
				if (section == JobDuelMode.Instance.MySection)
				{
					toggle.startsActive = true;
				}
			}
			grid.Reposition();
		}

		public void InitHeadTab(UIGrid table, Action<byte> onSectionChange)
		{
			// This builds three job tabs, for jobs 1 to 3, on the children "0", "1" and "2". The
			// icon id is (i+1)*10+1, so job 2 gets 21. A selected tab is scaled to 0.82 and an
			// unselected one to 0.6. The callback receives the job number, and the player's own
			// job starts active.
			for (int i = 0; i < 3; i++)
			{
				byte job = (byte)(i + 1);
				var headSp = NGUITools.FindInChild<UISprite>(table.gameObject, i + "/head");
				headSp.SetItemIcon((i + 1) * 10 + 1);
				UIToggle toggle = headSp.transform.parent.gameObject.GetComponent<UIToggle>();
				toggle.onStateChange = (s) =>
				{
					if (s) { onSectionChange(job); toggle.transform.localScale = Vector3.one * 0.82f; }
					else toggle.transform.localScale = Vector3.one * 0.6f;
				};
				if (i + 1 == com.game.vo.MeVo.instance.job)
				{
					toggle.startsActive = true;
				}
			}
		}


		public void UpdateVsScore(JobDuelVsBattleScoreMsg_102_20 msg)
		{
			DataUpdateWithParam(UPDATE_VS_SCORE, msg);
		}

		public void UpdateVsResult(JobDuelVsSingleResultMsg_102_19 msg)
		{
			// Only results with a type of 3 or less are broadcast, and only the result value is
			// passed.
			if (msg.type <= 3)
			{
				var v = msg.result;
				DataUpdateWithParam(UPDATE_VS_RESULT, v);
			}
		}
		#endregion
	}
}
