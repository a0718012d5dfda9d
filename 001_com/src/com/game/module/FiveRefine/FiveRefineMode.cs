/*
 * Holds the client-side state of the refine trial: energy, the per-map trial info list and the
 * current wave counters. Each setter raises a DataUpdate code so listeners can refresh. Requests
 * go out through Module_8 writers and AppNet.gameNet. RequestRefineInfo also opens a blocking
 * waiting view. UpdateRefineInfo and UpdateWaveInfo store the values that come back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Waiting;
using Proto;

namespace Com.Game.Module.FiveRefine
{
	public class FiveRefineMode : BaseMode<FiveRefineMode>
	{
		/// <summary>
		/// Code 1 is raised by the CurEnergy setter and also by UpdateWaveInfo, so wave listeners
		/// must listen for this code too.
		/// </summary>
		public readonly int UPDATE_ENERGY;

		public readonly int UPDATE_REFINE_INFO;

		/// <summary>
		/// These match the bytes the reward view passes to GetReward: 0 for a free claim, 1 for a
		/// double claim.
		/// </summary>
		public const byte REWARD_FREE = 0;

		public const byte REWARD_DOUBLE = 1;

		public ushort curWave = 1;

		public ushort maxWave = 3;

		public bool isFiveRedinr;

		public const int MAX_GRADE = 3;

		public const byte MaxEnergy = 100;

		private int _curEnergy;

		/// <summary>
		/// Only this array is read in this class; IsStrenStoneMap matches map ids against it.
		/// </summary>
		public uint[] RefineMapIds = new uint[5] { 93001u, 93002u, 93003u, 93004u, 93005u };

		public uint[] RefineMonsterIds = new uint[5] { 930000u, 930100u, 930200u, 930300u, 930400u };

		public float[] RefineMonsterScales = new float[5] { 105f, 120f, 100f, 120f, 120f };

		public int CurEnergy
		{
			get
			{
				return _curEnergy;
			}
			set
			{
				_curEnergy = value;
				DataUpdate(UPDATE_ENERGY);
			}
		}

		public bool ShowFiveRefineTips
		{
			get
			{
				// The tip shows only when feature 53 is open, energy is above 30 and map 93001
				// still has waves left. Map 93001 is the only one checked.
				if (OpenLevelLimitManager.CheckOpenState(53, false) && CurEnergy > 30 && refineList != null && Singleton<FiveRefineMode>.Instance.GetRefineInfo(93001u) != null && Singleton<FiveRefineMode>.Instance.GetRefineInfo(93001u).wave < Singleton<FiveRefineMode>.Instance.GetRefineInfo(93001u).waveSum)
				{
					return true;
				}
				return false;
			}
		}

		public List<PCustomDataType.PTrialInfo> refineList { get; private set; }

		public FiveRefineMode()
		{
			UPDATE_ENERGY = 1;
			UPDATE_REFINE_INFO = 2;
		}

		public PCustomDataType.PTrialInfo GetRefineInfo(uint mapId)
		{
			if (refineList == null)
			{
				return null;
			}
			for (int i = 0; i < refineList.Count; i++)
			{
				if (refineList[i].mapid == mapId)
				{
					return refineList[i];
				}
			}
			return null;
		}

		public void UpdateRefineInfo(List<PCustomDataType.PTrialInfo> infoList)
		{
			refineList = infoList;
			DataUpdate(UPDATE_REFINE_INFO);
		}

		public bool IsStrenStoneMap(uint mapId)
		{
			for (int i = 0; i < RefineMapIds.Length; i++)
			{
				if (RefineMapIds[i] == mapId)
				{
					// With the five default ids, isFiveRedinr is rewritten on every call: true on
					// a match, false when no id matches.
					isFiveRedinr = true;
					return true;
				}
				isFiveRedinr = false;
			}
			return false;
		}

		public void RequestRefineInfo()
		{
			MemoryStream stream = Module_8.write_8_41();
			AppNet.gameNet.send(stream);
			Singleton<WaitingView>.Instance.OpenView(true, null);
		}

		public void GetReward(byte type)
		{
			MemoryStream stream = Module_8.write_8_43(type);
			AppNet.gameNet.send(stream);
		}

		public int GetDoubleSweepPirce(uint totalDiam)
		{
			SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(4703u);
			// The price is totalDiam / 10 times diam[0], rounded half away from zero; for example
			// 25 / 10 * 3 = 7.5 gives 8.
			return (int)Math.Round(totalDiam / 10f * (float)dataById.diam[0], MidpointRounding.AwayFromZero);
		}

		public void UpdateWaveInfo(ushort wave, ushort waveSum)
		{
			curWave = wave;
			maxWave = waveSum;
			// A wave of 0 is raised to 1 so the counter starts at 1; maxWave is stored as given.
			if (curWave <= 0)
			{
				curWave = 1;
			}
			DataUpdate(UPDATE_ENERGY);
		}
	}
}
