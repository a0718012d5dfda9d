/*
 * Holds the limited-time shop state from the server and decides when to open the shop view on its
 * own. UpdateLimitShop marks the shop open when the first entry has any item with a nonzero count.
 * It stores that entry's items and a close time on the realtimeSinceStartup clock. It also keeps
 * per-player PlayerPrefs keys that arm the automatic popup once per display period.
 * UpdateLimitShopBuy requests the list again through the control. Listeners are told of changes
 * through DataUpdate with code 40 or 41.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;

namespace Com.Game.Module.GoodsLimitsShop
{
    public class GoodsLimitsShopMode : BaseMode<GoodsLimitsShopMode>
    {
        //更新显示
        public readonly int UPDATE_LIMITSHOP = 40;

        //更新显示
        public readonly int UPDATE_LIMITSHOPBUY = 41;

        public List<PCustomDataType.PLimitShopItem> list = new List<PCustomDataType.PLimitShopItem>();
        /// <summary>
        /// Close moment in realtimeSinceStartup seconds: the server-sent time added to the local
        /// clock when the reply arrived.
        /// </summary>
        private float time;
        private bool isopen = false;

        public float Time
        {
            get { return time; }
        }

        public bool IsOpen
        {
            // True only if the last reply had stock and OpenLevelLimitManager also reports
            // cell349Goods as open.
            get { return isopen&&OpenLevelLimitManager.CheckOpenState(OpenLimitCorreEnum.cell349Goods); }
        }

        /// <summary>
        /// Armed when a new display period starts and cleared once the view opens on its own; it
        /// stays set while the open checks fail.
        /// </summary>
        public bool canShow;

        /// <summary>
        /// Returns false on single-player war, teach, exp and VIP maps and on the PVP boss map,
        /// which keeps the popup from showing there; returns true on every other map.
        /// </summary>
        public bool MapType()
        {
            var mapVo = com.game.manager.BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            if (mapVo.type == (UInt16) MapTypeEnum.MAP_PVE_SINGLE)
            {
                if (mapVo.subtype == (UInt16) SingleMapTypeEnum.MAP_PVE_SINGLE_WAR ||
                    mapVo.subtype == (UInt16) SingleMapTypeEnum.MAP_PVE_SINGLE_TEACH ||
                    mapVo.subtype == (UInt16) SingleMapTypeEnum.MAP_PVE_SINGLE_EXP ||
                    mapVo.subtype == (UInt16) SingleMapTypeEnum.MAP_VIP)
                {
                    return false;
                }
            }

            if (mapVo.type == (UInt16) MapTypeEnum.MAP_MAP)
            {
                if (mapVo.subtype == (UInt16) MapSubTypeEnum.PVP_BOSS)
                    return false;
            }

            return true;
        }

        public void UpdateLimitShop(GoodsLimitShopMsg_5_40 msg)
        {
            // Needs at least one entry, and at least one item in the first entry with a nonzero
            // count; item counts {0,0} leave the shop closed.
            isopen = msg.list.Count != 0 &&
                     msg.list[0].list.FindAll(o => o.count != 0).Count != 0;
            if (IsOpen)
            {
                time = msg.list[0].time + UnityEngine.Time.realtimeSinceStartup;

                list = msg.list[0].list;
                // ShowLimitShopTime holds the server timestamp when the current period began; it
                // is written only while unset (0).
                if (PlayerPrefs.GetInt(MeVo.instance.Id + "ShowLimitShopTime", 0) == 0)
                {
                    PlayerPrefs.SetInt(MeVo.instance.Id + "ShowLimitShopTime", com.game.module.SystemData.ServerTime.Instance.Timestamp);
                    PlayerPrefs.Save();
                }

                if (PlayerPrefs.GetInt(MeVo.instance.Id + "firstLimitShopTime", 0) == 0)
                {
                    // firstLimitShopTime keeps the time value from the first reply, which the
                    // check below uses as the period length.
                    PlayerPrefs.SetInt(MeVo.instance.Id + "firstLimitShopTime", (int) msg.list[0].time);
                    PlayerPrefs.Save();
                }

                // Example: the period began at 1000 and the stored length is 3600; at server time
                // 4600 the elapsed time 3600 >= 3600, so all three keys reset and the popup can be
                // armed again.
                if (com.game.module.SystemData.ServerTime.Instance.Timestamp -
                    PlayerPrefs.GetInt(MeVo.instance.Id + "ShowLimitShopTime") >=
                    PlayerPrefs.GetInt(MeVo.instance.Id + "firstLimitShopTime"))
                {
                    PlayerPrefs.SetInt(MeVo.instance.Id + "ShowLimitShopTime", 0);
                    PlayerPrefs.SetInt(MeVo.instance.Id + "firstLimitShopTime", 0);
                    PlayerPrefs.SetInt(MeVo.instance.Id + "firstLimitShop", 0);
                    PlayerPrefs.Save();
                }

                // 0 means the popup has not been armed this period; setting it to 1 arms canShow
                // just once.
                if (PlayerPrefs.GetInt(MeVo.instance.Id + "firstLimitShop", 0) == 0)
                {
                    PlayerPrefs.SetInt(MeVo.instance.Id + "firstLimitShop", 1);
                    canShow = true;
                    PlayerPrefs.Save();
                }

                ShowGoodsLimitsShop();
            }
            else
            {
                // A closed shop clears the flag so the next opening arms the popup again; the
                // default of 1 means a missing key is also written as 0.
                if (PlayerPrefs.GetInt(MeVo.instance.Id + "firstLimitShop", 1) == 1)
                {
                    PlayerPrefs.SetInt(MeVo.instance.Id + "firstLimitShop", 0);
                    PlayerPrefs.Save();
                }

                Singleton<GoodsLimitsShopView>.Instance.CloseView();
            }

            Debug.Log(msg.list.Count + "  Fun 5-40");

            DataUpdate(UPDATE_LIMITSHOP);
        }

        public void UpdateLimitShopBuy(GoodsLimitShopBuyMsg_5_41 msg)
        {
            // The buy result is not applied here; the refreshed list comes from the later 5-40
            // reply through UpdateLimitShop.
            Singleton<GoodsLimitsShopControl>.Instance.Sen_5_40();
            DataUpdate(UPDATE_LIMITSHOPBUY);
        }

        private void ShowGoodsLimitsShop()
        {
            // Opens only when armed, on an allowed map type, on map 10000, with MallMode.IsPay and
            // isOpenLogview both false, and with isHalf_Safe accepting the player's x/z position.
            if (canShow && MapType() && MeVo.instance.mapId == 10000 &&
                !Singleton<com.game.module.Mall.MallMode>.Instance.IsPay &&
                !Singleton<com.game.module.Experience.ExperienceMode>.Instance.isOpenLogview
                && MapParser.Instance.isHalf_Safe(AppMap.Instance.me.GoBase.transform.position.x,
                    AppMap.Instance.me.GoBase.transform.position.z) == true)
            {
                Singleton<GoodsLimitsShopView>.Instance.OpenView();
                canShow = false;
            }
        }
    }
}
