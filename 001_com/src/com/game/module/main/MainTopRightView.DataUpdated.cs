/*
 * Keeps the main screen's top-right row of activity buttons in step with game data by subscribing
 * handlers to the update events of many singleton modes. Each handler filters on an integer code
 * (and sometimes on the sender) and then calls modifyButtonList for one button, usually passing
 * the negation of that mode's show or open condition as the third argument. Some handlers also add
 * a button to _allButtonsTop before updating it, and one rebuilds a chapter model (elf or holy)
 * shown in chapterMode. RegisterUpdateHandler must be paired with CancelUpdateHandler, since the
 * mode singletons keep every delegate added to them.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.GitCornucopia;
using com.game.module.GodTree;
using com.game.module.Guide;
using com.game.module.GuildBattle;
using Assets.Scripts.com.game.module.RedTower;
using com.game.module.RoleReborn;
using com.game.module.SystemData;
using com.game.module.Task;
using com.game.module.TreasureBag;
using com.game.module.TwelveHolyWar;
using com.game.module.WildBoss;
using com.game.utils;
using com.game.vo;
using com.game.consts;
using com.game.module.test;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using System;
using System.Collections.Generic;
using Com.Game.Module.Activity;
using Com.Game.Module.Camp;
using Com.Game.Module.DaysGift;
using Com.Game.Module.GoodsLimitsShop;
using Com.Game.Module.GoodsSend;
using Com.Game.Module.Guild;
using Com.Game.Module.LimitTimeChallenge;
using Com.Game.Module.Role;
using Com.Game.Module.SummonBoss;
using Com.Game.Module.TopList;
using com.game.module.giftlottery;
using com.game.module.siege;
using UnityEngine;
using Assets.Scripts.com.game.module.Divination;
using Assets.Scripts.com.game.module.GuildRift;
using Assets.Scripts.com.game.module.GodnessLight;
using Assets.Scripts.com.game.module.Role.Fame;
using com.game.module.login;

namespace com.game.module.main
{
    public partial class MainTopRightView : BaseView<MainTopRightView>
    {
        /// <summary>
        /// Adds one delegate per handler to the modes' events. ActivityMode gets three separate
        /// handlers, and DataUpdated is attached to both ActivityMode and GuildBattleMode, so
        /// DataUpdated tells them apart by sender.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsLimitsShopMode>.Instance.dataUpdated += UpdateGoodsLimitsShop;
            Singleton<GuideModel>.Instance.dataUpdated += GuideDataUpdate;    
            Singleton<ActivityMode>.Instance.dataUpdated += UpdateOnlineInfoHandler;
            Singleton<RankMode>.Instance.dataUpdated += UpdateRankHandler;
            Singleton<ExperienceMode>.Instance.dataUpdatedWithParam += UpdateExperienceActBtn;
            Singleton<RoleMode>.Instance.dataUpdated += UpdateRoleDataHandler;
            Singleton<RoleRebornMode>.Instance.dataUpdatedWithParam += UpdateRoleRebitth;
            Singleton<GoddessLightMode>.Instance.dataUpdated += updateGodnessLight;
            Singleton<GoodsSendMode>.Instance.dataUpdated += UpdateGoodsSendHandler;
            Singleton<DivinationMode>.Instance.dataUpdatedWithParam += UpdateDivinationIcon;
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam += UpdateRedtowerIcon;
            Singleton<DaysGiftMode>.Instance.dataUpdated += UpdateDaysGiftIcon;
            Singleton<ActivityMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GuildBattleMode>.Instance.dataUpdated += DataUpdated;
            //攻城战
            Singleton<SiegeMode>.Instance.dataUpdated += UpdateDateSiege;
            Singleton<TaskModel>.Instance.dataUpdated += TaskDataUpdated;
            Singleton<GitCornucopiaMode>.Instance.dataUpdated += GitCornucopiaDataUpdated;
            Singleton<ActivityMode>.Instance.dataUpdated += UpdateSevenDay;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateGuildRobber;
            Singleton<TreasureBagMode>.Instance.dataUpdated += UpdateTreasure;
            Singleton<BossRandomMode>.Instance.dataUpdated += UpdateDevil;
            Singleton<GodTreeMode>.Instance.dataUpdated += UpdateGodTree;
			Singleton<GiftLotteryMode>.Instance.dataUpdated += UpdateGiftLottery;
			//限时挑战
			Singleton<LimitTimeChallengeMode>.Instance.dataUpdated += UpdateLimitTimeChallenge;
           
            Singleton<GuildTreasureMode>.Instance.dataUpdatedWithParam += UpdateGuildTreasureHandler;
            Singleton<GuildRiftMode>.Instance.dataUpdated += UpdateGuildRift;

            //12圣神战
            Singleton<TwelveHolyWarMode>.Instance.dataUpdated += UpdateTwelveHolyWar;
            Singleton<CampMode>.Instance.dataUpdated += UpdateCampKitchenDouble;
        }

        /// <summary>
        /// Removes exactly the delegates added in RegisterUpdateHandler. Every line there needs a
        /// matching line here; a missing one leaves the mode singleton holding a handler of this
        /// view after it closes.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<GoodsLimitsShopMode>.Instance.dataUpdated -= UpdateGoodsLimitsShop;
            Singleton<GuideModel>.Instance.dataUpdated -= GuideDataUpdate;
            Singleton<ActivityMode>.Instance.dataUpdated -= UpdateOnlineInfoHandler;
            Singleton<RankMode>.Instance.dataUpdated -= UpdateRankHandler;
            Singleton<ExperienceMode>.Instance.dataUpdatedWithParam -= UpdateExperienceActBtn;
            Singleton<RoleMode>.Instance.dataUpdated -= UpdateRoleDataHandler;
            Singleton<RoleRebornMode>.Instance.dataUpdatedWithParam -= UpdateRoleRebitth;
            Singleton<GoddessLightMode>.Instance.dataUpdated -= updateGodnessLight;
            Singleton<GoodsSendMode>.Instance.dataUpdated -= UpdateGoodsSendHandler;
            Singleton<DivinationMode>.Instance.dataUpdatedWithParam -= UpdateDivinationIcon;
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam -= UpdateRedtowerIcon;
            Singleton<ActivityMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<SiegeMode>.Instance.dataUpdated -= UpdateDateSiege;
            Singleton<DaysGiftMode>.Instance.dataUpdated -= UpdateDaysGiftIcon;
            Singleton<GuildBattleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TaskModel>.Instance.dataUpdated -= TaskDataUpdated;
            Singleton<GitCornucopiaMode>.Instance.dataUpdated -= GitCornucopiaDataUpdated;
            Singleton<ActivityMode>.Instance.dataUpdated -= UpdateSevenDay;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateGuildRobber;
            Singleton<TreasureBagMode>.Instance.dataUpdated -= UpdateTreasure;
            Singleton<BossRandomMode>.Instance.dataUpdated -= UpdateDevil;
            Singleton<GodTreeMode>.Instance.dataUpdated -= UpdateGodTree;
			Singleton<GiftLotteryMode>.Instance.dataUpdated -= UpdateGiftLottery;
			//限时挑战
			Singleton<LimitTimeChallengeMode>.Instance.dataUpdated -= UpdateLimitTimeChallenge;
            Singleton<GuildTreasureMode>.Instance.dataUpdatedWithParam -= UpdateGuildTreasureHandler;
            Singleton<GuildRiftMode>.Instance.dataUpdated -= UpdateGuildRift;

            //12圣神战
            Singleton<TwelveHolyWarMode>.Instance.dataUpdated -= UpdateTwelveHolyWar;
            Singleton<CampMode>.Instance.dataUpdated -= UpdateCampKitchenDouble;
        }

        /// <summary>
        /// Reacts only to the mode's UPDATE_CODE_1; the third argument is true whenever
        /// ShowActivity is false.
        /// </summary>
        private void UpdateTwelveHolyWar(object sender, int code)
        {
            if (code == Singleton<TwelveHolyWarMode>.Instance.UPDATE_CODE_1 )
            {
                modifyButtonList(true, btn_twelveHolyWar, !Singleton<TwelveHolyWarMode>.Instance.ShowActivity);
            }
        }

        /// <summary>
        /// Code 23 is the only one handled. The third argument is true once CampKitchenDoubleTime
        /// is not after the server time, e.g. time 1000 with Timestamp 1200 gives true, while 1300
        /// gives false.
        /// </summary>
        private void UpdateCampKitchenDouble(object sender, int code)
        {
            if (code == 23)
            {
                modifyButtonList(true, btn_CampKitchenDouble,
                    Singleton<CampMode>.Instance.CampKitchenDoubleTime<=ServerTime.Instance.Timestamp, false);
            }
        }

        /// <summary>
        /// Only code 5 is handled; the third argument is true while IsStart is false.
        /// </summary>
        private void UpdateGuildRift(object sender, int code)
        {
            if (code == 5 )
            {
                modifyButtonList(true,btn_act_guildRift,!Singleton<GuildRiftMode>.Instance.IsStart);
            }
        }

        /// <summary>
        /// Any code other than UPDATE_DAILY_GIFT_INFO is ignored; the view logic lives in
        /// UpdateDaysGiftView.
        /// </summary>
        private void UpdateDaysGiftIcon(object sender, int code)
        {
            if (code == Singleton<DaysGiftMode>.Instance.UPDATE_DAILY_GIFT_INFO) UpdateDaysGiftView();
        }

        //限时挑战图标刷新
        private void UpdateLimitTimeChallenge(object sender,int code)
        {
            // The inner checks call modifyButtonList only when the button's activeSelf disagrees
            // with ShowLimitTimeChallenge; when they already match, nothing is called.
            if(code == Singleton<LimitTimeChallengeMode>.Instance.UPDATE_CODE_1)
            {
                if(Singleton<LimitTimeChallengeMode>.Instance.ShowLimitTimeChallenge)
                {
                    if(!btn_LimitTimeChallenge.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_LimitTimeChallenge, false);
                    }
                }
                else
                {
                    if(btn_LimitTimeChallenge.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_LimitTimeChallenge, true);   
                    }
                }
            }
        }
		//天降好礼 刷新图标
		private void UpdateGiftLottery(object sender,int code)
		{
			// Same pattern as the limit-time challenge: modifyButtonList runs only when activeSelf
			// and ShowGiftLottery disagree.
			if(code == 1)//更新领取
			{
				if(Singleton<GiftLotteryMode>.Instance.ShowGiftLottery)
				{
					if(!btn_GiftLottery.gameObject.activeSelf)
					{
						modifyButtonList(true, btn_GiftLottery, false);
					}
				}
				else
				{
					if(btn_GiftLottery.gameObject.activeSelf)
					{
						modifyButtonList(true, btn_GiftLottery, true);	
					}
				}
			}
		}
		//背包入口的红点显示 tips
		private void UpdateBeiBaohhhd(object sender, int code)
        {
			// Sets the red-dot object directly from FameModel.ShowTips rather than through
			// modifyButtonList, so no button list changes.
			if(code == 1)
			{
				NGUITools.SetActive(hhhd_beibao, Singleton<FameModel>.Instance.ShowTips);
			}
        }

        private void UpdateGodTree(object sender, int code)
        {
            // modifyButtonList is called only on a change: when ShowGodTree is true and the button
            // is inactive, or false and the button is active.
            if(code == Singleton<GodTreeMode>.Instance.UPDATE_CODE_1)
            {
                if(Singleton<GodTreeMode>.Instance.ShowGodTree)
                {
                    if(!btn_GodTree.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_GodTree, false);
                    }
                }
                else 
                {
                    if(btn_GodTree.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_GodTree, true);
                    }
                }
            }
        }

        private void UpdateDevil(object sender, int code)
        {
            if (code == 1)
            {
                // The third argument is false if either BossRandomMode.ShowTips or
                // WildBossMode.isShowIcon is true; both must be false for it to be true.
                modifyButtonList(true, btn_devil, !(Singleton<BossRandomMode>.Instance.ShowTips || Singleton<WildBossMode>.Instance.isShowIcon), false);
            }
        }

        private void UpdateTreasure(object sender, int code)
        {
            if (code == 1)
            {
                modifyButtonList(true, btnTreasureBag, !Singleton<TreasureBagMode>.Instance.IsOpen);
            }
        }

        private void UpdateGuildRobber(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_ROBBER_ISPOEN)
            {
                // The third argument is false only when the robber event is open and the
                // GangRobber function passes the level check.
                modifyButtonList(true, btn_robber, !(Singleton<GuildMode>.Instance.RobberIsOpen && OpenLevelLimitManager.CheckOpenState((int)eFunctionKey.GangRobber)));
            }
        }

        private void UpdateSevenDay(object sender, int code)
        {
			// Code 2 always refreshes the seven-day login content, but the button itself is
			// updated only when Status holds at least 7 entries; with 6 it is left as is.
			if(code == 2)							    				
			{
                UpdateLoginSevenDay();
                if (Singleton<ActivityMode>.Instance.Status.Count >= 7)
                {
                    modifyButtonList(true, btnSevenDay, !Singleton<ActivityMode>.Instance.ShowSevenDay, false);
                }
			}
        }

        /// <summary>
        /// Codes 1 and 4 run the same refresh; all other codes are ignored.
        /// </summary>
        public void GitCornucopiaDataUpdated(object sender, int code)
        {
            if (code == 1)
            {
                UpdateGitTips();
            }
            else if (code == 4)
            {
                UpdateGitTips();
            }
        }

        /// <summary>
        /// Handles two buttons independently: the daily pick button and the recharge rebate button.
        /// Neither result affects the other.
        /// </summary>
        public void UpdateGitTips()
        {
            //今日精选
            if (OpenLevelLimitManager.CheckOpenState((int)eFunctionKey.giftcornucopia) 
                && Singleton<GitCornucopiaMode>.Instance.m_Info != null 
                && Singleton<GitCornucopiaMode>.Instance.m_Info.list.Count > 0 
                && Singleton<GitCornucopiaMode>.Instance.m_Info.list[0].time > 0) {

                // Adds the button to _allButtonsTop before calling modifyButtonList, and only
                // once, so repeated refreshes do not create duplicate entries.
                if (!_allButtonsTop.Contains(btn_giftcornucopia))
                {
                    _allButtonsTop.Add(btn_giftcornucopia);
                }
                modifyButtonList(true, btn_giftcornucopia, false);
            }
            else {
                // The hide path does not remove the button from _allButtonsTop.
                modifyButtonList(true, btn_giftcornucopia, true);
            }
            //超值礼包-充值返利功能
            if (Singleton<GitCornucopiaMode>.Instance.IsRechargeOpen && OpenLevelLimitManager.CheckOpenState((int)eFunctionKey.giftrecharge))
            {
                // Same contains-then-add step as above, keeping one entry for btn_giftrecharge in
                // the list.
                if (!_allButtonsTop.Contains(btn_giftrecharge))
                {
                    _allButtonsTop.Add(btn_giftrecharge);
                }
                modifyButtonList(true, btn_giftrecharge, false);
            }
            else {
                modifyButtonList(true, btn_giftrecharge, true);
            }
        }

        private void TaskDataUpdated(object sender, int code)
        {
            // Code 11 is the only task update that rebuilds the chapter model.
            if (code == 11)
            {
                UpdateChapterMode();
            }
        }

        private void UpdateChapterMode()
        {
            // Picks the chapter for the current main task, then keeps, replaces or removes the
            // model in chapterMode to match it.
            List<SysChapterVo> tDatas = BaseDataMgr.instance.GetDataListByType<SysChapterVo>();

            TaskVo curTaskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            SysChapterVo tSysChapterVo = null;
            // Walks chapters in table order, remembering the last one with task_finish above 0 and
            // stopping at the first whose task_finish reaches the current task id. For task_finish
            // values 0, 100, 200, 300 and task id 150 it picks 200; for task id 400 it ends on
            // 300.
            for (int i = 0; i < tDatas.Count; i++)
            {
                SysChapterVo tVo =  tDatas[i];
                if (tVo.task_finish > 0)
                {
                    tSysChapterVo = tVo;

                    if (tVo.task_finish >= curTaskVo.TaskId)
                        break;
                }
            }

            //创建游戏仙灵形象
            if (elfNDisplay != null)
            {
                // An existing display is kept (early return) only when its kind matches the
                // chapter type (1 with ElfDisplay, 2 with HolyDisplay) and its id equals the
                // chapter's elf value; any other case falls through to disposal.
                if (tSysChapterVo.type == 1 && elfNDisplay is ElfDisplay)
                {

                    if (tSysChapterVo.elf == elfNDisplay.GetMeVoByType<ElfNVo>().m_ElfId)
                        return;
                }
                else if (tSysChapterVo.type == 2 && elfNDisplay is HolyDisplay)
                {

                    if (tSysChapterVo.elf == elfNDisplay.GetMeVoByType<HolyVo>().m_HolyId)
                        return;
                }

                // The old display is disposed and cleared before a new one is made, so two models
                // are never parented under chapterMode from this method.
                elfNDisplay.Dispose();
                elfNDisplay = null;
            }

            // With elf 0 or below no model is created, leaving chapterMode empty after the
            // disposal above. Types other than 1 or 2 also create nothing.
            if (tSysChapterVo.elf > 0)
            {
                if (tSysChapterVo.type == 1)
                {
                    ElfNVo tElfVo = new ElfNVo();
                    // The model loads through ModelLoadCallBack, so placement into the UI happens
                    // later in LoadModelComplete; elfNDisplay is set here from the creator's
                    // return value and set again in the callback.
                    tElfVo.ModelLoadCallBack = LoadModelComplete;
                    tElfVo.m_ElfId = tSysChapterVo.elf;
                    elfNDisplay = DisplayCreater.CreateElfN(tElfVo, false, false, 10704);
                }
                else if (tSysChapterVo.type == 2)
                {
                    HolyVo tHolyVo = new HolyVo();
                    tHolyVo.ModelLoadCallBack = LoadModelComplete;
                    tHolyVo.m_HolyId = tSysChapterVo.elf;
                    elfNDisplay = DisplayCreater.CreateHOLY(tHolyVo, false);
                }
            }
        }

        /// <summary>
        /// Runs when a chapter model has finished loading. If the view's gameObject is gone by
        /// then, the loaded display is disposed instead of being kept.
        /// </summary>
        private void LoadModelComplete(BaseDisplay go)
        {
            if (gameObject == null)
            {
                go.Dispose();
                return;
            }
            elfNDisplay = go;

            // Parents the model under chapterMode and sets its local position and a 200x scale
            // within that parent.
            elfNDisplay.GoBase.transform.parent = chapterMode.transform;
            elfNDisplay.GoBase.transform.localPosition = new Vector3(0, 30, 0);
            elfNDisplay.GoBase.transform.localScale = new Vector3(200, 200, 200);
            // NGUITools.SetLayer moves the model and all its children onto the NGUI layer before
            // it is activated.
            NGUITools.SetLayer(elfNDisplay.GoBase, LayerMask.NameToLayer("NGUI"));
            elfNDisplay.GoBase.SetActive(true);
            elfNDisplay.ChangeDire(3);
        }

        /// <summary>
        /// Shared by two modes, so the sender picks the branch: ActivityMode code 18 refreshes the
        /// login gift, and GuildBattleMode code 13 updates the guild battle button from ShowTips.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ActivityMode>.Instance)
            {
                if (code == 18)
                {
                    updateLoginGift();
                }
            }
            else if (sender == Singleton<GuildBattleMode>.Instance)
            {
                if (code == 13)
                { 
                    modifyButtonList(true, btn_act_guildBattle, !Singleton<GuildBattleMode>.Instance.ShowTips);
                }
            }
        }

        private void UpdateDateSiege(object sender, int code)
        {
            if (code == 1)
            {
                // The third argument is false only when the siege state equals
                // eActivityOpen.Opening and the Siege function passes the level check.
                modifyButtonList(true,btn_siege,!(Singleton<SiegeMode>.Instance.state == (int)eActivityOpen.Opening && OpenLevelLimitManager.CheckOpenState((int)eFunctionKey.Siege)));
            }
        }

        private void UpdateDaysGiftView()
        {
            // When both open checks pass, the button is first set with false and then with true if
            // the activity is closed or its gifts are cleared. The net result is false only when
            // the activity is open and gifts remain.
            if (OpenLevelLimitManager.CheckOpenState((int)eFunctionKey.DailyGift) && GameConfig.isFuncOpen((int)eFunctionKey.DailyGift))
            {
                modifyButtonList(true, btn_DailyGift, false);
                if (!Singleton<DaysGiftMode>.Instance.IsActivityOpen || Singleton<DaysGiftMode>.Instance.IsGiftClear)
                {
                    modifyButtonList(true, btn_DailyGift, true);
                }
            }
            else
            {
                modifyButtonList(true, btn_DailyGift, true);
            }
        }

        /// <summary>
        /// The param is read as a uint array and only its first element is used.
        /// </summary>
        private void UpdateRedtowerIcon(object sender, int code, object param)
        {
            if (code == Singleton<RedTowerMode>.Instance.UPDATE_INFO)//是否通关
            {
                uint[] tFreeItem = param as uint[];
                // The cast to byte keeps the low 8 bits, so the test is on those bits alone: 0 and
                // 256 both count as 0, while 1 does not.
                if ((byte)tFreeItem[0] == 0 && OpenLevelLimitManager.CheckOpenState((int)eFunctionKey.RedTower))
                {
                    // Same contains-then-add step as the gift buttons, so btn_act_189 appears at
                    // most once in _allButtonsTop.
                    if (!_allButtonsTop.Contains(btn_act_189))
                    {
                        _allButtonsTop.Add(btn_act_189);
                    }
                    modifyButtonList(true, btn_act_189, false);
                }
                else
                {
                    modifyButtonList(true, btn_act_189, true);
                }
            }
        }

        /// <summary>
        /// Code 1 triggers the refresh; param is not used.
        /// </summary>
        private void UpdateDivinationIcon(object sender, int code, object param)
        {
            if (code == 1)
            {
                updateDivinationIcon();
            }
        }

        private void updateDivinationIcon()
        {
            // The third argument is false only when the function passes the level check and
            // IsClose is false.
            if (OpenLevelLimitManager.CheckOpenState((int)eFunctionKey.DivinationKey)
                && !Singleton<DivinationMode>.Instance.IsClose)
            {
                modifyButtonList(true, btn_Divination, false);
            }
            else
            {
                modifyButtonList(true, btn_Divination, true);
            }
        }

        private void updateGodnessLight(object sender, int code)
        {
            // Only code 3 is handled; the mode's IsShowMainViewIcon decides the button state.
            if (code == 3)
            {
                modifyButtonList(true, btnGodnessLight, !Singleton<GoddessLightMode>.Instance.IsShowMainViewIcon());
            }
        }

        /// <summary>
        /// Writes the countdown label only while the button is active. With endTime 1000 and
        /// Timestamp 925, 75 seconds are passed to TimeUtil.GetTimeMmss; equal values give 0, and a
        /// past endTime clears the label.
        /// </summary>
        private void godnessLightEndTime()
        {
            if (btnGodnessLight.gameObject.activeSelf)
            {
                if (Singleton<GoddessLightMode>.Instance.endTime >= ServerTime.Instance.Timestamp)
                {
                    labelGodnessLight.text = TimeUtil.GetTimeMmss((int)(Singleton<GoddessLightMode>.Instance.endTime - ServerTime.Instance.Timestamp));
                }
                else 
                {
                    labelGodnessLight.text = string.Empty;
                }
            }

        }

        private void GuideDataUpdate(object sender, int code)
        {
            // On code 1, closes the MainTopGongNengView panel when it is open and the current
            // guide item's transform is a direct child of horizontalPar. A null guide transform
            // skips the check.
            if (code == 1)
            {

                Transform tf = Singleton<GuideView>.Instance.GetGuideItemTf();
                if (tf != null && tf.parent == horizontalPar.transform &&
                    Singleton<MainTopGongNengView>.Instance.IsOpened == true)
                {
                    Singleton<MainTopGongNengView>.Instance.ShowView(false);
                }
            }
        }

        private void UpdateRoleRebitth(object sender, int code, object param)
        {
            // Checks the sender as well as the code; param is not used. The third argument is true
            // while ShowTips is false.
            if (sender == Singleton<RoleRebornMode>.Instance && code == 1)
            {

                modifyButtonList(true, btn_roleReborn, !Singleton<RoleRebornMode>.Instance.ShowTips);
                
            }
        }


    }
}
