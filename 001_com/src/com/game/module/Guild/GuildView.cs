/*
 * Hosts the main guild window, in which four tabs each show a singleton sub-view (info, member,
 * benefit, activity) bound to a child object in Init. Each tab toggle's onChange runs
 * TabViewOnClick, which opens or closes the sub-view that matches UIToggle.current. On open, the
 * tab named by toggleIndex is switched on, a batch of GuildMode requests is sent, some cached
 * guild lists are cleared and the waiting view is shown. Update polls GuildMode about once a
 * second to show or hide the red-dot sprites on the member and activity tabs. The window closes
 * itself when a guild-ID change leaves the player with guild ID 0.
 */
using System;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Waiting;
using PCustomDataType;
using com.game.Public.LocalVar;
using com.game.module.GuildSlay;
using com.game.vo;


namespace Com.Game.Module.Guild
{
    public class GuildView : BaseView<GuildView>
    {
        /// <summary>
        /// Values start at 1, so the four tabs map to 1–4; HandleAfterOpenView selects nothing for
        /// any other value.
        /// </summary>
        public enum ToggleIndex
        {
            IndexInfo = 1,   
            IndexMember,
            IndexBenefit,
            IndexActivity,
        }

        public Button btnClose;

        private UIToggle togInfo;
        private UIToggle togMember;
        private UIToggle togBenefit;
        private UIToggle togActivity;

        private UISprite hhhd_GuildApply;
        private UISprite hhhd_activity;
        /// <summary>
        /// Public so a caller can pick the starting tab before opening; nothing in this class
        /// resets it, so the choice carries over to later opens.
        /// </summary>
        public ToggleIndex toggleIndex = ToggleIndex.IndexInfo;

        // 下次刷新闪光的时间
        private float nextShowTipsTime;

        public GuildView()
        {
        }
        public override string url
        {
            get { return "UI/Guild/GuildNewView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 7; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override void Destroy()
        {
        }
        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_close");

            togInfo = FindInChild<UIToggle>("function/ckb_info");
            togMember = FindInChild<UIToggle>("function/ckb_member");
            togBenefit = FindInChild<UIToggle>("function/ckb_benefit");
            togActivity = FindInChild<UIToggle>("function/ckb_activity");

            hhhd_GuildApply = FindInChild<UISprite>("function/ckb_member/hhhd");
            // Both red dots start hidden and only appear once Update has polled GuildMode.
            NGUITools.SetActive(hhhd_GuildApply, false);

            hhhd_activity = FindInChild<UISprite>("function/ckb_activity/hhhd");
            NGUITools.SetActive(hhhd_activity, false);

            //面板
            Singleton<GuildInfoView>.Instance.gameObject = FindChild("info");
            Singleton<GuildMemberView>.Instance.gameObject = FindChild("member");
            Singleton<GuildBenefitView>.Instance.gameObject = FindChild("benefit");
            Singleton<GuildActivityView>.Instance.gameObject = FindChild("activity");

            Singleton<GuildRuleView>.Instance.gameObject = FindChild("menu");
            // The rule panel is bound to the "menu" child and closed at once, so it starts hidden.
            Singleton<GuildRuleView>.Instance.CloseView();

            btnClose.onClick = CloseOnClick;

            // All four toggles share one handler, which uses UIToggle.current to tell them apart.
            EventDelegate.Add(togInfo.onChange, TabViewOnClick);
            EventDelegate.Add(togMember.onChange, TabViewOnClick);
            EventDelegate.Add(togBenefit.onChange, TabViewOnClick);
            EventDelegate.Add(togActivity.onChange, TabViewOnClick);
        }

        protected override void HandleBeforeCloseView()
        {
            // Closes the four tab sub-views with the window; the rule panel is not closed here.
            Singleton<GuildInfoView>.Instance.CloseView();
            Singleton<GuildMemberView>.Instance.CloseView();
            Singleton<GuildBenefitView>.Instance.CloseView();
            Singleton<GuildActivityView>.Instance.CloseView();
        }

        private void CloseAllSubView()
        {
            Singleton<GuildInfoView>.Instance.CloseView();
            Singleton<GuildMemberView>.Instance.CloseView();
        }

        public override void Update()
        {
            // Throttles the polling to about once a second, e.g. at Time.time 10.2 the next check
            // is due after 11.2.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                NGUITools.SetActive(hhhd_GuildApply, Singleton<GuildMode>.Instance.ShowApplyTips);
                // The activity dot shows when prayers used differ from the maximum, or when the
                // slay info reports a non-zero roundTimes and the open-level check passes.
                NGUITools.SetActive(this.hhhd_activity, Singleton<GuildMode>.Instance.maxPrayTimes != Singleton<GuildMode>.Instance.prayTimes || (Singleton<GuildSlayMode>.Instance.GuildSlayInfoMsg.roundTimes != 0 && OpenLevelLimitManager.CheckOpenState(241, false)));
            }
        }

