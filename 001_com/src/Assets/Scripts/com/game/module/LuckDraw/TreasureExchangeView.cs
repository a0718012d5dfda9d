/*
 * Lists the lottery exchange shop. Each entry shows a goods icon, its name and count, and a price
 * coloured by whether the current lottery score covers it; clicking an entry asks for confirmation
 * before calling LuckDrawMode.exchange. OpenView stores an optional goods id, and
 * HandleAfterOpenView requests the shop list and draws the score. After that, LuckDrawMode's
 * dataUpdated event drives redraws: a shop update rebuilds the entries through updateItems and
 * setInfo, and a score update recolours the prices through updateScore. setInfo fills
 * listLabelCost in list order, and updateScore relies on that to pair label i with shop entry i.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Com.Game.Module.LuckDraw;
using transform = UnityEngine.Transform;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;

namespace Assets.Scripts.com.game.module.LuckDraw
{
    class TreasureExchangeView : BaseView<TreasureExchangeView>
    {
        private UILabel labelMyScore;
        private UIGrid grid;
        private GameObject item;
        private List<UILabel> listLabelCost;
        /// <summary>
        /// Goods id passed to OpenView. When it is above zero, every shop update ends by opening
        /// the exchange confirmation for the entry with that goods id; zero means no such prompt.
        /// </summary>
        private uint goodsid;

        public TreasureExchangeView() 
        {
            listLabelCost = new List<UILabel>();
        }

        public override string url
        {
            get
            {
                return "UI/LuckDraw/TreasureExchangeView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }


        protected override void Init()
        {
            this.FindInChild<Button>("btnClose").onClick = delegate (GameObject o)
            {
                CloseView();
                // Closing returns to the lottery view, and its model and object are shown again
                // only if that view is still open.
                if (Singleton<LuckDrawView>.Instance.IsOpened)
                {
                    Singleton<LuckDrawView>.Instance.model.SetActive(true);
                    Singleton<LuckDrawView>.Instance.gameObject.SetActive(true);
                }
            };

            labelMyScore = this.FindInChild<UILabel>("myScore");

            grid = this.FindInChild<UIGrid>("items");

            // The template's label is set before any cloning, so every cloned entry starts with
            // the same localized text.
            this.FindInChild<UILabel>("items/0/label").text = LanguageManager.GetWord("TreasureExchangeView_100");

            item = this.FindChild("items/0");
            // Renamed so that lookups of entries by index name ("0", "1", …) never hit the hidden
            // template, which stays in the grid and is counted in its child count.
            item.name = "itemMode";
            item.SetActive(false);
            // The icon gets its ItemContainer here, so clones made from this template carry one
            // for setInfo to find.
            item.FindChild("icon").AddMissingComponent<ItemContainer>();
        }


        void onExchange(GameObject go)
        {
            // setInfo names each entry object with its list index, so the name converts back to
            // that index; Convert.ToByte limits it to 0–255.
            byte index = Convert.ToByte(go.name);
            PCustomDataType.PBetExchangeItem data = Singleton<LuckDrawMode>.Instance.listExchangeInfo[index];
            if (data == null) return;

            string name, colorStr;
            GoodsConst.GetNameColor(data.goodsId, out name, out colorStr);

            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("TreasureExchangeView_200"),
                ColorUtils.GetColorText(colorStr, name + " x" + data.num)), "Equip_Destory", new ClickCallback(() =>
                {
                    // Runs only when the player confirms the alert.
                    Singleton<LuckDrawMode>.Instance.exchange(data.id, data.goodsId);
                }));
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            // Removing a newly built delegate works because delegates for the same method on the
            // same instance compare equal.
            Singleton<LuckDrawMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only events from the LuckDrawMode singleton are handled, and codes other than these
            // two are ignored.
            if (sender == Singleton<LuckDrawMode>.Instance)
            {
                //更新兑换商店信息
                if (code == Singleton<LuckDrawMode>.Instance.UPDATE_EXCHANGE_SHOP)
                {
                    updateItems();
                }
                //更新抽奖积分总数
                else if (code == Singleton<LuckDrawMode>.Instance.UPDATE_CHOUJIANG_SCORE)
                {
                    updateScore();
                }
            }
        }

        public void OpenView(uint goodsid = 0)
        {
            // Stored before base.OpenView, so it is already set when shop data arrives and
            // updateItems checks it.
            this.goodsid = goodsid;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // The shop list is drawn later, when its update code arrives through dataUpdated; only
            // the score is drawn now.
            Singleton<LuckDrawMode>.Instance.GetExchangeShopInfos();
            updateScore();
        }

        private void updateItems()
        {
            List<PCustomDataType.PBetExchangeItem> list = Singleton<LuckDrawMode>.Instance.listExchangeInfo;
            listLabelCost.Clear();

            GameObject mode = grid.gameObject;
            int childCount = grid.transform.childCount;
            int length = list.Count;

            // Grid children include the hidden template, so childCount - 1 numbered entries exist;
            // the loop runs over the larger of that count and the list length.
            int max = childCount - 1 > length ? childCount - 1 : length;
            GameObject obj = item;

            for (int i = 0; i < max; i++)
            {
                // i + 2 > childCount means no entry named i exists yet. Example: a first fill with
                // only the template (childCount 1) and 3 items gives max 3 and clones entries 0, 1
                // and 2; a later list of 2 with childCount 4 reuses 0 and 1 and hides 2.
                if (i + 2 > childCount)//小于最大数量创建新对象
                {
                    obj = NGUITools.AddChild(mode, item);
                    setInfo(obj, list[i], i);
                }
                else if (i + 1 > length)//大于这个时隐藏
                {
                    NGUITools.FindChild(mode, i.ToString()).SetActive(false);
                }
                else //使用原来的对象
                {
                    setInfo(NGUITools.FindChild(mode, i.ToString()), list[i], i);
                }
            }

            grid.Reposition();

            //检查是否打开直接兑换界面
            if (goodsid > 0)
            {
                // The lookup is by goods id rather than index, so the prompt opens for the first
                // matching entry; if nothing matches, no prompt is shown.
                PCustomDataType.PBetExchangeItem data = Singleton<LuckDrawMode>.Instance.listExchangeInfo.Find(o => o.goodsId == goodsid);
                if (data == null) return;

                string name, colorStr;
                GoodsConst.GetNameColor(data.goodsId, out name, out colorStr);

                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("TreasureExchangeView_200"),
                    ColorUtils.GetColorText(colorStr, name + " x" + data.num)), "Equip_Destory", new ClickCallback(() =>
                    {
                        Singleton<LuckDrawMode>.Instance.exchange(data.id, data.goodsId);
                    }));
            }
        }

        /// <summary>
        /// Shows one shop entry on go and renames it to index, which both onExchange and later
        /// lookups in updateItems depend on.
        /// </summary>
        private void setInfo(GameObject go, PCustomDataType.PBetExchangeItem pBetExchangeItem, int index)
        {
            go.SetActive(true);
            go.name = index.ToString();
            go.GetComponent<UIWidgetContainer>().onClick = onExchange;

            ItemContainer container = NGUITools.FindInChild<ItemContainer>(go, "icon").initContainer();
            uint goodsId = pBetExchangeItem.goodsId;
            container.setGoods(goodsId);
            container.setItemCount(pBetExchangeItem.num);
            container.updateGoodsSprite();
            container.Id = pBetExchangeItem.id;

            string namestr, colorstr;
            GoodsConst.GetNameColor(goodsId, out namestr, out colorstr);

            NGUITools.FindInChild<UILabel>(go, "name").text =  ColorUtils.GetColorText(colorstr ,namestr + " x" + pBetExchangeItem.num);
            //积分不足时显示为红色
            Color color;
            // A price equal to the score counts as affordable: price 100 with score 100 is green,
            // while price 101 is red.
            if (pBetExchangeItem.price > Singleton<LuckDrawMode>.Instance.ChoujiangScore)
            {
                color = ColorConst.RED_COLOR;
            }
            else
            {
                color = ColorConst.GREEN_COLOR;
            }
            UILabel labelCost = NGUITools.FindInChild<UILabel>(go, "cost");
            // Appended in call order, which follows list order in updateItems.
            listLabelCost.Add(labelCost);
            labelCost.text = pBetExchangeItem.price.ToString();
            labelCost.color = color;
        }

        void updateScore()
        {
            List<PCustomDataType.PBetExchangeItem> list = Singleton<LuckDrawMode>.Instance.listExchangeInfo;
            
            //更新积分显示
            labelMyScore.text = ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("TreasureExchangeView_300")) +
                ColorUtils.GetColorText("[5b3818]", Singleton<LuckDrawMode>.Instance.ChoujiangScore.ToString());

            //更新背包中积分的颜色
            for (int i = 0; i < listLabelCost.Count; i++)
            {
                // Pairs the label with the shop entry at the same position, which holds only
                // because listLabelCost was built from this same list.
                PCustomDataType.PBetExchangeItem item = list[i];
                Color color;
                if (item.price > Singleton<LuckDrawMode>.Instance.ChoujiangScore)
                {
                    color = ColorConst.RED_COLOR;
                }
                else
                {
                    color = ColorConst.GREEN_COLOR;
                }
                listLabelCost[i].color = color;
            } 
        }

    }
}
