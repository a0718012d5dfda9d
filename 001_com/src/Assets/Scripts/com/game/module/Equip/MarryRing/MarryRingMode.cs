/*
 * Holds the client-side list of ring items and the checks on their strengthening progress, and
 * notifies listeners through DataUpdate after each change. UpdateMarryRingList fills the list from
 * item-info messages by adding new items or replacing existing ones by id, and shrinks it from
 * delete messages. After each merge the list is re-sorted so that rings matching a worn item come
 * first. CheckRingStrengthFull compares an item's strengthening bonuses with the range in its ring
 * config, and HaveRingCanStrength applies that check across the list.
 */
using System;
using System.Collections.Generic;
using PCustomDataType;
using Proto;
using com.game.manager;
using com.game;
using com.game.data;
using Com.Game.Module.Role;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    /// <summary>
    /// 功能模型-功能数据集合，事件管理口
    /// </summary>
    public class MarryRingMode : BaseMode<MarryRingMode>
    {
        public const int FUNC_MARRY_RING = 229;
        public const int STRENGTH_NUM_UPDATE = 1002;
        public const int PROPERTY_UPDATE = 1003;

        /// <summary>
        /// Event codes passed to DataUpdate: STRAIN after a successful strengthen, UPDATE_INFO
        /// after the list changes.
        /// </summary>
        public const int STRAIN = 2;
        public const int UPDATE_INFO = 1;
       
        private List<PGoods> _marryRingList = new List<PGoods>();
        public List<PGoods> MarryRingList
        {
            get { return _marryRingList; }
        }
        private byte pos;
        private List<PEquipAppraise> attrList;
        private uint strengthNum;
        public bool isTrain;
        public PGoods currentTrain;
        public PGoods currentPGoods;

        /// <summary>
        /// 判断强化值是否满
        /// </summary>
        /// <param name="goods"></param>
        /// <param name="ringVo"></param>
        /// <returns></returns>
        public bool CheckRingStrengthFull(PGoods goods, SysRingVo ringVo = null)
        {
            if (goods == null)
            {
                return false;
            }
            if (ringVo == null)
            {
                // When no config is passed in, it is looked up by goodsId, and a missing config
                // counts as not full.
                ringVo = BaseDataMgr.instance.GetDataById<SysRingVo>(goods.goodsId);
            }

            if (ringVo == null)
            {
                return false;
            }

            // Full means both bonuses have reached the width of their config range, index 2 minus
            // index 1. For example, special_attr values 10 and 50 at those indexes need a special
            // bonus of at least 40, and base_attr is tested the same way.
            return goods != null &&
                   goods.equip[0].ringStrenAttr[(int)RingStrenAttrType.ringSpecialAttrAdd] >= (ringVo.special_attr[2] - ringVo.special_attr[1])
                   && goods.equip[0].ringStrenAttr[(int)RingStrenAttrType.ringBaseAttrAdd] >= (ringVo.base_attr[2] - ringVo.base_attr[1]);
        }

        /// <summary>
        /// 判断侠侣装备是否有没强化满的
        /// </summary>
        /// <returns></returns>
        public bool HaveRingCanStrength()
        {
            if (MarryRingList == null)
            {
                return false;
            }

            for (int i = 0; i < MarryRingList.Count; i++)
            {
                // One ring below full is enough to return true, and an empty list returns false. A
                // ring without a config also counts as not full.
                if (!CheckRingStrengthFull(MarryRingList[i]))
                {
                    return true;
                }
            }
            return false;
        }

        public void UpdateMarryRingList(GoodsInfoMsg_5_1 msg)
        {
            // currentTrain takes the message's first item, so the message must carry at least one
            // item.
            currentTrain = msg.goodsInfo[0];
            foreach (PGoods goodsInfo in msg.goodsInfo)
            {
                // Items are matched by instance id: an unknown id is appended, and for a known id
                // every matching entry is replaced by the new object.
                if (_marryRingList.Find(i => i.id == goodsInfo.id) == null)
                {
                    _marryRingList.Add(goodsInfo);
                }
                else
                {
                    for (int i = 0; i < _marryRingList.Count; i++)
                    {
                        if (goodsInfo.id == _marryRingList[i].id)
                        {
                            _marryRingList[i] = goodsInfo;
                        }
                    }
                }
            }
            // The list is re-sorted after every merge; removals below keep the existing order.
            _marryRingList.Sort(sortList);
            DataUpdate((int)UPDATE_INFO);
        }

        public void UpdateMarryRingList(GoodsDeleteMsg_5_2 msg)
        {
            // Deletes for other packs are ignored and raise no event.
            if (msg.repos == (byte)PackType.MarryRing)
            {
                foreach (uint id in msg.id)
                {
                    // Walking backwards lets RemoveAt drop matches without skipping the element
                    // that follows.
                    for (int i = MarryRingList.Count - 1; i > -1; i--)
                    {
                        if (MarryRingList[i].id == id)
                        {
                            MarryRingList.RemoveAt(i);
                        }
                    }
                }
                DataUpdate((int)UPDATE_INFO);
            }
        }
        private int sortList(PGoods a, PGoods b)
        {
            // Rings whose goodsId matches a worn item sort first; the rest are ordered by
            // ascending goodsId. When both match, they are also ordered by ascending goodsId.
            bool aWorn = Singleton<RoleMode>.Instance.equipList.Find(j => j.goodsId == a.goodsId) != null;
            bool bWorn = Singleton<RoleMode>.Instance.equipList.Find(j => j.goodsId == b.goodsId) != null;
            if (aWorn && !bWorn)
            {
                return -1;
            }
            if (bWorn && !aWorn)
            {
                return 1;
            }

            // Subtracting goodsIds cast to int gives ascending order; for example, 1001 against
            // 1005 gives -4, so 1001 comes first.
            return GetWeight(a) - GetWeight(b);
        }

        private int GetWeight(PGoods p)
        {
            return (int)p.goodsId;
        }

    }
}
