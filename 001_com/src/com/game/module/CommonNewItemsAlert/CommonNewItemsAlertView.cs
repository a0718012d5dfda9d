/*
 * Shows a popup of newly gained goods in batches. Callers add goods through the add methods, then
 * addComplete queues them as one batch and opens the view. On open, HandleAfterOpenView takes the
 * next batch and lays out up to ITEM_MAX slots centred in a row; a longer batch is shown eight at
 * a time, one page per mask click. Clicking the mask moves to the next page or batch, or closes
 * the view when nothing is left. An optional countdown closes the view by timer, and closing
 * clears all queued goods, timers and per-open settings.
 */
using com.game.Public.Confirm;
using com.game.utils;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.map;
using com.game.module.effect;
using Com.Game.Module.Trump;
using PCustomDataType;
using com.game.module.GetTrumpEffectView;
using Assets.Scripts.com.game.module.Tips;
using com.game.consts;
using com.game.sound;
using com.game.data;
using com.game.manager;
namespace Com.Game.Module.CommonNewItemsAlert
{
    public class CommonNewItemsAlertView : BaseView<CommonNewItemsAlertView>
    {
        /// <summary>Kinds of alert, each its seconds before addComplete's batch closes by itself: a goods tip, 3.</summary>
        public enum TipType
        {
            GOODTIP = 3,
        }

        /// <summary>
        /// Number of item slots built in Init and the most items shown on one page; the mask click
        /// removes the same count, written there as 8, when paging.
        /// </summary>
        public const int ITEM_MAX = 8;
        private UILabel lblTitle;
        private UILabel lblBottom;
        private UILabel lblDesc;
        private UISprite spTitle;
        private UIPanel panel;
        private bool isShowEffect = true;
        private UILabel LoveTask;

        private string _strTitle = string.Empty;

        private List<ItemContainer> itemContainerList = new List<ItemContainer>();
        private List<UILabel> itemNameList = new List<UILabel>();

        /// <summary>
        /// Goods added since the last addComplete; nothing here is shown until addComplete queues
        /// it.
        /// </summary>
        private List<ShowReward> tempItemDataList = new List<ShowReward>();
        /// <summary>
        /// The page source currently on screen; while paging it holds only the entries not yet
        /// shown.
        /// </summary>
        private List<ShowReward> needLoadItemDataList = new List<ShowReward>();
        /// <summary>
        /// Completed batches waiting to be shown, one per addComplete call.
        /// </summary>
        private Queue<List<ShowReward>> needLoadItemQueue = new Queue<List<ShowReward>>();
        private bool _hasTrumpItem = false;
        /// <summary>
        /// One-shot flag set outside this view; the next open shows the LoveTask label and clears
        /// it.
        /// </summary>
        public static bool islovetask = false;
        /// <summary>
        /// True while the current list has more than ITEM_MAX entries, so the next mask click shows
        /// the rest instead of the next batch.
        /// </summary>
        private bool _needReShow = false;

        private int closeTime;
        private int autoCloseS;

        /// <summary>
        /// Handle for the repeating countdown timer, cancelled before each page or batch change and
        /// on close so only one countdown runs.
        /// </summary>
        private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();

        private Action guideCallBack;

