/*
 * Shows the daily activity screen: left tabs pick an activity type, top sub-tabs pick a tab id,
 * and a liveness bar carries reward chests; the same screen hosts the week, find-back and
 * god-stone sub-views. Init finds the widgets and wires handlers. OpenView stores the requested
 * tab, and HandleAfterOpenView turns that left toggle on, which runs OnStateChange. OnStateChange
 * shows the right panels and rebuilds the rows from the sorted activity list. Update eases the
 * scroll bar toward the target the arrow buttons set and refreshes rows and red dots once a
 * second, while model events refresh the liveness bar, chests, coin label and row counters.
 */
using UnityEngine;
using System;
using com.game.module.test;
using com.game.module.Guide;
using com.game.data;
using System.Collections.Generic;
using com.game.manager;
using com.game.sound;
using com.game.Public.Confirm;
using com.game.module.Experience;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.Task;
using com.game.vo;
using Assets.Scripts.com.game.module.Week;
using System.Linq;
using Com.Game.Module.GoodsLimitsShop;
using FindBack;
using Com.Game.Module.LevelingPlace;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.consts;
using Assets.Scripts.com.game.module.RedTower;
using com.game;
using Com.Game;
using com.game.module.effect;
using com.game.cmd;
using Com.Game.Utils;
using com.game.module.Mall;
using com.game.module.siege;
using XLua;

