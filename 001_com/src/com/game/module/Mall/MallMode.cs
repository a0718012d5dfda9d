/*
 * Keeps the client-side state for the store and payment features: recharge records, first-charge
 * and VIP gift progress, and the per-page goods lists sent by the server. Server messages enter
 * through the update methods, which overwrite the cached state and then call DataUpdate with one
 * of the UPDATE_ codes so that listening views refresh. The Apply methods build requests with
 * Module_15 or Module_45 and send them through gameNet. Payment takes two steps: ApplyPayOrderInfo
 * keeps the pending SDKPayData, and GetPayOrderInfo fills in the server's order fields and hands
 * it to the SDK. Helpers such as getListPlimitgoods filter the cached page lists for the views,
 * and MakeLeftItems builds the store's left sub-tab buttons from them.
 */
using com.game.data;
using com.game.Public.Confirm;
using com.game.vo;
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
using LitJson;
using com.game.module.test;
using com.game.manager;
using com.game.start;
using com.game.Public.LocalVar;
using Assets.Plugins.SDKManager;
using Assets.Scripts.com.game.module.Mall;
using Com.Game.Module.Closet;
using static com.game.Main;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.VIP;
using Assets.Scripts.com.game.module.Tips;
using com.game.module.SystemData;
using com.game.module;
using com.game.module.HolidayCelebrations;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.RechangeAdd;
using com.game.module.GetTrumpEffectView;
using Com.Game.Module.Waiting;
namespace com.game.module.Mall
{
    public class MallMode : BaseMode<MallMode>
    {
        /// <summary>
        /// Status used for the first-charge tip bar. UpdateFirstPayState sets it from the
        /// initial-charge message, and ShowEffect checks it for CANNOT.
        /// </summary>
        public enum FirstPayStatus
        {
            CANNOT = 1, //未达成领取条件  可以领取1的时候领取2 
            CANGET = 2, //可以领取
            HASGET = 3, //已领取
        }
        /// <summary>
        /// Codes passed to DataUpdate so that listeners can tell which part of the store state
        /// changed.
        /// </summary>
        public readonly int UPDATE_PAY_INFO = 1;
        public readonly int UPDATE_LIMIT_INFO = 2;
        public readonly int UPDATE_FIRST_PAY_INFO = 3;
        public readonly int UPDATE_FIRST_PAY_REWARD = 4;
        public readonly int UPDATE_VIP_RED_POINT_UPDATE = 5;
        public readonly int UPDATE_BUY_INFO = 6;
        public readonly int UPDATE_INITAL_INFO = 76;
        public readonly int UPDATE_GOODSINFO = 7;
        public readonly int PayCD = 120;
        public List<uint> moneyList;
        public int mouthCardLeftDay = 0;
        public int payCdEndTimestamp = 0;
        /// <summary>
        /// Cached goods lists keyed by store page. updateLimitInfo replaces a page's list and sorts
        /// it by order, then id. GetLimitGoods, RemoveLimitGoods and CheckSubTypeNumIsZero index
        /// this dictionary directly, so callers may only pass pages that have already been
        /// received.
        /// </summary>
        public Dictionary<byte, List<PLimitGoods>> limit = new Dictionary<byte, List<PLimitGoods>>();
        /// “充值”界面左侧子页签item按钮组
        public List<GameObject> list_leftItem = new List<GameObject>();
        /// 子类型
        public byte subType = 1;
        /// 要推送的商品Id
        public uint PushGoodsID = 0;
        /// 要推送商品的Page
        public byte PushGoodsPage = 0;
        /// 推送商品倒计时
        public float PushGoodsCountdown = 0;

        //首充Tip条上显示
        public FirstPayStatus firstPayStatus = FirstPayStatus.CANNOT;

        //首充按钮上状态
        public int isGetFirstPay = 1;

        /// <summary>
        /// Set by updatePayInfo from the server's recharge list.
        /// </summary>
        public bool IsFirstPay = false;

        /// <summary>
        /// The VIP gift entry shown as the next one to claim. It is chosen in updateFirstPayInfo
        /// and chosen again in VipUp.
        /// </summary>
        public SysVipGiftVo nextipGiftVo;

        public uint minShowVipGiftLevel;

        /// <summary>
        /// Gift levels in table order. Built once, on the first call to updateFirstPayInfo, and
        /// reused afterwards.
        /// </summary>
        public List<uint> vipGiftLevels;

        /// <summary>
        /// Two tables that map a price to an SDK product code. GetGoodsCode uses the second table
        /// when the selected pay mode is PTF_GIO; otherwise it uses the first.
        /// </summary>
        private List<PKeyString> goodsCodeInfo, goodsCodeInfo2;

