/*
 * Fills up to six reward slots for the current player's job. It can draw from a recharge tier,
 * whose reward is a nested array indexed by job, or from a VIP gift, whose first reward goods id
 * points to an item whose "other" string holds per-job reward lists. Init must run first to create
 * the slot containers. Slots beyond the reward count are hidden, and the grid is repositioned
 * after each fill.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.utils;
using PCustomDataType;

namespace Com.Game.Module.RechangeAdd
{
    public class RechangeAddInfoItem : MonoBehaviour
    {
        private GameObject item;
        private UIGrid grid;
        private List<ItemContainer> itemList = new List<ItemContainer>();

        uint[][] reward;
        uint[] reward2;
        public void Init()
        {
            item = NGUITools.FindChild(gameObject, "item");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "item/Grid");
            // The grid must have children named "0" through "5"; the slot count is fixed at six.
            for (int i = 0; i < 6; i++)
            {
                ItemContainer obj = grid.FindChild(i.ToString()).AddComponent<ItemContainer>();
                obj.initContainer();
                itemList.Add(obj);
            }
        }

        public void SetItemInfo(SysRechargeVo info)
        {
            if (info == null)
            {
                return;
            }
            // Job is 1-based, so job 2 reads reward[1]; each entry is a pair [goodsId, count].
            // With three entries, slots 0 to 2 are shown and slots 3 to 5 are hidden.
            reward = info.reward[MeVo.instance.job - 1];
            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < reward.Length)
                {
                    itemList[i].setGoods(reward[i][0], 0, true);
                    itemList[i].updateGoodsSprite();
                    itemList[i].setItemCount(reward[i][1]);
                    itemList[i].SetActive(true);
                    // Equipment rewards get a fixed set of appraise rows chosen by job. Jobs other
                    // than 1, 2 and 3 get no rows.
                    if (itemList[i].IsEquip)
                    {
                        int vo = MeVo.instance.job;
                        switch (vo)
                        {
                            case 1:
                                int[,] _array1 = new int[,] { { 4, 0, 198, 4 }, { 18, 0, 99, 4 }, { 27, 0, 149, 4 }, { 13, 2, 400, 5 }, { 11, 2, 400, 5 } };
                                // Only the first entry of the goods' equip list receives the rows.
                                SetEquipAppraiseAttr(itemList[i].GoodsInfo.equip[0], _array1);
                                break;
                            case 2:
                                int[,] _array2 = new int[,] { { 6, 0, 198, 4 }, { 19, 0, 99, 4 }, { 28, 0, 149, 4 }, { 13, 2, 400, 5 }, { 11, 2, 400, 5 } };
                                SetEquipAppraiseAttr(itemList[i].GoodsInfo.equip[0], _array2);
                                break;
                            case 3:
                                int[,] _array3 = new int[,] { { 4, 0, 198, 4 }, { 18, 0, 99, 4 }, { 29, 0, 149, 4 }, { 13, 2, 400, 5 }, { 11, 2, 400, 5 } };
                                SetEquipAppraiseAttr(itemList[i].GoodsInfo.equip[0], _array3);
                                break;
                        }
                    }
                }
                else
                {
                    itemList[i].SetActive(false);
                }
            }
            grid.Reposition();
        }

        /// <summary>
        /// The columns of each row map in order to type, percentage flag (any nonzero value means
        /// true), value and color. The rows are appended to the existing appraiseAttr list.
        /// </summary>
        private void SetEquipAppraiseAttr(PEquip equip, int[,] attrs)
        {

            for (int j = 0; j < attrs.GetLength(0); j++)
            {
                PEquipAppraise a = new PEquipAppraise();
                a.type = (byte)attrs[j, 0];
                a.isPerc = attrs[j, 1] == 0 ? false : true;
                a.val = (uint)attrs[j, 2];
                a.color = (byte)attrs[j, 3];
                equip.appraiseAttr.Add(a);
            }
        }

        public void SetItemInfo(SysVipGiftVo info)
        {
            if (info == null)
            {
                return;
            }
            // The per-job lists are split from the goods' "other" string, the list at job - 1 is
            // taken, and it is parsed into [goodsId, count] pairs.
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(info.reward[0]);
            string[] array = StringUtils.GetValueListFromString3(goodsVo.other);
            string temp = array[MeVo.instance.job - 1];
            int[][] intArray = StringUtils.GetArrayStringToInt2(temp);
            // Keeps the whole reward array, while only its first id is used to build the slots.
            reward2 = info.reward;
            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < intArray.Length)
                {
                    itemList[i].setGoods((uint)intArray[i][0], 0, true);
                    itemList[i].updateGoodsSprite();
                    itemList[i].setItemCount((uint)intArray[i][1]);
                    itemList[i].SetActive(true);
                }
                else
                {
                    itemList[i].SetActive(false);
                }
            }

            grid.Reposition();
        }

    }
}
