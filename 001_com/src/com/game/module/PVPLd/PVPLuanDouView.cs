/*
 * Lobby window for the melee PvP activity. It shows the ranking list, the player's own rank entry,
 * three chained score bars over the goal rewards, and a timer label that enables the match button
 * only during activity time. Each opening resets paging and requests the first rank page and the
 * player's own info; the replies arrive as PVPLuanDouMode events 1000 and 1002, which rebuild the
 * list and the bars. Reward claims, further rank pages, the match request and the daily log all go
 * through the PVPLuanDouControl singleton. A MapMode event 40010 outside the melee map triggers
 * the same refresh as opening the view.
 */
using com.game.data;
using com.game.manager;
using com.game.module.PVPLd.view;
using com.game.module.test;
using com.game.Public.Rules;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouView : BaseView<PVPLuanDouView>
    {
        public override string url
        {
            get
            {
                return "UI/PVPLuanDou/PVPLDView.assetbundle";
            }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }

        ItemAsynCreater rankList;
        ItemAsynCreater rewardList;
        PVPLuanDouRankItem MyRankItem;
        Button btn_rankReward;
        Button btn_startFight;
        Button btn_log;
        UIProgressBar bar_count;
        UIProgressBar bar_count2;
        UIProgressBar bar_count3;
        UILabel bar_lab_num;
        UILabel bar_lab_num2;
        UILabel bar_lab_num3;
        GameObject RankNone;

        /// <summary>
        /// 活动时间
        /// </summary>
        UILabel lab_time;
        UIScrollView scrollView;
        UIPanel rankPanel;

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

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        /// <summary>
        /// 99 is also the id that the rule button passes to RulesView in Init.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 99;
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject e) { CloseView(); };
            // The handler ignores the pressed flag, so it calls ShowWindow for every press event
            // it receives.
            FindInChild<Button>("rule").onPress = (GameObject go, bool state) => { RulesView.instance.ShowWindow(panelID, null); };

            btn_rankReward = FindInChild<Button>("btn_rankReward");
            btn_startFight = FindInChild<Button>("btn_startFight");
            btn_log = FindInChild<Button>("btn_log");

            bar_count = FindInChild<UIProgressBar>("bar_count");
            bar_lab_num = FindInChild<UILabel>("bar_count/lab_num");
            // All score labels start hidden; UpdateSelfInfo reveals only the one on the bar where
            // the score currently falls.
            NGUITools.SetActive(bar_lab_num, false);

            bar_count2 = FindInChild<UIProgressBar>("bar_count2");
            bar_lab_num2 = FindInChild<UILabel>("bar_count2/lab_num");
            NGUITools.SetActive(bar_lab_num2, false);

            bar_count3 = FindInChild<UIProgressBar>("bar_count3");
            bar_lab_num3 = FindInChild<UILabel>("bar_count3/lab_num");
            NGUITools.SetActive(bar_lab_num3, false);

            // The template row is taken from the grid and deactivated, so only items cloned
            // through Add are visible.
            rankList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("panel/rankGrid"));
            rankList.parent = rankList.gameObject;
            rankList.itemTemplete = FindChild("panel/rankGrid/rankItem");
            rankList.itemTemplete.SetActive(false);
            rankPanel = FindInChild<UIPanel>("panel");
            scrollView = FindInChild<UIScrollView>("panel");
            scrollView.onDragFinished = () =>
            {
                // More ranks are requested only while pages remain and the drag has gone past the
                // last six rows. With 20 entries and a cell height of 40, the bound is -560, so
                // the clip offset must reach -687 or lower.
                if (Singleton<PVPLuanDouMode>.Instance.RankCurrPage < Singleton<PVPLuanDouMode>.Instance.RankPageMax)
                {
                    if (rankPanel.clipOffset.y + 127 <= -(Singleton<PVPLuanDouMode>.Instance.rankList.Count - 6) * rankList.grid.cellHeight)
                    {
                        Singleton<PVPLuanDouControl>.Instance.RequestRankList();
                    }
                }

            };

            MyRankItem = NGUITools.AddMissingComponent<PVPLuanDouRankItem>(FindChild("MyRankItem"));

            rewardList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("rewardGrid")); ;
            rewardList.parent = rewardList.gameObject;
            rewardList.itemTemplete = FindChild("rewardGrid/reward");
            rewardList.itemTemplete.SetActive(false);

            RankNone = FindChild("RankNone");

            btn_rankReward.onClick = OnOpenRankReward;
            btn_startFight.onClick = OnStartFight;
            btn_log.onClick = OnOpenLogView;
            lab_time = FindInChild<UILabel>("lab_time");

            // Reward items are built once here, in table order. UpdateSelfInfo later sets their
            // statuses and splits them into lines by list index.
            InitRewardList();
        }

        protected override void HandleAfterOpenView()
        {
            RefreshView();
        }

        public override void RegisterUpdateHandler()
        {
            // Both subscriptions must be undone in CancelUpdateHandler, which mirrors these two
            // lines.
            Singleton<PVPLuanDouMode>.Instance.dataUpdated += DataUpdated;
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PVPLuanDouMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Codes from PVPLuanDouMode rebuild the list or the self info. Any other sender
            // matters only for code 40010, and only when the current map is not the melee map.
            if (Singleton<PVPLuanDouMode>.Instance == sender)
            {
                switch (code)
                {
                    case 1000:
                        UpdateRankList();
                        break;

                    case 1002:
                        UpdateSelfInfo();
                        break;
                }
            }
            else if (code == 40010 && !MapParser.Instance.IsLuanDou)
            {
                RefreshView();
            }
        }

        void RefreshView()
        {
            // The page counter is reset before requesting, so the drag handler's paging check
            // starts again from the first page.
            Singleton<PVPLuanDouMode>.Instance.RankCurrPage = 0;
            Singleton<PVPLuanDouControl>.Instance.RequestRankList();
            Singleton<PVPLuanDouControl>.Instance.RequestSelfInfo();
        }

        void InitRewardList()
        {
            // The local rewardList holds the config rows and shadows the field; this.rewardList is
            // the item creator.
            var rewardList = BaseDataMgr.instance.GetDataListByType<SysLuandouGoalRewardVo>();
            for (var i = 0; i < rewardList.Count; i++)
            {
                var item = this.rewardList.Add<PVPLuanDouRewardItem>();
                item.SetInfo(rewardList[i]);
                item.OnRewardGetHander = OnRewardGetHandler;
            }
            this.rewardList.Reposition();
        }

        void OnRewardGetHandler(int id)
        {
            // The clicked id selects which line's claimable ids are sent together in one request.
            // An id found in neither of the first two lists falls through to line three.
            if (RewardLine1.IndexOf((ushort)id) != -1)
            {
                Singleton<PVPLuanDouControl>.Instance.GetRewardTos(RewardLine1);
            }
            else if (RewardLine2.IndexOf((ushort)id) != -1)
            {
                Singleton<PVPLuanDouControl>.Instance.GetRewardTos(RewardLine2);
            }
            else
            {
                Singleton<PVPLuanDouControl>.Instance.GetRewardTos(RewardLine3);
            }
        }

        float lastTimeUpdate = -1;
        List<ushort> RewardLine1 = new List<ushort>();
        List<ushort> RewardLine2 = new List<ushort>();
        List<ushort> RewardLine3 = new List<ushort>();
        public override void Update()
        {
            // Refreshes at most once per second. Because lastTimeUpdate starts at -1, the first
            // call always updates.
            if (Time.time - lastTimeUpdate >= 1)
            {
                lastTimeUpdate = Time.time;
                if (Singleton<PVPLuanDouMode>.Instance.IsActivityTime)
                {
                    // The label text is wrapped in an NGUI colour tag and followed by the
                    // remaining activity time.
                    lab_time.text = "[675446]" + LanguageManager.GetWord("PVPLuanDouView_100") + "[-]" + Singleton<PVPLuanDouMode>.Instance.GetActTimeRemaining();
                    btn_startFight.isEnabled = true;
                }
                else
                {
                    lab_time.text = "[675446]" + LanguageManager.GetWord("PVPLuanDouView_200") + "[-]";
                    btn_startFight.isEnabled = false;
                }
            }
        }

        /// <summary>
        /// 每次挑战完成后刷新
        /// </summary>
        void UpdateSelfInfo()
        {
            var selfRank = Singleton<PVPLuanDouMode>.Instance.GetSelfRankInfo();
            MyRankItem.SetInfo(selfRank);

            float MaxRewardScore = 0;
            RewardLine1.Clear();
            RewardLine2.Clear();
            RewardLine3.Clear();
            // Reward items are split into three lines of n = count / 3, and integer division puts
            // any remainder on line three. Each line array has one spare slot, which is filled
            // below with where the next line starts.
            var n = rewardList.itemList.Count / 3;
            int[] line1 = new int[n + 1];
            int[] line2 = new int[n + 1];
            int[] line3 = new int[n + 1];

            for (var i = 0; i < rewardList.itemList.Count; i++)
            {
                var item = rewardList.itemList[i].GetComponent<PVPLuanDouRewardItem>();
                // An id listed in rewardState is already claimed. Otherwise the id doubles as a
                // score threshold, so a score of 450 makes an id-400 reward claimable and leaves
                // an id-500 one locked.
                if (Singleton<PVPLuanDouMode>.Instance.selfInfo.rewardState.IndexOf((ushort)item.vo.id) != -1)
                {
                    item.status = StatusReward.hadGet;
                }
                else
                {
                    if (selfRank.score >= item.vo.id)
                    {
                        item.status = StatusReward.Get;
                    }
                    else
                    {
                        item.status = StatusReward.canNotGet;
                    }
                }
                if (item.vo.id > MaxRewardScore)
                {
                    MaxRewardScore = item.vo.id;
                }

                if (i < n)
                {
                    line1[i] = item.vo.id;
                    if (item.status == StatusReward.Get)
                    {
                        RewardLine1.Add((ushort)item.vo.id);
                    }
                }
                else if (i < 2 * n)
                {
                    line2[i - n] = item.vo.id;
                    if (item.status == StatusReward.Get)
                    {
                        RewardLine2.Add((ushort)item.vo.id);
                    }
                }
                else
                {

                    line3[i - 2 * n] = item.vo.id;
                    if (item.status == StatusReward.Get)
                    {
                        RewardLine3.Add((ushort)item.vo.id);
                    }
                }
            }

            //数组是帮助计算的，所以要接起来
            line1[line1.Length - 1] = line2[0];
            line2[line2.Length - 1] = line3[0];
            // The last line has no next line, so its end is set 300 above its final threshold.
            // With thresholds 100 to 900 in steps of 100, the lines become [100,200,300,400],
            // [400,500,600,700] and [700,800,900,1200].
            line3[line3.Length - 1] = line3[line3.Length - 2] + 300;

            // All three labels receive the score, and the first two are hidden again so that only
            // the branch below reveals one of them.
            bar_lab_num.text = selfRank.score.ToString();
            NGUITools.SetActive(bar_lab_num, false);

            bar_lab_num2.text = selfRank.score.ToString();
            NGUITools.SetActive(bar_lab_num2, false);

            bar_lab_num3.text = selfRank.score.ToString();

            // The third argument is the end value of the previous line, which is 0 for the first
            // line.
            float rate = Singleton<PVPLuanDouMode>.Instance.GetSBBarRate(line1, (int)selfRank.score, 0);
            float rate2 = Singleton<PVPLuanDouMode>.Instance.GetSBBarRate(line2, (int)selfRank.score, line1[line1.Length - 1]);

            // The first line whose rate is under 1 gets the partial fill and its label, and the
            // bars before it are set full. rate3 is computed only when both earlier rates are 1 or
            // more.
            if (rate < 1)
            {
                bar_count.value = rate;
                bar_count2.value = 0;
                NGUITools.SetActive(bar_lab_num, true);
            }
            else if (rate2 < 1)
            {
                bar_count.value = 1;
                bar_count2.value = rate2;
                NGUITools.SetActive(bar_lab_num2, true);
            }
            else
            {
                var rate3 = Singleton<PVPLuanDouMode>.Instance.GetSBBarRate(line3, (int)selfRank.score, line2[line2.Length - 1]);
                bar_count.value = 1;
                bar_count2.value = 1;
                bar_count3.value = rate3;
                NGUITools.SetActive(bar_lab_num3, true);
            }
        }

        /// <summary>
        /// 每次挑战完成后刷新
        /// </summary>
        void UpdateRankList()
        {
            var list = Singleton<PVPLuanDouMode>.Instance.rankList;
            // The empty marker is shown only when the rank list has no entries.
            RankNone.SetActive(list.Count == 0);
            foreach (var go in rankList.itemList)
            {
                // Existing rows are hidden and renamed 9999 before reuse, so leftover rows beyond
                // the new list stay inactive.
                go.name = "9999";
                go.SetActive(false);
            }

            for (var i = 0; i < list.Count; i++)
            {
                PVPLuanDouRankItem item = null;
                // Rows are reused by index, and new ones are created only when the list grows
                // beyond the existing rows.
                if (rankList.itemList.Count > i)
                {
                    item = rankList.itemList[i].GetComponent<PVPLuanDouRankItem>();
                    item.gameObject.SetActive(true);
                }
                else
                {
                    item = rankList.Add<PVPLuanDouRankItem>();
                }
                // Names are zero-padded to two digits, so sorted by name, 00 to 99 follow rank
                // order and 9999 sorts after them.
                item.name = i < 10 ? "0" + i : i.ToString();
                item.SetInfo(list[i]);
            }

            rankList.Reposition();
        }

        void OnOpenRankReward(GameObject go)
        {
            Singleton<PVPLuanDouRankRewardView>.Instance.OpenView();
        }

        void OnStartFight(GameObject go)
        {

            // When CheckShowQuitTips returns true, the view stops here and leaves the match
            // request to the callback it passed. Otherwise the match is requested at once.
            if (Experience.ExperienceMode.CheckShowQuitTips(() => { Singleton<PVPLuanDouControl>.Instance.StartMatchTos(); }))
                return;

            Singleton<PVPLuanDouControl>.Instance.StartMatchTos();
        }

        void OnOpenLogView(GameObject go)
        {
            Singleton<PVPLuanDouControl>.Instance.RequestTodayLog();
            // The log request is sent first, and then DelayOpenView is called with the log button.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(this.btn_log);
        }
    }
}
