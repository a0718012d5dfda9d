/*
 * Shows one auction listing as a list entry. initItem looks up the child widgets once; after that,
 * assigning Data fills the icon, the coloured name, the diamond price, the attention badge and the
 * remaining time. The owner then calls UpdateLeftTime repeatedly to count the stored remaining
 * time down. It calls AttentionChange after changing the attention count on the same data object.
 */
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using System;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionItemView : MonoBehaviour
    {
        private ItemContainer itemContainer;
        private UILabel labelItemName;
        private UILabel labelItemPrice;
        private UILabel labelPosName;
        private UILabel labelAttentionNum;
        private UILabel labelTime;
        private byte subType;

        /// <summary>
        /// Shared by every instance as a scratch value. Assigning it to clipOffset copies the
        /// struct, and only y is ever written, so x stays 0.
        /// </summary>
        private static Vector2 v2ClipPos = new Vector2();

        public byte SubType
        {
            get { return subType; }
        }

        private PCustomDataType.PAuctionHouse data;
        public PCustomDataType.PAuctionHouse Data
        {
            get
            {
                return data;
            }
            // Setting Data refreshes every widget at once, so initItem must already have run on
            // this instance.
            set
            {
                data = value;

                setItemInfo(value);
            }
        }

        private GameObject goItem;
        private GameObject goPos;
        public UIToggle toggle;

        UIPanel xin;

        public bool NeedAutoGray = false;

        public void initItem()
        {
            goItem = goItem = NGUITools.FindChild(gameObject, "item");
            goItem.SetActive(true);

            itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(goItem, "icon")).initContainer();

            labelItemName = NGUITools.FindInChild<UILabel>(goItem, "name");
            labelItemPrice = NGUITools.FindInChild<UILabel>(goItem, "money");
            labelAttentionNum = NGUITools.FindInChild<UILabel>(goItem, "attentionNum");
            xin = NGUITools.FindInChild<UIPanel>(goItem, "iconAttention/xin");

            labelTime = NGUITools.FindInChild<UILabel>(goItem, "time");

            UISprite spriteMoney = NGUITools.FindInChild<UISprite>(goItem, "iconMoney");
            spriteMoney.spriteName = StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.Diamond);
        }
        private void setItemInfo(PCustomDataType.PAuctionHouse vo)
        {
            itemContainer.setGoods(vo.goodsId);
            itemContainer.SetBind(0);
            if (GoodsConst.IsEquip(vo.goodsId))
            {
                itemContainer.GoodsInfo.equip[0].appraiseAttr = vo.appraiseAttr;
                itemContainer.GoodsInfo.equip[0].transLvl = vo.transLvl;
                itemContainer.GoodsInfo.equip[0].transExp = vo.transExp;
                itemContainer.GoodsInfo.durability = vo.durability;
                itemContainer.SetElement(vo.elemType);
            }
            itemContainer.updateGoodsSprite();

            string name;
            string colorType;
            GoodsConst.GetNameColor(vo.goodsId, out name, out colorType);
            SysSuitVo suitvo = BaseDataMgr.instance.GetDataById<SysSuitVo>(vo.prefix);
            // A positive prefix looks up a suit entry and puts its name in front: prefix 3 gives
            // that suit's name followed by the item name. Zero uses the plain name only.
            labelItemName.text = ColorUtils.GetColorText(colorType, (vo.prefix > 0 ? suitvo.name : string.Empty) + name);
            labelItemPrice.text = vo.price.ToString();

            AttentionChange();

            // 时间
            setTime((int)vo.remainTime);

        }

        internal void AttentionChange()
        {
            // Counts above 99 are displayed as 99.
            labelAttentionNum.text = Math.Min(data.attentionNum, 99).ToString();

            // Slides the heart's clip window up 2.2 units per attention: 0 gives -22, 5 gives -11,
            // and 10 or more is capped at 0.
            v2ClipPos.y = Math.Min(-22f + 2.2f * data.attentionNum, 0);
            xin.clipOffset = v2ClipPos;

            NGUITools.SetActive(xin, data.attentionNum != 0);
        }
        public void UpdateLeftTime()
        {
            if (data == null)
            {
                return;
            }
            // This is a post-decrement, so the time shown is the value before this call lowers the
            // stored time by one.
            int leftTime = (int)data.remainTime--;
            setTime(leftTime);
        }
        private void setTime(int leftTime)
        {
            // Zero or negative time blanks the label. Graying is only ever applied here, never
            // undone, so a reused view needs setIconGray(false).
            if (leftTime <= 0)
            {
                labelTime.text = string.Empty;
                if (NeedAutoGray)
                {
                    // 置灰
                    setIconGray();
                }
            }
            else
            {
                labelTime.text = TimeUtil.GetTimeHhmmss(leftTime);
            }
        }

        internal void setIconGray(bool isGray = true)
        {
            itemContainer.spriteIcon.IsGray = isGray;
        }
    }

}
