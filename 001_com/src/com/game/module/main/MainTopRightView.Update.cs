/*
 * Drives the main screen's top-right panel from per-frame module state. Every frame, Update
 * refreshes the push-goods countdown, the online and download-gift countdowns and the exit button.
 * At most about once a second, gated by nextShowTipsTime, it does the heavier work: it syncs entry
 * buttons with their modules' open flags, pops the recharge or zero-gift view once per player,
 * sets the red-dot objects from module singletons, and calls the ShowXxxTime helpers below. Those
 * helpers turn a stored expiry into a label, measured against either the server timestamp or
 * realtimeSinceStartup, and several of them remove their button through modifyButtonList once the
 * activity closes.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game;
using com.game.Public.Message;
using Com.Game.Module.Activity;
using com.game.module.Role;
using Com.Game.Module.TopList;
using com.game.module.LoginAward;
using com.game.vo;
using Assets.Scripts.com.game.module.Role.Fame;
using Com.Game.Module.ZeroGift;
using Com.Game.Module.Copy;
using com.game.module.muse;
using Com.Game.Module.Boss;
using Com.Game.Module.Waiting;
using com.game.module.main;
using System.Threading;
using com.game.utils;
using com.game.module.WildBoss;
using XLua;
using Com.Game.Module.Arena;
using com.game.module.Mall;
using Com.Game.Module.RechangeAdd;
using com.game.module.Fortunecat;
using com.game.module.InvestPlan;
using com.game.module.GiftSevenDay;
using com.game.module.GiftLuckyRoulette;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.GoodsSend;
using Assets.Scripts.com.game.module.Divination;
using com.game.module.RoleReborn;
using Com.Game.Module.OffHook;
using com.game.module.Experience;
using com.game.module.surpriseChest;
using com.game.module.GitCornucopia;
using Com.Game.Module.DaysGift;
using com.game.module.GodTree;
using com.game.module.HolidayCelebrations;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.module.TreasureBag;
using com.game.module.TwelveHolyWar;
using Com.Game.Module.Camp;
using com.game.module.map;
using com.game.module.JobDuel;
using Com.Game.Module.LordTreasure;
using com.game.module.giftlottery;
using com.game.module.Convoy;
using com.game.module.ResourceFight;

namespace com.game.module.main
{
    public partial class MainTopRightView : BaseView<MainTopRightView>
    {
        public override void Update()
        {
            // The push-goods button stays up only while a goods ID is set and its countdown,
            // stored in Time.time units, is still ahead of the current frame time.
            if (Singleton<MallMode>.Instance.PushGoodsID != 0 && Singleton<MallMode>.Instance.PushGoodsCountdown > Time.time)
            {
                // modifyButtonList is only called when the button's state must change, with false
                // to show it and true to remove it, so it does not run on every frame.
                if (!btnPushGoods.isActiveAndEnabled)
                {
                    modifyButtonList(true, btnPushGoods, false);
                }
                // Remaining seconds are rounded by Convert.ToInt32 rather than truncated, so a
                // remaining 65.6 seconds reaches GetTimeHhmmss as 66.
                _labPushGoodsZaixian.text = com.game.utils.TimeUtil.GetTimeHhmmss(Convert.ToInt32(Singleton<MallMode>.Instance.PushGoodsCountdown - Time.time));
            }
            else if (btnPushGoods.isActiveAndEnabled)
            {
                // Runs once after the countdown passes or the ID is cleared; after that,
                // isActiveAndEnabled is false and this branch is skipped.
                modifyButtonList(true, btnPushGoods, true);
            }
            // RealTime.deltaTime is passed in so the online countdown advances by real elapsed
            // time on every frame, outside the one-second gate.
            CountDownOnline(RealTime.deltaTime);
            CountDownloadGift();
            // Everything in this block is throttled to about once per second because
            // nextShowTipsTime is pushed one second ahead further down in this same pass.
            if (Time.time > nextShowTipsTime)
            {
                //------更新每个按钮的和Common表中的开启字段.
                UpdateButtonByOpenState();
                //新充值 VP奖励
                if ((!btn_Recharge.gameObject.activeSelf && Singleton<RechangeAddMode>.Instance.isOpenRecharge) || (btn_Recharge.gameObject.activeSelf && !Singleton<RechangeAddMode>.Instance.isOpenRecharge))
                {
                    // The condition above is true only when the button's active state disagrees
                    // with isOpenRecharge; passing !isOpenRecharge as the third argument shows the
                    // button when the feature opens and removes it when it closes.
                    modifyButtonList(true, btn_Recharge, !Singleton<RechangeAddMode>.Instance.isOpenRecharge, true);
                    // The PlayerPrefs key is the player Id joined with the button name, so the
                    // auto-popup fires once per player on each device.
                    if (btn_Recharge.gameObject.activeSelf && Singleton<RechangeAddMode>.Instance.isOpenRecharge && PlayerPrefs.GetInt(MeVo.instance.Id + "btn_Recharge", 0) == 0)
                    {
                        Singleton<WaitingView>.Instance.CloseView();
                        // The flag is written and saved before the view opens, so a failure later
                        // in this branch cannot make the popup repeat on the next pass.
                        PlayerPrefs.SetInt(MeVo.instance.Id + "btn_Recharge", 1);
                        PlayerPrefs.Save();
                        // The view only auto-opens when no other view is open and the player is on
                        // a wild map; otherwise the flag is still consumed and the popup is
                        // skipped for good.
                        if (ViewManager.hasOpen == false && MapParser.Instance.IsWildMap)
                        {
                            if (!Singleton<MainBottomRightView>.Instance.btnHide.value)
                            {
                                // When the bottom-right hide toggle is off, that panel is reset
                                // before the panel is shown and the recharge view tweens in.
                                Singleton<MainBottomRightView>.Instance.reset();
                            }
                            OnShow(null);
                            Singleton<RechangeAddView>.Instance.TweenOpenView();
                            // The auto-opened view closes itself after 15 seconds through
                            // vp_Timer.
                            vp_Timer.In(15, Singleton<RechangeAddView>.Instance.AutoCloseView);
                        }
                    }
                }
                // Same mismatch-and-sync pattern as the recharge button, driven by IsOpenZeroGift.
                if ((!btn_zeroGift.gameObject.activeSelf && Singleton<ZeroGiftMode>.Instance.IsOpenZeroGift) || (btn_zeroGift.gameObject.activeSelf && !Singleton<ZeroGiftMode>.Instance.IsOpenZeroGift))
                {
                    modifyButtonList(true, btn_zeroGift, !Singleton<ZeroGiftMode>.Instance.IsOpenZeroGift, true);
                    // Uses its own PlayerPrefs key, so the zero-gift popup is tracked apart from
                    // the recharge popup.
                    if (btn_zeroGift.gameObject.activeSelf && Singleton<ZeroGiftMode>.Instance.IsOpenZeroGift && PlayerPrefs.GetInt(MeVo.instance.Id + "btn_zeroGift", 0) == 0)
                    {
                        Singleton<WaitingView>.Instance.CloseView();
                        PlayerPrefs.SetInt(MeVo.instance.Id + "btn_zeroGift", 1);
                        PlayerPrefs.Save();
                        if (ViewManager.hasOpen == false && MapParser.Instance.IsWildMap)
                        {
                            if (!Singleton<MainBottomRightView>.Instance.btnHide.value)
                            {
                                Singleton<MainBottomRightView>.Instance.reset();
                            }
                            OnShow(null);
                            Singleton<ZeroGiftView>.Instance.TweenOpenView();
                            vp_Timer.In(15, Singleton<ZeroGiftView>.Instance.AutoCloseView);
                        }
                    }
                }
                resetFirstPayName();
                // In TW_CHECK function mode the investment button is forced active on every pass,
                // whatever else hides it.
                if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                {
                    btnTouZi.SetActive(true);
                }
                // The fortune-cat button has three cases. While a lucky record exists and its
                // endTime is still ahead of server time, it is shown. Otherwise it is removed when
                // IsOpenGold is false and shown when it is true. Every case also requires open
                // state 389 to pass.
                if (Singleton<FortunecatMode>.Instance.pLuckyVo != null && SystemData.ServerTime.Instance.Timestamp < (long)Singleton<FortunecatMode>.Instance.pLuckyVo.endTime)
                {
                    if (OpenLevelLimitManager.CheckOpenState(389) && !btn_Fortunecat.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_Fortunecat, false);
                    }
                }
                else if (!Singleton<FortunecatMode>.Instance.IsOpenGold)
                {
                    if (OpenLevelLimitManager.CheckOpenState(389) && btn_Fortunecat.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_Fortunecat, true);
                    }
                }
                else if (OpenLevelLimitManager.CheckOpenState(389) && !btn_Fortunecat.gameObject.activeSelf)
                {
                    modifyButtonList(true, btn_Fortunecat, false);
                }
                // Setting this after the popup and button sync means those steps run at most once
                // per second.
                nextShowTipsTime = Time.time + 1f;
                NGUITools.SetActive(hhhd_InvestPlan, Singleton<InvestPlanMode>.Instance.ShowTips);
                NGUITools.SetActive(hhhd_qiri, Singleton<GiftSevenDayMode>.Instance.ShowTips);
                // The zero-gift dot lights for either of two module flags, so it can show before
                // the button's own state changes.
                NGUITools.SetActive(hhhd_zeroGift, Singleton<ZeroGiftMode>.Instance.IsShowMainHHHD || Singleton<ZeroGiftMode>.Instance.IsFirstShowHHHD);
                NGUITools.SetActive(hhhd_roulette, Singleton<GiftLuckyRouletteMode>.Instance.ShowTips);
                NGUITools.SetActive(hhhd_mouthCard, Singleton<InvestPlanMode>.Instance.MouthCardTips);
                NGUITools.SetActive(hhd_Shouchong, Singleton<MallMode>.Instance.ShowTips);          //关卡优惠
                // The welfare dot is the OR of three pairs, each needing both the button and its
                // own dot to be active. Those dots are set further down (seven-day, login reward,
                // surprise chest), so this reads their values from the previous pass and can lag
                // by about a second.
                NGUITools.SetActive(HHHD_btnWelfare, btnSevenDay.gameObject.activeSelf && hhd_SevenDay.gameObject.activeSelf || btnLoginReward.gameObject.activeSelf && hhd_LoginReward.gameObject.activeSelf || btn_surpriseChset.gameObject.activeSelf && hhhd_surpriseChest.gameObject.activeSelf);
                // Below level 10 these three dots are not touched at all and keep whatever state
                // they last had.
                if (MeVo.instance.Level >= 10)
                {
                    NGUITools.SetActive(hhhd_Sign, Singleton<LoginAwardMode>.Instance.ShowTips); //签到奖励
                    // The welfare dot combines several ActivityMode flags, the online-reward flag
                    // _showOnlineHit, sign-in tips and CheckLoginTips.
                    NGUITools.SetActive(hhd_LoginReward, Singleton<ActivityMode>.Instance.LevelTips || _showOnlineHit || Singleton<ActivityMode>.Instance.ZhanliTips || Singleton<ActivityMode>.Instance.ReturnTips || Singleton<LoginAwardMode>.Instance.ShowTips || Singleton<ActivityMode>.Instance.CheckLoginTips());   //福利
                    NGUITools.SetActive(hhd_SevenDay, Singleton<ActivityMode>.Instance.LoginTips);    //七天登录
                }
                if (MeVo.instance.Level >= 15)
                {
                    // From level 15 the treasure-pavilion dot also requires open state 11.
                    NGUITools.SetActive(hhd_cangbaoge, Singleton<LuckDrawMode>.Instance.ShowTips && OpenLevelLimitManager.CheckOpenState(11));     //藏宝阁
                }
                // While isfirstBtn_Recharge is set, the recharge dot follows the button alone;
                // after that it also needs RechangeAddMode.isShowHHHd.
                if (isfirstBtn_Recharge)
                {
                    NGUITools.SetActive(hhhd_btn_Recharge, btn_Recharge.gameObject.activeSelf);
                }
                else
                {
                    NGUITools.SetActive(hhhd_btn_Recharge, btn_Recharge.gameObject.activeSelf && Singleton<RechangeAddMode>.Instance.isShowHHHd);
                }
                // btnBackMaterials is null-checked here and in the entry-dot expression below; the
                // other buttons are dereferenced without a check.
                NGUITools.SetActive(hhhd_Back, btnBackMaterials != null && btnBackMaterials.gameObject.activeSelf && Singleton<GoodsSendMode>.Instance.IsShowBackTips());    //找回材料
                NGUITools.SetActive(hhhd_loginReward, btnLoginGift.gameObject.activeSelf && Singleton<ActivityMode>.Instance.CanGetLoginReward());

                //卜卦
                NGUITools.SetActive(hhhd_divination, Singleton<DivinationMode>.Instance.ShowTips);
                // The push-goods dot mirrors the isClickPushGoods field instead of a module flag.
                NGUITools.SetActive(hhhd_PushGoods, isClickPushGoods);

                //转生
                NGUITools.SetActive(hhhd_roleReborn, btn_roleReborn.gameObject.activeInHierarchy && Singleton<RoleRebornMode>.Instance.ShowReborenTips);
                //客服红点
                NGUITools.SetActive(hhhd_KFHD, Singleton<RankMode>.Instance.ShowRankTips);

                NGUITools.SetActive(hhhd_hook, Singleton<OffHookMode>.Instance.ShowTips);
                //历练
                hhhd_lilian.SetActive(Singleton<ExperienceMode>.Instance.IsShowTips || Singleton<ExperienceMode>.Instance.isshowFindBackTips || Singleton<ExperienceMode>.Instance.IsShowStoneTips);
                //神秘宝箱
                NGUITools.SetActive(hhhd_surpriseChest, true);
                NGUITools.SetActive(hhhd_surpriseChest, Singleton<SurpriseChestMode>.Instance.CanOpen);
                // The wild-boss part of this dot is suppressed once isOnClick is set, while the
                // hell-boss tips can still light it.
                NGUITools.SetActive(hhhd_btn_dungeonBoss, (Singleton<WildBossMode>.Instance.ShowTips && !Singleton<WildBossMode>.Instance.isOnClick) || Singleton<HellBossMode>.Instance.ShowTips);

                //养成材料副本
                NGUITools.SetActive(hhhd_copyMain, Singleton<CopyPointMode>.Instance.ShowMaterialHHHd || Singleton<DailyDungeonMode>.Instance.ShowRemainExpTips || Singleton<DailyDungeonMode>.Instance.ShowRemainGoldTips || Singleton<Com.Game.Module.TeamCopy.TeamCopyMode>.Instance.ShowTeamCopyTips || Singleton<Com.Game.Module.FiveRefine.FiveRefineMode>.Instance.ShowFiveRefineTips);

                NGUITools.SetActive(hhhd_btn_giftrecharge, Singleton<GitCornucopiaMode>.Instance.ShowGitRechargeHHHd);
                NGUITools.SetActive(hhhd_btn_giftcornucopia, Singleton<GitCornucopiaMode>.Instance.ShowGitCornucopiaHHHd);
                //每日礼包
                NGUITools.SetActive(hhhd_dailygift, Singleton<DaysGiftMode>.Instance.IsShowRedPoint && !Singleton<DaysGiftMode>.Instance.IsOpenedView);
                NGUITools.SetActive(hhhd_btn_GodTree, Singleton<GodTreeMode>.Instance.ShowTips);

                // The lord-treasure dot is switched off on every pass.
                NGUITools.SetActive(hhhd_btn_LordTreasure, false);

                //节日庆典
                NGUITools.SetActive(hhhd_btn_HolidayCelebrations, btn_HolidayCelebrations.gameObject.activeSelf && Singleton<HolidayCelebrationsMode>.Instance.ShowTips);

                //百元礼包
                NGUITools.SetActive(hhhd_hundred, !Singleton<ActivityMode>.Instance.isGetHundred && PlayerPrefs.GetInt(MeVo.instance.Id + "ShowHundredTips", 0) == 0);

                //新版投资计划
                NGUITools.SetActive(hhhd_btn_Newtouzi, Singleton<InvestPlanMode>.Instance.InvestPlanTips);

                //荣誉
                NGUITools.SetActive(hhhd_beibao, Singleton<FameModel>.Instance.ShowTips);

                //天赋
                NGUITools.SetActive(hhhd_muse, Singleton<MuseMode>.Instance.ShowTips);

                //寻宝大厅
                NGUITools.SetActive(hhhd_TreasureBag, Singleton<TreasureBagMode>.Instance.ShowTips);

                NGUITools.SetActive(hhhd_btn_twelveHolyWar, Singleton<TwelveHolyWarMode>.Instance.ShowTips);
                NGUITools.SetActive(hhhd_Fortunecat, Singleton<FortunecatMode>.Instance.isFirstOpen);

                //入口是否显示
                NGUITools.SetActive(hhhd_btnShow, Singleton<GiftSevenDayMode>.Instance.ShowTips
                    || (btnLoginReward.gameObject.activeSelf && Singleton<LoginAwardMode>.Instance.ShowTips)    //登录奖励
                    || (btnBackMaterials != null && btnBackMaterials.gameObject.activeSelf && Singleton<GoodsSendMode>.Instance.IsShowBackTips())    //找回材料
                    || (Singleton<OffHookMode>.Instance.ShowTips || Singleton<DivinationMode>.Instance.ShowTips)//离线挂机
                    || (btn_roleReborn.gameObject.activeInHierarchy && Singleton<RoleRebornMode>.Instance.ShowReborenTips)  //转生
                    || Singleton<RankMode>.Instance.ShowRankTips || Singleton<OffHookMode>.Instance.ShowTips || Singleton<OffHookMode>.Instance.ShowTips || Singleton<SurpriseChestMode>.Instance.CanOpen // 神秘
                    || Singleton<GitCornucopiaMode>.Instance.ShowGitRechargeHHHd || Singleton<GitCornucopiaMode>.Instance.ShowGitCornucopiaHHHd
                    || Singleton<GodTreeMode>.Instance.ShowTips || Singleton<HolidayCelebrationsMode>.Instance.ShowTips || Singleton<InvestPlanMode>.Instance.InvestPlanTips//节日庆典
                    || Singleton<TwelveHolyWarMode>.Instance.ShowTips);//十二圣战

                // The timer helpers below run only inside the one-second gate, so their labels
                // change at most once a second.
                ShowIsCrossDay();
                ShowFirstPayEffect();
                ShowWeddingTime();
                ShowGuildslayTime();
                ShowLimitTimeChallengeTime();

                ShowElfEffect();
                ShowSkyItemTime();
                ShowGoodsLimitsShopTime();
                ShowConvoyTime();
                GuildTreasureTime();
                ShowGiftLotteryTime();
                ShowGodTreeTime();
                ShowTreasureBagTime();
                ShowLordTreasureTime();
                ShowJdFinalsTime();
                ShowTaoBaoSpecialTime();
                godnessLightEndTime();

                ShowTwelveHolyWarTime();
                ShowCampKitchenDoubleTime();
            }
            // The exit button is evaluated every frame and is hidden during story playback even
            // when showExit is set.
            btnExit.SetActive(showExit && !com.game.module.map.MapMode.InStory);
        }
        /// <summary>
        /// Only refreshed while the button is active; the remaining seconds are ActivityTime minus
        /// server time, so 90 seconds left reaches GetTimeMmss as 90, and an expired time clears
        /// the label.
        /// </summary>
        private void ShowTwelveHolyWarTime()
        {
            if (btn_twelveHolyWar.gameObject.activeSelf)
            {
                if (Singleton<TwelveHolyWarMode>.Instance.ActivityTime >= SystemData.ServerTime.Instance.Timestamp)
                {
                    lab_twelveHolyWarTime.text = TimeUtil.GetTimeMmss(Singleton<TwelveHolyWarMode>.Instance.ActivityTime - SystemData.ServerTime.Instance.Timestamp);
                }
                else
                {
                    lab_twelveHolyWarTime.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Same pattern as the twelve-holy-war timer, driven by CampMode.CampKitchenDoubleTime
        /// against server time.
        /// </summary>
        private void ShowCampKitchenDoubleTime()
        {
            if (btn_CampKitchenDouble.gameObject.activeSelf)
            {
                if (Singleton<CampMode>.Instance.CampKitchenDoubleTime >= SystemData.ServerTime.Instance.Timestamp)
                {
                    CampKitchenDoubleTime.text = TimeUtil.GetTimeMmss(Singleton<CampMode>.Instance.CampKitchenDoubleTime - SystemData.ServerTime.Instance.Timestamp);
                }
                else
                {
                    CampKitchenDoubleTime.text = string.Empty;
                }
            }
        }

        private void ShowTaoBaoSpecialTime()
        {
            if (btn_cangbaoge.gameObject.activeSelf)
            {
                if (Singleton<LuckDrawMode>.Instance.specialPriceCd >= SystemData.ServerTime.Instance.Timestamp)
                {
                    // The int cast applies to specialPriceCd before the subtraction, and the
                    // difference is formatted as hours, minutes and seconds.
                    lab_cangbaoge.text = TimeUtil.GetTimeHhmmss((int)Singleton<LuckDrawMode>.Instance.specialPriceCd - SystemData.ServerTime.Instance.Timestamp);
                }
                else
                {
                    lab_cangbaoge.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Only the day-of-month of the stored login time is compared with the server date; when
        /// they differ, loginTime moves to now, so the reset fires once per day change.
        /// </summary>
        private void ShowIsCrossDay()
        {
            var time = TimeUtil.GetTime(Singleton<MapControl>.Instance.loginTime);
            var cross = time.Day != TimeUtil.GetServerDateTime().Day;
            if (cross)
            {
                Singleton<MapControl>.Instance.loginTime = SystemData.ServerTime.Instance.Timestamp;
                //找回boss
                Singleton<HellBossMode>.Instance.firstShowTips = true;
            }
        }

        private void ShowJdFinalsTime()
        {
            // This countdown is measured against realtimeSinceStartup, not server time, and is
            // clamped at zero so a passed time shows as zero rather than a negative value.
            if (Singleton<JobDuelMode>.Instance.MyVsData != null)
            {
                int val = (int)(Singleton<JobDuelMode>.Instance.MyVsTime - UnityEngine.Time.realtimeSinceStartup);
                if (val <= 0) val = 0;
                // State 1 and state 2 add different localized prefixes; any other state clears the
                // label, and with no MyVsData the label is left as it was.
                if (Singleton<JobDuelMode>.Instance.MyVsData.state == 1)
                {
                    this.jdFinalsTime.text = LanguageManager.GetWord("JobDuelResultView_200") + TimeUtil.GetTimeMmss(val);
                }
                else if (Singleton<JobDuelMode>.Instance.MyVsData.state == 2)
                {
                    this.jdFinalsTime.text = LanguageManager.GetWord("JobDuelResultView_300") + TimeUtil.GetTimeMmss(val);
                }
                else
                {
                    this.jdFinalsTime.text = string.Empty;
                }
            }
        }

        private void ShowLordTreasureTime()
        {
            if (Singleton<LordTreasureMode>.Instance.IsOpen)
            {
                var val = Singleton<LordTreasureMode>.Instance.timeExpire - SystemData.ServerTime.Instance.Timestamp;
                // A remaining time above 99 hours (356400 seconds) leaves the label empty; for
                // example 400000 seconds shows nothing, while 3661 seconds is formatted.
                if (val > 99 * 60 * 60)
                {
                    this.LordTreasureGodTreeTime.text = string.Empty;
                    return;
                }
                // A passed expiry is clamped to zero, so the label shows zero until the module
                // closes the activity.
                if (val <= 0) val = 0;
                LordTreasureGodTreeTime.text = TimeUtil.GetTimeHhmmss(val);
            }
            else if (btn_LordTreasure.gameObject.activeSelf)
            {
                // When the activity is closed but the button is still up, it is removed through
                // modifyButtonList.
                modifyButtonList(true, btn_LordTreasure, true);
            }
        }

        private void ShowTreasureBagTime()
        {
            // info is checked for null before its expire field is read; otherwise this follows the
            // same 99-hour cap, zero clamp and removal as the lord-treasure timer.
            if (Singleton<TreasureBagMode>.Instance.info != null && Singleton<TreasureBagMode>.Instance.IsOpen)
            {
                var val = (int)(Singleton<TreasureBagMode>.Instance.info.expire - SystemData.ServerTime.Instance.Timestamp);
                if (val > 99 * 60 * 60)
                {
                    this.TreasureBagTime.text = string.Empty;
                    return;
                }
                if (val <= 0) val = 0;
                TreasureBagTime.text = TimeUtil.GetTimeHhmmss(val);
            }
            else if (btnTreasureBag.gameObject.activeSelf)
            {
                modifyButtonList(true, btnTreasureBag, true);
            }
        }

        private void ShowGodTreeTime()
        {
            // Same cap, clamp and removal pattern, using activityOverTime against server time.
            if (Singleton<GodTreeMode>.Instance.ShowGodTree)
            {
                var val = Singleton<GodTreeMode>.Instance.activityOverTime - SystemData.ServerTime.Instance.Timestamp;
                if (val > 99 * 60 * 60)
                {
                    this.GodTreeTime.text = string.Empty;
                    return;
                }
                if (val <= 0) val = 0;
                GodTreeTime.text = TimeUtil.GetTimeHhmmss(val);
            }
            else if (btn_GodTree.gameObject.activeSelf)
            {
                modifyButtonList(true, btn_GodTree, true);
            }
        }

        private void ShowGiftLotteryTime()
        {
            if (Singleton<GiftLotteryMode>.Instance.ShowGiftLottery)
            {
                // Same pattern, reading expire from GiftLotteryBasicInfoMsg and cast to int.
                int val = (int)(Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfoMsg.expire - SystemData.ServerTime.Instance.Timestamp);
                if (val > 99 * 60 * 60)
                {
                    GiftLotteryTime.text = string.Empty;
                    return;
                }
                if (val <= 0) val = 0;
                GiftLotteryTime.text = TimeUtil.GetTimeHhmmss(val);
            }
            else if (btn_GiftLottery.gameObject.activeSelf)
            {
                modifyButtonList(true, btn_GiftLottery, true);
            }
        }

        private void ShowConvoyTime()
        {
            // The convoy Timer is compared with realtimeSinceStartup; when double mode is off, the
            // label is not cleared here.
            if (Singleton<ConvoyMode>.Instance.IsDouble)
            {
                var val = (int)(Singleton<ConvoyMode>.Instance.Timer - UnityEngine.Time.realtimeSinceStartup);
                if (val <= 0) val = 0;
                this.ConvoyTime.text = TimeUtil.GetTimeMmss(val);
            }
        }

        private void ShowSkyItemTime()
        {
            // Same realtimeSinceStartup countdown for the sky-drop event, clamped at zero, with
            // the label left untouched while the event is closed.
            if (Singleton<ResourceFightMode>.Instance.IsSkyDropItemOpen)
            {
                var val = (int)(Singleton<ResourceFightMode>.Instance.Timer - UnityEngine.Time.realtimeSinceStartup);
                if (val <= 0) val = 0;
                this.skyDropItemTime.text = TimeUtil.GetTimeMmss(val);
            }
        }
    }
}
