/*
 * Shows the imprint bag as a paged popup of goods that can still be put on the current fighting
 * spirit. Opening the view, paging, and a code-2 data update from ImpressMode all lead to
 * UpdateBagView. That method copies the bag, drops goods already equipped, sorts the rest, and
 * fills pooled grid rows for the current page through ImpressBagItem. Rows are reused across
 * refreshes, and surplus rows are hidden rather than destroyed. The btn_Go button opens the goods
 * guide view.
 */
namespace com.game.module.FightAwake
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class ImpressBagView : BaseView<ImpressBagView>
    {
        /// <summary>
        /// Rows per page.
        /// </summary>
        private const int MAX_BAGNUM = 6;
        /// <summary>
        /// Fixed cap on the page the next button can reach, however many goods exist.
        /// </summary>
        private const int MAX_PAGENUM = 20;
        /// <summary>
        /// Page number starts at 1. It is kept across refreshes and only clamped down when the list
        /// gets shorter.
        /// </summary>
        private int currentPage = 1;
        private int currentMaxPage = 1;
        private Button btn_close;
        private Button btn_Go;
        private UIScrollView BagScrollView;
        private UIGrid BagGrid;
        private GameObject BagGo;
        private Button pre;
        private Button next;
        private UILabel lab_page;
        private GameObject none;

        protected override void Init()
        {
            this.btn_close = base.FindInChild<Button>("btn_close");
            this.btn_close.onClick = delegate (GameObject o) {
                this.CloseView();
            };
            this.BagScrollView = base.FindInChild<UIScrollView>("bagScrollView");
            this.BagGrid = base.FindInChild<UIGrid>("bagScrollView/Grid");
            // Row template. It sits under the grid, so it counts among the grid's children and is
            // reused as a row.
            this.BagGo = base.FindChild("bagScrollView/Grid/bagItem");
            this.pre = base.FindInChild<Button>("pre");
            this.next = base.FindInChild<Button>("next");
            this.pre.onClick = new UIWidgetContainer.VoidDelegate(this.PreBtnOnClick);
            this.next.onClick = new UIWidgetContainer.VoidDelegate(this.NextBtnOnClick);
            this.lab_page = base.FindInChild<UILabel>("lab_page");
            this.none = base.FindChild("none");
            this.btn_Go = base.FindInChild<Button>("btn_Go");
            this.btn_Go.onClick = delegate (GameObject e) {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(0x2710);
            };
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateBagView();
            // Written after the refresh so the label shows the page after any clamping.
            this.lab_page.text = this.currentPage.ToString() + "/" + this.currentMaxPage.ToString();
        }

        private void NextBtnOnClick(GameObject go)
        {
            // Advances only while below both the 20-page cap and the page count from the last
            // refresh; otherwise the same page is just redrawn.
            if ((this.currentPage < MAX_PAGENUM) && (this.currentPage < this.currentMaxPage))
            {
                this.currentPage++;
            }
            this.lab_page.text = this.currentPage.ToString() + "/" + this.currentMaxPage.ToString();
            this.UpdateBagView();
        }

        private void PreBtnOnClick(GameObject go)
        {
            if (this.currentPage > 1)
            {
                this.currentPage--;
            }
            this.lab_page.text = this.currentPage.ToString() + "/" + this.currentMaxPage.ToString();
            this.UpdateBagView();
        }

        public override string url
        {
            get
            {
                return "UI/FightAwake/ImpressBagView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Must be removed again in CancelUpdateHandler. Delegates compare equal by target and
            // method, so a new delegate instance there removes this one.
            Singleton<ImpressMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only code 2 redraws. The put-on reply in ImpressControl raises code 1, which this
            // view ignores.
            if (code == 2)
            {
                this.UpdateBagView();
            }
        }

        private void UpdateBagView()
        {
            // Works on a copy so that removing equipped goods leaves ImpressMode.BagList
            // untouched.
            List<PGoods> goodsList = new List<PGoods>();
            goodsList.AddRange(Singleton<ImpressMode>.Instance.BagList);
            using (List<PImprint>.Enumerator enumerator = Singleton<ImpressMode>.Instance.CurPFightSpirit.list.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PImprint pt = enumerator.Current;
                    // Drops every bag entry whose item id matches an equipped imprint, so all
                    // copies of an equipped item are hidden.
                    goodsList.RemoveAll(p => p.goodsId == pt.goodsId);
                }
            }
            // With nothing left the placeholder shows, and currentPage and currentMaxPage keep
            // their old values.
            if (goodsList.Count == 0)
            {
                this.none.SetActive(true);
                this.BagScrollView.gameObject.SetActive(false);
            }
            else
            {
                goodsList.Sort((j, k) => this.comparison(j, k));
                this.none.SetActive(false);
                this.BagScrollView.gameObject.SetActive(true);
                // Ceiling division: 13 goods give (13 + 5) / 6 = 3 pages.
                this.currentMaxPage = (goodsList.Count + MAX_BAGNUM - 1) / MAX_BAGNUM;
                // Pulls the page back when the list has shrunk, for example from page 3 to 2 after
                // goods were equipped.
                if (this.currentPage > this.currentMaxPage)
                {
                    this.currentPage = this.currentMaxPage;
                }
                // Rows on this page. With 13 goods, page 3 needs 18 > 13, so it shows 13 % 6 = 1;
                // page 2 needs 12 <= 13 and shows 6. With exactly 12 goods the modulo would give 0
                // on page 2, but the next check resets it to 6. Fewer than 6 goods show the whole
                // list.
                int showCount = MAX_BAGNUM;
                if ((this.currentPage * MAX_BAGNUM) > goodsList.Count)
                {
                    showCount = goodsList.Count % MAX_BAGNUM;
                }
                if ((this.currentPage * MAX_BAGNUM) <= goodsList.Count)
                {
                    showCount = MAX_BAGNUM;
                }
                if (goodsList.Count < MAX_BAGNUM)
                {
                    showCount = goodsList.Count;
                }
                int index = 0;
                // Loops up to the larger of the existing row count and showCount. Existing rows
                // are reused first, and the template is cloned for any extra rows.
                while ((index < this.BagGrid.transform.childCount) || (index < showCount))
                {
                    GameObject itemObj = null;
                    if (index < this.BagGrid.transform.childCount)
                    {
                        itemObj = this.BagGrid.transform.GetChild(index).gameObject;
                        // Reactivates rows hidden by an earlier, shorter page.
                        itemObj.SetActive(true);
                    }
                    else
                    {
                        itemObj = UnityEngine.Object.Instantiate<GameObject>(this.BagGo);
                        // The parent is set before local position and scale are reset, so the
                        // clone lives in the grid's space. Reposition below lays it out.
                        itemObj.transform.parent = this.BagGrid.transform;
                        itemObj.transform.localPosition = Vector3.zero;
                        itemObj.transform.localScale = Vector3.one;
                    }
                    if (index < showCount)
                    {
                        ImpressBagItem item = new ImpressBagItem(itemObj);
                        // Offset into the sorted list: on page 2, index 0 reads goodsList[6].
                        SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsList[index + ((this.currentPage - 1) * MAX_BAGNUM)].goodsId);
                        item.SetDate(dataById, goodsList[index + ((this.currentPage - 1) * MAX_BAGNUM)]);
                    }
                    else
                    {
                        // Surplus rows are hidden, not destroyed, so the next refresh can reuse
                        // them.
                        itemObj.SetActive(false);
                    }
                    index++;
                }
                this.BagGrid.Reposition();
                // Scrolls back to the start after the rows change.
                this.BagScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Orders by item color, then count, then instance id, all descending. For two goods of
        /// equal color with counts 5 and 2, the 5 comes first. Each call looks up both item
        /// configs.
        /// </summary>
        private int comparison(PGoods x, PGoods y)
        {
            SysItemVo itemData1 = BaseDataMgr.instance.GetDataById<SysItemVo>(x.goodsId);
            SysItemVo itemData2 = BaseDataMgr.instance.GetDataById<SysItemVo>(y.goodsId);
            int result = itemData2.color.CompareTo(itemData1.color);
            if (result == 0)
            {
                result = y.count.CompareTo(x.count);
                if (result == 0)
                {
                    result = y.id.CompareTo(x.id);
                }
            }
            return result;
        }
    }
}
