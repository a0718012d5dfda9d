/*
 * Drives a panel for sending a mall item to a friend as a gift. OpenView fills the price, icons,
 * name and item slot from a PLimitGoods entry and shows the panel. The number buttons change the
 * BuyNum property, which clamps the count and refreshes the count and total-cost labels. A friend
 * list built once in the constructor lets the player pick a recipient. The buy button sends the
 * friend's roleId, open type, goods id and count to MallMode.ApplyGiftGoods and hides the panel.
 */
namespace com.game.module.Mall {
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.Public.Message;
    using com.game.vo;
    using com.game.module.test;
    using Proto;
    using System;
    using UnityEngine;
    using PCustomDataType;

    internal class MallGiftView {
        private GameObject gameObject;
        private UILabel labPrice;
        private UILabel labNeed;
        private UILabel labInput;
        private UILabel friendName;
        private UISprite spPrice;
        private UISprite spNeed;
        private Button btnBuy;
        private Button btnClose;
        private UIWidgetContainer btnfriend;
        private GameObject friendListObj;
        private UIGrid grid;
        /// <summary>
        /// Goods entry shown by the panel; the BuyNum setter reads its sum, giveMax and price, so
        /// it has to be set before BuyNum is assigned.
        /// </summary>
        private PCustomDataType.PLimitGoods plGoods;
        /// <summary>
        /// Recipient picked from the friend list; it stays null until a row is clicked, which
        /// blocks buying, and reopening the panel does not clear it.
        /// </summary>
        private PRelationInfo curFriend;
        /// <summary>
        /// Passed unchanged to ApplyGiftGoods; OpenView overwrites the default of 1.
        /// </summary>
        private byte openType = 1;
        private UILabel lab_name;
        private ItemContainer ic;

