/*
 * Keeps the daily gift list from the server and derives flags from it. UpdateGiftsInfo stores the
 * list, marks the activity open when the list is nonempty, recomputes the red point, and then
 * raises UPDATE_DAILY_GIFT_INFO for the view.
 */
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.DaysGift
{
    public class DaysGiftMode : BaseMode<DaysGiftMode>
    {
        public bool IsActivityOpen;
        public bool IsShowRedPoint;
        public bool IsOpenedView;
        public readonly int UPDATE_DAILY_GIFT_INFO = 1;
        public List<PDailyGiftItem> GiftsList = new List<PDailyGiftItem>();

        public bool IsGiftClear
        {
            get
            {
                return CheakDaysGiftClear();
            }
        }

        public void UpdateGiftsInfo(GiftDailyGiftMsg_29_102 msg)
        {
            GiftsList = msg.list;
            if (msg.list.Count == 0)
            {
                IsActivityOpen = false;
            }
            else
            {
                IsActivityOpen = true;
            }
            IsShowRedPoint = CheckRedPointActive();
            DataUpdate(UPDATE_DAILY_GIFT_INFO);
        }

        /// <summary>
        /// A list counts as clear when it is empty or when no gift has state 0.
        /// </summary>
        public bool CheakDaysGiftClear()
        {
            if (GiftsList.Count == 0)
            {
                return true;
            }
            for (int i = 0; i < GiftsList.Count; i++)
            {
                if (GiftsList[i].state == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For a nonempty list this is exactly the opposite of CheakDaysGiftClear; an empty list
        /// gives clear and no red point.
        /// </summary>
        public bool CheckRedPointActive()
        {
            if (GiftsList.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < GiftsList.Count; i++)
            {
                if (GiftsList[i].state == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
