/*
 * Turns a dungeon reward message from the server into an AwardVo and sends the request to claim a
 * reward. UpdateAwardData rebuilds the award on each call. It folds dropped gold and experience
 * into single entries, adds the dungeon's configured amounts, and fills in draw and first-clear
 * data. The award property exposes the result until clear sets it to null. getReward and
 * GetDoubleReward send the same request with argument 0 or 2.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Copy
{
	public class AwardMode : BaseMode<AwardMode>
	{
		private AwardVo _award = new AwardVo();

		public bool isTestMode;

		//是否为每日副本
		public bool IsDailyDungeon;

		public AwardVo award
		{
			get
			{
				return this._award;
			}
		}

		public void getReward()
		{
			IsDailyDungeon = false;
			MemoryStream stream = Module_8.write_8_24(0);
			AppNet.gameNet.send(stream);
		}

		public void GetDoubleReward()
		{
			// Records whether the current map is a daily dungeon before the double-reward request
			// goes out; getReward resets it to false.
			IsDailyDungeon = Singleton<DailyDungeonMode>.Instance.IsDailyDungeon(MapParser.Instance.MapId);
			MemoryStream stream = Module_8.write_8_24(2);
			AppNet.gameNet.send(stream);
		}

		public void UpdateAwardData(DungeonRewardMsg_8_5 recDungeonReward, bool _isTestMode = false)
		{
			_award = new AwardVo();
			isTestMode = _isTestMode;

			// Any grade below 3 triggers ShowPay on the map control before the award is filled.
			if (recDungeonReward.grade < 3)
			{
				Singleton<com.game.module.map.MapControl>.Instance.ShowPay("ShowPay");
			}

			_award.grade = recDungeonReward.grade;
			_award.time = recDungeonReward.time;
			_award.cardList = recDungeonReward.drawGoods;
			_award.isFirstPass = recDungeonReward.isFirstFinish == 1 ? true : false;

			List<PGoodsSimple> drop = new List<PGoodsSimple>();
			// Gold and experience drops are summed into these two fixed-id records rather than
			// listed one by one; drops of gold 50 and gold 30 give one gold entry of 80 plus the
			// configured gold.
			PGoodsSimple gold = new PGoodsSimple();
			gold.id = 900003u;
			PGoodsSimple exp = new PGoodsSimple();
			exp.id = 900000u;
			for(int i=0;i<recDungeonReward.dropGoods.Count;i++)
			{
				PGoodsSimple goods = recDungeonReward.dropGoods[i];
				if (goods.id == gold.id)
				{
					gold.count += goods.count;
				}
				else if (goods.id == exp.id)
				{
					exp.count += goods.count;
				}
				else
				{
					drop.Add(goods);
				}
			}

			uint copyId;

			if (_isTestMode)
			{
				// Test mode reads the reward config of fixed copy 90001 instead of the player's
				// map.
				copyId = 90001;
			}
			else
			{      
				copyId = (uint)(int)MeVo.instance.mapId;
			}

			_award.copyId = copyId;

			SysDungeonRewardVo sysDungeonRewardVo = BaseDataMgr.instance.GetSysDungeonReward(copyId);

			Debug.Log(sysDungeonRewardVo.role_exp);
			//经验（根据副本id获取，双倍时翻倍）
			exp.count += (uint)(sysDungeonRewardVo.role_exp*(recDungeonReward.isDouble == 1 ? 2 : 1));

			Debug.Log(recDungeonReward.isDouble);

			//金币（根据副本id获取）
			gold.count += (uint)sysDungeonRewardVo.gold_reward;

			// Experience includes the configured role_exp, doubled when isDouble is 1: drops of
			// 100 plus a config of 200 doubled give 500.
			_award.exp = exp.count;
			_award.gold = gold.count;

			// Only nonzero experience and gold are appended, after the other drops, experience
			// before gold.
			if (exp.count > 0)
				drop.Add(exp);

			if (gold.count > 0)
				drop.Add(gold);

			_award.dropList = drop;

			_award.trump_exp = sysDungeonRewardVo.trump_exp;
			TrapSpawnMgr.instance.stop();


			//!是否可以翻牌
			_award.canDraw = sysDungeonRewardVo.is_draw == 0 ? false : true;
			//!允许翻牌次数
			if (_award.canDraw)
			{
				// Grade 2 with 1 extra time gives 3 draws.
				_award.canDrawCount = _award.grade+ recDungeonReward.extraTimes;
			}
			else
			{
				_award.canDrawCount = 0;
			}

			//返回首通道具信息
			if (_award.isFirstPass)
			{
				// first_goods is read as id, count pairs.
				int[] goodIds = StringUtils.GetArrayStringToInt(sysDungeonRewardVo.first_goods);
				for (int i = 0; i < goodIds.Length; i += 2)
				{
					PGoodsSimple goods = new PGoodsSimple();
					goods.id = (uint)goodIds[i];
					goods.count = (byte)goodIds[i + 1];
					_award.firstRewardList.Add(goods);
				}
			}

			//3星首通
			if (Singleton<CopyPointMode>.Instance.GetStarNum(copyId) < 3 && _award.grade == 3)
			{
				// Counts as a first three-star clear when the stored star count is below 3 and
				// this grade is 3.
				_award.isFirstThreeStarPass = true;
				_award.soul = sysDungeonRewardVo.first_soul;
			}
			else
			{
				_award.isFirstThreeStarPass = false;
				_award.soul = 0;
			}
		}

		public void clear()
		{
			// After this, award returns null until the next UpdateAwardData.
			_award = null;
		}
	}

	public class AwardVo
	{
		public uint copyId;
		public byte grade;
		public uint time;
		public uint exp;
		public int trump_exp;//战灵经验
		public uint gold;
		public int soul;	//魂灵石数量
		public bool canDraw;//是否可以翻牌
		public int canDrawCount;//允许翻牌次数
		public bool isFirstPass;//是否通过此副本
		public bool isFirstThreeStarPass;//是否首次3星评价（通过此副本）
		public List<PGoodsSimple> cardList;//掉落卡片奖励
		public List<PGoodsSimple> dropList;//副本掉落奖励
		public List<PGoodsSimple> firstRewardList;//首次通关奖励

		public AwardVo()
		{
			// Only firstRewardList is created here; cardList and dropList come from
			// UpdateAwardData.
			firstRewardList = new List<PGoodsSimple>();
		}
	}
}
