/*
 * Fills one row of a list of day-based rewards. The constructor finds the row's child widgets and
 * prepares an ItemContainer on the icon child. SetData, which may run many times on the same row,
 * sets the striped background, the item icon and quantity, the day text, and the claim button's
 * look and click handler from the reward's state. A click marks ZeroGiftView as busy and asks
 * ZeroGiftController for the reward of that view's current type and the row's day.
 */
using System;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using PCustomDataType;
using Proto;
using com.game.module.test;

/**
 * @ClassName ZeroInfoReturnRightItem
 * @Description 0元礼包之登录有礼界面
 * @Date 2016/12/15
 */
namespace Com.Game.Module.ZeroGift
{
    class ZeroInfoReturnRightItem
    {
        /// <summary>
        /// 名字
        /// </summary>
        private UILabel nameLabel;
        /// <summary>
        /// 天数
        /// </summary>
        private UILabel timeLabel;
        /// <summary>
        /// 领取
        /// </summary>
        private Button btn_get;

        /// <summary>
        /// 根节点
        /// </summary>
        private GameObject gameObj;
        /// <summary>
        /// 红流光效果
        /// </summary>
        private GameObject hhhd;

        /// <summary>
        /// 已领取的文本
        /// </summary>
        private GameObject hasGet;
        /// <summary>
        /// 物品的icon图片
        /// </summary>
        private UISprite icon;
        private GameObject item;
        UISprite hightlight;


        public ZeroInfoReturnRightItem(GameObject obj)
        {
            gameObj = obj;

            nameLabel = NGUITools.FindInChild<UILabel>(obj, "nameLabel");
            timeLabel = NGUITools.FindInChild<UILabel>(obj, "timeLabel");

            btn_get = NGUITools.FindInChild<Button>(obj, "btn_get");

            hhhd = NGUITools.FindChild(obj, "hhhd");
            hasGet = NGUITools.FindChild(obj, "hasGet");
            item = NGUITools.FindChild(obj, "icon");
            // The icon object may already carry an ItemContainer, so one is added only when it is
            // missing, before initContainer runs.
            if(item.GetComponent<ItemContainer>() == null)
            {
                item.AddComponent<ItemContainer>();
            }
            item.GetComponent<ItemContainer>().initContainer();
            hightlight = NGUITools.FindInChild<UISprite>(obj, "hightlight");

          

        }

        /// <summary>
        /// Sets the active.
        /// </summary>
        /// <param name="isActive">If set to <c>true</c> is active.</param>
        public void SetActive(bool isActive)
        {
            gameObj.SetActive(isActive);
        }

        /// <summary>
        /// 设置数据.
        /// </summary>
        /// <param name="goods">Goods.</param>
        /// <param name="index">Index.</param>
        public void SetData(PCustomDataType.PZeroReturn goods, int index)
        {
            // Rows alternate backgrounds by index parity: index 0 or 2 gets liebiaodi1, and index
            // 1 or 3 gets liebiaodi2.
            if (index % 2 == 0)
            {
                hightlight.spriteName = "liebiaodi1";
            }
            else
            {
                hightlight.spriteName = "liebiaodi2";
            }
            SysItemVo temp = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
            // nameLabel shows the reward quantity, not an item name.
            nameLabel.text = goods.num.ToString();

            item.GetComponent<ItemContainer>().setGoods(goods.goodsId);
            item.GetComponent<ItemContainer>().updateGoodsSprite();

            timeLabel.text = string.Format(LanguageManager.GetWord("ZeroGiftView_1400"), goods.day);

            btn_get.isEnabled = goods.state == 1 ? true : false;
            // The received marker is hidden and the button shown first, because a reused row may
            // still carry the state-2 layout from an earlier SetData call.
            hasGet.SetActive(false);
            btn_get.SetActive(true);
            // State 1 is the only claimable state: the button is enabled, its label and background
            // are set to white, the label effect is removed, and hhhd is shown. State 2 swaps the
            // button for hasGet. Any other value leaves the button visible but disabled.
            if (goods.state == 1)
            {
                btn_get.label.color = new Color(255/255.0F, 255/255.0F, 255/255.0F, 255/255.0F);
                btn_get.background.color = new Color(255/255.0F, 255/255.0F, 255/255.0F, 255 / 255.0F);
                btn_get.label.effectStyle = UILabel.Effect.None;
            }
            else if (goods.state == 2)//已领取
            {
                hasGet.SetActive(true);
                btn_get.SetActive(false);
            }
            else
            {
                btn_get.isEnabled = false;
            }
            // The button text uses ZeroGiftView_1500 for state 2 and ZeroGiftView_1600 for every
            // other state.
            btn_get.FindInChild<UILabel>("label").text = goods.state == 2 ? LanguageManager.GetWord("ZeroGiftView_1500") : LanguageManager.GetWord("ZeroGiftView_1600");

            // Assigning onClick replaces any handler from an earlier call, so a click always uses
            // the goods passed most recently. currentType is read when the click happens and
            // narrowed to ushort.
            btn_get.onClick = delegate (GameObject o)
            {
                Singleton<ZeroGiftView>.Instance.isOperation = true;
                Singleton<ZeroGiftController>.Instance.GetGiftZeroGetReturnRewardMsg((ushort)(Singleton<ZeroGiftView>.Instance.currentType), goods.day);
            };
            hhhd.SetActive(goods.state == 1);
        }
    }
}
