/*
 * Drives a panel for an idle reward feature. It shows the remaining time with a progress bar, and
 * the current and next VIP rate bonus. It has two item rows with quantity selectors that consume
 * goods, a use button for item 100242, and award-preview and effect-detail popups. Init wires the
 * widgets and buttons once. HandleAfterOpenView then runs UpdateInfo and UpdateTips. The handlers
 * registered in RegisterUpdateHandler re-run those refreshes whenever OffHookMode or GoodsMode
 * raise dataUpdated. The fields maxUse and useItem carry the selected quantity of item 100242
 * between UpdateGuajiItem, OnChangeNum and OnUseItem.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.VIP;
using com.game;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.module.Mall;
using com.game.utils;
using LitJson;
using PCustomDataType;
using Proto;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Com.Game.Module.OffHook
{
    public class OffHookView : BaseView<OffHookView>
    {
        private UILabel time;
        private UILabel exp;
        private UILabel level;
        private UILabel level2;
        private UILabel rate;
        private UILabel remainTime;
        private UILabel maxTimeLabel;
        private UILabel guajiNumLabel;
        private List<ItemContainer> items;
        private ItemContainer guajiItem;

        /// <summary>
        /// Upper bound and current selection for item 100242. UpdateGuajiItem resets both to
        /// GetMaxUseCount, OnChangeNum keeps useItem within 1..maxUse (0 when maxUse is 0), and
        /// OnUseItem spends useItem.
        /// </summary>
        private int maxUse = 1;
        private int useItem = 1;

        /// <summary>
        /// UpdateItem reassigns add, reduce and btn_use on every call. After OpenExpAddWin runs,
        /// they refer to the buttons of the "right/3" row.
        /// </summary>
        private Button btn_get;
        private Button add;
        private Button reduce;
        private Button btn_use;
        private Button btn_getReward;

        /// <summary>
        /// Marker under the use button, shown or hidden by UpdateTips from ChectTipsHOOKItme.
        /// </summary>
        private GameObject m_useHHHD;
        
        //进度条
        private UISprite expProgress;

        private UISprite spr_item;

        private GameObject AwardPreview;
        private GameObject EffectDetail;

        public override string url
        {
            get { return @"UI/OffHook/OffHookView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// All widgets are located by child path, so these strings must match the prefab hierarchy
        /// loaded from url.
        /// </summary>
        protected override void Init()
        {
            btn_getReward = FindInChild<Button>("left/btn_getReward");
            btn_getReward.onClick = GetOnClick;

            //Game Close!
            FindInChild<Button>("btn_close").onClick = (go) => CloseView();

            expProgress = this.FindInChild<UISprite>("left/expBg/exp");
            remainTime = FindInChild<UILabel>("left/time");
            guajiNumLabel = FindInChild<UILabel>("left/use_count/Label");
            spr_item = FindInChild<UISprite>("left/use_count/icon");
            // The result of getGoodsVo is dereferenced directly, so the item config must contain
            // item 100242 or Init throws.
            SysItemVo sysItemVo = BaseDataMgr.instance.getGoodsVo(100242u);
            spr_item.SetItemIcon(sysItemVo.icon);

            FindInChild<Button>("left/btn_detail").onClick = (go) => OpenEffectDetail();
            FindInChild<Button>("left/btn_search").onClick = (go) => OpenAwardPreview();

            btn_use = FindInChild<Button>("left/btn_use");
            btn_use.onClick = OnUseItem;
            m_useHHHD = btn_use.FindChild("hhhd");

            EffectDetail = FindChild("EffectDetail");
            EffectDetail.FindInChild<Button>("btn_close").onClick = (go) => CloseEffectDetail();

            AwardPreview = FindChild("AwardPreview");
            AwardPreview.FindInChild<Button>("btn_close").onClick = (go) => CloseAwardPreview();
        }

        /// <summary>
        /// Rejects the claim with the OffHookView_400 message when there is no info or its goods
        /// list is empty; otherwise it opens OffHookTip.
        /// </summary>
        private void GetOnClick(GameObject go)
        {
            if (OffHookMode.Instance.info == null || OffHookMode.Instance.info.goods.Count==0)
            {
                MessageManager.Show(LanguageManager.GetWord("OffHookView_400"));
            }
            else
            {
                OffHookTip.Instance.OpenView();
            }
        }

        void UpdateTips()
        {
            m_useHHHD.gameObject.SetActive(OffHookMode.Instance.ChectTipsHOOKItme());
        }

        /// <summary>
        /// Fills the right-hand panel. It compares the bonus from GetGrowFreeTime(..., 13) for the
        /// current VIP level with the next level, then rebuilds the two item rows.
        /// </summary>
        void OpenExpAddWin()
        {
            var playerVip = MeVo.instance.vip;
            var vip1 = BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 13);
            var vip2 = BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip + 1, 13);
            var p1 = FindInChild<UISprite>("right/1/vip1");
            p1.FindInChild<UILabel>("level").text = playerVip.ToString();
            p1.spriteName = "VIP_background";
            // The config value is a string parsed as an int; for example "12500" gives (12500 -
            // 10000) / 100f = 25, shown as "25%". A non-numeric value makes int.Parse throw.
            FindInChild<UILabel>("right/1/cur").text = (int.Parse(vip1.value) - 10000) / 100f + "%";
            // A null next-level row hides the next value, its label, the arrow and the next VIP
            // badge; the else branch shows them again, since the same widgets are reused on every
            // refresh.
            if (vip2 == null)
            {
                FindChild("right/1/next").SetActive(false);
                FindChild("right/1/nextLabel").SetActive(false);
                FindChild("right/1/arrow").SetActive(false);
                FindChild("right/1/vip2").SetActive(false);
            }
            else
            {
                FindChild("right/1/next").SetActive(true);
                FindChild("right/1/nextLabel").SetActive(true);
                FindChild("right/1/arrow").SetActive(true);
                FindChild("right/1/vip2").SetActive(true);
                FindInChild<UILabel>("right/1/next").text = (int.Parse(vip2.value) - 10000) / 100f + "%";
                var p2 = FindInChild<UISprite>("right/1/vip2");
                p2.FindInChild<UILabel>("level").text = (MeVo.instance.vip+1).ToString();
                p2.spriteName = "VIP_background";
            }
            UpdateItem(FindChild("right/2"), 101002);
            UpdateItem(FindChild("right/3"), 101003);
        }

        /// <summary>
        /// Sets up one item row. The click lambdas capture the locals curUse, count, max and
        /// maxShow, so each row keeps its own selection. Those values are snapshots taken at call
        /// time and are renewed only when OpenExpAddWin runs again. Assigning onClick replaces any
        /// handler left by an earlier call.
        /// </summary>
        void UpdateItem(GameObject go, uint itemId)
        {
            var container = go.FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
            container.setGoods(itemId, 0, true);
            container.updateGoodsSprite(true);
            var count = GoodsMode.Instance.getGoodsCountInBag(itemId);
            container.setItemCount((uint)count);
            var max = (int)OffHookMode.Instance.GetMaxAddUseCount(itemId);
            // The selectable maximum is the smaller of the bag count and the allowed add-use
            // count; for example a bag of 5 with max 3 gives 3, and an empty bag gives 0.
            var maxShow = Math.Min(count, max);
            var countLabel = go.FindInChild<UILabel>("numSelect/use_count/Label");
            add = go.FindInChild<Button>("numSelect/btn_increase");
            reduce = go.FindInChild<Button>("numSelect/btn_decrease");
            btn_use = go.FindInChild<Button>("numSelect/btn_use");
            var hasTime = go.FindInChild<UILabel>("desc/value");
            hasTime.text = TimeUtil.GetTimeHhmm2(OffHookMode.Instance.GetItemAddRemainTime(itemId));
            if (itemId != 101001)
            {
                go.FindInChild<UILabel>("desc").text = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name + "：";
            }
            // The selection starts at 1, or 0 when nothing can be used.
            var curUse = Math.Min(1, maxShow);
            countLabel.text = curUse + "/" + maxShow;
            btn_use.onClick = (o) =>
            {
                if (o == FindChild("items/1/numSelect/btn_use"))
                {
                    MallMainView.Instance.OpenView(MallMainView.OpenType.onlyPay);
                    return;
                }
                // With nothing selectable, nothing is consumed. When uses remain but the bag is
                // empty, the get-item guide opens; when max is 0, the OffHookView_100 message is
                // shown.
                if (curUse == 0)
                {
                    if (max > 0)
                    {
                        if (count == 0)
                        {
                            var item = GoodsGuideToGetView.Instance;
                            item.OpenTheView(itemId);
                        }
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("OffHookView_100"));
                    }
                    return;
                }
                var goods = GoodsMode.Instance.GetPGoodsByGoodsId(itemId);
                // The quantity is cast to ushort for the request; the goods record returned for
                // itemId supplies the id.
                GoodsControl.Instance.UseGoodsMany(goods.id, (ushort)curUse);
            };
            // With an empty bag this opens the get-item guide instead of changing the count;
            // otherwise it increments, clamped to maxShow.
            add.onClick = (o) =>
            {
                if (GoodsMode.Instance.getGoodsCountInBag(itemId) == 0)
                {
                    var item = GoodsGuideToGetView.Instance;
                    item.OpenTheView(itemId);
                    return;
                }
                curUse++;
                if (curUse > maxShow)
                {
                    curUse = maxShow;
                }
                countLabel.text = curUse + "/" + maxShow;
            };
            // Dropping to 0 or below resets to Math.Min(1, maxShow); for example with maxShow 3
            // and curUse 1, it goes to 0 and back to 1.
            reduce.onClick = (o) =>
            {
                curUse--;
                if (curUse <= 0)
                {
                    curUse = Math.Min(1, maxShow);
                }
                countLabel.text = curUse + "/" + maxShow;
            };
        }

        /// <summary>
        /// Fills the 15 fixed preview slots in order from GetAwardDisplay. If it returns 4 ids,
        /// slots 1–4 show goods and slots 5–15 are cleared, so items from an earlier open do not
        /// linger.
        /// </summary>
        void OpenAwardPreview()
        {
            AwardPreview.SetActive(true);
            uint[] ds = OffHookMode.Instance.GetAwardDisplay();
            for (int i = 1; i <= 15; i++)
            {
                var item = AwardPreview.FindChild("items/" + i).AddMissingComponent<ItemContainer>();
                item.initContainer();
                if (ds.Length > i - 1)
                {
                    item.setGoods(ds[i - 1], 0, true);
                    item.updateGoodsSprite(true);
                }
                else
                {
                    item.Clear();
                }
            }
        }

        void CloseAwardPreview()
        {
            AwardPreview.SetActive(false);
        }

        /// <summary>
        /// The popup text comes entirely from GetHookRateDesc and is re-read on each open.
        /// </summary>
        void OpenEffectDetail()
        {
            EffectDetail.SetActive(true);

            string getText = OffHookMode.Instance.GetHookRateDesc();

            EffectDetail.FindInChild<UILabel>("label").text = getText;
        }

        void CloseEffectDetail()
        {
            EffectDetail.SetActive(false);
        }

        /// <summary>
        /// Same pattern as the row buttons. A zero selection opens the get-item guide when uses
        /// remain but the bag holds none of item 100242, or shows OffHookView_200 when
        /// GetCanMaxUseCount is 0; otherwise useItem copies are consumed.
        /// </summary>
        void OnUseItem(GameObject go)
        {
            if (useItem == 0)
            {
                var count = GoodsMode.Instance.getGoodsCountInBag(100242u);
                if (OffHookMode.Instance.GetCanMaxUseCount() > 0)
                {
                    if (count == 0)
                    {
                        var item = GoodsGuideToGetView.Instance;
                        item.OpenTheView(100242u);
                    }
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("OffHookView_200"));
                }
                return;
            }
            var goods = GoodsMode.Instance.GetPGoodsByGoodsId(100242u);
            GoodsControl.Instance.UseGoodsMany(goods.id, (ushort)useItem);
        }

        /// <summary>
        /// The add button increments up to maxUse, the reduce button decrements with the same
        /// reset-to-1 rule as the row buttons, and any other sender jumps to maxUse. The label is
        /// then rewritten by UpdateGuajiItem.
        /// </summary>
        void OnChangeNum(GameObject go)
        {
            if (go == add.gameObject)
            {
                useItem++;
                if (useItem > maxUse)
                {
                    useItem = maxUse;
                }
            }
            else if (go == reduce.gameObject)
            {
                useItem--;
                if (useItem <= 0)
                {
                    useItem = Math.Min(1, maxUse);
                }
            }
            else
            {
                useItem = maxUse;
            }
            UpdateGuajiItem();
        }

        /// <summary>
        /// Asks the server for the accumulated goods only when info has at least one entry;
        /// otherwise it shows OffHookView_300.
        /// </summary>
        void OnGetGoods(GameObject go)
        {
            RoleOffHookInfoMsg_3_57 info = OffHookMode.Instance.info;
            if (info == null || info.goods.Count <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("OffHookView_300"));
                return;
            }
            OffHookControl.Instance.RequestGetGoods();
        }

        /// <summary>
        /// These subscriptions must be paired with CancelUpdateHandler so the handlers stop running
        /// on a destroyed view.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            OffHookMode.Instance.dataUpdated += UpdateHandler;
            GoodsMode.Instance.dataUpdated += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            OffHookMode.Instance.dataUpdated -= UpdateHandler;
            GoodsMode.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        /// <summary>
        /// Only the UPDATE_GOODS code refreshes the tip marker, the 100242 selection and the item
        /// rows; other goods codes are ignored.
        /// </summary>
        public void UpdateGoodsHandler(object sender, int code)
        {
            if (code == GoodsMode.Instance.UPDATE_GOODS)
            {
                UpdateTips();
                UpdateGuajiItem();
                OpenExpAddWin();
            }
        }

        /// <summary>
        /// Code 1 means the idle info changed and triggers a full refresh; code 2 only updates the
        /// tip marker; other codes do nothing.
        /// </summary>
        void UpdateHandler(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    UpdateInfo();
                    UpdateTips();
                    break;
                case 2:
                    UpdateTips();
                    break;
            }
        }

        /// <summary>
        /// Resets the selection to the current maximum and shows it over the bag count; for example
        /// max 2 with 7 in the bag reads "2/7".
        /// </summary>
        void UpdateGuajiItem()
        {
            var count = (uint)GoodsMode.Instance.getGoodsCountInBag(100242u);
            maxUse = (int)OffHookMode.Instance.GetMaxUseCount();
            useItem = maxUse;
            guajiNumLabel.text = useItem + "/" + count;
        }

        void UpdateInfo()
        {
            var info = OffHookMode.Instance.info;
            if (info != null)
            {

                remainTime.text = TimeUtil.GetTimeHhmm2(info.remainTime);

                // The float cast avoids integer division, which would give 0 for any remainTime
                // below 72000; for example a remainTime of 36000 fills half the bar.
                expProgress.fillAmount = (float)info.remainTime / 72000;
            }
            // These run even when info is null, so the item widgets stay current before the first
            // info message arrives.
            UpdateGuajiItem();
            OpenExpAddWin();
        }

        /// <summary>
        /// Polls the bag every frame while guajiItem is set, keeping its count in step with item
        /// 100242.
        /// </summary>
        public override void Update()
        {
            //轮询使用经验挂机道具
            if (guajiItem != null)
            {
                guajiItem.setItemCount((uint)GoodsMode.Instance.getGoodsCountInBag(100242u));
            }
        }

        /// <summary>
        /// Fills the whole panel right after it opens, since handlers only react to later data
        /// changes.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateInfo();
            UpdateTips();
        }
    }
}
