/*
 * Routes panel ids from item-source guides to the views that serve them. OpenPanel handles a guild
 * check for 47 and a fast-buy flow for 140. For other ids it closes all views, reshows the main
 * view and passes ids other than 46 and 42 to UIGuideConst.openByUIGuideID. OpenGoodsGuidePanel
 * first handles ids that open a specific view from goodsId or the guide item's parameters.
 * Otherwise it calls OpenPanel and then opens a mall or conversion shop for 46, 42, 329, 330 and
 * 387.
 */
using com.game.Public.Confirm;
using System;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.FastBuy;
using Assets.Scripts.com.game.module.LuckDraw;
using Assets.Scripts.com.game.module.MagicCrystalExchange;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.Elf;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.Chapter;
using com.game.module.Guide;
using com.game.module.Mall;
using com.game.module.main;
using com.game.module.test;
using com.game.utils;
using com.game.vo;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class CommonMode : BaseMode<CommonMode>
{
    #region 匹配接口
    public void OpenPanel(int panelId)
    {
        // With no guild (guildId 0), id 47 only shows an alert; with a guild it takes the general
        // branch below.
        if (panelId == 47 && MeVo.instance.guildId == 0)
        {
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GoodsGuideToGetView_500"));
            return;
        }
        else if (panelId == 140)    //星铁粉碎，从这边打开商城
        {
            Singleton<GoodsGuideToGetView>.Instance.CloseView();
            MallMode mallMode = Singleton<MallMode>.Instance;
            // Bound-diamond route: if store 5 entry 1101 exists with a count above 0, the fast-buy
            // view opens for item 400027. Its ushort result is forwarded to ApplyBuyGoods(5, 1101,
            // ...), and the method returns.
            PCustomDataType.PLimitGoods goods = mallMode.GetLimitGoods(5, 1101);     //指定物品商城不存在，则从砖石商店打开购买
            if (goods != null && goods.count > 0)
            {
                Singleton<FastBuyView>.Instance.Open(400027, goods.count, goods.price, StoreShopConst.MoneyType.Diam_Bind,
                delegate (ushort has)
                {
                    mallMode.ApplyBuyGoods(5, 1101, has);   //所有可绑钻商店购买物品
                });
                return;
            }

            PCustomDataType.PLimitGoods goods_1 = mallMode.GetPLimitgoods(2, 400027);//指定物品商城不存在，则从砖石商店打开购买
            // Fallback route: a missing store 2 entry for 400027 gives a price and count of 0 and
            // the fast-buy view still opens. The purchase is sent as store 2 entry 201.
            uint price = goods_1 != null ? goods_1.price : 0;
            uint count = goods_1 != null ? goods_1.count : 0;
            Singleton<FastBuyView>.Instance.Open(400027, count, price, StoreShopConst.MoneyType.Diamond,
                delegate (ushort has)
                {
                    mallMode.ApplyBuyGoods(2, 201, has);   //绑钻购买
                });
        }
        else {
            ViewManager.CloseAllView();
            // Reactivates the main view's object if it is still listed as open after CloseAllView.
            if (ViewManager.openViewList.Contains(Singleton<MainView>.Instance))
            {
                Singleton<MainView>.Instance.gameObject.SetActive(true);
            }
            // Ids 46 and 42 do nothing here, because OpenGoodsGuidePanel opens the mall for them
            // after calling this method.
            switch (panelId)
            {
                //限时礼包
                case 46:
                    break;
                //物品商店
                case 42:
                    break;
                default:
                    Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(panelId,null);
                    break;
            }
        }
    }

    public void OpenGoodsGuidePanel(int panelId, OpenShopViewCallBack openShopCallBack, uint goodsId, GuideSourceItemVO vo)
    {
        #region 物品获取
        // Looks up the item config for goodsId and parses its formula into ints. It then opens the
        // detail view for the first owned goods whose id equals the first number. A missing config
        // or an empty formula returns silently, and no owned match shows a localized message.
        if (panelId == 1001)     //物品获取途径
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            if (itemVo == null)
                return;
            int[] formulaArray = StringUtils.GetArrayStringToInt(itemVo.formula);
            if (formulaArray.Length == 0)
                return;
            foreach (System.Collections.Generic.KeyValuePair<uint, PCustomDataType.PGoods> data in Singleton<GoodsMode>.Instance.AllDic)
            {
                //碎片id相同则直接打开其对应的详情页
                if (data.Value.goodsId == formulaArray[0])
                {
                    //打开物品详情界面
                    Singleton<GoodsDetailView>.Instance.OpenView(data.Value, true);
                    return;
                }
            }
            MessageManager.Show(LanguageManager.GetWord("CommonMode_100"));
        }
        #endregion
        else if (panelId == 309 && vo.parm1 > 0)//魔晶
        {
            // Ids 309, 315, 42 and 10 read vo, so vo must be non-null for them; the short-circuit
            // && keeps other ids from touching it. A parm1 of 0 or less sends 309 to the last
            // branch.
            Singleton<ExchangeView>.Instance.OpenView((uint)vo.parm1, goodsId);
        }
        else if (panelId == 328)//宝库兑换
        {
            Singleton<TreasureExchangeView>.Instance.OpenView(goodsId);
        }
        else if (panelId == 315)
        {
            Singleton<ChapterView>.Instance.GuideOpenView(goodsId, vo.parm1);
            Singleton<ElfView>.Instance.CloseView();
            Singleton<RoleView>.Instance.CloseView();
        }
        else if (panelId == 42 && vo.parm1 > 0)     //物品商店跳转到指定栏位
        {
            // parm1 is cast to the MallShopView open type and parm2 to a byte. A parm1 of 0 or
            // less drops to the generic 42 handling below.
            Singleton<MallShopView>.Instance.OpenView((MallShopView.OpenType)vo.parm1, (byte)vo.parm2, openShopCallBack);
        }
        else if (panelId == 10 && vo.parm1 > 0)
        {
            Singleton<VIPView>.Instance.OpenView((uint)vo.parm1);
        }
        else {
            // OpenPanel runs first, so its CloseAllView happens before any shop below opens. For
            // 47 without a guild, or for 140, it shows the alert or fast-buy instead, and the
            // switch has no case for those ids.
            OpenPanel(panelId);
            switch (panelId)
            {
                case 46:
                    MallShopView storeShopView = Singleton<MallShopView>.Instance;//每次都显示限时Tab
                    // Guide flag 41 decides whether openShopCallBack is passed to the mall view;
                    // otherwise the overload without it is used.
                    if (GuideScriptManager.Instance.GetGuideFlag(41))
                    {
                        storeShopView.OpenView(MallShopView.OpenType.Limit, openShopCallBack, (StoreShopConst.StoreType)6);
                    }
                    else
                    {
                        storeShopView.OpenView(MallShopView.OpenType.Limit, (StoreShopConst.StoreType)6);
                    }
                    break;
                case 42:      //打开道具商店
                    if (GuideScriptManager.Instance.GetGuideFlag(41))
                    {
                        Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, openShopCallBack, (StoreShopConst.StoreType)6);
                    }
                    else
                    {
                        Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, (StoreShopConst.StoreType)6);
                    }
                    break;
                #region 魔晶商店
                //魔晶商店、秘境之心商店、试炼商店
                case 329:
                    // The three conversion shops differ only in store type 6, 11 or 12. Each
                    // stores goodsId on ConversionView before the mall opens.
                    Singleton<ConversionView>.Instance.goodsid= goodsId;
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, (OpenShopViewCallBack)null, (StoreShopConst.StoreType)6);//打开魔晶商店
                    break;
                #endregion
                #region 秘境之心商店
                case 330:
                    Singleton<ConversionView>.Instance.goodsid = goodsId;
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, (OpenShopViewCallBack)null, (StoreShopConst.StoreType)11);//打开秘境之心商店
                    break;
                #endregion
                #region 试炼商店
                case 387:
                    Singleton<ConversionView>.Instance.goodsid = goodsId;
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, (OpenShopViewCallBack)null, (StoreShopConst.StoreType)12);//打开试炼商店
                    break;
                #endregion
            }
        }
    }
    #endregion
    public TweenPlay GetOpenViewAlphaTween(GameObject gameObject)
    {
        // Reuses a TweenAlpha found through FindInChild and leaves its settings as they are. If
        // none is found, it adds one to the object itself, set to fade from 0 to 1 over 0.5 s with
        // ease-in-out.
        TweenAlpha alphaTween = NGUITools.FindInChild<TweenAlpha>(gameObject);
        if (alphaTween == null)
        {
            alphaTween = gameObject.AddComponent<TweenAlpha>();
            alphaTween.duration = 0.5f;
            alphaTween.from = 0f;
            alphaTween.to = 1f;
            alphaTween.method = UITweener.Method.EaseInOut;
        }

        TweenPlay result = NGUITools.FindInChild<TweenPlay>(gameObject);
        if (result == null)
        {
            result = gameObject.AddComponent<TweenPlay>();
        }
        return result;
    }

    public float GetfloatMinValue(float value)
    {
        // Returns value when it is above 1, else 1. So 0.3 gives 1, 2.5 gives 2.5, and NaN gives 1
        // because the comparison is false.
        float result = 1;
        if (value > 1)
        {
            result = value;
        }
        return result;
    }

    public static bool IsChild(GameObject parent, GameObject child)
    {
        // Walks up the parents recursively: true if parent is any ancestor, false on reaching a
        // root. An object is never its own child, and the recursion depth equals the hierarchy
        // depth.
        if (child.transform.parent == null)
        {
            return false;
        }
        if (child.transform.parent == parent.transform)
        {
            return true;
        }
        else
        {
            return IsChild(parent, child.transform.parent.gameObject);
        }
    }
}
