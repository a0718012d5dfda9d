/*
 * Keeps client-side imprint state: bag and equipped goods lists, FightIdList groups keyed by
 * fsLvl, essence and chip counts, and draw results. Server-driven Update and Delet methods change
 * this state. Most of them then call GetShowHHHD to recompute the isShowHHHD flag and pass one of
 * the UPDATE_ codes to DataUpdate so listeners can refresh. GetShowHHHD reads the lists, ChipNum,
 * EssenceNum and the exchange table, so it must run after the state it depends on has changed.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
namespace com.game.module.FightAwake
{
    public class ImpressMode : BaseMode<ImpressMode>
    {
       
        /// <summary>
        /// Codes passed to DataUpdate. ImpressExchangeView reacts only to UPDATE_CHIP (4).
        /// </summary>
        public const byte UPDATE_EQUIP_IMPRESS = 1;
        public const byte UPDATE_BAG_IMPRESS = 2;
        public const byte UPDATE_RESOLVE = 3;
        public const byte UPDATE_CHIP = 4;
        public const byte UPDATE_BUY = 5;
        public const byte UPDATE_BUY_LIST = 6;
        public const byte UPDATE_ESSENCENUM = 7;
        public List<PCustomDataType.PGoods> BagList = new List<PCustomDataType.PGoods>();
        public List<PCustomDataType.PGoods> EquipList = new List<PCustomDataType.PGoods>();
        /// <summary>
        /// UpdateFightIdList keeps at most one group per fsLvl by replacing matching groups as new
        /// ones arrive.
        /// </summary>
        public List<PCustomDataType.PImprintList> FightIdList = new List<PCustomDataType.PImprintList>();
        public PCustomDataType.PImprintList CurPFightSpirit = new PCustomDataType.PImprintList();
        public int EssenceNum;
        public int ChipNum;
        public int currentPos = 1;

        public List<PCustomDataType.PImprintFind> ImpressFindList = new List<PCustomDataType.PImprintFind>();
        public Proto.ImprintDrawMsg_130_9 FindRewardList;

        /// <summary>
        /// Stored as the server's next-free timestamp minus ServerTime.Timestamp at the moment the
        /// message arrives.
        /// </summary>
        public float nextFreeTime;

		private bool _isShowHHHD = false;
		public bool isShowHHHD
		{
			get
			{
				return _isShowHHHD;
			}
		}

		/// <summary>
		/// The flag is true when open check 393 passes and at least one of three things holds:
		/// fewer entries are equipped than GetOpenNum allows and the bag has an equippable item, an
		/// upgrade is affordable, or ChipNum is strictly above the cheapest exchange cost. With
		/// ChipNum 50 and a cheapest cost of 50, the exchange part is false.
		/// </summary>
		public void GetShowHHHD()
		{
			// GetOpenNum indexes the last entry of FightIdList and gives 0 while that list is
			// empty.
			int count = getCurNum();
			int opencount = GetOpenNum();
            int bagNum = BagList.Count;
            bool canUp = isCanUp();
            _isShowHHHD = ((count < opencount && IsHasCanEquipInBag()) || canUp || ChipNum > GetMinExchange()) && OpenLevelLimitManager.CheckOpenState(393,false);
		}

        /// <summary>
        /// 判断是否有可装备的魂印
        /// </summary>
        public bool IsHasCanEquipInBag()
        {
            for (int i = 0; i < BagList.Count; i++)
            {
                uint id = BagList[i].goodsId;
                // A bag item qualifies when its goodsId matches no entry in some group: num counts
                // the non-matching entries, so num >= temp only when there are zero matches. A
                // group with an empty list therefore makes any non-empty bag qualify.
                for (int j = 0; j < FightIdList.Count; j++)
                {
                    int temp = FightIdList[j].list.Count;
                    int num = 0;
                    for (int k = 0; k < FightIdList[j].list.Count; k++)
                    {
                        if (id != FightIdList[j].list[k].goodsId)
                            num++;
                    }
                    if (num >= temp)
                    {
                        return true;
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// For each equipped entry, the cost of the next level is vo.exp[lvl - 1]. Entries whose
        /// lvl - 1 is past the array end are skipped. For example, with exp {10, 20, 40}, lvl 3
        /// needs 40 essence and lvl 4 is skipped. The stop flag leaves both loops on the first
        /// affordable entry.
        /// </summary>
        private bool isCanUp()
        {
            bool isCan = false;//false:魂印升级不可用         true：魂印升级可用
            bool stop = false;
            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                for (int j = 0; j < Singleton<ImpressMode>.Instance.FightIdList[i].list.Count; j++)
                {
                    SysImprinting vo = BaseDataMgr.instance.GetDataById<SysImprinting>(Singleton<ImpressMode>.Instance.FightIdList[i].list[j].goodsId);
                    if (Singleton<ImpressMode>.Instance.FightIdList[i].list[j].lvl - 1 >= vo.exp.Length)
                        continue;
                    if (Singleton<ImpressMode>.Instance.EssenceNum >= vo.exp[Singleton<ImpressMode>.Instance.FightIdList[i].list[j].lvl - 1])
                    {
                        isCan = true;
                        stop = true;
                        break;
                    }
                }
                if (stop)
                    break;
            }
            return isCan;
        }


        /// <summary>
        /// Counts the SysImprintingOpen rows whose lvl is at most the fsLvl of the last FightIdList
        /// entry, and adds that count once per FightIdList entry. For example, 2 entries, a last
        /// fsLvl of 20 and table levels 10, 20 and 30 give 2 × 2 = 4. The result depends on list
        /// order.
        /// </summary>
        private int GetOpenNum()
        {

            int count = 0;
            int FSPSlvl = 0;
            List<SysImprintingOpen> vos = BaseDataMgr.instance.GetDataListByType<SysImprintingOpen>();
            if (Singleton<ImpressMode>.Instance.FightIdList.Count == 0)
                return 0;
            FSPSlvl = Singleton<ImpressMode>.Instance.FightIdList[Singleton<ImpressMode>.Instance.FightIdList.Count - 1].fsLvl;
            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                for (int j = 0; j < vos.Count; j++)
                {
                    if (FSPSlvl >= vos[j].lvl)
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Total number of equipped entries across all groups.
        /// </summary>
        private int getCurNum()
        {
            int index = 0;
            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                index += Singleton<ImpressMode>.Instance.FightIdList[i].list.Count;
            }
            return index;
        }

        //最低兑换魂印核心需求
        private uint GetMinExchange()
        {
            List<SysImprintingExchange> vos = BaseDataMgr.instance.GetDataListByType<SysImprintingExchange>();
            uint count = 0;
            // Returns the smallest material cost. It is 0 when the table is null or empty, and
            // then any positive ChipNum passes the check in GetShowHHHD.
            if (vos != null && vos.Count > 0)
            {
                count = vos[0].material;
                for (int i = 0; i < vos.Count; i++)
                {
                    if (vos[i].material < count)
                        count = vos[i].material;
                }
            }
           
            return count;
        }

		//更新魂印背包
		public void UpdateBagListInfo(List<PCustomDataType.PGoods> goodsInfo)
		{
			// Incoming goods are matched by id. A new id with count > 0 is appended. An existing
			// entry is removed and, if count > 0, put back at the same index so order is kept. A
			// count of 0 deletes the entry.
			foreach (var goods in goodsInfo) {
				int index=BagList.FindIndex(delegate(PCustomDataType.PGoods gd) {
					return gd.id==goods.id;
				});
				if(index<0)
				{
				
					if(goods.count>0)
					{
						BagList.Add(goods);
					}
				
				}else{
					var betfore=BagList[index];
					BagList.RemoveAt(index);
					if(goods.count>0)
					{
						BagList.Insert(index, goods);
						if(goods.count>betfore.count)
                        {
							betfore.count=(ushort)(goods.count-betfore.count);
						}

					}
				
				}
			
			}
            GetShowHHHD();
			DataUpdate(UPDATE_BAG_IMPRESS);
		
		}
		//更新魂印装备
		public void UpdateEquipListInfo(List<PCustomDataType.PGoods> goodsInfo)
		{
			// Same matching, order and count-0 deletion rules as UpdateBagListInfo.
			foreach (var goods in goodsInfo) {
				
				int index=EquipList.FindIndex(delegate(PCustomDataType.PGoods gd) {
					return gd.id==goods.id;
				});
				if(index<0)
				{
				
					if(goods.count>0)
					{
						EquipList.Add(goods);
					}
				
				}else{
					var betfore=EquipList[index];
					EquipList.RemoveAt(index);
					if(goods.count>0)
					{
						EquipList.Insert(index, goods);
					}
				}
				
			}
            GetShowHHHD();
			DataUpdate(UPDATE_EQUIP_IMPRESS);

		}

        public void DeletEquipList(List<uint> id)
        {
            foreach (var goods in id)
            {
                // Each id removes the first entry with that PGoods.id; ids that are not present
                // are ignored.
                if (EquipList.Find(o => o.id == goods) != null)
                {
                    EquipList.Remove(EquipList.Find(o => o.id == goods));            
                }
            }
            GetShowHHHD();
            DataUpdate(UPDATE_EQUIP_IMPRESS);

        }

        public void DeletBagList(List<uint> id)
        {
            foreach (var goods in id)
            {
                if (BagList.Find(o => o.id == goods) != null)
                {
                    BagList.Remove(BagList.Find(o => o.id == goods));       
                }

            }
            GetShowHHHD();
            DataUpdate(UPDATE_BAG_IMPRESS);

        }


        public void UpdateFightIdList(List<PCustomDataType.PImprintList> list)
        {
            // A null list adopts the incoming list as it is. Otherwise each incoming group removes
            // every group with the same fsLvl and is appended at the end. This reordering changes
            // which group GetOpenNum reads as last.
            if (FightIdList == null)
            {
                FightIdList = list;
            }
            else
            {
                foreach (var fSpirit in list)
                {

                    FightIdList.RemoveAll(fs => fs.fsLvl == fSpirit.fsLvl);
                    FightIdList.Add(fSpirit);
                }
            }
            GetShowHHHD();
        }

        public void UpdateEssenceNum(int num)
        {
            EssenceNum = num;
            DataUpdate(UPDATE_RESOLVE);
        }
        public void UpdateChipNum(int num)
        {
            // ChipNum is set before GetShowHHHD so the exchange check sees the new count.
            ChipNum = num;
            GetShowHHHD();
            DataUpdate(UPDATE_CHIP);
        }
        //分解后
        public void UpdateResolve()
        {
            DataUpdate(UPDATE_RESOLVE);
        }

        public void UpdateResolve(Proto.ImprintResolveMsg_130_3 msg)
        {
            GetShowHHHD();
            DataUpdate(UPDATE_RESOLVE);
        }

        public void UpdateUpGrade(Proto.ImprintUpgradeMsg_130_4 msg)
        {
            // Updates the level in place on the entry at msg.pos inside the group with msg.fsLvl,
            // before GetShowHHHD re-checks upgrade costs.
            FightIdList.Find(o => o.fsLvl == msg.fsLvl).list.Find(e => e.pos == msg.pos).lvl = msg.lvl;
            GetShowHHHD();
            DataUpdate(UPDATE_EQUIP_IMPRESS);
        }

        public void UpdateExchange(Proto.ImprintExchangeMsg_130_5 msg)
        {

            // Queues the exchanged goods with count 1 and closes the alert batch with 3; no
            // DataUpdate code is posted here.
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.goodsId,1);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);//碎片兑换完成
            GetShowHHHD();
        }

        public void UpdateImpressFindList(Proto.ImprintActivityMsg_130_8 msg)
        {
            // The list is replaced as a whole. nextFreeTime comes from the first entry only when
            // the list is non-empty; otherwise it keeps its previous value.
            ImpressFindList = msg.list;
			if(msg.list!=null&&msg.list.Count>0)
			{
                nextFreeTime = msg.list[0].nextFreeTime - ServerTime.Instance.Timestamp;
            }
            GetShowHHHD();
            DataUpdate(UPDATE_BUY_LIST);
        }

        public void updateImprssInfo(Proto.ImprintDrawMsg_130_9 msg)
        {
            FindRewardList = msg;
            if (msg != null)
            {
                nextFreeTime = msg.nextFreeTime - ServerTime.Instance.Timestamp;
            }

            // The drawn item and each reward are queued before addComplete(3) closes the alert
            // batch.
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.itemId, msg.itemNum);
            foreach (var goods in msg.rewardList)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(goods.id, goods.count);
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);//购买完成
            GetShowHHHD();
            DataUpdate(UPDATE_BUY); 

        }
    }
}
