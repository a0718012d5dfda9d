/*
 * Shows up to three daily gift rows and keeps them in step with DaysGiftMode. Init binds the close
 * button and wraps grid children 0 to 2 in DaysGiftItem. After opening, an empty gift list
 * triggers a request through DaysGiftControl; otherwise the rows fill from the cached data. The
 * model's UPDATE_DAILY_GIFT_INFO event refills the rows and closes any open waiting view.
 */
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.module.Task;
using com.game.module.test;
using Proto;
using PCustomDataType;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.sound;
using com.game.manager;
using com.game.vo;

namespace Com.Game.Module.DaysGift
{
    public class DaysGiftView : BaseView<DaysGiftView>
    {
        private Button btn_close;
        UIGrid Grid;

        // Daily Gifts
        private List<DaysGiftItem> ItemList = new List<DaysGiftItem>();

        public override string url
        {
            get { return "UI/DaysGift/DaysGiftView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 350; }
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
            btn_close = FindInChild<Button>("btn_close");
            // The close button shuts HuoYueTipsView along with this view.
            btn_close.onClick = delegate (GameObject go)
            {
                Singleton<HuoYueTipsView>.Instance.CloseView();
                CloseView();
            };

            Grid = FindInChild<UIGrid>("Grid");
            // Cleared first so that a repeated Init does not keep old rows; the grid must hold
            // children named 0, 1 and 2.
            ItemList.Clear();
            for (int i = 0; i < 3; i++)
            {
                DaysGiftItem item = Grid.gameObject.FindChild(i.ToString()).AddMissingComponent<DaysGiftItem>();
                item.Init();
                ItemList.Add(item);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // IsOpenedView is set here, and nothing in this view resets it.
            Singleton<DaysGiftMode>.Instance.IsOpenedView = true;
            // With an empty list the rows stay unfilled until the model raises
            // UPDATE_DAILY_GIFT_INFO.
            if (Singleton<DaysGiftMode>.Instance.GiftsList.Count == 0)
            {
                Singleton<DaysGiftControl>.Instance.GetInfo();
            }
            else
            {
                UpdateDaysGiftItem();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<DaysGiftMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DaysGiftMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only this model's gift-info code refreshes the rows; other senders and codes are
            // ignored.
            if (sender == Singleton<DaysGiftMode>.Instance && code == Singleton<DaysGiftMode>.Instance.UPDATE_DAILY_GIFT_INFO)
            {
                UpdateDaysGiftItem();
            }
        }

        private void UpdateDaysGiftItem()
        {
            // Any open waiting view is closed before the rows refresh.
            if (Singleton<WaitingView>.Instance.IsOpened)
            {
                Singleton<WaitingView>.Instance.CloseView();
            }
            List<PDailyGiftItem> list = Singleton<DaysGiftMode>.Instance.GiftsList;
            for (int i = 0; i < ItemList.Count; i++)
            {
                // Rows beyond the list length keep their previous content, and gifts beyond the
                // three rows are not shown.
                if (i < list.Count)
                {
                    PDailyGiftItem info = list[i];
                    ItemList[i].SetInfo(info);
                }
            }
        }
    }
}
