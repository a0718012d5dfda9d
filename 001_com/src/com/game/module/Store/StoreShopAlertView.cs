/*
 * Runs the purchase popup for one shop item. Init binds the UI nodes and handlers, and
 * setCurrentGoods fills in the item, price and bag count and shows the popup. The quantity changes
 * through plus and minus clicks, through press-and-hold repeat (UpdateNum must be called
 * repeatedly, such as once per frame, for that to run), or through a digit keypad. Every change
 * goes through the BuyNum setter, which clamps the value and redraws the quantity and total price
 * labels. Confirm sends a buy request through StoreControl, using the stored slot position and
 * StoreMode's current shop type.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.utils;
using com.game.vo;
using com.game.consts;
using com.game.Public.Message;
using PCustomDataType;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using System;

namespace com.game.module.Store
{
    public class StoreShopAlertView : Singleton<StoreShopAlertView>
    {
        /// <summary>
        /// 界面节点 
        /// </summary>        
        private GameObject alertViewGameObject;
        private GameObject item;
        private Button btn_close;
        private Button btn_comfirm;
        private Button Btn_Input;
        private GameObject InputNumeView;
        private Transform currencryPriceIcon;
        private UILabel nameLabel;
        private UILabel countLabel;
        private UILabel descriptionLabel;
        private UILabel priceValueLabel;
        private UILabel priceLabel;

        /// <summary>
        /// Only one of these two is filled per item, chosen by isEquip.
        /// </summary>
        private SysItemVo currentItemVo;
        private SysEquipVo currentEquipVo;
        private bool isEquip;

        private PCustomDataType.PShopItem shopItemVo;
        private ulong myMoney;
        private bool isOpen = false;
        /// <summary>
        /// Slot position passed straight to StoreControl.BuyGoods.
        /// </summary>
        private byte pos;

        private UILabel labInput;
        /// <summary>
        /// Digits typed on the keypad, parsed into BuyNum after each key.
        /// </summary>
        private string num = string.Empty;
        /// <summary>
        /// Hold flags for auto repeat: statea drives decrements and stater drives increments in
        /// UpdateNum.
        /// </summary>
        private bool statea = false;
        private bool stater = false;
        /// <summary>
        /// Time.time after which UpdateNum may take its next repeat step.
        /// </summary>
        private float nextTime;
        private int _buyNum;
        #region 外部接口
        public void Init(GameObject obj)
        {
            alertViewGameObject = obj;
            alertViewGameObject.SetActive(false);
            initView();
            initClick();
        }
        #endregion

        private void initView()
        {
            btn_close = NGUITools.FindInChild<Button>(alertViewGameObject, "btn_close");
            btn_comfirm = NGUITools.FindInChild<Button>(alertViewGameObject, "btn_buy");

            currencryPriceIcon = NGUITools.FindInChild<Transform>(alertViewGameObject, "price/icon");

            nameLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "name");
            countLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "count");
            descriptionLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "des");
            priceLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "priceLabel");
            priceValueLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "price/value");
            // ReductionNum sets stater, which UpdateNum turns into increments, so holding btn_a
            // counts up the same way clicking it does.
            NGUITools.FindInChild<Button>(alertViewGameObject, "num/btn_a").onPress = (obja, isPress) =>
            {
                ReductionNum(obja, isPress);
            };
            // AddNum sets statea, which UpdateNum turns into decrements, so holding btn_d counts
            // down the same way clicking it does.
            NGUITools.FindInChild<Button>(alertViewGameObject, "num/btn_d").onPress = (objb, isPress) =>
            {
                AddNum(objb, isPress);
            };
            NGUITools.FindInChild<Button>(alertViewGameObject, "num/btn_a").onClick = (o)=>
            {
                BuyNum++;
            };
            NGUITools.FindInChild<Button>(alertViewGameObject, "num/btn_d").onClick = (o) =>
            {
                BuyNum--;
            };

            labInput = NGUITools.FindInChild<UILabel>(alertViewGameObject, "num/input");
            Btn_Input = NGUITools.FindInChild<Button>(alertViewGameObject, "num/input/background");
            // The handler reads the InputNumeView field only when clicked, so the field can be
            // assigned on the following lines.
            NGUITools.FindInChild<Button>(alertViewGameObject, "InputNumeView/mask").onClick = (o) =>
            {
                InputNumeView.SetActive(false);
            };
            InputNumeView = NGUITools.FindChild(alertViewGameObject, "InputNumeView");
            InputNumeView.SetActive(false);
            Btn_Input.onClick = (o) =>
            {
                // Clearing the typed text makes the next digit start a fresh number instead of
                // appending to the old one.
                num = string.Empty;
                InputNumeView.SetActive(true);
            };
            // Keypad buttons are named "1" to "11" and their names drive OnButton.
            for (int i = 1; i <= 11; i++)
            {
                NGUITools.FindInChild<Button>(alertViewGameObject, "InputNumeView/buttoms/" + i).onClick = OnButton;
            }
        }
        public void OnButton(GameObject go)
        {
            // Button "10" replaces the typed text with "1", button "11" closes the keypad without
            // changing BuyNum, and any other button appends its name. The five-character cap stops
            // int.Parse at 99999 at most, and the BuyNum setter then clamps that to the stock.
            if (go.name == "10") { num = "1"; }
            else if (go.name == "11")
            {
                InputNumeView.SetActive(false);
                return;
            }
            else
            {
                if (num.Length >= 5)
                {
                    return;
                }
                num = num + go.name;
            }
            BuyNum = int.Parse(num);
        }

        private void initClick()
        {
            btn_close.onClick = closeOnClick;
            btn_comfirm.onClick = comfirmOnClick;
        }

        private void initLanguage()
        {
            btn_comfirm.label.text = LanguageManager.GetWord("StoreShopAlertView.confirmBuy");
        }

        private void closeOnClick(GameObject go)
        {
            closeView();
        }

        private void comfirmOnClick(GameObject go)
        {
            // Gold purchases stop here when GoodsConst.isGoldEnough reports too little gold for
            // one unit's price.
            if (shopItemVo.priceType == (int)StoreShopConst.MoneyType.GOLD && !GoodsConst.isGoldEnough(shopItemVo.price))
            {
                return;
            }
            var shopType = StoreMode.Instance.shopType;
            // These StoreShopView fields are set so that view can match the server's reply to this
            // purchase; the popup itself stays open.
            StoreShopView.Instance.goodsid = shopItemVo.goodsId;
            StoreControl.Instance.BuyGoods((byte)shopType, pos, shopItemVo.goodsId);
            StoreShopView.Instance.isClickBuy = true;
        }
        private void closeView()
        {
            isOpen = false;
            alertViewGameObject.SetActive(false);
            
        }
        private void setCurrentGoodsInfo()
        {
            if (!alertViewGameObject || shopItemVo == null)
            {
                return;
            }
            // Sold-out items can still be viewed, but confirm is disabled.
            btn_comfirm.isEnabled = shopItemVo.count > 0;
            // Resets the quantity for each newly opened item; this needs shopItemVo already set,
            // because the setter reads its count.
            BuyNum = 1;
            if(this.isEquip)
            {
                nameLabel.text = currentEquipVo.name;
                nameLabel.color = GoodsConst.ConvertColor(currentEquipVo.color);
                descriptionLabel.text = currentEquipVo.desc;
            }
            else
            {
                nameLabel.text = currentItemVo.name;
                nameLabel.color = GoodsConst.ConvertColor(currentItemVo.color);
                descriptionLabel.text = currentItemVo.desc;
            }            
            priceValueLabel.text = string.Empty + shopItemVo.price;
            int count = GoodsMode.Instance.getGoodsCountInBag((UInt32)(this.isEquip ? currentEquipVo.id : currentItemVo.id));
            // Zero in the bag is shown in red and any other count in green, between the same two
            // text fragments.
            if (count == 0)
            {
                countLabel.text = String.Format("[9d7354]{0}[-]", LanguageManager.GetWord("MallPuyView_100")) + String.Format("[FF0001]{0}[-]", count.ToString()) + String.Format("[9d7354]{0}[-]", LanguageManager.GetWord("MallPuyView_200"));
            }
            else
            {
                countLabel.text = String.Format("[9d7354]{0}[-]", LanguageManager.GetWord("MallPuyView_100")) + String.Format("[09C600]{0}[-]", count.ToString()) + String.Format("[9d7354]{0}[-]", LanguageManager.GetWord("MallPuyView_200"));
            }
        }

        private void setCurretnCostIcon()
        {
            UIAtlas commonAtals = AtlasManager.Instance.GetAtlas("common");
            UISprite spriteIcon = currencryPriceIcon.GetComponent<UISprite>();
            spriteIcon.atlas = commonAtals;
            spriteIcon.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopItemVo.priceType);
        }

        public void setCurrentGoods(byte pos, PCustomDataType.PShopItem shopVo,
            SysItemVo itemVo, SysEquipVo equipVo,
            ulong ownMoney)
        {
            // Clears any leftover hold-repeat delay from the previous item.
            nextTime = 0;
            // A non-null equipVo marks equipment; otherwise itemVo must be non-null for
            // setCurrentGoodsInfo.
            isEquip = equipVo != null;
            this.pos = pos;
            this.currentItemVo = itemVo;
            this.currentEquipVo = equipVo;
            this.shopItemVo = shopVo;
            this.myMoney = ownMoney;

            isOpen = true;
            alertViewGameObject.SetActive(true);
            // Moves the popup onto the TopUI layer so it draws above the shop view.
            NGUITools.SetLayer(alertViewGameObject, LayerMask.NameToLayer("TopUI"));

            // Both calls read the fields assigned above, so they must come after them.
            setCurrentGoodsInfo();
            setCurretnCostIcon();
        }
       
        public void closeAlertAndInputView()
        {
            // InputNumeView sits under this object, so it is hidden too; unlike closeView, isOpen
            // is left as it is.
            this.alertViewGameObject.SetActive(false);
        }
        public void UpdateNum()
        {
            // After the first 0.5 s of a hold, steps come about every 0.065 s, roughly 15 per
            // second.
            if (statea && Time.time > nextTime)
            {
                BuyNum--;
                nextTime = Time.time + 0.065f;
            }
            if (stater && Time.time > nextTime)
            {
                BuyNum++;
                nextTime = Time.time + 0.065f;
            }
        }
        private void AddNum(GameObject obj,bool state)
        {
            if (state)
            {
                // Delays the first repeat step by half a second, so a short press counts only
                // through onClick.
                nextTime = Time.time + 0.5f;
            }
            statea = state;
        }
        private void ReductionNum(GameObject obj, bool state)
        {
            if (state)
            {
                nextTime = Time.time + 0.5f;
            }
            stater = state;
        }
        private int BuyNum
        {
            get { return _buyNum; }
            set
            {
                _buyNum = value;
                // For a positive count, values are clamped to the range from 1 to count; count 5
                // with input 99999 gives 5 and the label "5/5". For count 0, any value of 0 or
                // more becomes 0.
                if (_buyNum <= 0 && shopItemVo.count > 0)
                {
                    _buyNum = 1;
                }
                if (_buyNum >= shopItemVo.count)
                {
                    _buyNum = shopItemVo.count;
                }
                labInput.text = _buyNum + "/" + shopItemVo.count;
                // A quantity of 0 still shows one unit's price; otherwise the total is quantity
                // times unit price, for example 3 × 20 = 60.
                priceValueLabel.text = ((_buyNum == 0 ? 1 : _buyNum) * shopItemVo.price).ToString();
            }
        }
    }
}
