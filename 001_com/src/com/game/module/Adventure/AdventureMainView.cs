/*
 * Drives the adventure screen: opening it shows a waiting view, hides this view and requests
 * adventure data. When the data arrives, UpdateAdventures shows the view again and lays out the
 * stage flags and chests in groups of three. It picks sprites and handlers from each stage's
 * status, moves a bobbing arrow to the current target and scrolls the map to it. HP shown here
 * comes from AdventureMode.CurHp against MeVo's Hp. An update with code 1 makes HintTips offer HP
 * recovery priced from the price records with ids 4909 (at zero HP) or 4908 (otherwise). Init must
 * run first, because the update methods use the widgets it caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.manager;
using com.game.module.Mall;
using com.game.Public.Message;
using com.game.module.test;
using com.game.Public.Rules;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Adventure
{
    public class AdventureMainView : BaseView<AdventureMainView>
    {
        private Button _btn_gz;
        private Button _btn_jl;
        private Button _btn_cz;
        private Button _closeButton;
        private UILabel _restTimes;
        private GameObject _jt;
        private GameObject _showChest;
        private UILabel _goldText;
        private UILabel _remainTimeLabel;

        private UILabel labCurHp; // 血量数值
        private UISlider hpBar; // 血量条
        private GameObject copysGrid;
        private GameObject scrollViewGrid;
        private UIScrollView mScrollView;
        /// <summary>
        /// One-shot hook: UpdateAdventures invokes it once at the end of a refresh and then sets it
        /// back to null, so it has to be assigned again before each refresh that needs it.
        /// </summary>
        public EventDelegate.Callback UpdateCallback = null;
        private Button btn_addLife;
        private UILabel lab_addLife;
        /// <summary>
        /// Price record used for the partial-recovery prompt while HP is above zero; if it is null
        /// when needed, it is looked up again by id 4908.
        /// </summary>
        private SysPriceVo addlife;
        /// <summary>
        /// Price record used for the prompt when HP is zero; if it is null when needed, it is
        /// looked up again by id 4909.
        /// </summary>
        private SysPriceVo resetlife;

        //加血恢复
        private static bool isShowReset = false;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override void Destroy()
        {
            base.Destroy();
            _btn_gz = null;
            _btn_jl = null;
            _btn_cz = null;
            _closeButton = null;
            _restTimes = null;
            _remainTimeLabel = null;
            _jt = null;
            copysGrid = null;
            scrollViewGrid = null;
            mScrollView = null;

            _showChest = null;
            _goldText = null;

            labCurHp = null;
            hpBar = null;
        }
        /// <summary>
        /// Caches widgets by their child path and wires the button handlers. UpdateAdventures,
        /// UpdateHp and ShowChest use these fields without null checks, so this has to run before
        /// them.
        /// </summary>
        public void Init()
        {
            addlife = BaseDataMgr.instance.GetDataById<SysPriceVo>(4908);
            resetlife = BaseDataMgr.instance.GetDataById<SysPriceVo>(4909);

            btn_addLife = FindInChild<Button>("btn_addLife");
            btn_addLife.onClick = OnAddlifeClick;
            lab_addLife = FindInChild<UILabel>("btn_addLife/lk");

            //规则按钮
            _btn_gz = this.FindInChild<Button>("btn_gz");
            _btn_gz.onClick = (go) => {
                RulesView.instance.ShowWindow(20);
            };
            //掉落按钮
            // @ui: 隐藏掉落按钮		
            _btn_jl = FindInChild<Button>("btn_jl");
            _btn_jl.onClick = (go) =>
            {
                Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.STORETYPE_EXCHANGE);
            };
            // The drop button is wired but then hidden, so its handler only fires if something
            // shows the button again.
            _btn_jl.SetActive(false);

            //重置按钮
            _btn_cz = FindInChild<Button>("btn_cz");
            _btn_cz.onClick = AdventureReset;

            _closeButton = this.FindInChild<Button>("btn_close");
            _closeButton.onClick= (go) =>
            {
                Singleton<AdventureControl>.Instance.CloseAdventureView();
            };
            _restTimes = this.FindInChild<UILabel>("Background/restTimes");
            _remainTimeLabel = this.FindInChild<UILabel>("Background/remainTime");

            _jt = FindChild("copys/grid/jtl");
            copysGrid = FindChild("copys/grid");
            scrollViewGrid = FindChild("scrollView/grid");

            mScrollView = this.FindInChild<UIScrollView>("scrollView");

            // AddMissingComponent adds FollowGameObject only when it is absent, so calling Init
            // again reuses the same component and just sets its target to scrollViewGrid again.
            NGUITools.AddMissingComponent<FollowGameObject>(copysGrid).To = scrollViewGrid.transform;


            // The arrow sprite tweens between its current local position and (0, 30) over 0.5 s,
            // and PingPong makes this loop back and forth.
            TweenPosition tween = TweenPosition.Begin(FindChild("copys/grid/jtl/sprite"), 0.5f,
                new Vector3(0f, 30f));
            tween.method = UITweener.Method.EaseInOut;
            tween.style = UITweener.Style.PingPong;


            _showChest = FindChild("ShowChest");
            // The chest preview stays hidden until a chest is pressed (see ShowChest).
            _showChest.SetActive(false);
            _goldText = this.FindInChild<UILabel>("ShowChest/gold");
            
            labCurHp = FindInChild<UILabel>("hp/txt");
            hpBar = FindInChild<UISlider>("hp/hpBar");

        }




        /// <summary>
        /// Both branches send the confirmation to AdventureMode.ApplyAdventureReset and leave
        /// cancel as null. With a positive Price, the message puts the price between two localized
        /// fragments; otherwise it uses a message with no price.
        /// </summary>
        static void AdventureReset(GameObject obj)
        {
            if (Singleton<AdventureMode>.Instance.Price > 0)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("AdventureMainView_100") + Singleton<AdventureMode>.Instance.Price + LanguageManager.GetWord("AdventureMainView_200"),
                      "OK_CANCEL", Singleton<AdventureMode>.Instance.ApplyAdventureReset,
                      LanguageManager.GetWord("AdventureMainView_300"), null,
                      LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("AdventureMainView_400"),
                    "OK_CANCEL", Singleton<AdventureMode>.Instance.ApplyAdventureReset,
                    LanguageManager.GetWord("AdventureMainView_500"), null,
                    LanguageManager.GetWord("ConfirmView.Cancel"));
            }

        }

        public static void ShowReset()
        {
            isShowReset = true;
        }

        public override void Update()
        {
        }

        /// <summary>
        /// The view hides itself before the request goes out. UpdateAdventures calls
        /// SetActive(true) when the data comes back, and HintTips does nothing while the view is
        /// inactive, so no recovery prompt appears before the layout is built.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<WaitingView>.Instance.OpenView(true);
            //为避免奇怪的视频bug 暂时 先这样
            gameObject.SetActive(false);
            Singleton<AdventureMode>.Instance.ApplyAdventureInfo();
        }
        /// <summary>
        /// Pairs with CancelUpdateHandler; if the subscription is added twice without a removal,
        /// DataUpdated runs twice per event.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<AdventureMode>.Instance.dataUpdated += DataUpdated; ;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AdventureMode>.Instance.dataUpdated -= DataUpdated;
        }


        /// <summary>
        /// Only code 1 leads to the recovery prompt; this view ignores every other code.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == 1)
            {
                HintTips();
            }
        }

        /// <summary>
        /// At full HP it shows a message and stops; note that MeVo's Hp is cast to uint for the
        /// comparison. At zero HP it offers the 4909 price, otherwise the 4908 price. The amount
        /// shown is diam[0] when it is positive, else gold[0]: for example, diam[0]=0 and
        /// gold[0]=500 shows 500. Both prompts confirm through AdventureRecoverHp.
        /// </summary>
        void OnAddlifeClick(GameObject obj)
        {

            if (Singleton<AdventureMode>.Instance.CurHp == (uint)MeVo.instance.Hp)
            {
                MessageManager.Show(LanguageManager.GetWord("AdventureMainView_1100"), MessageManager.ShowType.NORMAL);
                return;
            }

            if (Singleton<AdventureMode>.Instance.CurHp == 0)
            {

                if (resetlife == null)
                {
                    resetlife = BaseDataMgr.instance.GetDataById<SysPriceVo>(4909);
                }

                ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("AdventureMainView_1000"), ((resetlife.diam[0] > 0) ? resetlife.diam[0] : resetlife.gold[0]), VoUtils.GetName(resetlife)),
                       "OK_CANCEL", Singleton<AdventureMode>.Instance.AdventureRecoverHp, LanguageManager.GetWord("AdventureMainView_800"), null,
                       LanguageManager.GetWord("ConfirmView.Cancel"));

            }
            else
            {

                if (addlife == null)
                {
                    addlife = BaseDataMgr.instance.GetDataById<SysPriceVo>(4908);
                }

                ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("AdventureMainView_900"), ((addlife.diam[0] > 0) ? addlife.diam[0] : addlife.gold[0]), VoUtils.GetName(addlife)),
                    "OK_CANCEL", Singleton<AdventureMode>.Instance.AdventureRecoverHp, LanguageManager.GetWord("AdventureMainView_700"), null,
                    LanguageManager.GetWord("ConfirmView.Cancel"));
            }
        }

        

        public void HintTips()
        {
            // The Unity object test is false for a destroyed object, and activeInHierarchy is
            // false while the view is hidden during loading, so both cases return without a
            // prompt.
            if (!gameObject || !gameObject.activeInHierarchy)
            {
                return;
            }

            if (Singleton<AdventureMode>.Instance.CurHp == 0)
            {

                if (resetlife == null)
                {
                    resetlife = BaseDataMgr.instance.GetDataById<SysPriceVo>(4909);
                }

                ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("AdventureMainView_1000"), ((resetlife.diam[0] > 0) ? resetlife.diam[0] : resetlife.gold[0]), VoUtils.GetName(resetlife)),
                       "OK_CANCEL", Singleton<AdventureMode>.Instance.AdventureRecoverHp, LanguageManager.GetWord("AdventureMainView_800"), null,
                       LanguageManager.GetWord("ConfirmView.Cancel"));

            }

            else if (((float)Singleton<AdventureMode>.Instance.CurHp / (float)MeVo.instance.Hp) < 0.3)
            {

                if (addlife == null)
                {
                    addlife = BaseDataMgr.instance.GetDataById<SysPriceVo>(4908);
                }

                ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("AdventureMainView_900"), ((addlife.diam[0] > 0) ? addlife.diam[0] : addlife.gold[0]), VoUtils.GetName(addlife)),
                    "OK_CANCEL", Singleton<AdventureMode>.Instance.AdventureRecoverHp, LanguageManager.GetWord("AdventureMainView_700"), null,
                    LanguageManager.GetWord("ConfirmView.Cancel"));

            }
        }

        /// <summary>
        /// The label shows a localized prefix followed by the count, with no padding.
        /// </summary>
        public void UpdteRestTimes(byte restTimes)
        {
            _restTimes.text = LanguageManager.GetWord("AdventureMainView_600") + restTimes;
        }

        /// <summary>
        /// The list is sorted in place by adventureId, so entry i maps to the child
        /// "copys/grid/(i+1)". Entries with no matching child are skipped, but they still use up
        /// their index.
        /// </summary>
        public void UpdateAdventures(List<PCustomDataType.PAdventureInfo> activeAdventures)
        {
            if (gameObject == null)
            {
                return;
            }

            gameObject.SetActive(true);

            UpdateHp();

            _jt.SetActive(false);
            // loopFlag stays true until a rewarded stage with an unclaimed chest turns up. After
            // that, later POINTED stages count as unreachable. isShowCopy turns false once a
            // closed group is found and never turns back, which hides every later point.
            bool loopFlag = true;
            bool isShowCopy = true;
            activeAdventures.Sort(delegate (PCustomDataType.PAdventureInfo al, PCustomDataType.PAdventureInfo ar)
            {
                return al.adventureId.CompareTo(ar.adventureId);
            });

            for (int i = 0; i < activeAdventures.Count; i++)
            {
                var info = activeAdventures[i];
                Button point = FindInChild<Button>("copys/grid/" + (i + 1));
                if (point == null)
                {
                    continue;
                }
                Button chest = NGUITools.FindInChild<Button>(point.gameObject, "chest");
                GameObject lockSprite = NGUITools.FindChild(point.gameObject, "Lock");
                lockSprite.SetActive(false);

                bool isHuangqizi = false;
                int x = i + 1;
                // Every third point (x = 3, 6, 9...) uses the yellow flag and chest sprites; the
                // others use the red ones.
                if (x % 3 == 0)
                {
                    isHuangqizi = true;
                }


                // This runs at the first point of each new group: x = 4, 7, 10 give l = 1, 2, 3,
                // so for example i = 3 toggles y1 and s1. Because && binds tighter than ||, the
                // group opens when that first stage is REWARDED, or when it is POINTED while
                // loopFlag is still true. Otherwise marker y is shown, marker s is hidden and the
                // rest of the points are hidden.
                if (i > 0 && x % 3 == 1)
                {
                    int l = x / 3;
                    GameObject y = NGUITools.FindChild(copysGrid, "y" + l);
                    GameObject s = NGUITools.FindChild(scrollViewGrid, "s" + l);
                    
                    if ((info.status == (byte)AdventureInfoStatus.REWARDED) ||
                        (info.status == (byte)AdventureInfoStatus.POINTED) && loopFlag)
                    {
                        y.SetActive(false);
                        s.SetActive(true);
                    }
                    else
                    {
                        isShowCopy = false;
                        y.SetActive(true);
                        s.SetActive(false);
                    }
                }



                // After a closed group is found, this hides the group's first point and every
                // point after it.
                point.SetActive(isShowCopy);

                if (isHuangqizi)
                {
                    point.background.spriteName = "huangqizi";
                    chest.background.spriteName = "gboxclose";
                }
                else
                {
                    point.background.spriteName = "hongqizi";
                    chest.background.spriteName = "boxclose";
                }

                // Buttons are reused on every refresh, so the chest handlers are cleared here;
                // otherwise closures from an earlier layout would stay attached.
                chest.onPress = null;
                chest.onClick = null;

                // The current reachable stage gets the arrow, opens the stage details on click and
                // previews its chest on press.
                if (info.status == (byte)AdventureInfoStatus.POINTED && loopFlag)
                {
                    _jt.SetActive(true);
                    _jt.transform.position = point.transform.position;
                    point.isEnabled = (true);
                    // tmp1 holds this iteration's 1-based index. A lambda that captured i itself
                    // would see the loop variable's final value.
                    PCustomDataType.PAdventureInfo tmp = info;
                    int tmp1 = i + 1;
                    point.onClick = (GameObject obj) =>
                    {OpenPoints(tmp, tmp1); ;};

                    chest.isEnabled = (true);
                    chest.onPress = (GameObject obj, bool isPress) =>
                    { ShowChest(obj, tmp, isPress); ;};
                    if (isHuangqizi)
                    {
                        point.background.spriteName = "huangqizi";
                    }
                    else
                    {
                        point.background.spriteName = "hongqizi";
                    }
                }
                //未解锁且上一个关没打的或者已经解锁且未通关但上一关没通的
                else if (info.status == (byte)AdventureInfoStatus.LOCKED ||
                         (info.status == (byte)AdventureInfoStatus.POINTED && !loopFlag))
                {
                    point.isEnabled = (false);
                    //宝箱预览
                    PCustomDataType.PAdventureInfo tmp = info;
                    chest.isEnabled = (true);
                    chest.onPress = (GameObject obj, bool isPress) =>
                    { ShowChest(obj, tmp, isPress); ;};

                    if (info.status == (byte)AdventureInfoStatus.LOCKED)
                    {
                        if (isHuangqizi)
                        {
                            point.background.spriteName = "huangqizi";
                        }
                        else
                        {
                            point.background.spriteName = "hongqizi";
                        }
                        point.background.color=Color.white;
                        lockSprite.SetActive(true);
                    }


                }
                else if (info.status == (byte)AdventureInfoStatus.REWARDED)
                {
                    //已通关的显示白色旗子
                    if (isHuangqizi)
                    {
                        point.background.spriteName = "huangqizi2";
                    }
                    else
                    {
                        point.background.spriteName = "hongqizi2";
                    }
                    point.isEnabled = (true);
                    PCustomDataType.PAdventureInfo tmp2 = info;
                    int tmp1 = i + 1;
                    point.onClick = (GameObject obj) =>
                    { OpenPoints(tmp2, tmp1); ;};

                    // A chest that has been claimed is disabled and shows the open-box sprite.
                    if (info.rewardState == (byte)AdventureRewardStatus.ALREADYTAKENOUT)
                    {
                        chest.isEnabled = false;
                        chest.background.color=Color.white;
                        if (isHuangqizi)
                        {
                            chest.background.spriteName = "Gboxopen";
                        }
                        else
                        {
                            chest.background.spriteName = "boxopen";
                        }
                       
                    }
                    else
                    {
                        // A chest ready to claim takes the arrow and sets loopFlag to false. The
                        // arrow ends wherever the last branch in loop order put it, so a later
                        // unclaimed chest takes it over.
                        _jt.SetActive(true);
                        _jt.transform.position = chest.transform.position;
                        loopFlag = false;
                        chest.isEnabled = (true);
                        PCustomDataType.PAdventureInfo tmp = info;
                        chest.onClick = (GameObject obj) =>
                        { OpenChest(tmp); ;};

                        if (isHuangqizi)
                        {
                            chest.background.spriteName = "gboxclose2";
                        }
                        else
                        {
                            chest.background.spriteName = "boxclose2";
                        }
                    }
                }
            }

            // The view only scrolls when some branch in this pass placed the arrow.
            if (_jt.activeSelf)
            {
                CenterOn(_jt.transform);
            }

            if (UpdateCallback != null)
            {
                UpdateCallback();
                UpdateCallback = null;
            }
        }

        /// <summary>
        /// When HP is zero the button label switches to the reset text; any other HP keeps the
        /// recover text. The bar is the ratio of the two values, for example 45/100 sets 0.45.
        /// </summary>
        public void UpdateHp()
        {
            if (lab_addLife)
            {
                lab_addLife.text = LanguageManager.GetWord("AdventureMainView_700");
                // If either price record is missing, both are looked up again so the prompts have
                // data.
                if (addlife==null||resetlife==null)
                {
                     addlife = BaseDataMgr.instance.GetDataById<SysPriceVo>(4908);
                     resetlife = BaseDataMgr.instance.GetDataById<SysPriceVo>(4909);
                }
                if (Singleton<AdventureMode>.Instance.CurHp == 0)
                {
                    lab_addLife.text = LanguageManager.GetWord("AdventureMainView_800");
                }
                else if (Singleton<AdventureMode>.Instance.CurHp < MeVo.instance.Hp)
                {
                    lab_addLife.text = LanguageManager.GetWord("AdventureMainView_700");

                }
            }

            labCurHp.text = Singleton<AdventureMode>.Instance.CurHp + "/" + MeVo.instance.Hp;
            hpBar.value = ((float)Singleton<AdventureMode>.Instance.CurHp / ((float)MeVo.instance.Hp));
        }



        /// <summary>
        /// tPos is the world midpoint of the two panel corners. The target's offset from that
        /// midpoint is measured in panel-local space and taken off the panel's local position,
        /// which puts the target at the center. The x value is clamped between a right bound at the
        /// midpoint and a left bound moved by the world span from s0 to s4 less the panel width. y
        /// and z are zeroed so the scroll is horizontal only, and SpringPanel animates the move
        /// with strength 8.
        /// </summary>
        private void CenterOn(Transform target, Vector3 panelL, Vector3 panelR)
        {
            if (target != null && mScrollView != null && mScrollView.panel != null)
            {
                Vector3 tPos = (panelL + panelR) * 0.5f;

                Transform panelTransform = mScrollView.panel.cachedTransform;

                Vector3 oriInPanel = panelTransform.InverseTransformPoint(target.position);

                Vector3 relativeToCenter = oriInPanel - panelTransform.InverseTransformPoint(tPos);

                GameObject Start = NGUITools.FindChild(scrollViewGrid, "s0");
                GameObject End = NGUITools.FindChild(scrollViewGrid, "s4");

                Vector3 targetPos = panelTransform.localPosition - relativeToCenter;

                Vector3 RightRestraint = mScrollView.panel.cachedTransform.parent.InverseTransformPoint(tPos);

                Vector3 LeftRestraint = mScrollView.panel.cachedTransform.parent.InverseTransformPoint(tPos - (End.transform.position - Start.transform.position) + (panelR - panelL));


                if (targetPos.x < LeftRestraint.x)
                {
                    targetPos = LeftRestraint;
                }
                if (targetPos.x > RightRestraint.x)
                {

                    targetPos = RightRestraint;
                }

                targetPos.y = 0f;
                targetPos.z = 0f;

                SpringPanel.Begin(mScrollView.panel.cachedGameObject, targetPos, 8f);
            }
        }

        /// <summary>
        /// worldCorners[0] is bottom-left and [2] is top-right. Recentering happens only when the
        /// target is within 0.1 of the left or right edge, or beyond it, so a target already well
        /// inside the view does not scroll.
        /// </summary>
        private void CenterOn(Transform target)
        {
            if (mScrollView != null && mScrollView.panel != null)
            {
                Vector3[] panelCorners = mScrollView.panel.worldCorners;
                Vector3 position = target.position;


                if (position.x <= panelCorners[0].x + 0.1f || position.x >= panelCorners[2].x - 0.1f)
                {
                    CenterOn(target, panelCorners[0], panelCorners[2]);
                }
            }
        }

        public void UpdateRemainTimeValue(UInt32 leftSecond)
        {
            if (_remainTimeLabel == null)
            {
                return;
            }
            if (leftSecond < 0)
            {
                leftSecond = 0;
            }

            // For 125 seconds this gives minute 2 and second 5, shown as "02:05". Minutes are not
            // wrapped at 60, so 3700 seconds shows "61:40".
            UInt32 minute = leftSecond / 60;
            string m = minute < 10 ? "0" + minute : "" + minute;


            UInt32 second = leftSecond % 60;
            string s = second < 10 ? "0" + second : "" + second;


            _remainTimeLabel.text = m + ":" + s;
        }

        #region control
        /// <summary>
        /// The preview shows while the chest is pressed and hides on release. The gold shown is the
        /// stage's gold_reward times AdventureMode.OldLevel, for example 20 × 35 = 700.
        /// </summary>
        private void ShowChest(GameObject obj, PCustomDataType.PAdventureInfo info, bool isPress)
        {
            if (!isPress)
            {
                _showChest.SetActive(false);
                return;
            }

            _goldText.text = (BaseDataMgr.instance.GetAdventure(info.adventureId).gold_reward * Singleton<AdventureMode>.Instance.OldLevel).ToString();
            _showChest.SetActive(true);
            _showChest.transform.position = obj.transform.position;

            Vector3 diff = Vector3.zero;
            UISprite background = NGUITools.FindInChild<UISprite>(_showChest, "background");
            // When the preview's local x is to the right of the parent origin, it shifts left by
            // its background width, so it opens toward the left of the chest.
            if (_showChest.transform.localPosition.x > 0)
            {
                diff.x = background.width;
            }
            _showChest.transform.localPosition -= diff;
        }

        /// <summary>
        /// The index and info are set before OpenView so that the details view has them when it
        /// opens.
        /// </summary>
        private void OpenPoints(PCustomDataType.PAdventureInfo info, int index)
        {
            Singleton<AdventureInfoView>.Instance.CurIndex = index;
            Singleton<AdventureInfoView>.Instance.PAdventureInfo = info;
            Singleton<AdventureInfoView>.Instance.OpenView();
        }

        private void OpenChest(PCustomDataType.PAdventureInfo info)
        {
            // Only the adventureId is sent; the chest sprites change on the next UpdateAdventures
            // pass.
            Singleton<AdventureMode>.Instance.ApplyAdventureReward(info.adventureId);
        }
        #endregion
    }
}
