/*
 * Drives the activity window: a column of tabs on the left, and on the right one reward panel,
 * sub-view or notice per tab. Init locates the fixed tabs and panels and registers the
 * fixed-reward ActivityRewardView panels in viewDic by numeric key. HandleAfterOpenView sends the
 * ActivityMode requests, hides the window and opens WaitingView. UpdateHandler then reacts to each
 * ActivityMode dataUpdated code by refreshing item states, tip dots and tab visibility, and clones
 * extra tabs for login-limit activities, gift-return entries and notices. The code-3 reply
 * reactivates the window and picks the default tab. CheckBoxStateChange switches the right-hand
 * content whenever a tab becomes active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using Proto;
using com.game.module.effect;
using com.game.module.Bag;
using LitJson;
using UnityEngine.EventSystems;
using Com.Game.Module.Waiting;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.Public.Message;
using com.game.data;
using PCustomDataType;
using com.game.module.LoginAward;
using com.game.module.Activity;
using com.game.consts;
using com.game.utils;
using com.game.manager;
using static com.game.Main;
using XLua;

namespace Com.Game.Module.Activity
{
    //活动view成员配置:关联脚本--ActivityRewardView
    //所有奖励预设统一配置:关联脚本:ActivityRewardView
    //每日奖励:名字"right_award",对应:LoginAwardView
    //等级奖励:名字"right_dj",对应:ActivityRewardView
    //战力奖励:名字"right_zl",对应:ActivityRewardView
    //在线礼包功能:名字"right_zx",对应:ActivityRewardView
    //充值回馈功能:名字"right_payback",
    //cdkey功能:名字"right_cdkey",对应:CdKeyView
    //绑定账号:名字"right_bind",对应:ActivityRewardView
    //facebook邀请:名字"right_fbinvite",对应:ActivityRewardView
    public class ActivityView : BaseView<ActivityView>
    {
        /// <summary>
        /// Selects which tab is focused once the code-3 data arrives; stored in defType by the
        /// OpenView overloads and by showGongGao.
        /// </summary>
        [Hotfix]
        public enum ActivityType
        {
            LOGIN,
            LEVEL,
            ONLINE,
            TEST_PAYBACK,
            CDKEY,
            GongGao,
            ZhanLi,
            LoginLimitTime,
            FbInvite,
            Award
        }
        /// <summary>
        /// Tabs cloned at runtime for login-limit activities, keyed by the activity id, which is
        /// also their viewDic key cast to int. It guards against cloning the same activity twice.
        /// </summary>
        Dictionary<uint, UIToggle> ActivityTabList;
        private GameObject ActivityGridObj;
        /// <summary>
        /// Hidden template toggle that code 100 clones for each login-limit activity; it is never
        /// shown itself, but it can still be chosen as a default through defType.
        /// </summary>
        private UIToggle tab_xsdl;
        /// <summary>
        /// Hidden template for the right-hand panel that goes with each cloned login-limit tab.
        /// </summary>
        GameObject right_xsdl;
        private UIToggle tab_mrjl;
        private UIToggle tab_hg;
        private UIToggle tab_zx;
        private UIToggle tab_dj;
        private UIToggle tab_zl;
        private UIToggle tab_payback;
        private UIToggle tab_cdkey;
        private UIToggle tab_fbinvite;
        private UIToggle tab_bind;
        /// <summary>
        /// The tab most recently switched on, taken from UIToggle.current; code 200 uses it to
        /// decide which login-limit panel a reward reply belongs to.
        /// </summary>
        private UIToggle curTab;
        private UIToggle tab_yq;
        private UIToggle tab_hp;
        private UIScrollView tabScrollView;
        private UIGrid tabGrid;
        GameObject paybackObj;
        private GameObject weixinObj;
        GameObject hpflObj;

        /// <summary>
        /// Drag area over the right side whose scrollView target is rebound to the active reward
        /// panel on each tab switch, so dragging scrolls the visible list.
        /// </summary>
        private UIDragScrollView scrollView;
        private UILabel descLabel;
        private UILabel descLabelDown;
        private Button btnClose;
        /// <summary>
        /// Default focus when the window first opens; ONLINE means the online-gift tab is selected
        /// during the code-3 refresh.
        /// </summary>
        private ActivityType defType = ActivityType.ONLINE;
        GameObject fbInviteObj;
        public EventDelegate.Callback GuideAwardCallback;
        public Button guideButton;

        public override string url
        {
            get
            {
                return "UI/Activity/ActivityView.assetbundle";
            }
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
            get
            {
                return true;
            }
        }
        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Clears viewDic and the gift-return collections besides dropping references. Init fills
        /// viewDic with Dictionary.Add, which throws on an existing key, so the clear lets a
        /// rebuilt window register the same six keys again.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            btnClose = null;           
            scrollView = null;
            descLabel = null;
            descLabelDown = null;
            tab_zx = null;
            tab_hg = null;
            tab_dj = null;
            tab_mrjl = null;
            tab_cdkey = null;
            tab_payback = null;
            tab_zl = null;
            tab_fbinvite = null;
            tab_hp = null;
            hhhd_mrjl = null;
            hhhd_zx = null;
            hhhd_dj = null;
            hhhd_payback = null;
            paybackScrollView = null;
            tabScrollView = null;
            tabGrid = null;
            viewDic.Clear();
            listGiftReturnTog.Clear();
            dicGiftReturn.Clear();
            paybackObj = null;
            tabGongGao = null;
            Singleton<LoginAwardView>.Instance.Clear();
            Singleton<CdKeyView>.Instance.Clear();
            Singleton<GiftReturnView>.Instance.Clear();
        }

        /// <summary>
        /// Runs once the prefab is loaded. It must finish before any UpdateHandler code arrives,
        /// because every case reads the tabs, tip sprites and viewDic entries set up here.
        /// </summary>
        protected override void Init()
        {
            ActivityTabList = new Dictionary<uint, UIToggle>();
            // Both xsdl objects are templates only: they are hidden here and cloned per activity
            // in UpdateHandler code 100.
            tab_xsdl = gameObject.FindInChild<UIToggle>("left/grid/act_xhdl");
            tab_xsdl.SetActive(false);
            right_xsdl = gameObject.FindChild("right_xsdl");
            right_xsdl.SetActive(false);
            btnClose = gameObject.FindInChild<Button>("btn_close");
            // The close button and the Update self-close check both end in CloseView, which
            // reaches HandleBeforeCloseView and closes the sub-views.
            btnClose.onClick = delegate (GameObject obj)
            {
                CloseView();
            };

            scrollView = gameObject.FindInChild<UIDragScrollView>("bg/jinshukuang/diban");
            descLabel = gameObject.FindInChild<UILabel>("desc/label");
            descLabelDown = gameObject.FindInChild<UILabel>("desc/labeldown");
            descObj = gameObject.FindChild("desc");

            fbInviteObj = gameObject.FindChild("invitehead");
            fbInviteObj.SetActive(false);
            // The share and invite buttons sit under invitehead, which is shown only while the
            // fbinvite tab is active; the line-share button is hidden here.
            gameObject.FindInChild<Button>("invitehead/btn_fb_share").onClick = fbshareOnClick;
            gameObject.FindInChild<Button>("invitehead/btn_fb_invite").onClick = inviteOnClick;
            gameObject.FindInChild<Button>("invitehead/btn_line_share").onClick = lineShareOnClick;
            gameObject.FindChild("invitehead/btn_line_share").SetActive(false);

            btn_hpGet = gameObject.FindInChild<Button>("right_hp/btn_get");
            btn_hpGet.onClick = onHpflClick;

            ActivityGridObj = gameObject.FindChild("left/grid");
            // The numeric prefixes in these child names are part of the prefab paths and must
            // match them exactly; two of the toggles share the 902 and 904 prefixes.
            tab_mrjl = gameObject.FindInChild<UIToggle>("left/grid/900tab_mrjl");
            tab_yq = gameObject.FindInChild<UIToggle>("left/grid/999_yq");
            tab_zx = gameObject.FindInChild<UIToggle>("left/grid/904tab_zx");
            tab_dj = gameObject.FindInChild<UIToggle>("left/grid/902tab_dj");
            tab_zl = gameObject.FindInChild<UIToggle>("left/grid/902tab_zl");
            tab_bind = gameObject.FindInChild<UIToggle>("left/grid/906tab_bind");
            tab_fbinvite = gameObject.FindInChild<UIToggle>("left/grid/908tab_fbinvite");
            tab_hg = gameObject.FindInChild<UIToggle>("left/grid/901tab_hg");
            tab_hp = gameObject.FindInChild<UIToggle>("left/grid/904tab_zy");
            tab_cdkey = gameObject.FindInChild<UIToggle>("left/grid/907tab_cdkey");
            tab_payback = gameObject.FindInChild<UIToggle>("left/grid/905tab_payback");
            tab_gonggao = gameObject.FindChild("left/grid/tab000");

            // On this branch the cdkey tab label is replaced in both the normal and highlighted
            // states, so the tab reads the same whether or not it is selected.
            if (GameConst.IsBrateZoTw())
            {
                UILabel highlightName = tab_cdkey.gameObject.FindInChild<UILabel>("hightlight/name");
                string cdkeyName = LanguageManager.GetWord("ActivityView_2600");
                tab_cdkey.gameObject.FindInChild<UILabel>("background/name").text = cdkeyName;
                highlightName.text = cdkeyName;
            }

            // Each tab owns a child sprite named hhhd used as a tip dot. Most start hidden and are
            // switched on later by UpdateHandler or Update from the matching ActivityMode flag.
            hhhd_mrjl = tab_mrjl.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_yq = tab_yq.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_zx = tab_zx.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_hg = tab_hg.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_dj = tab_dj.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_payback = tab_payback.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_zl = tab_zl.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_bind = tab_bind.gameObject.FindInChild<UISprite>("hhhd");

            hhhd_mrjl.SetActive(false);
            // Requests the sign-in state up front; its result feeds LoginAwardMode.ShowTips, which
            // Update copies into hhhd_mrjl every frame.
            Singleton<LoginAwardMode>.Instance.ApplySignInfo();
            hhhd_zx.SetActive(false);
            hhhd_dj.SetActive(false);
            hhhd_zl.SetActive(false);
            hhhd_bind.SetActive(false);
            hhhd_yq.SetActive(false);
            hhhd_hg.SetActive(false);
            // The payback dot stays lit until the payback tab is opened once, because selecting
            // that tab sets isTestModeSee to true.
            hhhd_payback.SetActive(!Singleton<ActivityMode>.Instance.isTestModeSee);

            tabScrollView = FindInChild<UIScrollView>("left");
            tabGrid = FindInChild<UIGrid>("left/grid");
            // Every later Reposition also resets the tab list scroll position, so tabs shown or
            // hidden at runtime never leave the list scrolled past its content.
            tabGrid.onReposition += tabScrollView.ResetPosition;

            // The payback tab appears only when ActivityMode is in test mode and IsFantiVer is
            // false; only in that case is the tab scroll view switched on here.
            if (Singleton<ActivityMode>.Instance.isTestMode && !GameConst.IsFantiVer())
            {
                tab_payback.SetActive(true);
                tabScrollView.enabled = true;
            }
            else
            {
                tab_payback.SetActive(false);
            }

            tab_hp.SetActive(false);

            // One handler serves all fixed tabs; it tells them apart by comparing UIToggle.current
            // with each field.
            tab_mrjl.onStateChange = tab_xsdl.onStateChange = tab_yq.onStateChange = tab_fbinvite.onStateChange = tab_bind.onStateChange = tab_zl.onStateChange = tab_cdkey.onStateChange = tab_payback.onStateChange = tab_dj.onStateChange = tab_zx.onStateChange = tab_hg.onStateChange = tab_hp.onStateChange = CheckBoxStateChange;

            // Each fixed-reward panel is bound to its prefab child and stored in viewDic under the
            // number in its type field. UpdateHandler and CheckBoxStateChange look panels up with
            // the same literals, so a key changed here must change there too.
            ActivityRewardView zxView = new ActivityRewardView();
            zxView.type = 1000004;
            zxView.buildView(gameObject.FindChild("right_zx"));
            viewDic.Add(zxView.type, zxView);

            ActivityRewardView djView = new ActivityRewardView();
            djView.type = 1000003;
            djView.buildView(gameObject.FindChild("right_dj"));
            viewDic.Add(djView.type, djView);

            ActivityRewardView zlView = new ActivityRewardView();
            zlView.type = 1000005;
            zlView.buildView(gameObject.FindChild("right_zl"));
            viewDic.Add(zlView.type, zlView);

            ActivityRewardView bindView = new ActivityRewardView();
            bindView.type = 1000006;
            bindView.buildView(gameObject.FindChild("right_bind"));
            viewDic.Add(bindView.type, bindView);

            ActivityRewardView fbInviteView = new ActivityRewardView();
            fbInviteView.type = 1000010;
            fbInviteView.buildView(gameObject.FindChild("right_fbinvite"));
            viewDic.Add(fbInviteView.type, fbInviteView);

            ActivityRewardView hgView = new ActivityRewardView();
            hgView.type = 10000;
            hgView.buildView(gameObject.FindChild("right_hg"));
            viewDic.Add(hgView.type, hgView);

            // The invitation-code panel is built separately and kept out of viewDic; it is hidden
            // in HandleBeforeCloseView and whenever feature 20002 is closed.
            invitationCode.buildView(gameObject.FindChild("right_yq"));

            // LoginAwardView, CdKeyView and GiftReturnView are singletons that are given their
            // root object here; CheckBoxStateChange opens and closes them instead of toggling the
            // objects directly.
            Singleton<LoginAwardView>.Instance.gameObject = gameObject.FindChild("right_award");

            paybackObj = gameObject.FindChild("right_payback");
            paybackObj.SetActive(false);
            hpflObj = gameObject.FindChild("right_hp");
            hpflObj.SetActive(false);

            gongGaoObj = gameObject.FindChild("right_gonggao");
            lblGongGao = gameObject.FindInChild<UILabel>("right_gonggao/panel/gonggao");
            lblTitle = gameObject.FindInChild<UILabel>("right_gonggao/desc/label");
            activityScrollview = gameObject.FindInChild<UIScrollView>("right_gonggao/panel");
            // The notice panel's UIPanel and scroll view are captured so each notice tab can
            // restore the clip offset and position stored by showGongGao.
            scrollPanel = activityScrollview.GetComponent<UIPanel>();

            // When IsBrateZoTw is false, the invite and bind tabs are always hidden. Otherwise the
            // invite tab is always shown, and the bind tab only while the bind reward state is
            // still Not.
            if (!GameConst.IsBrateZoTw())
            {
                tab_fbinvite.SetActive(false);
                tab_bind.SetActive(false);
            }
            else
            {
                tab_fbinvite.SetActive(true);
                tab_bind.SetActive(Singleton<ActivityMode>.Instance.BindAccountRewardState == BindAcountAwardType.Not);
            }
            if (GameConfig.isFuncOpen(20002))
            {
                tab_yq.SetActive(true);
            }
            else
            {
                tab_yq.SetActive(false);
                invitationCode.Hide();
            }

            // TW_CHECK mode runs after the branches above and overrides them, hiding the invite,
            // bind and invite-code tabs whatever was decided earlier.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
			{
                tab_fbinvite.SetActive(false);
                tab_bind.SetActive(false);
				tab_yq.SetActive(false);
			    invitationCode.Hide();
			}

            Singleton<CdKeyView>.Instance.gameObject = FindChild("right_cdkey");
            Singleton<GiftReturnView>.Instance.gameObject = FindChild("right_giftReturn");
            // The return-landing tab starts hidden; code 20 shows it once ReturnLandingList has an
            // entry. The final Reposition lays out the tabs that are still visible.
            tab_hg.SetActive(false);
            tabGrid.Reposition();
        }

        /// <summary>
        /// tab_zx is hidden on each registration and only shown again by code 3, once the online
        /// gift list is known.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            tab_zx.SetActive(false);
            Singleton<ActivityMode>.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= UpdateHandler;
        }
        float lastTime = 0;
        int initNum;
        /// <summary>
        /// Update also serves as a guard. HandleAfterOpenView hides the window and opens
        /// WaitingView until code 3 reactivates it, so a window that is still inactive once
        /// WaitingView has closed is closed here.
        /// </summary>
        public override void Update()
        {
            if (gameObject != null && !this.gameObject.activeSelf && !Singleton<WaitingView>.Instance.IsOpened)
            {
                CloseView();
                return;
            }

            // Polls the online-gift countdown every 60th frame. lastTime takes OnlineGiftTime
            // whenever that value is at least one unit lower. Example: lastTime 5 and
            // OnlineGiftTime 3 make lastTime 3. When it reaches 0 a fresh request is sent, and
            // because of the lastTime > 0 test polling stops until code 3 or 4 sets lastTime
            // again.
            if (lastTime > 0 && Time.frameCount % 60 == 0)
            {
                if (lastTime - Singleton<ActivityMode>.Instance.OnlineGiftTime >= 1)
                    lastTime = Singleton<ActivityMode>.Instance.OnlineGiftTime;
                if (lastTime <= 0)
                {
                    Singleton<ActivityMode>.Instance.ApplyOnlineGiftInfo();
                }
            }
            // The online and daily-award tip dots follow their ActivityMode flags every frame, so
            // other code never has to refresh them.
            hhhd_zx.SetActive(Singleton<ActivityMode>.Instance.ShowOnlineGiftTips);
            hhhd_mrjl.SetActive(Singleton<LoginAwardMode>.Instance.ShowTips);
        }

        /// <summary>
        /// Dispatches on the code raised with ActivityMode.dataUpdated. Most cases read the
        /// matching ActivityMode state, set per-item StatusReward values on a viewDic panel and
        /// refresh a tip dot. Codes 100, 17, 19 and 20 can show or add tabs, and 3 and 11 can also
        /// hide them. Codes with no case are ignored.
        /// </summary>
        void UpdateHandler(object sender, int code)
        {
            switch (code)
            {
                case 100:
                    // The activity whose id equals the type_id of SysHoliday row 1 is skipped, as
                    // are activities outside their time span.
                    uint zxType = BaseDataMgr.instance.GetDataById<SysHoliday>(1u).type_id;
                    foreach (KeyValuePair<uint, PLoginActivity> info in Singleton<ActivityMode>.Instance.loginActivityList)
                    {
                        if (info.Value.id == zxType) continue;     // 在线领取不进行创建
                        if (!Singleton<ActivityMode>.Instance.CheckLoginActInTimeSpan(info.Key)) continue;

                        // A tab and panel pair is cloned only for ids not yet in ActivityTabList,
                        // so repeated code-100 events add only the new activities and never
                        // duplicate a tab.
                        if (!ActivityTabList.ContainsKey(info.Value.id))
                        {
                            //创建tab叶签
                            GameObject go = NGUITools.AddChild(ActivityGridObj, tab_xsdl.gameObject);
                            //添加点击status
                            UIToggle activityTab = go.FindInChild<UIToggle>();
                            activityTab.onStateChange = CheckBoxStateChange;
                            //七日登陆聚合缓存
                            ActivityTabList.Add(info.Value.id, activityTab);
                            //创建显示区域
                            go = NGUITools.AddChild(gameObject, right_xsdl.gameObject);
                            // Clones of right_xsdl are placed at a fixed local position under the
                            // window root and start hidden; the tab's UIToggledObjects shows them.
                            go.transform.localPosition = new Vector3(108.5f, -91f, 0f);
                            go.SetActive(false);
                            ActivityRewardView gView = new ActivityRewardView();
                            gView.type = (int)info.Value.id;
                            gView.buildView(go);
                            gView.SetLoginLimitTimeData(info.Value);
                            viewDic.Add(gView.type, gView);
                            activityTab.gameObject.SetActive(true);
                            // The cloned tab keeps the template's activate list, so it is cleared
                            // first and then points only at this tab's own panel; otherwise
                            // toggling it would also show the template panel.
                            activityTab.gameObject.FindInChild<UIToggledObjects>().activate.Clear();
                            activityTab.gameObject.FindInChild<UIToggledObjects>().activate.Add(go);
                            activityTab.gameObject.FindInChild<UISprite>("hhhd").SetActive(Singleton<ActivityMode>.Instance.CheckActTips(info.Key));
                        }
                    }
                    tabGrid.Reposition();
                    break;
                case 200:
                    // Applies a login-limit reward reply only to the panel of the currently
                    // selected cloned tab. If no reply is stored, the loop stops without changing
                    // anything.
                    PLoginActivityState serverData = Singleton<ActivityMode>.Instance.loginLimitTimeReward;
                    foreach (KeyValuePair<uint, UIToggle> vo in ActivityTabList)
                    {
                        if (curTab == vo.Value)
                        {
                            ActivityRewardView rewardView = viewDic[(int)vo.Key];
                            if (serverData == null)
                            {
                                break;
                            }

                            // Activities of type 2 show a remaining time on item 0. Others update
                            // the item for the reported day, with day 1 mapped to index 0, so day
                            // 3 changes item 2.
                            if (Singleton<ActivityMode>.Instance.loginActivityList[vo.Key].type == 2)
                            {
                                rewardView.setItemResttime(0, Singleton<ActivityMode>.Instance.loginActivityList[vo.Key].restTime);
                            }
                            else
                            {
                                rewardView.setItemStatus(serverData.day - 1, (StatusReward)serverData.state);
                            }

                            rewardView.itemCreater.Reposition();
                            // The stored reply is cleared once applied, so a later code 200
                            // without new data changes nothing.
                            Singleton<ActivityMode>.Instance.loginLimitTimeReward = null;
                            curTab.gameObject.FindInChild<UISprite>("hhhd").SetActive(Singleton<ActivityMode>.Instance.CheckActTips(vo.Key));
                            break;
                        }
                    }
                    break;
                // Handles the online-gift state. The online tab and its panel stay visible while
                // fewer indices are recorded in OnlineGiftList than the panel has gifts. With 6
                // gifts and 6 recorded indices, both are hidden.
                case 3:
                    ActivityRewardView giftView = viewDic[1000004];
                    tab_zx.SetActive(Singleton<ActivityMode>.Instance.OnlineGiftList.Count < giftView.giftList.Count);
                    giftView.view.SetActive(Singleton<ActivityMode>.Instance.OnlineGiftList.Count < giftView.giftList.Count);
                    tabGrid.Reposition();
                    // Only the first code 3 after opening reaches this branch, while the window is
                    // still inactive after HandleAfterOpenView. It shows the window and selects
                    // the tab named by defType; the FbInvite and GongGao values select nothing
                    // here.
                    if (!gameObject.activeInHierarchy)
                    {
                        gameObject.SetActive(true);
                        switch (defType)
                        {
                            case ActivityType.LEVEL:
                                tab_dj.value = true;
                                break;

                            case ActivityType.ONLINE:
                                tab_zx.value = true;
                                break;
                            case ActivityType.LoginLimitTime:
                                tab_xsdl.value = true;
                                break;
                            case ActivityType.Award:
                                tab_mrjl.value = true;
                                break;
                            case ActivityType.FbInvite:
                                break;
                        }
                        // Fallback when none of the level, online or login-limit tabs is visible:
                        // the power tab is chosen if it is visible, otherwise the cdkey tab.
                        if (!tab_dj.gameObject.activeInHierarchy && !tab_zx.gameObject.activeInHierarchy && !tab_xsdl.gameObject.activeInHierarchy)
                        {
                            if (tab_zl.gameObject.activeInHierarchy)
                            {
                                tab_zl.value = true;
                            }
                            else
                            {
                                tab_cdkey.value = true;
                            }
                        }
                    }
                    // The data has arrived, so the waiting overlay is closed and the countdown
                    // that Update polls is re-armed.
                    Singleton<WaitingView>.Instance.CloseView();
                    lastTime = Singleton<ActivityMode>.Instance.OnlineGiftTime;

                    hhhd_zx.SetActive(Singleton<ActivityMode>.Instance.ShowOnlineGiftTips);
                    // Item i is matched with entry i + 1 in OnlineGiftList. A listed number marks
                    // the item NotGet. Otherwise it becomes Get when i is below OnlineGiftType.
                    // Example: list [1], type 3 makes item 0 NotGet and items 1 and 2 Get.
                    for (int i = 0; i < giftView.giftList.Count; i++)
                    {
                        if (Singleton<ActivityMode>.Instance.OnlineGiftList.IndexOf((byte)(i + 1)) != -1)
                        {
                            giftView.setItemStatus(i, StatusReward.NotGet);
                        }
                        else
                        {
                            if (i < Singleton<ActivityMode>.Instance.OnlineGiftType)
                            {
                                giftView.setItemStatus(i, StatusReward.Get);
                            }
                            // While no tab has been chosen yet and defType is ONLINE, the online
                            // tab is selected, the notice area is hidden and the description area
                            // shown.
                            if (defType == ActivityType.ONLINE && curTab == null)
                            {
                                tab_zx.value = true;
                                gongGaoObj.SetActive(false);
                                descObj.SetActive(true);
                            }
                        }
                    }

                    giftView.InitItemList();

                    break;
                // Handles one claimed online gift. The last OnlineGiftList entry, minus one, is
                // the item index: a list ending in 3 updates item 2. The rewards alert is shown
                // only when that index is inside the panel's gift list.
                case 4:
                    giftView = viewDic[1000004];
                    byte hasRecivedLength = (byte)(Singleton<ActivityMode>.Instance.OnlineGiftList[Singleton<ActivityMode>.Instance.OnlineGiftList.Count - 1] - 1);
                    giftView.setItemStatus(hasRecivedLength, StatusReward.NotGet);
                    if (hasRecivedLength < giftView.giftList.Count)
                    {
                        lastTime = Singleton<ActivityMode>.Instance.OnlineGiftTime;
                        ActivityItem activityItem = giftView.itemDic[hasRecivedLength];
                        Singleton<CommonNewItemsAlertView>.Instance.setGoodsList(activityItem.itemContainerList);
                        Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                    }
                    else
                    {
                    }
                    hhhd_zx.SetActive(Singleton<ActivityMode>.Instance.ShowOnlineGiftTips);
                    giftView.itemCreater.Reposition();
                    break;
                // Level gifts. Every item whose type threshold is at or below the player level
                // becomes Get, then each 1-based entry of LevelGiftList turns its item back to
                // NotGet. The order matters, because the second pass overrides the first.
                case 5:
                    ActivityRewardView levelView = viewDic[1000003];
                    if (Singleton<ActivityMode>.Instance.LevelRewardIsEnd)
                    {
                        tab_dj.SetActive(false);
                        levelView.Hide();
                    }
                    else
                    {
                        int levelCount = 0;
                        for (int i = 0; i < levelView.giftList.Count; i++)
                        {
                            if (levelView.giftList[i].type <= MeVo.instance.Level)
                            {
                                levelView.setItemStatus(i, StatusReward.Get);
                                levelCount++;
                            }
                        }

                        foreach (byte j in Singleton<ActivityMode>.Instance.LevelGiftList)
                        {
                            if (j > 0) levelView.setItemStatus(j - 1, StatusReward.NotGet);
                        }
                        // The tip is on when more levels are reached than gifts are listed.
                        // Example: 3 thresholds met and 2 list entries light the dot.
                        Singleton<ActivityMode>.Instance.LevelTips = levelCount > Singleton<ActivityMode>.Instance.LevelGiftList.Count;
                        hhhd_dj.SetActive(Singleton<ActivityMode>.Instance.LevelTips);
                        levelView.InitItemList();
                    }
                    break;
                // After a level gift is claimed, item LevelGiftType - 1 becomes NotGet, and the
                // tip stays on only if some other item is still Get. The alert shows the rewards
                // of that same item, taken from itemDic.
                case 6:
                    levelView = viewDic[1000003];
                    levelView.setItemStatus(Singleton<ActivityMode>.Instance.LevelGiftType - 1, StatusReward.NotGet);
                    Singleton<ActivityMode>.Instance.LevelTips = false;
                    foreach (StatusReward s in levelView.statusList.Values)
                    {
                        if (s == StatusReward.Get)
                        {
                            Singleton<ActivityMode>.Instance.LevelTips = true;
                            break;
                        }
                    }
                    hhhd_dj.SetActive(Singleton<ActivityMode>.Instance.LevelTips);
                    ActivityItem item = levelView.itemDic[(byte)(Singleton<ActivityMode>.Instance.LevelGiftType - 1)];
                    Singleton<CommonNewItemsAlertView>.Instance.setGoodsList(item.itemContainerList);
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                    levelView.itemCreater.Reposition();
                    break;
                // Power gifts work like case 5, with thresholds compared against FightPoint after
                // a cast to ulong and the claimed indices taken from ZhanliGiftList.
                case 8:
                    ActivityRewardView zhanReward = viewDic[1000005];
                    if (Singleton<ActivityMode>.Instance.ZhanRewardIsEnd)
                    {
                        tab_zl.SetActive(false);
                        zhanReward.Hide();
                    }
                    else
                    {
                        int levelCount = 0;
                        for (int i = 0; i < zhanReward.giftList.Count; i++)
                        {
                            if ((ulong)zhanReward.giftList[i].type <= MeVo.instance.FightPoint)
                            {
                                zhanReward.setItemStatus(i, StatusReward.Get);
                                levelCount++;
                            }
                        }

                        foreach (byte j in Singleton<ActivityMode>.Instance.ZhanliGiftList)
                        {
                            if (j > 0) zhanReward.setItemStatus(j - 1, StatusReward.NotGet);
                        }
                        Singleton<ActivityMode>.Instance.ZhanliTips = levelCount > Singleton<ActivityMode>.Instance.ZhanliGiftList.Count;
                        hhhd_zl.SetActive(Singleton<ActivityMode>.Instance.ZhanliTips);
                        zhanReward.InitItemList();
                    }
                    break;
                // Same steps as case 6 for the power panel, driven by ZhanliGiftType.
                case 9:
                    zhanReward = viewDic[1000005];
                    zhanReward.setItemStatus((int)Singleton<ActivityMode>.Instance.ZhanliGiftType - 1, StatusReward.NotGet);
                    Singleton<ActivityMode>.Instance.ZhanliTips = false;
                    foreach (StatusReward s in zhanReward.statusList.Values)
                    {
                        if (s == StatusReward.Get)
                        {
                            Singleton<ActivityMode>.Instance.ZhanliTips = true;
                            break;
                        }
                    }
                    hhhd_zl.SetActive(Singleton<ActivityMode>.Instance.ZhanliTips);

                    item = zhanReward.itemDic[(byte)(Singleton<ActivityMode>.Instance.ZhanliGiftType - 1)];
                    Singleton<CommonNewItemsAlertView>.Instance.setGoodsList(item.itemContainerList);
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                    zhanReward.itemCreater.Reposition();
                    break;
                // The bind tab and its panel are removed once the bind reward state is no longer
                // Not; the grid is repositioned to close the gap.
                case 11:
                    ActivityRewardView bindView = viewDic[1000006];
                    if (Singleton<ActivityMode>.Instance.BindAccountRewardState != BindAcountAwardType.Not)
                    {
                        bindView.Hide();
                        tab_bind.SetActive(false);
                        tabGrid.Reposition();
                    }
                    break;
                // Both invite codes refresh the invite count and item states. An entry with state
                // 0 marks its item NotGet. Otherwise the item becomes Get if its threshold is at
                // or below InviteNum. Code 13 only repositions the existing items; code 12
                // rebuilds the list with InitItemList.
                case 12:
                case 13:
                    ActivityRewardView fbInviteView = viewDic[1000010];
                    descLabel.text = LanguageManager.GetWord("ActivityView_1400") + Singleton<ActivityMode>.Instance.InviteNum;
                    descLabelDown.text = "";
                    for (int i = 0; i < fbInviteView.giftList.Count; i++)
                    {
                        if (Singleton<ActivityMode>.Instance.FbInviteRewards[i].state == 0)
                        {
                            fbInviteView.setItemStatus(i, StatusReward.NotGet);
                        }
                        else if (fbInviteView.giftList[i].type <= Singleton<ActivityMode>.Instance.InviteNum)
                        {
                            fbInviteView.setItemStatus(i, StatusReward.Get);
                        }

                    }

                    if (code == 13)
                    {
                        fbInviteView.itemCreater.Reposition();
                    }
                    else
                    {
                        fbInviteView.InitItemList();
                    }
                    break;
                // Fills at most four reward slots, the children named right_hp/0 to right_hp/3,
                // then sets the tab by hpflState. States 0 and 1 show the tab and panel with
                // different button text, and any other state hides both. Nothing changes while the
                // reward list is null.
                case 17:
                    List<PGoodsSimple> list_hpReward = Singleton<ActivityMode>.Instance.list_hpflReward;
                    if(list_hpReward != null)
                    {
                        for(int i=0;i<list_hpReward.Count && i<4;++i)
                        {
                            ItemContainer bag = gameObject.FindChild("right_hp/" + i).AddComponent<ItemContainer>();
                            bag.initContainer();
                            bag.setGoods(list_hpReward[i].id, 0, true, 0);
                            bag.setItemCount(list_hpReward[i].count, true, false);
                            bag.SetBind(list_hpReward[i].bind);
                            bag.updateGoodsSprite(true);
                        }
                        switch (Singleton<ActivityMode>.Instance.hpflState)
                        {
                            case 0:
                                btn_hpGet.label.text = LanguageManager.GetWord("ActivityView_1900");
                                tab_hp.SetActive(true);
                                hpflObj.SetActive(true);
                                tabGrid.Reposition();
                                break;
                            case 1:
                                tab_hp.SetActive(true);
                                hpflObj.SetActive(true);
                                tabGrid.Reposition();
                                btn_hpGet.label.text = LanguageManager.GetWord("ActivityView_2000");
                                break;
                            default:
                                tab_hp.SetActive(false);
                                hpflObj.SetActive(false);
                                tabGrid.Reposition();
                                break;
                        }
                    }
                    break;
                case 7:
                    break;
                case 19:
                    updateGiftReturnTog();
                    break;
                // The return-landing tab appears only when ReturnLandingList has at least one
                // entry; only entry 0 feeds the panel and its tip dot.
                case 20:
                    if (Singleton<ActivityMode>.Instance.ReturnLandingList.Count > 0)
                    {
                        tab_hg.SetActive(true);
                        tabGrid.Reposition();
                        ActivityRewardView rView = viewDic[10000];
                        rView.SetReturnLandingData(Singleton<ActivityMode>.Instance.ReturnLandingList[0]);
                        hhhd_hg.SetActive(Singleton<ActivityMode>.Instance.CheckReturnLandingGiftTips());
                    }
                    break;
                // A ReturnLandingGiftDay of 0 means there is no claim to apply. Otherwise item day
                // - 1 of the reported gift type becomes NotGet, so day 2 updates index 1, and the
                // day is reset to 0 so the same claim is not applied twice.
                case 21:
                    if (Singleton<ActivityMode>.Instance.ReturnLandingList.Count > 0)
                    {
                        ActivityRewardView rView = viewDic[10000];
                        if (Singleton<ActivityMode>.Instance.ReturnLandingGiftDay == 0)
                        {
                            break;
                        }
                        rView.setItemStatus(Singleton<ActivityMode>.Instance.ReturnLandingGiftDay - 1, Singleton<ActivityMode>.Instance.ReturnLandingGiftType, StatusReward.NotGet);
                        rView.itemCreater.Reposition();
                        Singleton<ActivityMode>.Instance.loginLimitTimeReward = null;
                        Singleton<ActivityMode>.Instance.ReturnLandingGiftDay = 0;
                        hhhd_hg.SetActive(Singleton<ActivityMode>.Instance.CheckReturnLandingGiftTips());
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Syncs the cloned gift-return tabs with ActivityMode.ListGiftReturn by index and reuses
        /// existing clones. Example: 2 entries and 3 clones update two tabs and hide the third; 4
        /// entries and 2 clones update two and clone two more from tab_gonggao. A null list leaves
        /// the tabs as they are.
        /// </summary>
        void updateGiftReturnTog()
        {
            List<PCustomDataType.PCostReturnGift> list = Singleton<ActivityMode>.Instance.ListGiftReturn;
            if (list == null) return;
            int len = Math.Max(list.Count, listGiftReturnTog.Count);
            for (int i = 0; i < len; ++i)
            {
                if (i >= listGiftReturnTog.Count)
                {
                    GameObject go = NGUITools.AddChild(tabGrid.gameObject, tab_gonggao.gameObject);
                    listGiftReturnTog.Add(go);
                    setGiftReturnTogInfo(go, list[i]);
                }
                else if (i >= list.Count)
                {
                    listGiftReturnTog[i].SetActive(false);
                }
                else
                {
                    setGiftReturnTogInfo(listGiftReturnTog[i], list[i]);
                }
            }
            tabGrid.Reposition();
        }

        /// <summary>
        /// The tab name is GIFT_RETURN_TAG plus the entry id, and CheckBoxStateChange recovers the
        /// id by splitting the name on '_'. Description and tip sprite are stored by id for that
        /// handler to use.
        /// </summary>
        void setGiftReturnTogInfo(GameObject go, PCustomDataType.PCostReturnGift vo)
        {
            go.SetActive(true);
            go.name = GIFT_RETURN_TAG + vo.id;
            dicDesc[vo.id] = vo.desc + "\n" + LanguageManager.GetWord("ActivityView_1300") + TimeUtil.GetTimeYyyymmddHhmm(vo.startTime) + "-" + TimeUtil.GetTimeYyyymmddHhmm(vo.endTime);
            go.FindInChild<UILabel>("name").text = vo.tag;
            go.GetComponent<UIToggle>().onStateChange = CheckBoxStateChange;
            dicGiftReturn[vo.id] = go.FindInChild<UISprite>("hhhd");
            // Tip dots are only switched on here, never off. They are hidden one by one as the
            // user opens each gift-return tab.
            if (ActivityMode.IsShowGiftReturnTips)
            {
                dicGiftReturn[vo.id].SetActive(true);
            }
        }

        /// <summary>
        /// True when at least six online gifts are recorded; a null list gives false.
        /// </summary>
        public bool CheckAllGet()
        {
            return Singleton<ActivityMode>.Instance.OnlineGiftList != null && Singleton<ActivityMode>.Instance.OnlineGiftList.Count >= 6;
        }

        /// <summary>
        /// Sends every data request, then hides the window behind WaitingView. The replies arrive
        /// through UpdateHandler, where code 3 makes the window visible again. Notices and
        /// gift-return tabs are built from data ActivityMode already holds.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<ActivityMode>.Instance.ApplyReturnLandingInfo();
            Singleton<ActivityMode>.Instance.ApplyLoginLimitTimeInfo();
            Singleton<ActivityMode>.Instance.ApplyDayInfo();
            Singleton<ActivityMode>.Instance.ApplyLevelGiftInfo();
            Singleton<ActivityMode>.Instance.ApplyZhanliGiftInfo();
            Singleton<ActivityMode>.Instance.ApplyFbInviteInfo();
            Singleton<ActivityMode>.Instance.ApplyOnlineGiftInfo();
            Singleton<ActivityMode>.Instance.SendhpflInfo();
            showGongGao();
            gameObject.SetActive(false);

            updateGiftReturnTog();
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }

        /// <summary>
        /// Closes the sub-views that live outside viewDic so none stays open after the window
        /// closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            invitationCode.Hide();
            Singleton<CdKeyView>.Instance.CloseView();
            Singleton<GiftReturnView>.Instance.CloseView();
            Singleton<LoginAwardView>.Instance.CloseView();
        }

        /// <summary>
        /// Reacts only when a toggle turns on; the matching off event is ignored. Each switch first
        /// resets the description font and pivot, closes all three singleton sub-views and hides
        /// the invite header. The branch for the new tab then re-opens only what it needs.
        /// </summary>
        void CheckBoxStateChange(bool state)
        {
            if (state)
            {
                descLabel.fontSize = 18;
                descLabel.pivot = UIWidget.Pivot.Left;
                curTab = UIToggle.current;  //获取被激活选项卡
                Singleton<CdKeyView>.Instance.CloseView();
                Singleton<GiftReturnView>.Instance.CloseView();
                Singleton<LoginAwardView>.Instance.CloseView();
                fbInviteObj.SetActive(false);
                // The invite-code tab hides both the notice and the description areas, so its own
                // panel has the right side to itself.
                if (curTab == tab_yq)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                }
                else if (curTab == tab_mrjl)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_4500");
                    descLabelDown.text = LanguageManager.GetWord("ActivityView_4400");
                    Singleton<LoginAwardView>.Instance.OpenView();
                }
                else if (curTab == tab_zx)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_500");
                    descLabelDown.text = LanguageManager.GetWord("ActivityView_4000");
                    // Fixed reward tabs rebind the shared drag area to their panel's UIScrollView
                    // and scroll to the first item still marked Get.
                    ActivityRewardView zxView = viewDic[1000004];
                    scrollView.scrollView = zxView.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(zxView);
                }
                else if (curTab == tab_hg)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    // The return-landing text is built from entry 0 of ReturnLandingList, with
                    // dates and level wrapped in NGUI colour tags; the tab is only visible once
                    // code 20 has seen an entry.
                    string desc = LanguageManager.GetWord("ActivityView_2800") + string.Format("[00FFFF]{0}[-]", TimeUtil.GetTimeYyyymmdd2(Singleton<ActivityMode>.Instance.ReturnLandingList[0].startTime) + LanguageManager.GetWord("ActivityView_2900") + TimeUtil.GetTimeYyyymmdd2(Singleton<ActivityMode>.Instance.ReturnLandingList[0].endTime) + "\n");
                    string leaveMessage = string.Format(LanguageManager.GetWord("ActivityView_3000"), string.Format("[00FFFF]{0}[-]", TimeUtil.GetTimeYyyymmdd2(Singleton<ActivityMode>.Instance.ReturnLandingList[0].leaveTime)), string.Format("[00FFFF]{0}[-]", Singleton<ActivityMode>.Instance.ReturnLandingList[0].leaveLvl));
                    descLabel.text = desc + leaveMessage + Singleton<ActivityMode>.Instance.ReturnLandingList[0].desc;
                    ActivityRewardView hgView = viewDic[10000];
                    scrollView.scrollView = hgView.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(hgView);
                }
                else if (curTab == tab_dj)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_600");
                    descLabelDown.text = LanguageManager.GetWord("ActivityView_4100");
                    ActivityRewardView djView = viewDic[1000003];
                    scrollView.scrollView = djView.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(djView);
                }
                else if (curTab == tab_zl)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_1100");
                    ActivityRewardView zlView = viewDic[1000005];
                    scrollView.scrollView = zlView.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(zlView);
                }
                else if (curTab == tab_payback)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    paybackScrollView = gameObject.FindInChild<UIScrollView>("right_payback/panel");
                    descLabel.text = LanguageManager.GetWord("ActivityView_800"); ;
                    descLabelDown.text = LanguageManager.GetWord("ActivityView_4300");
                    hhhd_payback.SetActive(false);
                    // Opening the payback tab once clears its tip for good, because Init shows the
                    // dot only while isTestModeSee is false.
                    Singleton<ActivityMode>.Instance.isTestModeSee = true;
                }
                else if (curTab == tab_cdkey)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    if (GameConst.IsBrateZoTw())
                    {
                        descLabel.text = LanguageManager.GetWord("ActivityView_2700");
                        descLabelDown.text = LanguageManager.GetWord("ActivityView_4400");
                    }
                    else
                    {
                        descLabel.text = LanguageManager.GetWord("ActivityView_900");
                        descLabelDown.text = LanguageManager.GetWord("ActivityView_4400");
                    }
                    Singleton<CdKeyView>.Instance.OpenView();
                }
                else if (curTab == tab_bind)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_1500");
                    ActivityRewardView bindView = viewDic[1000006];
                    scrollView.scrollView = bindView.view.GetComponent<UIScrollView>();
                    scrollView.scrollView.ResetPosition();
                    // The bind panel always shows its first item as Get while the tab is visible;
                    // code 11 removes the tab once the state changes.
                    bindView.setItemStatus(0, StatusReward.Get);
                    bindView.InitItemList();
                }
                else if (curTab == tab_fbinvite)
                {
                    fbInviteObj.SetActive(true);
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_1600") + Singleton<ActivityMode>.Instance.InviteNum;
                    ActivityRewardView inviteView = viewDic[1000010];
                    scrollView.scrollView = inviteView.view.GetComponent<UIScrollView>();
                    scrollView.scrollView.ResetPosition();
                    inviteView.InitItemList();
                }
                else if (curTab == tab_hp)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                    hpflObj.SetActive(true);
                }
                else if (listGiftReturnTog.Contains(curTab.gameObject))
                {
                    uint id = uint.Parse(curTab.gameObject.name.Split('_')[1]);
                    Singleton<GiftReturnView>.Instance.ActivityId = id;
                    descObj.SetActive(true);
                    descLabel.text = dicDesc[id];
                    Singleton<GiftReturnView>.Instance.OpenView();
                    dicGiftReturn[id].SetActive(false);
                    scrollView.scrollView = Singleton<GiftReturnView>.Instance.gameObject.GetComponent<UIScrollView>();
                    bool all = true;
                    foreach (KeyValuePair<uint, UISprite> kv in dicGiftReturn)
                    {
                        if (kv.Value.gameObject.activeSelf)
                        {
                            all = false;
                        }
                    }
                    if (all)
                    {
                        ActivityMode.IsShowGiftReturnTips = false;
                    }
                }
                else if (tabGongGao != null)
                {
                    for (int i = 0; i < tabGongGao.Length; i++)
                    {
                        if (curTab == tabGongGao[i])
                        {
                            scrollPanel.clipOffset = Initpos;
                            activityScrollview.transform.position = InitScrollPos;
                            descObj.SetActive(false);
                            gongGaoObj.SetActive(true);
                            PActivityNotice info = Singleton<ActivityMode>.Instance.GetGongGaoInfo(ushort.Parse(curTab.name));
                            lblTitle.text = info.title;
                            lblGongGao.text = info.content;
                            break;
                        }
                    }
                }
                else
                {
                    // Cloned login-limit tabs show their activity's own description and scroll
                    // their panel to the first item marked Get.
                    foreach (KeyValuePair<uint, UIToggle> vo in ActivityTabList)
                    {
                        if (curTab == vo.Value)
                        {
                            gongGaoObj.SetActive(false);
                            descObj.SetActive(true);
                            descLabel.text = Singleton<ActivityMode>.Instance.loginActivityList[vo.Key].desc;
                            ActivityRewardView rewardView = viewDic[(int)vo.Key];
                            scrollView.scrollView = rewardView.view.GetComponent<UIScrollView>();
                            MoveToNextCanGet(rewardView);
                            break;
                        }
                    }
                }
            }
        }

        [Hotfix]
        public override void OpenView()
        {
            base.OpenView();
            if (Singleton<LoginAwardMode>.Instance.ShowTips)//登录礼包提示显示，聚焦登录礼包页面
            {
                defType = ActivityType.Award;
            }
            else
            {
                defType = ActivityType.ONLINE;
            }
        }

        [Hotfix]//重载聚焦到某个页面请求
        public void OpenView(ActivityType type)
        {
            base.OpenView();
            defType = type;
        }

        [Hotfix]
        void MoveToNextCanGet(ActivityRewardView view)
        {
            UIPanel scrollViewPan = view.view.GetComponent<UIPanel>();
            foreach (ActivityItem item in view.itemDic.Values)
            {
                if (item.status == StatusReward.Get)
                {
                    // NGUI scrolling keeps the panel's local position plus its clip offset
                    // constant. originPos saves that sum, and the last line recomputes clipOffset
                    // from it, so the clip window stays on screen while the content moves.
                    int space = 130;
                    Vector3 originPos = scrollViewPan.transform.localPosition + new Vector3(scrollViewPan.clipOffset.x, scrollViewPan.clipOffset.y);
                    Vector3[] bg = scrollViewPan.worldCorners;
                    // worldCorners[1] is the panel's top-left corner. Only the vertical gap is
                    // kept. Example: item at y 200 and top edge at 250 give dis.y -50, which moves
                    // the panel up 50 so the item meets the top edge. It then drops 65 local
                    // units, half of space.
                    Vector3 dis = item.transform.position - bg[1];
                    dis.x = 0;
                    dis.z = 0;
                    scrollViewPan.transform.position -= dis;
                    dis = scrollViewPan.transform.localPosition;
                    dis.y -= space * 0.5f;
                    scrollViewPan.transform.localPosition = dis;
                    scrollViewPan.clipOffset = originPos - scrollViewPan.transform.localPosition;
                    return;
                }
            }
        }

        #region//////////活动公告//////////

        /// <summary>
        /// Clip offset and scroll position of the notice panel as they were after the notice tabs
        /// were built; each notice tab resets to them.
        /// </summary>
        private Vector2 Initpos = Vector2.zero;
        private Vector3 InitScrollPos = Vector3.zero;

        /// <summary>
        /// One toggle per notice in the current notice message, indexed like its info list; null
        /// when there are no notices.
        /// </summary>
        UIToggle[] tabGongGao;
        UIScrollView activityScrollview;
        UILabel lblTitle;
        GameObject descObj;
        GameObject gongGaoObj;
        UILabel lblGongGao;
        GameObject tab_gonggao;
        private UIPanel scrollPanel;

        /// <summary>
        /// 检查活动公告
        /// </summary>
        void showGongGao()
        {
            // With notices present, one tab is cloned per entry under the tab grid, named by its
            // order and labelled with its tag. The first one is then selected and defType becomes
            // GongGao. Without notices the template tab and notice panel are hidden.
            if (Singleton<ActivityMode>.Instance.isGongGao)
            {
                Proto.GiftActivityNoticeMsg_29_40 activityNotice = Singleton<ActivityMode>.Instance.gongGaoMsg;
                tabGongGao = new UIToggle[activityNotice.info.Count];
                for (int i = 0; i < activityNotice.info.Count; ++i)
                {
                    GameObject go = GameObject.Instantiate(tab_gonggao);
                    go.gameObject.transform.parent = tabGrid.transform;
                    go.gameObject.transform.localPosition = Vector3.zero;
                    go.gameObject.transform.localScale = Vector3.one;
                    UIToggle tog = go.GetComponent<UIToggle>();
                    if (tog != null)
                    {
                        tog.SetActive(true);
                        tog.name = activityNotice.info[i].order.ToString();
                        tog.onStateChange = CheckBoxStateChange;
                        tabGongGao[i] = tog;
                        tog.gameObject.FindInChild<UILabel>("name").text = activityNotice.info[i].tag;
                    }
                }
                tabGongGao[0].value = true;
                defType = ActivityType.GongGao;
                // Captured after the first notice tab is selected, so the stored offset and
                // position are the ones each notice tab switches back to.
                Initpos = scrollPanel.clipOffset;
                InitScrollPos = activityScrollview.gameObject.transform.position;
            }
            else
            {
                tab_gonggao.SetActive(false);
                gongGaoObj.SetActive(false);
            }
            tabGrid.Reposition();
        }

        /// <summary>
        /// Selects the first visible tab in the order daily award, level, power, online, cdkey.
        /// </summary>
        void setTabTrue()
        {
            UIToggle[] tabArray = new UIToggle[] { tab_mrjl, tab_dj, tab_zl, tab_zx, tab_cdkey };
            for (int i = 0; i < tabArray.Length; i++)
            {
                if (tabArray[i].gameObject.activeSelf)
                {
                    tabArray[i].value = true;
                    break;
                }
            }
        }
        #endregion

        #region Facebook分享与邀请

        /// <summary>
        /// Asks the platform SDK bridge for the list of invitable friends; the reply is handled
        /// outside this class.
        /// </summary>
        public void inviteOnClick(GameObject go)
        {
            MySDKManager.extFunc("getInvitableFriends", string.Empty);
        }

        /// <summary>
        /// Sends the localized share text, with the player's invitation code filled in, to the SDK
        /// bridge as JSON under the lineshare command.
        /// </summary>
        public static void lineShareOnClick(GameObject go)
        {
            JsonData data = new JsonData();
            data["content"] = string.Format(LanguageManager.GetWord("ActivityView_2100"), Singleton<ActivityMode>.Instance.ICode.myCode);
            MySDKManager.extFunc("lineshare", JsonMapper.ToJson(data));
        }

        /// <summary>
        /// Builds the share payload as JSON: title, text with the invitation code, description, a
        /// store link picked by IsFantiVer_2, and an image link. It is passed to the SDK bridge
        /// under the fbshare command.
        /// </summary>
        public static void fbshareOnClick(GameObject go)
        {
            JsonData data = new JsonData();
            data["title"] = LanguageManager.GetWord("ActivityView_2300");
            data["explain"] = string.Format(LanguageManager.GetWord("ActivityView_2400"), Singleton<ActivityMode>.Instance.ICode.myCode); 
            data["desc"] = LanguageManager.GetWord("ActivityView_2500");
            if (GameConst.IsFantiVer_2())
            {
                data["toUrl"] = "https://play.google.com/store/apps/details?id=com.bratezo.syribex.demon3";
            }
            else
            {
                data["toUrl"] = "https://play.google.com/store/apps/details?id=com.bratezo.syribex.demon";
            }
            data["imageUrl"] = "https://images.example/uploads/allimg/180817/94224_1800095151.png";
            MySDKManager.extFunc("fbshare", JsonMapper.ToJson(data));
        }
        #endregion

        /// <summary>
        /// Claim button of the hpfl panel; its label is set by code 17 to match hpflState.
        /// </summary>
        Button btn_hpGet;
        UISprite hhhd_mrjl;
        UISprite hhhd_xsdl;
        UISprite hhhd_zx;
        UISprite hhhd_hg;
        UISprite hhhd_dj;
        UISprite hhhd_payback;
        UISprite hhhd_zl;
        UISprite hhhd_bind;
        UISprite hhhd_yq;

        /// <summary>
        /// Prefix of gift-return tab names; the handler splits names on '_', so the id must follow
        /// the only underscore.
        /// </summary>
        const string GIFT_RETURN_TAG = "giftReturn_";
        /// <summary>
        /// Tip sprite of each gift-return tab, keyed by activity id; when none of them is active,
        /// the shared tip flag is cleared.
        /// </summary>
        Dictionary<uint, UISprite> dicGiftReturn = new Dictionary<uint, UISprite>();
        UIScrollView paybackScrollView;

        /// <summary>
        /// Acts by hpflState. State 0 opens hpflUrl in the browser when it is not empty, then
        /// requests the reward. State 1 only requests the reward, and any other state does nothing.
        /// </summary>
        void onHpflClick(GameObject go)
        {
            switch (Singleton<ActivityMode>.Instance.hpflState)
            {
                case 0:
                    {
                        if (!string.IsNullOrEmpty(Singleton<ActivityMode>.Instance.hpflUrl))
                            Application.OpenURL(Singleton<ActivityMode>.Instance.hpflUrl);
                        Singleton<ActivityMode>.Instance.SendGethpflReward();
                    }
                    break;

                case 1:
                    {
                        Singleton<ActivityMode>.Instance.SendGethpflReward();
                    }
                    break;

                default:
                    break;
            }
        }

        private ActivityInvitationCodeView invitationCode = new ActivityInvitationCodeView();

        /// <summary>
        /// Reward panels keyed by type: the six fixed panels added in Init plus one per cloned
        /// login-limit activity, keyed by its id.
        /// </summary>
        Dictionary<int, ActivityRewardView> viewDic = new Dictionary<int, ActivityRewardView>();
        /// <summary>
        /// Cloned gift-return tabs in list order; index i matches entry i of ListGiftReturn, and
        /// surplus clones stay hidden for reuse.
        /// </summary>
        List<GameObject> listGiftReturnTog = new List<GameObject>();

        /// <summary>
        /// 描述信息
        /// </summary>
        Dictionary<uint, string> dicDesc = new Dictionary<uint, string>();
    }
}
