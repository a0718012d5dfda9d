/*
 * Sends the treasure requests to the game server and handles the replies. Each decoded result is
 * stored in the LordTreasureMode singleton and announced through DataUpdateWithParam. The first
 * info reply also requests the winner list for one entry, and draw results are queued in
 * GambleList so the view can take them in order.
 */
using com.game;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;

using Proto;
using PCustomDataType;
using System;
using System.IO;
using System.Runtime.CompilerServices;

using UnityEngine;

namespace Com.Game.Module.LordTreasure
{
	public class LordTreasureControl : BaseControl<LordTreasureControl>
	{

		//---------------------------------------------------------
		//---------------LogicServerToClient-----------------------
		//---------------------------------------------------------
		
		
		protected override void NetListener()
		{
			// Each command number is bound to one handler, and replies arrive only through these
			// handlers, not as return values of the Send methods.
			AppNet.main.addCMD (7517u, this.Fun_29_93);
			AppNet.main.addCMD (7518u, this.Fun_29_94);
			AppNet.main.addCMD (7519u, this.Fun_29_95);

		}


		/// <summary>
		/// Stays true until the first info reply with a non-empty list, so only that reply triggers
		/// the automatic winner-list request.
		/// </summary>
		private bool init;
		public  LordTreasureControl()
		{
			init = true;
		}

		/// <summary>
		/// 向服务器请求财神宝藏数据
		/// </summary>
		public void SendActivityInfo()
		{
			MemoryStream stream = Module_29.write_29_93 ();
			AppNet.gameNet.send(stream);
		}

		//治疗服务器返回，返回活动中的信息列表
		/// <summary>
		/// 治疗服务器返回，返回活动中的信息列表
		/// </summary> 
		private void Fun_29_93(INetData receiveData)
		{
			GiftGambleInfoMsg_29_93 info = new GiftGambleInfoMsg_29_93();
			info.read(receiveData.GetMemoryStream());
			// The model holds the same list object as info.list, so the sort below also orders the
			// list passed with INFO_LIST_UPDATE.
			Singleton<LordTreasureMode>.Instance.infoList=  info.list;
			//按宝藏id的顺序进行排序
			Singleton<LordTreasureMode>.Instance.infoList.Sort(InfoListSort);
			if(info.list.Count > 0 )
			{
				for(int c = 0 ;c < info.list.Count;c++)
				{
					//刷新活动时间
					if(info.list[c].expire > Singleton<LordTreasureMode>.Instance.timeExpire)
					{
						Singleton<LordTreasureMode>.Instance.timeExpire = (int)info.list[c].expire;
					}
				}

				if(this.init)
				{
					this.init = false;
					// After sorting, index 0 has the lowest id; if it has not yet expired, its id
					// is requested, otherwise the next entry's id is requested if there is one.
					if(Singleton<LordTreasureMode>.Instance.infoList[0].expire >= ServerTime.Instance.Timestamp)
					{
						//请求上一期的中奖情况
						Singleton<LordTreasureControl>.Instance.GetStorageList(Singleton<LordTreasureMode>.Instance.infoList[0].id);
					}
					else
					{
						//请求当前期数的中奖情况
						if (Singleton<LordTreasureMode>.Instance.infoList.Count > 1) {
							Singleton<LordTreasureControl>.Instance.GetStorageList (Singleton<LordTreasureMode>.Instance.infoList [1].id);
						}
					}
				}
			}
			Singleton<LordTreasureMode>.Instance.DataUpdateWithParam(LordTreasureMode.INFO_LIST_UPDATE,info.list);
		}

		private int InfoListSort(PGamble p1,PGamble p2)
		{
			// Orders by ascending id: for ids 3 and 5 the uint difference wraps and the int cast
			// gives -2, so 3 comes first.
			return (int)(p1.id-p2.id);
		}

		/// <summary>
		/// //治疗服务器返回，返回本次抽奖的具体信息
		/// </summary>
		private void Fun_29_94(INetData receiveData)
		{
			GiftDoGambleMsg_29_94 info = new GiftDoGambleMsg_29_94();
			info.read (receiveData.GetMemoryStream ());
			// On a non-zero code the error is shown, and nothing is queued or announced.
			if (info.code != 0) {
				ErrorCodeManager.ShowError (info.code);
				return;
			}
			// Queued so that GetNextReward hands results out oldest first.
			Singleton<LordTreasureMode>.Instance.GambleList.Add(info);
			Singleton<LordTreasureMode>.Instance.DataUpdateWithParam(LordTreasureMode.TREASURE_OPEN,info);
			Singleton<LordTreasureMode>.Instance.DataUpdateWithParam(LordTreasureMode.UPDATE_TREASURE_GET, null);
		}

		/// <summary>
		/// 开始抽取财神宝藏
		/// </summary>
		public void SendOpenRoulette(uint actID)
		{
			MemoryStream stream = Module_29.write_29_94(actID);
			AppNet.gameNet.send(stream);
		}

		/// <summary>
		/// 向服务器请求中奖名单
		/// </summary>
		public void GetStorageList(uint id)
		{
			MemoryStream stream = Module_29.write_29_95(id);
			AppNet.gameNet.send(stream);
		}

		/// <summary>
		/// 中奖名单返回
		/// </summary>
		private void Fun_29_95(INetData receiveData)
		{
			GiftGambleRewardStorageMsg_29_95 info = new  GiftGambleRewardStorageMsg_29_95();
			info.read (receiveData.GetMemoryStream ());
			// Replaces the whole winner list that RandomStorageDataId draws from.
			Singleton<LordTreasureMode>.Instance.StorageList= info.list;
			Singleton<LordTreasureMode>.Instance.DataUpdateWithParam(LordTreasureMode.STORAGE_LIST_UPDATE,info.list);
		}
	}
}