        public override string url
        {
            get
            {
                return "UI/CommonNewItemsAlert/CommonNewItemsAlertView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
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
        /// Seconds left before auto-close; zero means no countdown, and the bottom label shows its
        /// static text.
        /// </summary>
        private uint CountDown = 0;
        private string desc;
        /// <summary>
        /// Set by addComplete when a batch is held back instead of opened, and cleared on each
        /// open.
        /// </summary>
        public bool ShowAfterTrumpEffect { get; private set; }

        protected override void Init()
        {
            lblTitle = this.FindInChild<UILabel>("win/title");
            spTitle = this.FindInChild<UISprite>("win/win_diban");
            lblBottom = this.FindInChild<UILabel>("down/hh");
            panel = this.gameObject.GetComponent<UIPanel>();
            for (int i = 0; i < ITEM_MAX; i++)
            {
                // Slot N, for N from 1 to ITEM_MAX, is found at "grid/N" with its name label at
                // "grid/N/item_name_N".
                var lbl = this.FindInChild<UILabel>("grid/" + (i + 1) + "/item_name_" + (i + 1));
                itemNameList.Add(lbl);
                lbl.text = string.Empty;
                var item = this.FindInChild<Transform>("grid/" + (i + 1)).gameObject.AddMissingComponent<ItemContainer>();
                item.initContainer();
                itemContainerList.Add(item);
            }
            this.FindInChild<UIWidgetContainer>("mask").onClick = (go) =>
            {
                if (_needReShow)
                {
                    if (isShowTween != ShowTweenType.NONE)
                    {
                        showTween.PlayForward();
                    }
                    // Drop the eight items just shown; _needReShow stays true, so
                    // HandleAfterOpenView reuses the rest of this list instead of dequeuing.
                    // Example: 11 items show 8, then the remaining 3.
                    needLoadItemDataList.RemoveRange(0, 8);
                    autoStepHandler.Cancel();
                    // Every later page or batch gets a three-second countdown, whatever the first
                    // one used.
                    CountDown = 3;
                    HandleAfterOpenView();
                }
                else
                {
                    if (needLoadItemQueue.Count > 0)
                    {
                        if (isShowTween != ShowTweenType.NONE)
                        {
                            showTween.PlayForward();
                        }
                        autoStepHandler.Cancel();
                        CountDown = 3;
                        HandleAfterOpenView();
                    }
                    else
                    {
                        // No page or batch is left, so close, then fire updateCallback once.
                        CloseView();
                        if (null != updateCallback)
                        {
                            updateCallback();
                            updateCallback = null;
                        }
                    }
                }
            };
            LoveTask = this.FindInChild<UILabel>("win/LoveTask");
            NGUITools.SetActive(LoveTask, false);

            lblDesc = this.FindInChild<UILabel>("desc");
            // desc is read only here, so SetDesc must run before Init for its text to appear; an
            // empty desc hides the label.
            lblDesc.text = desc;
            NGUITools.SetActive(lblDesc, !string.IsNullOrEmpty(desc));
        }

        public void SetDesc(string desc)
        {
            this.desc = desc;
        }

        public void AddGuideCallBack(Action callBack = null)
        {
            guideCallBack = callBack;
        }

        public override void OpenView()
        {
            // During a scene change the view is not opened and the pending goods are discarded.
            if (Singleton<MapMode>.Instance.IsChangingScene)
            {
                resetGoods();
                return;
            }
            base.OpenView();
        }

        private void BgEffectCreatedCallback(GameObject obj)
        {
            // The effect asset loads asynchronously; skip it if the view was destroyed or closed
            // in the meantime.
            if (!gameObject || !IsOpened)
            {
                return;
            }
            var go = NGUITools.AddChild(gameObject, obj);
            CommonEffectControler.DoGameObject(go, UrlUtils.GetUIEffectUrl("30017"));
            go.transform.localPosition = new Vector3(-3f, 209f);
            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
        }

        protected override void HandleAfterOpenView()
        {
            if (islovetask)
            {
                NGUITools.SetActive(LoveTask, true);
                islovetask = false;
            }
            else
            {
                NGUITools.SetActive(LoveTask, false);
            }
            if (!_needReShow)
            {
                // Take the next batch only when not paging. The queue must hold a batch at this
                // point, or Dequeue throws.
                needLoadItemDataList = needLoadItemQueue.Dequeue();
            }
            NGUITools.SetLayer(FindChild("mask"), LayerMask.NameToLayer("Viewport"));
            panel.depth += 1000;
            ShowAfterTrumpEffect = false;
            if (!StringUtils.isEmpty(_strTitle))
            {
                lblTitle.text = _strTitle;
            }
            else
            {
                // With no title the sprite header is shown and the background effect is loaded, at
                // most once until close resets isAddEffet.
                if (!isAddEffet && isShowEffect)
                {
                    isAddEffet = true;
                    AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), BgEffectCreatedCallback);
                }
            }
            NGUITools.SetActive(lblTitle, !StringUtils.isEmpty(_strTitle));
            NGUITools.SetActive(spTitle, !lblTitle.gameObject.activeSelf);

            var maxNum = needLoadItemDataList.Count;
            // More than ITEM_MAX entries turns paging on; only the first eight are shown now.
            if (maxNum > ITEM_MAX)
            {
                maxNum = ITEM_MAX;
                _needReShow = true;
            }
            else
            {
                _needReShow = false;
            }

            for (int i = 0; i < itemContainerList.Count; i++)
            {
                itemContainerList[i].SetActive(false);
                NGUITools.SetActive(itemNameList[i], false);
            }
            // Slots are 110 units apart and centred on zero: for 3 items x is -110, 0, 110; for 8
            // items it starts at -385.
            float lessLeftX = -(maxNum - 1) * 55;
            for (int i = 0; i < maxNum; i++)
            {
                itemContainerList[i].setGoods(needLoadItemDataList[i]._PGoodsSimple.id, (uint)needLoadItemDataList[i].keyID, true, 0);
                itemContainerList[i].SetBind(needLoadItemDataList[i]._PGoodsSimple.bind);
                itemContainerList[i].updateGoodsSprite();
                itemContainerList[i].setItemCount(needLoadItemDataList[i]._PGoodsSimple.count);
                itemContainerList[i].transform.localPosition = new Vector3(lessLeftX, 0, 0);
                itemContainerList[i].SetActive(true);
                if (itemContainerList[i].IsEquip)
                {
                    itemNameList[i].text = VoUtils.GetEquipNameShow(itemContainerList[i].GoodsInfo);
                    itemNameList[i].color = GoodsConst.ConvertColor(itemContainerList[i].EquipVo.color);
                    NGUITools.SetActive(itemNameList[i], true);
                }
                else
                {
                    // Non-equipment without item data keeps its name label hidden.
                    if (itemContainerList[i].ItemVo != null)
                    {
                        itemNameList[i].text = itemContainerList[i].ItemVo.name;
                        itemNameList[i].color = GoodsConst.ConvertColor(itemContainerList[i].ItemVo.color);
                        NGUITools.SetActive(itemNameList[i], true);
                    }
                }
                lessLeftX += 110;
            }
            if (CountDown > 0)
            {
                // The first tick comes after 0.1 s, then one every second, CountDown ticks in all.
                // With 3, the label reads 2, then 1, and the third tick closes the view about 2.1
                // s after opening.
                vp_Timer.In(0.1f, CountDownFunc, (int)CountDown, 1.0f, autoStepHandler);
            }
            showBottomLabel();
            SoundMgr.Instance.PlayUIAudio("3006", 0f, false);
            // Toggling the object off and on re-runs OnDisable and OnEnable on its components
            // after the slots change.
            this.gameObject.SetActive(false);
            this.gameObject.SetActive(true);
        }

