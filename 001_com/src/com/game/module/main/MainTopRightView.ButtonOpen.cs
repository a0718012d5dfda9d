/*
 * Holds the top-right main-screen buttons' click handlers and the logic that decides which of
 * those buttons are shown. Most handlers close every open view and then open one target view; a
 * few also write a per-player PlayerPrefs flag so that something happens only once per account on
 * this device. InitButtonOpen builds the full top-button list, adds or hides buttons whose
 * features may be off, records level thresholds in levelLimit, and then runs
 * UpdateButtonOpenStatus. UpdateButtonByOpenState is the repeated refresh. For each button it
 * compares the button's current active state with a condition read from a mode singleton, and it
 * calls modifyButtonList only when the two disagree.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using com.game.data;
using Com.Game.Module.GoodsSend;
using Com.Game.Module.Role;
using Com.Game.Utils;
using System.Linq;
using Assets.Scripts.com.game.module.Divination;
using Assets.Scripts.com.game.module.GodnessLight;
using Assets.Scripts.com.game.module.Map;
using Com.Game;
using Com.Game.Module.Copy;
using Com.Game.Module.Halidom;
using Com.Game.Module.LordTreasure;
using com.game.module.TwelveHolyWar;
using Com.Game.Module.Lottery;
using com.game.module.test;
using com.game.module.map;
using com.game.module.InvestPlan;
using com.game.module.marry;
using com.game.module.TreasureBag;
using com.game.module.surpriseChest;
using Com.Game.Module.TopList;
using com.game.module.muse;
using Com.Game.Module.Activity;
using com.game.module.Fortunecat;
using com.game.module.siege;
using com.game.module.Mall;
using com.game.module.Activity;
using Com.Game.Module.DaysGift;
using com.game.module.GitCornucopia;
using com.game.module.GiftLuckyRoulette;
using com.game.module.Experience;
using com.game.module.HolidayCelebrations;
using com.game.module.ShenBing;
using Com.Game.Module.Dancer;
using com.game.module.Spellbook;
using com.game.module.SystemData;
using Com.Game.Module.Waiting;

namespace com.game.module.main
{
    public partial class MainTopRightView : BaseView<MainTopRightView>
    {
        /// <summary>
        /// Returns at once when Welfare is unset. Otherwise it hides the object only if it is
        /// active itself, so calling this again has no further effect.
        /// </summary>
        public void resetWelfare()
        {
            if (Welfare == null)
                return;
            if (Instance.Welfare.activeSelf)
                Welfare.SetActive(false);

        }

        /// <summary>
        /// Moves the player to a fixed map through MapMode.changeScene, with literal values for
        /// every other argument.
        /// </summary>
        private void OnCampKitchenDouble(GameObject go)
        {
            var mapId = 60010U; // 战地厨房的营地采集传送地图ID
            MapMode.Instance.changeScene(mapId, false, 0f, 0f, 0U, null);
        }

        private void MouthCardOnClick(GameObject go)
        {
            MouthCardView.Instance.OpenView();  
        }

        private void LoveCopyOnClick(GameObject go)
        {
            MarryLifeView.Instance.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_Copy);
        }

        private void TreasureBagOnClick(GameObject go)
        {
            TreasureBagView.Instance.OpenView();  
        }

        private void SurpriseOnClick(GameObject go)
        {
            // The view is opened first, and then SurpriseChestMode is asked for its info.
            SurpriseChestView.Instance.OpenView();
            SurpriseChestMode.Instance.GetInfo();
        }

        /// <summary>
        /// The bool parameter is not read. All other views are closed so that the ranking view
        /// opens alone.
        /// </summary>
        private void RankOnClick(GameObject go, bool state)
        {
            ViewManager.CloseAllView(false);
            TopListView.Instance.OpenView();
        }

        private void MuseOnClick(GameObject go)
        {
            MuseView.Instance.OpenView(MuseView.OpenType.Muse, string.Empty);
            MuseMode.Instance.RefreshState();
        }

        /// <summary>
        /// The flag key is the player id with a suffix appended, so id 123 gives
        /// "123ShowHundredTips". It is written and saved only while it still reads 0, so each
        /// player on this device triggers the save once.
        /// </summary>
        private void HundredOnClock(GameObject go)
        {
            HundredGiftView.Instance.OpenView();
            if (PlayerPrefs.GetInt(MeVo.instance.Id + "ShowHundredTips", 0) == 0)
            {
                PlayerPrefs.SetInt(MeVo.instance.Id + "ShowHundredTips", 1);
                PlayerPrefs.Save();
            }
        }

        private void FortunecatOnClock(GameObject go)
        {
            Fortunecatview.Instance.OpenView(SubType.Gold);
        }

        private void BagOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            GoodsView.Instance.OpenView(GoodsMode.BagCategory.Item);
        }

        private void MapOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            MapView.Instance.OpenView();
        }

        /// <summary>
        /// A guildId of 0 means the player has no guild. In that case a message is shown and the
        /// siege view is not opened.
        /// </summary>
        private void SiegeOnClick(GameObject go)
        {
            if (MeVo.instance.guildId == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MainTopRightView_700"), MessageManager.ShowType.NORMAL);
                return;
            }
            SiegeReadyView.Instance.OpenView();
        }

        /// <summary>
        /// Reopens the copy the player last fought in. It reads the local var "last_fight_copyid",
        /// which defaults to 0.
        /// </summary>
        private void CopyOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            var CopyID = (uint)LocalVarManager.GetInt("last_fight_copyid", 0, false);
            // A stored value of 0 means no copy was recorded, so the story copy type opens
            // instead. A stored 1005 would call RunAndOpenCopy(1005u, false).
            if (CopyID == 0)
                CopyControl.Instance.RunAndOpenCopy(CopyType.Story);
            else
                CopyControl.Instance.RunAndOpenCopy(CopyID, false);
        }

        /// <summary>
        /// When the clicked button has a child named "effect", ShowFirstActEffect is called with
        /// false for that button before the mall opens on its limited-shop tab.
        /// </summary>
        private void ShangChengOnClick(GameObject go)
        {
            GameObject effect = NGUITools.FindChild(go, "effect");
            if (effect != null)
            {
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            }
            ViewManager.CloseAllView(false);
            MallShopView.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.LIMIT_SHOP);
        }

        private void LilianOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            ExperienceView.Instance.OpenView(ExperienceViewType.Stone);
        }

        /// <summary>
        /// Uses the same child "effect" check as ShangChengOnClick before opening the login gift
        /// view.
        /// </summary>
        private void loginOnClick(GameObject go)
        {
            GameObject effect = NGUITools.FindChild(go, "effect");
            if (effect != null)
            {
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            }
            LoginGiftView.Instance.OpenView();
        }

        private void resetDi()
        {
        }

        private void godnessLightOnClick(GameObject go)
        {
            GodnessLightMainCityView.Instance.OpenView();
        }

        /// <summary>
        /// 初始化想开的按钮和开启等级
        /// </summary>
        private void InitButtonOpen()
        {
            // All three lists and both dictionaries below are created anew on every call, so a
            // repeat call discards earlier contents. Buttons enter _allButtonsTop in the order
            // written in this initializer.
            _openedButtonsRight = new List<Button>();
            _openedButtonsTop = new List<Button>();
            _allButtonsTop = new List<Button>
        {
            btn_GoodsLimitsShop,
            btn_dungeonBoss, 
            btn_copyMain,
            btn_hook,
            btnWelfare,

            btn_muse,
            btn_Divination,
            btnKFHD,
            btn_Qiri,
            btn_Recharge,
            btn_Newtouzi,
            btn_mouthCard,
            btn_download,
            btnShouChong,

            btnChongzhi,
            btnShangCheng,
            btn_cangbaoge,
            btnTouZi,
            btn_DailyGift,
            
            btn_roulette,
            btnLoginReward,
            btn_surpriseChset,
            btnSign,
            btn_roleReborn,
            btnCopy,
            btnTreasureBag,
            btnSevenDay,

            btn_hundred,
            btn_Fortunecat,

            btn_GuildTreasure,
            btn_GodTree,
            btn_LordTreasure,
            btn_GiftLottery,
            btn_LimitTimeChallenge,
            btn_HolidayCelebrations,
            btn_LevelCard,
            btn_zeroGift,
            btn_halidomActive,
            btn_ShenBingActive,
            btn_DancerActive,
            btn_SpellbookActive,
            btn_act_guildRift,
            btn_jobduel,
            btn_jdbet,
            btn_jdFinals,
            btn_twelveHolyWar,
            btn_CampKitchenDouble,
            
        };

            int Shengshixunlian_Shenyi = GoodsSendMode.Instance.getCanGetGoods(GoodsSendType.wing);
            int Shengshixunlian_Shizhuang = GoodsSendMode.Instance.getCanGetGoods(GoodsSendType.fashion);
            int Shengshixunlian_Zuoqikezuanshi = GoodsSendMode.Instance.getCanGetGoods(GoodsSendType.mount);
            // The back-materials button joins the top list only when GoodsSendMode says to show
            // it. Otherwise it is hidden and never added, so later passes over _allButtonsTop
            // never include it.
            if (GoodsSendMode.Instance.IsShowMainViewBackMaterailsBtn())
            {
                _allButtonsTop.Add(btnBackMaterials);
            }
            else
            {
                btnBackMaterials.SetActive(false);
            }
            
            // Divination is already in _allButtonsTop. Here it is only switched on or off: it
            // shows when its function is unlocked and the mode is not closed.
            if (OpenLevelLimitManager.CheckOpenState((int)FunctionOpenConst.DIVINATION, false) && !DivinationMode.Instance.IsClose)
            {
                btn_Divination.SetActive(true);
            }
            else
            {
                btn_Divination.SetActive(false);
            }
            

            // The daily gift button is hidden when the function is locked, when the activity is
            // not open, or when the gifts are cleared. When all of its conditions pass, its active
            // state is left as it was.
            if (OpenLevelLimitManager.CheckOpenState((int)FunctionOpenConst.DAILYGIFT, false) && GameConfig.isFuncOpen((int)FunctionOpenConst.DAILYGIFT))
            {
                if (!DaysGiftMode.Instance.IsActivityOpen || DaysGiftMode.Instance.IsGiftClear)
                {
                    btn_DailyGift.SetActive(false);
                }
            }
            else
            {
                btn_DailyGift.SetActive(false);
            }
            // The cornucopia button enters the list only when the mode is open and the ZERO_GIFT
            // function is unlocked. Otherwise it is hidden.
            if (GitCornucopiaMode.Instance.IsOpen &&
                OpenLevelLimitManager.CheckOpenState((int) FunctionOpenConst.ZERO_GIFT, false))
            {
                _allButtonsTop.Add(btn_giftcornucopia);
            }
            else
            {
                btn_giftcornucopia.SetActive(false);
            }
            if (GitCornucopiaMode.Instance.IsRechargeOpen &&
                OpenLevelLimitManager.CheckOpenState((int) FunctionOpenConst.ZERO_YUAN_GIFT, false))
            {
                // The label is chosen from the first entry of m_RechargeInfo.list, so that list
                // must hold at least one entry whenever IsRechargeOpen is true. A type of 1 uses
                // word 800, and any other type uses word 900.
                if (GitCornucopiaMode.Instance.m_RechargeInfo.list[0].type == 1)
                {
                    btn_giftrecharge.label.text = LanguageManager.GetWord("MainTopRightView_800");
                }
                else
                {
                    btn_giftrecharge.label.text = LanguageManager.GetWord("MainTopRightView_900");
                }
                _allButtonsTop.Add(btn_giftrecharge);
            }
            else
            {
                btn_giftrecharge.SetActive(false);
            }
            _buttonGuideRelation = new Dictionary<Button, int>();


            // levelLimit maps each button to the level that opens it. Most values come from
            // OpenLevelLimitManager, the back-materials button is fixed at 15, and the hook level
            // comes from a SysGuideLimitVo record, or 0 when none exists. Dictionary.Add throws on
            // a repeated key, so each button may appear only once.
            levelLimit = new Dictionary<Button, int>();
            levelLimit.Add(btnSign, OpenLevelLimitManager.GetOpenLevel((int)FunctionOpenConst.EVERYDAYLOGIN));
            levelLimit.Add(btn_surpriseChset, OpenLevelLimitManager.GetOpenLevel((int)FunctionOpenConst.SURPRISECHEST));
            levelLimit.Add(btnBackMaterials, 15);
            levelLimit.Add(btn_dungeonBoss, OpenLevelLimitManager.GetOpenLevel((int)FunctionOpenConst.DungeonBOSS));
            SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)FunctionOpenConst.GuaJi);
            levelLimit.Add(btn_hook, vo != null ? vo.lvl : 0);
            levelLimit.Add(btn_copyMain, OpenLevelLimitManager.GetOpenLevel((int)FunctionOpenConst.WILD_COPY));
            levelLimit.Add(btn_muse, OpenLevelLimitManager.GetOpenLevel((int)FunctionOpenConst.MUSE));
            // The status update runs twice, first with true and then with false as the first
            // argument. It must come after the lists and levelLimit above are filled.
            UpdateButtonOpenStatus(true, null , true);
            UpdateButtonOpenStatus(false, null, true);
            // The push-goods button is always hidden at the end of initialization.
            btnPushGoods.SetActive(false);
        }

        /// <summary>
        /// Each block below follows the same rule. modifyButtonList(true, button) is called when a
        /// button should show but is inactive, and modifyButtonList(true, button, true) is called
        /// when it should hide but is active. Calling this repeatedly therefore changes nothing
        /// unless a condition has flipped.
        /// </summary>
        public void UpdateButtonByOpenState()
        {
            List<int> access = new List<int>();
            // Each key of openCheckList is passed to CheckOpenState, and the mapped button is
            // shown or hidden to match the result.
            foreach (int level in openCheckList.Keys)
            {
                bool open = OpenLevelLimitManager.CheckOpenState(level);
                if (open)
                {
                    access.Add(level);
                    if (!openCheckList[level].gameObject.activeSelf)
                    {
                        modifyButtonList(true, openCheckList[level]);
                    }

                }
                else
                {
                    if (openCheckList[level].gameObject.activeSelf)
                    {
                        modifyButtonList(true, openCheckList[level], true);
                    }
                }
            }
            // curStarus caches the last first-pay status seen, so this block does work only when
            // MallMode's status has changed since the previous call.
            if (curStarus != MallMode.Instance.firstPayStatus)
            {
                curStarus = MallMode.Instance.firstPayStatus;

                // Until the first-pay reward is taken (HASGET), the first-charge button shows and
                // the recharge button hides. After that the two swap.
                if (MallMode.Instance.firstPayStatus != MallMode.FirstPayStatus.HASGET)
                {
                    if (!btnShouChong.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btnShouChong);
                    }
                    if (btnChongzhi.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btnChongzhi, true);
                    }
                }
                else
                {
                    if (btnShouChong.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btnShouChong, true);
                    }
                    if (!btnChongzhi.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btnChongzhi);
                    }
                }
            }

            //幸运转盘
            if (btn_roulette != null && GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
            {
                if (GiftLuckyRouletteMode.Instance.ActivityNum > 0 && OpenLevelLimitManager.CheckOpenState((int)FunctionOpenConst.GIFTLUCKYROULETTE, false))
                {
                    if (!btn_roulette.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_roulette);
                    }
                }
                else
                {
                    if (btn_roulette.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_roulette, true);
                    }
                }
            }


            #region 20170901 福利活动
            if (btnWelfare != null)
            {
                // The welfare button depends on four other buttons. It shows while any of them is
                // active, using their states as they stand at this point in the pass.
                if (btn_hook.gameObject.activeSelf || btnSevenDay.gameObject.activeSelf || btnLoginReward.gameObject.activeSelf
                    || btn_surpriseChset.gameObject.activeSelf)
                {
                    if (!btnWelfare.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btnWelfare);
                    }
                }
                else
                {
                    if (btnWelfare.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btnWelfare, true);
                    }
                }
            }
            #endregion
            
            #region 领主密藏
            if (btn_LordTreasure != null)
            {
                // The lord treasure button follows LordTreasureMode.IsOpen directly.
                if (LordTreasureMode.Instance.IsOpen)
                {
                    if (!btn_LordTreasure.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_LordTreasure);
                    }
                }
                else
                {
                    if (btn_LordTreasure.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_LordTreasure, true);
                    }
                }
            }
            #endregion
            if (btnLilian1 != null)
            {
                // This button and the rank button below are set active directly, without going
                // through modifyButtonList.
                btnLilian1.SetActive(ExperienceMode.Instance.IsOpen);
            }
            
            if (btnRank != null)
            {
                btnRank.SetActive(OpenLevelLimitManager.CheckOpenState((int) FunctionOpenConst.Rank));
            }
            if (btn_HolidayCelebrations != null)
            {
                // The holiday button follows HolidayCelebrationsMode.IsOpen.
                if (HolidayCelebrationsMode.Instance.IsOpen)
                {
                    if (!btn_HolidayCelebrations.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_HolidayCelebrations);
                    }
                }
                else
                {
                    if (btn_HolidayCelebrations.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_HolidayCelebrations, true);
                    }
                }
            }
            if (btn_ShenBingActive != null)
            {
                // The button shows while the mode is active, unless SkillOpenView is currently
                // open on the ShenBing skill.
                if (ShenBingMode.Instance.ActiveShenBing &&
                    !(SkillOpenView.Instance.IsOpened && SkillOpenView.Instance.type == SkillOpenView.Skill.ShenBing))
                {
                    if (!btn_ShenBingActive.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_ShenBingActive);
                        // The active-time request is sent only on the pass where the button
                        // changes from hidden to shown.
                        ShenBingControl.Instance.requestWeaponActiveTime();
                    }
                }
                else
                {
                    if (btn_ShenBingActive.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_ShenBingActive, true);
                    }
                }
                // This runs only at level 0 while the button is visible. It refreshes the active
                // time, and isFree chooses between label 1900 with hhhd shown and label 2000 with
                // hhhd hidden.
                if (ShenBingMode.Instance.ShenBinginfo.lvl == 0 &&btn_ShenBingActive.gameObject.activeSelf)
                {
                    ShenBingMode.Instance.UpdateWeaponActiveTime(ShenBingMode.Instance.Activetime);
					if (!ShenBingMode.Instance.isFree)
                    {
                        lab_ShenBingActiveOK.text = LanguageManager.GetWord("ShenBingView_2000");
                        hhhd_ShenBingActive.SetActive(false);
                    }
                    else
                    {
                        lab_ShenBingActiveOK.text = LanguageManager.GetWord("ShenBingView_1900");
                        hhhd_ShenBingActive.SetActive(true);
                    }
                }
                

            }
            
            if (btn_DancerActive != null)
            {
                // Follows the same show, hide and first-show request pattern as ShenBing, but
                // checks the Dancer skill and sends Send_124_12 when the button first shows.
                if (DancerMode.Instance.ActiveShenBing &&
                    !(SkillOpenView.Instance.IsOpened && SkillOpenView.Instance.type == SkillOpenView.Skill.Dancer))
                {
                    if (!btn_DancerActive.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_DancerActive);
                        DancerControl.Instance.Send_124_12();
                    }
                }
                else
                {
                    if (btn_DancerActive.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_DancerActive, true);
                    }
                }
                // Follows the same level-0 label choice as ShenBing, except that the not-free case
                // uses MainActiveThingView_700.
                if (DancerMode.Instance.m_CurDancerAdvanceInfo.lvl == 0 &&btn_DancerActive.gameObject.activeSelf)
                {
                    DancerMode.Instance.UpdateActiveTime(DancerMode.Instance.Activetime);
					if (!DancerMode.Instance.isFree)
                    {
                        lab_DancerActiveOK.text = LanguageManager.GetWord("MainActiveThingView_700");
                        hhhd_DancerActive.SetActive(false);
                    }
                    else
                    {
                        lab_DancerActiveOK.text = LanguageManager.GetWord("ShenBingView_1900");
                        hhhd_DancerActive.SetActive(true);
                    }
                }
            }
            
            
            if (btn_SpellbookActive != null)
            {
                // Follows the same show and hide rule as the blocks above, with no request sent
                // when the button first shows.
                if (SpellbookMode.Instance.ActiveShenBing &&
                    !(SkillOpenView.Instance.IsOpened && SkillOpenView.Instance.type == SkillOpenView.Skill.Book))
                {
                    if (!btn_SpellbookActive.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_SpellbookActive);
                    }
                }
                else
                {
                    if (btn_SpellbookActive.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_SpellbookActive, true);
                    }
                }
                
                // Unlike the two blocks above, this level-0 check does not require the button to
                // be visible. It only toggles hhhd by isFree and leaves the label unchanged.
                if (SpellbookMode.Instance.m_CurSpellbookAdvanceInfo.lvl == 0)
                {
					if (!SpellbookMode.Instance.isFree)
                        hhhd_SpellbookActive.SetActive(false);
                    else
                        hhhd_SpellbookActive.SetActive(true);                    
                }
            }

            if (btn_halidomActive != null)
            {
                // Follows the same rule as ShenBing. The holy active time is requested when the
                // button first shows.
                if (HalidomMode.Instance.ActiveHalidom &&
                    !(SkillOpenView.Instance.IsOpened && SkillOpenView.Instance.type == SkillOpenView.Skill.ShengWu))
                {
                    if (!btn_halidomActive.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_halidomActive);
                        HalidomControl.Instance.requestHolyActiveTime();
                    }
                    
                }
                else
                {
                    if (btn_halidomActive.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_halidomActive, true);
                    }
                }

                if (btn_halidomActive.gameObject.activeSelf)
                {
                    // The ready state needs a non-zero HolyActiveTime that the server time has
                    // reached. An unset time of 0 therefore falls through to the countdown branch.
                    if (ServerTime.Instance.Timestamp >= HalidomMode.Instance.HolyActiveTime &&
                        HalidomMode.Instance.HolyActiveTime != 0)
                    {
                        lab_halidomActiveOK.text = LanguageManager.GetWord("HalidomView_200");
                        hhhd_halidomActive.SetActive(true);
                    }
                    else
                    {
                        hhhd_halidomActive.SetActive(false);
                        // Time remaining is HolyActiveTime minus the server time, and negative
                        // values are clamped to 0. With a time of 1000 and a server time of 940
                        // the result is 60, which is formatted by GetTimeHhmmss. A result of 0
                        // leaves the label empty.
                        var LeftTime = (int) HalidomMode.Instance.HolyActiveTime -
                                       ServerTime.Instance.Timestamp;
                        if (LeftTime < 0)
                            LeftTime = 0;
                        var time = string.Empty;
                        if (LeftTime != 0)
                            time = TimeUtil.GetTimeHhmmss(LeftTime);
                        lab_halidomActiveOK.text = time;
                    }
                }
            }




            if (null != btn_LevelCard)
            {
                // The level card shows only before LEVEL59_Time and only while
                // MallDiscountGoodsMsgList lacks 100158. Its label counts down the seconds left,
                // clamped at 0, so 3600 seconds left is passed as 3600 to GetTimeHhmmss.
                if (ServerTime.Instance.Timestamp < MallMode.Instance.LEVEL59_Time)
                {
                    if (!MallMode.Instance.MallDiscountGoodsMsgList.Contains(100158))
                    {
                        if (!btn_LevelCard.gameObject.activeSelf)
                        {
                            modifyButtonList(true, btn_LevelCard);
                        }
                        //time
                        int leftTime = MallMode.Instance.LEVEL59_Time - ServerTime.Instance.Timestamp;
                        if (leftTime <= 0) leftTime = 0;
                        lab_LevelCardActiveOk.text = TimeUtil.GetTimeHhmmss(leftTime);
                    }
                    else
                    {
                        if (btn_LevelCard.gameObject.activeSelf)
                        {
                            modifyButtonList(true, btn_LevelCard, true);
                            // When the card hides, any MainActiveThingView still open on the
                            // LevelCard type is closed with it.
                            if (MainActiveThingView.Instance.type == MainActiveThingView.Type.LevelCard &&
                                MainActiveThingView.Instance.IsOpened)
                            {
                                MainActiveThingView.Instance.CloseView();
                            }
                        }
                    }
                }
                else
                {
                    if (btn_LevelCard.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_LevelCard, true);
                        // The expired-time branch closes the LevelCard view in the same way as the
                        // branch above.
                        if (MainActiveThingView.Instance.type == MainActiveThingView.Type.LevelCard &&
                            MainActiveThingView.Instance.IsOpened)
                        {
                            MainActiveThingView.Instance.CloseView();
                        }
                    }
                }
            }

            if (btn_Newtouzi != null)
            {
                // The investment button needs three things: the function enabled, not every
                // investment reward collected, and a first payment made.
                if (GameConfig.isFuncOpen((int) FunctionOpenConst.INVESTMENT_PLAN)
                && !InvestPlanMode.Instance.InvestAllGet
                && MallMode.Instance.IsFirstPay)
                {
                    if (!btn_Newtouzi.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_Newtouzi);
                        // The per-player "btn_Newtouzi" flag makes this intro run only the first
                        // time the button appears for an account. The flag is saved before the
                        // popup checks, so it never repeats even if the popup does not open.
                        if (PlayerPrefs.GetInt(MeVo.instance.Id + "btn_Newtouzi", 0) == 0)
                        {
                            WaitingView.Instance.CloseView();
                            PlayerPrefs.SetInt(MeVo.instance.Id + "btn_Newtouzi", 1);
                            PlayerPrefs.Save();
                            // The bottom-right view is reset only when its btnHide toggle is off,
                            // and OnShow(null) then runs on this view.
                            if (!MainBottomRightView.Instance.btnHide.value)
                            {
                                MainBottomRightView.Instance.reset();
                            }
                            OnShow(null);
                            // The plan view opens with a tween only when no other view is open and
                            // the current map is a wild map. vp_Timer then calls AutoCloseView
                            // after 15 seconds.
                            if (!ViewManager.hasOpen && MapParser.Instance.IsWildMap)
                            {
                                InvestPlanNewView.Instance.TweenOpenView();
                                vp_Timer.In(15f, InvestPlanNewView.Instance.AutoCloseView);
                            }
                        }
                    }
                }
                else
                {
                    if (btn_Newtouzi.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_Newtouzi, true);
                    }
                }
            }
        }


        /// <summary>
        /// Converts both timestamps to dates and returns true when they share a year but fall on
        /// different days of that year. Days 60 and 59 of one year give true. The same day gives
        /// false, and so do the last day of one year and the first day of the next, because their
        /// years differ.
        /// </summary>
        private bool UpdateOtherActiveTime(uint time)
        {
            DateTime now = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            DateTime Time = TimeUtil.GetTime(time);
            return now.DayOfYear != Time.DayOfYear && now.Year == Time.Year;
        }
    }
}
