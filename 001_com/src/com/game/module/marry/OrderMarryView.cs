/*
 * Builds a choice panel from every SysLoveChoic row. Row i fills child "DetailViews/i" with a cost
 * icon and amount, its reward items and one extra item, and gives it a toggle that records the
 * chosen type. The enter button closes this panel and opens MarryOrderRoomView with that type.
 */
using System.Collections.Generic;
using UnityEngine;

using com.game;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;

namespace com.game.module.marry
{
    public class OrderMarryView : BaseView<OrderMarryView>
    {

        #region 成员变量
        private Button btn_enter;
        private Button btn_close;

        /// <summary>
        /// Set to 1 in the constructor, so pressing enter without touching a toggle passes type 1.
        /// </summary>
        private byte type;
        private List<SysLoveChoic> lc;
        #endregion

        #region 构造方法
        public OrderMarryView()
        {
            type = 1;
        }
        #endregion

        #region 基类虚方法
        public override string url
        {
            get
            {
                return "UI/MarryNewAdd/OrderMarryView.assetbundle";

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
        public override int panelID
        {
            get { return 111; }
        }
        #endregion




        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            lc = BaseDataMgr.instance.GetDataListByType<SysLoveChoic>();

            // The loop is 1-based so that children are named "1" to Count, while row data is read
            // at index i-1.
            for (int i = 1; i <= lc.Count; i++)
            {
                SysLoveChoic choice = lc[i - 1];
                FindInChild<UIToggle>("DetailViews/" + i).onStateChange = OnTypeChange;
                /*组织ui*/
                // 消耗钻石
                UISprite icon1 = FindInChild<UISprite>("DetailViews/" + i + "/cost/Sprite");
                icon1.spriteName = com.game.consts.StoreShopConst.getMoneyIconByMoneyType((com.game.consts.StoreShopConst.MoneyType)choice.monetype);
                FindInChild<UILabel>("DetailViews/" + i + "/cost/diam").text = choice.diam.ToString();
                // 增加亲密度
                for (int j = 1; j <= choice.reward.Length; j++)
                {
                    ItemContainer con = FindChild("DetailViews/" + i + "/jingLi/" + j).AddMissingComponent<ItemContainer>().initContainer();
                    con.setGoods((uint)choice.reward[j - 1][0]);
                    con.setItemCount((uint)choice.reward[j - 1][1]);
                    con.SetBind(0);
                    con.updateGoodsSprite();
                }

                // Slot "0" shows this row's first_reward entry at index i-1.
                ItemContainer it = FindChild("DetailViews/" + i + "/0").AddMissingComponent<ItemContainer>().initContainer();
                it.setGoods(choice.first_reward[i - 1][0]);
                it.setItemCount(choice.first_reward[i - 1][1]);
                it.SetBind(0);
                it.updateGoodsSprite();
        
            }
            btn_enter = FindInChild<Button>("btn_enter");
            // Closes this panel before MarryOrderRoomView opens with the selected type.
            btn_enter.onClick = delegate (GameObject target) {
                //选择类型
                CloseView();
                Singleton<MarryOrderRoomView>.Instance.OpenView(type);
            };
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate (GameObject target) { CloseView(); };
        }

        private void OnTypeChange(bool state)
        {
            // Runs only when a toggle switches on, so the outgoing toggle's off event leaves type
            // unchanged. The type is parsed from the toggle's GameObject name, so a toggle named
            // "2" gives 2; a name that is not a number from 0 to 255 makes byte.Parse throw.
            if(state)
            type = byte.Parse(UIToggle.current.gameObject.name);
           
        }

    }
}
