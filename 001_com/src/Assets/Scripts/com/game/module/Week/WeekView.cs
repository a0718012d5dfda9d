/*
 * Shows a weekly activity schedule as a scrolling list of rows built from the SysWeekActivityVo
 * data table. Init loads the data once, wraps the template row as the first WeekItem and hooks the
 * grid's reposition callback. When the view opens, updateInfos clones enough rows from the
 * template, fills each with its entry and the entry after it, hides rows beyond the data, and
 * repositions the grid. The reposition callback then scrolls the list so the entry for the current
 * server time of day comes into view. Clear resets the row list and the init flag so the next Init
 * rebuilds from the template.
 */
namespace Assets.Scripts.com.game.module.Week
{
    using System.Collections.Generic;
    using System;
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.utils;
    using UnityEngine;

    class WeekView : BaseView<WeekView>
    {
        private List<WeekItem> listWeekItems = new List<WeekItem>();

        private List<SysWeekActivityVo> listVos;

        private UIGrid gridItems;
        private UIScrollView svItems;

        private GameObject goTemplate;

        private bool isInited;


        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }


        protected override void Init()
        {
            // The table is loaded only on the first Init; Clear leaves listVos untouched, so later
            // opens reuse the same list.
            listVos = listVos ?? BaseDataMgr.instance.GetDataListByType<SysWeekActivityVo>();

            goTemplate = FindChild("items/Grid/item");
            // The scene's own row becomes element 0, so updateInfos only needs to clone rows for
            // entries after the first.
            WeekItem wi = new WeekItem();
            wi.Init(goTemplate);
            listWeekItems.Add(wi);
            WeekItem.dt = DateTime.MinValue;

            gridItems = FindInChild<UIGrid>("items/Grid");
            svItems = FindInChild<UIScrollView>("items");
            gridItems.onReposition = setPos;
        }

        /// <summary>
        /// Called by the grid after each reposition; it only scrolls when the active rows are
        /// taller than the visible panel.
        /// </summary>
        private void setPos()
        {
            float height = svItems.panel.height;
            float cellHeight = gridItems.cellHeight;

            int cellActiveCnt = Tools.getActiveChildCount(gridItems.gameObject);
            if (cellActiveCnt * cellHeight <= height) return;

            int cnt = listVos.Count;
            byte idx = 0;
            // Picks idx, the entry whose id (compared as seconds since midnight of server time)
            // has been reached while the next entry's has not; e.g. ids 0, 3600, 7200 at 01:30
            // (5400 s) give idx 1. If no entry qualifies, idx stays 0; if the last one is reached,
            // idx is the last.
            for (byte i = 0; i < cnt; ++i)
            {
                var vo = listVos[i];
                var time = TimeUtil.GetTime(global::com.game.module.SystemData.ServerTime.Instance.Timestamp);
                var dayseconds = time.Hour * 3600 + time.Minute * 60 + time.Second;
                if (vo.id <= dayseconds)
                {

                    if (i == cnt - 1)
                    {
                        idx = i;
                    }
                    else
                    {
                        var nextVo = listVos[i + 1];
                        if (nextVo.id > dayseconds)
                        {
                            idx = i;
                            break;

                        }
                    }
                }
            }

            float delta = idx * cellHeight;

            // Scrolls just far enough to bring row idx to the panel's bottom edge: with cellHeight
            // 100, panel height 400 and idx 6, delta is 600 and the list moves by 200.
            if (delta <= height) return;

            Vector2 pos = new Vector2(0, delta - height);
            svItems.MoveRelative(pos);
        }


        protected override void HandleAfterOpenView()
        {
            updateInfos();
        }

        public override void Clear()
        {
            base.Clear();

            isInited = false;
            listWeekItems.Clear();
        }

        private void updateInfos()
        {
            // Rows are filled once per Init/Clear cycle, however often the view reopens.
            if (isInited) return;
            isInited = true;

            int dataCnt = listVos.Count;
            int listCnt = listWeekItems.Count;
            // Walks the larger of the data and row counts so missing rows are created and surplus
            // rows are hidden.
            int cnt = dataCnt > listCnt ? dataCnt : listCnt;
            for (int i = 0; i < cnt; ++i)
            {
                if (i + 1 > listCnt)
                {
                    GameObject go = NGUITools.AddChild(gridItems.gameObject, goTemplate);
                    var wi = new WeekItem();
                    wi.Init(go);
                    listWeekItems.Add(wi);

                    // Each row gets its entry, an index alternating 0 and 1, and the following
                    // entry, or null for the last.
                    wi.SetInfo(listVos[i], (byte)(i % 2), i + 2 > dataCnt ? null : listVos[i + 1]);
                }
                else if (i + 1 > dataCnt)
                {
                    listWeekItems[i].SetActive(false);
                }
                else
                {
                    listWeekItems[i].SetInfo(listVos[i], (byte)(i % 2), i + 2 > dataCnt ? null : listVos[i + 1]);

                }
            }

            // NGUI calls onReposition at the end of this, which runs setPos.
            gridItems.Reposition();

        }


    }
    class Item
    {
        private UISprite spBg;
        private UILabel label;
        public void Init(GameObject go)
        {
            spBg = go.GetComponent<UISprite>();
            label = NGUITools.FindInChild<UILabel>(go, "Label");
        }

        public void SetInfo(string label, byte index, bool dayMatch, bool timeMatch)
        {
            // A day match picks the highlight sprite; otherwise index 0 and 1 alternate between
            // the two list backgrounds.
            spBg.spriteName = dayMatch ? "diban05" : ((index == 0) ? "liebiaodi1" : "liebiaodi2");
            if (spBg.spriteName == "diban05")
            {
                this.label.text =label;
                NGUITools.FindChild(spBg.gameObject, "Label").GetComponent<UILabel>().color = ColorConst.Color1_color;
            }
            else
            {
                this.label.text = label;
                this.label.color = ColorConst.Color4_color;
            }
        }
    }
}
