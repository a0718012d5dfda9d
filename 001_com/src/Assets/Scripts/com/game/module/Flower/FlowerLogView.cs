/*
 * Runs a paged flower log window with five tabs, a scrolling list of pooled FlowerLogItem rows and
 * a label for the player's flower count. Init wires the buttons, takes the list's first child as
 * the row template, records the scroll view's starting offset and position, and subscribes to the
 * tabs. Choosing a tab resets the scroll, clears FlowerMode's log, sets logType and page 1, and
 * asks FlowerControl for page 1. FlowerMode then raises dataUpdated: code 11 rebuilds the rows and
 * code 1 refreshes the count. Dragging near the end of the list requests the next page while page
 * is below totalPage.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Message;
using PCustomDataType;
using Proto;
using Com.Game.Module.Manager;
using UnityEngine;
using Com.Game.Module.TopList;
using Com.Game.Module.Waiting;
using com.game.manager;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// Overrides declare the asset bundle path, normal view type, middle layer, panel id 98, money
    /// display, and isDestroy returning true.
    /// </summary>
    public class FlowerLogView : BaseView<FlowerLogView>
    {
        public override string url
        {
            get
            {
                return "UI/Flower/FlowerLogView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.NormalView;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 98;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private UIGrid grid;
        private UILabel flowerNum;
        private UIScrollView flowerScrollview;

        private UIPanel scrollPanel;
        private GameObject noneOgj;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };

            FindInChild<Button>("top/rank_ml").onClick = (go) => { Singleton<TopListView>.Instance.OpenView(5,true); };
            FindInChild<Button>("top/rank_week").onClick = (go) => { Singleton<TopListView>.Instance.OpenWeekRank(); };

            flowerNum = FindInChild<UILabel>("top/my_num");

            // Must be set here, before UpdateFlowerItem creates any item; it is hidden so it never
            // shows as a row of its own.
            FlowerLogItem.templateGo = FindChild("list/grid/0");
            FlowerLogItem.templateGo.SetActive(false);

            grid = FindInChild<UIGrid>("list/grid");

            flowerScrollview = FindInChild<UIScrollView>("list");

            scrollPanel = flowerScrollview.GetComponent<UIPanel>();

            //flowerScrollview的拖拽事件协议请求处理
            flowerScrollview.onDragFinished = CheckRequest;

            // Saved so FlowerTabChange can return the list to its starting scroll state.
            Initpos = scrollPanel.clipOffset;
            InitScrollPos = flowerScrollview.gameObject.transform.position;

            noneOgj = FindChild("none");

            // The tabs are named "1" to "5", and FlowerTabChange parses that name into logType.
            for (int i = 1; i <= 5; i++)
            {
                UIToggle tab = FindInChild<UIToggle>("tab/" + i);
                tab.onStateChange += FlowerTabChange;
            }
        }

        /// <summary>
        /// Row pool that only grows; rows beyond the current data are hidden, not destroyed.
        /// </summary>
        private List<FlowerLogItem> listFlowerItem = new List<FlowerLogItem>();

        private Vector2 Initpos = Vector2.zero;
        private Vector3 InitScrollPos = Vector3.zero;

        /// <summary>
        /// Number of records in the last update; CheckRequest uses it to find the list end, and 0
        /// blocks paging.
        /// </summary>
        private int targetCount;

        private Vector2 pos = Vector2.zero;
        private Vector3 ScrollPos = Vector3.zero;

        protected override void HandleAfterOpenView()
        {
            updateFlowerNum();
            // The waiting view stays open until DataUpdated receives code 11.
            Singleton<WaitingView>.Instance.OpenView();
        }
        
        // 判断是否需要请求数据
        
        private void CheckRequest()
        {
            if (targetCount == 0)
            {
                return;
            }
            Vector2 pos = scrollPanel.clipOffset;
            // The threshold is -50 - 70*(targetCount-4) + 30; for 10 records that is -440, so a y
            // offset at or below -440 triggers. The pre-increment advances FlowerMode's page
            // before it is sent.
            if (pos.y <= (-50 - (70 * (targetCount - 4)) + 30) && Singleton<FlowerMode>.Instance.page < Singleton<FlowerMode>.Instance.totalPage)
            {
                Singleton<FlowerControl>.Instance.request11(Singleton<FlowerMode>.Instance.logType, ++Singleton<FlowerMode>.Instance.page);

            }
        }

        /// <summary>
        /// 更新鲜花记录列表
        /// </summary>
        public void UpdateFlowerItem()
        {
            // Count taken before growing, so only the shortfall is created: 3 pooled rows and 8
            // records give 5 new rows.
            int arrCount = listFlowerItem.Count;
            List<PFlowerLog> data = Singleton<FlowerMode>.Instance.GetFlowerLogList();
            targetCount = data.Count;
            for (int i = 0; i < targetCount - arrCount; ++i)
            {
                FlowerLogItem item = new FlowerLogItem();
                item.gameObject.transform.parent = grid.transform;
                item.gameObject.transform.localScale = Vector3.one;
                item.gameObject.transform.localPosition = Vector3.zero;

                listFlowerItem.Add(item);
            }

            for (int i = 0; i < listFlowerItem.Count; ++i)
            {
                if (i < targetCount)
                {
                    listFlowerItem[i].gameObject.SetActive(true);
                    // The index is passed so rows alternate backgrounds.
                    listFlowerItem[i].SetItemInfo(data[i],i);
                }
                else
                {
                    listFlowerItem[i].gameObject.SetActive(false);
                    // Null makes the row hide itself and drop its record.
                    listFlowerItem[i].SetItemInfo(null, 0);
                }
            }

            noneOgj.SetActive(targetCount == 0);

            FlowerLogItem.templateGo.SetActive(false);
            // Lays out the grid again after rows were shown, hidden or added.
            grid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Code 11 brings new log data and ends the wait; code 1 only changes the flower count.
            if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_11)
            {
                UpdateFlowerItem();
                Singleton<WaitingView>.Instance.CloseView();
            }
            else if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_1)
            {
                updateFlowerNum();
            }
        }

        /// <summary>
        /// tab切换
        /// </summary>
        /// <param name="state"></param>
        private void FlowerTabChange(bool state)
        {
            // Only the toggle being switched on acts, so a tab switch sends one request.
            if (state)
            {
                scrollPanel.clipOffset = Initpos;

                // Keeps the current z and restores only x and y.
                flowerScrollview.transform.position = new Vector3(InitScrollPos.x, InitScrollPos.y, flowerScrollview.transform.position.z);
                flowerScrollview.ResetPosition();
                // The log is cleared and page reset before the request, so paging starts over for
                // the new tab.
                Singleton<FlowerMode>.Instance.ClearDictFlowerLog();
                Singleton<FlowerMode>.Instance.page = 1;
                // UIToggle.current is the toggle raising this event; Byte.Parse throws if its name
                // is not a number.
                var id = UIToggle.current.name;
                Singleton<FlowerMode>.Instance.logType = Byte.Parse(id);
                // Tabs 1, 2, 3 and 5 request their own type; any other name, including 4, requests
                // type 4, always page 1.
                switch (int.Parse(id))
                {
                    case 1:
                        Singleton<FlowerControl>.Instance.request11(1, 1);
                        break;
                    case 2:
                        Singleton<FlowerControl>.Instance.request11(2, 1);
                        break;
                    case 3:
                        Singleton<FlowerControl>.Instance.request11(3, 1);
                        break;
                    case 5:
                        Singleton<FlowerControl>.Instance.request11(5, 1);
                        break;
                    default:
                        Singleton<FlowerControl>.Instance.request11(4, 1);
                        break;
                }
            }
        }

        /// <summary>
        /// Called on open and whenever FlowerMode reports code 1.
        /// </summary>
        private void updateFlowerNum()
        {
            //当前目标玩家获得鲜花数量
            flowerNum.text = Singleton<FlowerMode>.Instance.MyFlowerCount.ToString();
        }
    }
}
