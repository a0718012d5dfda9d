/*
 * Holds gem refine game state received from the server and sends the game's module 107 requests
 * over the game connection. Update methods store the received message and raise a DataUpdate code
 * matching the UPGEM constants. SendStart clears b_IsGameOver and keeps m_GemInfo in
 * m_GemInfoCopy, and SendMove keeps the current gem list in TemGemList. Reward lookups read
 * SysGemRewardVo rows from BaseDataMgr, and UpdateAllReward uses them to queue item alerts.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Game.Module.GemRefine
{
	public class GemRefineMode : BaseMode<GemRefineMode>
	{
		public enum REWARDTYPE
		{
			SCORE = 1,
			GEM,
			RANK
		}

		public GemProduceRankInfoMsg_107_1 m_GemRank;

		public GemProduceGemInfoMsg_107_2 m_GemInfo;

		/// <summary>
		/// Assigned the same object as m_GemInfo in SendStart, so a later UpdateGemInfo leaves it
		/// pointing at the start-of-game info.
		/// </summary>
		public GemProduceGemInfoMsg_107_2 m_GemInfoCopy;

		/// <summary>
		/// Assigned the current gemList reference in SendMove, which keeps it after the move reply
		/// replaces m_GemInfo.
		/// </summary>
		public List<byte> TemGemList;

		public const int UPGEM_RANK = 1;

		public const int UPGEM_INFO = 2;

		public const int UPGEM_GAME_OVER = 3;

		public const int UPGEM_GET_REWART = 4;

		public const int UPGEM_START = 5;

		public const int UPGEM_CAMPSCORE = 7;

		public bool b_IsGameOver;

		public GemRefineMode()
		{
		}

		public void UpdateGemRank(GemProduceRankInfoMsg_107_1 msg)
		{
			m_GemRank = msg;
			DataUpdate(1);
		}

		public void UpdateGemInfo(GemProduceGemInfoMsg_107_2 msg)
		{
			m_GemInfo = msg;
			DataUpdate(2);
		}

		public void UpdateStart()
		{
			DataUpdate(5);
		}

		public void UpdateGameOver(bool isOver)
		{
			b_IsGameOver = isOver;
			// Code 3 is raised only when the game ends, and clearing the flag sends no update.
			if (isOver)
			{
				DataUpdate(3);
			}
		}

		public void UpdateGetReward(GemProduceGetRewardMsg_107_6 msg)
		{
			DataUpdateWithParam(3, msg);
		}

		public void UpdateCampScore(GemProduceCampScoreMsg_107_7 msg)
		{
			DataUpdateWithParam(7, msg);
		}

		public void UpdateAllReward()
		{
			GemRefineMode mode = Singleton<GemRefineMode>.Instance;
			if (mode.m_GemInfo == null)
			{
				return;
			}
			int num = 0;
			List<SysGemRewardVo> list = mode.GemRewardByType(REWARDTYPE.SCORE);
			// Flags are matched to rewards by position: flag i goes with the i-th reward of that
			// type sorted by value, and the first two numbers of its look[0] go to addOneGoods.
			for (int i = 0; i < mode.m_GemInfo.scoreReward.Count; i++)
			{
				if (mode.m_GemInfo.scoreReward[i] == 1)
				{
					num++;
					Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(list[i].look[0][0], list[i].look[0][1], 0, 0);
				}
			}
			list = mode.GemRewardByType(REWARDTYPE.GEM);
			for (int j = 0; j < mode.m_GemInfo.gemReward.Count; j++)
			{
				if (mode.m_GemInfo.gemReward[j] == 1)
				{
					num++;
					Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(list[j].look[0][0], list[j].look[0][1], 0, 0);
				}
			}
			// addComplete runs only if something was queued; for example, score flags {0,1} and
			// gem flags {1} queue two items.
			if (num > 0)
			{
				Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
			}
		}

		public void SendGameRankInfo(byte type)
		{
			MemoryStream msg = Module_107.write_107_1(type);
			AppNet.gameNet.send(msg);
		}

		public void SendGameInfo()
		{
			MemoryStream msg = Module_107.write_107_2();
			AppNet.gameNet.send(msg);
		}

		public void SendStart()
		{
			b_IsGameOver = false;
			m_GemInfoCopy = m_GemInfo;
			MemoryStream msg = Module_107.write_107_3();
			AppNet.gameNet.send(msg);
		}

		public void SendBackout()
		{
			MemoryStream msg = Module_107.write_107_4();
			AppNet.gameNet.send(msg);
		}

		public void SendMove(byte dir)
		{
			MemoryStream msg = Module_107.write_107_5(dir);
			AppNet.gameNet.send(msg);
			// Needs m_GemInfo set; reading it after send still gets the old list, because the
			// reply arrives later.
			TemGemList = m_GemInfo.gemList;
		}

		public void SendGetReward(byte t, ushort index)
		{
			MemoryStream msg = Module_107.write_107_6(t, index);
			AppNet.gameNet.send(msg);
		}

		public void SendCampScore()
		{
			MemoryStream msg = Module_107.write_107_7();
			AppNet.gameNet.send(msg);
		}

		public void Send2048Over()
		{
			MemoryStream msg = Module_107.write_107_8();
			AppNet.gameNet.send(msg);
		}

		public List<SysGemRewardVo> GemRewardByType(REWARDTYPE t)
		{
			List<SysGemRewardVo> list = new List<SysGemRewardVo>();
			List<SysGemRewardVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysGemRewardVo>();
			foreach (SysGemRewardVo item in dataListByType)
			{
				if (item.type == (uint)t)
				{
					list.Add(item);
				}
			}
			// Sorts ascending by value, for example values 3 and 10 compare as -7.
			list.Sort(delegate(SysGemRewardVo o1, SysGemRewardVo o2)
			{
				return (int)(o1.value - o2.value);
			});
			return list;
		}

		public SysGemRewardVo GemRewardByIndex(byte t, uint Index)
		{
			List<SysGemRewardVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysGemRewardVo>();
			foreach (SysGemRewardVo item in dataListByType)
			{
				// Returns the first row with both the type and the value, or null when none
				// matches.
				if (item.type == (uint)t && item.value == Index)
				{
					return item;
				}
			}
			return null;
		}

		public uint GetGemID(uint lvl)
		{
			// Level 0 maps to 1, and any other level is offset by 103000, so level 2 gives 103002.
			if (lvl == 0)
			{
				return 1u;
			}
			return lvl + 103000;
		}
	}
}
