/*
 * Drives the job duel screen: a paged ranking list per job and section, the player's own score and
 * rank, and buttons that start matchmaking or mop up. Init wires the buttons, creates four empty
 * formation slots and registers OnSelectJob and OnSectionChange as tab callbacks with JobDuelMode.
 * Once both a job and a section are nonzero, changing either resets Page and asks JobDuelControl
 * for a rank list. Results come back through JobDuelMode.dataUpdatedWithParam as numeric codes,
 * and dataUpdatedWithParam routes each one to a refresh. Which action button shows depends on
 * JobDuelMode's IsMopup and IsStartJD flags and on whether the viewed section is the player's own.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.Public;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using ClosedCallback = com.game.Public.Rules.ClosedCallback;
using com.game.Public.UICommon;
using com.game.consts;
using com.game.vo;
using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
using Com.Game.Module.Manager;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Runtime;
using PCustomDataType;
using Proto;
using UnityEngine;
using XLua;

namespace com.game.module.JobDuel
{
    [XLua.Hotfix]
    internal class JobDuelView : BaseView<JobDuelView>
    {
        private UIGrid grid;
        private GameObject itemMode;
        private GameObject addMore;
        private int selectedPos;
        private Button btn_st;
        private Button btnMopUp;
        private Button btnSetpet;
        private UILabel labMopupCost;
        private GameObject matchOk;
        private UISprite enemyHead;
        private UILabel enemyName;
        private UILabel labelMopup;
        private UILabel myjf;
        private UILabel mypm;
        private GameObject group;
        private PJobDuelRank currentPRank;
        private byte curJob;
        /// <summary>
        /// Pool of row objects cloned from itemMode, indexed like JobDuelMode.rankList. Rows beyond
        /// the current list are hidden, never destroyed.
        /// </summary>
        private List<GameObject> rankInfoList;
        /// <summary>
        /// The four formation slot containers created in Init.
        /// </summary>
        private List<TrumpContainer> FightTrumpObjs;
        private byte curSection; // 当前查看段位
        private bool isMySection; // 当前查看段位是否本人段位

        public JobDuelView()
        {
            this.rankInfoList = new List<GameObject>();
            this.FightTrumpObjs = new List<TrumpContainer>();
        }

        public override string url
        {
            get
            {
                return "UI/JobDuel/JobDuelView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override global::com.game.module.test.ViewLayer layerType
        {
            get
            {
                return global::com.game.module.test.ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 376;
            }
        }

        public override global::com.game.module.test.ViewType viewType
        {
            get
            {
                return global::com.game.module.test.ViewType.CityView;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (UIWidgetContainer.VoidDelegate)((GameObject o) => this.CloseView());
            FindInChild<UIWidgetContainer>("rule").onClick = (UIWidgetContainer.VoidDelegate)((GameObject o) => RulesView.instance.ShowWindow(panelID, (ClosedCallback)null));
            UIGrid obj = FindInChild<UIGrid>("job");
            Singleton<JobDuelMode>.Instance.InitHeadTab(obj, OnSelectJob);

            this.grid = this.FindInChild<UIGrid>("topList/container/oncenter");
            this.itemMode = this.FindChild("topList/container/oncenter/0");
            this.addMore = this.FindChild("topList/container/oncenter/z");
            // The "z" row is the load-more entry; it requests another rank list without resetting
            // Page.
            this.addMore.GetComponent<UIWidgetContainer>().onClick = (UIWidgetContainer.VoidDelegate)((GameObject go) => this.AddMore(go));
            //初始化阵型格子
            for (int i = 0; i < 4; i++)
            {
                var childgo = gameObject.FindChild("group/" + (i + 1));
                TrumpContainer trumpObj = childgo.AddMissingComponent<TrumpContainer>().initContainer(0);
                trumpObj.setTrumpVO(null);
                FightTrumpObjs.Add(trumpObj);
            }
            // itemMode is only a template. It stays hidden, and SetRankInfo clones it for every
            // visible row.
            this.itemMode.SetActive(false);
            this.group = this.FindChild("group");

            FindInChild<Button>("btn_reward").onClick = (UIWidgetContainer.VoidDelegate)((GameObject o) => Singleton<JobDuelRankView>.Instance.OpenView());
            btn_st = FindInChild<Button>("btn_start");
            // Enabled state is read from IsStartJD only here. Later refreshes in updateBtnMopUp
            // change its visibility, not whether it is enabled.
            btn_st.isEnabled = Singleton<JobDuelMode>.Instance.IsStartJD;
            btn_st.onClick = (UIWidgetContainer.VoidDelegate)((GameObject obj) => this.ApplyMatch());
            btn_st.SetActive(true);
            btnMopUp = FindInChild<Button>("btn_mopup");
            btnMopUp.onClick = (UIWidgetContainer.VoidDelegate)onBtnMopup;
            btnMopUp.SetActive(false);
            labMopupCost = FindInChild<UILabel>("btn_mopup/cost");
            labelMopup = FindInChild<UILabel>("btn_mopup/label");
            myjf = FindInChild<UILabel>("topList/myjf");
            mypm = FindInChild<UILabel>("topList/mypm");
            matchOk = this.FindChild("matchOk");
            var myHead = FindInChild<UISprite>("matchOk/headMy");

            enemyHead = FindInChild<UISprite>("matchOk/headEnemy");
            myHead.atlas = enemyHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            myHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            enemyName = FindInChild<UILabel>("matchOk/headEnemy/name");
            FindInChild<UILabel>("matchOk/headMy/name").text = MeVo.instance.Name;
            this.matchOk.SetActive(false);
            // Moves matchOk and its children to the "Viewport" layer.
            NGUITools.SetLayer(matchOk, UnityEngine.LayerMask.NameToLayer("Viewport"));

            Singleton<JobDuelMode>.Instance.InitJobDuelTab(this.FindInChild< UIGrid >("function"), OnSectionChange);
        }

        public void ApplyMatch()
        {
            matchOk.SetActive(false);
            // Passing true includes inactive children. Every tween is rewound and re-enabled, so
            // the match-found animation replays from the start the next time matchOk is shown.
            var tweenArr = matchOk.GetComponentsInChildren<UITweener>(true);
            foreach (var tween in tweenArr)
            {
                tween.ResetToBeginning();
                tween.enabled = true;
            }
            Singleton<JobDuelControl>.Instance.ApplyMatch(true);
        }

        private void OnSectionChange(byte section)
        {
            curSection = section; 

            // Resets the Page counter that SetRankInfo compares with PageSum.
            Singleton<JobDuelMode>.Instance.Page = 0;
            // A job of 0 means none is selected yet. OnSelectJob applies the same check to
            // curSection, so the first request is sent by whichever of the two is set second.
            if (curJob > 0)
            {     
                Singleton<JobDuelControl>.Instance.GetRankList(curJob, curSection);
            }

            // Both UpdateMyRank and updateBtnMopUp read this flag.
            isMySection = curSection == Singleton<JobDuelMode>.Instance.MySection;
            UpdateMyRank();
            updateBtnMopUp();
        }

        protected override void HandleAfterOpenView()
        {
            // The reply arrives as code 2 in dataUpdatedWithParam and fills the player's score and
            // rank.
            Singleton<JobDuelControl>.Instance.GetQualifyInfo();
            // The first diamond price of price record 4804 is shown as the mop-up cost. onBtnMopup
            // reads the same value into its confirmation text.
            var a = BaseDataMgr.instance.GetDataById<SysPriceVo>(4804)
                .diam[0];
            labMopupCost.text = a.ToString();
            updateBtnMopUp();
        }

        /// <summary>
        /// 刷新mopup按钮显示
        /// </summary>
        private void updateBtnMopUp()
        {                     
            // The checks run in order: the IsMopup state wins over IsStartJD. In every state the
            // visible button appears only when the viewed section is the player's own.
            if (Singleton<JobDuelMode>.Instance.IsMopup)
            {
                btnMopUp.SetActive(isMySection);
                btn_st.SetActive(false);
                // The cost label is hidden here, so the text is centred at x 0. The last branch
                // shows the cost and shifts the text to x 25.
                NGUITools.SetActive(labMopupCost, false);
                labelMopup.text = LanguageManager.GetWord("PVPDuelView_800");
                var v = labelMopup.transform.localPosition;
                v.x = 0;
                labelMopup.transform.localPosition = v;
            }
            else if (Singleton<JobDuelMode>.Instance.IsStartJD)
            {
                btnMopUp.SetActive(false);
                btn_st.SetActive(isMySection);
            }
            else
            {
                btnMopUp.SetActive(isMySection);
                btnMopUp.isEnabled = Singleton<JobDuelMode>.Instance.isCanMopuo;
                btn_st.SetActive(false);
                NGUITools.SetActive(labMopupCost, true);
                labelMopup.text = LanguageManager.GetWord("PVPDuelView_700");
                var v = labelMopup.transform.localPosition;
                v.x = 25;
                labelMopup.transform.localPosition = v;
            }
        }
       
        private void onBtnMopup(GameObject go)
        {         
            if (Singleton<JobDuelMode>.Instance.IsMopup)
            {
                // In the IsMopup state the confirmation uses JobDuelView_100 and calls Mopup(2).
                // Otherwise the price is formatted into JobDuelView_200 and Mopup(1) is called.
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("JobDuelView_100"), "OK_CANCEL", () => Singleton<JobDuelControl>.Instance.Mopup(2));
            }
            else
            {
                var a = BaseDataMgr.instance.GetDataById<SysPriceVo>(4804).diam[0];
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("JobDuelView_200"), a), "OK_CANCEL", () => Singleton<JobDuelControl>.Instance.Mopup(1));
            }
        }

        private void AddMore(GameObject go)
        {
            Singleton<JobDuelControl>.Instance.GetRankList(this.curJob, this.curSection);
        }

        private void OnSelectJob(byte job)
        {
            curJob = job;
            // No message is passed, so only the visibility of the score and rank labels changes.
            // It runs before the rank request is made.
            UpdateMyRank();
            Singleton<JobDuelMode>.Instance.Page = 0;
            if (curSection > 0)
            {
                Singleton<JobDuelControl>.Instance.GetRankList(job, curSection);
            }
        }

        private void SetRankInfo()
        {
            // The load-more row stays visible while Page is below PageSum.
            this.addMore.SetActive(Singleton<JobDuelMode>.Instance.Page < Singleton<JobDuelMode>.Instance.PageSum);
            List<PJobDuelRank> rankList = Singleton<JobDuelMode>.Instance.rankList;
            // Starts at flashIndex, so earlier rows are left as they are, and runs to the larger
            // of the two counts. For example, with flashIndex 10, a list of 20 and a pool of 10,
            // rows 10 to 19 are cloned and filled. With flashIndex 0, a list of 5 and a pool of
            // 20, rows 5 to 19 are hidden.
            for (int i = Singleton<JobDuelMode>.Instance.flashIndex; i < rankList.Count || i < this.rankInfoList.Count; i++)
            {
                if (i >= this.rankInfoList.Count)
                {
                    this.rankInfoList.Add(NGUITools.AddChild(this.grid.gameObject, this.itemMode));
                }
                if (i < rankList.Count)
                {
                    // The index is zero-padded to four digits, so index 7 becomes "0007" and
                    // alphabetical order matches numeric order up to 9999.
                    this.rankInfoList[i].name = string.Format("{0:d4}", i);
                    this.setSingleRankInfo(this.rankInfoList[i], rankList[i], i);
                }
                else
                {
                    this.rankInfoList[i].SetActive(false);
                }
            }
            this.grid.Reposition();
        }

        private void setSingleRankInfo(GameObject obj, PJobDuelRank rank, int index)
        {
            UILabel component = NGUITools.FindInChild<UILabel>(obj, "name");
            component.text = rank.name;
            UILabel component2 = NGUITools.FindInChild<UILabel>(obj, "zhanli");
            component2.text = rank.score.ToString();
            UILabel component3 = NGUITools.FindInChild<UILabel>(obj, "server");
            component3.text = "S" + rank.serverId;
            UILabel component4 = NGUITools.FindInChild<UILabel>(obj, "num");
            UISprite component5 = NGUITools.FindInChild<UISprite>(obj, "bg");
            UISprite component6 = NGUITools.FindInChild<UISprite>(obj, "background");
            UISprite component7 = NGUITools.FindInChild<UISprite>(obj, "vip");
            component7.spriteName = UIUtils.GetVipSpriteName(rank.vip);
            NGUITools.SetActive(component7, rank.vip > 0);
            // Indexes 0 to 2 get the rank sprite for 1 to 3 and hide the number. The sprite is set
            // only when the background is inactive and has no children. Every later row shows
            // index + 1 as text.
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    if (!component6.gameObject.activeSelf && component6.gameObject.gameObject.transform.childCount == 0)
                    {
                        component6.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                        NGUITools.SetActive(component6, true);
                    }
                    NGUITools.SetActive(component4, false);
                    break;
                default:
                    component4.text = (index + 1).ToString();
                    NGUITools.SetActive(component4, true);
                    NGUITools.SetActive(component6, false);
                    break;
            }
            obj.SetActive(true);
            // The player's own row is highlighted with Color1 and "liebiaodi3" and returns early.
            // Other rows use Color4 and alternate "liebiaodi1"/"liebiaodi2" by index parity.
            if (rank.roleId == MeVo.instance.Id)
            {
                component.color = ColorConst.Color1_color;
                component2.color = ColorConst.Color1_color;
                component4.color = ColorConst.Color1_color;
                component5.spriteName = "liebiaodi3";
                return;
            }
            component.color = ColorConst.Color4_color;
            component2.color = ColorConst.Color4_color;
            component4.color = ColorConst.Color4_color;
            component5.spriteName = ((index % 2 == 0) ? "liebiaodi1" : "liebiaodi2");
        }

        private void ShowTrumpInfo()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<JobDuelMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.dataUpdatedWithParam);
        }

        public override void CancelUpdateHandler()
        {
            // Removal works because a new delegate for the same method and target compares equal
            // to the one added in RegisterUpdateHandler.
            Singleton<JobDuelMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.dataUpdatedWithParam);
        }

        private void UpdateMyRank(JobDuelQualifyInfoMsg_102_2 msg = null)
        {           
            if(msg != null)
            {
                myjf.text = msg.score.ToString();            
                // A rank of 0 shows the PVPDuelView_200 text instead of a number.
                mypm.text = msg.myRank == 0 ? LanguageManager.GetWord("PVPDuelView_200") : msg.myRank.ToString();
            }
            // Score and rank are visible only while viewing the player's own section and own job.
            NGUITools.SetActive(myjf, isMySection && curJob == MeVo.instance.job);
            NGUITools.SetActive(mypm, isMySection && curJob == MeVo.instance.job);
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            // Handled codes are 2 (qualify info), 1 (matching), 5 (match cancelled), 4 (match
            // found) and 3 (rank list ready). The casts expect JobDuelQualifyInfoMsg_102_2 for
            // code 2 and JobDuelMatchResultMsg_102_6 for code 4, and throw InvalidCastException on
            // any other type.
            if (code == 2)
            {
                JobDuelQualifyInfoMsg_102_2 msg = (JobDuelQualifyInfoMsg_102_2)param;
                UpdateMyRank(msg);
                updateBtnMopUp();
            }
            else if (code == 1)//匹配中
            {
                // When matching is no longer running, the MatchingView and the match-found panel
                // are closed.
                if (!Singleton<JobDuelMode>.Instance.IsStartJD)
                {
                    Singleton<MatchingView>.Instance.CloseView();
                    matchOk.SetActive(false);
                }
                updateBtnMopUp();
            }
            else if (code == 5)//取消匹配
            {
                updateBtnMopUp();
            }
            else if (code == 4)//匹配成功
            {
                JobDuelMatchResultMsg_102_6 msg = (JobDuelMatchResultMsg_102_6)param;
                matchOk.SetActive(true);
                enemyHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(msg.job);
                enemyName.text = msg.name;
            }
            else if (code == 3)
            {
                this.SetRankInfo();
            }
        }
    }
}
