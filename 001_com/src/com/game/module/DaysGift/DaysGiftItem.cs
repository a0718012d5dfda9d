/*
 * Drives one daily gift row: a name built from the gift value, a description, a buy button or a
 * bought tag, and a row of reward item slots. Init must run first to cache the child widgets and
 * mark the items/0 slot as the template. SetInfo then fills the row and clones that template when
 * the gift has more rewards than there are slots. Clicking buy opens the pay view with amounts
 * derived from the gift value.
 */
using com.game.Public.Message;
using com.game.module.Mall;
using com.game.module.test;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.game.vo;
using com.game.manager;

namespace Com.Game.Module.DaysGift
{
    public class DaysGiftItem : MonoBehaviour
    {
        UILabel Name;
        UILabel Message;
        Button Btn_Buy;
        Button Box;
        UISprite Tag;
        /// <summary>
        /// The gift currently shown; the buy click reads its value.
        /// </summary>
        PDailyGiftItem Mine;
        bool IsBuy;
        public GameObject lsItemModel;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            Name = gameObject.FindInChild<UILabel>("name");
            Message = gameObject.FindInChild<UILabel>("Message");
            Btn_Buy = gameObject.FindInChild<Button>("btn_Buy");
            Btn_Buy.SetActive(false);
            Btn_Buy.onClick = OnBuyClick;
            Tag = gameObject.FindInChild<UISprite>("Tag");
            Tag.SetActive(false);
            // The first reward slot acts as the template that SetInfo clones for extra rewards.
            lsItemModel = gameObject.FindChild("items/0");
            lsItemModel.AddMissingComponent<ItemContainer>();
        }

        /// <summary>
        /// S_更新界面
        /// </summary>
        public void SetInfo(PDailyGiftItem info)
        {
            Mine = info;
            Name.text = info.val + LanguageManager.GetWord("DaysGiftView_100");
            Message.text = info.desc;
            // State 1 means bought, which hides the buy button and shows the tag; any other state
            // shows the button instead.
            if (info.state == 1)
            {
                IsBuy = true;
            }
            else
            {
                IsBuy = false;
            }
            Btn_Buy.SetActive(!IsBuy);
            Tag.SetActive(IsBuy);
            if (info != null)
            {
                for (int i = 0; i < info.reward.Count; i++)
                {
                    // Existing slots are found by index name and reused. A missing slot is cloned
                    // from the template under the same parent and renamed to its index, so the
                    // next call finds it. Slots beyond the reward count are left as they were.
                    GameObject item = gameObject.FindChild("items/" + i);
                    ItemContainer boundItem;
                    if (item)
                    {
                        boundItem = item.GetComponent<ItemContainer>();
                    }
                    else
                    {
                        item = lsItemModel.transform.parent.gameObject.AddChild(lsItemModel);
                        boundItem = item.AddMissingComponent<ItemContainer>();
                    }
                    item.name = i.ToString();
                    boundItem.initContainer();
                    GameObject bp = boundItem.gameObject.transform.Find("background").gameObject;
                    bp.GetComponent<UISprite>().spriteName = "frame_item";
                    // setGoods gets a count of 0, and the real count is written to the num label
                    // instead.
                    boundItem.setGoods(info.reward[i].id, 0);
                    item.FindInChild<UILabel>("num").text = info.reward[i].count.ToString();
                    boundItem.SetBind(info.reward[i].bind);
                    boundItem.updateGoodsSprite();
                    item.SetActive(true);
                    item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
            }
        }

        //invoke on 'btn_Buy' components
        private void OnBuyClick(GameObject go)
        {
            // Both int amounts are the gift value and the string is ten times that value; for val
            // 6 the call passes 6, 6 and "60".
            Singleton<PayView>.Instance.GoToPay((int)Mine.val, (int)Mine.val, (Mine.val * 10).ToString(), Mine.val + LanguageManager.GetWord("DaysGiftView_200"), true);
        }

        private void ShowGiftInfo(GameObject go)
        {
            Singleton<HuoYueTipsView>.Instance.OpenView(Mine);
        }


    }
}
