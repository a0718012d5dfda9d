/*
 * Lists the holiday exchange offers that are still open. Each row shows the reward goods, how many
 * of the first cost item the player owns against the price, and an exchange button behind a
 * confirm dialog. Show draws at once from ExchangeMode.ActExchanges, and later
 * ExchangeMode.dataUpdated events redraw the list, resetting the scroll only after a fresh offer
 * list. The activity period text comes from SysHoliday config entry 6. Rows are index-named clones
 * of a hidden template, each bound to a reused ActExchangeItem that finds its widgets and fills
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.module.effect;
using com.u3d.bases.debug;
using com.game;
using com.game.utils;
using PCustomDataType;
using com.game.Public.Confirm;
using com.game.manager;
using Com.Game.Module.Role;
using Com.Game.Module.Boss;
using Assets.Scripts.com.game.consts;
using com.game.Public.Message;
using com.game.sound;
using Com.Game.Module.Exchange;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.module.SystemData;

/// <summary>
/// 张灯结彩活动
/// </summary>
namespace com.game.module.HolidayCelebrations
{

    public class CelebrationDuihuanView : SimpleView
    {

        GameObject itemobj;
        public UIGrid grid;
        UILabel time;
        UILabel info;
        UIScrollView scrollView;
        /// <summary>
        /// Set on a new offer list and cleared after the scroll view is reset, so an exchange reply
        /// refreshes rows without moving the scroll.
        /// </summary>
        public bool isReposition = true;
        List<PExchange> ActExchanges;
        /// <summary>
        /// Kept in step with row indices: entry i drives the row named i and is rebound on every
        /// SetData.
        /// </summary>
        public List<ActExchangeItem> ActExchangeItemList;



        protected override void Init()
        {
            time = FindInChild<UILabel>("time");
            info = FindInChild<UILabel>("tips");
            grid = FindInChild<UIGrid>("scrollView/grid");
            scrollView = FindInChild<UIScrollView>("scrollView");
            itemobj = FindChild("scrollView/grid/item");
            itemobj.SetActive(false);
        }

        public override void Show()
        {
            base.Show();
            SetData();
        }

        protected override void OnRegiest()
        {
            Singleton<ExchangeMode>.Instance.dataUpdated += this.UpdateHandler;
        }

        protected override void OnRemove()
        {
            Singleton<ExchangeMode>.Instance.dataUpdated -= this.UpdateHandler;
        }

        void UpdateHandler(object sender, int code)
        {
            // A new offer list also resets the scroll; an exchange reply only redraws.
            if (ExchangeMode.UPDATE_ACT_EXCHANGE == code)//收到兑换信息
            {
                isReposition = true;
                this.SetData();
            }
            else if (ExchangeMode.UPDATE_DO_ACT_EXCHANGE == code)  //收到兑换回应
            {
                this.SetData();
            }
        }

        public void SetData()
        {
            SysHoliday sysholidaydata = BaseDataMgr.instance.GetDataById<SysHoliday>(6);
            // Each time row holds year, month, day, hour, minute and second in DateTime
            // constructor order; row 0 is the start and row 1 is the end.
            uint begintime = TimeUtil.ConvertDateTimeInt(new DateTime(sysholidaydata.time[0][0], sysholidaydata.time[0][1], sysholidaydata.time[0][2], sysholidaydata.time[0][3], sysholidaydata.time[0][4], sysholidaydata.time[0][5]));
            uint endtime = TimeUtil.ConvertDateTimeInt(new DateTime(sysholidaydata.time[1][0], sysholidaydata.time[1][1], sysholidaydata.time[1][2], sysholidaydata.time[1][3], sysholidaydata.time[1][4], sysholidaydata.time[1][5]));
            time.text = TimeUtil.GetTimemmddHhmm(begintime) + "—" + TimeUtil.GetTimemmddHhmm(endtime);
            info.text = sysholidaydata.desc;

            // countdown is compared with server time as an end timestamp, so only offers ending
            // later than now are kept.
            ActExchanges = Singleton<ExchangeMode>.Instance.ActExchanges.FindAll(o => o.countdown > ServerTime.Instance.Timestamp);
            if (ActExchanges == null)
                return;

            // With zero open exchanges the rows built before are still walked, so the loop hides them.
            if (ActExchanges.Count > 0 || grid.transform.childCount > 1)
            {
                if (ActExchangeItemList == null)
                {
                    ActExchangeItemList = new List<ActExchangeItem>();
                }
                // Subtracting one leaves the "item" template out of the walk; rows past the open
                // offer count are hidden.
                for (int i = 0; i < ActExchanges.Count || i < grid.transform.childCount - 1; ++i)
                {
                    GameObject obj = NGUITools.FindChild(grid.gameObject, i.ToString());
                    if (obj == null)
                    {
                        obj = NGUITools.AddChild(grid.gameObject, itemobj);
                        obj.name = i.ToString();
                    }
                    if (i >= ActExchanges.Count)
                    {
                        obj.SetActive(false);
                        continue;
                    }
                    obj.SetActive(true);
                    ActExchangeItem AE;
                    // Reuses the wrapper at this index and grows the list only when there are more
                    // offers than on any earlier draw.
                    if (ActExchangeItemList.Count > i)
                    {
                        AE = ActExchangeItemList[i];
                    }
                    else
                    {
                        AE = new ActExchangeItem();
                        ActExchangeItemList.Add(AE);
                    }
                    AE.Init(obj, ActExchanges[i]);
                }
                grid.Reposition();
                if (isReposition)
                {
                    scrollView.ResetPosition();
                    isReposition = false;
                }
            }
        }


        /// <summary>
        /// Wraps one offer row: Init stores the row and offer and fills the widgets, and Update
        /// watches the offer's end time.
        /// </summary>
        public class ActExchangeItem
        {
            public GameObject obj;
            UILabel labname;
            UILabel labnum;
            UILabel labtips;
            GameObject itembig;
            UISprite itemsmall;
            Button btn_get;
            public PExchange exchangeInfo;
            uint remainSecond;
            /// <summary>
            /// Makes the expiry handling in Update run once per Init.
            /// </summary>
            bool isShow;
            public void Init(GameObject obj, PExchange info)
            {
                isShow = true;
                this.obj = obj;
                exchangeInfo = info;
                initView();

            }

            /// <summary>
            /// Does nothing for hidden rows. Once server time reaches the stored end time, it
            /// repositions the grid of the exchange page held by the singleton holiday view, one
            /// time only.
            /// </summary>
            public void Update()
            {
                if (!obj.activeSelf || !isShow)
                    return;
                if (remainSecond <= ServerTime.Instance.Timestamp)
                {
                    isShow = false;
                    if (Singleton<HolidayCelebrationsView>.Instance.CelebrationDuihuanV != null && Singleton<HolidayCelebrationsView>.Instance.CelebrationDuihuanV.grid != null)
                    {
                        Singleton<HolidayCelebrationsView>.Instance.CelebrationDuihuanV.grid.Reposition();
                    }

                }
            }

            void initView()
            {
                labtips = NGUITools.FindInChild<UILabel>(obj, "tips");
                labname = NGUITools.FindInChild<UILabel>(obj, "name");
                labnum = NGUITools.FindInChild<UILabel>(obj, "num");
                itembig = NGUITools.FindChild(obj, "item");
                itemsmall = NGUITools.FindInChild<UISprite>(obj, "item1");

                btn_get = NGUITools.FindInChild<Button>(obj, "btn_get");

                // remainSecond holds the end timestamp, not a count of remaining seconds.
                remainSecond = exchangeInfo.countdown;
                labtips.text = string.Format(LanguageManager.GetWord("CelebrationDuihuanView_100"), exchangeInfo.count);
                // Equipment and other items come from different config tables; both supply a color
                // format that wraps the name.
                if (GoodsConst.IsEquip(exchangeInfo.goodsId))
                {
                    var vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(exchangeInfo.goodsId);
                    string color = GoodsConst.ConvertColorFormat(vo.color, true);
                    labname.text = string.Format(color, vo.name);
                }
                else
                {
                    var vo = BaseDataMgr.instance.GetDataById<SysItemVo>(exchangeInfo.goodsId);
                    string color = GoodsConst.ConvertColorFormat(vo.color, true);
                    labname.text = string.Format(color, vo.name);
                }

                // Only the first cost entry is read; if the player owns none of it, the count is
                // 0.
                PGoods goods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(exchangeInfo.costList[0].id);
                ushort num = goods != null ? (ushort)goods.count : (ushort)0;

                // E.g. owning 3 against a price of 5 shows a red 3 followed by "/5"; owning 5
                // shows green.
                if (num >= exchangeInfo.costList[0].count)
                {
                    labnum.text = ColorConst.GreenText(num.ToString()) + ColorConst.Color1Text("/" + exchangeInfo.costList[0].count);
                }
                else
                {
                    labnum.text = ColorConst.RedText(num.ToString()) + ColorConst.Color1Text("/" + exchangeInfo.costList[0].count);
                }
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(itembig).initContainer();
                container.setGoods(exchangeInfo.goodsId, 0, true);
                container.updateGoodsSprite(true);

                // This tries the second icon atlas first and falls back to the first one.
                UIAtlas atlas = AtlasManager.Instance.GetAtlas("CommonIcon1");
                if (atlas.GetSprite(exchangeInfo.costList[0].id.ToString()) == null)
                {
                    atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                }
                itemsmall.atlas = atlas;
                SysItemVo sysiconvo = BaseDataMgr.instance.GetDataById<SysItemVo>(exchangeInfo.costList[0].id);//消耗的
                itemsmall.SetItemIcon(sysiconvo.icon);

                btn_get.onClick = ExchangeOnClick;
                // Enabled only while count is above zero and the owned amount covers the price.
                btn_get.isEnabled = exchangeInfo.count <= 0 || num < exchangeInfo.costList[0].count ? false : true;
                
            }

            void ExchangeOnClick(GameObject go)
            {
                string name;
                string color;
                GoodsConst.GetNameColor(exchangeInfo.goodsId, out name, out color);

                string Text = LanguageManager.GetWord("ActExchangeItem_400") + color + name + "[-] ×" + 1 + "？";
                // "[-]" ends the NGUI color tag opened by color; the quantity is fixed at one,
                // matching the DoExchange call.
                ConfirmMgr.Instance.ShowOkCancelAlert(Text, "OK_CANCEL", () =>
                {
                    // The request goes out only on OK; the reply comes back as
                    // UPDATE_DO_ACT_EXCHANGE and redraws the list.
                    Singleton<ExchangeMode>.Instance.DoExchange(exchangeInfo.id, 1);
                });
            }
        }

    }
}
