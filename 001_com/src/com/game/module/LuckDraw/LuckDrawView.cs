/*
 * Runs a lucky-draw panel with five tabs, listed in CurrentType. Init finds the widgets by child
 * path and wires the buttons and toggles. Choosing a toggle sets currentType from the toggle's
 * name, then refreshes the ticket counts, the price and cooldown labels, and the reward preview
 * with a loaded 3D model, in that order. Update refreshes the cooldown texts and red dots once per
 * second. The click handlers turn the tab plus its free or ticket state into a LuckDrawTypeEnum
 * request to LuckDrawMode, and a shared one-second canBuy gate throttles them. LuckDrawMode
 * reports data changes through dataUpdated while the handler is registered.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.game.module.effect;
using com.game.module.SystemData;
using Com.Game.Module.Elf;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using Assets.Scripts.com.game.module.LuckDraw;

namespace Com.Game.Module.LuckDraw {
    /// <summary>
    /// Reached through the generic Instance, which LoadModelCallBack uses to check whether the
    /// panel is still open. Most state lives in LuckDrawMode; the fields here are widget handles,
    /// cached counts and the last loaded model.
    /// </summary>
    public class LuckDrawView : BaseView<LuckDrawView> {
        /// <summary>
        /// Cached from LuckDrawMode in HandleAfterOpenView and read in the Diam branch of
        /// OneOnClick, so it does not follow later data changes until the view is reopened.
        /// </summary>
        private uint goldFreeTimes;
        private uint elfFreeTimes;

        private GameObject part1; //主界面
        /// <summary>
        /// Cleared and set to null in HandleBeforeCloseView when it is present.
        /// </summary>
        private EffectControler _effectBgControler;

        private UILabel lab_name; //名字
        private UILabel lab_Cd; //倒计时
        private UISprite spr_diamOnce;
        private UISprite spr_diamTen;
        private UILabel lab_onePrice; //单抽价格
        private UILabel lab_tenPrice; //十连抽价格
        private UILabel lab_mustGet; //必得道具
        private UILabel lab_time;
        private UILabel lab_desc;

        public Button btn_close; //关闭

        public Button btn_one; //单抽
        private Button btn_ten; //十连抽
        private GameObject tog_down;
        private Button btn_down;
        private Button btn_rule; //规则
        /// <summary>
        /// Exposes the skip-animation toggle, whose value is kept in LuckDrawMode.IsJumpAnima
        /// through JumpAnima.
        /// </summary>
        public UIToggle Ckb_jumpanima {
            get { return ckb_jumpanima; }
        } //跳过动画
        /// <summary>
        /// Red-dot sprites for tabs 2, 1, 3 and 4 (equip, diam, spirit, impress); UpdateTips shows
        /// or hides them every second.
        /// </summary>
        private UISprite hhhd_equip;
        private UISprite hhhd_diam;
        private UISprite hhhd_spirit;
        private UISprite hhh_Impress;
        /// <summary>
        /// Single and ten-draw ticket counts for the current tab, copied from LuckDrawMode by
        /// updateZhenbaoQuan. Only the Equip and Elf tabs assign them, so on other tabs they keep
        /// the values from the last Equip or Elf refresh.
        /// </summary>
        private int myzhenbaoquan;
        private int mytenzhenbaoquan;
        /// <summary>
        /// Item looked up for the single-ticket name on the Equip tab; the Elf tab looks up 100236
        /// instead.
        /// </summary>
        private const uint ZhenBaoQuanId = 100237;
        private UILabel lbl_zhenbaoquan;
        private string goodsName;

        /// <summary>
        /// Shared by OneOnClick and TenOnClick. A click sets it false, and a one-second vp_Timer
        /// sets it true again, so any click of either button inside that second is ignored.
        /// </summary>
        public bool canBuy = true;

        private GameObject toggles; //选项卡

        private SpinWithMouse spin;
        public GameObject model;
        private GameObject items; //物品容器
        /// <summary>
        /// One ItemContainer for each child of the items node, filled in Init in child order.
        /// UpdateRightInfo indexes this list and the reward arrays up to the child count, so those
        /// arrays need at least that many entries.
        /// </summary>
        private List<ItemContainer> itemList = new List<ItemContainer>();
        private UIToggle ckb_jumpanima;
        private UIToggle ckb_Impress;

        /// <summary>
        /// Snapshots of the trump, mount and elf collection sizes, taken in HandleAfterOpenView.
        /// </summary>
        public int trumpCount;
        public int mountCount;
        public int elfCount;

        /// <summary>
        /// Discount label on the ten-draw button. It is shown only on the Equip path while the
        /// special-price timer runs, and hidden everywhere else.
        /// </summary>
        private UILabel lab_specialPrice;

        /// <summary>
        /// The numeric values match the toggle child names "1" to "5", which OnStateChange parses.
        /// They are also multiplied by 10 for draw config ids and spliced into language keys, e.g.
        /// Elf = 3 gives config 30 and key "LuckDrawView_2300".
        /// </summary>
        public enum CurrentType {
            Diam = 1,
            Equip = 2,
            Elf = 3,
            Impress = 4,
            Down = 5
        }

        /// <summary>
        /// Stays Elf until a toggle switches on and OnStateChange overwrites it.
        /// </summary>
        private CurrentType currentType = CurrentType.Elf;

        public override string url {
            get { return "UI/LuckDraw/LuckDraw.assetbundle"; }
        }

        public override ViewLayer layerType {
            get { return ViewLayer.TopLayer; }
        }

        public override bool isDestroy {
            get { return true; }
        }

        public override bool IsFullUI {
            get { return false; }
        }

        public override bool IsShowMoney {
            get { return true; }
        }

        public override bool MoneyViewChangePosition {
            get { return false; }
        }

        public override int panelID {
            get { return 11; }
        }

        /// <summary>
        /// Finds every widget by its path under the view and wires the handlers. btn_ten and the
        /// price labels are looked up before the toggle loop assigns OnStateChange, which uses
        /// them.
        /// </summary>
        protected override void Init() {
            lab_specialPrice = FindInChild<UILabel>("right/btn_ten/specialPrice");
            // Hidden at start; AutoUpdateCDTime and UpdateRightInfo show it only while the Equip
            // discount is active.
            NGUITools.SetActive(lab_specialPrice, false);
            btn_rule = FindInChild<Button>("btn_rule");
            // Hides this panel and opens the preview with the current tab number as a byte, e.g.
            // Elf sends 3.
            btn_rule.onClick = go => {
                gameObject.SetActive(false);
                TreasurePreviewView.Instance.OpenView();
                TreasurePreviewView.Instance.SetOpenType((byte) currentType);
            };

            hhhd_diam = FindInChild<UISprite>("function/1/hhhd");
            hhhd_equip = FindInChild<UISprite>("function/2/hhhd");
            hhhd_spirit = FindInChild<UISprite>("function/3/hhhd");
            hhh_Impress = FindInChild<UISprite>("function/4/hhhd");

            items = FindChild("right/items");
            model = FindChild("right/modelContainer");
            spin = FindInChild<SpinWithMouse>("right/modelContainer");
            btn_down = FindInChild<Button>("function/5/5");
            // Shows a notice when LuckDrawMode reports CanDown false. UpdateHandle decides by
            // switching colliders whether this button or the tab toggle receives clicks.
            btn_down.onClick = go => {
                if (!LuckDrawMode.Instance.CanDown)
                {
                    MessageManager.Show(LanguageManager.GetWord("LuckDrawView_1500"), MessageManager.ShowType.NORMAL);
                    return;
                }
            };



            tog_down = FindChild("function/5");

            toggles = FindChild("function");

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = obj => { CloseView(); };

            part1 = FindChild("right");

            btn_one = FindInChild<Button>("right/btn_one");
            btn_one.onClick = OneOnClick;

            lbl_zhenbaoquan = FindInChild<UILabel>("zhenbaoquan");
            btn_ten = FindInChild<Button>("right/btn_ten");
            btn_ten.onClick = TenOnClick;
            lab_Cd = FindInChild<UILabel>("right/freetime");
            lab_name = FindInChild<UILabel>("right/desc");
            lab_onePrice = FindInChild<UILabel>("right/btn_one/onePrice");
            spr_diamOnce = FindInChild<UISprite>("right/btn_one/onePrice/icon");
            spr_diamTen = FindInChild<UISprite>("right/btn_ten/tenPrice/icon");
            lab_tenPrice = FindInChild<UILabel>("right/btn_ten/tenPrice");
            lab_mustGet = FindInChild<UILabel>("right/mustget");
            lab_time = FindInChild<UILabel>("right/time");
            lab_desc = FindInChild<UILabel>("right/time/time");

            // Sets the ten-price icon to item 900001; AutoUpdateCDTime and updateZhenbaoQuan set
            // it back to that icon whenever no ten-ticket is held.
            NGUITools.FindInChild<UISprite>(lab_tenPrice.gameObject, "icon").SetItemIcon(900001);
            var btn_exchange = FindInChild<Button>("btn_exchange");
            // Hides both the panel and the model container before opening the exchange view.
            btn_exchange.onClick = obj => {
                this.gameObject.SetActive(false);
                model.SetActive(false);
                TreasureExchangeView.Instance.OpenView(0);
            };
            btn_exchange.SetActive(true);
            // Toggles "1" to "5": toggle 1 is hidden and gets no handler, toggle 4 is shown only
            // when open-state check 393 passes, and toggles 2 to 5 call OnStateChange.
            for (var i = 1; i < 6; i++) {
                var toggle = toggles.FindInChild<UIToggle>(i.ToString());
                if (i == 1) {
                    toggle.SetActive(false);
                    continue;
                }
                if (i == 4) {
                    toggle.SetActive(OpenLevelLimitManager.CheckOpenState(393, false));
                }
                toggle.onStateChange = OnStateChange;
            }
            // When IS_BANSHU is set the ten-draw button starts hidden. OnStateChange activates it
            // again on every tab switch.
            if (!GameConfig.IS_BANSHU) {
                btn_ten.SetActive(true);
            } else {
                btn_ten.SetActive(false);
            }
            // Children are expected to be named "0", "1" and so on, matching their index;
            // AddMissingComponent adds an ItemContainer only when one is not already there.
            for (var i = 0; i < items.transform.childCount; i++) {
                var container = NGUITools.AddMissingComponent<ItemContainer>(items.FindChild(i.ToString()));
                itemList.Add(container);
            }
            ckb_jumpanima = FindInChild<UIToggle>("ckb_jumpanima");
            ckb_jumpanima.onStateChange = JumpAnima;
            // The handler is assigned before the value is set, so setting the saved value writes
            // the same state straight back to LuckDrawMode.
            ckb_jumpanima.value = LuckDrawMode.Instance.IsJumpAnima;
        }

        /// <summary>
        /// Saves the skip-animation choice in LuckDrawMode so it holds across openings of the view.
        /// </summary>
        private void JumpAnima(bool state)
        {
            LuckDrawMode.Instance.IsJumpAnima = state;
        }
        //刷新小红点
        private void UpdateTips()
        {
            // Equip dot: data.diamFreeCd is 0 or less, or any equip ticket is held. Diam dot:
            // goldFreeCd is 0 or less and goldFreeTimes is above 0. Elf dot: the free cooldown is
            // over and free times remain, or any elf ticket is held. Impress dot: imprintFreeCd is
            // exactly 0.
            NGUITools.SetActive(hhhd_equip, LuckDrawMode.Instance.data.diamFreeCd <= 0 || LuckDrawMode.Instance.equipzhenbaoquan > 0 || LuckDrawMode.Instance.equiptenzhenbaoquan > 0);
            NGUITools.SetActive(hhhd_diam, !(LuckDrawMode.Instance.data.goldFreeCd > 0 || LuckDrawMode.Instance.data.goldFreeTimes <= 0));
            NGUITools.SetActive(hhhd_spirit, (LuckDrawMode.Instance.data.elfFreeCd <= 0 && LuckDrawMode.Instance.data.elfFreeTimes > 0) || LuckDrawMode.Instance.elfzhenbaoquan > 0 || LuckDrawMode.Instance.elftenzhenbaoquan > 0);
            NGUITools.SetActive(hhh_Impress, !(LuckDrawMode.Instance.data.imprintFreeCd != 0));
        }
        /// <summary>
        /// NGUI calls this for both the on and the off state; only the toggle that turned on acts.
        /// Its name gives the tab, e.g. "4" gives Impress. updateZhenbaoQuan runs before
        /// AutoUpdateCDTime(false) because that method reads the ticket counts. The false argument
        /// skips its early return, so the Down tab is also filled.
        /// </summary>
        private void OnStateChange(bool bo) {
            if (bo) {
                currentType = (CurrentType) int.Parse(UIToggle.current.name);
                btn_ten.SetActive(true);
                // Puts the single-draw button back at the same fixed local position on every tab
                // switch.
                btn_one.transform.localPosition = new Vector3(-170f, -271f, 0f);
                switch (currentType) {
                    case CurrentType.Diam:
                        lab_tenPrice.text = LuckDrawMode.Instance.DiamonNeedsForTheth.ToString();
                        btn_rule.SetActive(true);
                        break;
                    case CurrentType.Equip:
                        lab_tenPrice.text = LuckDrawMode.Instance.DiamondNeedsForEquipTenth.ToString();
                        btn_rule.SetActive(true);
                        break;
                    case CurrentType.Elf:
                        lab_tenPrice.text = LuckDrawMode.Instance.DiamondNeedForElfTen.ToString();
                        btn_rule.SetActive(true);
                        break;
                    case CurrentType.Impress:
                        // For Impress this value is replaced right away by
                        // DiamondNeedForImpressTen when AutoUpdateCDTime runs two lines below.
                        lab_tenPrice.text = LuckDrawMode.Instance.TrumpInfo.seqPrice.ToString();
                        btn_rule.SetActive(false);
                        break;
                    case CurrentType.Down:
                        lab_tenPrice.text = LuckDrawMode.Instance.DiamondNeedForDownTen.ToString();
                        btn_rule.SetActive(false);
                        break;
                }
                updateZhenbaoQuan();
                AutoUpdateCDTime(false);
                UpdateRightInfo();
            }
        }

        /// <summary>
        /// Sends one single-draw request for the current tab, or nothing while the canBuy gate is
        /// closed.
        /// </summary>
        private void OneOnClick(GameObject go) {
            if (!canBuy) {
                return;
            }
            canBuy = false;
            vp_Timer.In(1f, () => {
                canBuy = true;
            });
            switch (currentType) {
                case CurrentType.Diam:
                    // The free draw is used only when the cooldown is over and a free count is
                    // left; otherwise it is a paid single draw. On Diam the free count is the
                    // value cached when the view opened; on Elf it is read from the live data.
                    if (LuckDrawMode.Instance.GoldFreeCd <= 0 && goldFreeTimes > 0) {
                        LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.DiamFree);
                    }
                    else {
                        LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.DiamOnce);
                    }
                    break;

                // A free equip draw is sent when DiamFreeCd is 0 or less. Otherwise a held ticket
                // goes through OkClickback1 and no ticket goes straight out, and both of these
                // send EquipOnce.
                case CurrentType.Equip: // 免费只支持钻石
                    if (LuckDrawMode.Instance.DiamFreeCd <= 0) {
                        LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.EquipFree);
                    }
                    else if (myzhenbaoquan >= 1) {
                        OkClickback1();
                    }
                    else {
                        LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.EquipOnce);
                    }
                    break;

                // A free elf draw needs both the cooldown over and live data.elfFreeTimes above 0;
                // in every other case ElfOnce is sent.
                case CurrentType.Elf:
                    if (LuckDrawMode.Instance.ElfFreeCd <= 0 && LuckDrawMode.Instance.data.elfFreeTimes > 0) {
                        LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.ElfFree);
                    }
                    else if (myzhenbaoquan >= 1) {
                        LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.ElfOnce);
                    }
                    else {
                        LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.ElfOnce);
                    }
                    break;

                // Impress has no ticket check: a free draw is sent when the cooldown is 0 or less,
                // otherwise a paid single draw.
                case CurrentType.Impress:
                    if (LuckDrawMode.Instance.ImpressFreeTimeCd <= 0) {
                        LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.ImpressFree);
                    }
                    else {
                        LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.ImpressOnce);
                    }
                    break;
                case CurrentType.Down:
                    LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.DownOnce);
                    break;
            }
        }

        /// <summary>
        /// Same one-second gate as OneOnClick. The ten-draw request has no free or ticket branching
        /// here; each tab maps straight to its Ten type, and any other tab value sends nothing.
        /// </summary>
        private void TenOnClick(GameObject go) {
            if (!canBuy) {
                return;
            }
            canBuy = false;
            vp_Timer.In(1f, () => {
                canBuy = true;
            });
            switch (currentType) {
                case CurrentType.Diam:
                    LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.DiamTen);
                    break;

                case CurrentType.Equip:
                    LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.EquipTen);
                    break;

                case CurrentType.Elf:
                    LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.ElfTen);
                    break;

                case CurrentType.Down:
                    LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.DownTen);
                    break;
                case CurrentType.Impress:
                    LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.ImpressTen);
                    break;
            }
        }

        /// <summary>
        /// Sets the guaranteed-reward text and the ten-draw price text together.
        /// </summary>
        private void SetTenText(string mustGet, string tenNeed) {
            lab_mustGet.text = mustGet;
            lab_tenPrice.text = tenNeed;
        }

        /// <summary>
        /// The free counts are cached here, when the view opens, and OneOnClick uses the cached
        /// Diam copy. The cooldown display reads the live data instead.
        /// </summary>
        protected override void HandleAfterOpenView() {
            goldFreeTimes = LuckDrawMode.Instance.data.goldFreeTimes;
            elfFreeTimes = LuckDrawMode.Instance.data.elfFreeTimes;
            LuckDrawMode.Instance.GetHunxiaInfo();

            trumpCount = TrumpMode.Instance.AllTrumps.Count;
            elfCount = ElfMode.Instance.m_ElfStoreList.Count;
            mountCount = MountMode.Instance.MountList.Count;

            updateZhenbaoQuan();
        }

        /// <summary>
        /// Closes the preview panel together with this one.
        /// </summary>
        protected override void HandleBeforeCloseView() {
            TreasurePreviewView.Instance.CloseView();
            if(_effectBgControler != null) {
                _effectBgControler.Clear(true);
                _effectBgControler = null;
            }
        }

        /// <summary>
        /// Paired with CancelUpdateHandler, so UpdateHandle receives LuckDrawMode changes only
        /// while the handler is registered.
        /// </summary>
        public override void RegisterUpdateHandler() {
            LuckDrawMode.Instance.dataUpdated += UpdateHandle;
        }

        public override void CancelUpdateHandler() {
            LuckDrawMode.Instance.dataUpdated -= UpdateHandle;
        }

        /// <summary>
        /// Reacts only to the two codes it knows; any other code is ignored.
        /// </summary>
        private void UpdateHandle(object sender, int code) {

            if (LuckDrawMode.Instance.UPDATE_TODAYID == code) {
                // When CanDown is true the Down toggle's collider takes the clicks and the overlay
                // button is disabled. Otherwise the button takes them and shows its notice, and
                // the toggle cannot be switched on.
                if (LuckDrawMode.Instance.CanDown)
                {
                    tog_down.GetComponent<BoxCollider>().enabled = true;
                    btn_down.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    btn_down.GetComponent<BoxCollider>().enabled = true;
                    tog_down.GetComponent<BoxCollider>().enabled = false;
                }
            }
            else if (code == LuckDrawMode.Instance.UPDATE_ZHENBAOQUAN) {
                updateZhenbaoQuan();
            }
        }

        /// <summary>
        /// Returns the first diamond amount of a price entry as text, e.g. the entry for 3302 gives
        /// diam[0]. It needs a price entry with a non-empty diam array.
        /// </summary>
        public string getDataFromSysPrice(uint id) {
            SysPriceVo priceVo = BaseDataMgr.instance.GetSysPriceVos(id);
            return priceVo.diam[0].ToString();
        }

        /// <summary>
        /// Runs the refresh at most once per second of Time.time: with prevTime at 10.0, a frame at
        /// 10.6 does nothing and a frame at 11.0 refreshes and stores 11.0. Nothing runs while the
        /// view's object is inactive.
        /// </summary>
        public override void Update() {

            if (null == gameObject || !gameObject.activeSelf) {
                return;
            }
            float unitTime = Time.time;
            if (unitTime - prevTime >= 1) {
                prevTime = unitTime;
                AutoUpdateCDTime();
                UpdateTips();
            }
        }

        /// <summary>
        /// Time of the last once-per-second refresh in Update, in Time.time seconds.
        /// </summary>
        private float prevTime;

        /// <summary>
        /// Rewrites the single-draw button text, price, icon and cooldown label for the current
        /// tab. From Update (isUpdate true) the Down tab returns at once, so its labels are set
        /// only when OnStateChange calls this with false.
        /// </summary>
        private void AutoUpdateCDTime(bool isUpdate = true) {
            // 单抽
            if ((currentType != CurrentType.Diam && currentType != CurrentType.Equip && currentType != CurrentType.Elf && currentType != CurrentType.Impress) && isUpdate) {
                return;
            }
            switch (currentType) {
                case CurrentType.Diam:
                    NGUITools.SetActive(lab_specialPrice, false);
                    spr_diamOnce.SetItemIcon(900001);
                    spr_diamOnce.transform.localScale = new Vector3(1f, 1f, 1f);
                    NGUITools.SetActive(lab_Cd, true);
                    // Three states: free draws left but cooling down shows the countdown with paid
                    // price 3302; free draws left and ready shows the free text with "n/3"; none
                    // left shows the paid price and clears the cooldown label.
                    if (LuckDrawMode.Instance.data.goldFreeTimes > 0 && LuckDrawMode.Instance.GoldFreeCd > 0) {
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_1600");
                        lab_onePrice.text = getDataFromSysPrice(3302).Color2Text();
                        lab_Cd.text = TimeUtil.GetTimeHhmmss((int) LuckDrawMode.Instance.GoldFreeCd).GreenText() + LanguageManager.GetWord("LuckDrawView_800").Color2Text();
                    }
                    else if (LuckDrawMode.Instance.data.goldFreeTimes > 0) {
                        lab_onePrice.text = LanguageManager.GetWord("LuckDrawView_900").GreenText();
                        // The denominator is the literal 3, e.g. 2 free draws left shows "2/3".
                        lab_Cd.text = (LanguageManager.GetWord("LuckDrawView_1000").Color2Text()) + (LuckDrawMode.Instance.data.goldFreeTimes.ToString() + "/" + 3).GreenText();
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_1700");
                    }
                    else {
                        lab_onePrice.text = (getDataFromSysPrice(3302)).Color2Text();
                        lab_Cd.text = null;
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_1800");
                    }
                    break;

                case CurrentType.Equip:
                    spr_diamOnce.SetItemIcon(900001);
                    spr_diamOnce.transform.localScale = new Vector3(1f, 1f, 1f);
                    NGUITools.SetActive(lab_Cd, true);
                    // While the free cooldown runs, the countdown and paid price 3300 are shown,
                    // and a held single ticket swaps them for " X1" with the ticket icon at double
                    // scale. When the cooldown is over, only the free texts are shown.
                    if (LuckDrawMode.Instance.DiamFreeCd > 0) {

                        lab_Cd.text = TimeUtil.GetTimeHhmmss((int) LuckDrawMode.Instance.DiamFreeCd).GreenText() + LanguageManager.GetWord("LuckDrawView_500").Color2Text();
                        lab_onePrice.text = (getDataFromSysPrice(3300)).Color2Text();
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_1900");
                        if (myzhenbaoquan > 0) {
                            btn_one.label.text = LanguageManager.GetWord("LuckDrawView_2000");
                            lab_onePrice.text = " X1";
                            spr_diamOnce.transform.localScale = new Vector3(2f, 2f, 2f);
                            spr_diamOnce.SetItemIcon(100237);
                        }
                    }
                    else {
                        lab_Cd.text = LanguageManager.GetWord("LuckDrawView_600").Color2Text();
                        lab_onePrice.text = LanguageManager.GetWord("LuckDrawView_700").GreenText();
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_2500");
                    }
                    // The ten-draw icon is reset to scale 1 first, so a ticket shown earlier does
                    // not leave it doubled.
                    spr_diamTen.SetItemIcon(900001);
                    spr_diamTen.transform.localScale = new Vector3(1f, 1f, 1f);
                    if (mytenzhenbaoquan > 0) {
                        lab_tenPrice.text = " X1";
                        spr_diamTen.transform.localScale = new Vector3(2f, 2f, 2f);
                        spr_diamTen.SetItemIcon(100235);
                    }
                    else {
                        lab_tenPrice.text = LuckDrawMode.Instance.DiamondNeedsForEquipTenth.ToString();
                    }

                    // The discount shows only with no ten-ticket and specialPriceCd still after
                    // the server timestamp. It shows the remaining time and 20% of the ten price,
                    // e.g. 2000 gives "400".
                    if (mytenzhenbaoquan == 0 && LuckDrawMode.Instance.specialPriceCd > ServerTime.Instance.Timestamp) {
                        lab_mustGet.text = string.Format(LanguageManager.GetWord("LuckDrawView_1400"), TimeUtil.GetTimeHhmmss((int) LuckDrawMode.Instance.specialPriceCd - ServerTime.Instance.Timestamp));
                        lab_specialPrice.text = LuckDrawMode.Instance.DiamondNeedsForEquipTenth * 0.2f + string.Empty;
                        NGUITools.SetActive(lab_specialPrice, true);
                    }
                    else {
                        // Builds the key from the tab number, e.g. Equip gives
                        // "LuckDrawView_2200".
                        lab_mustGet.text = LanguageManager.GetWord("LuckDrawView_2" + (int) currentType + "00");
                        NGUITools.SetActive(lab_specialPrice, false);
                    }
                    break;

                case CurrentType.Elf:
                    NGUITools.SetActive(lab_specialPrice, false);
                    spr_diamOnce.SetItemIcon(900001);
                    spr_diamOnce.transform.localScale = new Vector3(1f, 1f, 1f);
                    NGUITools.SetActive(lab_Cd, true);
                    // Same three free states as Diam, using the live elfFreeTimes and price 3304.
                    // In the cooling-down and no-free-draw states, a held single ticket replaces
                    // the price with " X1" and the 100236 icon.
                    if (LuckDrawMode.Instance.data.elfFreeTimes > 0 && LuckDrawMode.Instance.ElfFreeCd > 0) {
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_2600");
                        lab_onePrice.text = (getDataFromSysPrice(3304)).Color2Text();
                        lab_Cd.text = TimeUtil.GetTimeHhmmss((int) LuckDrawMode.Instance.ElfFreeCd).GreenText() + LanguageManager.GetWord("LuckDrawView_800").Color2Text();
                        if (myzhenbaoquan > 0) {
                            btn_one.label.text = LanguageManager.GetWord("LuckDrawView_2700");
                            lab_onePrice.text = " X1";
                            spr_diamOnce.transform.localScale = new Vector3(2f, 2f, 2f);
                            spr_diamOnce.SetItemIcon(100236);
                        }
                        else {
                            btn_one.label.text = LanguageManager.GetWord("LuckDrawView_2800");
                            lab_onePrice.text = (getDataFromSysPrice(3304)).Color2Text();
                        }
                    }
                    else if (LuckDrawMode.Instance.data.elfFreeTimes > 0) {
                        lab_onePrice.text = LanguageManager.GetWord("LuckDrawView_900").GreenText();
                        lab_Cd.text = (LanguageManager.GetWord("LuckDrawView_1000").Color2Text()) + (LuckDrawMode.Instance.data.elfFreeTimes.ToString() + "/" + 3).GreenText();
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_2900");
                    }
                    else {
                        lab_Cd.text = null;
                        if (myzhenbaoquan > 0) {
                            btn_one.label.text = LanguageManager.GetWord("LuckDrawView_3000");
                            lab_onePrice.text = " X1";
                            spr_diamOnce.transform.localScale = new Vector3(2f, 2f, 2f);
                            spr_diamOnce.SetItemIcon(100236);
                        }
                        else {
                            btn_one.label.text = LanguageManager.GetWord("LuckDrawView_3600");
                            lab_onePrice.text = (getDataFromSysPrice(3304)).Color2Text();
                        }
                    }
                    spr_diamTen.SetItemIcon(900001);
                    spr_diamTen.transform.localScale = new Vector3(1f, 1f, 1f);
                    // A held ten-ticket shows " X1" with icon 100234; otherwise the elf ten-draw
                    // diamond price is shown.
                    if (mytenzhenbaoquan > 0) {
                        lab_tenPrice.text = " X1";
                        spr_diamTen.transform.localScale = new Vector3(2f, 2f, 2f);
                        spr_diamTen.SetItemIcon(100234);
                    }
                    else {
                        lab_tenPrice.text = LuckDrawMode.Instance.DiamondNeedForElfTen.ToString();
                    }
                    break;

                case CurrentType.Impress:
                    spr_diamOnce.SetItemIcon(900001);
                    spr_diamOnce.transform.localScale = new Vector3(1f, 1f, 1f);
                    NGUITools.SetActive(lab_Cd, true);
                    // Impress has no ticket display: it shows either the countdown with price 3306
                    // or the free texts. The ten price always comes from DiamondNeedForImpressTen.
                    if (LuckDrawMode.Instance.ImpressFreeTimeCd > 0) {

                        lab_Cd.text = TimeUtil.GetTimeHhmmss((int) LuckDrawMode.Instance.ImpressFreeTimeCd).GreenText() + LanguageManager.GetWord("LuckDrawView_500").Color2Text();
                        lab_onePrice.text = (getDataFromSysPrice(3306)).Color2Text();
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_3700");
                    }
                    else {
                        lab_Cd.text = LanguageManager.GetWord("LuckDrawView_600").Color2Text();
                        lab_onePrice.text = LanguageManager.GetWord("LuckDrawView_700").GreenText();
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_3900");
                    }
                    spr_diamTen.SetItemIcon(900001);
                    spr_diamTen.transform.localScale = new Vector3(1f, 1f, 1f);
                    lab_tenPrice.text = LuckDrawMode.Instance.DiamondNeedForImpressTen.ToString();
                    lab_mustGet.text = LanguageManager.GetWord("LuckDrawView_2" + (int) currentType + "00");
                    NGUITools.SetActive(lab_specialPrice, false);
                    break;
                // Down has no free draw, so the cooldown label is hidden and the single price
                // comes from DownInfo.
                case CurrentType.Down:
                    NGUITools.SetActive(lab_specialPrice, false);
                    spr_diamOnce.SetItemIcon(900001);
                    spr_diamOnce.transform.localScale = new Vector3(1f, 1f, 1f);
                    NGUITools.SetActive(lab_Cd, false);
                    btn_one.label.text = LanguageManager.GetWord("LuckDrawView_4000");
                    lab_onePrice.text = LuckDrawMode.Instance.DownInfo.singlePrice.ToString().Color2Text();
                    break;
            }
        }

        /// <summary>
        /// A reconnect closes the panel instead of refreshing it.
        /// </summary>
        public override void OnReConnect() {
            CloseView();
        }

        /// <summary>
        /// Level brackets chosen in OpenView. They select the draw config rows used by
        /// UpdateRightInfo and LoadModelCallBack.
        /// </summary>
        uint Elflevel = 0;
        uint Equiplevel = 0;
        uint ImoressLevel = 0;
        /// <summary>
        /// For each config (30 Elf, 20 Equip, 40 Impress) it picks the first bracket in array order
        /// that is at or above the player level, or the last one if none is. With [30, 50, 80],
        /// level 45 gives 50 and level 90 gives 80. The brackets are recomputed even when the view
        /// is already open.
        /// </summary>
        public override void OpenView() {
            Elflevel = 0;
            Equiplevel = 0;
            ImoressLevel = 0;
            var levels = BaseDataMgr.instance.GetSysChoujiangLevel(30);
            for (var i = 0; i < levels.Length; i++) {
                if (MeVo.instance.Level <= levels[i]) {
                    Elflevel = levels[i];
                    break;
                }
            }
            if (Elflevel == 0) {
                Elflevel = levels[levels.Length - 1];
            }
            levels = BaseDataMgr.instance.GetSysChoujiangLevel(20);
            for (var i = 0; i < levels.Length; i++) {
                if (MeVo.instance.Level <= levels[i]) {
                    Equiplevel = levels[i];
                    break;
                }
            }
            if (Equiplevel == 0) {
                Equiplevel = levels[levels.Length - 1];
            }

            levels = BaseDataMgr.instance.GetSysChoujiangLevel(40);
            for (var i = 0; i < levels.Length; i++) {
                if (MeVo.instance.Level <= levels[i]) {
                    ImoressLevel = levels[i];
                    break;
                }
            }
            if (ImoressLevel == 0) {
                ImoressLevel = levels[levels.Length - 1];
            }
            GetBackGroundEffect();
        }

        /// <summary>
        /// Calls the base open only when the view is not already open, so calling OpenView again
        /// only recomputes the brackets.
        /// </summary>
        private void GetBackGroundEffect() {
            if (IsOpened == true) return;
            base.OpenView();
        }

        /// <summary>
        /// Sends the same EquipOnce request as a single equip draw without a ticket.
        /// </summary>
        private void OkClickback1() {
            //点击提示的确定回调
            LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.EquipOnce);
        }

        /// <summary>
        /// Equip reads the equip ticket counts and names items 100237 and 100235; Elf reads the elf
        /// counts, names 100236 and 100234, and also redraws the single-draw button like
        /// AutoUpdateCDTime. Any other tab hides the ticket label and returns, leaving the counts
        /// unchanged.
        /// </summary>
        private void updateZhenbaoQuan() {
            SysItemVo item3 = BaseDataMgr.instance.GetDataById<SysItemVo>(ZhenBaoQuanId);
            uint id;
            if (currentType == CurrentType.Equip) {
                id = 100235;
                myzhenbaoquan = LuckDrawMode.Instance.equipzhenbaoquan;
                mytenzhenbaoquan = LuckDrawMode.Instance.equiptenzhenbaoquan;
                if (mytenzhenbaoquan > 0) {
                    lab_tenPrice.text = " X1";
                    spr_diamTen.transform.localScale = new Vector3(2f, 2f, 2f);
                    spr_diamTen.SetItemIcon(100235);
                }
                else {
                    lab_tenPrice.text = LuckDrawMode.Instance.DiamondNeedsForEquipTenth.ToString();
                    spr_diamTen.SetItemIcon(900001);
                    spr_diamTen.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
            else if (currentType == CurrentType.Elf) {
                id = 100234;
                item3 = BaseDataMgr.instance.GetDataById<SysItemVo>(100236);
                myzhenbaoquan = LuckDrawMode.Instance.elfzhenbaoquan;
                mytenzhenbaoquan = LuckDrawMode.Instance.elftenzhenbaoquan;
                spr_diamOnce.SetItemIcon(900001);
                spr_diamOnce.transform.localScale = new Vector3(1f, 1f, 1f);
                NGUITools.SetActive(lab_Cd, true);
                if (LuckDrawMode.Instance.data.elfFreeTimes > 0 && LuckDrawMode.Instance.ElfFreeCd > 0) {
                    btn_one.label.text = LanguageManager.GetWord("LuckDrawView_4700");
                    lab_onePrice.text = (getDataFromSysPrice(3304)).Color2Text();
                    lab_Cd.text = TimeUtil.GetTimeHhmmss((int) LuckDrawMode.Instance.ElfFreeCd).GreenText() + LanguageManager.GetWord("LuckDrawView_800").Color2Text();
                    if (myzhenbaoquan > 0) {
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_4800");
                        lab_onePrice.text = " X1";
                        spr_diamOnce.transform.localScale = new Vector3(2f, 2f, 2f);
                        spr_diamOnce.SetItemIcon(100236);
                    }
                    else {
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_4900");
                        lab_onePrice.text = (getDataFromSysPrice(3304)).Color2Text();
                    }
                }
                else if (LuckDrawMode.Instance.data.elfFreeTimes > 0) {
                    lab_onePrice.text = LanguageManager.GetWord("LuckDrawView_900").GreenText();
                    lab_Cd.text = (LanguageManager.GetWord("LuckDrawView_1000").Color2Text()) + (LuckDrawMode.Instance.data.elfFreeTimes.ToString() + "/" + 3).GreenText();
                    btn_one.label.text = LanguageManager.GetWord("LuckDrawView_5000");

                }
                else {
                    lab_Cd.text = null;
                    if (myzhenbaoquan > 0) {
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_5100");
                        lab_onePrice.text = " X1";
                        spr_diamOnce.transform.localScale = new Vector3(2f, 2f, 2f);
                        spr_diamOnce.SetItemIcon(100236);
                    }
                    else {
                        btn_one.label.text = LanguageManager.GetWord("LuckDrawView_5200");
                        lab_onePrice.text = (getDataFromSysPrice(3304)).Color2Text();
                    }
                }
                if (mytenzhenbaoquan > 0) {
                    lab_tenPrice.text = " X1";
                    spr_diamTen.transform.localScale = new Vector3(2f, 2f, 2f);
                    spr_diamTen.SetItemIcon(100234);
                }
                else {
                    lab_tenPrice.text = LuckDrawMode.Instance.DiamondNeedForElfTen.ToString();
                    spr_diamTen.SetItemIcon(900001);
                    spr_diamTen.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
            else {
                NGUITools.SetActive(lbl_zhenbaoquan, false);
                return;
            }
            goodsName = item3.name;
            SysItemVo item2 = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            NGUITools.SetActive(lbl_zhenbaoquan, true);
            // Two lines from the same format key, each a ticket name with its count: single
            // tickets first, then ten-tickets.
            lbl_zhenbaoquan.text = string.Format(LanguageManager.GetWord("LuckDrawView_1300"), goodsName, myzhenbaoquan) + "\n" + string.Format(LanguageManager.GetWord("LuckDrawView_1300"), item2.name, mytenzhenbaoquan);
        }

        #region right info

        /// <summary>
        /// Last config row or Down chest info, shared by UpdateRightInfo and LoadModelCallBack.
        /// </summary>
        private SysChouJiangReward sysChouJiang;
        private PCustomDataType.PSoulChest soulChest;

        /// <summary>
        /// Fills the reward slots, loads the showcase model and sets the tab texts. Rewards and
        /// models are indexed by MeVo job minus 1, so job 2 on Elf reads config 30 at
        /// show_reward[1] and model[1].
        /// </summary>
        private void UpdateRightInfo() {
            NGUITools.SetActive(lab_specialPrice, false);
            switch (currentType) {
                case CurrentType.Diam:
                case CurrentType.Equip:
                    // Diam and Equip share the Equiplevel bracket but use config ids 10 and 20
                    // from the tab number.
                    sysChouJiang = BaseDataMgr.instance.GetSysChoujiangVo((int)currentType * 10, (int)Equiplevel);
                    var showReward1 = sysChouJiang.show_reward[MeVo.instance.job - 1];
                    for (int i = 0; i < items.transform.childCount; i++) {
                        itemList[i].initContainer();
                        itemList[i].setGoods(showReward1[i]);
                        itemList[i].updateGoodsSprite(true);
                    }
                    CreatModel(sysChouJiang.model_type, sysChouJiang.model[MeVo.instance.job - 1]);
                    // Same discount rule as the Equip branch of AutoUpdateCDTime, applied here to
                    // Diam as well.
                    if (mytenzhenbaoquan == 0 && LuckDrawMode.Instance.specialPriceCd > ServerTime.Instance.Timestamp) {
                        lab_mustGet.text = string.Format(LanguageManager.GetWord("LuckDrawView_1400"), TimeUtil.GetTimeHhmmss((int) LuckDrawMode.Instance.specialPriceCd - ServerTime.Instance.Timestamp));
                        lab_specialPrice.text = LuckDrawMode.Instance.DiamondNeedsForEquipTenth * 0.2f + string.Empty;
                        NGUITools.SetActive(lab_specialPrice, true);
                    }
                    else {
                        lab_mustGet.text = LanguageManager.GetWord("LuckDrawView_2" + (int) currentType + "00");
                        NGUITools.SetActive(lab_specialPrice, false);
                    }
                    lab_name.text = LanguageManager.GetWord("LuckDrawView_4" + (int) currentType + "00");
                    lab_desc.text = LanguageManager.GetWord("LuckDrawView_3" + (int) currentType + "00");
                    lab_time.text = string.Empty;
                    break;
                case CurrentType.Elf:
                    sysChouJiang = BaseDataMgr.instance.GetSysChoujiangVo((int)currentType * 10, (int)Elflevel);
                    var showReward2 = sysChouJiang.show_reward[MeVo.instance.job - 1];
                    for (int i = 0; i < items.transform.childCount; i++) {
                        itemList[i].initContainer();
                        itemList[i].setGoods(showReward2[i]);
                        itemList[i].updateGoodsSprite(true);
                    }
                    CreatModel(sysChouJiang.model_type, sysChouJiang.model[MeVo.instance.job - 1]);
                    lab_mustGet.text = LanguageManager.GetWord("LuckDrawView_2" + (int) currentType + "00");
                    lab_name.text = LanguageManager.GetWord("LuckDrawView_4" + (int) currentType + "00");
                    lab_desc.text = LanguageManager.GetWord("LuckDrawView_3" + (int) currentType + "00");
                    lab_time.text = string.Empty;
                    break;
                case CurrentType.Impress:
                    sysChouJiang = BaseDataMgr.instance.GetSysChoujiangVo((int)currentType * 10, (int)ImoressLevel);
                    var showReward3 = sysChouJiang.show_reward[MeVo.instance.job - 1];
                    for (int i = 0; i < items.transform.childCount; i++) {
                        itemList[i].initContainer();
                        itemList[i].setGoods(showReward3[i]);
                        itemList[i].updateGoodsSprite(true);
                    }
                    CreatModel(sysChouJiang.model_type, sysChouJiang.model[MeVo.instance.job - 1]);
                    lab_mustGet.text = LanguageManager.GetWord("LuckDrawView_2" + (int) currentType + "00");
                    NGUITools.SetActive(lab_specialPrice, false);
                    lab_name.text = LanguageManager.GetWord("LuckDrawView_4" + (int) currentType + "00");
                    lab_desc.text = LanguageManager.GetWord("LuckDrawView_3" + (int) currentType + "00");
                    lab_time.text = string.Empty;
                    break;
                case CurrentType.Down:
                    soulChest = LuckDrawMode.Instance.DownInfo;
                    // Down slots come from DownInfo.todayHot, and the model is the weekHot id.
                    for (int i = 0; i < items.transform.childCount; i++) {
                        itemList[i].initContainer();
                        itemList[i].setGoods(soulChest.todayHot[i]);
                        itemList[i].updateGoodsSprite(true);
                    }
                    CreatModel(soulChest.modelType, soulChest.weekHot);
                    lab_mustGet.text = string.Empty;
                    lab_name.text = LanguageManager.GetWord("LuckDrawView_4" + (int) currentType + "00");
                    // Remaining time is DownInfo.endTime minus the current server time as
                    // converted by TimeUtil.ConvertDateTimeInt, then shown by GetTimeDdHhmm2.
                    int restTime = Convert.ToInt32(LuckDrawMode.Instance.DownInfo.endTime - TimeUtil.ConvertDateTimeInt(TimeUtil.GetServerDateTime()));
                    lab_desc.text = LanguageManager.GetWord("LuckDrawView_3" + (int) currentType + "00");
                    NGUITools.SetActive(lab_time, true);
                    lab_time.text = TimeUtil.GetTimeDdHhmm2(restTime);

                    break;
            }
        }

        private Vector3 position;
        private Vector3 rotation;
        private Vector3 scale;
        private GameObject modelDisplay;
        private RoleDisplay roleModel;
        private string mappingUrl;
        private int modelType;
        /// <summary>
        /// Destroys the previous showcase first, then picks asset paths by modelType. Types 1, 2, 4
        /// and 9 use monster paths with material suffix "00". Type 3 uses wing paths with "01",
        /// e.g. id 123 gives "Model/wing/123/FBX/Materials/12301.assetbundle". Type 5 builds a
        /// RoleDisplay for the player's job, and type 8 loads a UI effect with no material. Any
        /// other type loads nothing.
        /// </summary>
        private void CreatModel(uint modelType, uint modelId) {
            if (modelDisplay != null) {
                GameObject.Destroy(modelDisplay);
                modelDisplay = null;
            }
            switch (modelType) {
                case 1:
                case 2:
                case 4:
                case 9:
                    mappingUrl = "Model/Monster/" + modelId + "/FBX/Materials/" + modelId + "00.assetbundle";
                    BatchLoader.LoadUnit("Model/Monster/" + modelId + "/Model/" + modelId + ".assetbundle"
                        , mappingUrl, LoadModelCallBack);
                    break;
                case 3:
                    mappingUrl = "Model/wing/" + modelId + "/FBX/Materials/" + modelId + "01.assetbundle";
                    BatchLoader.LoadUnit("Model/wing/" + modelId + "/Model/" + modelId + ".assetbundle"
                        , mappingUrl, LoadModelCallBack);
                    break;
                case 5:
                    roleModel = new RoleDisplay();
                    roleModel.CreateRole(MeVo.instance.job, 0, 0, modelId, 0, 0, 0, LoadModelCallBack);
                    break;
                case 8:
                    BatchLoader.LoadUnit("Effect/UI/" + modelId + ".assetbundle", null, LoadModelCallBack);
                    break;
            }
        }

        /// <summary>
        /// Finishes a model load. If the panel has closed the object is destroyed; otherwise the
        /// position, scale and rotation for the current tab are read again and applied under the
        /// model container.
        /// </summary>
        private void LoadModelCallBack(GameObject obj) {
            if(false == LuckDrawView.Instance.IsOpened) {
                GameObject.Destroy(obj);
                return;
            }
            if (currentType == CurrentType.Down) {
                soulChest = LuckDrawMode.Instance.DownInfo;
                // modelHight arrives as a string and is parsed as an int for the vertical offset.
                position = new Vector3(0, int.Parse(soulChest.modelHight), 0);
                scale = new Vector3(soulChest.modelRatio, soulChest.modelRatio, soulChest.modelRatio);
                rotation = new Vector3(soulChest.showAngle[0], soulChest.showAngle[1], soulChest.showAngle[2]);
                // Only the Down and Elf branches assign the modelType field, which decides below
                // whether a collider is added.
                modelType = soulChest.modelType;
            }
            else if (currentType == CurrentType.Impress) {
                sysChouJiang = BaseDataMgr.instance.GetSysChoujiangVo((int)currentType * 10, (int)ImoressLevel);
                position = new Vector3(0, sysChouJiang.model_hight, 0);
                scale = new Vector3(sysChouJiang.model_ratio, sysChouJiang.model_ratio, sysChouJiang.model_ratio);
                rotation = new Vector3(sysChouJiang.show_angle[0], sysChouJiang.show_angle[1], sysChouJiang.show_angle[2]);
            }
            else if (currentType == CurrentType.Elf) {
                sysChouJiang = BaseDataMgr.instance.GetSysChoujiangVo((int)currentType * 10, (int)Elflevel);
                position = new Vector3(0, sysChouJiang.model_hight, 0);
                scale = new Vector3(sysChouJiang.model_ratio, sysChouJiang.model_ratio, sysChouJiang.model_ratio);
                rotation = new Vector3(sysChouJiang.show_angle[0], sysChouJiang.show_angle[1], sysChouJiang.show_angle[2]);
                modelType = (int)sysChouJiang.model_type;
            }
            else if (currentType == CurrentType.Equip) {
                sysChouJiang = BaseDataMgr.instance.GetSysChoujiangVo((int)currentType * 10, (int)Equiplevel);
                position = new Vector3(0, sysChouJiang.model_hight, 0);
                scale = new Vector3(sysChouJiang.model_ratio, sysChouJiang.model_ratio, sysChouJiang.model_ratio);
                rotation = new Vector3(sysChouJiang.show_angle[0], sysChouJiang.show_angle[1], sysChouJiang.show_angle[2]);
            }
            // Replaces whatever display is still held, so only the newest loaded object remains
            // under the container.
            if (modelDisplay != null) {
                GameObject.Destroy(modelDisplay);
            }
            modelDisplay = obj;
            // SpinWithMouse rotates the new object from now on.
            spin.target = modelDisplay.transform;
            obj.transform.parent = model.transform;
            obj.transform.localPosition = position;
            obj.transform.localRotation = Quaternion.Euler(rotation);
            obj.transform.localScale = scale;

            // An existing collider on the model is disabled; a type 8 effect instead gets a flat
            // 1×1 collider, added if missing.
            if (obj.GetComponent<BoxCollider>() != null) {
                obj.GetComponent<BoxCollider>().enabled = false;
            }
            if (modelType == 8) {
                NGUITools.AddMissingComponent<BoxCollider>(obj).size = new Vector3(1f, 1f, 0f);
            }
            // Moves the object and its children to the layer named TopUI.
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
        }

        #endregion
    }
}
