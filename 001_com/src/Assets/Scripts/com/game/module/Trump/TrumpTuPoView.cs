/*
 * A top-layer city view that shows one trump, given as a TrumpVo, together with property text and
 * a grid of required goods. OpenView opens the view only for a non-null trump, and it caches that
 * trump first so the after-open steps can read it. Init wires the close button and looks up the
 * label, the scroll view and the grid. It also hides the template row. Once the view is open, the
 * property and item fill steps run in that order and then the scroll position is reset.
 * setItemData fills one goods row: its colored name, the bag count against the required count, an
 * icon, and a button that opens the goods-source guide.
 */
namespace Assets.Scripts.com.game.module.Trump
{
    using Assets.Scripts.com.game.module.Role.Goods;
    using Com.Game.Module.Role;
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.module.test;
    using global::com.game.vo;
    using UnityEngine;

    public class TrumpTuPoView : BaseView<TrumpTuPoView>
    {
        private UILabel lbl_property;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject itemObj;
        /// <summary>
        /// Set only by OpenView, before base.OpenView runs, so HandleAfterOpenView sees the trump
        /// that was just passed in.
        /// </summary>
        private TrumpVo curTrumpVo;
        private uint tuPoLvl;

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = o => base.CloseView();
            this.FindInChild<Button>("btn_Tupo").onClick = o => {
            };
            this.lbl_property = base.FindInChild<UILabel>("left/lbl_property");
            this.scrollView = base.FindInChild<UIScrollView>("right");
            this.grid = base.FindInChild<UIGrid>("right/grid");
            this.itemObj = base.FindChild("right/grid/item");
            // The template row under the grid is hidden so it does not show as an entry of its
            // own.
            this.itemObj.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            this.showProperty();
            this.showItems();
            // The reset runs after both fill steps, so the scroll offset matches the content they
            // set.
            this.scrollView.ResetPosition();
        }

        public void OpenView(TrumpVo trumpVo)
        {
            // A null trump leaves the view closed and keeps the previously cached trump.
            if (trumpVo != null)
            {
                this.curTrumpVo = trumpVo;
                base.OpenView();
            }
        }

        private void setItemData(GameObject itemObj, uint goodsId, uint count)
        {
            string name = string.Empty;
            string color = string.Empty;
            GoodsConst.GetNameColor(goodsId, out name, out color);
            NGUITools.FindInChild<UILabel>(itemObj, "name").text = color + name + "[-]";
            int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
            // The bag count is cast to long so it can be compared with the unsigned required
            // count. For example, 3 in the bag against 5 required gives "[FF0001]3/5[-]", while 5
            // against 5 takes the other tag.
            string str2 = (((long) num) < count) ? "[FF0001]" : "[09C600]";
            NGUITools.FindInChild<UILabel>(itemObj, "count").text = str2 + num + "/" + count + "[-]";
            // The icon container is added to the row's "item" child and then shrunk to 0.8 scale.
            // It is given the goods id, and finally its sprite is refreshed.
            ItemContainer container = NGUITools.FindChild(itemObj, "item").AddComponent<ItemContainer>().initContainer();
            container.transform.localScale = new Vector3(0.8f, 0.8f);
            container.setGoods(goodsId, 0, true, 0);
            container.setItemCount(0, true, false);
            container.updateGoodsSprite(true);
            // The lambda captures this row's goodsId, so each row's button opens the guide for its
            // own goods.
            NGUITools.FindInChild<Button>(itemObj, "btn_go").onClick = o => Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
        }

        private void showItems()
        {
        }

        private void showProperty()
        {
        }

        /// <summary>
        /// The asset bundle path that this view's UI comes from.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/Trump/TrumpTuPoView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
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
