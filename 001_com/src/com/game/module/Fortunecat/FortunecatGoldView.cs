/*
 * Runs the gold roulette panel: a wheel of eight multiplier segments, one-spin and ten-spin
 * buttons, a prize-pool counter and a scrolling win log. The view reads its state from the first
 * entry of FortunecatMode's m_LuckyGoldLoglist and sends spin requests through
 * FortunecatControl.Send_79_6. When FortunecatMode raises dataUpdated, code 5 refreshes the whole
 * panel. Code 6 carries a spin result, which either turns the arrow to the won segment or opens
 * FortunecatRewardView. The isPlaying flag is set when a spin is sent and cleared when its result
 * is shown, and it blocks new clicks in between. Most members first check an XLua DelegateBridge
 * field and, when it is set, hand the call to it and skip the C# body.
 */
namespace com.game.module.Fortunecat
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.effect;
    using com.game.module.Mall;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using com.game.sound;
    using com.game.utils;
    using Com.Game.Module;
    using Com.Game.Module.CommonNewItemsAlert;
    using Com.Game.Module.Manager;
    using com.game.manager;
    using com.game.module.effect;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// Each member below that has a matching static DelegateBridge field checks it first. A
    /// non-null bridge replaces the C# body for that call.
    /// </summary>
    public class FortunecatGoldView : BaseView<FortunecatGoldView>
    {
        /// <summary>
        /// Receives the win log rows. Init hooks its onReposition so the scroll view re-measures
        /// whenever rows are laid out again.
        /// </summary>
        private UIScrollView scrollview;
        private UITable table;

        private Button btnchoice;
        private Button btnrule;
        private Button btn_one;
        private Button btn_ten;

        private UILabel tabledescitem;

        private UILabel texturedesc;
        private UILabel times;
        private UILabel lab_losttxt;
        private UILabel lab_losttxt2;
        private UILabel lan_onetxt;
        private UILabel lab_onedesc;
        private UILabel lab_onedesc2;
        private GameObject m_Onehhhd;
        private UISprite arrow;
        /// <summary>
        /// Rate labels of the active wheel items, in child order. UpdateTimeAndReward writes reward
        /// i into entry i, so the reward count must not exceed the number of active items.
        /// </summary>
        private List<UILabel> m_ratelist;
        private GameObject ratelistparent;
        private UITexture texture1;
        private UILabel choicedesc1;
        private UILabel choicedesc2;
        private GameObject m_effect;
        /// <summary>
        /// Snapshot of the roulette entry in use. The click handlers read its free, first-price and
        /// paid counters to choose which kind of spin to request.
        /// </summary>
        private PCustomDataType.PGoldRoulette m_CurGoldRoulette;
        private UILabel TimeValue;
        private UIToggle skipanim;
        /// <summary>
        /// Handle of the pool count-up coroutine, kept so CloseView can stop it.
        /// </summary>
        private CoroutineTask effectTask;
        private float lastUpdateDownCountTime = -1;


        private string str1;
        private string str2;
        private string str3;

        /// <summary>
        /// Background effect object that Bgasset re-parents and DestoryEffect destroys. It is
        /// public, so it is expected to be assigned from outside this class.
        /// </summary>
        public GameObject _effectBackgroundGo;
        /// <summary>
        /// Overlay panel shown briefly before the reward view opens after a multi-reward spin. Init
        /// hides it at start.
        /// </summary>
        public GameObject m_bgpanel;
        /// <summary>
        /// Written only by OnTypeChange, from the name of the toggle that was switched on.
        /// </summary>
        private byte type = 1;
        /// <summary>
        /// Number of wheel segments. With 360 degrees this gives 45 degrees per segment in
        /// TurnToIndex.
        /// </summary>
        private const int ITEM_NUM = 8;
        /// <summary>
        /// 3240 degrees is nine full turns, so the arrow spins nine times before it settles on the
        /// target segment.
        /// </summary>
        private const int TURN_ROTATION = 3240;
        /// <summary>
        /// True from the moment a spin request is sent until its result has been shown. While it is
        /// set, both spin buttons ignore clicks.
        /// </summary>
        private bool isPlaying = false;
        /// <summary>
        /// Pool value the counter label last animated to. UpdateLog and UpdateConditions compare it
        /// with the roulette's pool to decide whether to run a count-up.
        /// </summary>
        private uint m_CurPool;
        /// <summary>
        /// Effect object instantiated by CreateEffect. DesportEffect destroys it before a new one
        /// is made and when the view closes.
        /// </summary>
        private GameObject m_effectobj;

        /// <summary>
        /// XLua hotfix hooks, one per member. Each stays null unless a replacement has been
        /// injected, in which case the member forwards to it.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_get_waiting;
        private static DelegateBridge __Hotfix0_get_panelID;
        private static DelegateBridge __Hotfix0_get_isDestroy;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_Cost;
        private static DelegateBridge __Hotfix0_Cost1;
        private static DelegateBridge __Hotfix0_OnDivine;
        private static DelegateBridge __Hotfix0_OpenView;
        private static DelegateBridge __Hotfix0_CloseView;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
        private static DelegateBridge __Hotfix0_CancelUpdateHandler;
        private static DelegateBridge __Hotfix0_DataUpdated;
        private static DelegateBridge __Hotfix0_UpdateLog;
        private static DelegateBridge __Hotfix0_UpdateTimeAndReward;
        private static DelegateBridge __Hotfix0_Update;
        private static DelegateBridge __Hotfix0_GetDownCountStr;
        private static DelegateBridge __Hotfix0_TurnToIndex;
        private static DelegateBridge __Hotfix0_OnRotationEnd;
        private static DelegateBridge __Hotfix0_Bgasset;
        private static DelegateBridge __Hotfix0_DestoryEffect;
        private static DelegateBridge __Hotfix0_OnTypeChange;
        private static DelegateBridge __Hotfix0_bonous_poolEffect;
        private static DelegateBridge __Hotfix0_GetTime;
        private static DelegateBridge __Hotfix0_GetCountTime;
        private static DelegateBridge __Hotfix0_UpdateConditions;
        private static DelegateBridge __Hotfix0_CreateEffect;
        private static DelegateBridge __Hotfix0_DesportEffect;

        /// <summary>
        /// Places the panel on the middle layer unless a bridge overrides it.
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                DelegateBridge _gen_to_be_invoked = __Hotfix0_get_layerType;
                if (_gen_to_be_invoked != null)
                {
                    return _gen_to_be_invoked.__Gen_Delegate_Imp33(this);
                }

                return ViewLayer.MiddleLayer;
            }
        }

        public override bool waiting
        {
            get
            {
                DelegateBridge _gen_to_be_invoked = __Hotfix0_get_waiting;
                if (_gen_to_be_invoked != null)
                {
                    return _gen_to_be_invoked.__Gen_Delegate_Imp34(this);
                }

                return true;
            }
        }

        /// <summary>
        /// Panel id 389 is also passed to RulesView when the rules button is clicked, so the same
        /// value selects the rules text.
        /// </summary>
        public override int panelID
        {
            get
            {
                DelegateBridge _gen_to_be_invoked = __Hotfix0_get_panelID;
                if (_gen_to_be_invoked != null)
                {
                    return _gen_to_be_invoked.__Gen_Delegate_Imp57(this);
                }

                return 389;
            }
        }

        public override bool isDestroy
        {
            get
            {
                DelegateBridge _gen_to_be_invoked = __Hotfix0_get_isDestroy;
                if (_gen_to_be_invoked != null)
                {
                    return ((bool)_gen_to_be_invoked.__Gen_Delegate_Imp34(this));
                }

                return false;
            }
        }

        /// <summary>
        /// Looks up every widget by its path under the view's root and wires the button handlers.
        /// The paths must match the prefab hierarchy exactly, or the lookups come back empty.
        /// </summary>
        protected override void Init()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_Init;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            // The overlay panel is looked up here and hidden below, so it only shows when
            // DataUpdated turns it on.
            this.m_bgpanel = this.FindChild("bgpanel");
            this.choicedesc1 = this.FindInChild<UILabel>("choujiang/btn_choice/desc1");
            this.choicedesc2 = this.FindInChild<UILabel>("choujiang/btn_choice/desc2");
            // Filled in the item loop at the end of Init, one label for each active wheel child.
            this.m_ratelist = new List<UILabel>();
            this.scrollview = this.FindInChild<UIScrollView>("record/ScrollView");
            this.table = this.FindInChild<UITable>("record/ScrollView/Table");
            // Makes the scroll view reset its bounds whenever the log table repositions, so newly
            // added rows can be scrolled into view.
            this.table.onReposition += scrollview.ResetPosition;
            // Row "0" serves as the template for the log. UpdateLog finds rows by their index
            // name, so it reuses this row for entry 0 and clones it for every later index.
            this.tabledescitem = this.FindInChild<UILabel>("record/ScrollView/Table/0");
            this.tabledescitem.text = string.Empty;
            this.texture1 = this.FindInChild<UITexture>("bg/Texture1");
            this.texturedesc = this.FindInChild<UILabel>("bg/Label");
            this.lab_losttxt = this.FindInChild<UILabel>("bg/lab_txt");
            this.lab_losttxt2 = this.FindInChild<UILabel>("bg/lab_txt2");
            this.m_effect = FindChild("bg/effect");
            this.m_bgpanel.SetActive(false);
            this.skipanim = this.FindInChild<UIToggle>("choujiang/skipanim");
            this.btn_one = this.FindInChild<Button>("choujiang/btn_one");
            this.lan_onetxt = btn_one.FindInChild<UILabel>("lab_txt");
            this.lab_onedesc = this.btn_one.FindInChild<UILabel>("lab_desc");
            this.lab_onedesc2 = this.btn_one.FindInChild<UILabel>("label");
            this.m_Onehhhd = this.btn_one.FindChild("hhhd");
            this.btn_ten = this.FindInChild<Button>("choujiang/btn_ten");
            this.btnchoice = this.FindInChild<Button>("choujiang/btn_choice");
            // Single spin. It picks the first available kind of spin in the order free,
            // first-price, paid, and with none left it offers to open the mall.
            this.btn_one.onClick = (GameObject c) =>
            {
                // Ignores clicks while a spin result is still pending.
                if (this.isPlaying)
                {
                    return;
                }

                // A free spin is sent at once with mode 1 and no confirmation.
                if (this.m_CurGoldRoulette.freeTimes > 0)
                {
                    this.isPlaying = true;
                    Singleton<FortunecatControl>.Instance.Send_79_6(Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].id, 1);
                    return;
                }
                else if (this.m_CurGoldRoulette.firstTimes > 0)
                {
                    // The first-price cost uses Cost1 with the number of first-price spins already
                    // used (maxFirstTimes minus firstTimes). For example, with max 3 and 1 left,
                    // it passes 2.
                    string strTips = string.Format(LanguageManager.GetWord("FortunecatGoldView_3100"), this.Cost1((int)this.m_CurGoldRoulette.maxFirstTimes - (int)this.m_CurGoldRoulette.firstTimes, this.m_CurGoldRoulette.firstPriceList), StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)this.m_CurGoldRoulette.firstMoneyType));
                    // The alert key joins "GoldView", the roulette id and the money type, so each
                    // id and currency pair gets its own key. On confirm, OnDivine(1) sends the
                    // spin and sets isPlaying.
                    ConfirmMgr.Instance.ShowCommonAlert2(strTips, "GoldView" + this.m_CurGoldRoulette.id + this.m_CurGoldRoulette.firstMoneyType, delegate
                    {
                        OnDivine(1);
                    }, string.Empty, null, string.Empty);
                    return;
                }
                else if (this.m_CurGoldRoulette.times > 0)
                {
                    // A paid spin is priced with Cost, using the number of paid spins already used
                    // (maxTimes minus times).
                    string strTips = string.Format(LanguageManager.GetWord("FortunecatGoldView_3200"), this.Cost((int)this.m_CurGoldRoulette.maxTimes - (int)this.m_CurGoldRoulette.times, this.m_CurGoldRoulette.priceList), StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)this.m_CurGoldRoulette.moneyType));
                    // isPlaying is only set once the player confirms. Cancelling leaves the
                    // buttons usable.
                    ConfirmMgr.Instance.ShowCommonAlert2(strTips, "GoldView" + this.m_CurGoldRoulette.id + this.m_CurGoldRoulette.moneyType, delegate
                    {
                        this.isPlaying = true;
                        Singleton<FortunecatControl>.Instance.Send_79_6(Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].id, 2);
                    }, string.Empty, null, string.Empty);
                    return;
                }
                else
                {
                    // No spins of any kind remain. Confirming closes every view and opens the
                    // mall.
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FortunecatGoldView_3300"), "OK_CANCEL", delegate
                    {
                        ViewManager.CloseAllView(false, null);
                        Singleton<MallMainView>.Instance.OpenView();
                    }, LanguageManager.GetWord("FortunecatGoldView_3400"), null, string.Empty);
                    return;
                }
            };

            // Ten-spin request. It asks for as many spins as remain, capped at ten, after showing
            // the player an estimated total cost.
            this.btn_ten.onClick = (GameObject c) =>
            {
                if (this.isPlaying)
                {
                    return;
                }

                // All three counters together decide how many spins a ten-spin request can hold.
                // For example, 1 free, 2 first-price and 3 paid give 6.
                int count = (int)this.m_CurGoldRoulette.freeTimes + (int)this.m_CurGoldRoulette.firstTimes + (int)this.m_CurGoldRoulette.times;
                // Caps the request at 10. For example, 4 + 5 + 7 = 16 becomes 10.
                count = count >= 10 ? 10 : count;
                var all = count;
                // With nothing left, the handler shows the mall offer instead of a spin
                // confirmation.
                if (count <= 0)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FortunecatGoldView_3500"), "OK_CANCEL", delegate
                    {
                        ViewManager.CloseAllView(false, null);
                        Singleton<MallMainView>.Instance.OpenView();
                    }, LanguageManager.GetWord("FortunecatGoldView_3600"), null, string.Empty);
                    return;
                }
                else
                {
                    // The message is built from localized pieces: a lead-in, the spin count, a
                    // separator, the summed cost with its currency name, and a closing word.
                    int first = 0;
                    int sum = 0;
                    string message = LanguageManager.GetWord("FortunecatGoldView_3700");
                    bool needComma = false;
                    sum = all;
                    if (sum > 0)
                    {
                        needComma = true;
                        message += string.Format(LanguageManager.GetWord("FortunecatGoldView_4000"), sum);
                    }

                    if (needComma)
                    {
                        message += LanguageManager.GetWord("FortunecatGoldView_4100");
                    }

                    needComma = false;
                    if (sum > 0)
                    {
                        // Example trace: with 4 paid spins used and a starting price of 12, i=0
                        // gives running number 5, so 12 is added and the price stays 12. Then i=1
                        // gives 6, so 12 is added and the price becomes 14. Then i=2 gives 7, so
                        // 14 is added and the price stays 14.
                        uint sumCost = 0;
                        // The starting price is the current single paid price, worked out from the
                        // paid spins already used, just as the one-spin button does.
                        int time = (int)com.game.module.test.Singleton<FortunecatGoldView>.Instance.Cost((int)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].maxTimes - (int)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times,
                            Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].priceList);
                        // The ten-spin estimate adds one single-spin price per spin requested, up
                        // to ten. Each one is capped at 50, and the price goes up by 2 after every
                        // spin whose running number comes out even.
                        for (int i = 0; i < sum; i++)
                        {
                            sumCost += time > 50 ? 50 : (uint)time;
                            if ((Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].maxTimes - Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times + i + 1) % 2 == 0)
                            {
                                time += 2;
                            }
                        }

                        // The total is labelled with the paid currency name, even when some of the
                        // requested spins are free or first-price spins.
                        message += string.Format("{0}{1}", (int)sumCost, StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)this.m_CurGoldRoulette.moneyType));
                    }

                    message += LanguageManager.GetWord("FortunecatGoldView_4200");
                    // In this branch sum equals the capped count, which is positive, so the
                    // confirmation alert is shown. Its key depends only on the roulette id.
                    if (first > 0 || sum > 0)
                    {
                        // Confirming sets isPlaying and sends mode 3 through OnDivine, using
                        // m_CurGoldRoulette's id.
                        ConfirmMgr.Instance.ShowCommonAlert2(message, "GoldView100" + this.m_CurGoldRoulette.id, delegate
                        {
                            this.isPlaying = true;
                            OnDivine(3);
                        }, string.Empty, null, string.Empty);
                    }
                    else
                    {
                        this.isPlaying = true;
                        OnDivine(3);
                    }
                }
            };

            // Arrow sprite that TurnToIndex rotates onto the won segment.
            this.arrow = this.FindInChild<UISprite>("choujiang/bg/bgTexture/arrow");
            this.times = this.FindInChild<UILabel>("choujiang/times");
            this.times.text = string.Empty;
            this.ratelistparent = this.FindChild("choujiang/items");
            this.btnrule = this.FindInChild<Button>("showDescViewBtn");
            // Opens the rules window keyed by this panel's id.
            this.btnrule.onClick = r => { RulesView.instance.ShowWindow(panelID); };

            // Walks the wheel item children. Inactive children are skipped, so they get no
            // background and no slot in m_ratelist.
            for (int i = 0; i < this.ratelistparent.transform.childCount; i++)
            {
                UILabel desc = NGUITools.FindInChild<UILabel>(this.ratelistparent.transform.GetChild(i).gameObject, "desc");
                if (this.ratelistparent.transform.GetChild(i).gameObject.activeSelf)
                {
                    UISprite background = NGUITools.FindInChild<UISprite>(this.ratelistparent.transform.GetChild(i).gameObject, "background");
                    background.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    // Item backgrounds come in pairs by child index: 0-1, 2-3, 4-5 and 6-7 share a
                    // sprite. An index above 7 keeps whatever sprite it already had.
                    switch (i)
                    {
                        case 0:
                        case 1:
                            background.spriteName = "900112";
                            break;
                        case 2:
                        case 3:
                            background.spriteName = "900113";
                            break;
                        case 4:
                        case 5:
                            background.spriteName = "900114";
                            break;
                        case 6:
                        case 7:
                            background.spriteName = "900115";
                            break;
                    }

                    // Labels are added in child order, which keeps reward index i lined up with
                    // active item i.
                    this.m_ratelist.Add(desc);
                }
            }

            this.TimeValue = this.FindInChild<UILabel>("choujiang/Times/Value");
        }

        /// <summary>
        /// Price of the next paid spin. It starts at basePrice and rises by delta every two spins
        /// used, capped at max. For example, base 10, delta 2 and times 5 give 10 + 2*2 = 14, while
        /// times 25 with max 20 gives 10 + 2*10 = 30.
        /// </summary>
        public uint Cost(int times, PCustomDataType.PGoldRoulettePrice type)
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_Cost;
            if (_gen_to_be_invoked != null)
            {
                return ((uint)_gen_to_be_invoked.__Gen_Delegate_Imp816(this, times, type));
            }

            if (times <= type.max)
            {
                // times / 2 is integer division, so 4 and 5 spins used cost the same.
                return type.basePrice + type.delta * (uint)(times / 2);
            }
            else
            {
                // Past the cap, the price stays at the level reached at max spins used.
                return type.basePrice + type.delta * (type.max / 2);
            }
        }

        /// <summary>
        /// Price of the next first-price spin. It rises by delta for every spin used, capped at
        /// max. For example, base 10, delta 3 and times 2 give 16.
        /// </summary>
        public uint Cost1(int times, PCustomDataType.PGoldRoulettePrice type)
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_Cost1;
            if (_gen_to_be_invoked != null)
            {
                return ((uint)_gen_to_be_invoked.__Gen_Delegate_Imp816(this, times, type));
            }

            if (times <= type.max)
            {
                return type.basePrice + type.delta * (uint)times;
            }
            else
            {
                return type.basePrice + type.delta * type.max;
            }
        }

        /// <summary>
        /// Sends a spin request for the current roulette in mode n. Callers pass 1 for a
        /// first-price single spin and 3 for a ten-spin request.
        /// </summary>
        private void OnDivine(byte n = 1)
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_OnDivine;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp135(this, n);
                return;
            }

            // Blocks further clicks until DataUpdated or OnRotationEnd clears the flag.
            this.isPlaying = true;
            Singleton<FortunecatControl>.Instance.Send_79_6(this.m_CurGoldRoulette.id, n);
        }

        /// <summary>
        /// Clears any leftover isPlaying state from a previous opening, opens the base view, then
        /// asks FortunecatControl for the lucky-gold info.
        /// </summary>
        public void OpenView()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_OpenView;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            this.isPlaying = false;
            base.OpenView();
            Singleton<FortunecatControl>.Instance.GiftLuckyGoldInfoMsg();
        }

        /// <summary>
        /// Stops the pool count-up before the base close, so the coroutine no longer writes to the
        /// label, and destroys the CreateEffect object.
        /// </summary>
        public override void CloseView()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_CloseView;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            if (this.effectTask != null)
            {
                CoroutineManager.StopCoroutine(this.effectTask);
            }

            this.DesportEffect();
            base.CloseView();
        }

        /// <summary>
        /// Runs after opening. It takes the first roulette entry when one exists, shows the first
        /// choice label and hides the second, then refreshes rates, buttons and log.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_HandleAfterOpenView;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            // m_CurGoldRoulette is only replaced when the list has entries. UpdateConditions and
            // UpdateLog still read element 0 directly, so they need a non-empty list.
            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist != null &&
                Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist.Count > 0)
            {
                this.m_CurGoldRoulette = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0];
            }

            NGUITools.SetActive(this.choicedesc1, true);
            NGUITools.SetActive(this.choicedesc2, false);

            this.UpdateTimeAndReward();
            this.UpdateConditions();
            this.UpdateLog();
        }

        /// <summary>
        /// Subscribes to FortunecatMode updates. CancelUpdateHandler removes the same handler, so
        /// the two must be called as a pair.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_RegisterUpdateHandler;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            Singleton<FortunecatMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_CancelUpdateHandler;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            Singleton<FortunecatMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        /// <summary>
        /// Only events raised by the FortunecatMode singleton are handled. Code 5 is a full
        /// refresh, and code 6 is the result of a spin.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_DataUpdated;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp44(this, sender, code);
                return;
            }

            if (sender == Singleton<FortunecatMode>.Instance)
            {
                if (code == Singleton<FortunecatMode>.Instance.UPDATE_CODE_5)
                {
                    // Takes the fresh roulette entry before refreshing, so labels and prices use
                    // the new counters.
                    this.m_CurGoldRoulette = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0];
                    this.UpdateTimeAndReward();

                    this.UpdateConditions();

                    this.UpdateLog();
                }
                else if (code == Singleton<FortunecatMode>.Instance.UPDATE_CODE_6)
                {
                    // Spin result: the counters and button labels are refreshed before the result
                    // is shown.
                    this.UpdateTimeAndReward();

                    this.UpdateConditions();

                    // More than one reward, or an already open reward view, goes straight to the
                    // reward list with no wheel animation.
                    if (Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward.Count > 1 || Singleton<FortunecatRewardView>.Instance.IsOpened)
                    {
                        this.UpdateLog();
                        this.isPlaying = false;
                        // When the reward view is closed and IsPlayAnimation is set, the overlay
                        // panel is shown first and the reward view opens 0.1 seconds later.
                        if (!Singleton<FortunecatRewardView>.Instance.IsOpened && Singleton<FortunecatMode>.Instance.IsPlayAnimation)
                        {
                            // Puts the overlay 10 depth units above the scroll view's panel, so it
                            // draws over the log.
                            this.m_bgpanel.GetComponent<UIPanel>().depth = this.scrollview.gameObject.GetComponent<UIPanel>().depth + 10;
                            this.m_bgpanel.SetActive(true);
                            vp_Timer.In(0.1f, delegate
                            {
                                // The "notTips" checkbox on the overlay is read here. When it is
                                // checked, IsPlayAnimation becomes false, so later results skip
                                // the overlay and open the reward view directly.
                                Singleton<FortunecatMode>.Instance.IsPlayAnimation = !NGUITools.FindInChild<UIToggle>(this.m_bgpanel, "notTips/ckb_danxuan_gou").value;
                                this.DestoryEffect();
                                this.m_bgpanel.SetActive(false);
                                Singleton<FortunecatRewardView>.Instance.OpenView(Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward);
                            });
                        }
                        else
                        {
                            Singleton<FortunecatRewardView>.Instance.OpenView(Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward);
                        }
                    }
                    else
                    {
                        // A single reward is shown by turning the wheel. The segment is the first
                        // reward whose val equals the result's multi. If none matches, index stays
                        // 0.
                        int index = 0;
                        for (int i = 0; i < Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].reward.Count; i++)
                        {
                            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.multi == Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].reward[i].val)
                            {
                                index = i;
                                break;
                            }
                        }

                        // isPlaying stays set until OnRotationEnd handles the single reward.
                        this.TurnToIndex(index);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the pool count-up when the pool changed, then rewrites the win log rows, newest
        /// first.
        /// </summary>
        private void UpdateLog()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_UpdateLog;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            // The count-up starts from the last shown pool value and adds the difference. The
            // stored value is updated right away, so the next comparison uses the new pool.
            if (this.m_CurPool != this.m_CurGoldRoulette.pool)
            {
                this.effectTask = CoroutineManager.StartCoroutine(this.bonous_poolEffect(this.m_CurPool, this.m_CurGoldRoulette.pool - this.m_CurPool), true);
                this.m_CurPool = this.m_CurGoldRoulette.pool;
            }

            // The log is stored oldest first, so row i shows entry total - i. For example, with 3
            // entries, rows 0, 1 and 2 show entries 2, 1 and 0.
            int total = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].logList.Count - 1;
            for (int i = 0; i < Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].logList.Count; i++)
            {
                PCustomDataType.PGoldRouletteLog log;
                log = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].logList[total - i];
                GameObject go;
                // Rows are found by their index name and reused. A missing row is cloned from the
                // template and named after its index.
                go = NGUITools.FindChild(this.table.gameObject, i.ToString());
                if (go == null)
                {
                    go = NGUITools.AddChild(this.table.gameObject, this.tabledescitem.gameObject);
                    go.gameObject.name = i.ToString();
                }

                // The [rrggbb]...[-] pairs are NGUI colour tags around each part of the line.
                string name = "[4958c5]" + log.roleName + "[-]";
                string prize = "[f96900]" + log.goodsId + LanguageManager.GetWord("FortunecatGoldView_4300");
                // The multiplier is stored scaled by 10000. For example, 25000 shows as 2.5.
                string rate = "[f96900]" + (float)log.multi / 10000 + "[-]";
                // The item name comes from SysItemVo data looked up by goodsId.
                string rateText = "[f96900]" + log.num + BaseDataMgr.instance.GetDataById<SysItemVo>(log.goodsId).name + "[-]";
                go.GetComponent<UILabel>().text = "[9d7354]" + string.Format(LanguageManager.GetWord("FortunecatGoldView_4400"), name, prize, rate, rateText);
            }

            // Lays the rows out again, which triggers the scroll view reset wired in Init, then
            // sets the drag position.
            this.table.Reposition();
            this.scrollview.SetDragAmount(0, 1, false);
        }

        /// <summary>
        /// Writes each reward multiplier into its wheel label, scaled down by 10000, with a
        /// localized suffix. For example, 15000 shows as 1.5 followed by the suffix.
        /// </summary>
        private void UpdateTimeAndReward()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_UpdateTimeAndReward;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist.Count > 0)
            {
                for (int i = 0; i < Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].reward.Count; i++)
                {
                    this.m_ratelist[i].text = (float)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].reward[i].val / 10000 + LanguageManager.GetWord("FortunecatGoldView_4500");
                }
            }
        }

        public override void Update()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_Update;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }
        }

        /// <summary>
        /// Countdown text to the event end, built from pLuckyVo.endTime and the server timestamp.
        /// It is empty without pLuckyVo, and a fixed localized word once the end is reached.
        /// </summary>
        public string GetDownCountStr()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_GetDownCountStr;
            if (_gen_to_be_invoked != null)
            {
                return ((string)_gen_to_be_invoked.__Gen_Delegate_Imp31(this));
            }

            if (Singleton<FortunecatMode>.Instance.pLuckyVo == null)
            {
                return string.Empty;
            }

            DateTime now = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            uint times = Singleton<FortunecatMode>.Instance.pLuckyVo.endTime;
            DateTime time = TimeUtil.GetTime(times);
            TimeSpan ts = time - now;
            // The end check compares the raw timestamps, so a zero or negative span returns the
            // ended word instead of the countdown.
            if (ServerTime.Instance.Timestamp >= Singleton<FortunecatMode>.Instance.pLuckyVo.endTime)
            {
                return LanguageManager.GetWord("FortunecatGoldView_5000");
            }

            this.str1 = null;
            this.str2 = null;
            this.str3 = null;
            if (ts.Hours <= 9)
            {
                this.str1 = "0";
            }

            if (ts.Minutes <= 9)
            {
                this.str2 = "0";
            }

            if (ts.Seconds <= 9)
            {
                this.str3 = "0";
            }

            // TimeSpan.Hours is only the hours part, so a span of 1 day 3 hours shows 3 hours. The
            // numbers are joined with localized unit words.
            return ts.Hours + LanguageManager.GetWord("FortunecatGoldView_5100") + ts.Minutes + LanguageManager.GetWord("FortunecatGoldView_5200") + ts.Seconds + LanguageManager.GetWord("FortunecatGoldView_5300");
        }

        /// <summary>
        /// Rotates the arrow onto segment index, or skips straight to the end handler when the
        /// skip-animation toggle is on.
        /// </summary>
        private void TurnToIndex(int index)
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_TurnToIndex;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp35(this, index);
                return;
            }

            if (this.skipanim.value == true)
            {
                this.OnRotationEnd();
            }
            else
            {
                // 360 / 8 is exactly 45, so the integer division loses nothing.
                float itemDegree = 360 / ITEM_NUM; // 每个item的度数
                float goDegree = itemDegree * index;
                // The arrow ends at minus (3240 + 45 * index) minus 2.5 degrees around z. For
                // example, index 3 gives -3377.5, which is nine turns plus 135 degrees clockwise.
                var rotateTo = new Vector3(0, 0, ((float)TURN_ROTATION + goDegree) * -1 - 2.5f); // 2.5表示指针偏移的距离

                // iTween arguments: a 5-second turn that slows down at the end, with OnRotationEnd
                // to run when it completes.
                Hashtable ht = new Hashtable();
                ht.Add("time", 5f);
                ht.Add("rotation", rotateTo);
                ht.Add("oncomplete", new Action(this.OnRotationEnd));
                ht.Add("easeType", iTween.EaseType.easeOutCubic);
                Hashtable parm = ht;
                iTween.RotateTo(this.arrow.gameObject, parm);
            }
        }

        /// <summary>
        /// Finishes a single-reward spin once the wheel stops. It refreshes the log, shows the won
        /// item in the new-items alert and unlocks the buttons.
        /// </summary>
        private void OnRotationEnd()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_OnRotationEnd;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            this.UpdateLog();
            // Only the one-reward case is handled here. Multi-reward results go through
            // FortunecatRewardView in DataUpdated.
            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward.Count == 1)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward[0].id, Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward[0].count, 0, 0);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                // The buttons are unlocked here because DataUpdated leaves isPlaying set on the
                // single-reward path.
                this.isPlaying = false;
                NGUITools.SetActive(this.choicedesc1, true);
                NGUITools.SetActive(this.choicedesc2, false);
            }
        }

        /// <summary>
        /// Attaches _effectBackgroundGo to the overlay panel at scale 250, starts a scene sound,
        /// and moves the object and its children to the TopUI layer. _effectBackgroundGo must
        /// already be assigned.
        /// </summary>
        private void Bgasset()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_Bgasset;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            this._effectBackgroundGo.transform.parent = this.m_bgpanel.transform;
            this._effectBackgroundGo.transform.localScale = new Vector3(250, 250, 250);
            SoundMgr.Instance.PlaySceneAudio("3017", true);
            NGUITools.SetLayer(this._effectBackgroundGo, LayerMask.NameToLayer("TopUI"));
        }

        /// <summary>
        /// Destroys the background effect and nulls the field, so repeated calls do nothing.
        /// </summary>
        public void DestoryEffect()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_DestoryEffect;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            if (this._effectBackgroundGo != null)
            {
                GameObject.Destroy(this._effectBackgroundGo);
                this._effectBackgroundGo = null;
            }
        }

        /// <summary>
        /// Toggle handler. Only the toggle that turns on updates type, parsed from its GameObject
        /// name. Byte.Parse throws if that name is not a number from 0 to 255.
        /// </summary>
        private void OnTypeChange(bool state)
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_OnTypeChange;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp42(this, state);
                return;
            }

            if (state)
            {
                this.type = Byte.Parse(UIToggle.current.gameObject.name);
            }
        }

        /// <summary>
        /// Returns the pool count-up coroutine, from a bridge if one is set, or else from
        /// PoolEffectSteps.
        /// </summary>
        [System.Diagnostics.DebuggerHiddenAttribute()]
        private IEnumerator bonous_poolEffect(uint lastValue, uint addSumValue)
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_bonous_poolEffect;
            if (_gen_to_be_invoked != null)
            {
                return ((IEnumerator)_gen_to_be_invoked.__Gen_Delegate_Imp764(this, lastValue, addSumValue));
            }

            return this.PoolEffectSteps(lastValue, addSumValue);
        }

        /// <summary>
        /// Counts the pool label up over 30 frames. The step is addSumValue / 30 in integer
        /// division, so the last frame writes the real pool value to absorb the remainder. For
        /// example, an increase of 100 moves 3 per frame, then ends on the exact pool.
        /// </summary>
        private IEnumerator PoolEffectSteps(uint lastValue, uint addSumValue)
        {
            int timeStep = 30;
            uint valueperStep = addSumValue / (uint)timeStep;
            for (int i = 1; i <= timeStep; i++)
            {
                lastValue += valueperStep;
                // Yields before writing, so the first visible change comes one frame after the
                // coroutine starts.
                yield return null;
                this.texturedesc.text = lastValue.ToString();
                if (i == timeStep)
                {
                    this.texturedesc.text = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].pool.ToString();
                }
            }
        }

        /// <summary>
        /// Returns the count of the first spin kind that has any left, in the order free,
        /// first-price, paid. Returns 0 when none remain.
        /// </summary>
        private uint GetTime()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_GetTime;
            if (_gen_to_be_invoked != null)
            {
                return ((uint)_gen_to_be_invoked.__Gen_Delegate_Imp56(this));
            }

            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes > 0)
            {
                return Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes;
            }
            else if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes > 0)
            {
                return Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes;
            }
            else if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times > 0)
            {
                return Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Total spins left of all three kinds. UpdateConditions shows this number on the one-spin
        /// button.
        /// </summary>
        private uint GetCountTime()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_GetCountTime;
            if (_gen_to_be_invoked != null)
            {
                return ((uint)_gen_to_be_invoked.__Gen_Delegate_Imp56(this));
            }

            return (uint)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes + (uint)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes + (uint)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times;
        }

        /// <summary>
        /// Refreshes the buttons, prices, last-winner text and spin counter from the first roulette
        /// entry. On the first call it also starts the pool count-up from zero.
        /// </summary>
        private void UpdateConditions()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_UpdateConditions;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            // m_CurPool is still 0 before the first refresh, so the counter animates from 0 up to
            // the initial pool.
            if (this.m_CurPool == 0)
            {
                this.effectTask = CoroutineManager.StartCoroutine(this.bonous_poolEffect(this.m_CurPool, this.m_CurGoldRoulette.pool - this.m_CurPool), true);
                this.m_CurPool = this.m_CurGoldRoulette.pool;
            }

            UILabel sum;
            uint num;
            // desc1 on the ten-spin button is filled with the current paid price and currency
            // icon. Then both desc1 and desc2 are hidden, so the button shows only its label.
            sum = this.btn_ten.FindInChild<UILabel>("desc1");
            num = this.Cost((int)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].maxTimes - (int)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times,
                Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].priceList);
            sum.text = num.ToString();
            this.btn_ten.FindInChild<UISprite>("desc1/Sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].moneyType);
            this.btn_ten.FindChild("desc2").SetActive(false);
            this.btn_ten.FindChild("desc1").SetActive(false);

            this.btn_ten.FindInChild<UILabel>("label").text = string.Format(LanguageManager.GetWord("FortunecatGoldView_5500"));
            // The one-spin caption shows the total remaining spins from GetCountTime.
            this.lan_onetxt.text = string.Format(LanguageManager.GetWord("FortunecatGoldView_5600"), GetCountTime());
            // The snapshot is taken again here, so the branches below and later clicks use the
            // latest counters.
            this.m_CurGoldRoulette = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0];
            // These branches follow the same order as the one-spin click handler: free, then
            // first-price, then paid, then none. Each one shows the matching price or caption.
            if (this.m_CurGoldRoulette.freeTimes > 0)
            {
                this.m_Onehhhd.SetActive(true);
                this.lab_onedesc2.text = LanguageManager.GetWord("FortunecatGoldView_5700");
                NGUITools.SetActive(this.lab_onedesc2, true);
                this.lab_onedesc.gameObject.SetActive(false);
            }
            else if (this.m_CurGoldRoulette.firstTimes > 0)
            {
                NGUITools.SetActive(this.lab_onedesc2, false);
                this.m_Onehhhd.SetActive(false);
                this.lab_onedesc.gameObject.SetActive(true);
                this.lab_onedesc.text = string.Format("{0}", Cost1((int)this.m_CurGoldRoulette.maxFirstTimes - (int)this.m_CurGoldRoulette.firstTimes, this.m_CurGoldRoulette.firstPriceList));
                NGUITools.FindInChild<UISprite>(this.lab_onedesc.gameObject, "sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstMoneyType);
                NGUITools.FindChild(this.lab_onedesc.gameObject, "sprite").SetActive(true);
            }
            else if (this.m_CurGoldRoulette.times > 0)
            {
                NGUITools.SetActive(this.lab_onedesc2, false);
                this.m_Onehhhd.SetActive(false);
                this.lab_onedesc.gameObject.SetActive(true);
                this.lab_onedesc.text = string.Format("{0}", Cost((int)this.m_CurGoldRoulette.maxTimes - (int)this.m_CurGoldRoulette.times, this.m_CurGoldRoulette.priceList));
                NGUITools.FindInChild<UISprite>(this.lab_onedesc.gameObject, "sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].moneyType);
                NGUITools.FindChild(this.lab_onedesc.gameObject, "sprite").SetActive(true);
            }
            else
            {
                this.lab_onedesc2.text = LanguageManager.GetWord("FortunecatGoldView_5800");
                NGUITools.SetActive(this.lab_onedesc2, true);
                this.lab_onedesc.gameObject.SetActive(false);
                this.m_Onehhhd.SetActive(false);
                this.lab_onedesc.gameObject.SetActive(false);
            }

            if (this.m_CurGoldRoulette != null)
            {
                // Without a last winner, a fallback label is shown and the winner text is cleared.
                // Otherwise the first winner's name and amount fill the text.
                if (this.m_CurGoldRoulette.lastWinner.Count <= 0)
                {
                    NGUITools.SetActive(this.lab_losttxt2, true);
                    this.lab_losttxt.text = string.Empty;
                }
                else
                {
                    NGUITools.SetActive(this.lab_losttxt2, false);
                    this.lab_losttxt.text = string.Format(LanguageManager.GetWord("FortunecatGoldView_5900"), this.m_CurGoldRoulette.lastWinner[0].roleName, this.m_CurGoldRoulette.lastWinner[0].num);
                }

                // The three counts are added as integers before "/" is appended. For example, 1
                // free, 0 first-price and 4 paid with curMaxTimes 10 show "5/10".
                this.TimeValue.text = (int)this.m_CurGoldRoulette.firstTimes + (int)this.m_CurGoldRoulette.freeTimes + (int)this.m_CurGoldRoulette.times + "/" + this.m_CurGoldRoulette.curMaxTimes;
            }
        }

        /// <summary>
        /// Loads UI effect id asynchronously and shows it under the effect anchor at scale 100.
        /// </summary>
        private void CreateEffect(string id)
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_CreateEffect;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp29(this, id);
                return;
            }

            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl(id), (GameObject go) =>
            {
                // The previous effect is destroyed when the load finishes, not when it starts. If
                // the view has closed in the meantime, nothing new is created.
                this.DesportEffect();
                if (!this.IsOpened)
                {
                    return;
                }

                this.m_effectobj = GameObject.Instantiate(go) as GameObject;
                CommonEffectControler.DoGameObject(this.m_effectobj, this.url);
                this.m_effectobj.transform.parent = this.m_effect.transform;
                this.m_effectobj.transform.localPosition = Vector3.zero;
                this.m_effectobj.transform.localScale = new Vector3(100, 100, 100);
                this.m_effectobj.transform.localRotation = Quaternion.identity;
                this.m_effectobj.SetActive(true);
                // Applies the effect root's own layer to all of its children.
                NGUITools.SetLayer(this.m_effectobj, this.m_effectobj.layer);
            });
        }

        /// <summary>
        /// Destroys the CreateEffect object if present and always clears the field.
        /// </summary>
        private void DesportEffect()
        {
            DelegateBridge _gen_to_be_invoked = __Hotfix0_DesportEffect;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
                return;
            }

            if (this.m_effectobj != null)
            {
                GameObject.Destroy(this.m_effectobj);
            }

            this.m_effectobj = null;
        }

        /// <summary>
        /// The constructor body is empty apart from the bridge call.
        /// </summary>
        public FortunecatGoldView()
        {
            DelegateBridge _gen_to_be_invoked = _c__Hotfix0_ctor;
            if (_gen_to_be_invoked != null)
            {
                _gen_to_be_invoked.__Gen_Delegate_Imp16(this);
            }
        }
    }
}