        protected override void HandleBeforeCloseView()
        {
            // The guide callback fires once per close and is then dropped.
            if (null != guideCallBack)
            {
                guideCallBack();
                guideCallBack = null;
            }
            // Closing discards every queued batch, including ones not yet shown. Title, effect and
            // countdown settings also revert to their defaults for the next open.
            resetGoods();
            vp_Timer.CancelAll("CountDownFunc");
            vp_Timer.CancelAll("ChangeTime");
            CountDown = 0;
            _strTitle = string.Empty;
            isAddEffet = false;
            isShowEffect = true;
            if (Singleton<GoodsTipsView>.Instance.IsOpened)
            {
                Singleton<GoodsTipsView>.Instance.CloseView();
            }

        }

        public void resetGoods()
        {
            _hasTrumpItem = false;
            needLoadItemDataList.Clear();
            needLoadItemQueue.Clear();
        }

        public void setTitle(string title = "")
        {

            _strTitle = title;
        }

        public void SetCountDownClose(uint second = 3)
        {
            // Takes effect when HandleAfterOpenView next starts a countdown; addComplete also
            // writes CountDown from its own argument.
            CountDown = second;
        }

        public void ShowEffect(bool value = true)
        {
            isShowEffect = value;
        }

        private void CountDownFunc()
        {
            // Each tick lowers CountDown by one and refreshes the label; reaching zero closes the
            // view.
            CountDown--;
            if (CountDown > 0)
            {
                showBottomLabel();
            }
            else
            {
                CloseView();
            }
        }

        private void showBottomLabel()
        {
            // The label is null until Init has found the widget.
            if (this.lblBottom == null)
            {
                return;
            }
            if (CountDown > 0)
            {
                lblBottom.text = string.Format(LanguageManager.GetWord("CommonNewItemsAlertView_200"), CountDown);
            }
            else
            {
                lblBottom.text = LanguageManager.GetWord("CommonNewItemsAlertView_300");
            }
        }

