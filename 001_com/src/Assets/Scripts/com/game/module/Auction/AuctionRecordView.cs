/*
 * Shows the player's auction buy and sell history in two grids. Opening the view asks
 * AuctionControl for the records. When AuctionMode then raises UPDATE_RECORD_INFO, both grids are
 * rebuilt from listRecordBuy and listRecordSell, reusing rows found by their index name. The clear
 * button asks for confirmation before calling ClearRecord.
 */
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;
using com.game.utils;
using PCustomDataType;
using System;
using com.game.manager;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Auction;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionRecordView : BaseView<AuctionRecordView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Auction/AuctionRecordView.assetbundle";
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = (GameObject o) => { CloseView(); };
            FindInChild<Button>("btnClear").onClick = onBtnClear;
            gridSell = FindInChild<UIGrid>("recordSell");
            gridBuy = FindInChild<UIGrid>("recordBuy");
            recordItem = FindChild("recordItem");
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            // Rows are filled only once AuctionMode reports the records through DataUpdated.
            Singleton<AuctionControl>.Instance.GetAuctionRecord();
        }

        public override void DataUpdated(object sender, int code)
        {
            // Both sender and code are checked because dataUpdated is a shared AuctionMode event
            // that also carries other codes, such as UPDATE_SELL_ID.
            if(sender == Singleton<AuctionMode>.Instance && code == AuctionMode.UPDATE_RECORD_INFO)
            {
                UpdateInfo(record.buy);
                UpdateInfo(record.sell);
            }
        }

        private void UpdateInfo(record r)
        {
            UIGrid grid;
            List<PTradeLog> list;
            if(r == record.buy)
            {
                grid = gridBuy;
                list = Singleton<AuctionMode>.Instance.listRecordBuy;
            }
            else
            {
                grid = gridSell;
                list = Singleton<AuctionMode>.Instance.listRecordSell;
            }

            // Each row is named by its index so FindChild can find it again. The loop covers the
            // larger of the existing row count and the list length.
            int old = grid.transform.childCount;
            int length = list.Count;
            for(int i = 0, m = Math.Max(old, length); i < m; i++)
            {
                // With 3 existing rows and 5 records, rows 0-2 are refreshed and rows 3 and 4 are
                // cloned from recordItem. With 5 rows and 2 records, rows 0-1 are refreshed and
                // rows 2-4 are hidden rather than destroyed.
                if(i + 1 > old)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, recordItem);
                    go.name = i.ToString();
                    SetInfo(go, list[i], i);
                }
                else if(i + 1 > length)
                {
                    NGUITools.FindChild(grid.gameObject, i.ToString()).SetActive(false);
                }
                else
                {
                    SetInfo(NGUITools.FindChild(grid.gameObject, i.ToString()), list[i], i);
                }
            }
            // Reposition lays out the rows again after rows were added, refreshed or hidden.
            grid.Reposition();
        }

        private void SetInfo(GameObject go, PTradeLog vo, int index)
        {
            string[] colors = { "liebiaodi1", "liebiaodi2" };
            go.SetActive(true);
            // The row background alternates by index parity: even rows use the first sprite name
            // and odd rows the second.
            go.GetComponent<UISprite>().spriteName = colors[index % 2];
            go.FindInChild<UILabel>("name").text = vo.name;
            go.FindInChild<UILabel>("price").text = vo.price.ToString();
            go.FindInChild<UILabel>("time").text = global::com.game.utils.TimeUtil.GetTimeYyyymmdd3(vo.time);
        }

        private void onBtnClear(GameObject go)
        {
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("AuctionRecordView_100"), "OK_CANCEL", () => { Singleton<AuctionControl>.Instance.ClearRecord(); }, NGUIText.Alignment.Automatic);
        }

        UIGrid gridSell;
        UIGrid gridBuy;
        GameObject recordItem;
        enum record { sell, buy }
    }
}
