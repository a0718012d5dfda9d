/*
 * Holds the client-side divination state and tells listeners which part changed. A full info
 * message replaces every list and recomputes which of the 12 slots are opened from item positions.
 * A refresh replaces only the items and the refresh count, and a draw result sets the grand-reward
 * flag and forwards the first reward. The draw count drives the tips, closed and can-draw checks,
 * and GetShowlistItems returns a shuffled copy of the items for display.
 */
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using Proto;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Divination
{
    public class DivinationMode : BaseMode<DivinationMode>
    {
        //刷新数据
        public const int UPDATE_INFO = 1;
        //刷新测字数据
        public const int UPDATE_DIVINATION = 2;
        /// <summary>
        /// 刷新物品
        /// </summary>
        public const int UPDATE_FLASH = 3;

        //奖池金额
        public uint bonous_pool = 0;
        //物品详情
        public List<PDivineItem> list_items = new List<PDivineItem>();
        //上届中奖大礼包
        public List<PDivineLog> list_lastWinner = new List<PDivineLog>();
        //纪录
        public List<PDivineLog> list_log = new List<PDivineLog>();
        //测字次数
        public int hadDrawCount = 0;

        /// <summary>
        /// Slots 1 to 12 are split into opened (an item has that nonzero pos) and still closed;
        /// both lists are rebuilt only by updateOpenCountAndPos.
        /// </summary>
        public List<byte> list_openPos = new List<byte>();
        public List<byte> list_closePos = new List<byte>();
        public bool isMy_grandReward = false;

        public ushort refreshCount = 0;

        public override bool ShowTips
        {
            get
            {
                // Tips show only when the feature is unlocked and fewer than 2 draws have been
                // made.
                return OpenLevelLimitManager.CheckOpenState(170, false) && hadDrawCount < 2;
            }
        }

        public bool IsClose
        {
            // IsClose and CanDraw are exact opposites around the 12-draw limit, which matches the
            // 12 slots.
            get { return hadDrawCount >= 12; }
        }

        public bool CanDraw
        {
            get { return hadDrawCount < 12; }
        }

        public void getDivinationInfo(Proto.DivineInfoMsg_79_1 msg)
        {
            bonous_pool = msg.bonousPool;
            // The lists are assigned by reference from the message, not copied.
            list_items = msg.itemList;
            list_lastWinner = msg.lastWinner;
            list_log = msg.logList;
            refreshCount = msg.refreshCount;

            // Must run after list_items is replaced, because the counts and positions are read
            // from it.
            updateOpenCountAndPos();

            DataUpdateWithParam(UPDATE_INFO);
        }
        /// <summary>
        /// 刷新物品
        /// </summary>
        public void onFlash(List<PDivineItem> itemList, ushort refreshCount)
        {
            // Open positions and hadDrawCount are not recomputed here, so they keep the values
            // from the last full info message.
            list_items = itemList;
            this.refreshCount = refreshCount;
            DataUpdateWithParam(UPDATE_FLASH, itemList);
        }

        public void getDivinationReward(Proto.DivineDivineMsg_79_2 msg)
        {
            if (msg.grandReward.Count > 0)
            {
                isMy_grandReward = true;
            }
            else
            {
                isMy_grandReward = false;
            }
            // Precondition: msg.reward holds at least one entry, because only index 0 is read and
            // sent with UPDATE_DIVINATION.
            DataUpdateWithParam(UPDATE_DIVINATION, msg.reward[0]);
        }


        private void updateOpenCountAndPos()
        {
            list_openPos.Clear();
            list_closePos = new List<byte>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };

            // count includes every item with a nonzero pos, duplicates too, while list_openPos
            // keeps each position only once; for example, items at pos 3, 3, 7 and 0 give
            // hadDrawCount 3, opened {3, 7}, and 10 closed slots.
            int count = 0;
            foreach (PDivineItem item in list_items)
            {
                if (item.pos > 0)
                {
                    count++;
                    if (!list_openPos.Contains(item.pos))
                    {
                        list_openPos.Add(item.pos);
                    }
                    list_closePos.Remove(item.pos);
                }
            }
            hadDrawCount = count;
        }

        /// <summary>
        /// 打乱物品
        /// </summary>
        public List<PDivineItem> GetShowlistItems()
        {
            var random = new System.Random();
            List<PDivineItem> newList = new List<PDivineItem>();

            for (var i = list_items.Count - 1; i >= 0; i--)
            {
                // Each item is inserted at a random index from 0 to newList.Count, which gives a
                // shuffled copy; list_items itself keeps its order.
                newList.Insert(random.Next(newList.Count + 1), list_items[i]);
            }
            return newList;
        }
    }
}
