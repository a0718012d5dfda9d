/*
 * Holds the client-side mark state: the unembedded mark list, the remaining free summon count, the
 * summon price and the wakan value, all written by MarkControl's reply handlers. Each change calls
 * DataUpdate with a code so listeners can tell what changed: 13 for the panel data and 18 for
 * wakan. Code 1 is also raised after a full query or a summon. isMarkFree, also exposed as
 * ShowTips, is true only when the price is 0 and the open-state check passes.
 */
namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    using global::com.game;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.vo;
    using PCustomDataType;
    using Proto;
    using System.Collections.Generic;
    using UnityEngine;

    internal class MarkMode : BaseMode<MarkMode>
    {
        /// <summary>
        /// These are the update codes passed to DataUpdate; listeners compare against these values.
        /// </summary>
        public readonly int UPDATE_CODE_13 = 13;
        public readonly int UPDATE_CODE_18 = 18;
        public readonly int UPDATE_CODE_READ = 1;
        public override bool ShowTips
        {
            get
            {
                return isMarkFree;
            }
        }
        /// <summary>
        /// 是否免费
        /// </summary>
        public bool isMarkFree
        {
            get
            {
                // price starts at 1, so this stays false until a reply sets the price to 0.
                return (price == 0) && OpenLevelLimitManager.CheckOpenState(90, false);
            }
        }
        #region
        private uint _wakan;//存储唤力值珠的数量
        public uint wakan
        {
            get
            {
                return _wakan;
            }
            private set
            {
                _wakan = value;
            }
        }

        /// <summary>
        /// The setter is private, so this is the only way to change wakan from outside; it notifies
        /// with code 18 even when the value is unchanged.
        /// </summary>
        public void setWakanValue(uint value)
        {
            this.wakan = value;
            this.DataUpdate(this.UPDATE_CODE_18);
        }
        #endregion
        #region 召唤面板数据
        /// <summary>
        /// 背包中未镶嵌铭印
        /// </summary>
        public List<PEquipMark> unEmbedMarks = new List<PEquipMark>();
        /// <summary>
        /// 剩余免费召唤次数
        /// </summary>
        public ushort remainTime;
        /// <summary>
        /// 召唤价格
        /// </summary>
        public ushort price = 1;
        /// <summary>
        /// 铭印面板数据更新
        /// </summary>
        /// <param name="msg"></param>
        public void updateMarksInfo(SmeltMarksMsg_14_13 msg)
        {
            // The message's list is assigned, not copied, and replaces the previous list entirely
            // rather than merging with it.
            unEmbedMarks = msg.marks;
            remainTime = msg.remainTime;
            price = msg.price;
            this.DataUpdate(this.UPDATE_CODE_13);
            this.DataUpdate(this.UPDATE_CODE_READ);
        }
        /// <summary>
        /// 铭印召唤成功
        /// </summary>
        public void summomMarkSucced(uint id, ushort markId, ushort remainTime, ushort price)
        {
            //免费次数
            this.remainTime = remainTime;
            //召唤价格
            this.price = price;
            //移除原铭印
            removeUnEmbedMarks(id);
            //添加新铭印
            if (markId != 0)
            {
                // The new entry reuses the consumed id as its equipId: a summon with id 5 that
                // returns markId 12 leaves {equipId 5, markId 12} at the end of the list.
                PEquipMark newMarks = new PEquipMark();
                newMarks.equipId = id;
                newMarks.markId = markId;
                unEmbedMarks.Add(newMarks);
            }
            this.DataUpdate(this.UPDATE_CODE_13);
            this.DataUpdate(this.UPDATE_CODE_READ);
        }
        /// <summary>
        /// 铭印回收成功
        /// </summary>
        public void recycleMarkSucced(uint equipId)
        {
            removeUnEmbedMarks(equipId);
            this.DataUpdate(this.UPDATE_CODE_13);
        }
        /// <summary>
        /// 铭印镶嵌成功
        /// </summary>
        public void embedSucced(SmeltInlayMarkMsg_14_16 msg)
        {
            removeUnEmbedMarks(msg.id);
            this.DataUpdate(this.UPDATE_CODE_13);
        } 
        /// <summary>
        /// 铭印升级成功
        /// </summary>
        public void markUpSucced()
        {
            this.DataUpdate(this.UPDATE_CODE_13);
        }
        /// <summary>
        /// 移除召唤面板铭印列表中的影印
        /// </summary>
        private void removeUnEmbedMarks(uint equipId)
        {
            // Only the first entry whose equipId matches is removed; later duplicates stay, and an
            // unknown id leaves the list unchanged.
            int i;
            for (i = 0; i < unEmbedMarks.Count; i++)
            {
                if (unEmbedMarks[i].equipId == equipId)
                {
                    unEmbedMarks.RemoveAt(i);
                    break;
                }
            }
        }
        /// <summary>
        /// 获取指定的铭印数据
        /// </summary>
        public PEquipMark getUnEmbedMarksById(uint equipId)
        {
            // A linear search that returns the first matching entry, or null when none matches.
            foreach (var item in this.unEmbedMarks)
            {
                if (equipId == item.equipId)
                {
                    return item;
                }
            }
            return null;
        }
        #endregion
        /// <summary>
        /// 获取铭印镶嵌等级条件
        /// </summary>
        /// <returns></returns>
        public int getMarkOpenLv(byte holeIndex)
        {
            // Hole 1 reads guide-limit record 91, hole 2 reads record 92, and so on; the method
            // returns that record's lvl.
            return BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(91u + holeIndex - 1u).lvl;
        }
    }
}
