/*
 * Shows the couple ranking activity in its own window, with a rule text, a countdown and a paged
 * list whose entries hold one or two names. Opening clears the stored message and asks RankControl
 * for page 1. RankMode then raises dataUpdated, and for code 32 RankDataUpdated stores the first
 * page or appends the next one before UpdateData redraws the rows. Update refreshes the countdown
 * about once a second from RankMode's LoverTopList data. The marry button leads to the marriage
 * view once the player reaches level 40.
 */
using com.game.Public.Message;
using com.game.module.marry;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.TopList
{
    class LoverTopListView : BaseView<LoverTopListView>
    {
        public override string url
        {
            get
            {
                return @"UI/TopList/LoverTopListView.assetbundle";
            }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override com.game.module.test.ViewType viewType
        {
            get { return com.game.module.test.ViewType.NormalView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get
            {
                return 359;
            }
        }
        private UILabel lab_rule;
        private UILabel lab_time;
        private Button btn_marry;
        private UIScrollView scrollview;
        private UIGrid grid;
        private GameObject item;
        private GameObject addMore;
        private GameObject none;
        private List<GameObject> rankInfoList;

        private PCustomDataType.PRankActivity m_RankInfo;

        protected override void Init()
        {
            rankInfoList = new List<GameObject>();
            this.FindInChild<Button>("btnClose").onClick = (GameObject obj) =>
            {
                this.CloseView();
            };

            lab_rule = this.FindInChild<UILabel>("task/left/tips/lab_tips");
            lab_time = this.FindInChild<UILabel>("task/left/tipstime/time");
            btn_marry = this.FindInChild<Button>("task/left/btn_marry");

            // Below level 40 only a message is shown; otherwise this window and the activities
            // window close before the marriage view opens.
            btn_marry.onClick = (GameObject o) =>
            {
                if (MeVo.instance.Level < 40)
                {
                    MessageManager.Show(LanguageManager.GetWord("LoverTopListView_200"), MessageManager.ShowType.NORMAL);
                    return;
                }
                else
                {
                    CloseView();
                    Singleton<TopListActivitiesView>.Instance.CloseView();
                    Singleton<MarryLifeView>.Instance.OpenView();
                }
            };

            scrollview = this.FindInChild<UIScrollView>("task/right/Scroll View");
            grid = this.FindInChild<UIGrid>("task/right/Scroll View/Grid");
            item = FindChild("task/right/Scroll View/Grid/1");
            item.SetActive(false);
            // The load-more entry sits in the grid beside the rows and stays hidden until
            // UpdateData sees more pages.
            addMore = FindChild("task/right/Scroll View/Grid/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
            addMore.SetActive(false);
            none = FindChild("task/right/none");
            none.SetActive(false);
        }

        public override void RegisterUpdateHandler()
        {
            // The handler is detached in CancelUpdateHandler, so updates stop reaching this view
            // once it is no longer registered.
            Singleton<RankMode>.Instance.dataUpdated += RankDataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdated -= RankDataUpdated;
        }

        public void RankDataUpdated(object sender, int code)
        {
            // Only code 32 is handled, and other rank updates are ignored.
            if (code == 32)
            {
                RankInfoMsg_20_1 rankInfo = Singleton<RankMode>.Instance.GetRankInfo(32);
                // The first reply after opening becomes the stored message, and later replies are
                // merged into it.
                if (RankInfoMsg == null)
                {
                    RankInfoMsg = rankInfo;
                }
                else
                {
                    // A page that is not exactly the next one, such as a repeat of the current
                    // page, is dropped so entries are not appended twice; e.g. with page 2 stored,
                    // only page 3 is merged.
                    if (RankInfoMsg.page + 1 != rankInfo.page)
                    {
                        return;
                    }
                    RankInfoMsg.page = rankInfo.page;
                    RankInfoMsg.pageSum = rankInfo.pageSum;
                    RankInfoMsg.info.AddRange(rankInfo.info);
                }
                UpdateData();
            }
        }

        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// Time.time at which the countdown may next refresh.
        /// </summary>
        float nextTime = 0;
        protected override void HandleAfterOpenView()
        {
            UpdateTime();
            // RankInfoMsg is cleared on every open, so passing null requests page 1.
            RankInfoMsg = null;
            AddMore(null);
            var data = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysGuideLimitVo>(359);
            if (data != null)
                lab_rule.text = data.rules;
        }

        private void UpdateTime()
        {
            m_RankInfo = Singleton<RankMode>.Instance.LoverTopList;
            if (m_RankInfo != null)
            {
                // state 0 shows a fixed text instead of a countdown.
                if (m_RankInfo.state == 0)
                {
                    lab_time.text = LanguageManager.GetWord("LoverTopListView_100");
                }
                else
                {
                    // The countdown adds restTime to RankMode's GetTime and subtracts the current
                    // realtimeSinceStartup, so it falls by one each real second; e.g. 3600 + 100 -
                    // 160 gives 3540.
                    lab_time.text = TimeUtil.GetCountdown((int)(
                        m_RankInfo.restTime
                        + Singleton<RankMode>.Instance.GetTime
                        - Time.realtimeSinceStartup));
                }
            }
        }

        public override void Update()
        {
            // Throttles UpdateTime to about once per second of game time.
            if (Time.time > nextTime)
            {
                nextTime = Time.time + 1;
                UpdateTime();
            }
        }

        RankInfoMsg_20_1 RankInfoMsg;

        private void UpdateData()
        {
            // e.g. page 1 of pageSum 3 shows the load-more entry.
            addMore.SetActive(RankInfoMsg.page < RankInfoMsg.pageSum);

            List<PCustomDataType.PRank> ranks = RankInfoMsg.info;
            int total = ranks.Count;
            // An empty list shows the placeholder and returns without touching the rows.
            if (total == 0)
            {
                none.SetActive(true);
                return;
            }
            for (int i = 0; i < total; i++)
            {
                if (i >= rankInfoList.Count)
                {
                    rankInfoList.Add(NGUITools.AddChild(grid.gameObject, item));
                    // Rows are cloned only past the ones already present and are named by
                    // zero-padded index, e.g. "0007".
                    rankInfoList[i].name = String.Format("{0:d4}", i);
                }

                var rank = NGUITools.FindInChild<UILabel>(rankInfoList[i], "rank");
                var singlename = NGUITools.FindInChild<UILabel>(rankInfoList[i], "singlename");
                var icon = NGUITools.FindInChild<UISprite>(rankInfoList[i], "icon");
                var doublename = NGUITools.FindChild(rankInfoList[i], "doublename");
                // Places above 3 show their number, and places 1 to 3 show a medal sprite instead.
                if (ranks[i].pos > 3)
                {
                    NGUITools.SetActive(icon, false);
                    rank.text = ranks[i].pos.ToString();
                    NGUITools.SetActive(rank, true);
                }
                else
                {
                    switch (ranks[i].pos)
                    {
                        case 1:
                            icon.spriteName = "icon_LVone";
                            break;
                        case 2:
                            icon.spriteName = "icon_LVtwo";
                            break;
                        case 3:
                            icon.spriteName = "icon_LVthree";
                            break;
                    }
                    NGUITools.SetActive(icon, true);
                    NGUITools.SetActive(rank, false);
                }

                // Entries with two roles show both names in the double layout; otherwise only the
                // first role's name is shown.
                if (ranks[i].role.Count > 1)
                {
                    NGUITools.FindInChild<UILabel>(rankInfoList[i], "doublename/name1").text = ranks[i].role[0].name;
                    NGUITools.FindInChild<UILabel>(rankInfoList[i], "doublename/name2").text = ranks[i].role[1].name;
                    NGUITools.SetActive(singlename, false);
                    doublename.SetActive(true);
                }
                else
                {
                    singlename.text = ranks[i].role[0].name;
                    NGUITools.SetActive(singlename, true);
                    doublename.SetActive(false);
                }

                rankInfoList[i].SetActive(true);
            }
            grid.Reposition();
            // Only page 1 resets the scroll, so appending later pages keeps the current scroll
            // position.
            if (RankInfoMsg.page == 1)
            {
                scrollview.ResetPosition();
            }
        }

        private void AddMore(GameObject obj)
        {
            // Requests page 1 when no message is stored, else the page after the stored one, cast
            // to a byte.
            Singleton<RankControl>.Instance.SendRequestForRankInfo(20032, (byte)(RankInfoMsg == null ? 1 : RankInfoMsg.page + 1), false);
        }
    }
}