        public bool isPay = false;

        public bool isFirstOpenMall = true;

        /// <summary>
        /// Set to true when the goods of page 2, sub type 1 include ids that were not in the list
        /// saved locally.
        /// </summary>
        private bool isChangeList = false;

        public bool IsOpen
        {
            get
            {
                // Evaluated on every read through OpenLevelLimitManager, so the result follows the
                // player's current progress instead of a cached value.
                return OpenLevelLimitManager.CheckOpenState(43, false);
            }
        }

        public bool IsOpenVIP = false;

        public override bool ShowTips
        {
            get
            {
                // True only after the initial-charge message has arrived and it lists at least one
                // claimable (active) entry.
                return m_InitalInfo != null && m_InitalInfo.active.Count > 0;
            }
        }
        public bool IsChangeList
        {
            get
            {
                return isChangeList;
            }
            set
            {
                isChangeList = value;
            }
        }

        private bool _VipReadPoint = false;
        /// <summary>
        /// The setter raises UPDATE_VIP_RED_POINT_UPDATE on every assignment, even when the value
        /// does not change. The getter hides the point while IsOpenVIP is true.
        /// </summary>
        public bool VipRedPoint
        {
            get
            {
                return _VipReadPoint && !IsOpenVIP;
            }
            set
            {
                _VipReadPoint = value;
                DataUpdate(UPDATE_VIP_RED_POINT_UPDATE);
            }
        }

        public bool ClickFirstPay = false;

        public bool IsPay = false;

        public bool ShowEffect
        {
            get
            {
                return firstPayStatus == FirstPayStatus.CANNOT && !ClickFirstPay;
            }
        }

        /// <summary>
        /// moneyList holds SysPay ids. IsFirstPay is false when the list is empty, or when it holds
        /// exactly one id whose SysPay type is 2; any other case, such as two entries, makes it
        /// true.
        /// </summary>
        public void updatePayInfo(Proto.PayPayGoodsInfoMsg_45_3 msg)
        {
            moneyList = msg.moneyList;
            IsFirstPay = !(moneyList.Count == 0 || (moneyList.Count == 1 && BaseDataMgr.instance.GetDataById<SysPay>(moneyList[0]).type == 2));
            mouthCardLeftDay = msg.monthCardDays;
            DataUpdate(UPDATE_PAY_INFO);
        }

        private byte rewardId;
        /// <summary>
        /// Records the first-pay state, copies it into RechangeAddMode and raises that mode's
        /// update, then works out which VIP gift comes next and the lowest gift level to show. The
        /// gift table must not be empty, because vos[0] is read.
        /// </summary>
        public void updateFirstPayInfo(byte type, byte rewardId = 0)
        {
            isGetFirstPay = type;
            //重置充值设置状态
            Singleton<RechangeAddMode>.Instance.isGetFirstPay = type;
            Singleton<RechangeAddMode>.Instance.DataUpdate(RechangeAddMode.UPDATENEW_INFO);
            Singleton<RechangeAddMode>.Instance.isGetFirstPay = type;
            Singleton<RechangeAddMode>.Instance.DataUpdate(RechangeAddMode.UPDATENEW_INFO);

            // Kept so that VipUp can pick the next gift again later without the server resending
            // it.
            this.rewardId = rewardId;
            List<SysVipGiftVo> vos = BaseDataMgr.instance.GetDataListByType<SysVipGiftVo>();
            // For any type other than 3, the first gift in the table is shown. For type 3, the
            // first gift whose level is above rewardId is shown; if no level is higher,
            // nextipGiftVo keeps its previous value.
            if (type != 3)
            {
                nextipGiftVo = vos[0];
            }
            else
            {
                foreach (SysVipGiftVo item in vos)
                {
                    if (item.level > rewardId)
                    {
                        nextipGiftVo = item;
                        break;
                    }
                }
            }
            if (vipGiftLevels == null)
            {
                vipGiftLevels = new List<uint>();
                for (int i = 0; i < vos.Count; i++)
                {
                    vipGiftLevels.Add(vos[i].level);
                }
            }
            // Example with levels [1,2,3] and rewardId 0: 1 > 0 selects the else branch,
            // IndexOf(0) gives -1, and index 0 gives 1. For type 3 the result stays 1; for any
            // other type the check below resets it to 0.
            if (vos[0].level <= rewardId)
            {
                minShowVipGiftLevel = (uint)rewardId;
            }
            else
            {
                // Takes the level that follows rewardId in the table. This relies on rewardId
                // being one of the table levels, or on the -1 from IndexOf turning into index 0.
                minShowVipGiftLevel = vipGiftLevels[vipGiftLevels.IndexOf((uint)rewardId) + 1];
                if (type != 3 && rewardId == 0)
                {
                    minShowVipGiftLevel = (uint)rewardId;
                }
            }
            DataUpdate(UPDATE_FIRST_PAY_INFO);
        }