        public void setGoodsList(List<ItemContainer> goodsList)
        {
            // Each container's id, count and bind become a pending reward in the open batch.
            foreach (var shi in goodsList)
            {
                PGoodsSimple data = new PGoodsSimple() { id = shi.GoodsId, count = shi.itemCount(), bind = shi.isBind };
                ShowReward sr = new ShowReward(data);
                tempItemDataList.Add(sr);
                judgeHasTrumpItem(data);
            }
        }

        public void addPKeyValueList(List<PGoodsSimple> goods)
        {
            foreach (var p in goods)
            {
                addOneGoods(p.id, p.count, p.bind);
            }
        }

        public void addOneGoods(uint tgoodsId, uint tcount, byte tbind = 0, int keyId = 0)
        {
            PGoodsSimple data = new PGoodsSimple() { id = tgoodsId, count = tcount, bind = tbind };
            ShowReward sr = new ShowReward(data, keyId);
            tempItemDataList.Add(sr);
            judgeHasTrumpItem(data);
        }

        public void addAllGoods(uint[][] sv, byte tbind = 0)
        {
            // Each row of sv is read as the id at index 0 and the count at index 1, and every row
            // gets the same bind value.
            foreach (var kvp in sv)
            {
                PGoodsSimple data = new PGoodsSimple() { id = kvp[0], count = kvp[1], bind = tbind };
                ShowReward sr = new ShowReward(data);
                tempItemDataList.Add(sr);
                judgeHasTrumpItem(data);
            }
        }

        public void addComplete(int autoCloseS = 3)
        {
            // The parameter shadows the field: this line sets the countdown, while the check below
            // reads the field.
            CountDown = (uint)autoCloseS;
            if (this.autoCloseS > 0)
            {
                this.ChangeTime();
            }

            // The pending list itself is queued and then replaced, so later adds start a new
            // batch.
            needLoadItemQueue.Enqueue(tempItemDataList);
            tempItemDataList = new List<ShowReward>();
            // A new unowned trump item or an open CommonGetTreasureView holds the batch in the
            // queue instead of opening. If the view is already open, the batch waits for a mask
            // click.
            if (this._hasTrumpItem || Singleton<CommonGetTreasureView>.Instance.IsOpened)
            {
                ShowAfterTrumpEffect = true;
                this._hasTrumpItem = false;
            }
            else
            {
                if (!this.IsOpened)
                {
                    OpenView();
                }
            }
        }

        private void judgeHasTrumpItem(PGoodsSimple p)
        {
            // Once one trump item is found, the rest of the batch skips the lookups until
            // addComplete or resetGoods clears the flag.
            if (_hasTrumpItem)
            {
                return;
            }
            int[] type = GoodsConst.GetGoodsOrEquipColorTypes((int)p.id);
            if (type[1] == 5 && type[2] == 6)
            {
                var item = BaseDataMgr.instance.GetDataById<SysItemVo>(p.id);
                // The first integer parsed from the item's other field is used as the trump id.
                var trump = BaseDataMgr.instance.GetDataById<SysTrumpVo>((uint)StringUtils.GetStringToInt(item.other)[0]);
                if (!TrumpLogic.IsOwn(trump))
                {
                    _hasTrumpItem = true;
                }
            }
        }

        private void ChangeTime()
        {
            // Re-schedules itself every second while the field is positive, then closes only if
            // closeTime is positive.
            if (this.autoCloseS > 0)
            {
                this.autoCloseS--;
                vp_Timer.In(1f, this.ChangeTime);
            }
            else if(this.closeTime > 0)
            {
                this.CloseView();
            }
        }

        public override void CloseView()
        {
            // Stop the countdown first, so it cannot call CloseView again after the view has
            // closed.
            this.autoStepHandler.Cancel();
            base.CloseView();
            if (null != CallBack)
            {
                CallBack();
            }
            CallBack = null;
        }

        private bool isAddEffet = false;

        private uint[] GetGoods;



        /// <summary>
        /// Invoked once by CloseView after the base close, then set to null.
        /// </summary>
        public Action CallBack;

    }
}
