/*
 * Shows the limited-time exchange list. When the view opens, it redraws from the cached
 * ExchangeMode.ActExchanges and then asks the server for a fresh list. ExchangeMode update
 * notifications redraw it again. Rows are ActExchangeItem wrappers kept in itemList: Init seeds it
 * with the one template row found in the grid, and more rows are cloned from it on demand. Each
 * frame, Update forwards to every row.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Exchange
{

    class ActExchangeView : BaseView<ActExchangeView>
    {
        public enum OpenType
        {
            Pay,
            FirstPay
        }
        private Button btn_close;
        public UIToggle btn_pay;
        public UIToggle btn_firstpay;
        public UIToggle btn_otherPay;

        private UILabel labTitle;
        private UIGrid grid;
        private UIScrollView scrollView;
        /// <summary>
        /// Row pool whose first element wraps the template object itself, so after Init it holds at
        /// least one row.
        /// </summary>
        private List<ActExchangeItem> itemList = null;
        private GameObject itemObj;
        private GameObject noneObj;
        public override string url
        {
            get
            {
                return "UI/Exchange/ActExchangeView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override int panelID
        {
            get { return 97; }
        }
        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy  // 关闭界面后是否删除
        {
            get { return true; }
        }
        public override void Destroy()
        {
            itemList.Clear();
        }
        protected override void Init()
        {
            btn_close = this.FindInChild<Button>("all/btn_close");
            btn_close.onClick = onCloseClick;
            grid = this.FindInChild<UIGrid>("all/scrollView/grid");
            scrollView = this.FindInChild<UIScrollView>("all/scrollView");
            itemObj = this.FindChild("all/scrollView/grid/item");
            // Every grid reposition also resets the scroll view's position, so a redrawn list is
            // laid out from its start.
            grid.onReposition = scrollView.ResetPosition;
            noneObj = this.FindChild("all/none");
            // Stays hidden until UpdateActExchange finds an empty list.
            noneObj.SetActive(false);
            itemList = new List<ActExchangeItem>();
            ActExchangeItem item = new ActExchangeItem();
            item.Init(itemObj);
            itemList.Add(item);
        }
        public override void Update()
        {
            // Skips frames that run before Init has built the pool.
            if (itemList == null)
                return;
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].Update();
            }
        }
        protected override void HandleAfterOpenView()
        {
            // Draws whatever is cached first, so the view is not blank while the request below is
            // in flight.
            UpdateActExchange();

            ExchangeMode.Instance.RequestActExchange();
        }

        public override void RegisterUpdateHandler()
        {
            ExchangeMode.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            ExchangeMode.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            // A list refresh and a completed exchange both rebuild the rows the same way; any
            // other code is ignored.
            if (ExchangeMode.UPDATE_ACT_EXCHANGE == code)
            {
                UpdateActExchange();
            }
            else if (ExchangeMode.UPDATE_DO_ACT_EXCHANGE == code)
            {
                UpdateActExchange();
            }
        }
        private void UpdateActExchange()
        {
            List<PCustomDataType.PExchange> data = ExchangeMode.Instance.ActExchanges;
            // The pool only grows. With one template row and 3 entries, 2 clones are made; if the
            // list later shrinks to 1 entry, rows 2 and 3 stay in the pool and are given null.
            int m_itemCount = itemList.Count;
            int count = data.Count;
            noneObj.SetActive(count == 0);
            for (int i = 0; i < count - m_itemCount; i++)
            {
                GameObject go = GameObject.Instantiate(itemObj) as GameObject;
                ActExchangeItem item = new ActExchangeItem();
                item.Init(go);
                go.gameObject.name = itemObj.gameObject.name;
                // Clones are parented beside the template, with a reset local transform and the
                // NGUI layer, so the grid lays them out like the original.
                go.transform.parent = itemObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                itemList.Add(item);
            }
            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < count)
                {
                    itemList[i].SetExchangeInfo(data[i]);
                }
                else
                {

                    // Surplus rows receive null instead of being destroyed, so they can be reused
                    // when the list grows again.
                    itemList[i].SetExchangeInfo(null);
                }
            }
            // Runs after all rows are filled, so the layout reflects the final content; the
            // onReposition hook then resets the scroll view.
            grid.Reposition();
           
        }
        private void onCloseClick(GameObject go)
        {
            CloseView();
        }
    }
}
