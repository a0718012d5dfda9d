/*
 * Holds the client state of the zero gift feature: the gift list, the latest return list, the
 * return lists per gift id, and flags for the main-screen icon and red dot. ZeroGiftController
 * feeds replies into the update methods. Each of them recomputes IsShowMainHHHD and calls
 * DataUpdate with UPDATE_INFO, UPDATE_INFO_RETURN or UPDATE_GIFT_RECHARGE so listeners can
 * refresh. The reward paths also queue the granted goods in CommonNewItemsAlertView and close the
 * batch with addComplete(3).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.module.test;
using PCustomDataType;
using Proto;
using com.game.manager;
using com.game.data;
using Com.Game.Module.CommonNewItemsAlert;


namespace Com.Game.Module.ZeroGift
{
    public class ZeroGiftMode : BaseMode<ZeroGiftMode>
    {
        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_INFO_RETURN = 2;
        public readonly int UPDATE_GIFT_RECHARGE = 3;


        /// <summary>
        /// 图标是否显示
        /// </summary>
        public bool isShow;
        public new bool IsOpenZeroGift
        {
            get
            {
                // The icon is open only when OpenLevelLimitManager.CheckOpenState(360, false)
                // passes and isShow is true; isShow comes from 29_104 and is later recomputed by
                // UpdateShowIcon.
                return OpenLevelLimitManager.CheckOpenState(360, false) && isShow;
            }
        }
        /// <summary>
        /// 礼包信息
        /// </summary>
        public List<PZeroGift> giftInfo = new List<PZeroGift>();
        /// <summary>
        /// 限时返还信息  仅3天数据
        /// </summary>
        public List<PZeroReturn> returnInfo = new List<PZeroReturn>();
        public bool[] firstHHHDList = new bool[3] { true, true, true };
        public bool firstOpen = true;

        /// <summary>
        /// 3个时期限时礼包返还信息
        /// </summary>
        public Dictionary<int, List<PZeroReturn>> returnInfoDic = new Dictionary<int, List<PZeroReturn>>();
        /// <summary>
        /// 第一次进入活动
        /// </summary>
        public bool IsFirstShowHHHD = true;
        /// <summary>
        /// 主界面显示红点
        /// </summary>
        public bool IsShowMainHHHD;
        public void updateIsShowHHHd()
        {
            bool flag_return = false;
            // flag_return becomes true if any list in returnInfoDic has an entry in state 1.
            foreach (List<PZeroReturn> item in returnInfoDic.Values)
            {
                if (item.FindAll(o => o.state == 1).Count > 0)
                {
                    flag_return = true;
                    break;
                }
            }
            // When giftInfo holds a gift in state 1, the dot is shown regardless of returns;
            // otherwise it depends on returnInfo being non-null and on flag_return.
            if (giftInfo == null || giftInfo.FindAll(o => o.state == 1).Count <= 0 || giftInfo.FindAll(p => p.remianTime == 0).Count < 0)
            {
                IsShowMainHHHD = returnInfo != null && flag_return;
            }
            else
            {
                IsShowMainHHHD = true;
            }
        }
        /// <summary>
        /// 更新礼包信息
        /// </summary>
        public void UpdateGiftInfo(GiftZeroInfoMsg_29_105 msg)
        {
            // The reply's list replaces giftInfo as a whole rather than being merged into it.
            giftInfo = msg.giftInfo;
            updateIsShowHHHd();
            DataUpdate(UPDATE_INFO);

        }
        /// <summary>
        /// 更新返还信息
        /// </summary>
        public void UpdateGiftReturnInfo(GiftZeroRewardInfoMsg_29_106 msg)
        {
            returnInfo = msg.returnInfo;
            updateIsShowHHHd();
            DataUpdate(UPDATE_INFO_RETURN);

        }

        /// <summary>
        /// 更新图标显示
        /// </summary>
        public void UpdateShowIcon()
        {
            // isShow is recomputed from scratch: it stays false unless some gift id still has a
            // return entry that is not in state 2.
            isShow = false;
            foreach (var item in returnInfoDic.Keys)
            {
                // A gift found with remianTime at or below 0 and state 0 is skipped. Example: gift
                // 20001 with remianTime 0 and state 0 cannot keep the icon on, even with unclaimed
                // returns. An id with no gift in giftInfo is not skipped.
                if (giftInfo.Find(e => (e.id == item)) != null && giftInfo.Find(e => (e.id == item)).remianTime <= 0 && giftInfo.Find(e => (e.id == item)).state == 0)
                {
                    continue;
                }
                if (returnInfoDic[item].Find(o => o.state != 2) != null)
                {
                    isShow = true;
                    break;
                }
            }
        }

        public void updateInfo()
        {
            updateIsShowHHHd();
            DataUpdate(UPDATE_INFO);
        }

        /// <summary>
        /// 领取返还当日奖励之后的回调
        /// </summary>
        public void updateReturnRewardInfo(GiftZeroGetReturnRewardMsg_29_109 msg)
        {
            PZeroReturn returnVO = returnInfo.Find(o => o.day == msg.day);

            com.game.data.SysItemVo soulItemVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(returnVO.goodsId);
            byte bind = 0;
            // Goods id 900001 goes to the popup with bind 0, and every other goods id goes with
            // bind 1.
            bind = returnVO.goodsId == 900001 ? (byte)0 : (byte)1;
            Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView.Instance.addOneGoods(returnVO.goodsId, returnVO.num, bind);
            Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView.Instance.addComplete(3);
            updateIsShowHHHd();
            DataUpdate(UPDATE_INFO_RETURN);
        }
        /// <summary>
        /// 领取返还信息之后的回调
        /// </summary>
        public void updateReturnInfo()
        {
            updateIsShowHHHd();
            DataUpdate(UPDATE_INFO_RETURN);
        }
        /// <summary>
        /// 领取特惠礼包之后的回调
        /// </summary>
        public void updateActiveRewardInfo(ushort id, bool isMsg = false)
        {
            // The controller passes true on a successful claim, which queues each zeroReward goods
            // of that gift in the popup; both paths fire both update codes.
            if (isMsg)
            {
                List<PGoodsSimple> _items = giftInfo.Find(o => o.id == id).zeroReward;
                for (int i = 0; i < _items.Count; i++)
                {
                    Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView.Instance.addOneGoods(_items[i].id, _items[i].count, _items[i].bind);
                }
                Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView.Instance.addComplete(3);
            }
            updateIsShowHHHd();
            DataUpdate(UPDATE_INFO);
            DataUpdate(UPDATE_INFO_RETURN);
        }

        /// <summary>
        /// 充值礼包开启
        /// </summary>
        public void UpdateGiftRechargeBuy(GiftRechargeBuyInfoMsg_29_110 msg)
        {
            if (msg != null)
            {
                for (int i = 0; i < msg.list.Count; i++)
                {
                    // Each key/val pair is queued with bind 0; a null message skips the popup but
                    // still fires UPDATE_GIFT_RECHARGE.
                    Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView.Instance.addOneGoods(msg.list[i].key, msg.list[i].val, 0);
                }
                Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView.Instance.addComplete(3);
            }
            DataUpdate(UPDATE_GIFT_RECHARGE);
        }
    }
}
