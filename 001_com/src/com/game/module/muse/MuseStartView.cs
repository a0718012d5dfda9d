/*
 * Shows the start page with two choices, each with one reward icon. The left button opens
 * MuseIdentifyView. The right button waits for MuseView.canChange, then closes this page, requests
 * the muse list and turns on MuseView's list toggle. UpdateItem shows the first pair of
 * musePassReward on the left and of knightPassReward on the right. Opening this page closes
 * MuseStarsLeageView if it is open.
 */
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.muse
{ 
    //启动界面

    public class MuseStartView : BaseView<MuseStartView>
    {

        private Button btn_left;
        private Button btn_right;

      
        private GameObject leftItem;
        private GameObject rightItem;

        protected override void Init()
        {
            this.btn_left = this.FindInChild<Button>("left");
            
            btn_left.onClick = LeftOnClick;

            this.btn_right = this.FindInChild<Button>("right");
            
            btn_right.onClick = RightOnClick;
            this.leftItem = FindChild("left/icon");
            this.rightItem = FindChild("right/icon");
        }

        private void LeftOnClick(GameObject go)
        {
            Singleton<MuseIdentifyView>.Instance.OpenView();
        }

        private void RightOnClick(GameObject go)
        {
            // canChange becomes true through SetCanChange, which MuseStarsLeageView schedules half
            // a second after it opens.
            if (!Singleton<MuseView>.Instance.canChange)
                return;

            CloseView();
            Singleton<MuseMode>.Instance.RefreshMuseList();
            Singleton<MuseView>.Instance.tog_list.value = true;
        }

        public void UpdateItem()
        {
            ItemContainer _item;
            _item = leftItem.AddComponent<ItemContainer>();
            _item.initContainer();
            // Only element 0 of each reward list is shown; key is the goods id and val the count.
            _item.setGoods(Singleton<MuseMode>.Instance.musePassReward[0].key, 0, true);
            _item.setItemCount(Singleton<MuseMode>.Instance.musePassReward[0].val, true, false);
            _item.updateGoodsSprite(true);

            _item = rightItem.AddComponent<ItemContainer>();
            _item.initContainer();
            _item.setGoods(Singleton<MuseMode>.Instance.knightPassReward[0].key, 0, true);
            _item.setItemCount(Singleton<MuseMode>.Instance.knightPassReward[0].val, true, false);
            _item.updateGoodsSprite(true);
        }

        protected override void HandleAfterOpenView()
        {
            // Closes the league page so it and this start page are not open together.
            if (Singleton<MuseStarsLeageView>.Instance.IsOpened)
            {
                Singleton<MuseStarsLeageView>.Instance.CloseView();
            }

            base.HandleAfterOpenView();
        }

    }
}
