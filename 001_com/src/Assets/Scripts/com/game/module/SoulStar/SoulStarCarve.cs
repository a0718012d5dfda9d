/*
 * Drives the soul star carving panel: it shows the selected star's name, star count, current and
 * best-case base attribute, and the material cost, and sends carve requests to SoulStarControl.
 * updateView or onSelect stores the selected goods, and ShowInfo then recomputes every label plus
 * the isfull, need, materialId and isEnough fields that both carve buttons read. Single carves go
 * through onClickRefine. Auto carving toggles a flag that UpdateAutoRefine checks each time it is
 * called, resending once the previous reply has cleared b_IsSend. Replies arrive through
 * DataUpdatedWithParam, and bag changes through UpdateItemHander; both redraw only while a goods
 * is selected.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.SoulStar;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.module.Mall;
using com.game.utils;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Assets.Scripts.com.game.module.SoulStar
{
    public class SoulStarCarve : SimpleView, ISoulStarSubView
    {
        private UILabel soulName;
        private UILabel curBaseAttr;
        private UILabel perfectAttr;
        private UILabel attachAttr;
        private UILabel stoneNum;
        private UILabel money;
        private UILabel rate;
        private List<UISprite> stars;
        /// <summary>
        /// Sprite that shows the carve material's icon; its atlas and sprite name are set in
        /// ShowInfo from the material's item data.
        /// </summary>
        private UISprite icon; //材料icon
        private UISprite lockIcon;
        private UIToggle autoBuy;

        private Button btn_Auto;

        /// <summary>
        /// Currently selected soul star; null after updateView(null), and every handler returns
        /// early in that case.
        /// </summary>
        private PCustomDataType.PGoods goods;
        public int count;
        /// <summary>
        /// True when the bag holds at least need of materialId; set only when the star is not full
        /// and has a material cost, otherwise the last value stays.
        /// </summary>
        private bool isEnough;
        public uint need;
        /// <summary>
        /// Item id of the carve material, taken from the cost table by quality; 0 when the quality
        /// has no cost entry.
        /// </summary>
        private uint materialId;

        private UIGrid starGrid;
        private GameObject bottom; //洗炼部分
        private GameObject infoPanel;

        /// <summary>
        /// True when the carve table has no entry for the next carve color; both carve buttons
        /// refuse to send while set.
        /// </summary>
        private bool isfull;

        private Button btn;
        private GameObject btn_hhhd;

        private ItemContainer item;
        private UILabel labRate;

        public SoulStarCarve()
        {
            // -1 marks that no entry has been picked yet.
            showAddIndex = -1;
        }

        protected override void Init()
        {
            infoPanel = FindChild("infoPanel");
            bottom = FindChild("infoPanel/bottom");

            soulName = FindInChild<UILabel>("infoPanel/soulName");
            stoneNum = FindInChild<UILabel>("infoPanel/bottom/stoneNum");
            rate = FindInChild<UILabel>("infoPanel/bottom/rate");
            money = FindInChild<UILabel>("infoPanel/bottom/money");
            // The rate label shows the probability of the highest carve color divided by 100, so a
            // stored 2500 displays as 25.
            labRate = FindInChild<UILabel>("infoPanel/rate");
            {
                var vo = BaseDataMgr.instance.GetDataById<SysStarCarveVo>((uint)SoulStarMode.Instance.MaxCarveColor);
                labRate.text = string.Format(LanguageManager.GetWord("SoulStarCarve_100"), vo.probability / 100);
            }

            starGrid = FindInChild<UIGrid>("infoPanel/grid");
            stars = new List<UISprite>();
            // Looks up exactly eight star sprites, star1 to star8; ShowInfo indexes all eight, so
            // the prefab must contain each of them.
            for (int i = 1; i <= 8; i++)
            {
                stars.Add(FindInChild<UISprite>("infoPanel/grid/star" + i));
            }
            curBaseAttr = FindInChild<UILabel>("infoPanel/curBaseAttr");
            perfectAttr = FindInChild<UILabel>("infoPanel/nextBaseAttr");
            attachAttr = FindInChild<UILabel>("infoPanel/attachAttr");
            icon = FindInChild<UISprite>("infoPanel/bottom/icon1");
            autoBuy = FindInChild<UIToggle>("infoPanel/bottom/autoBuy");
            btn = FindInChild<Button>("btn_carve");
            btn_hhhd = FindChild("btn_carve/hhhd");
            btn.onClick = onClickRefine;

            btn_Auto = FindInChild<Button>("btn_autocarve");
            btn_Auto.onClick = OnClickAutoRefine;

            FindInChild<Button>("rules").onClick = OpenDescView;

            // Makes sure an ItemContainer exists on the item node and clears it, so no stale icon
            // shows before onSelect fills it.
            item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
            item.Clear();
        }

        private void OpenDescView(GameObject go)
        {
            global::com.game.Public.Rules.RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 371);
        }

        /// <summary>
        /// Subscribes to both data sources; OnRemove takes off the same two handlers so no callback
        /// reaches a removed view.
        /// </summary>
        protected override void OnRegiest()
        {
            SoulStarMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            GoodsMode.Instance.dataUpdated += UpdateItemHander;
        }

        protected override void OnRemove()
        {
            SoulStarMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            GoodsMode.Instance.dataUpdated -= UpdateItemHander;
        }

        private void UpdateItemHander(object sender, int code)
        {
            // Redraws only on the goods-update code, so the material count and its color follow
            // bag changes.
            if (sender == GoodsMode.Instance && code == GoodsMode.Instance.UPDATE_GOODS && goods != null)
            {
                ShowInfo(goods);
            }
        }

        /// <summary>
        /// b_IsAuto means auto carving is on; b_IsSend means a request is out and no reply has
        /// cleared it yet.
        /// </summary>
        private bool b_IsAuto;
        private bool b_IsSend;
        /// <summary>
        /// Countdown in seconds between auto-carve attempts; it is reset to 0.2 after each attempt.
        /// </summary>
        private float f_AutoTime = 0f;

        private bool b_showAdd;
        private float f_ShowAddTime = 0f;
        private int showAddIndex;
        private int showAddNum;

        public override void Show()
        {
            // Reopening the view always starts with auto carving off.
            b_IsAuto = false;
            b_showAdd = false;
            base.Show();
        }

        private void DataUpdatedWithParam(object sender, int code, object data)
        {
            if (goods == null)
            {
                return;
            }
            switch (code)
            {
                // Every handled reply clears b_IsSend so the auto loop can send again; code 7 also
                // stops auto carving.
                case 3:
                    b_IsSend = false;
                    break;
                case 7:
                    ushort soulStarId = (ushort)data;
                    b_IsSend = false;
                    b_IsAuto = false;
                    break;
                case 9:
                    bool flag = (bool)data;
                    b_IsSend = false;
                    // Code 9 redraws with showTip set, which shows the carve result message; a
                    // true flag also refreshes the item icon.
                    ShowInfo(goods, true);

                    if (flag)
                    {
                        ShowItem();
                    }

                    // Updates the carve-color effect on the item selected in SoulStarView, so the
                    // list matches the new color.
                    if (SoulStarView.Instance.curSelectItem != null)
                    {
                        SoulStarView.Instance.curSelectItem.setSoulEffect(SoulStarView.Instance.curSelectItem.GoodsInfo.starSoul[0].carveColor);
                    }

                    break;
            }
        }

        public void OnClickAutoRefine(GameObject o)
        {
            // Starting auto carving on a full star is refused, but stopping it is always allowed.
            if (isfull && !b_IsAuto)
            {
                MessageManager.ShowError(LanguageManager.GetWord("SoulStarCarve_200"));
                return;
            }
            b_IsAuto = !b_IsAuto;
        }

        /// <summary>
        /// Uses Time.deltaTime, so it only advances when called once per frame from outside; the
        /// button label changes each time it is called.
        /// </summary>
        public void UpdateAutoRefine()
        {
            if (b_IsAuto)
            {
                f_AutoTime -= Time.deltaTime;
                if (f_AutoTime > 0f)
                {
                    return;
                }
                // Throttles attempts to one per 0.2 seconds.
                f_AutoTime = 0.2f;
                if (!b_IsSend)
                {
                    Debug.Log("Send");
                    // Auto mode is switched off first and turned back on only in the branches that
                    // actually send, so a full star, no goods, or missing material ends the loop.
                    b_IsAuto = false;
                    b_IsSend = false;

                    if (isfull)
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("SoulStarCarve_300"));
                        b_IsAuto = false;
                        return;
                    }
                    if (goods == null)
                    {
                        return;
                    }
                    bool isAuto = autoBuy.value;
                    // With auto-buy checked and too little material, the request is sent only from
                    // the purchase callback, which also turns auto mode back on.
                    if (isAuto && !isEnough)
                    {
                        ClickCallback action = () =>
                        {
                            b_IsAuto = true;
                            b_IsSend = true;
                            SoulStarControl.Instance.requestCarve(goods.id, isAuto);
                        };
                        MallMode.Instance.ShowAutoBuyView(materialId, "soul_star_carve" + materialId, true, action);
                    }
                    else if (!isEnough)
                    {
                        // Without auto-buy, a shortage opens the where-to-get view for the
                        // material and stops auto carving.
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(materialId);
                        b_IsAuto = false;
                        return;
                    }
                    else
                    {
                        b_IsAuto = true;
                        b_IsSend = true;
                        SoulStarControl.Instance.requestCarve(goods.id, isAuto);
                    }
                }
            }
            else
            {
                b_IsSend = false;
            }
            UpdateAutoRefineState();
        }

        public void UpdateAutoRefineState()
        {
            // While auto carving, the single-carve button is hidden so the two paths cannot send
            // at once.
            if (b_IsAuto)
            {
                btn_Auto.label.text = LanguageManager.GetWord("SoulStarCarve_400");
                btn.SetActive(false);
            }
            else
            {
                btn.SetActive(true);
                btn_Auto.label.text = LanguageManager.GetWord("SoulStarCarve_500");
            }
        }

        private void onClickRefine(GameObject go)
        {
            if (isfull)
            {
                MessageManager.ShowError(LanguageManager.GetWord("SoulStarCarve_600"));
                return;
            }
            if (goods == null)
            {
                return;
            }
            bool isAuto = autoBuy.value;
            // Mirrors the auto path: a purchase confirmation comes first when auto-buy is on and
            // material is short; the waiting view opens on btn before each request.
            if (isAuto && !isEnough)
            {
                ClickCallback action = () =>
                {
                    WaitingView.Instance.DelayOpenView(btn);
                    SoulStarControl.Instance.requestCarve(goods.id, isAuto);
                };
                MallMode.Instance.ShowAutoBuyView(materialId, "soul_star_carve" + materialId, true, action);
            }
            else if (isEnough)
            {
                WaitingView.Instance.DelayOpenView(btn);
                SoulStarControl.Instance.requestCarve(goods.id, isAuto);
            }
            else
            {
                // Not enough material and no auto-buy: show where to get it instead of sending.
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(materialId);
            }
        }

        public void updateView(object data = null)
        {
            // null clears the selection and hides the info panel; any other value must be a
            // PGoods.
            if (data == null)
            {
                goods = null;

                infoPanel.SetActive(false);

            }
            else
            {
                onSelect((PCustomDataType.PGoods)data);
            }
        }

        private void setGoods(PCustomDataType.PGoods goods)
        {
            this.goods = goods;
        }

        /// <summary>
        /// infoPanel is activated before ShowInfo, so its labels are filled while visible.
        /// </summary>
        public void onSelect(PCustomDataType.PGoods goods)
        {
            infoPanel.SetActive(true);
            setGoods(goods);
            ShowInfo(goods);
            ShowItem();
        }

        /// <summary>
        /// Reads starSoul[0], so the goods must carry at least one star soul entry; uint.Parse on
        /// vo.value throws if that text is not a number.
        /// </summary>
        private void ShowInfo(PCustomDataType.PGoods goods, bool showTip = false)
        {
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
            SysStarCarveVo starCarveVo = BaseDataMgr.instance.GetDataById<SysStarCarveVo>((uint)goods.starSoul[0].carveColor);

            // Material costs always come from carve entry 1, whatever the current color; each row
            // holds a material id at [0] and an amount at [1].
            uint[][] cost = BaseDataMgr.instance.GetDataById<SysStarCarveVo>(1u).cost;

            int smeltLvl = goods.starSoul[0].smeltLvl;

            uint quality = uint.Parse(vo.value);
            string name = SoulStarMode.Instance.GetSoulName(goods);
            soulName.text = name;

            if (showTip)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("SoulStarCarve_700"), name));
            }

            // Shows one star per quality level; quality 5 turns on stars 0 to 4 and hides the
            // other three.
            for (int i = 0; i < 8; i++)
            {
                NGUITools.SetActive(stars[i], i < quality);
            }
            starGrid.Reposition();

            int[] attrs = StringUtils.GetArrayStringToInt(vo.attr);
            // Current value is base attr times smelt level times the carve rate, rounded; base 10,
            // level 3, rate 1.2 gives 36.
            curBaseAttr.text = string.Format("{0}：+{1}", VoUtils.GetRoleAttr(attrs[0]), Mathf.RoundToInt((attrs[1] * smeltLvl * SoulStarMode.Instance.getCarveRate(goods.starSoul[0].carveColor))));
            SysStarCarveVo nextStarCarveVo = BaseDataMgr.instance.GetDataById<SysStarCarveVo>(goods.starSoul[0].carveColor + 1u);
            // A missing table entry for the next color means carving cannot go higher.
            isfull = nextStarCarveVo == null;

            SysStarCarveVo vo2 = BaseDataMgr.instance.GetDataById<SysStarCarveVo>((uint)SoulStarMode.Instance.MaxCarveColor);
            // Best-case value uses the highest color's attr_percent in hundredths of a percent and
            // truncates; 10 times 3 with 5000 gives 30 times 1.5, shown as 45.
            perfectAttr.text = string.Format("{0}：+{1}", VoUtils.GetRoleAttr(attrs[0]), (int)(attrs[1] * smeltLvl * (1 + ((float)vo2.attr_percent / 10000))));

            if (!isfull)
            {
                need = 0;
                materialId = 0;
                // Only quality 4 and 5 have a cost row; any other quality leaves materialId at 0
                // and hides the cost section.
                if (quality == 4)
                {
                    need = cost[0][1];
                    materialId = cost[0][0];
                }
                else if (quality == 5)
                {
                    need = cost[1][1];
                    materialId = cost[1][0];
                }
                if (materialId != 0)
                {
                    SysItemVo book = BaseDataMgr.instance.GetDataById<SysItemVo>(materialId);
                    var bookIconName = book.icon.ToString();
                    icon.atlas = ItemManager.Instance.GetAtlasFromeIconId((uint)book.icon);
                    icon.spriteName = bookIconName;
                    count = GoodsMode.Instance.getGoodsCountInBag(materialId);
                    isEnough = count >= need;
                    if (isEnough)
                    {
                        // The owned count is shown in green when enough and in red when short,
                        // followed by the needed amount.
                        stoneNum.text = string.Format("[279800]{0}[-][4e321e]/{1}[-]", count, need);
                    }
                    else
                    {
                        stoneNum.text = string.Format("[ff0000]{0}[-][4e321e]/{1}[-]", count, need);
                    }
                    bottom.SetActive(true);
                }
                else
                {
                    bottom.SetActive(false);
                }
            }
            else
            {
                bottom.SetActive(false);
            }
            attachAttr.text = SoulStarMode.Instance.getSmeltPropDesc(goods, "[ffffff]", "[7c7c7c]");
            // The hint marker shows only when the bag holds at least 10 of the material and the
            // star can still be carved.
            btn_hhhd.SetActive(GoodsMode.Instance.getGoodsCountInBag(materialId) >= 10 && !isfull);
        }

        private void ShowItem()
        {
            item.setTipsActive(false);
            item.setGoods(goods.goodsId);
            item.GoodsInfo = goods;
            item.updateGoodsSprite(true);
            // Toggles the equipped mark on the item icon according to whether this star is
            // equipped, then applies the current carve color effect.
            NGUITools.FindChild(item.gameObject, "equiped").SetActive(SoulStarMode.Instance.IsEquiped(goods));
            item.setSoulEffect(goods.starSoul[0].carveColor);
        }

    }
}
