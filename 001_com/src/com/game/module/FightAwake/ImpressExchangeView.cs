/*
 * Builds the exchange panel: on open it fills a scroll grid with one row per SysImprintingExchange
 * table entry and shows ImpressMode's ChipNum next to an item icon. UpdateRight reuses existing
 * grid children, clones the row template for extra entries and hides leftover rows. Each row is
 * then bound through a new ExchangeItem wrapper, which sets the name, cost, attribute bonus and
 * the exchange button's click action. While registered, the view listens to
 * ImpressMode.dataUpdated and, on code 4, redraws only the count label. Both classes pick icon
 * atlases the same way, trying "common" first and then "CommonIcon".
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Manager;
using System;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.module.SystemData;
using Com.Game.Module.CommonNewItemsAlert;

namespace com.game.module.FightAwake
{
    public class ImpressExchangeView : BaseView<ImpressExchangeView>
    {
        UIScrollView exchangeScrollView;
        UIGrid exchangeGrid;
        GameObject exchangeItemGo;



        UILabel currentFragmentNum;

        UISprite currentFragmentIcon;
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Caches child widgets by path. exchangeItemGo is itself a child of the grid, so
        /// UpdateRight reuses it like any other existing row instead of leaving it out.
        /// </summary>
        protected override void Init()
        {
            exchangeScrollView = this.FindInChild<UIScrollView>("exchangeScrollView");
            exchangeGrid = this.FindInChild<UIGrid>("exchangeScrollView/Grid");
            exchangeItemGo = FindChild("exchangeScrollView/Grid/exchangeItem");


            currentFragmentNum = this.FindInChild<UILabel>("currentFragment/FragmentNum");
            currentFragmentIcon = this.FindInChild<UISprite>("currentFragment/icon");
        }
        protected override void HandleAfterOpenView()
        {
            UpdateRight();
            UpdateFragmentNum();
        }


        /// <summary>
        /// The atlas is chosen by the item's id, but the sprite is chosen by its icon field. If the
        /// chosen atlas has no sprite with that icon name, sprite "100000" is shown instead.
        /// </summary>
        void UpdateFragmentNum()
        {
            currentFragmentNum.text = Singleton<ImpressMode>.Instance.ChipNum.ToString();
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(900008);

            currentFragmentIcon.atlas = GetAtlasFromeIconId((uint)vo.id);
            currentFragmentIcon.spriteName = vo.icon.ToString();
            if (currentFragmentIcon.atlas.GetSprite(vo.icon.ToString()) == null)
            {
                currentFragmentIcon.spriteName = "100000";
            }
        }



        /// <summary>
        /// The loop runs to the larger of the existing child count and the table row count. For
        /// example, 3 children and 5 entries reuse 3 rows and clone 2. With 5 children and 3
        /// entries, 3 rows are bound and 2 are hidden.
        /// </summary>
        public void UpdateRight()
        {
            List<SysImprintingExchange> vos = BaseDataMgr.instance.GetDataListByType<SysImprintingExchange>();

            int rItemCount = vos.Count;
            for (int i = 0; i < exchangeGrid.transform.childCount || i < rItemCount; i++)
            {
                //复制item
                GameObject itemGo = null;
                if (i < exchangeGrid.transform.childCount)
                {
                    itemGo = exchangeGrid.transform.GetChild(i).gameObject;
                    itemGo.SetActive(true);
                }
                else
                {
                    // Parent, position and scale are set after cloning so the new row starts at
                    // the grid origin at unit scale before Reposition places it.
                    itemGo = UnityEngine.Object.Instantiate(exchangeItemGo);
                    itemGo.transform.parent = exchangeGrid.transform;
                    itemGo.transform.localPosition = Vector3.zero;
                    itemGo.transform.localScale = Vector3.one;
                }
                if (i < rItemCount)
                {
                    // A new ExchangeItem wrapper is built on every refresh; the row's "item" child
                    // keeps its one ItemContainer.
                    ExchangeItem item = new ExchangeItem(itemGo);
                    item.SetDate(vos[i]);
                }
                else
                {
                    itemGo.SetActive(false);
                }
            }

            // Layout runs once, after every row is bound or hidden, and then the scroll view goes
            // back to its start position.
            exchangeGrid.Reposition();
            exchangeScrollView.ResetPosition();
        }
        /// <summary>
        /// Subscribes DataUpdated; CancelUpdateHandler removes the same handler, so the two calls
        /// must stay paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Code 4 equals ImpressMode.UPDATE_CHIP, which UpdateChipNum passes to DataUpdate. Only
        /// the count label is redrawn; the cost colours in the rows keep the values UpdateRight
        /// gave them.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case 4:
                    UpdateFragmentNum();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the "common" atlas when it exists and has a sprite named after iconId's decimal
        /// text. Otherwise it returns "CommonIcon" without checking it.
        /// </summary>
        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            UIAtlas itemAtlase = Singleton<AtlasManager>.Instance.GetAtlas("common");
            //判断图标是否在有
            if (itemAtlase == null || itemAtlase.GetSprite(iconId.ToString()) == null)
            {
                itemAtlase = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            }
            //使用通用图片
            return itemAtlase;
        }


    }

    /// <summary>
    /// Holds only widget references for one row GameObject, so UpdateRight can build a new wrapper
    /// on each refresh.
    /// </summary>
    public class ExchangeItem
    {
        Button btn_exchange;

        ItemContainer item;
        UILabel itemName;
        UILabel impressExp;
        UISprite icon;
        UILabel num;



        GameObject obj;

        public ExchangeItem(GameObject go)
        {

            obj = go;
            btn_exchange = obj.FindInChild<Button>("btn_exchange");
            // AddMissingComponent adds an ItemContainer only when the "item" child lacks one, but
            // initContainer runs on every construction.
            obj.FindChild("item").gameObject.AddMissingComponent<ItemContainer>().initContainer();
            item = obj.FindInChild<ItemContainer>("item");
            itemName = obj.FindInChild<UILabel>("itemName");
            impressExp = obj.FindInChild<UILabel>("impressExp");
            num = obj.FindInChild<UILabel>("num");
            icon = obj.FindInChild<UISprite>("icon");

        }


        /// <summary>
        /// The entry's id is looked up in both the SysItemVo and SysImprinting tables. The cost is
        /// shown red when material exceeds ChipNum and green otherwise; for example, a cost of 50
        /// with 50 chips is green. The bonus line uses only the first grow pair: the attribute word
        /// from "Role.Attr" plus its key, followed by " +" and its value.
        /// </summary>
        public void SetDate(SysImprintingExchange vo)
        {
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.id);
                itemName.text = itemVo.name;
                itemName.color = GoodsConst.GetColor(vo.id);

                item.GetComponent<ItemContainer>().setGoods(vo.id, 0, true);
                item.GetComponent<ItemContainer>().updateGoodsSprite();
                num.text = vo.material.ToString();
                num.color = vo.material > Singleton<ImpressMode>.Instance.ChipNum ? ColorConst.RED_COLOR : ColorConst.GREEN_COLOR;

                SysImprinting im = BaseDataMgr.instance.GetDataById<SysImprinting>(vo.id);

                impressExp.text = string.Format("[5b3818]{0}[-]", LanguageManager.GetWord("Role.Attr" + im.grow[0][0]))
                    + string.Format("[09C600]{0}[-]", " +" + im.grow[0][1]);

                // Assigning onClick replaces the previous handler, so rebinding a row leaves a
                // single handler that requests an exchange for this item id.
                btn_exchange.onClick = (GameObject o) =>
                {
                    Singleton<ImpressControl>.Instance.GetImprintExchange((uint)itemVo.id);
                };
            }
            // Uses the same icon lookup and "100000" fallback as
            // ImpressExchangeView.UpdateFragmentNum.
            SysItemVo chipVo = BaseDataMgr.instance.GetDataById<SysItemVo>(900008);

            icon.atlas = GetAtlasFromeIconId((uint)chipVo.id);
            icon.spriteName = chipVo.icon.ToString();
            if (icon.atlas.GetSprite(chipVo.icon.ToString()) == null)
            {
                icon.spriteName = "100000";
            }
        }

        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            UIAtlas itemAtlase = Singleton<AtlasManager>.Instance.GetAtlas("common");
            //判断图标是否在有
            if (itemAtlase == null || itemAtlase.GetSprite(iconId.ToString()) == null)
            {
                itemAtlase = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            }
            //使用通用图片
            return itemAtlase;
        }

    }

}
