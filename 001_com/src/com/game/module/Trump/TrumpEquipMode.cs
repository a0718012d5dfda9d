/*
 * Holds the pet equipment list and keeps it in step with incoming server data. It merges or
 * removes single entries, sums stacks per item type and checks whether enough copies exist to
 * composite into another item. After every change it raises the UpdatePetEquip code through
 * DataUpdate, so subscribed views can redraw.
 */
using UnityEngine;
using Com.Game.Module;
using System.Collections.Generic;
using Com.Game;
using com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using PCustomDataType;
using XLua;

namespace Com.Game.Module.Trump
{
    [Hotfix]
    class TrumpEquipMode : BaseMode<TrumpEquipMode>
    {
        /// <summary>
        /// Views read entries by index, so an entry's position in this list decides which bag cell
        /// shows it.
        /// </summary>
        public List<PGoods> PetEquipList = new List<PGoods>();

        public const int UpdatePetEquip = 11;

        /// <summary>
        /// An empty list takes the incoming list as is. Otherwise only goodsInfo[0] is merged: it
        /// replaces every entry with the same pos, or is appended when none matches. So goodsInfo
        /// must hold at least one element once the list has entries.
        /// </summary>
        public void UpdateGoodsInfo(List<PGoods> goodsInfo)
        {
            if (PetEquipList.Count == 0)
            {
                PetEquipList = goodsInfo;
            }
            else
            {
                bool isExist = true;
                for (int i = 0; i < PetEquipList.Count; i++)
                {
                    if (goodsInfo[0].pos == PetEquipList[i].pos)
                    {
                        PetEquipList[i] = goodsInfo[0];
                        isExist = false;
                    }
                }
                if (isExist)
                {
                    PetEquipList.Add(goodsInfo[0]);
                }
            }

            DataUpdate(UpdatePetEquip);
        }

        /// <summary>
        /// Only goodsId[0] is used. The first entry with that instance id is removed, and the
        /// update is raised even when nothing matched.
        /// </summary>
        public void RemoveEquipInfo(List<uint> goodsId)
        {
            PGoods goods = PetEquipList.Find(o => o.id == goodsId[0]);
            if (goods != null)
            {
                PetEquipList.Remove(goods);
            }
            DataUpdate(UpdatePetEquip);
        }

        /// <summary>
        /// Sums the stack counts of all entries with this item type, e.g. stacks of 3 and 2 give 5.
        /// </summary>
        public int GetPetEquipCount(uint goodsId)
        {
            int count = 0;
            List<PGoods> list = PetEquipList.FindAll(pe => pe.goodsId == goodsId);
            foreach (PGoods pg in list)
            {
                count += (int)pg.count;
            }
            return count;
        }

        /// <summary>
        /// Looks up the item that goodsId composites into and returns it only when enough copies
        /// exist. The item being checked counts as one more copy when it is not in the list.
        /// Example: 2 held, isInPag false, and index 1 of the parsed formula is 3, so 3 is not
        /// below 3 and the item is returned.
        /// </summary>
        public SysItemVo GetPetEquipComposite(uint goodsId,bool isInPag)
        {
            Dictionary<uint, uint> dic = BaseDataMgr.instance.getCompositeRelations();
            SysItemVo vo = null;
            if (!dic.ContainsKey(goodsId))
            {
                return null;
            }
            vo = BaseDataMgr.instance.GetDataById<SysItemVo>(dic[goodsId]);
            if (vo == null)
            {
                return null;
            }
            int count=GetPetEquipCount(goodsId);
            if (!isInPag)
            {
                count += 1;
            }
            if (count < StringUtils.GetArrayStringToInt(vo.formula)[1])
            {
                return null;
            }
            return vo;
        }
        public SysItemVo GetPetEquip(PTrump trump,int pos)
        {
            return null;
        }

        public bool CheckEquipTips(TrumpVo trump)
        {
            if (trump == null)
            {
                return false;
            }
      
            return false;
        }

    }
}