        /// <summary>
        /// Picks the next gift again using the stored rewardId. This happens only when a gift is
        /// set and it is not the first table entry, and it raises UPDATE_FIRST_PAY_INFO only in
        /// that case.
        /// </summary>
        public void VipUp()
        {
            List<SysVipGiftVo> vos = BaseDataMgr.instance.GetDataListByType<SysVipGiftVo>();
            if (nextipGiftVo != null && nextipGiftVo != vos[0])
            {
                foreach (SysVipGiftVo item in vos)
                {
                    if (item.level > rewardId)
                    {
                        nextipGiftVo = item;
                        break;
                    }
                }
                DataUpdate(UPDATE_FIRST_PAY_INFO);
            }
        }

        /// <summary>
        /// When the next gift is level 0, the treasure view opens first. Its callback opens the VIP
        /// view only if a next gift is still set at that moment.
        /// </summary>
        public void FirstPayRewardSucc()
        {
            if (nextipGiftVo != null && nextipGiftVo.level == 0)
            {
                Singleton<CommonGetTreasureView>.Instance.OpenGodWeapon(() =>
                {
                    if (Singleton<MallMode>.Instance.nextipGiftVo != null)
                        Singleton<Assets.Scripts.com.game.module.VIP.VIPView>.Instance.OpenView(0);
                });
            }
            DataUpdate(UPDATE_FIRST_PAY_REWARD);
        }