        void TabViewOnClick()
        {
            // A value of false closes the matching sub-view and true opens it, so a tab switch
            // that fires onChange for both old and new toggles swaps the panels.
            UIToggle curToggle = UIToggle.current;
            if (curToggle.Equals(togInfo))
            {
                if (curToggle.value == false)
                {
                    Singleton<GuildInfoView>.Instance.CloseView();
                }
                else
                {
                    Singleton<GuildInfoView>.Instance.OpenView();
                }
            }
            else if (UIToggle.current.Equals(togMember))
            {
                if (curToggle.value == false)
                {
                    Singleton<GuildMemberView>.Instance.CloseView();
                }
                else
                {
                    Singleton<GuildMemberView>.Instance.OpenView();
                }
            }
            else if (UIToggle.current.Equals(togBenefit))
            {
                if (curToggle.value == false)
                {
                    Singleton<GuildBenefitView>.Instance.CloseView();
                }
                else
                {
                    // Gift info is requested again each time the benefit tab is turned on, before
                    // its view opens.
                    Singleton<GuildMode>.Instance.GetGuildGiftInfo();

                    Singleton<GuildBenefitView>.Instance.OpenView();
                }
            }
            else if (UIToggle.current.Equals(togActivity))
            {
                if (curToggle.value == false)
                {
                    Singleton<GuildActivityView>.Instance.CloseView();
                }
                else
                {
                    Singleton<GuildActivityView>.Instance.OpenView();
                }
            }
        }

        void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        public override void OpenView()
        {
            base.OpenView();
            // The flag is kept in LocalVarManager, so NeedReCheckTips is set only on the first
            // open ever recorded there, not on every open.
            if (!LocalVarManager.GetBool("Guild_View_Has_Open"))
            {
                LocalVarManager.SetBool("Guild_View_Has_Open", true);
                Singleton<GuildMode>.Instance.NeedReCheckTips = true;
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Both startsActive and value are set on the chosen toggle; value = true fires its
            // onChange, which opens the matching sub-view.
            if(toggleIndex == ToggleIndex.IndexInfo)
            {
                togInfo.startsActive = true;
                togInfo.value = true;
            }
            else if (toggleIndex == ToggleIndex.IndexMember)
            {
                togMember.startsActive = true;
                togMember.value = true;
            }
            else if(toggleIndex == ToggleIndex.IndexBenefit)
            {
                togBenefit.startsActive = true;
                togBenefit.value = true;
            }
            else if(toggleIndex == ToggleIndex.IndexActivity)
            {
                togActivity.startsActive = true;
                togActivity.value = true;
            }

            // These requests are sent on every open, whichever tab is selected.
            Singleton<GuildMode>.Instance.RequestPrayInfo();    //祈神
            Singleton<GuildMode>.Instance.GetGuildBaseInfo(MeVo.instance.guildId);  //帮派基本信息
            Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId, true);  //帮派成员信息
            Singleton<GuildMode>.Instance.GetLuckDiceInfo();        //10倍骰子
            Singleton<GuildMode>.Instance.GetGuildGiftInfo();        //礼包领取次数
            Singleton<GuildMode>.Instance.GetHiringInfo();

            // The cached verify list, member list (argument 1) and depot items are cleared on
            // every open.
            Singleton<GuildMode>.Instance.VerifyList = null;
            Singleton<GuildMode>.Instance.ClearMemberList(1);
            Singleton<GuildMode>.Instance.DepotItems = null;

            // Only players for whom CheckPermission holds trigger VerifyGuildList.
            if (Singleton<GuildMode>.Instance.CheckPermission()) //干部以上帮派成员，需要验证帮派ID
            {
                Singleton<GuildMode>.Instance.VerifyGuildList();
            }

            // The waiting view is shown after all requests have been sent.
            Singleton<WaitingView>.Instance.OpenView(true);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateGuildIdChangedHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateGuildIdChangedHandle;
        }

        // 更新帮派ID
        private void UpdateGuildIdChangedHandle(object sender, int type)
        {
            // The window closes only for an ID-change event that leaves guildId at 0, meaning the
            // player has no guild; any other change keeps it open.
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_ID_CHANGED == type && MeVo.instance.guildId == 0)
            {
                CloseView();
            }

        }
    }
}