        /// <summary>
        /// Starts the panel hidden and binds each button once; the list rows are built here from
        /// the friend list as it stands at construction.
        /// </summary>
        public MallGiftView(GameObject obj) {
            this.gameObject = obj;
            gameObject.SetActive(false);

            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "price/name");
            ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "price/item")).initContainer();

            this.labPrice = NGUITools.FindInChild<UILabel>(gameObject, "price/value");
            this.labNeed = NGUITools.FindInChild<UILabel>(gameObject, "need/value");
            this.spPrice = NGUITools.FindInChild<UISprite>(gameObject, "price/icon");
            this.spNeed = NGUITools.FindInChild<UISprite>(gameObject, "need/icon");
            this.labInput = NGUITools.FindInChild<UILabel>(gameObject, "num/input");
            this.friendName = NGUITools.FindInChild<UILabel>(gameObject, "friend/label");
            this.btnfriend = NGUITools.FindInChild<UIWidgetContainer>(gameObject, "friend");
            this.btnBuy = NGUITools.FindInChild<Button>(gameObject, "btn_buy");
            this.btnClose = NGUITools.FindInChild<Button>(gameObject, "btn_close");

            this.btnBuy.onClick = this.onBuyClick;
            this.btnClose.onClick = this.onCloseClick;
            this.btnfriend.onClick = this.onOpenFriendClick;
            // btn_a is bound to the handler that raises the count and btn_d to the one that lowers
            // it; btn_m jumps the count by tens.
            NGUITools.FindInChild<Button>(gameObject, "num/btn_a").onClick = this.ReductionNum;
            NGUITools.FindInChild<Button>(gameObject, "num/btn_d").onClick = this.AddNum;
            NGUITools.FindInChild<Button>(gameObject, "num/btn_m").onClick = this.RideNum;

            friendListObj = NGUITools.FindChild(gameObject, "friendList");
            friendListObj.SetActive(false);
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "friendList/list/grid");
            InitFriendList();
        }

        public void OpenView (PCustomDataType.PLimitGoods plGoods, byte openType) {
            this.openType = openType;
            // plGoods is assigned before BuyNum is set to 1 because the setter reads it to cap the
            // count and compute the total.
            this.plGoods = plGoods;
            BuyNum = 1;

            byte moneyType = plGoods.moneyType;
            // Money types 10 and 11 show a notice and fall back to type 1 for the icon lookup,
            // while the price label still shows plGoods.price as given.
            if (moneyType == 10 || moneyType == 11) {
                MessageManager.Show(LanguageManager.GetWord("MallGiftView_100"), MessageManager.ShowType.NORMAL);
                moneyType = 1;
            }
            string sprName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)moneyType);
            this.spNeed.spriteName = this.spPrice.spriteName = sprName;

            this.labPrice.text = plGoods.price.ToString();

            // Name colour and item slot both come from the first entry of plGoods.items, so the
            // goods must carry at least one item.
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(plGoods.items[0].id);
            string format = GoodsConst.ConvertColorFormat(vo.color, true);
            lab_name.text = string.Format(format, plGoods.name);
            ic.setGoods(plGoods.items[0].id, 0, true, 0);
            ic.updateGoodsSprite(true);
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Lowers the count by one; the setter lifts anything below 1 back to 1.
        /// </summary>
        private void AddNum(GameObject obj) {
            BuyNum--;
        }

        /// <summary>
        /// Raises the count by one; the setter caps it at giveMax when a cap applies.
        /// </summary>
        private void ReductionNum(GameObject obj) {
            BuyNum++;
        }

        /// <summary>
        /// Rounds up to the next multiple of ten when the last digit is 1 to 3, otherwise adds ten:
        /// 3 becomes 10, 5 becomes 15 and 10 becomes 20.
        /// </summary>
        private void RideNum(GameObject obj) {
            int mod = BuyNum % 10;
            if (mod > 0 && mod < 4) {
                BuyNum += 10-mod;
            }
            else {
                BuyNum += 10;
            }
        }

        private int _buyNum = 0;
        /// <summary>
        /// Each assignment clamps the value to at least 1 and refreshes both labels. With sum 0 or
        /// giveMax at uint.MaxValue there is no upper cap and the input shows the plain count;
        /// otherwise the count is capped at giveMax and shown as count/giveMax, so 12 with giveMax
        /// 5 becomes 5 shown as 5/5. The need label is count times price, so 5 at price 20 shows
        /// 100.
        /// </summary>
        private int BuyNum {
            get {
                return _buyNum;
            }
            set {
                _buyNum = value;
                if (_buyNum <= 0) {
                    _buyNum = 1;
                }

                if (plGoods.sum == 0 || plGoods.giveMax == uint.MaxValue) {
                    labInput.text = _buyNum.ToString();
                }
                else {
                    if (_buyNum > plGoods.giveMax) {
                        _buyNum = (int)plGoods.giveMax;
                    }
                    labInput.text = _buyNum + "/" + plGoods.giveMax;
                }
                labNeed.text = (_buyNum * plGoods.price).ToString();
            }
        }

        /// <summary>
        /// Walks indices up to the larger of the existing row count and the friend count. Existing
        /// rows are found by their index name, and extra friends get a copy of the previous row
        /// renamed to its index so onFriendClick can parse it back. Rows past the friend count are
        /// hidden; online friends get Color1_color and the rest GRAY_COLOR.
        /// </summary>
        private void InitFriendList() {
            int childCount = grid.transform.childCount;
            GameObject itemObj = null;
            int i = 0;
            for (; i < childCount || i < Singleton<Com.Game.Module.Friend.FriendMode>.Instance.friendsList.Count; i++) {
                if (i < childCount) {
                    itemObj = grid.transform.Find(i.ToString()).gameObject;
                }
                else {
                    itemObj = NGUITools.AddChild(grid.gameObject, itemObj);
                    itemObj.name = i.ToString();
                }
                
                itemObj.GetComponent<UIWidgetContainer>().onClick = this.onFriendClick;
                if (i < Singleton<Com.Game.Module.Friend.FriendMode>.Instance.friendsList.Count) {
                    PRelationInfo friend = Singleton<Com.Game.Module.Friend.FriendMode>.Instance.friendsList[i];
                    UILabel label = NGUITools.FindInChild<UILabel>(itemObj, "title");
                    label.text = friend.name;
                    if (friend.isOnline == 1) {
                        label.color = ColorConst.Color1_color;
                    }
                    else {
                        label.color = ColorConst.GRAY_COLOR;
                    }
                }
                else {
                    itemObj.SetActive(false);
                }
            }
        }

        private void onFriendClick(GameObject obj) {
            // The row name is the friend's index set in InitFriendList, so this depends on
            // friendsList keeping the order it had when the rows were built.
            curFriend = Singleton<Com.Game.Module.Friend.FriendMode>.Instance.friendsList[int.Parse(obj.name)];
            friendName.text = curFriend.name;
            friendListObj.SetActive(false);
        }

        private void onOpenFriendClick(GameObject obj) {
            // The grid is repositioned once the list is active so its rows lay out in the now
            // visible container.
            friendListObj.SetActive(true);
            grid.Reposition();
        }

        private void onBuyClick(GameObject obj) {
            // Buying is refused with an error message until a friend has been picked.
            if (curFriend == null) {
                MessageManager.ShowError(LanguageManager.GetWord("MallGiftView_200"));
                return;
            }
            // BuyNum has already been clamped by its setter, so the value cast to uint is at least
            // 1.
            Singleton<MallMode>.Instance.ApplyGiftGoods(curFriend.roleId, openType, plGoods.id, (uint)BuyNum);
            CloseView();
        }

        private void onCloseClick(GameObject go) {
            CloseView();
        }

        public void CloseView () {
            gameObject.SetActive(false);
        }
    }
}