/// <summary>
/// Marks the class for XLua hotfix patching with the stateless flag.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class ExperienceView : BaseView<ExperienceView>
{
    /// <summary>
    /// Rows currently shown. OnStateChange rebuilds it, Update ticks it, and the event handlers
    /// search it by activity id.
    /// </summary>
    public List<ExperienceItem> items;

    UIScrollView _itemsScrollview;
    GameObject itemModel;
    public UIToggle togRCHD;
    public UIToggle togJJKQ;
    public UIToggle togWeek;
    public UIToggle togWildBoss;
    public UIToggle togFindBack;
    public UIToggle togGodStone;
    /// <summary>
    /// Full activity list, sorted once in Init. Every tab switch filters it by tab id, type and
    /// open level.
    /// </summary>
    List<SysDailyActivityVo> datas;
    UIGrid grid;
    /// <summary>
    /// Largest liveness threshold: the unikey of the last liveness table entry. It serves as the
    /// slider maximum and as the scale for chest positions.
    /// </summary>
    int allLivenessNum;

    UISlider slider;
    UILabel LabMoneyValue;
    UILabel labActive;
    GameObject none;
    private GameObject tips1;
    private GameObject tips_findback;
    private GameObject tips_stone;
    #region arrow
    private UIScrollView scrollView;
    private UIScrollBar scrollBar;
    private Button leftArrowBtn;
    private Button rightArrowBtn;
    /// <summary>
    /// Target value that Update eases the scroll bar toward while NeedTween is set.
    /// </summary>
    private float scrollBarValue;
    #endregion
    /// <summary>
    /// Set once a tab switch has produced at least one row, or has been accepted as empty.
    /// </summary>
    bool isInit;
    GameObject goActivitys;
    UILabel labelTitle;

    /// <summary>
    /// Top sub-tab toggles. Index 0 is child "2" and index 1 is child "1"; the name of the chosen
    /// one is parsed as the tab id.
    /// </summary>
    List<UIToggle> toggles;

    GameObject panelTop;
    GameObject bg1;
    GameObject drag;
    GameObject drag1;
    GameObject liveness;
    /// <summary>
    /// Second list ("right1"), used when the liveness panel is hidden. _itemsScrollview is the
    /// "right" list used with it.
    /// </summary>
    UIScrollView _itemsScrollv;
    UIToggle current;
    /// <summary>
    /// Stored by OpenView before the base open, so that HandleAfterOpenView knows which left toggle
    /// to turn on.
    /// </summary>
    private ExperienceViewType openViewType;

    public override string url
    {
        get
        {
            return "UI/Experience/ExperienceView.assetbundle";
        }
    }
    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }
    public override bool IsShowMoney
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Chest objects keyed by their liveness threshold, written each time a chest's look is
    /// refreshed.
    /// </summary>
    Dictionary<uint, GameObject> m_EffectList;

    bool firstOpen;
    /// <summary>
    /// Liveness table, loaded lazily by BoxToIndex and then reused.
    /// </summary>
    List<SysLivenessVo> m_lsList;
    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = onCloseClick;
        _itemsScrollview = FindInChild<UIScrollView>("activitys/right");

        items = new List<ExperienceItem>();
        datas = ExperienceMode.Instance.GetActList();
        // Sorted once here. Each rebuild walks this order, so rows within a pass keep the
        // SortCompare order.
        datas.Sort(ExperienceMode.Instance.SortCompare);

        none = FindChild("activitys/none");
        grid = FindInChild<UIGrid>("activitys/right/Grid");
        // After every grid reposition, the scroll view resets so a rebuilt list starts from its
        // beginning.
        grid.onReposition = _itemsScrollview.ResetPosition;

        // Row template. Clones are added to the grid and named by their slot index.
        itemModel = FindChild("activitys/right/Grid/0");

        togRCHD = FindInChild<UIToggle>("left/ckb_rchd");
        togJJKQ = FindInChild<UIToggle>("left/ckb_jjkq");
        togWeek = FindInChild<UIToggle>("left/ckb_week");
        togWildBoss = FindInChild<UIToggle>("left/ckb_wildBoss");
        togFindBack = FindInChild<UIToggle>("left/ckb_findback");
        togGodStone = FindInChild<UIToggle>("left/ckb_stone");
        togGodStone.SetActive(GameConfig.isFuncOpen((int)IdTable.EFunction.eGodStone));

        tips_stone = togGodStone.FindChild("tips");

        toggles = new List<UIToggle>();
        // Counts down, so "2" lands at index 0 and "1" at index 1; 2 - i gives the index of the
        // toggle just added.
        for (int i = 2; i >= 1; i--)
        {
            toggles.Add(FindInChild<UIToggle>("panelTop/scrollview/grid/" + i));
            toggles[2 - i].onStateChange = onToggleChangedHandler;
        }

        // The first sub-tab is current by default, so tab 2 is used until the player picks another
        // sub-tab.
        current = toggles[0];

        tips1 = FindChild("left/ckb_rchd/tips");
        tips1.SetActive(false);
        tips_findback = FindChild("left/ckb_findback/tips");
        // All six left toggles share one handler, which tells them apart through UIToggle.current.
        togRCHD.onStateChange = togJJKQ.onStateChange = togWeek.onStateChange = togWildBoss.onStateChange = togFindBack.onStateChange = togGodStone.onStateChange = OnStateChange;

        List<SysLivenessVo> lsList = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
        // Example: if the last entry's unikey is 100 and current liveness is 40, the slider below
        // shows 0.4.
        allLivenessNum = (int)lsList[lsList.Count - 1].unikey;

        slider = FindInChild<UISlider>("activitys/liveness/SliderScroll View/slider");
        slider.value = (float)ExperienceMode.Instance.CurLivenessValue / allLivenessNum;
        LabMoneyValue = FindInChild<UILabel>("activitys/liveness/moneyValue");
        labActive = FindInChild<UILabel>("activitys/liveness/active");
        labActive.text = string.Format(LanguageManager.GetWord("ExperienceView_200"), ExperienceMode.Instance.CurLivenessValue);
        LabMoneyValue.text = MeVo.instance.livenessCoin.ToString();
        FindInChild<Button>("activitys/liveness/join").onClick = (obj) =>
        {
            MallShopView.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.LivenessShop);
        };

        scrollView = FindInChild<UIScrollView>("activitys/right");
        // A drag cancels any arrow tween so Update does not pull against the player's drag, and it
        // refreshes the arrows.
        scrollView.onDragProcess = (delta) =>
        {
            NeedTween = false;
            UpdateArrow();
        };
        scrollBar = FindInChild<UIScrollBar>("activitys/arrow");
        leftArrowBtn = FindInChild<Button>("activitys/arrow/btn_prev");
        leftArrowBtn.onClick = OnPrevClick;
        rightArrowBtn = FindInChild<Button>("activitys/arrow/btn_next");
        rightArrowBtn.onClick = OnNextClick;
        // Starts the target at the bar's current value, so Update has nothing to tween yet.
        scrollBarValue = scrollBar.value;

        // First placement: the chest template is child "0", and the pass renames it and its clones
        // to their thresholds.
        RetSetLivenessReward(true);

        UpdateArrow();

        goActivitys = FindChild("activitys");

        GameObject goWeek = FindChild("week");
        goWeek.SetActive(false);
        // The week sub-view uses this hidden child as its root until the week tab opens it. The
        // find-back and god-stone sub-views are given their roots the same way below.
        WeekView.Instance.gameObject = goWeek;

        labelTitle = FindInChild<UILabel>("bg/biaoti/label");
        // Under this config flag the wild-boss tab is hidden.
        if (GameConfig.IS_BANSHU)
        {
            togWildBoss.SetActive(false);
        }
        panelTop = FindChild("panelTop");
        bg1 = FindChild("activitys/bg/bg1");
        drag = FindChild("activitys/drag");
        drag1 = FindChild("activitys/drag1");
        liveness = FindChild("activitys/liveness");
        _itemsScrollv = FindInChild<UIScrollView>("activitys/right1");
        FindBackView.Instance.gameObject = FindChild("findback");
        GodStoneView.Instance.gameObject = FindChild("godstone");
    }


    protected override void HandleAfterOpenView()
    {
        // Asks for the counters of daily dungeons 136 and 137. The answers come back through
        // DataUpdatedWithParam with codes 3 and 4.
        getDailyDungeonTimes(136);
        getDailyDungeonTimes(137);
        SiegeMode.Instance.RefreshActState();
        // Turning a toggle on fires OnStateChange, which builds the content for that tab.
        switch (openViewType)
        {
            case ExperienceViewType.RCHD:
                togRCHD.value = true;
                break;
            case ExperienceViewType.JJKQ:
                togJJKQ.value = true;
                break;
            case ExperienceViewType.Week:
                togWeek.value = true;
                break;
            case ExperienceViewType.WILDBOSS:
                togWildBoss.value = true;
                break;
            case ExperienceViewType.FINDBACK:
                togFindBack.value = true;
                break;
            case ExperienceViewType.Stone:
                togGodStone.value = true;
                break;
        }
    }


    public void OpenView(ExperienceViewType type= ExperienceViewType.RCHD)
    {
        openViewType = type;
        base.OpenView();
    }
    /// <summary>
    /// Reads the dungeon row, takes its first map, and requests info for that map's subtype.
    /// </summary>
    void getDailyDungeonTimes(uint id)
    {
        SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
        SysMapVo mapvo = BaseDataMgr.instance.GetMapVo(vo.map_id[0]);
        DailyDungeonControl.Instance.GetInfo((uint)mapvo.subtype);
    }

    /// <summary>
    /// Moves the target back one row. The step is 1/(itemCount-4); with 9 rows the step is 0.2, so
    /// a bar at 0.3 gets a target of 0.1. The result is clamped at 0, and Update performs the
    /// motion.
    /// </summary>
    void OnPrevClick(GameObject go)
    {
        scrollBarValue = scrollBar.value - (1 / (float)(itemCount - 4));
        if (scrollBarValue < 0)
        {
            scrollBarValue = 0;
        }
        NeedTween = true;
    }

    /// <summary>
    /// Mirror of OnPrevClick: steps forward one row and clamps at 1.
    /// </summary>
    void OnNextClick(GameObject go)
    {
        scrollBarValue = scrollBar.value + (1 / (float)(itemCount - 4));
        if (scrollBarValue > 1)
        {
            scrollBarValue = 1;
        }
        NeedTween = true;
    }

    /// <summary>
    /// Arrows show only with more than 4 rows. With 10 rows, the left arrow shows when the value is
    /// above 0.1 and the right arrow when it is below 0.9.
    /// </summary>
    void UpdateArrow()
    {
        leftArrowBtn.SetActive(itemCount > 4&&scrollBar.value > 1 / (float)itemCount);
        rightArrowBtn.SetActive(itemCount > 4 && scrollBar.value < 1 - 1 / (float)itemCount);
    }

    /// <summary>
    /// Lays the chests along the slider. With a background width of 600, panelWidth is 1000 and
    /// barStart is -500, so a chest at 50 of 100 sits at x = -500 + 1000*0.5*0.9 - 30 = -80.
    /// </summary>
    void RetSetLivenessReward(bool isFirst)
    {
        GameObject item = null;
        List<SysLivenessVo> lsList = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>(); ;
        float panelWidth = slider.backgroundWidget.width / 0.6F;
        float barStart = -panelWidth * 0.5F;
        for (int i =0; i < lsList.Count; i++)
        {
            SysLivenessVo vo = lsList[i];
            // After the first run the chests carry their threshold as their name, so they are
            // found by unikey. A missing one is cloned from the previous chest.
            if (isFirst && item == null)
            {
                item = FindChild("activitys/liveness/SliderScroll View/slider/items/0");
            }
            else
            {
              GameObject o = FindChild("activitys/liveness/SliderScroll View/slider/items/" + vo.unikey);
                if (o == null)
                {
                    item = NGUITools.AddChild(item.transform.parent.gameObject, item);
                }
                else
                {
                    item = o;
                  ;
                }
            }


            // The name must be the threshold: later calls look chests up by it, and
            // SetRewardEffect and OnClickReward parse it back as a number.
            item.name = vo.unikey.ToString();
            UILabel label = NGUITools.FindInChild<UILabel>(item, "label");
            label.text = string.Format("{0}", vo.unikey + LanguageManager.GetWord("ExperienceView_100"));
            Vector3 localPosition = item.transform.localPosition;
            localPosition.x = barStart + panelWidth * (vo.unikey / (float)allLivenessNum) * 0.9f -30;
            item.transform.localPosition = localPosition;
            item.transform.localScale = new Vector3(1.2f,1.2f,1.0f);
           
            // Sets the chest's art, pulse effect and click handler from the current liveness and
            // the claimed rewards.
            SetRewardEffect(item);
           
            // Runs after SetRewardEffect, so chests not yet reached get the tips popup instead of
            // the not-reached message that was set there.
            if (vo.unikey > ExperienceMode.Instance.CurLivenessValue)
            {           
                NGUITools.FindInChild<Button>(item).onClick = (e) => {
                        HuoYueTipsView.Instance.OpenView(vo);
                };
            }
        }
    }

    /// <summary>
    /// 界面关闭之前处理
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        // Closes the three hosted sub-views. If task reward 6 is pending, the love task view opens
        // after this screen.
        base.HandleBeforeCloseView();
        WeekView.Instance.CloseView();
        GodStoneView.Instance.CloseView();
        FindBackView.Instance.CloseView();
        if (TaskModel.Instance.rewardsId.Contains((byte)6))
        {
            TaskLoveView.Instance.OpenView();
        }
    }
    /// <summary>
    /// Position of a threshold in the liveness table. Returns 0 when it is not found.
    /// </summary>
    int BoxToIndex(int name)
    {

        if (m_lsList == null)
        {
            m_lsList = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
        }
        for (int i = 0; i < m_lsList.Count; i++)
        {
            if (m_lsList[i].unikey == name)  return i;
        }
        return 0; 
    }
    /// <summary>
    /// Chooses the chest art and effect. A chest is live when its threshold is reached and its
    /// reward is not yet in RewardInfo.
    /// </summary>
    void SetRewardEffect(GameObject ic)
    {
        ///红色特效 进度条上
        if(m_EffectList == null)
        {
            m_EffectList = new Dictionary<uint, GameObject>();
        }
        if (ic == null) return;
        ushort id = ushort.Parse(ic.name);
        bool showEffect = (id <= ExperienceMode.Instance.CurLivenessValue) && (!ExperienceMode.Instance.RewardInfo.ContainsKey(id));
        int index = BoxToIndex(id);
        UISprite sp = NGUITools.FindInChild<UISprite>(ic,"icon");
        if (ExperienceMode.Instance.RewardInfo.ContainsKey(id)) {
            // Pairs of chests share one box art that grows 5 per pair. An unclaimed chest at index
            // 3 uses fb_box2 at 58x48; a claimed one adds the "_2" suffix on a 62x54 base.
            sp.spriteName = "fb_box" + (index / 2+1) + "_2";
            sp.width = 62+index/2 * 5;
            sp.height = 54 + index / 2 * 5;
        }
        else
        {
            sp.spriteName = "fb_box" + (index / 2 + 1);
            sp.width = 53+index / 2 * 5;
            sp.height = 43 + index / 2 * 5;
        }
        m_EffectList[id] = ic;
        GameObject eff = NGUITools.FindChild(ic.gameObject, "r_effect");
        // Reuses an existing effect child. The effect asset is loaded only when a chest needs it
        // and has none.
        if (eff != null)
        {
            eff.SetActive(showEffect);
        }
        else if(showEffect)
        {
            string url = UrlUtils.GetUIEffectUrl("30018");
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject obj)
            {
                // The load finishes later, so the callback stops if the view has closed. It checks
                // again for an effect that another call may have added in the meantime.
                if (!IsOpened) return;
                eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                if (eff != null)
                {
                    eff.SetActive(showEffect);
                }
                else if (obj != null)
                {
                    eff = UnityEngine.Object.Instantiate(obj) as GameObject;
                    CommonEffectControler.DoGameObject(eff, url);
                    // Kept hidden while it is configured. Visibility is computed again at the end,
                    // because liveness or rewards may have changed during the load.
                    eff.SetActive(false);

                    Vector3 pos = eff.transform.localScale;
                    NGUITools.SetLayer(eff, LayerMask.NameToLayer("UIEffect"));
                    eff.transform.parent = ic.transform;
                    eff.transform.localPosition = new Vector3(-2.72f,32.52f,0);
                    eff.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
                    eff.transform.localEulerAngles = Vector3.zero;

                    eff.GetComponentInChildren<Animator>().enabled = false;
                    ParticleSystem[] list = eff.GetComponentsInChildren<ParticleSystem>(true);
                    foreach (var it in list)
                    {
                        // Shrinks the particles and slows them down to fit the chest at UI scale.
                        it.startSize /= 2;
                        it.startSpeed /= 200;
                    }
                    bool showEffectk = (id <= ExperienceMode.Instance.CurLivenessValue) && (!ExperienceMode.Instance.RewardInfo.ContainsKey(id));
                    eff.SetActive(showEffectk);
                    eff.name = "r_effect";
                }
            }, null, true, true);
        }
        //动画
        UISprite iconSprite = NGUITools.FindInChild<UISprite>(ic.gameObject, "icon");
        TweenScale ts = iconSprite.gameObject.GetComponent<TweenScale>();
        TweenPlay tp = iconSprite.gameObject.GetComponent<TweenPlay>();
        // Adds the tween components only when they are missing, so repeated refreshes do not stack
        // them.
        if (ts == null || tp == null)
        {
            ts = iconSprite.gameObject.AddComponent<TweenScale>().GetComponent<TweenScale>();
            tp = iconSprite.gameObject.AddComponent<TweenPlay>().GetComponent<TweenPlay>();
        }

        SetTweenInfo(ts, tp);
        // A live chest pulses and claims its reward when clicked. Any other chest is frozen at
        // scale 1.4 and shows a message when clicked.
        if (showEffect)
        {
            tp.PlayForward();
            NGUITools.FindInChild<Button>(ic).onClick = OnClickReward;
        }
        else
        {
            if (tp.mTweens.Count != 0)
            {
                tp.Pause();
            }
            iconSprite.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            NGUITools.FindInChild<Button>(ic).onClick = (o) => {
                MessageManager.Show(LanguageManager.GetWord("ExperienceView_700"));
            };
        }
    }

    /// <summary>
    /// Pulses the icon between 1.4 and 1.6 scale every 0.5 seconds, ping-pong.
    /// </summary>
    void SetTweenInfo(TweenScale tsc, TweenPlay tpl)
    {
        tsc.from = new Vector3(1.4f, 1.4f, 1.4f);
        tsc.to = new Vector3(1.6f, 1.6f, 1.6f);
        tsc.duration = 0.5f;
        tsc.style = UITweener.Style.PingPong;
        tpl.style = UITweener.Style.PingPong;
    }

    void OnClickReward(GameObject obj)
    {
        // The clicked object's name is parsed as the threshold and sent as the claim request.
        ExperienceControl.Instance.GetReward(ushort.Parse(obj.name));
    }

    /// <summary>
    /// The tab id comes from the current top sub-tab. Only toggles turning on do any work.
    /// </summary>
    void OnStateChange(bool state)
    {
        tab = uint.Parse(current.name);
        if (state)
        {
            // Maps the left toggles to activity types: daily 1, JJKQ 3, week 4, wild boss 5,
            // find-back 6, god stone 7. Type 1 is also the fallback.
            int type = 1;
            if (UIToggle.current == togRCHD)
            {
                type = 1;
            }
            else if (UIToggle.current == togJJKQ)
            {
                type = 3;
            }
            else if (UIToggle.current == togWeek)
            {
                type = 4;
            }
            else if (UIToggle.current == togWildBoss)
            {
                type = 5;
            }
            else if (UIToggle.current == togFindBack)
            {
                type = 6;
            }
            else if (UIToggle.current == togGodStone)
            {
                type = 7;
            }
            lasttype = type;
            // Resets every panel to the default state and closes the sub-views; the branch below
            // then hides what its type does not use.
            goActivitys.SetActive(false);
            WeekView.Instance.CloseView();
            GodStoneView.Instance.CloseView();
            panelTop.SetActive(true);
            bg1.SetActive(true);
            drag.SetActive(true);
            drag1.SetActive(true);
            liveness.SetActive(true);
            _itemsScrollv.gameObject.SetActive(true);
            _itemsScrollview.gameObject.SetActive(true);
            FindBackView.Instance.CloseView();
            // Daily tab: the "right" list with the top sub-tabs and the liveness bar, with chests
            // placed again.
            if (type < 3)
            {
                goActivitys.SetActive(true);
                bg1.SetActive(false);
                drag1.SetActive(false);
                _itemsScrollv.gameObject.SetActive(false);
                labelTitle.text = LanguageManager.GetWord("ExperienceView_300");
                RetSetLivenessReward(false);
            }
            else if (type == 3)
            {
                goActivitys.SetActive(true);
                panelTop.SetActive(false);
                drag.SetActive(false);
                liveness.SetActive(false);
                _itemsScrollview.gameObject.SetActive(false);
                labelTitle.text = LanguageManager.GetWord("ExperienceView_300");
            }
            else if (type == 4)
            {
                panelTop.SetActive(false);
                WeekView.Instance.OpenView();
                labelTitle.text = LanguageManager.GetWord("ExperienceView_400");
            }
            else if (type == 5)
            {
                panelTop.SetActive(false);
                labelTitle.text = LanguageManager.GetWord("ExperienceView_500");
            }
            else if (type == 6)
            {
                panelTop.SetActive(false);
                labelTitle.text = LanguageManager.GetWord("ExperienceView_900");
                FindBackView.Instance.OpenView();
            }
            else if (type == 7)
            {
                panelTop.SetActive(false);
                labelTitle.text = LanguageManager.GetWord("ExperienceView_1000");
                GodStoneView.Instance.OpenView();
                ExperienceControl.Instance.GetGodStoneInfo();
            }

            int index = 0;
            itemCount = 0;
            items.Clear();

            // The active panel decides which grid and template the rebuild uses.
            if (liveness.activeSelf)
            {
                grid = FindInChild<UIGrid>("activitys/right/Grid");
                itemModel = FindChild("activitys/right/Grid/0");
            }
            else
            {
                grid = FindInChild<UIGrid>("activitys/right1/Grid");
                itemModel = FindChild("activitys/right1/Grid/0");
            }

            // First pass. It keeps rows in this tab whose level is met and whose type matches,
            // plus any locked row of the tab on JJKQ. An entry outside the tab hides the slot at
            // the current index, and once the data runs out the leftover slots are hidden.
            for (int i = 0; i < datas.Count || index < grid.transform.childCount; i++)
            {
                if (i < datas.Count && datas[i].tab.Contains(tab))
                {
                    SysDailyActivityVo activityVo = datas[i];
                    int _openLimit = OpenLevelLimitManager.GetOpenLevel(activityVo.id);
                    if ((_openLimit <= MeVo.instance.Level && activityVo.type == type) || (_openLimit > MeVo.instance.Level && type == 3))
                    {
                        GameObject itemObj = NGUITools.FindChild(grid.gameObject, index.ToString());
                        if (itemObj == null)
                        {
                            itemObj = NGUITools.AddChild(grid.gameObject, itemModel);
                            itemObj.name = index.ToString();
                        }
                        itemObj.SetActive(true);
                        ExperienceItem item = new ExperienceItem(datas[i], itemObj);

                        items.Add(item);
                        index++;
                        itemCount++;
                    }
                }
                else if (index < grid.transform.childCount)
                {
                    NGUITools.FindChild(grid.gameObject, index.ToString()).SetActive(false);
                    index++;
                }
            }

            // Second pass: locked rows of this type follow the open ones, with the join button
            // hidden and the required level shown. The index already equals the child count here,
            // so each row becomes a new clone at the end.
            for (int i = 0; i < datas.Count || index < grid.transform.childCount; i++)
            {
                if (i < datas.Count && datas[i].tab.Contains(tab))
                {
                    SysDailyActivityVo activityVo = datas[i];
                    int _openLimit = OpenLevelLimitManager.GetOpenLevel(activityVo.id);
                    if ((_openLimit > MeVo.instance.Level && activityVo.type == type))
                    {
                        GameObject itemObj = NGUITools.FindChild(grid.gameObject, index.ToString());
                        if (itemObj == null)
                        {
                            itemObj = NGUITools.AddChild(grid.gameObject, itemModel);
                            itemObj.name = index.ToString();
                        }
                        itemObj.SetActive(true);
                        ExperienceItem item = new ExperienceItem(datas[i], itemObj);
                        item.btnUc.SetActive(false);

                        NGUITools.SetActive(item.lvl, true);
                        item.lvl.text = VoUtils.GetLevelString((uint)OpenLevelLimitManager.GetOpenLevel(activityVo.id))[0] + LanguageManager.GetWord("ExperienceView_1200");
                        items.Add(item);
                        index++;
                        itemCount++;
                    }
                }
                else if (index < grid.transform.childCount)
                {
                    NGUITools.FindChild(grid.gameObject, index.ToString()).SetActive(false);
                    index++;
                }
            }
            // The "none" hint shows when no row was built.
            none.SetActive(items.Count == 0);
            grid.Reposition();
            UpdateArrow();
            // Resetting the timer makes the next Update refresh the new rows at once.
            updateTime = 0;
            // If the very first tab shows nothing and is type 2, the view switches to JJKQ;
            // otherwise an empty result is accepted.
            if (itemCount > 0)
            {
                isInit = true;
            }
            else if (!isInit)
            {
                if (type == 2)
                {
                    togJJKQ.value = true;
                }
                else
                {
                    isInit = true;
                }
            }
        }
    }

    public override void Clear()
    {
        base.Clear();
        // Also clears the hosted week sub-view.
        WeekView.Instance.Clear();
    }
    void onCloseClick(GameObject go)
    {
        // The limited shop opens at most once, and only when both flags are set. isOpenLogview is
        // reset on every close.
        if (GoodsLimitsShopMode.Instance.canShow && ExperienceMode.Instance.isOpenLogview)
        {
            GoodsLimitsShopView.Instance.OpenView();
            GoodsLimitsShopMode.Instance.canShow = false;
        }
        ExperienceMode.Instance.isOpenLogview = false;
        CloseView();
    }

    /// <summary>
    /// 更新时候使用
    /// </summary>

    float updateTime;
    /// <summary>
    /// Most recent left-tab type chosen in OnStateChange.
    /// </summary>
    int lasttype = 1;
    const int SPEED = 1000;
    /// <summary>
    /// Tab id parsed from the current top sub-tab; an activity shows when its tab list contains it.
    /// </summary>
    uint tab;

    bool NeedTween;

    /// <summary>
    /// Counts the rows built in both passes. It sets the arrow step size and whether the arrows
    /// show.
    /// </summary>
    int itemCount; //活跃个数

    /// <summary>
    /// Each frame the bar moves by diff*deltaTime*20, about a third of the gap at 60 fps, and snaps
    /// once within 0.001. Once a second the rows and red dots refresh.
    /// </summary>
    public override void Update()
    {
        if (scrollBarValue != scrollBar.value && NeedTween)
        {
            float val = scrollBarValue - scrollBar.value;
            if (Math.Abs(val) < 0.001f)
            {
                scrollBar.value = scrollBarValue;
                NeedTween = false;
            }
            else
            {
                scrollBar.value += val * Time.deltaTime * 20;
            }
            UpdateArrow();
        }
        if (Time.time > updateTime)
        {
            foreach (ExperienceItem item in items)
            {
                item.Update();
            }
            //把红点提示放在上面
            tips1.SetActive(ExperienceMode.Instance.IsShowTips);
            tips_stone.SetActive(ExperienceMode.Instance.IsShowStoneTips);
            tips_findback.SetActive(ExperienceMode.Instance.isshowFindBackTips);
            updateTime = Time.time + 1;
        }
    }

    /// <summary>
    /// Orders rows by the world y of their check mark, highest first.
    /// </summary>
    private int SortCenterX(ExperienceItem l, ExperienceItem r)
    {
        if (l.gou.transform.position.y < r.gou.transform.position.y)
        {
            return 1;
        }
        else if (l.gou.transform.position.y > r.gou.transform.position.y)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    public void ItemOnClick(ExperienceItem item)
    {
        int id = item.id;
        ExperienceMode.Instance.OpenExperieItem(item.id);
    }

    /// <summary>
    /// n counts the rows above the item. With 2 or fewer above, the callback runs without
    /// scrolling.
    /// </summary>
    public void CenterOnItem(ExperienceItem item, SpringPanel.OnFinished onFinished)
    {
        int n = 0;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].item.transform.localPosition.y > item.item.transform.localPosition.y)
            {
                n++;
            }
        }
        List<ExperienceItem> l = new List<ExperienceItem>();
        for (int i = 0; i < items.Count; i++)
        {
            l.Add(items[i]);
        }
        l.Sort(SortCenterX);



        if (n <= 2)
        {
            onFinished();
            return;
        }

        // Near the end, the target becomes the third row from the bottom so the panel does not
        // scroll past the last rows. With 10 rows, n = 9 gives l[7].
        if (n >= items.Count - 2)
        {
            item = l[items.Count - 3];
        }
        // Offset from the panel's center to the item, in panel space, with locked axes zeroed. The
        // spring then moves by that offset with strength 8.
        Vector3[] corners = scrollView.panel.worldCorners;
        Vector3 vector = (corners[2] + corners[0]) * 0.5f;
        Transform cachedTransform = scrollView.panel.cachedTransform;
        Vector3 a = cachedTransform.InverseTransformPoint(item.gou.transform.position);
        Vector3 b = cachedTransform.InverseTransformPoint(vector);
        Vector3 v = a - b;
        if (!scrollView.canMoveHorizontally)
        {
            v.x = 0;
        }
        if (!scrollView.canMoveVertically)
        {
            v.y = 0;
        }
        v.z = 0;
        //目标点左右位置为停在中间
        SpringPanel.Begin(scrollView.panel.cachedGameObject, cachedTransform.localPosition - v, 8).onFinished = onFinished;
    }

    void DataUpdatedWithParam(object sender, int code, object param)
    {
        // Daily dungeon code 3 updates activity 136 and code 4 updates activity 137, with the
        // remaining count as the parameter.
        if (sender == DailyDungeonMode.Instance)
        {
            if (code == 3)
            {
                updateDailyDungeonTimes(136, (uint)param);
            }
            else if (code == 4)
            {
                updateDailyDungeonTimes(137, (uint)param);
            }
        }
        else if (sender == RedTowerMode.Instance)
        {
            // The red tower parameter is an array: [0] is the state and [1] the end time, applied
            // to activity 189.
            if (code == RedTowerMode.Instance.UPDATE_INFO)
            {
                uint[] t = param as uint[];
                foreach (ExperienceItem ei in items)
                {
                    if (ei.id == 189)
                    {
                        ei.curState = (byte)t[0];
                        ei.time_end = (int)t[1];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pushes the remaining count to every row with the given activity id.
    /// </summary>
    void updateDailyDungeonTimes(int id, uint remain)
    {
        foreach (ExperienceItem ei in items)
        {
            if (ei.id == id)
            {
                ei.SetRemain(remain);
            }
        }
    }
    public override void RegisterUpdateHandler()
    {
        // Must match CancelUpdateHandler exactly, or handlers stay attached to the singleton
        // models after close.
        ExperienceMode.Instance.dataUpdated += Instance_dataUpdated;
        DailyDungeonMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        RedTowerMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        LevelingPlaceMode.Instance.dataUpdated += DataUpdatedLevelingPlace;



    }
    public override void CancelUpdateHandler()
    {
        ExperienceMode.Instance.dataUpdated -= Instance_dataUpdated;
        DailyDungeonMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        RedTowerMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        LevelingPlaceMode.Instance.dataUpdated -= DataUpdatedLevelingPlace;
    }

    void Instance_dataUpdated(object sender, int code)
    {
        // Code 2 means liveness changed: it updates the bar, the label, each row and the chest
        // layout.
        if (code == 2)
        {
            slider.value = (float)ExperienceMode.Instance.CurLivenessValue / allLivenessNum;
            labActive.text = string.Format(LanguageManager.GetWord("ExperienceView_600"), ExperienceMode.Instance.CurLivenessValue);

            foreach (ExperienceItem item in items)
            {
                item.UpdateLiveness();
            }

            RetSetLivenessReward(false);
        }
        else if (code == 3)
        {
            // Code 3 means a reward was claimed and the claimed chest refreshes. While a guide is
            // open, the refresh waits until it closes plus 0.02 seconds.
            if (GuideView.Instance.IsOpened)
            {
                GuideScriptManager.Instance.GuideCloseCallBack = () =>
                {
                    vp_Timer.In(0.02f, delegate
                    {
                        SetRewardEffect(FindChild("activitys/liveness/SliderScroll View/slider/items/" + ExperienceMode.Instance.GetRewardId));
                    });
                };
            }
            else
            {
                SetRewardEffect(FindChild("activitys/liveness/SliderScroll View/slider/items/" + ExperienceMode.Instance.GetRewardId));
            }

        }
        else if (code == 4)
        {
            // Code 4 means the liveness coin balance changed.
            LabMoneyValue.text = MeVo.instance.livenessCoin.ToString();
        }
    }

    void onToggleChangedHandler(bool state)
    {
        if (state)
        {

            // UIToggle.current is the top sub-tab here, so no left-toggle check in OnStateChange
            // matches and the daily type 1 list is rebuilt for the new tab.
            current = UIToggle.current;
            OnStateChange(true);
        }
    }

    /// <summary>
    /// 龙城修炼中的70级
    /// </summary>
    void DataUpdatedLevelingPlace(object sender, int code)
    {
        // Finds activity 319 and rewrites its countdown as hh:mm:ss, or 00:00:00 when the
        // leveling-place model is absent.
        if (code == LevelingPlaceMode.Instance.UPDATE_CODE_LEVEL)
        {
            ExperienceItem item = items.Find(o => { return o.id == 319; });
            if (item != null)
            {
                string time = LevelingPlaceMode.Instance != null ? TimeUtil.GetTimeHhmmss(LevelingPlaceMode.Instance.Levelmsg.time) : "00:00:00";
                item.countdowntime.text = string.Format(LanguageManager.GetWord("LevelingPlace_100"), string.Empty, time);
            }
        }

    }
}
