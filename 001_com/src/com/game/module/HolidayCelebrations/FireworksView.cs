/*
 * Shows a limited-sale goods from the mall's category 9. SetData reads holiday config entry 3 for
 * the date range and description, and takes the first goods of that category. It then shows the
 * goods' price and item, plus up to eight contents parsed from the item's config. The buy button
 * asks the mall to buy one of that goods in the same category. The mall's limit-info update code
 * runs SetData again while the view is registered. pgoods is the link between SetData and the buy
 * button, which does nothing until a goods has been found.
 */
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.InvestPlan;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.Mall;

namespace com.game.module.HolidayCelebrations
{
    public class FireworksView :SimpleView
    {
        private UILabel time;
        private UILabel info;
        private UIGrid grid;
        private GameObject item;
        private Button btn_pay;
        private Button btn_get;

        private GameObject itemobj;
        private UILabel price;
        /// <summary>
        /// Goods picked by the last SetData; it stays null until category 9 is present in the mall
        /// data.
        /// </summary>
        private PLimitGoods pgoods;
        protected override void Init()
        {
            price = FindInChild<UILabel>("btn_buy/price");
            itemobj = FindChild("item");
            
            time = FindInChild<UILabel>("time");
            info = FindInChild<UILabel>("tips");
            grid = FindInChild<UIGrid>("itemsgrid");
            // The template is named "0", so the content loop finds it and fills it as the first
            // slot. Later slots are cloned from it.
            item = FindChild("itemsgrid/0");
            item.SetActive(false);

            btn_pay = FindInChild<Button>("btn_pay");
            btn_pay.onClick = (o) =>
                {
                    Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                };
            btn_get = FindInChild<Button>("btn_buy");
            btn_get.onClick = (obj1) =>
                {
                    if (pgoods == null)
                    {
                        return;
                    }
                    Singleton<MallMode>.Instance.ApplyBuyGoods(9, pgoods.id, 1);
                };
        }

        public override void Show()
        {
            base.Show();

            SetData();
        }
        protected override void OnRegiest()
        {
            Singleton<MallMode>.Instance.dataUpdated += UpdateHandler;
        }
        protected override void OnRemove()
        {
            Singleton<MallMode>.Instance.dataUpdated -= UpdateHandler;
        }
        private void UpdateHandler(object sender, int code)
        {
            if (code == Singleton<MallMode>.Instance.UPDATE_LIMIT_INFO)
            {
                SetData();
            }
        }

        // 设置界面
        public void SetData()
        {

            SysHoliday sys_data = BaseDataMgr.instance.GetDataById<SysHoliday>(3);
            // time[0] and time[1] hold year, month, day, hour, minute and second for the start and
            // the end.
            uint st_time = TimeUtil.ConvertDateTimeInt(new System.DateTime(sys_data.time[0][0], sys_data.time[0][1], sys_data.time[0][2], sys_data.time[0][3], sys_data.time[0][4], sys_data.time[0][5]));
            uint et_time = TimeUtil.ConvertDateTimeInt(new System.DateTime(sys_data.time[1][0], sys_data.time[1][1], sys_data.time[1][2], sys_data.time[1][3], sys_data.time[1][4], sys_data.time[1][5]));
            time.text = TimeUtil.GetTimemmddHhmm(st_time) + "—" + TimeUtil.GetTimemmddHhmm(et_time);
            info.text = sys_data.desc;

            byte activity_type = 9;
            List<PLimitGoods> limit_all = null;
            // Category 9 is found by scanning the pairs. If it is absent, limit_all stays null and
            // the view keeps its earlier contents.
            foreach (KeyValuePair<byte, List<PLimitGoods>> pair in Singleton<MallMode>.Instance.limit)
            {
                if (pair.Key == activity_type)
                {
                    limit_all = Singleton<MallMode>.Instance.limit[activity_type];
                    break;
                }
            }
            if (limit_all == null)
            {
                return;
            }
            // Only the first goods of the category is used, and below only its first item.
            pgoods = limit_all[0];
            price.text = string.Format( LanguageManager.GetWord("FireworksView_100"),pgoods.price);
            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(itemobj);
            container=container.initContainer();
            container.setGoods(pgoods.items[0].id, 0, true);
            container.setItemCount(pgoods.items[0].count, true);
            container.SetBind(pgoods.items[0].bind);
            container.updateGoodsSprite(true);

            SysItemVo itemdata = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)pgoods.items[0].id);
            // The item's other field is parsed into rows, each read as goods id and count.
            int[][] contents = StringUtils.GetArrayStringToInt2(itemdata.other);

            // Shows at most 8 entries. The loop never goes past contents.Length, so the hide branch
            // below is not reached in it.
            for (int i = 0; i < contents.Length && i<8;i++ )
            {
                GameObject obj = NGUITools.FindChild(grid.gameObject, i.ToString());
                if (obj == null)
                {
                    obj = NGUITools.AddChild(grid.gameObject, item);
                    obj.name = i.ToString();
                }
                if (i >= contents.Length)
                {
                    obj.SetActive(false);
                    continue;
                }
                ItemContainer container1 = NGUITools.AddMissingComponent<ItemContainer>(obj);
                container1 = container1.initContainer();
                container1.setGoods((uint)contents[i][0], 0, true);
                container1.setItemCount((uint)contents[i][1], true);
                container1.updateGoodsSprite(true);
                obj.SetActive(true);
            }
            grid.Reposition();
        }
    }
}
