/*
 * Shows the guild pre-battle screen: a paged guild ranking, personal goal rewards with progress
 * bars, a countdown and a start-match button. On open it asks GuildBattleControl for self info and
 * the first rank page, and builds reward items from the SysGuildGoalReward table. GuildBattleMode
 * then raises dataUpdated: code 1 recomputes reward states and bars from the score, and code 2
 * rebuilds the rank rows and the player's own row. Dragging the rank list near its end requests
 * the next page, and a flag blocks further requests until the rank refresh clears it. Clear resets
 * the mode's page counter and rank list so the next opening starts again from page 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.utils;
using com.game.vo;
using com.game.data;
using com.game.module.PVPLd;
using com.game.module.test;
using com.game.manager;
using com.game.module.Experience;
using PCustomDataType;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.module.SystemData;

namespace com.game.module.GuildBattle
{
    class GuildPreBattleView : BaseView<GuildPreBattleView>
    {
        #region UI对象
        private GameObject goNoRank;
        private GameObject goRewardTemplate;
        /// <summary>
        /// Row outside the scrolling grid that shows the player's own guild, filled by
        /// updateSelfRank.
        /// </summary>
        private RankVo myRank;
        private RankVo rankTemplate;
        /// <summary>
        /// Slot 0 is the hidden template row. Clones made in updateRankInfo follow it, and rows are
        /// reused in list order.
        /// </summary>
        private List<RankVo> listRanks = new List<RankVo>();

        private UILabel labelTime;

        private UILabel labelBar1;
        private UILabel labelBar2;
        private UILabel labelBar3;

        /// <summary>
        /// Slot 0 wraps the template reward object itself, so the first goal is shown on it rather
        /// than on a clone.
        /// </summary>
        private List<PVPLuanDouRewardItem> listReward = new List<PVPLuanDouRewardItem>();

        private UIGrid gridRank;
        private UIGrid gridReward;

        /// <summary>
        /// Resting local Y of the scroll panel, taken in Init; onDragProcess measures scroll
        /// distance from it.
        /// </summary>
        private float svRankY;
        private float itemH;
        private UIScrollView svRank;
        /// <summary>
        /// True while a next-page request is pending; set by getNextRank and cleared by
        /// updateRankInfo, so one drag can't send the same request twice.
        /// </summary>
        private bool isGetRank = false;

        private UIProgressBar bar1;
        private UIProgressBar bar2;
        private UIProgressBar bar3;
        private Button startFight;

        #endregion UI对象

        #region 重载方法

        public override string url
        {
            get
            {
                return "UI/GuildBattle/GuildPreBattleView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 75;
            }
        }

        protected override void Init()
        {
            // Init only looks up and wires widgets; data requests wait until HandleAfterOpenView.
            labelTime = FindInChild<UILabel>("lab_time");

            goNoRank = FindChild("RankNone");
            myRank = new RankVo();
            myRank.Init(FindChild("MyRankItem"));
            rankTemplate = new RankVo();
            rankTemplate.Init(FindChild("panel/rankGrid/rankItem"));
            rankTemplate.Go.SetActive(false);
            listRanks.Add(rankTemplate);
            startFight = FindInChild<Button>("btn_startFight");
            // The template is hidden here; updateRankInfo shows it again through SetInfo when rank
            // 0 of the list is filled.
            startFight.onClick = onFight;
            goRewardTemplate = FindChild("rewardGrid/reward");
            listReward.Add(goRewardTemplate.AddMissingComponent<PVPLuanDouRewardItem>());
            gridReward = FindInChild<UIGrid>("rewardGrid");
            gridRank = FindInChild<UIGrid>("panel/rankGrid");
            itemH = gridRank.cellHeight;

            FindInChild<Button>("rule").onClick = delegate (GameObject o)
            {
                RulesView.instance.ShowWindow(panelID);
            };

            this.svRank = FindInChild<UIScrollView>("panel");
            this.svRank.onDragProcess = onDragProcess;
            this.svRankY = this.svRank.gameObject.transform.localPosition.y;

            bar1 = FindInChild<UIProgressBar>("bar_count");
            bar2 = FindInChild<UIProgressBar>("bar_count2");
            labelBar1 = FindInChild<UILabel>("bar_count/lab_num");
            labelBar2 = FindInChild<UILabel>("bar_count2/lab_num");

            FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
            {
                CloseView();
            };

            bar3 = FindInChild<UIProgressBar>("bar_count3");
            labelBar3 = FindInChild<UILabel>("bar_count3/lab_num");
            // Only the first two bars show the score as text; the third bar's label stays hidden.
            NGUITools.SetActive(labelBar3, false);
        }

        /// <summary>
        /// Fires while the list is dragged. With svRankY 0, itemH 60 and 10 rows, bottomPosY is 0 +
        /// (10 - 5) * 60 = 300, so the next page is asked for once the panel has moved to Y 300 or
        /// beyond. childCount includes the hidden template and hidden rows.
        /// </summary>
        private void onDragProcess(Vector3 delta)
        {
            if (this.isGetRank)
                return;
            int count = this.gridRank.transform.childCount;
            float bottomPosY = this.svRankY + (count - 5) * this.itemH;
            if (bottomPosY <= svRank.transform.localPosition.y)
                this.getNextRank();
        }

        /// <summary>
        /// On the last page nothing is sent and the flag stays clear. Pages are numbered from 1, so
        /// the next page is PageCur + 1.
        /// </summary>
        private void getNextRank()
        {
            if (GuildBattleMode.Instance.PageCur < GuildBattleMode.Instance.PageSum)
            {
                this.isGetRank = true;
                GuildBattleControl.Instance.GetRankInfo((byte)(GuildBattleMode.Instance.PageCur + 1));
            }
        }

        /// <summary>
        /// Resetting the shared mode state keeps stale pages from being shown when the view is
        /// opened again.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            GuildBattleMode.Instance.PageCur = 0;
            GuildBattleMode.Instance.ListRankInfo.Clear();
        }

        private void onFight(GameObject go)
        {
           // When the tip check returns true, the match start is left to the callback passed in.
           // StartMatch is called here only when it returns false.
           var isShow = ExperienceMode.CheckShowQuitTips(() =>GuildBattleControl.Instance.StartMatch());
           if(isShow == true)
           {
               return;
           }

            GuildBattleControl.Instance.StartMatch();
        }

        protected override void HandleAfterOpenView()
        {
            // The button can only be pressed while the pre-battle phase is running; it is set once
            // per opening and not refreshed by the timer.
            startFight.isEnabled = GuildBattleMode.IsPreBattleStart;
            GuildBattleControl.Instance.GetSelfInfo();
            GuildBattleControl.Instance.GetRankInfo(1);
            updateReward();
        }

        /// <summary>
        /// Reuses existing reward items and clones the template only when the table has more goals
        /// than items. The Data set here is what updateSelfScore and onGetReward read back.
        /// </summary>
        private void updateReward()
        {
            List<SysGuildGoalReward> list = BaseDataMgr.instance.GetDataListByType<SysGuildGoalReward>();
            for (int i = 0; i < list.Count; i++)
            {
                if (i >= listReward.Count)
                {
                    GameObject go = NGUITools.AddChild(gridReward.gameObject, goRewardTemplate);
                    listReward.Add(go.AddMissingComponent<PVPLuanDouRewardItem>());
                }

                listReward[i].SetInfo(list[i]);
                listReward[i].OnRewardGetHander = onGetReward;
            }
            this.gridReward.Reposition();
        }

        /// <summary>
        /// The clicked id is not used: every item currently in the Get state is claimed in one
        /// request. With no such item, nothing is sent.
        /// </summary>
        private void onGetReward(int id)
        {
            List<ushort> rewardIds = new List<ushort>();
            foreach (PVPLuanDouRewardItem item in this.listReward)
            {
                if (item.status == StatusReward.Get)
                {
                    rewardIds.Add((ushort)(item.Data as SysGuildGoalReward).id);
                }
            }

            if (rewardIds.Count == 0)
            {
                return;
            }

            GuildBattleControl.Instance.GetReward(rewardIds);
        }
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            GuildBattleMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            GuildBattleMode.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Any other sender or code only reaches the base handler.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == GuildBattleMode.Instance)
            {
                if (code == 1)
                {
                    updateSelfScore();
                }
                else if (code == 2)
                {
                    updateRankInfo();
                }
            }
        }

        /// <summary>
        /// A goal's id is compared with the score, so it serves as the goal's score threshold. With
        /// score 500, a goal of 400 that is not yet claimed becomes Get, a claimed one becomes
        /// hadGet, and a goal of 600 becomes canNotGet.
        /// </summary>
        private void updateSelfScore()
        {
            uint selfScore = GuildBattleMode.Instance.Score;
            int rewardListCount = listReward.Count;
            for (int i = 0; i < rewardListCount; i++)
            {
                PVPLuanDouRewardItem item = listReward[i];
                SysGuildGoalReward data = item.Data as SysGuildGoalReward;
                if (data.id <= selfScore)
                {
                    if (GuildBattleMode.Instance.IsGetReward((ushort)data.id))
                    {
                        item.status = StatusReward.hadGet;
                    }
                    else
                    {
                        item.status = StatusReward.Get;
                    }
                }
                else
                {
                    item.status = StatusReward.canNotGet;
                }
            }

            // The goal list is cut into three equal runs, one per bar; with 10 goals partCount is
            // 3, so goals 0-2 feed bar1, 3-5 feed bar2 and 6-9 feed bar3, and any remainder lands
            // in the last run. Fewer than three goals make partCount 0 and leave them all to the
            // last run; with no goal the reads below go out of range.
            int partCount = listReward.Count / 3;
            int[] part0 = new int[partCount + 1];
            int[] part1 = new int[partCount + 1];
            int[] part2 = new int[listReward.Count - 2 * partCount + 1];
            for (int i = 0; i < listReward.Count; i++)
            {
                if (i < partCount)
                {
                    part0[i] = (listReward[i].Data as SysGuildGoalReward).id;
                }
                else if (i < 2 * partCount)
                {
                    part1[i - partCount] = (listReward[i].Data as SysGuildGoalReward).id;
                }
                else
                {
                    // Only part2 can receive more than partCount values, so it is sized to hold its
                    // whole run plus the slot for the closing threshold.
                    part2[i - 2 * partCount] = (listReward[i].Data as SysGuildGoalReward).id;
                }
            }
            // Each earlier run ends at the first goal of the next run. With partCount 3, part0[3]
            // takes part1[0] and part1[3] takes part2[0].
            part0[partCount] = part1[0];
            part1[partCount] = part2[0];
            // The last bar has no following run, so its end is placed 300 past its last goal; for
            // example, with partCount 3 and part2 holding 900, 1000, 1100, the end is 1100 + 300 =
            // 1400.
            part2[part2.Length - 1] = part2[part2.Length - 2] + 300;

            // val1 is the first goal of the second run and val2 the first goal of the third, so
            // they decide which bar holds the score.
            int val1 = (listReward[partCount].Data as SysGuildGoalReward).id;
            int val2 = (listReward[2 * partCount].Data as SysGuildGoalReward).id;

            // Bars before the active one are filled, and only the active bar shows its thumb. Each
            // rate call receives the run, the score and the end of the previous run (0 for the
            // first bar) as its start.
            if (selfScore >= val2)
            {
                bar1.value = 1;
                bar2.value = 1;
                bar3.value = PVPLuanDouMode.Instance.GetSBBarRate(part2, (int)selfScore, part1[part1.Length - 1]);
                bar1.thumb.gameObject.SetActive(false);
                bar2.thumb.gameObject.SetActive(false);
                bar3.thumb.gameObject.SetActive(true);
            }
            else if (selfScore >= val1)
            {
                bar1.value = 1;
                bar2.value = PVPLuanDouMode.Instance.GetSBBarRate(part1, (int)selfScore, part0[part0.Length - 1]);
                bar1.thumb.gameObject.SetActive(false);
                bar2.thumb.gameObject.SetActive(true);
            }
            else
            {
                bar1.value = PVPLuanDouMode.Instance.GetSBBarRate(part0, (int)selfScore, 0);
                bar2.value = 0;
                bar1.thumb.gameObject.SetActive(true);
                bar2.thumb.gameObject.SetActive(false);
            }
            labelBar1.text = labelBar2.text = selfScore.ToString();
        }

        /// <summary>
        /// Walks to the longer of the data list and the row list. Missing rows are cloned from the
        /// template, surplus rows are hidden, and the others are refilled. For example, 12 ranks
        /// over 10 rows clone 2 rows, and 8 ranks hide the last 2.
        /// </summary>
        private void updateRankInfo()
        {
            // Clearing the flag lets a later drag ask for another page.
            isGetRank = false;
            List<PGuildWarScoreRank> list = GuildBattleMode.Instance.ListRankInfo;
            goNoRank.SetActive(list.Count == 0);
            int listLen = list.Count;
            int listRankLen = listRanks.Count;
            for (int i = 0; i < System.Math.Max(listLen, listRankLen); i++)
            {
                if (i >= listRankLen)
                {
                    // Clones come from the hidden template and become visible through SetInfo.
                    GameObject go = NGUITools.AddChild(gridRank.gameObject, rankTemplate.Go);
                    RankVo temp = new RankVo();
                    temp.Init(go);
                    listRanks.Add(temp);
                    temp.SetInfo(list[i]);
                }
                else if (i >= listLen)
                {
                    listRanks[i].Go.SetActive(false);
                }
                else
                {
                    listRanks[i].SetInfo(list[i]);
                }
            }
            gridRank.Reposition();

            this.updateSelfRank();
        }

        /// <summary>
        /// Starts at 0, so the first Update after opening already passes the one-second check.
        /// </summary>
        private float lastTime = 0;
        public override void Update()
        {
            base.Update();
            float curTime = UnityEngine.Time.time;
            // Throttles the label refresh to about once per second instead of once per frame.
            if (curTime - lastTime > 1.0f)
            {
                lastTime = curTime;
                updateTime();
            }
        }

        private void updateTime()
        {
            if (GuildBattleMode.IsPreBattleStart)
            {
                // Counts down the seconds between the pre-battle end time and the server
                // timestamp, formatted by TimeUtil.GetTimeMmss.
                labelTime.text = LanguageManager.GetWord("GuildPreBattleView_100") + TimeUtil.GetTimeMmss(GuildBattleMode.Instance.PreBattleEndTime - ServerTime.Instance.Timestamp);
            }
            else
            {
                labelTime.text = LanguageManager.GetWord("GuildPreBattleView_200");
            }
        }

        private void updateSelfRank()
        {
            // A position of 0 shows a text word instead of a number. Every label is coloured by
            // the guild position, matching the rows in the list.
            this.myRank.labelRank.text = ColorUtils.BuildRankColorContent(GuildBattleMode.Instance.GuildPos == 0 ? LanguageManager.GetWord("PVPLuanDouRankItem_100") : GuildBattleMode.Instance.GuildPos.ToString(), GuildBattleMode.Instance.GuildPos);
            this.myRank.labelGuildName.text = ColorUtils.BuildRankColorContent(MeVo.instance.guildName, GuildBattleMode.Instance.GuildPos);
            this.myRank.labelScore.text = ColorUtils.BuildRankColorContent(GuildBattleMode.Instance.GuildScore.ToString(), GuildBattleMode.Instance.GuildPos);
            myRank.labelKill.text = ColorUtils.BuildRankColorContent(GuildBattleMode.Instance.GuildKill.ToString(), GuildBattleMode.Instance.GuildPos);
        }
        private static com.game.Public.Confirm.ClickCallback clickCallback;
        #endregion 重载方法
    }

    /// <summary>
    /// Holds the widgets of one rank row. Init must run before SetInfo, because SetInfo uses the
    /// labels Init finds.
    /// </summary>
    class RankVo
    {
        public UnityEngine.GameObject Go { get; private set; }

        public UILabel labelRank;

        public UILabel labelGuildName;

        public UILabel labelScore;
        public UILabel labelKill;
        private UISprite bg;

        public void Init(GameObject go)
        {
            this.Go = go;
            this.labelRank = NGUITools.FindInChild<UILabel>(go, "lab_rank");
            this.labelGuildName = NGUITools.FindInChild<UILabel>(go, "lab_name");
            this.labelScore = NGUITools.FindInChild<UILabel>(go, "lab_count");
            this.labelKill = NGUITools.FindInChild<UILabel>(go, "lab_kill");
            // The background sprite is optional, so SetInfo checks it for null.
            this.bg = NGUITools.FindInChild<UISprite>(go, "bg");
        }

        internal void SetInfo(PGuildWarScoreRank vo)
        {
            // Activating here is what brings the hidden template and fresh clones into view.
            this.Go.SetActive(true);
            this.labelRank.text = ColorUtils.BuildRankColorContent(vo.rank == 0 ? LanguageManager.GetWord("PVPLuanDouRankItem_100") : vo.rank.ToString(), vo.rank);
            this.labelGuildName.text = ColorUtils.BuildRankColorContent(vo.name, vo.rank);
            this.labelScore.text = ColorUtils.BuildRankColorContent(vo.score.ToString(), vo.rank);
            this.labelKill.text = ColorUtils.BuildRankColorContent(vo.kill.ToString(), vo.rank);
            if (bg != null)
            {
                // The sprite name alternates with the rank's parity, so neighbouring rows get
                // different backgrounds.
                bg.spriteName = (vo.rank % 2 == 0 ? "liebiaodi1" : "liebiaodi2");
            }
        }
    }
}
