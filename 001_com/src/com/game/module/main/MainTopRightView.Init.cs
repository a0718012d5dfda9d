/*
 * Builds the top-right area of the main screen: it looks up buttons, labels and "hhhd" badge
 * sprites under the view's "container" child by hierarchy path, stores them in fields of this
 * partial class, and attaches handlers that either open another view's singleton Instance or call
 * a handler method of this class. Many buttons start inactive and most badges start hidden, so
 * whatever later code activates decides what the player sees. Some buttons are also registered
 * with numeric ids in buttonIdDic, passed to setExperienceActBtn, or gathered into the firstRow,
 * banshuClosed and openCheckList collections. Of all the lookups, only btnQQInvite is null-checked
 * before use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game;
using com.game.module.test;
using com.game.Public.Confirm;
using Com.Game.Module.Copy;
using com.game.data;
using Com.Game.Utils;
using Assets.Scripts.com.game.module.DownloadGift;
using com.game.module.surpriseChest;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.module.ShenBing;
using Com.Game.Module.Halidom;
using Com.Game.Module.Dancer;
using com.game.module.Spellbook;
using com.game.module.Guide;
using Com.Game.Module.Friend;
using com.game.module.Task;
using com.game.cmd;
using com.game.module.effect;
using Com.Game.Module.Boss;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Map;
using com.game.module.GuildBattle;
using com.game.module.fight;
using com.game.module.fight.vo;
using Com.Game.Module.GoodsLimitsShop;
using com.game.module.HolidayCelebrations;
using com.game.module.TwelveHolyWar;
using com.game.module.GitCornucopia;
using com.game.module.WildBoss;
using com.game.module.Mall;
using com.game.module.Chapter;
using com.game.module.Mail;
using Com.Game.Module.Guild;
using Com.Game.Module.LuckDraw;

namespace com.game.module.main
{
    public partial class MainTopRightView : BaseView<MainTopRightView>
    {
        /// <summary>
        /// Wires every widget of this view in one pass. It relies on the fixed prefab hierarchy, so
        /// renaming or moving a child in the prefab means updating the matching path string here.
        /// </summary>
        protected override void Init()
        {

            // btn_devil is built directly instead of being found in the hierarchy. It exists only
            // so it can be registered in buttonIdDic under id 74.
            btn_devil = new Button();

            // Dictionary.Add throws if the same button is already a key. Init must therefore run
            // only once for a given buttonIdDic, or the dictionary must be cleared before it runs
            // again.
            buttonIdDic.Add(btn_devil, 74);

            // mainContainer is the outer "container" child. container is the nested
            // "container/content/container" that holds the first row of buttons.
            mainContainer = FindChild("container");
            container = FindChild("container/content/container");

            // The rank button uses onPress rather than onClick, so RankOnClick receives press
            // events. btnChongzhi, further down, has both kinds of handler.
            btnRank = this.FindInChild<Button>("container/content/btn_paihang");
            btnRank.onPress = this.RankOnClick;

            btnExit = this.FindInChild<Button>("container/btn_exit");
            btnExit.onClick = this.StopGame;
            // topRowTrans caches the first-row Transform so later code can position that row
            // without searching for it again.
            topRowTrans = FindChild("container/content/container/firstRow").transform;

            horizontal = FindChild("container/content/horizontal");
            horizontalconst = FindChild("container/content/horizontalconst");
            // horizontalconst's x is pinned to -4, while y and z are copied from horizontal as it
            // stands at Init time. Both rows therefore share a height. Later moves of horizontal
            // do not carry over to horizontalconst.
            horizontalconst.transform.localPosition = new Vector3(-4,horizontal.transform.localPosition.y,horizontal.transform.localPosition.z);
            horizontalTrans = horizontal.transform;

            // MainActiveThingView gets its GameObject from this view's hierarchy. The LevelCard,
            // Shenbing, Halidom, Dancer and Spellbook handlers below all call OpenView on that
            // instance, so this assignment must stay ahead of any of those clicks.
            MainActiveThingView.Instance.gameObject = FindChild("container/aheadActiveThing");

            // The hide button starts inactive while the show button keeps its prefab state, so the
            // pair starts in the state where showing is the available action.
            btn_hide = this.FindInChild<Button>("container/content/btn_hide");
            btn_hide.onClick = this.OnHide;
            btn_hide.SetActive(false);

            btn_show = this.FindInChild<Button>("container/content/btn_show");
            btn_show.onClick = this.OnShow;

            // The login-reward button lives inside the welfare button's popup panel, not directly
            // in the first row. It is hidden or shown along with that panel.
            btnLoginReward = this.FindInChild<Button>("container/content/container/firstRow/btn_welfare/panel/Grid/btn_denglujiangli");


            btnTouZi = this.FindInChild<Button>("container/content/container/firstRow/btn_czhd");

            //珍宝阁
            btn_cangbaoge = this.FindInChild<Button>("container/content/container/firstRow/btn_zhenbaoge");


            btnShangCheng = this.FindInChild<Button>("container/content/container/firstRow/btn_shangcheng");

            //充值
            btnChongzhi = this.FindInChild<Button>("container/content/container/firstRow/btn_chongzhi");

            //首充
            btnShouChong = this.FindInChild<Button>("container/content/container/firstRow/btn_shouchong");

            lab_cangbaoge = this.FindInChild<UILabel>("container/content/container/firstRow/btn_zhenbaoge/value");

            btnWelfare = this.FindInChild<Button>("container/content/container/firstRow/btn_welfare");

            // Welfare is the welfare button's popup panel. It starts closed, and the click handler
            // below toggles it.
            Welfare = btnWelfare.FindChild("panel");
            Welfare.SetActive(false);
            // Toggles the welfare popup. When opening, it sizes the frame to the number of
            // currently active entries before showing the panel.
            btnWelfare.onClick = (go) =>
            {
                if (Welfare.activeSelf)
                {
                    Welfare.SetActive(false);
                }
                else
                {

                    // Counts only active children. Entries switched off elsewhere take no space in
                    // the frame.
                    UIGrid grid = Welfare.FindInChild<UIGrid>("Grid");
                    int childActiveLenght = 0;
                    for (int i = 0; i < grid.transform.childCount; i++)
                    {
                        if (grid.transform.GetChild(i).gameObject.activeSelf)
                        {
                            childActiveLenght++;
                        }
                    }
                    // The frame is 70 units wide per active entry and 80 high. For example, 3
                    // active entries give 210 by 80, and with none active the width is 0.
                    Welfare.FindInChild<UISprite>("kuang").SetDimensions(childActiveLenght * 70, 80);
                    Welfare.SetActive(true);
                    // Reposition runs after the panel is activated, so the grid lays out its
                    // entries while its hierarchy is active.
                    grid.Reposition();
                }
            };
            btn_mouthCard = this.FindInChild<Button>("container/content/container/firstRow/btn_mouthCard");
            // The month-card button starts hidden, but it still goes into firstRow and gets
            // setExperienceActBtn with 358 below. Other code decides when it appears.
            btn_mouthCard.SetActive(false);


            //首冲惊喜
            btn_surpriseChset = this.FindInChild<Button>("container/content/container/firstRow/btn_welfare/panel/Grid/btn_surpriseChest");

            // firstRow keeps the seven first-row buttons in a fixed order for other members of the
            // class. btnTouZi and btn_mouthCard in it are inactive at this point.
            firstRow = new List<Button>()
            {
                btnShouChong, btnChongzhi, btnShangCheng, btn_cangbaoge,btnWelfare, btnTouZi , btn_mouthCard
            };

            //惊喜活动
            btn_roulette_jchd = this.FindInChild<Button>("container/content/horizontal/btn_roulette_jchd");

            btnShangCheng.onClick = this.ShangChengOnClick;

            btnCopy = this.FindInChild<Button>("container/content/horizontal/btn_fuben");
            btnCopy.onClick = this.CopyOnClick;
            btnLilian = this.FindInChild<Button>("container/content/horizontal/btn_lilian");

            btnLilian.onClick = this.LilianOnClick;
            // btnLilian starts hidden. It shares LilianOnClick with btnLilian1 further down.
            btnLilian.SetActive(false);
          

            //转盘
            btn_roulette = this.FindInChild<Button>("container/content/horizontal/btn_roulette");

            //打书
            btn_DailyGift = this.FindInChild<Button>("container/content/horizontal/btn_DailyGift");

            //专属礼包
            btn_GoodsLimitsShop = this.FindInChild<Button>("container/content/horizontal/btn_GoodsLimitsShop");

            // This label sits on the GoodsLimitsShop button's "value" child. Other code fills it.
            lab_GoodsLimitsShop = this.FindInChild<UILabel>("container/content/horizontal/btn_GoodsLimitsShop/value");

            //等级奖励
            btn_LevelCard = this.FindInChild<Button>("container/content/horizontal/btn_LevelCard");
            lab_LevelCardActiveOk = this.FindInChild<UILabel>("container/content/horizontal/btn_LevelCard/ok");
            // Cleared so no placeholder text from the prefab shows on the level-card button until
            // other code writes to it.
            lab_LevelCardActiveOk.text = string.Empty;
            // Opens the shared MainActiveThingView on its LevelCard page instead of a separate
            // view.
            btn_LevelCard.onClick = (o) =>
            {
                MainActiveThingView.Instance.OpenView(MainActiveThingView.Type.LevelCard);
            };

            //投资
            btnTouZi.SetActive(false);

            //开服活动
            btnKFHD = this.FindInChild<Button>("container/content/horizontal/btn_kfhd");
            btnKFHD.SetActive(false);

            btn_roulette_jchd.SetActive(false);

            // 挑战内容
            btn_dungeonBoss = this.FindInChild<Button>("container/content/horizontal/btn_dungeonBoss");

            //超值礼包
            btn_zeroGift = this.FindInChild<Button>("container/content/horizontal/btn_zeroGift");

            //下载有礼
            btn_download = this.FindInChild<Button>("container/content/horizontal/btn_download");

            //好礼轮番
            btn_giftcornucopia = this.FindInChild<Button>("container/content/horizontal/btn_giftcornucopia");

            //充值有礼
            btn_giftrecharge = this.FindInChild<Button>("container/content/horizontal/btn_giftrecharge");


            //下载有礼
            lab_downlaod = this.FindInChild<UILabel>("container/content/horizontal/btn_download/value");

            //占卜
            btn_Divination = this.FindInChild<Button>("container/content/horizontal/btn_zb");

            //签到
            btnSign = this.FindInChild<Button>("container/content/horizontal/btn_qiandao");

            //取材料
            btnBackMaterials = this.FindInChild<Button>("container/content/horizontal/btn_fancailiao");
            // btn_roulette starts hidden. Its badge and click handler are still set up below, so
            // it works once shown.
            btn_roulette.SetActive(false);
            //神兵活动
            btn_ShenBingActive = this.FindInChild<Button>("container/content/horizontal/btn_ShenBingActive");

            // Each activity button in this group has a "name" label, an "ok" label and an "hhhd"
            // child, all found under the button's own path. The buttons themselves start inactive.
            lab_ShenBingActiveName = this.FindInChild<UILabel>("container/content/horizontal/btn_ShenBingActive/name");
            lab_ShenBingActiveOK = this.FindInChild<UILabel>("container/content/horizontal/btn_ShenBingActive/ok");
            hhhd_ShenBingActive = FindChild("container/content/horizontal/btn_ShenBingActive/hhhd");
            btn_ShenBingActive.SetActive(false);


            //圣物活动
            btn_halidomActive = this.FindInChild<Button>("container/content/horizontal/btn_halidomActive");
            btn_halidomActive.SetActive(false);
            lab_halidomActiveName = this.FindInChild<UILabel>("container/content/horizontal/btn_halidomActive/name");
            lab_halidomActiveOK = this.FindInChild<UILabel>("container/content/horizontal/btn_halidomActive/ok");
            hhhd_halidomActive = FindChild("container/content/horizontal/btn_halidomActive/hhhd");

            //舞姬宝宝活动
            btn_DancerActive = this.FindInChild<Button>("container/content/horizontal/btn_dancerActive");
            btn_DancerActive.SetActive(false);
            lab_DancerActiveName = this.FindInChild<UILabel>("container/content/horizontal/btn_dancerActive/name");
            lab_DancerActiveOK = this.FindInChild<UILabel>("container/content/horizontal/btn_dancerActive/ok");
            hhhd_DancerActive = FindChild("container/content/horizontal/btn_dancerActive/hhhd");

            //新手娜美活动
            btn_SpellbookActive = this.FindInChild<Button>("container/content/horizontal/btn_SpellbookActive");
            btn_SpellbookActive.SetActive(false);
            lab_SpellbookActiveName = this.FindInChild<UILabel>("container/content/horizontal/btn_SpellbookActive/name");
            lab_SpellbookActiveOK = this.FindInChild<UILabel>("container/content/horizontal/btn_SpellbookActive/ok");
            hhhd_SpellbookActive = FindChild("container/content/horizontal/btn_SpellbookActive/hhhd");

            //女神寓所
            btnGodnessLight = this.FindInChild<Button>("container/content/horizontal/btn_godnessLight");
            btnGodnessLight.SetActive(false);

            //登陆有礼
            btnLoginGift = this.FindInChild<Button>("container/content/horizontal/btn_login_reward");
            btnLoginGift.SetActive(false);

            // The goddess-light timer label is searched from the button's own GameObject, using
            // the relative path "time".
            labelGodnessLight = btnGodnessLight.gameObject.FindInChild<UILabel>("time");

            btn_siege = this.FindInChild<Button>("container/content/horizontal/btn_siege");

            // btn_siege is registered under id 304 and then hidden. It still receives SiegeOnClick
            // further down.
            buttonIdDic.Add(btn_siege,304);

            btn_siege.SetActive(false);

            //绘梦奖励公测
            btn_muse = this.FindInChild<Button>("container/content/horizontal/btn_muse");

            //百里挑一
            btn_hundred = this.FindInChild<Button>("container/content/horizontal/btn_hundred");

            //招财猫
            btn_Fortunecat = this.FindInChild<Button>("container/content/horizontal/btn_Fortunecat");

            //七日登陆
            btnSevenDay = this.FindInChild<Button>("container/content/container/firstRow/btn_welfare/panel/Grid/btn_sevenday");

            //道具宝箱
            btnTreasureBag = this.FindInChild<Button>("container/content/horizontal/btn_treasureBag");
            TreasureBagTime = this.FindInChild<UILabel>("container/content/horizontal/btn_treasureBag/value");
            // Cleared so the treasure-bag timer shows nothing until other code fills it.
            TreasureBagTime.text = string.Empty;

            //公会寻宝
            btn_GuildTreasure = this.FindInChild<Button>("container/content/horizontal/btn_GuildTreasure");

            //通缉贼
            btn_robber = this.FindInChild<Button>("container/content/horizontal/btn_robber");
            // btn_robber appears both here (id 138) and in the setExperienceActBtn list with the
            // same number.
            buttonIdDic.Add(btn_robber,138);

            //活动
            btn_Recharge = this.FindInChild<Button>("container/content/horizontal/btn_ReChange");
            // The recharge-activity button starts hidden. Its click goes to OnRechangeClick.
            btn_Recharge.SetActive(false);
            btn_Recharge.onClick = OnRechangeClick;

            //5人挑战本
            btn_act_5 = this.FindInChild<Button>("container/content/horizontal/btn_act_49");
            buttonIdDic.Add(btn_act_5, 49);
            btn_act_9 = this.FindInChild<Button>("container/content/horizontal/btn_act_61");
            buttonIdDic.Add(btn_act_9, 61);
            btn_act_10 = this.FindInChild<Button>("container/content/horizontal/btn_act_62");
            btn_act_122 = this.FindInChild<Button>("container/content/horizontal/btn_act_122");
            btn_act_158 = this.FindInChild<Button>("container/content/horizontal/btn_act_158");
            buttonIdDic.Add(btn_act_158, 158);
            btn_act_171 = this.FindInChild<Button>("container/content/horizontal/btn_act_171");
            btn_act_174 = this.FindInChild<Button>("container/content/horizontal/btn_act_174");
            btn_act_178 = this.FindInChild<Button>("container/content/horizontal/btn_act_178");
            btn_act_189 = this.FindInChild<Button>("container/content/horizontal/btn_act_189");

            //天降道具
            btn_skyDropItem = this.FindInChild<Button>("container/content/horizontal/btn_skyDropItem");
            buttonIdDic.Add(btn_skyDropItem, 179);
            skyDropItemTime = this.FindInChild<UILabel>("container/content/horizontal/btn_skyDropItem/value");


            //押送行动
            btn_convoy = this.FindInChild<Button>("container/content/horizontal/btn_convoy");
            ConvoyTime = this.FindInChild<UILabel>("container/content/horizontal/btn_convoy/value");

            //角色轮回
            btn_roleReborn = this.FindInChild<Button>("container/content/horizontal/btn_roleReborn");
            // The role-reborn button opens RoleView's mask rather than a view of its own.
            btn_roleReborn.onClick = (o) =>
            {
                RoleView.Instance.OpenMask();
            };

            //主线任务
            btn_mTask = this.FindInChild<Button>("container/content/horizontal/btn_mTask");

            // horizontalPar is looked up with the same path as horizontal, so both fields refer to
            // the same child.
            horizontalPar = FindChild("container/content/horizontal");

            //黄昏盛典
            btn_act_guildBattle = this.FindInChild<Button>("container/content/horizontal/btn_act_guildBattle");
            buttonIdDic.Add(btn_act_guildBattle, 75);
            btn_act_daluandou = this.FindInChild<Button>("container/content/horizontal/btn_act_daluandou");
            buttonIdDic.Add(btn_act_daluandou, 99);

            //洗礼节活动气氛预告
            btn_Qiri = this.FindInChild<Button>("container/content/horizontal/btn_qiri");
            btn_wedding = this.FindInChild<Button>("container/content/horizontal/btn_wedding");
            // The wedding timer label comes from the "time" child, not "value" as on most timer
            // buttons here.
            weddingTime = this.FindInChild<UILabel>("container/content/horizontal/btn_wedding/time");

            //超越梦境
            btn_ctd = this.FindInChild<Button>("container/content/horizontal/btn_ctd");
            //舞会按钮
            btn_party = this.FindInChild<Button>("container/content/horizontal/btn_party");
            //公会讨伐
            btn_guildslay = this.FindInChild<Button>("container/content/horizontal/btn_guildslay");
            // The guild-slay button starts hidden. Its timer label guildslayTime is found a few
            // lines below.
            btn_guildslay.SetActive(false);

            //挂机
            btn_hook = this.FindInChild<Button>("container/content/container/firstRow/btn_welfare/panel/Grid/btn_hook");
            //夺宝
            btn_copyMain = this.FindInChild<Button>("container/content/horizontal/btn_copyMain");


            guildslayTime = this.FindInChild<UILabel>("container/content/horizontal/btn_guildslay/value");

            //星河战役
            btn_starwar = this.FindInChild<Button>("container/content/horizontal/btn_starwar");

			//战神冠军
			btn_bd = this.FindInChild<Button>("container/content/horizontal/btn_bd");
			// btn_bd is registered here under 278.
			buttonIdDic.Add(btn_bd , 278);

            btn_GodTree = this.FindInChild<Button>("container/content/horizontal/btn_GodTree");
            GodTreeTime = this.FindInChild<UILabel>("container/content/horizontal/btn_GodTree/value");
            // GodTreeTime, LordTreasureGodTreeTime and GiftLotteryTime are cleared right after
            // lookup, so their buttons show no stale timer text.
            GodTreeTime.text = string.Empty;

            btn_LordTreasure = this.FindInChild<Button>("container/content/horizontal/btn_LordTreasure");
            LordTreasureGodTreeTime = this.FindInChild<UILabel>("container/content/horizontal/btn_LordTreasure/value");
            LordTreasureGodTreeTime.text = string.Empty;

            btn_GiftLottery = this.FindInChild<Button>("container/content/horizontal/btn_GiftLottery");
            GiftLotteryTime = this.FindInChild<UILabel>("container/content/horizontal/btn_GiftLottery/value");
            GiftLotteryTime.text = string.Empty;

            btn_LimitTimeChallenge = this.FindInChild<Button>("container/content/horizontal/btn_LimitTimeChallenge");
            LimitTimeChallengeTime = this.FindInChild<UILabel>("container/content/horizontal/btn_LimitTimeChallenge/value");


            btn_HolidayCelebrations = this.FindInChild<Button>("container/content/horizontal/btn_HolidayCelebrations");
            btn_HolidayCelebrations.onClick = (o) =>
            {
                HolidayCelebrationsView.Instance.OpenView();
            };

            btn_Newtouzi = this.FindInChild<Button>("container/content/horizontal/btn_touzi");
            btn_Newtouzi.onClick = (o) =>
            {
                // The new invest button opens its screen through UIGuideConst with the fixed id
                // 357, not by calling a view directly.
                UIGuideConst.openByUIGuideID2(357);
            };


            #region banshu
            // These guild-rift and duel buttons and labels are found here, then passed to
            // setExperienceActBtn below inside the matching region.
            btn_act_guildRift = this.FindInChild<Button>("container/content/horizontal/btn_act_guildrift");
            btn_jobduel = this.FindInChild<Button>("container/content/horizontal/btn_jobduel");
            btn_jdbet = this.FindInChild<Button>("container/content/horizontal/btn_jdbet");
            btn_jdFinals = this.FindInChild<Button>("container/content/horizontal/btn_jdFinals");
            jdFinalsTime = this.FindInChild<UILabel>("container/content/horizontal/btn_jdFinals/value");

            btn_twelveHolyWar = this.FindInChild<Button>("container/content/horizontal/btn_twelveHolyWar");
            lab_twelveHolyWarTime = this.FindInChild<UILabel>("container/content/horizontal/btn_twelveHolyWar/value");

            #endregion

            btn_CampKitchenDouble = this.FindInChild<Button>("container/content/horizontal/btn_CampKitchenDouble");


            // The timer label for the camp-kitchen button. Its click handler is assigned after the
            // setExperienceActBtn block.
            CampKitchenDoubleTime = this.FindInChild<UILabel>("container/content/horizontal/btn_CampKitchenDouble/value");

            // Each call pairs a button field with a numeric id. All of these run after every
            // lookup above, since each call receives the field's value at this point; moving a
            // call above its lookup would pass an unassigned field.
            setExperienceActBtn(this.btn_act_5, 49);
            setExperienceActBtn(this.btn_act_9, 61);
            setExperienceActBtn(this.btn_act_10, 62);
            setExperienceActBtn(this.btn_act_122, 122);
            setExperienceActBtn(this.btn_act_158, 158);
            setExperienceActBtn(this.btn_act_171, 171);
            setExperienceActBtn(this.btn_act_174, 174);
            setExperienceActBtn(this.btn_act_178, 178);
            setExperienceActBtn(this.btn_act_189, 189);
            setExperienceActBtn(this.btn_act_guildBattle, 75);
            #region banshu
            // The ids 375–378 pair with the four buttons found in the earlier region with the same
            // name.
            setExperienceActBtn(this.btn_act_guildRift, 375);
            setExperienceActBtn(this.btn_jobduel, 376);
            setExperienceActBtn(this.btn_jdbet, 377);
            setExperienceActBtn(this.btn_jdFinals, 378);
            #endregion
            setExperienceActBtn(this.btn_act_daluandou, 99);
            setExperienceActBtn(this.btn_wedding, 115);
            setExperienceActBtn(this.btn_Qiri, 286);

            // Buttons wired here include some in the welfare popup and first row, such as btn_hook
            // and btn_mouthCard, not only those in the horizontal row.
            setExperienceActBtn(this.btn_zeroGift, 360);
            setExperienceActBtn(this.btn_skyDropItem, 179);
            setExperienceActBtn(this.btn_convoy, 181);
            setExperienceActBtn(this.btn_mTask, 188);


            setExperienceActBtn(this.btn_ctd, 219);
            setExperienceActBtn(this.btn_party, 230);

            setExperienceActBtn(this.btn_starwar, 279);
            setExperienceActBtn(this.btn_bd, 276);
            setExperienceActBtn(this.btn_hook, 298);
            setExperienceActBtn(this.btn_giftcornucopia, 310);
            setExperienceActBtn(this.btn_giftrecharge, 312);
            setExperienceActBtn(this.btn_robber, 138);
            setExperienceActBtn(this.btn_GodTree, 327);
            setExperienceActBtn(this.btn_LordTreasure, 331);
            setExperienceActBtn(this.btn_GiftLottery, 335);
            setExperienceActBtn(this.btn_mouthCard, 358);
            setExperienceActBtn(this.btn_LimitTimeChallenge, 338);
            setExperienceActBtn(this.btn_twelveHolyWar, 386);
            setExperienceActBtn(this.btn_GoodsLimitsShop, 349);


            // Assigned after setExperienceActBtn for the other buttons. btn_CampKitchenDouble
            // itself is not passed to that method.
            btn_CampKitchenDouble.onClick = OnCampKitchenDouble;

            

            //QQ中秋活动
            btnQQInvite = this.FindInChild<Button>("container/content/horizontal/btn_qqInvite");
            btnPushGoods = this.FindInChild<Button>("container/content/horizontal/btn_pushgoods");
            // The push-goods button has its own "value" label, held in _labPushGoodsZaixian.
            // OnPushSale handles the click.
            _labPushGoodsZaixian = this.FindInChild<UILabel>("container/content/horizontal/btn_pushgoods/value");
            btnPushGoods.onClick = OnPushSale;

            // btnLilian1 sits directly under "container", outside the content rows. It starts
            // hidden and shares LilianOnClick with btnLilian.
            btnLilian1 = this.FindInChild<Button>("container/btn_lilian");
            btnLilian1.onClick = this.LilianOnClick;
            btnLilian1.SetActive(false);
            hhhd_lilian = btnLilian1.FindChild("hhhd");

            // There are two map buttons. btnMap1 in the content container calls MapOnClick, while
            // btnMap in the mini-map opens MapView directly.
            btnMap1 = this.FindInChild<Button>("container/content/container/btn_map");
            btnMap1.onClick = this.MapOnClick;

            btnBeibao = this.FindInChild<Button>("container/btn_beibao");
            btnBeibao.onClick = this.BagOnClick;
            hhhd_beibao = btnBeibao.FindInChild<UISprite>("hhhd");

            //章节
            btnChapter = this.FindInChild<Button>("container/chapter");
            btnChapter.onClick = (o) =>
            {
                ChapterView.Instance.OpenView();
            };
            // chapterMode and chapterGuide (the "Arrow" child) are kept so other code can toggle
            // the chapter button's mode display and guide arrow.
            chapterMode = FindChild("container/chapter/mode");
            chapterGuide = FindChild("container/chapter/mode/Arrow");

            //小地图
            minMap = FindChild("container/minMap");
            btnMap = this.FindInChild<Button>("container/minMap/btn_map");
            btnMap.onClick = (o) =>
            {
                MapView.Instance.OpenView();
            };

            // Each badge is searched under its own button's GameObject by the relative name
            // "hhhd". This only works because every one of these buttons was assigned above.
            hhhd_qiri = btn_Qiri.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_zeroGift = btn_zeroGift.gameObject.FindInChild<UISprite>("hhhd");

            hhhd_Sign = btnSign.gameObject.FindInChild<UISprite>("hhhd");
            // The surprise-chest badge hangs off btn_surpriseChset, found inside the welfare popup
            // grid.
            hhhd_surpriseChest = btn_surpriseChset.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_InvestPlan = btnTouZi.gameObject.FindInChild<UISprite>("hhhd");
            hhd_download = btn_download.gameObject.FindInChild<UISprite>("hhhd");
            hhd_cangbaoge = btn_cangbaoge.gameObject.FindInChild<UISprite>("hhhd");
            // hhd_LoginReward belongs to btnLoginReward in the welfare popup. hhhd_loginReward, a
            // few lines down, belongs to btnLoginGift in the horizontal row, so the two fields
            // differ only by letter case.
            hhd_LoginReward = btnLoginReward.gameObject.FindInChild<UISprite>("hhhd");

            hhd_SevenDay = btnSevenDay.gameObject.FindInChild<UISprite>("hhhd");
            //福利
            HHHD_btnWelfare = btnWelfare.gameObject.FindInChild<UISprite>("hhhd");


            hhhd_TreasureBag = btnTreasureBag.gameObject.FindInChild<UISprite>("hhhd");

            hhd_Pay = btnChongzhi.gameObject.FindInChild<UISprite>("hhhd");
            hhd_Shouchong = btnShouChong.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_muse = btn_muse.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_dailygift = btn_DailyGift.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_Back = btnBackMaterials.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_roulette_jchd = btn_roulette_jchd.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_roulette = btn_roulette.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_divination = btn_Divination.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_loginReward = btnLoginGift.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_PushGoods = btnPushGoods.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_roleReborn = btn_roleReborn.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_KFHD = btnKFHD.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_hook = btn_hook.gameObject.FindInChild<UISprite>("hhhd");
            // hhhd_btnShow is the badge on the show button. It starts hidden.
            hhhd_btnShow = btn_show.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_btn_dungeonBoss = btn_dungeonBoss.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_btn_giftrecharge = btn_giftrecharge.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_btn_giftcornucopia = btn_giftcornucopia.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_btn_Recharge = btn_Recharge.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_btn_GodTree = btn_GodTree.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_btn_LordTreasure = btn_LordTreasure.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_copyMain = btn_copyMain.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_mouthCard = btn_mouthCard.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_hundred = btn_hundred.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_Fortunecat = btn_Fortunecat.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_btn_HolidayCelebrations = btn_HolidayCelebrations.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_btn_Newtouzi = btn_Newtouzi.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_btn_twelveHolyWar = btn_twelveHolyWar.gameObject.FindInChild<UISprite>("hhhd");

            // The online-reward button and label are nested under the login-reward button inside
            // the welfare popup.
            _btnZaixian = this.FindInChild<Button>("container/content/container/firstRow/btn_welfare/panel/Grid/btn_denglujiangli/btn_zaixianjiangli");
            _labZaixian = this.FindInChild<UILabel>("container/content/container/firstRow/btn_welfare/panel/Grid/btn_denglujiangli/btn_zaixianjiangli/value");

            _btnZaixian.onClick = ZaiXianBtnClick;
            // The mask starts inactive and routes clicks to MaskOnClick. Other code must activate
            // it for those clicks to arrive.
            mask = this.FindInChild<UIWidgetContainer>("container/content/mask");
            mask.onClick = this.MaskOnClick;

            mask.SetActive(false);

            // Puts every badge into its starting state. Only hhd_Shouchong and hhhd_hundred start
            // visible; all others start hidden until other code enables them.
            NGUITools.SetActive(hhhd_mouthCard, false);
            NGUITools.SetActive(hhhd_hook, false);
            NGUITools.SetActive(hhhd_qiri, false);
            NGUITools.SetActive(hhhd_divination, false);
            NGUITools.SetActive(hhhd_Sign, false);
            NGUITools.SetActive(hhhd_InvestPlan, false);
            NGUITools.SetActive(hhd_download, false);
            NGUITools.SetActive(hhd_cangbaoge, false);
            NGUITools.SetActive(hhd_LoginReward, false);
            NGUITools.SetActive(hhd_SevenDay, false);
            NGUITools.SetActive(hhd_Pay, false);
            NGUITools.SetActive(hhd_Shouchong, true);
            NGUITools.SetActive(hhhd_roleReborn, false);
            NGUITools.SetActive(hhhd_KFHD, false);
            NGUITools.SetActive(hhhd_loginReward, false);
            NGUITools.SetActive(hhhd_Back, false);
            NGUITools.SetActive(hhhd_surpriseChest, false);
            NGUITools.SetActive(hhhd_roulette_jchd, false);
            NGUITools.SetActive(hhhd_qiri, false);
            NGUITools.SetActive(hhhd_btnShow, false);
            NGUITools.SetActive(hhhd_btn_dungeonBoss, false);
            NGUITools.SetActive(hhhd_btn_giftrecharge, false);
            NGUITools.SetActive(hhhd_btn_giftcornucopia, false);

            NGUITools.SetActive(hhhd_dailygift, false);
            NGUITools.SetActive(hhhd_btn_Recharge, false);
            NGUITools.SetActive(hhhd_btn_GodTree, false);
            NGUITools.SetActive(hhhd_btn_LordTreasure, false);
            NGUITools.SetActive(hhhd_muse, false);
            NGUITools.SetActive(hhhd_copyMain, false);
            NGUITools.SetActive(hhhd_hundred, true);
            NGUITools.SetActive(hhhd_Fortunecat, false);
            NGUITools.SetActive(hhhd_btn_HolidayCelebrations, false);
            NGUITools.SetActive(hhhd_btn_Newtouzi, false);
            NGUITools.SetActive(hhhd_btn_twelveHolyWar, false);

            // hide is true only when the first-pay status is HASGET. The first-charge button is
            // then hidden and the recharge button shown; in every other status it is the reverse.
            // resetFirstPayName runs between the two calls.
            bool hide = MallMode.Instance.firstPayStatus == MallMode.FirstPayStatus.HASGET;
            btnShouChong.SetActive(!hide);
            resetFirstPayName();
            btnChongzhi.SetActive(hide);
            // These two buttons open the cornucopia and recharge views. Both were also passed to
            // setExperienceActBtn above, with 310 and 312.
            btn_giftcornucopia.onClick = (o) =>
            {
                GitCornucopiaView.Instance.OpenView();
            };
            btn_giftrecharge.onClick = (o) =>
            {
                GitRechargeView.Instance.OpenView();
            };


            //下载有礼
            btn_download.onClick = (o) =>
            {
                DownloadGiftView.Instance.OpenView();
            };
            btn_cangbaoge.onClick = this.CangbaogeOnClick;
            btnLoginReward.onClick = this.LoginRewardOnClick;
            btnSevenDay.onClick = this.SevenDayOnClick;
            btnTreasureBag.onClick = this.TreasureBagOnClick;
            btnChongzhi.onClick = this.ChongzhiOnClick;
            // btnChongzhi has both a click handler and a press handler, ChongzhiOnPress.
            btnChongzhi.onPress = this.ChongzhiOnPress;
            //精英
            btn_dungeonBoss.onClick = (o) =>
            {
                // When WildBossMode's ShowTips is set, isOnClick is raised before the dungeon-boss
                // view opens. The view is always opened with 0, whether or not tips are showing.
                if (WildBossMode.Instance.ShowTips)
                {
                    WildBossMode.Instance.isOnClick = true;
                }
                DungeonBossView.Instance.OpenView(0);
            };

            // Several buttons that start hidden, such as btn_siege, btnGodnessLight, btnKFHD and
            // btn_mouthCard, still get their handlers here, so nothing more is needed when other
            // code shows them.
            btn_siege.onClick = this.SiegeOnClick;

            btn_muse.onClick = this.MuseOnClick;
            btn_hundred.onClick = this.HundredOnClock;
            btn_Fortunecat.onClick = this.FortunecatOnClock;

            btn_GuildTreasure.onClick = (o) =>
            {
                GuildTreasureView.Instance.OpenView();
            };

            btnSign.onClick = this.SignOnClick;
            btn_surpriseChset.onClick = this.SurpriseOnClick; //首冲惊喜
            //取材料
            btnBackMaterials.onClick = this.BackMaterialsOnClick;
            //女神寓所
            btnGodnessLight.onClick = this.godnessLightOnClick;
            //首冲活动
            btnShouChong.onClick = this.ShouChongOnClick;
            btnTouZi.onClick = this.TouZiOnClick;
            //开服活动
            btnKFHD.onClick = this.KaiFuHuoDongOnClick;
            btn_mouthCard.onClick = this.MouthCardOnClick;

            btn_DailyGift.onClick = this.OnDailyGiftClick;
            btn_roulette.onClick = this.RouletteOnClick;

            //占卜
            btn_Divination.onClick = this.btnDivinationOnclick;
            //登陆有礼
            btnLoginGift.onClick = this.loginOnClick;

            //神兵活动
            btn_ShenBingActive.onClick = (o) =>
            {
                // These four activity buttons all open the shared MainActiveThingView, each on its
                // own Type page. That is why the view's GameObject is assigned near the top of
                // Init.
                MainActiveThingView.Instance.OpenView(MainActiveThingView.Type.Shenbing);
            };

            //圣物活动
            btn_halidomActive.onClick = (o) =>
            {
                MainActiveThingView.Instance.OpenView(MainActiveThingView.Type.Halidom);
            };
            //舞姬宝宝活动
            btn_DancerActive.onClick = (o) =>
            {
                MainActiveThingView.Instance.OpenView(MainActiveThingView.Type.Dancer);
            };

            //新手娜美活动
            btn_SpellbookActive.onClick = (o) =>
            {
                MainActiveThingView.Instance.OpenView(MainActiveThingView.Type.Spellbook);
            };

            //夺宝
            btn_copyMain.onClick = (o) =>
            {
                // The copy-main button opens CopyMainView's nav view with 0 and CopyType.Common.
                CopyMainView.Instance.OpenNavView(0, CopyType.Common);
            };

            // This is the one lookup that is null-checked. When the child exists, it is hidden and
            // wired to QQInviteOnClick; otherwise the field is left as found.
            if (btnQQInvite != null)
            {
                btnQQInvite.gameObject.SetActive(false);
                btnQQInvite.onClick = QQInviteOnClick;
            }

            // showTween is fetched with a null path, unlike every other lookup here, which passes
            // a child path.
            showTween = this.FindInChild<TweenPlay>(null);

            // Starts tips in LuckDrawMode and MailMode only after all widgets of this view have
            // been found and wired.
            LuckDrawMode.Instance.StartTips();

            MailMode.Instance.StartTips();

            // banshuClosed groups seven buttons for other members to use. btn_roulette, btnTouZi
            // and btn_Divination are among them and start inactive.
            banshuClosed = new List<Button>()
            {
                btn_download,btnShouChong, btnChongzhi, btn_cangbaoge,  btnTouZi, btn_roulette, btn_Divination
            };

            // InitButtonOpen runs before openCheckList is rebuilt below, so that call cannot see
            // the three entries added here.
            InitButtonOpen();
            // A new dictionary is created on every Init, so these Add calls cannot collide with
            // earlier entries. The keys 302, 11 and 46 are distinct and map to the welfare-popup
            // login button, the treasure-pavilion button and the shop button.
            openCheckList = new Dictionary<int, Button>();
            openCheckList.Add(302, btnLoginReward);
            openCheckList.Add(11, btn_cangbaoge);
            openCheckList.Add(46, btnShangCheng);
        }
    }
}
