/*
 * Lets the player pick an auction item by typing part of its name. A change to the input, a change
 * to the job toggle, or an UPDATE_SELL_ID update from AuctionMode reruns update. update filters
 * AuctionMode.listId by name, and for equipment optionally by the player's job, then fills the
 * grid with one clickable row per match. Clicking a row sends a search for that item id to
 * AuctionControl and closes the view.
 */
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;
using com.game.utils;
using PCustomDataType;
using System;
using com.game.vo;
using com.game.data;
using com.game.consts;
using com.game.manager;
using Assets.Scripts.com.game.module.Auction;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionSearchView : BaseView<AuctionSearchView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Auction/AuctionSearchView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = (GameObject o) => { CloseView(); };
            grid = FindInChild<UIGrid>("items");
            scrollView = FindInChild<UIScrollView>("items");
            toggleJob = FindInChild<UIToggle>("toggles/job");
            toggleJob.onStateChange = (bool o) => { update(); };
            input = FindInChild<UIInput>("searchInput");
            EventDelegate.Add(input.onChange, update);
            // The template row sits inside the grid itself, so it counts toward childCount and is
            // reused as the first result row.
            item = FindChild("items/0");
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if(sender == Singleton<AuctionMode>.Instance && code == AuctionMode.UPDATE_SELL_ID)
            {
                update();
            }
        }

        private void update()
        {
            string name = input.value;
            // An empty query returns before touching the grid, so the rows from the last non-empty
            // query stay visible.
            if(string.IsNullOrEmpty(name))
            {
                return;
            }
            List<uint> listSource = Singleton<AuctionMode>.Instance.listId;
            if(listSource == null)
            {
                return;
            }
            List<uint> list = new List<uint>();
            for(int i = 0; i < listSource.Count; i++)
            {
                uint gid = listSource[i];
                // Equipment and other goods are read from different config data. Only the
                // equipment record is checked against the player's job, so the job filter applies
                // to equipment alone.
                if(GoodsConst.IsEquip(gid))
                {
                    SysEquipVo vo = BaseDataMgr.instance.getEquipVo(gid);
                    if(toggleJob.value && vo.job != MeVo.instance.job)
                    {
                        continue;
                    }
                    // Contains is a case-sensitive substring match, so the query can match
                    // anywhere in the name.
                    if(vo.name.Contains(name))
                    {
                        list.Add(gid);
                    }
                }
                else
                {
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(gid);
                    if(vo.name.Contains(name))
                    {
                        list.Add(gid);
                    }
                }
            }

            int length = list.Count;
            int old = grid.transform.childCount;
            // Surplus rows are hidden before any new ones are added. With 2 matches and 4 existing
            // rows, rows 0-1 are refreshed and rows 2-3 hidden. With 4 matches and 1 row, row 0 is
            // refreshed and rows 1-3 are cloned from item.
            for(int i = 0, m=Math.Max(length, old); i < m; i++)
            {
                if(i + 1 > length)
                {
                    grid.transform.GetChild(i).gameObject.SetActive(false);
                }
                else if(i + 1 > old)
                {
                    GameObject go = grid.gameObject.AddChild(item);
                    setInfo(go, list[i]);
                }
                else
                {
                    setInfo(grid.transform.GetChild(i).gameObject, list[i]);
                }
            }
            grid.Reposition();
            // Moves the scroll view back to its start after the list content changed.
            scrollView.ResetPosition();
        }

        private void setInfo(GameObject go, uint id)
        {
            go.SetActive(true);
            // The row's name holds the item id, which onSearch parses back with Convert.ToUInt32.
            go.name = id.ToString();
            string name, color;
            GoodsConst.GetNameColor(id, out name, out color);
            go.FindInChild<UILabel>("name").text = name;
            go.GetComponent<UIWidgetContainer>().onClick = onSearch;
        }

        private void onSearch(GameObject go)
        {
            Singleton<AuctionControl>.Instance.Search(curTag, Convert.ToUInt32(go.name));
            CloseView();
        }

        UIGrid grid;
        UIScrollView scrollView;
        /// <summary>
        /// This value is not changed in this class, so every search from this view passes 1 as the
        /// tag.
        /// </summary>
        byte curTag = 1;
        UIInput input;
        GameObject item;
        UIToggle toggleJob;
    }
}
