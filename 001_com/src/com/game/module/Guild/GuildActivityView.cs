/*
 * Shows the guild's activity list in a scrollable NGUI grid and keeps its rows current. Init wraps
 * the grid's "item" child as the first pooled row and hides it as a template. Each time the view
 * opens, UpdateActivityItems clones the template until the pool covers the config list, then fills
 * or hides rows and repositions the grid. While registered, events from GuildMode and
 * GuildSlayMode each refresh a single row by config id through UpdateActivityItem, so
 * RegisterUpdateHandler and CancelUpdateHandler must stay paired.
 */
using com.game;
using com.game.Public.Message;
using com.net.interfaces;
using com.u3d.bases.debug;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Waiting;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.u3d.bases.consts;
using com.game.sound;
using com.game.utils;
using UnityEngine.UI;
using PCustomDataType;

namespace Com.Game.Module.Guild
{
    public class GuildActivityView : BaseView<GuildActivityView>
    {
        private UIGrid grid;
        private UIScrollView scrollView;
        private List<GuildActivityItem> itemList;

        private GameObject itemObj;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            grid = this.FindInChild<UIGrid>("ScrolView/grid");
            scrollView = this.FindInChild<UIScrollView>("ScrolView");

            // Every Reposition, including the one at the end of UpdateActivityItems, also snaps
            // the scroll view back to its start.
            grid.onReposition = scrollView.ResetPosition;

            itemList = new List<GuildActivityItem>();
            itemObj = grid.transform.Find("item").gameObject;

            GuildActivityItem memberItem;

            // The template is itself pooled row 0, so it is reused for the first config entry
            // rather than kept only as a blueprint.
            memberItem = new GuildActivityItem();
            memberItem.Init(itemObj);
            itemList.Add(memberItem);

            // It is hidden before any clone is made, so copies made by Instantiate start inactive
            // as well.
            itemObj.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            UpdateActivityItems();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateLuckDiceHandle;
            Singleton<com.game.module.GuildSlay.GuildSlayMode>.Instance.dataUpdatedWithParam += DataUpdatedWithSlayInfo;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateLuckDiceHandle;
            Singleton<com.game.module.GuildSlay.GuildSlayMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithSlayInfo;
        }

        /// <summary>
        /// 数据更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="type"></param>
        private void UpdateLuckDiceHandle(object sender, int type)
        {
            //更新活动项
            if (Singleton<GuildMode>.Instance.UPDATE_LUCK_DICE == type)
            {
                // A luck-dice update refreshes only the row whose config id is 7, and an
                // UPDATE_QIFU update refreshes only the row with id 6. Other types are ignored.
                UpdateActivityItem(7);
            }
            else if (Singleton<GuildMode>.Instance.UPDATE_QIFU == type)
            {
                UpdateActivityItem(6);
            }
        }


        private void DataUpdatedWithSlayInfo( object sender,int code, System.Object param)
        {
            // Only code 2 from the slay model matters here. It refreshes the row with config id
            // 16, and the param is not read.
            if (code == 2)
            {
                UpdateActivityItem(16);
            }
        }

        /// <summary>
        /// 初始化活动项
        /// </summary>
        private void UpdateActivityItems()
        {
            // Rows come from the config list of type 2. A null list leaves the pool and the grid
            // untouched.
            List<SysGuildListVo> SysGuilListVo = Singleton<GuildMode>.Instance.GetGuildListByType(2);

            if (SysGuilListVo == null) return;
            int curCount = itemList.Count;
            int dataCount = SysGuilListVo.Count;
            // This loop only grows the pool. With 1 row pooled and 5 configs, 4 clones are made;
            // when the pool is already larger, the count is negative and nothing is created.
            for (int i = 0; i < (dataCount - curCount); i++)
            {
                GameObject newItem = (GameObject)UnityEngine.Object.Instantiate(itemObj);
                GuildActivityItem memberItem = new GuildActivityItem();
                memberItem.Init(newItem);
                newItem.gameObject.name = itemObj.gameObject.name;
                // Clones share the template's name and parent, and get a reset local transform and
                // the NGUI layer, so the grid lays them out like the original.
                newItem.transform.parent = itemObj.transform.parent;
                newItem.transform.localPosition = Vector3.zero;
                newItem.transform.localRotation = Quaternion.identity;
                newItem.transform.localScale = Vector3.one;
                NGUITools.SetLayer(newItem, LayerMask.NameToLayer("NGUI"));
                itemList.Add(memberItem);
            }

            // Rows past dataCount stay pooled but hidden, so a later call with more configs can
            // reuse them. For example, 6 rows with 4 configs hides rows 4 and 5.
            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < dataCount)
                {
                    itemList[i].SetInfo(SysGuilListVo[i]);
                }
                else
                {
                    itemList[i].guildMemberGameObejct.SetActive(false);
                }
            }

            grid.Reposition();
        }

        /// <summary>
        /// 由活动ID更新活动项
        /// </summary>
        /// <param name="Id"></param>
        private void UpdateActivityItem(uint Id)
        {
            // The fresh config row is fetched by id once, before the search.
            SysGuildListVo SysGuilListVo = BaseDataMgr.instance.GetDataById<SysGuildListVo>(Id);

            for (int i = 0; i < itemList.Count; i++)
            {
                // Only a visible row already bound to this id is refreshed, and only the first
                // match. Hidden pooled rows keep stale info and are not touched, and if nothing
                // matches, the call does nothing.
                if (itemList[i].memberInfo != null && (itemList[i].guildMemberGameObejct && (itemList[i].memberInfo.id == Id && itemList[i].guildMemberGameObejct.activeSelf)))
                {
                    itemList[i].SetInfo(SysGuilListVo);
                    break;
                }
            }
        }
    }

}