        /// <summary>
        /// Sorts by ascending order, then by ascending id. For example, (order 1, id 9) comes
        /// before (order 2, id 5), which comes before (order 2, id 7).
        /// </summary>
        private int CompareGoodsFunc(PCustomDataType.PLimitGoods left, PCustomDataType.PLimitGoods right)
        {
            if (left.order < right.order)
            {
                return -1;
            }
            else if (left.order > right.order)
            {
                return 1;
            }
            else
            {
                if (left.id < right.id)
                {
                    return -1;
                }
                else if (left.id > right.id)
                {
                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// Both tables are stored. Outside debug builds, only the values from the first table are
        /// sent to the SDK as JSON of the form {"goodscodes":[...]}, so info1 must not be null on
        /// that path.
        /// </summary>
        public void updateGoodsCode(List<PKeyString> info1, List<PKeyString> info2)
        {
            goodsCodeInfo = info1;
            goodsCodeInfo2 = info2;
            if (!AppStart.IsDebug())
            {
                JsonData jsD = new JsonData();
                JsonData codes = new JsonData();
                for (int i = 0; i < goodsCodeInfo.Count; i++)
                {
                    codes.Add(goodsCodeInfo[i].val);
                }
                jsD["goodscodes"] = codes;
                MySDKManager.SetGoodsCode(JsonMapper.ToJson(jsD));
            }
        }

        /// <summary>
        /// 商店列表数据信息
        /// </summary>
        /// <param name="msg"></param>
        public void updateLimitInfo(MallLimitInfoMsg_15_2 msg)
        {
            // The goods list and the sub-type list of a page are replaced together, so both
            // dictionaries keep the same page keys.
            if (limit.ContainsKey(msg.page))
            {
                limit[msg.page] = msg.limit;
                dictSubType[msg.page] = msg.list;
            }
            else
            {
                limit.Add(msg.page, msg.limit);
                dictSubType.Add(msg.page, msg.list);
            }
            //排序
            limit[msg.page].Sort(CompareGoodsFunc);
            // Page 3 holds the VIP goods, so its red point is worked out again on every refresh of
            // that page.
            if (msg.page == 3)
            {
                CheckVipRedPoint();
            }

			// 检测刷新
			if (isFirstOpenMall)
            {
                // The default "0" means no list has been saved yet. In that case the current list
                // counts as changed and is saved.
                string shopString = LocalVarManager.GetString("MallShopList", "0");
                // getListPlimitgoods returns a shared buffer. It is used here before any other
                // call can clear it.
                List<PLimitGoods> shopList = getListPlimitgoods(2, 1);
                if (shopString != "0")
                {
                    if (mallListIsChange(shopList, shopString))
                    {
                        isChangeList = true;
                        LocalVarManager.SetString("MallShopList", getWriteToLocalStr(shopList));
                    }
                }
                else
                {
                    isChangeList = true;
                    LocalVarManager.SetString("MallShopList", getWriteToLocalStr(shopList));
                }
            }
                // Checks again whether the score-shop holiday event is running, using the page
                // lists just updated.
                UpdateActivity();   //即将开启
            DataUpdate(UPDATE_LIMIT_INFO);
        }

        public bool isOpenHolidayCelebrations = false;
        public string LEVEL59_Str = "level59";
        public int LEVEL59_Time;


        public List<uint> MallDiscountGoodsMsgList = new List<uint>();
		/// <summary>
		/// Page 9 is treated as the score shop. The event counts as open only when that page has
		/// goods and the current server time lies strictly between the first entry's startTime and
		/// endTime, so it counts as closed at exactly either bound.
		/// </summary>
		private void UpdateActivity()
        {
            byte ScoreShop = 9;
            List<PLimitGoods> plimitList = null;
            foreach (var dict in Singleton<MallMode>.Instance.limit)
            {
                if (dict.Key == ScoreShop)
                {
                    plimitList = Singleton<MallMode>.Instance.limit[ScoreShop];
                    break;
                }
            }

            if ((plimitList != null && plimitList.Count != 0) && plimitList[0].startTime < ServerTime.Instance.Timestamp && plimitList[0].endTime > ServerTime.Instance.Timestamp)
            {
                isOpenHolidayCelebrations = true;

                // HolidayCelebrationsMode.endTime is only ever moved later, never earlier.
                if (plimitList[0].endTime > Singleton<HolidayCelebrationsMode>.Instance.endTime){
                    Singleton<HolidayCelebrationsMode>.Instance.endTime = plimitList[0].endTime;
                }
            }
            else
            {
                isOpenHolidayCelebrations = false;
            }
        }

        // 我要本地存储字符串
        private string getWriteToLocalStr(List<PLimitGoods> Mall_fqlist)
        {
            string chuli = string.Empty;
            if (Mall_fqlist != null && Mall_fqlist.Count > 0)
            {
                for (int i = 0; i < Mall_fqlist.Count; i++)
                {
                    if (i == 0)
                    {
                        chuli += Mall_fqlist[i].id.ToString();
                    }
                    else
                    {
                        chuli += "," + Mall_fqlist[i].id.ToString();
                    }
                }
            }
            return chuli;
        }

        // 对比本地存储和结果
        /**
         此处需要遍历本地存储的所有id值，和服务器传过来的比较
         如果服务器传来的id值，有1个或多个不在本地存储里面，就及返回True刷新，
         如果遍历结束，获取的id值全部在本地存储里面，就返回false不刷新
         */
        private bool mallListIsChange(List<PLimitGoods> Mall_fqlist, string mallListLocalStr)
        {
            // 字符串转化成string[]
            string[] getArray = mallListLocalStr.Split(',');
            // Only ids that are new count as a change; ids that were removed do not. With "11,12"
            // stored, server ids 12 and 13 return true, while server id 11 alone returns false.
            List<string> strGetArrayList = new List<string>(getArray);
            for (int i = 0; i < Mall_fqlist.Count; i++)
            {
                if (!strGetArrayList.Contains(Mall_fqlist[i].id.ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the VIP red point, then sets it again for the first page 3 goods that the player
        /// can see but that is not in the state described by CanShow. The clearing assignment
        /// raises an update even when the point ends up set.
        /// </summary>
        public void CheckVipRedPoint()
        {
            byte i = 3;

            VipRedPoint = false;

            if (!Singleton<MallMode>.Instance.limit.ContainsKey(i))
                return;

            List<PLimitGoods> list = Singleton<MallMode>.Instance.limit[i];

            int total = list.Count;

            foreach (PLimitGoods plimit in list)
            {
                
                // A goods is visible when the player's VIP level is at least its vipLimit, and the
                // player's VIP exp reaches the exp that SysVipInfoVo lists for that vipLimit.
                bool canSee = MeVo.instance.vip >= plimit.vipLimit && !(BaseDataMgr.instance.GetDataById<SysVipInfoVo>((uint)plimit.vipLimit).exp > Singleton<VIPModel>.Instance.exp);


                // 限购
                bool CanShow = plimit.saleType != (int)Proto.MallSale.LIMIT && plimit.count == 0 && canSee && plimit.sum != 0;
                if (!CanShow && canSee)
                {
                    VipRedPoint = true;
                    return;// 优化
                }
            }
        }

        /// <summary>
        /// Assumes the goods is already in the cached page. For GROUP sales, the server's remaining
        /// count replaces sum and UPDATE_BUY_INFO is raised. giveMax is updated without raising any
        /// update.
        /// </summary>
        public void updateGiftGoods(MallGiveGoodsMsg_15_3 msg)
        {
            PLimitGoods plimit = GetLimitGoods(msg.page, msg.id);

            if (plimit.saleType == (int)MallSale.GROUP)
            {
                plimit.sum = plimit.sum = msg.restServerNum;
                DataUpdate(UPDATE_BUY_INFO);
            }
            plimit.giveMax = msg.giveMax;

        }

        /// <summary>
        /// Updates the stored counts after a purchase, then either uses the special item straight
        /// away or queues every bought item in the new-items alert.
        /// </summary>
        public void updateBuyGoods(MallBuyGoodsMsg_15_1 msg)
        {
            {
                PLimitGoods pg = GetLimitGoods(msg.page, msg.id);
                if (pg.saleType == (int)MallSale.GROUP)
                {
                    // uint.MaxValue marks an unlimited count and is kept as it is; any other value
                    // has the bought amount subtracted.
                    pg.sum = pg.sum == uint.MaxValue ? uint.MaxValue : Math.Max(0, pg.sum - msg.num);
                    pg.count = pg.count == uint.MaxValue ? uint.MaxValue : Math.Max(0, pg.count - msg.num);
                }
                else
                {
                    // Other sale types reduce count only when it is above zero. A purchase on page
                    // 3 works out the VIP red point again.
                    if (pg.count > 0)
                    {
                        pg.count -= msg.num;

                        if (msg.page == 3)
                        {
                            CheckVipRedPoint();
                        }
                    }
                }

                // 专门针对钻石石头
                if (pg.items.Count == 1 && pg.items[0].id == 400027)
                {
                    // If the item is not found in the bag, the method returns here and
                    // UPDATE_GOODSINFO is not raised.
                    PGoods item = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(400027);
                    if (item == null)
                        return;
                    Singleton<GoodsControl>.Instance.UseGoodsMany(item.id, (ushort)msg.num);
                }
                else
                {
                    // 购买成功后的回调显示
                    uint vipLeveUpitem = 100039;
                    // 回调类型100039特殊处理，可能会有多个如：VIP礼包与白驹礼包同时出现
                    for (int i = 0; i < pg.items.Count; i++)
                    {
                        // The loop variable is copied so that the callback below reads the item at
                        // this index rather than the final value of i.
                        int temp = i;
                        // The quantity is the per-pack count times the number bought; for example,
                        // 3 per pack with 2 bought shows 6.
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(pg.items[temp].id, pg.items[temp].count * msg.num, 0, 0);
                        if (pg.items[temp].id == vipLeveUpitem)
                        {
                            // CallBack is a single field, so when several items match, the
                            // callback from the last matching item is the one kept.
                            Singleton<CommonNewItemsAlertView>.Instance.CallBack = () =>
                            {
                                var gift = new PCustomDataType.PGift();
                                gift.id = vipLeveUpitem;
                                Singleton<CommonGetTreasureView>.Instance.OpenGetSpecialFromChoujiang(gift, pg.items[temp].count);
                            };
                        }
                    }

                    // Called after every item has been queued, so the alert shows them all
                    // together.
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                }
            }
            DataUpdate(UPDATE_GOODSINFO);
        }

        /// <summary>
        /// Removes the entries of the page whose limit-goods id matches. The page must already be
        /// present in limit.
        /// </summary>
        public void RemoveLimitGoods(byte page, uint id)
        {
            List<PLimitGoods> list = limit[page];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == id)
                {
                    list.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Looks up by limit-goods id, not by item id, and returns the first match, or null when no
        /// entry matches.
        /// </summary>
        public PLimitGoods GetLimitGoods(byte page, uint id)
        {
            List<PLimitGoods> list = limit[page];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == id)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the SDK product code whose key equals the price. It returns an empty string when
        /// the chosen table is null or has no such key.
        /// </summary>
        public string GetGoodsCode(int price)
        {
            string errorStr = string.Empty;
            List<PKeyString> listData = goodsCodeInfo;
            if (MallMainView.currSelectPayMode == (uint)Proto.PTFType.PTF_GIO)
                listData = goodsCodeInfo2;
            if (listData != null)
            {
                for (int i = 0; i < listData.Count; i++)
                {
                    if (listData[i].key == price)
                    {
                        return listData[i].val;
                    }
                    errorStr += listData[i].key + ",";
                }
            }

            return string.Empty;
        }

        // 请求玩家的支付信息
        public void ApplyPlayerPayInfo()
        {
            // Requests the recharge records; the reply is handled by updatePayInfo.
            MemoryStream ms = Module_45.write_45_3();
            gameNet.send(ms);
        }
        // 请求购买商品
        public void ApplyBuyGoods(byte page, uint id, uint num)
        {
            MemoryStream ms = Module_15.write_15_1(page, id, num);//设置socket包体的结果
            gameNet.send(ms);
        }
        // 请求赠送商品(只有赠送的钻石商品，page参数无意义，服务器看Num是否为0决定买钻石还是送钻石)
        public void ApplyGiftGoods(ulong roleId, byte page, uint id, uint num)
        {
            MemoryStream ms = Module_15.write_15_3(roleId, page, id, num);//设置socket包体的结果
            gameNet.send(ms);
        }

        /// <summary>
        /// 每日促销限时购
        /// </summary>
        public void UpdateMallDiscountGoodsMsg(MallDiscountGoodsMsg_15_10 msg)
        {
            // Replaces the whole list with the one the server sent.
            MallDiscountGoodsMsgList = msg.list;
        }
        public void ApplyMallDiscountGoodsMsg()
        {
            MemoryStream ms = Module_15.write_15_10();
            gameNet.send(ms);
        }
        public void UpdateMallDiscountGoodsBuyMsg(MallDiscountGoodsBuyMsg_15_11 msg)
        {
            // Adds the bought id to the local list so the client does not have to request the full
            // list again.
            MallDiscountGoodsMsgList.Add(msg.goodsId);
            if (msg.goodsId == 100039)
            {
                // After this goods is bought, every bag entry of the same item is passed to the
                // use view, which opens only if at least one entry exists.
                List<PCustomDataType.PGoods> pgoods = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100039);
                Singleton<GoodsMindUseView>.Instance.pgoods = pgoods;
                if (Singleton<GoodsMindUseView>.Instance.pgoods.Count > 0)
                    Singleton<GoodsMindUseView>.Instance.OpenListView();
            }
        }
        public void ApplyMallDiscountGoodsBuyMsg(uint goodsId)
        {
            MemoryStream ms = Module_15.write_15_11(goodsId);
            gameNet.send(ms);
        }
        /// <summary>
        /// One cooldown deadline per page, indexed by page - 1, so only pages 1 to 9 fit in the
        /// array.
        /// </summary>
        private float[] limitCd = new float[9];
        public void ApplyLimitInfo(byte page,bool force)
        {
            // Unless force is set, a request is skipped while the server time is still before the
            // page's stored deadline.
            if (!force && ServerTime.Instance.Timestamp < limitCd[page - 1])
            {
                return;
            }
            // The deadline is set before the send, to 300 past the current server timestamp, so
            // any request blocks further requests for that page until then.
            limitCd[page - 1] = ServerTime.Instance.Timestamp + 300;
            MemoryStream ms = Module_15.write_15_2(page);
            gameNet.send(ms);
            // Opens the waiting view after the request is sent.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
        }
        public void ApplyGoodsCode()
        {
            MemoryStream ms = Module_45.write_45_5();
            gameNet.send(ms);
        }
        public SDKPayData _currentPayData;
        /// <summary>
        /// First step of a payment: the data is kept until the 45_6 order reply arrives, and the
        /// amount is sent as a uint.
        /// </summary>
        public void ApplyPayOrderInfo(SDKPayData data)
        {
            _currentPayData = data;
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream ms = Module_45.write_45_6((uint)data.amount);
            gameNet.send(ms);
        }

        /// <summary>
        /// Second step of a payment: it closes the waiting view, adds the server's order and submit
        /// time to the pending data, and passes the data to the SDK. Clearing _currentPayData
        /// afterwards means a repeated reply is logged as an error and ignored.
        /// </summary>
        public void GetPayOrderInfo(PayGioneePayOrderMsg_45_6 msg)
        {
            Singleton<WaitingView>.Instance.CloseView();
            if(_currentPayData == null)
            {
                Debug.LogError("错误的45_6回调!");
                return;
            }
            _currentPayData.extInfo = msg.order;
            _currentPayData.extInfo2 = msg.submitTime;
            MySDKManager.SDKPay(_currentPayData);
            _currentPayData = null;
        }

        /// <summary>
        /// 根据PageType查找Plimitgoods
        /// </summary>
        /// <param name="pageType"></param>
        /// <param name="goodsid"></param>
        /// <returns></returns>
        public PLimitGoods GetPLimitgoods(byte pageType, uint goodsid)
        {
            // Unlike GetLimitGoods, this searches by the id of an item inside the goods. It
            // returns the first goods in the page's sorted order that contains that item, and null
            // for id 0 or a page not yet received.
            List<PLimitGoods> plimits = null;
            if (goodsid == 0)//传进来的id为0，按默认为找不到，直接返回空
            {
                return null;
            }
            if (limit.ContainsKey(pageType))
            {
                plimits = limit[pageType];
                for (int i = 0; i < plimits.Count; i++)
                {
                    for (int j = 0; j < plimits[i].items.Count; j++)
                    {
                        if (plimits[i].items[j].id == goodsid)
                        {
                            return plimits[i];
                        }
                    }
                }
                return null;
            }
            return null;
        }

        public void ShowAutoBuyView(uint itemId, string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null)
        {

            // The price is looked up on page 5 first and then on page 1. The item must be on one
            // of these pages, because plimit.price is read without a null check.
            string name = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name;
            PLimitGoods plimit = GetPLimitgoods(5, itemId);
            if (plimit == null)
            {
                plimit = GetPLimitgoods(1, itemId);
            }
            // The useBindDiamond argument is replaced by a balance check. For a price of 50, a
            // binding-diamond balance of 60 shows the MallMode_300 text, and a balance of 40 shows
            // MallMode_200.
            useBindDiamond = MeVo.instance.bindingDiamond >= plimit.price;
            string text = null;
            if (useBindDiamond)
            {
                text = string.Format(LanguageManager.GetWord("MallMode_300"), name, plimit.price);
            }
            else
            {
                // “确定购买<color=#00ff00>{0}</color>？<br />消耗<color=#00ff00>{1}</color>钻石”
                text = string.Format(LanguageManager.GetWord("MallMode_200"), name, plimit.price);
            }
            ConfirmMgr.Instance.ShowCommonAlert2(text, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /// <summary>
        /// 缓存SubType
        /// </summary>
        private Dictionary<byte, List<PSubTypeInfo>> dictSubType = new Dictionary<byte, List<PSubTypeInfo>>();
        /// <summary>
        /// Returns null for page 0 or for a page whose list has not been received.
        /// </summary>
        public List<PSubTypeInfo> GetListSubTypeInfo(byte page)
        {
            if (page > 0 && dictSubType.ContainsKey(page))
            {
                return dictSubType[page];
            }
            return null;
        }
        /// <summary>
        /// 检测当前SubTyle列表等于空，刷新界面
        /// </summary>
        /// <param name="page"></param>
        /// <param name="subPage"></param>
        public void CheckSubTypeNumIsZero(byte page, byte subPage)
        {
            // When the sub-type's filtered list is empty, NoneObj is hidden. When the whole page
            // is empty as well, the tab object is hidden too. The page must already be present in
            // limit.
            List<PLimitGoods> list = getListPlimitgoods(page, subPage);
            if (list.Count <= 0)
            {
                MallView.Instance.NoneObj.SetActive(false);
                if (limit[page].Count <= 0)
                {
                    MallView.Instance.TabObj.SetActive(false);
                }
            }            
        }
        /// <summary>
        /// 能否赠送(vip和红颜值)
        /// </summary>
        public bool CanGif
        {
            get
            {
                // Both thresholds must be met; for example, VIP 8 with a fight point of 29999
                // cannot give gifts.
                if (MeVo.instance.vip < 8 || MeVo.instance.FightPoint < 30000)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Buffer reused by getListPlimitgoods. Each call clears it, so a caller that keeps the
        /// result must copy it before calling again.
        /// </summary>
        List<PLimitGoods> listPGoods;
        /// <summary>
        /// 获取list
        /// </summary>
        /// <param name="pagetype"></param>
        /// <param name="subtype"></param>
        /// <returns></returns>
        public List<PLimitGoods> getListPlimitgoods(byte pageType, byte subType)
        {
            List<PLimitGoods> list = null;
            if (listPGoods == null)
            {
                listPGoods = new List<PLimitGoods>();
            }
            else
            {
                listPGoods.Clear();
            }
            
            if (limit.ContainsKey(pageType))
            {
                list = limit[pageType];
                foreach (PLimitGoods pg in list)
                {
                    if (pg.subType == subType && !listPGoods.Contains(pg))
                    {
                        if (Singleton<ClosetMode>.Instance.IsOwnById(pg.items[0].id) && !(pg.giveMax > 0 && CanGif))
                        {
                            continue;
                        }
                        if (pg.is_close == 0)
                        {
                            listPGoods.Add(pg);
                        }
                    }
                }
            }
            return listPGoods;
        }

        /// <summary>
        /// 获取商城中的商品
        /// </summary>
        public List<PLimitGoods> getPlimitgoods(byte pageType)
        {
            // Returns the live cached list, so changes made by the caller affect the cache. A page
            // that has not been received yields a new empty list.
            if (limit.ContainsKey(pageType))
            {
                return limit[pageType];
            }
            else
            {
                return new List<PLimitGoods>();
            }
        }
        /// <summary>
        /// 创建左侧列表
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="openType"></param>
        /// <param name="itemsCount"></param>
        /// <param name="subTypePrefab"></param>
        /// <param name="list_subType"></param>
        public void MakeLeftItems(GameObject parent, byte openType, int itemsCount, GameObject subTypePrefab, List<PSubTypeInfo> list_subType)
        {
            if (parent == null || subTypePrefab == null)
            {
                return;
            }
            int num = list_leftItem.Count;
            if (num < itemsCount)
            {
                for (int i = 0; i <= (itemsCount - num - 1); i++)
                {
                    GameObject itemObj = NGUITools.AddChild(parent, subTypePrefab);
                    list_leftItem.Add(itemObj);
                }
            }
            List<LeftSubType> list_LeftSubSopsTypes = new List<LeftSubType>();
            LeftSubType sClicked = null; // 遍历for之前保存的记忆点击项
            for (int i = 0; i < list_leftItem.Count; i++)
            {
                if (i < itemsCount)
                {
                    // 如果能找到子类型商品，就设置显示属性，绑定脚本等
                    if (getListPlimitgoods(openType, list_subType[i].subType).Count != 0)
                    {
                        list_leftItem[i].SetActive(true);
                        LeftSubType leftSubType = NGUITools.AddMissingComponent<LeftSubType>(list_leftItem[i]);
                        leftSubType.SetInfo(list_leftItem[i], openType, list_subType[i]);
                        list_LeftSubSopsTypes.Add(leftSubType);
                        if (leftSubType.isCurrToggle)
                        {
                            sClicked = leftSubType;
                        }
                    }
                    else
                    {
                        list_leftItem[i].SetActive(false);
                    }
                }
                else
                {
                    list_leftItem[i].SetActive(false);
                }
            }
            // 显示的左侧子项都没被选中
            if (sClicked == null || !sClicked.leftItem.activeInHierarchy)
            {
                foreach (LeftSubType one in list_LeftSubSopsTypes)
                {
                    // 设置某个可见实例为选中态
                    if (one.leftItem.activeInHierarchy)
                    {
                        if (sClicked != null)
                        {
                            // 消失态
                            sClicked.btn_toggle.value = false;
                            sClicked.isCurrToggle = false;
                        }
                        Singleton<MallMode>.Instance.subType = one.subTypeInfo.subType;
                        one.btn_toggle.value = true;
                        break;
                    }
                }
            }
            // The prefab is hidden after the copies are made, and the parent must have a UIGrid so
            // the visible buttons can be laid out again.
            subTypePrefab.SetActive(false);
            parent.GetComponent<UIGrid>().Reposition();
        }
        /// <summary>
        /// Orders sub-type entries by ascending subType.
        /// </summary>
        public int CompareListsubTypeFunc(PSubTypeInfo left, PSubTypeInfo right)
        {

            if (left.subType < right.subType)
            {
                return -1;
            }
            else if (left.subType > right.subType)
            {
                return 1;
            }
            else
            {
                return 0;
            }

        }
        #region 初充

        /// <summary>
        /// Null until the first initial-charge message arrives. UpdateInitalReward and
        /// UpdateFirstPayState read it without a null check, so they depend on that message having
        /// been received.
        /// </summary>
        public Proto.GiftInitalChargeMsg_29_76 m_InitalInfo;
        public void UpdateInitalInfo(Proto.GiftInitalChargeMsg_29_76 msg)
        {
            m_InitalInfo = msg;
            UpdateFirstPayState();
            DataUpdate(UPDATE_INITAL_INFO);
        }

        /// <summary>
        /// Moves the claimed id from the active set to the done set, then works out the status
        /// again.
        /// </summary>
        public void UpdateInitalReward(byte id)
        {
            m_InitalInfo.done.Add(id);
            m_InitalInfo.active.Remove(id);
            UpdateFirstPayState();
            DataUpdate(UPDATE_INITAL_INFO);
        }
        /// <summary>
        /// Any active entry gives CANGET. Otherwise, three or more done entries give HASGET, and
        /// anything else gives CANNOT; for example, no active entries and 2 done entries give
        /// CANNOT.
        /// </summary>
        public void UpdateFirstPayState()
        {
            if (m_InitalInfo.active.Count > 0)
            {
                Singleton<MallMode>.Instance.firstPayStatus = FirstPayStatus.CANGET;
            }
            else if (m_InitalInfo.done.Count >= 3)
            {
                Singleton<MallMode>.Instance.firstPayStatus = FirstPayStatus.HASGET;
            }
            else
            {
                Singleton<MallMode>.Instance.firstPayStatus = FirstPayStatus.CANNOT;
            }
        }
        #endregion
    }
}
