/*
 * Shows the detail dialog for one boss card group (SysBossCardTypeVo): a list of
 * BossBookDetailItem rows, one per id in boss_card, plus a scrolling list of attribute totals.
 * OpenView(vo) must be used so that vo is set before the base open flow reaches
 * HandleAfterOpenView, which reads it. While registered, changes in GoodsMode or BossBookMode
 * rebuild the rows and totals without moving the scroll list. The submit button sends request87_2
 * for every card in the group that is below max level and has fragments in the bag.
 */
namespace Assets.Scripts.com.game.module.BossBook
{
    using com.game;
    using com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.utils;
    using Com.Game.Module.Role;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class BossBookDetailView : BaseView<BossBookDetailView>
    {
        private GameObject itemObj;
        private Button btn_submit;
        private UILabel areaName;
        private UILabel attr;
        private UISprite icon;
        private SysBossCardTypeVo vo;
        private List<GameObject> attrlabels;
        private UIGrid labelGrid;
        private GameObject attritem;
        private string separator;

        /// <summary>
        /// The separator is appended after each attribute name in the totals list.
        /// </summary>
        public BossBookDetailView()
        {
            this.separator = "：";
        }

        /// <summary>
        /// Removes exactly the two handlers that RegisterUpdateHandler adds, so the pair must stay
        /// in step.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<BossBookMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            // The sender is compared by reference with the singleton instances to tell the two
            // sources apart.
            if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_BossHunpo)
                {
                    this.UpdateView(false);
                    this.UpdateTotalAttr();
                }
            }
            else if (sender == Singleton<BossBookMode>.Instance)
            {
                // Codes 2 and 3 trigger the same refresh, and other codes from BossBookMode are
                // ignored. The refresh passes false so the list keeps its scroll position.
                if (code == 2)
                {
                    this.UpdateView(false);
                    this.UpdateTotalAttr();
                }
                else if (code == 3)
                {
                    this.UpdateView(false);
                    this.UpdateTotalAttr();
                }
            }
        }

        /// <summary>
        /// This is the only refresh that repositions the item grid. The group name and icon are set
        /// only here because vo does not change while the view is open.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.UpdateView(true);
            this.UpdateTotalAttr();
            this.areaName.text = this.vo.name;
            this.icon.spriteName = this.vo.icon.ToString();
        }

        protected override void Init()
        {
            this.labelGrid = base.FindInChild<UIGrid>("scrollview/Grid");
            // Each Reposition of the attribute grid also resets the scroll view's position.
            this.labelGrid.onReposition = new UIGrid.OnReposition(base.FindInChild<UIScrollView>("scrollview").ResetPosition);
            this.attrlabels = new List<GameObject>();
            // Child "0" is a hidden template that UpdateTotalAttr clones for attribute rows.
            this.attritem = base.FindChild("scrollview/Grid/0");
            this.attritem.SetActive(false);
            base.FindInChild<Button>("btn_close").onClick = delegate (GameObject go) {
                this.CloseView();
            };
            this.itemObj = base.FindChild("list/grid/item");
            this.itemObj.SetActive(false);
            // The component is added to the template so every clone made by AddChild in UpdateView
            // carries a BossBookDetailItem for the GetComponent call there.
            NGUITools.AddMissingComponent<BossBookDetailItem>(this.itemObj);
            this.btn_submit = base.FindInChild<Button>("btn_submit");
            this.btn_submit.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnUpClick);
            this.areaName = base.FindInChild<UILabel>("label");
            this.attr = base.FindInChild<UILabel>("attr");
            this.icon = base.FindInChild<UISprite>("item/icon");
        }

        public void OpenView(SysBossCardTypeVo vo)
        {
            this.vo = vo;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<BossBookMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        /// <summary>
        /// Rows are pooled in attrlabels: all are hidden first, then reused in order, and the pool
        /// grows only when there are more totals than rows. Example: with 3 pooled rows and 5
        /// totals, 2 rows are cloned; with 5 rows and 2 totals, 3 stay hidden.
        /// </summary>
        private void UpdateTotalAttr()
        {
            for (int i = 0; i < this.attrlabels.Count; i++)
            {
                this.attrlabels[i].SetActive(false);
            }
            Dictionary<uint, uint> haveProSumD = Singleton<BossBookMode>.Instance.GetHaveProSumD(this.vo.boss_card);
            // With no totals, the attr label shows a localized message and no rows are visible.
            // Otherwise attr is cleared and the rows carry the data.
            if (haveProSumD.Count <= 0)
            {
                this.attr.text = LanguageManager.GetWord("BossBookDetailView_100");
            }
            else
            {
                this.attr.text = string.Empty;
                int index = 0;
                foreach (KeyValuePair<uint, uint> pair in haveProSumD)
                {
                    GameObject gameObject = null;
                    if (this.attrlabels.Count > index)
                    {
                        gameObject = this.attrlabels[index];
                    }
                    else
                    {
                        gameObject = NGUITools.AddChild(this.labelGrid.gameObject, this.attritem);
                        this.attrlabels.Add(gameObject);
                    }
                    NGUITools.FindInChild<UILabel>(gameObject, "left").text = VoUtils.GetRoleAttr((int) pair.Key) + this.separator;
                    uint num3 = pair.Value;
                    string str = num3.ToString();
                    // Percent-type properties are shown through GetAttrPercent instead of the raw
                    // number.
                    if (VoUtils.IsPercent((PropertyConst) ((int) pair.Key)))
                    {
                        str = VoUtils.GetAttrPercent(pair.Value);
                    }
                    NGUITools.FindInChild<UILabel>(gameObject, "right").text = str;
                    gameObject.SetActive(true);
                    index++;
                }
            }
            // Runs even when the list is empty, which also resets the scroll view through
            // onReposition.
            this.labelGrid.Reposition();
        }

        private void UpdateView(bool repostion = false)
        {
            // Item rows are the children of the template's parent, the template included, and they
            // are reused in sibling order. New clones are added only when there are more cards
            // than children.
            Transform parent = this.itemObj.transform.parent;
            GameObject go = null;
            int length = this.vo.boss_card.Length;
            for (int i = 0; i < length; i++)
            {
                if (i < parent.transform.childCount)
                {
                    go = parent.GetChild(i).gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(parent.gameObject, this.itemObj);
                }
                // Every row receives the same nowBossBooks list and picks out its own entry by
                // boss id.
                go.GetComponent<BossBookDetailItem>().UpdateView(this.vo.boss_card[i], Singleton<BossBookMode>.Instance.nowBossBooks);
                go.SetActive(true);
            }
            // Surplus children are hidden, not destroyed. Example: 4 children and 2 cards leave
            // children 2 and 3 inactive.
            for (int j = length; parent.childCount > j; j++)
            {
                parent.GetChild(j).gameObject.SetActive(false);
            }
            if (repostion)
            {
                UIScrollView view = base.FindInChild<UIScrollView>("list");
                UIGrid grid1 = base.FindInChild<UIGrid>("list/grid");
                grid1.onReposition = new UIGrid.OnReposition(view.ResetPosition);
                grid1.Reposition();
            }
        }

        /// <summary>
        /// Can send several requests in one click, one for each card that is below max level and
        /// has at least one fragment in the bag.
        /// </summary>
        private void onBtnUpClick(GameObject go)
        {
            uint[] bossCards = this.vo.boss_card;
            for (int i = 0; i < bossCards.Length; i++)
            {
                SysBossCard dataById = BaseDataMgr.instance.GetDataById<SysBossCard>(bossCards[i]);
                if (!Singleton<BossBookMode>.Instance.IsMaxLevel(dataById))
                {
                    int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(dataById.fragment, -1);
                    if (goodsCountInBag > 0)
                    {
                        Singleton<BossBookMode>.Instance.request87_2(bossCards[i]);
                    }
                }
            }
        }

        public override string url
        {
            get
            {
                return "UI/BossBook/BossBookDetailView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        /// <summary>
        /// True, so the view is destroyed instead of kept when closed.
        /// </summary>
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
    }
}
