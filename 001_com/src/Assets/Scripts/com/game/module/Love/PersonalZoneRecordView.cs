/*
 * Shows a paged list of zone log records inside a host panel given by the caller. Opening
 * re-parents the view under that panel, shows a waiting view, hides itself and asks LoveControl
 * for the log. When LoveMode raises UPDATE_ZONE_LOG, the waiting view closes and the first page of
 * rows is built. Dragging the scroll view loads further pages of 20 rows, reusing existing grid
 * children and cloning the template only for new rows. indexLog counts the rows requested so far
 * and is reset on close.
 */
using System;
using com.game;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;
using UnityEngine;
using Com.Game.Module.Waiting;
using com.game.module.map;


namespace Assets.Scripts.com.game.module.Love
{
    class PersonalZoneRecordView : BaseView<PersonalZoneRecordView>
    {

        private UIPanel parent;
        private UIScrollView svItems;
        private UIGrid gridItems;
        private GameObject template;

        private GameObject noLog;

        private float svMsgY;
        private float itemH;
        private const byte LINE_PER_PAGE = 20;

        /// <summary>
        /// Rows requested so far, growing by LINE_PER_PAGE per page; it can exceed the log count.
        /// </summary>
        private int indexLog;

        public override string url
        {
            get
            {
                return "UI/Love/PersonalZoneRecordView.assetbundle";
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            ViewManager.UnRegister(this);
            gameObject.transform.parent = parent.transform;
            gameObject.transform.localEulerAngles = Vector3.zero;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;

            // Child panels are offset by the host depth so they draw above it, e.g. child depth 2
            // under host depth 10 becomes 12.
            UIPanel[] backups = gameObject.GetComponentsInChildren<UIPanel>();
            foreach (var backup in backups)
            {
                backup.depth += parent.depth;
            }

            svItems = this.FindInChild<UIScrollView>("items");
            svItems.onDragProcess = onDragProcess;
            gridItems = this.FindInChild<UIGrid>("items/items");
            template = FindChild("items/items/record");
            // Resting Y of the scroll view, used as the baseline for the drag threshold.
            svMsgY = svItems.gameObject.transform.localPosition.y;
            itemH = gridItems.cellHeight;
            noLog = FindChild("noLog");
            noLog.SetActive(false);
        }


        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            //等待动画，协议返回后在执行
            Singleton<WaitingView>.Instance.OpenView(true, null);
            // The view stays hidden until DataUpdated receives the log.
            gameObject.SetActive(false);

            Singleton<LoveControl>.Instance.GetZoneLog();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Resetting lets the next opening start again from the first page.
            indexLog = 0;
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<LoveMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<LoveMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            // Only the zone log update from LoveMode builds rows; other codes are ignored.
            if (sender == Singleton<LoveMode>.Instance && code == LoveMode.UPDATE_ZONE_LOG)
            {
                Singleton<WaitingView>.Instance.CloseView();
                gameObject.SetActive(true);

                updateNextMsg();
            }
        }

        /// <summary>
        /// parent must be set before the base OpenView runs Init, which reads parent.transform and
        /// parent.depth.
        /// </summary>
        internal void OpenView(UIPanel panel)
        {
            parent = panel;
            OpenView();
        }



        private void onDragProcess(Vector3 delta)
        {
            // Loads a page when none is loaded, or once the scroll passes the row 15 rows before
            // the loaded end; with indexLog 20, itemH 50 and svMsgY 0, that is at y 250.
            if (indexLog == 0 || svMsgY + (indexLog - 15) * itemH <= svItems.transform.localPosition.y)
                updateNextMsg();
        }

        private void updateNextMsg()
        {
            indexLog += LINE_PER_PAGE;

            // max clamps the request to the real log size, so 40 requested with 25 logs gives 25.
            var max = System.Math.Min(indexLog, Singleton<LoveMode>.Instance.listZoneLog.Count);

            // Shows the empty-state object when there are no logs.
            noLog.SetActive(max <= 0);

            int childCount = gridItems.transform.childCount;
            // Covers both the needed rows and the existing children: extras are hidden, missing
            // rows are cloned, the rest are refreshed. With 20 children and max 25, rows 0–19 are
            // refreshed and 20–24 are cloned.
            for (int i = 0, imax = System.Math.Max(max, childCount); i < imax; i++)
            {
                if (i + 1 > max)
                {
                    gridItems.transform.GetChild(i).gameObject.SetActive(false);
                }
                else if (i + 1 > childCount)
                {
                    GameObject item = NGUITools.AddChild(gridItems.gameObject, template);
                    setInfo(item, i);
                    item.name = i.ToString();
                }
                else
                {
                    setInfo(gridItems.transform.GetChild(i).gameObject, i);
                }
            }
            // Lays out the grid again after rows were added or hidden.
            gridItems.Reposition();
        }

        private void setInfo(GameObject go, int index)
        {
            go.SetActive(true);
            // The row name holds its list index, which the click handler reads back.
            go.name = index.ToString();
            var log = Singleton<LoveMode>.Instance.listZoneLog[index];
            // The index is parsed from the clicked widget's parent name at click time, so a reused
            // row opens the role it shows now.
            NGUITools.FindInChild<UIWidgetContainer>(go, "content").onClick = o => Singleton<OtherInfoView>.Instance.OpenView(Singleton<LoveMode>.Instance.listZoneLog[int.Parse(o.transform.parent.name)].roleId);
            NGUITools.FindInChild<UILabel>(go, "time").text = ColorUtils.GetColorText("[ffffff]", TimeUtil.GetTimeYyyymmdd(log.time));
            NGUITools.FindInChild<UILabel>(go, "content").text = ColorUtils.GetColorText("[009CED]", log.name) + ColorUtils.GetColorText("[ffffff]", getDesc(log.type));
        }

        private string getDesc(byte type)
        {
            // A type outside Visit, Like and SayLove returns an empty description.
            LoveMode.ZoneLogType t = (LoveMode.ZoneLogType)type;
            string desc = string.Empty;
            switch (t)
            {
                case LoveMode.ZoneLogType.Visit:
                    desc = LanguageManager.GetWord("PersonalZoneRecordView_100");
                    break;
                case LoveMode.ZoneLogType.Like:
                    desc = LanguageManager.GetWord("PersonalZoneRecordView_200");
                    break;
                case LoveMode.ZoneLogType.SayLove:
                    desc = LanguageManager.GetWord("PersonalZoneRecordView_300");
                    break;
            }
            return desc;
        }





    }
}
