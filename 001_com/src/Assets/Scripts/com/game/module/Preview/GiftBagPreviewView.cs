/*
 * Shows a top-layer popup listing the goods named by an item's show field, one row per goods id
 * with an icon, a count of 1 and a coloured name. OpenView parses the ids from the item data and
 * stores them before opening. HandleAfterOpenView then runs updateItems, which reuses, clones or
 * hides grid rows to match the list. Row "items/0" is the template, and its icon gets an
 * ItemContainer in Init so clones made from it carry that component.
 */
namespace Assets.Scripts.com.game.module.Preview
{
    using global::com.game;
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.utils;
    using System.Collections.Generic;
    using UnityEngine;

    public class GiftBagPreviewView : BaseView<GiftBagPreviewView>
    {
        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject item;
        /// <summary>
        /// Goods ids to show, in order. OpenView sets this before the view opens, and updateItems
        /// reads it.
        /// </summary>
        private List<uint> list_IdAndCounts;

        private int CompareListSortFunc(uint left, uint right)
        {
            return 0;
        }

        /// <summary>
        /// The grid and the scroll view sit on the same "items" node, and the close button closes
        /// this view.
        /// </summary>
        protected override void Init()
        {
            this.grid = base.FindInChild<UIGrid>("items");
            this.scrollView = base.FindInChild<UIScrollView>("items");
            this.item = base.FindChild("items/0");
            NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.item, "icon")).initContainer();
            Button button = base.FindInChild<Button>("btnClose");
            button.onClick = go => this.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            this.updateItems();
        }

        /// <summary>
        /// Stores the parsed ids first, because updateItems runs after opening and reads them.
        /// </summary>
        public void OpenView(uint id)
        {
            this.list_IdAndCounts = this.getGoodsAndEquipList(id);
            if (this.list_IdAndCounts != null)
            {
                base.OpenView();
            }
        }

        /// <summary>
        /// For subtype 5 the show string holds one list per job. With fewer than three lists the
        /// first is used; otherwise the player's job picks the list, with job 1 taking index 0 and
        /// job 3 taking index 2. Other subtypes parse show directly as a single list.
        /// </summary>
        private List<uint> getGoodsAndEquipList(uint id)
        {
            List<uint> list = new List<uint>();
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            string show = dataById.show;
            int[] arrayStringToInt;
            if (dataById.subtype == 5)
            {
                string[] valueListFromString = StringUtils.GetValueListFromString2(show);
                arrayStringToInt = StringUtils.GetArrayStringToInt(valueListFromString[(valueListFromString.Length < 3) ? 0 : (global::com.game.vo.MeVo.instance.job - 1)]);
            }
            else
            {
                arrayStringToInt = StringUtils.GetArrayStringToInt(show);
            }
            for (int i = 0; i < arrayStringToInt.Length; i++)
            {
                list.Add((uint) arrayStringToInt[i]);
            }
            return list;
        }

        /// <summary>
        /// Activates the row first, because an earlier updateItems may have hidden it, then fills
        /// in the icon, a count of 1 and the coloured name.
        /// </summary>
        private void setInfo(GameObject go, uint goodsId)
        {
            go.SetActive(true);
            ItemContainer container = NGUITools.FindInChild<ItemContainer>(go, "icon");
            container.setGoods(goodsId, 0, true, 0);
            container.setItemCount(1, true, false);
            container.updateGoodsSprite(true);
            string str;
            string str2;
            GoodsConst.GetNameColor(goodsId, out str, out str2);
            NGUITools.FindInChild<UILabel>(go, "name").text = ColorUtils.GetColorText(str2, str);
        }

        /// <summary>
        /// Walks max(id count, existing rows). For example, 3 ids and 5 rows refill rows 0-2 and
        /// hide rows 3-4, while 5 ids and 2 rows refill rows 0-1 and clone the template for rows
        /// 2-4. Rows are named by index so later passes can find them with FindChild.
        /// </summary>
        private void updateItems()
        {
            int count = this.list_IdAndCounts.Count;
            int childCount = this.grid.transform.childCount;
            int num3 = (count <= childCount) ? childCount : count;
            GameObject go = this.item;
            GameObject gameObject = this.grid.gameObject;
            for (int i = 0; i < num3; i++)
            {
                if ((i + 1) > childCount)
                {
                    // When the grid has no children, index 0 uses the template itself instead of a
                    // clone.
                    if (i != 0)
                    {
                        go = NGUITools.AddChild(gameObject, this.item);
                    }
                    go.name = i.ToString();
                    this.setInfo(go, this.list_IdAndCounts[i]);
                }
                else if ((i + 1) > count)
                {
                    NGUITools.FindChild(gameObject, i.ToString()).SetActive(false);
                }
                else
                {
                    this.setInfo(NGUITools.FindChild(gameObject, i.ToString()), this.list_IdAndCounts[i]);
                }
            }
            // Lays the grid out again after rows change, then scrolls back to the start.
            this.grid.Reposition();
            this.scrollView.ResetPosition();
        }

        public override string url
        {
            get
            {
                return "UI/Preview/GiftBagPreviewView.assetbundle";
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

        public class GiftBagPreviewVo
        {
            public uint id;
            public uint count;
            public uint grade;
        }
    }
}
