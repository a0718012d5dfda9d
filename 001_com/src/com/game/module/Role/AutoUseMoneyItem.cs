/*
 * Shows a dialog listing goods to use in bulk, with the total gold and diamond they are worth.
 * OpenView stores the caller's list before opening, and HandleAfterOpenView then builds one scaled
 * ItemContainer per entry under the grid and sums the values. The OK button calls UseGoodsMany for
 * each entry with its full count and then closes. Closing empties the list. Init binds the child
 * widgets, and Destroy drops every reference.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Role
{
    internal class AutoUseMoneyItem : BaseView<AutoUseMoneyItem>
    {
        private UnityEngine.GameObject diamGo;
        private UnityEngine.GameObject goldGo;
        private System.Collections.Generic.List<ItemContainer> icList;

        private System.Collections.Generic.List<PCustomDataType.PGoods> items;

        private UIGrid grid;
        private Button btnClose;
        private Button btnOk;
        private UILabel txtDiam;
        private UILabel txtGold;
        private UILabel txtTitle;
        private UIScrollView scrollView;

        protected override void HandleAfterOpenView()
        {
            this.icList = new System.Collections.Generic.List<ItemContainer>();
            int gold = 0;
            int diam = 0;
            // Grid children are named "1", "2" and so on, so the loop is 1-based and reads items[i
            // - 1]. A missing child is cloned from "1", which must exist.
            for (int i = 1; i <= this.items.Count; i++)
            {
                UnityEngine.GameObject go = this.grid.FindChild(i.ToString());
                if (go == null)
                {
                    go = NGUITools.AddChild(this.grid.gameObject, this.grid.FindChild("1"));
                }
                go.transform.parent = this.grid.transform;
                go.transform.localPosition = UnityEngine.Vector3.zero;
                // Each icon is shrunk to 70% on x and y.
                go.transform.localScale = new UnityEngine.Vector3(0.7f, 0.7f);
                go.SetActive(true);
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                this.icList.Add(ic);
                ic.setGoods(this.items[i - 1].goodsId, this.items[i - 1].id, true, 0);
                ic.updateGoodsSprite(true);
                ic.setItemCount((uint)this.items[i - 1].count, true, false);
                SysItemVo data = BaseDataMgr.instance.getGoodsVo(this.items[i - 1].goodsId);
                // Subtype 2 adds to gold and subtype 4 adds to diamonds, as the parsed data.value
                // times the count. For example, value "500" with count 3 adds 1500. Other subtypes
                // add nothing.
                if (data.subtype == 2)
                {
                    gold += int.Parse(data.value) * (int)this.items[i - 1].count;
                }
                else if (data.subtype == 4)
                {
                    diam += int.Parse(data.value) * (int)this.items[i - 1].count;
                }
            }
            // Positions are reset only after every child is active, so the grid lays out the full
            // set.
            this.scrollView.ResetPosition();
            this.grid.Reposition();
            this.txtDiam.text = diam.ToString();
            this.txtGold.text = gold.ToString();
        }

        protected override void HandleBeforeCloseView()
        {
            // The list is the caller's own object, stored by reference in OpenView, so clearing it
            // here also empties the caller's list.
            this.items.Clear();
        }

        protected override void Init()
        {
            this.goldGo = this.FindChild("window/gold");
            this.diamGo = this.FindChild("window/diam");
            this.txtTitle = this.FindInChild<UILabel>("window/title");
            this.txtGold = this.FindInChild<UILabel>("window/gold/label");
            this.txtDiam = this.FindInChild<UILabel>("window/diam/label");
            this.btnClose = this.FindInChild<Button>("window/btn_close");
            this.btnOk = this.FindInChild<Button>("window/btn_OK");
            this.scrollView = this.FindInChild<UIScrollView>("window/scrollView");
            this.grid = this.FindInChild<UIGrid>("window/scrollView/grid");
            this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.onCloseClick);
            this.btnOk.onClick = new UIWidgetContainer.VoidDelegate(this.onOkClick);
        }

        public void OpenView(System.Collections.Generic.List<PCustomDataType.PGoods> items)
        {
            // Must be assigned before base.OpenView, because HandleAfterOpenView reads items while
            // the view opens.
            this.items = items;
            base.OpenView();
        }

        private void onCloseClick(UnityEngine.GameObject go)
        {
            this.CloseView();
        }

        private void onOkClick(UnityEngine.GameObject go)
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                // Uses each stack whole, passing its count as a ushort.
                Singleton<GoodsControl>.Instance.UseGoodsMany(this.items[i].id, (ushort)this.items[i].count);
            }
            this.CloseView();
        }

        public override void Destroy()
        {
            base.Destroy();
            this.goldGo = null;
            this.diamGo = null;
            this.txtTitle = null;
            this.txtGold = null;
            this.txtDiam = null;
            this.btnClose = null;
            this.btnOk = null;
            this.scrollView = null;
            this.grid = null;
            this.icList = null;
            this.items = null;
        }

        public override string url
        {
            get
            {
                // Asset bundle the view's UI is loaded from.
                return "UI/Bag/AutoUseMoneyItemView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
    }
}
