/*
 * Keeps the main screen's top-right panel current. Several methods refresh countdown labels for
 * the limited-time shop, the limited-time challenge, guild slay and the wedding. Each one reads a
 * deadline from its mode singleton, clamps the remainder at zero and writes formatted text. Some
 * also open a view once and then clear the mode flag that allowed it. ShowFirstPayEffect attaches
 * a loaded effect to the first-pay button. HandleAfterOpenView resets the activity markers, hides
 * the panel on some map kinds and calls updateActBtnState. That method sends each activity button
 * through modifyButtonList with a flag computed from that activity's mode.
 */
namespace com.game.module.main
{
	using Aliyun.OSS;
	using Assets.Scripts.com.game.module.GodnessLight;
	using Assets.Scripts.com.game.module.GuildRift;
	using Assets.Scripts.com.game.module.KingWar;
	using Assets.Scripts.com.game.module.RedTower;
	using com.game.Public.Confirm;
	using com.game.Public.LocalVar;
	using com.game.Public.Message;
	using com.game.consts;
	using com.game.data;
	using com.game.manager;
	using com.game.vo;
	using com.game.module.Convoy;
	using com.game.module.effect;
	using com.game.module.Experience;
	using com.game.module.fight;
	using com.game.module.Fortunecat;
	using com.game.module.GiftSevenDay;
	using com.game.module.giftlottery;
	using com.game.module.GuildBattle;
	using com.game.module.GuildSlay;
	using com.game.module.InvestPlan;
	using com.game.module.JobDuel;
	using com.game.module.loading;
	using com.game.module.login;
	using com.game.module.LoginAward;
	using com.game.module.map;
	using com.game.module.marry;
	using com.game.module.Party;
	using com.game.module.PVPLd;
	using com.game.module.Quiz;
	using com.game.module.ResourceFight;
	using com.game.module.RoleReborn;
	using com.game.module.StarMaze;
	using com.game.module.StarWar;
	using Com.Game.Module.TeamCopy;
	using Com.Game.Module.TopList;
	using com.game.module.TreasureBag;
	using com.game.module.TwelveHolyWar;
	using com.game.module.WildBoss;
	using com.game.utils;
	using Com.Game.Module.Activity;
	using Com.Game.Module.Boss;
	using Com.Game.Module.Chat;
	using Com.Game.Module.Camp;
	using com.game.module.CrossTeamDuel;
	using Com.Game.Module.Guild;
	using Com.Game.Module.GoodsLimitsShop;
	using Com.Game.Module.LimitTimeChallenge;
	using Com.Game.Module.LordTreasure;
	using Com.Game.Module.PvpDuel;
	using Com.Game.Module.RechangeAdd;
	using Com.Game.Module.SummonBoss;
	using com.game.module.Task;
	using Com.Game.Module.TopList;
	using com.game.module.BraveDuel;
	using com.game.module.GodTree;
	using com.game.module.Mall;
	using com.game.module.Mail;
	using com.game.module.ResourceFight;
	using com.game.module.SystemData;
using com.game.module.test;
	using com.game.module.siege;

	using System;
	using System.Collections.Generic;
	using UnityEngine;

	using VoidDelegate = UIWidgetContainer.VoidDelegate;

	using com.game.module.TwelveHolyWar;

	public partial class MainTopRightView : BaseView<MainTopRightView>
	{

		/// <summary>
		/// Does two independent jobs. While the shop is open it updates the countdown label. While
		/// canShow is set, it opens the shop view by itself when the player is on map 10000, is not
		/// paying, has the experience log view closed, and stands on a half-safe spot whose tile
		/// value is non-zero.
		/// </summary>
		private void ShowGoodsLimitsShopTime()
		{
			if (Singleton<GoodsLimitsShopMode>.Instance.IsOpen == true)
			{
				// Time is compared with realtimeSinceStartup, so it is a local-clock deadline in
				// seconds, not a server timestamp. The cast drops the fraction: a deadline of
				// 1000.7 with 400.2 elapsed gives 600.
				int goodsLimitsShopRestTime = (int)(Singleton<GoodsLimitsShopMode>.Instance.Time - Time.realtimeSinceStartup);
				if (goodsLimitsShopRestTime <= 0)
				{
					goodsLimitsShopRestTime = 0;
				}
				lab_GoodsLimitsShop.text = TimeUtil.GetTimeHhmmss(goodsLimitsShopRestTime);
			}
			if (Singleton<GoodsLimitsShopMode>.Instance.canShow == true)
			{
				if (Singleton<com.game.module.Mall.MallMode>.Instance.IsPay == false && Singleton<ExperienceMode>.Instance.isOpenLogview == false
				&& MeVo.instance.mapId == 10000)
				{ 
					if (MapParser.Instance.isHalf_Safe(AppMap.Instance.me.GoBase.transform.position.x, AppMap.Instance.me.GoBase.transform.position.z))
					{
						// The world x and z are scaled by the same factor and truncated to get
						// grid indices into the map's tile array.
						int x = (int)(AppMap.Instance.me.GoBase.transform.position.x * 1.6070609f);
						int z = (int)(AppMap.Instance.me.GoBase.transform.position.z * 1.6070609f);
						// The tile array is indexed row by z first, then x.
						int value = MapParser.Instance.mapDataVo.tiles[z, x];
						if (value != 0)
						{
							Singleton<GoodsLimitsShopView>.Instance.OpenView();
							// Clearing canShow makes the automatic opening happen once, until
							// other code sets the flag again.
							Singleton<GoodsLimitsShopMode>.Instance.canShow = false;
						}

					}
				}
			}
		}
		/// <summary>
		/// Unlike the shop and guild slay, the remaining time here comes from the server timestamp.
		/// The reminder alert waits until delayTime reaches zero, counting down one per call. It is
		/// then shown once, within the last 3600 seconds, on a wild map, while this panel is active
		/// and no start loading view is open.
		/// </summary>
		private void ShowLimitTimeChallengeTime()
		{
			if (Singleton<LimitTimeChallengeMode>.Instance.ShowLimitTimeChallenge == true)
			{
				int ChallengeLimitTime = Singleton<LimitTimeChallengeMode>.Instance.time - ServerTime.Instance.Timestamp;
				if (Singleton<LimitTimeChallengeMode>.Instance.isShowTips == true && Singleton<StartLoadingView>.Instance.IsOpened == false)
				{
					if (Singleton<LimitTimeChallengeMode>.Instance.delayTime > 0)
					{
						// A call that decrements the delay never shows the alert; it can only
						// appear on a later call.
						Singleton<LimitTimeChallengeMode>.Instance.delayTime--;
					}
					else if (ChallengeLimitTime <= 3600)
					{
						if (MapParser.Instance.IsWildMap && this.gameObject.activeInHierarchy == true)
						{
							// isShowTips is cleared before the alert is built, so later calls
							// cannot raise a second alert.
							Singleton<LimitTimeChallengeMode>.Instance.isShowTips = false;
							SysUnlimitedChallenge data = BaseDataMgr.instance.GetDataById<SysUnlimitedChallenge>((uint)Singleton<LimitTimeChallengeMode>.Instance.DungeonUnlimitChallengeMsg.id);
							ConfirmMgr.Instance.ShowCommonAlert(String.Format(LanguageManager.GetWord("LimitTimeChallengeView_400"), data.name, TimeUtil.GetTimeHhmm2((uint)ChallengeLimitTime)), "SELECT_ONE",
										() =>
										{
											// The flag is checked again on click, because the
											// challenge may have ended while the alert was open;
											// in that case only message 600 is shown.
											if (Singleton<LimitTimeChallengeMode>.Instance.ShowLimitTimeChallenge)
											{
												ViewManager.CloseAllView();
												// && binds tighter than ||, so MainView opens when
												// it is not opened, or when its object exists but is
												// inactive.
												if (Singleton<MainView>.Instance.IsOpened == false || Singleton<MainView>.Instance.gameObject != null && Singleton<MainView>.Instance.gameObject.activeSelf == false)
													Singleton<MainView>.Instance.OpenView();
												Singleton<LimitTimeChallengeView>.Instance.OpenView();
											}
											else
											{
												MessageManager.Show(LanguageManager.GetWord("LimitTimeChallengeView_600"));
											}
										},
										LanguageManager.GetWord("LimitTimeChallengeView_500"), null, string.Empty);
						}
					}
				}
				// At zero the label shows a red zero, isactivity is cleared and a visible button
				// goes through modifyButtonList with true flags. The early return skips the
				// first-activation block below.
				if (ChallengeLimitTime <= 0)
				{
					ChallengeLimitTime = 0;
					LimitTimeChallengeTime.text = ColorConst.Red2Text(TimeUtil.GetTimeHhmmss(ChallengeLimitTime));
					Singleton<LimitTimeChallengeMode>.Instance.isactivity = false;
					if (btn_LimitTimeChallenge.gameObject.activeSelf == true)
					{
						modifyButtonList(true, btn_LimitTimeChallenge, true, true);
					}
					return;
				}
				else if (ChallengeLimitTime <= 3600)
				{
					// Exactly 3600 seconds left is shown in red; 3601 is shown in the plain
					// colour.
					LimitTimeChallengeTime.text = ColorConst.Red2Text(TimeUtil.GetTimeHhmmss(ChallengeLimitTime));
				}
				else
				{
					LimitTimeChallengeTime.text = TimeUtil.GetTimeHhmmss(ChallengeLimitTime);
				}
				// On first activation while on a wild map, every view is closed, MainView is
				// ensured and the challenge view opens. IsFirstActive is cleared so this runs
				// once.
				if (Singleton<LimitTimeChallengeMode>.Instance.IsFirstActive == true //刚开启
				&& MapParser.Instance.IsWildMap)
				{
					ViewManager.CloseAllView();
					if (Singleton<MainView>.Instance.IsOpened == false || Singleton<MainView>.Instance.gameObject != null && Singleton<MainView>.Instance.gameObject.activeSelf == false)
						Singleton<MainView>.Instance.OpenView();
					Singleton<LimitTimeChallengeMode>.Instance.IsFirstActive = false;
					Singleton<LimitTimeChallengeView>.Instance.OpenView();
				}

			}
		}
		private void ShowGuildslayTime()
		{
			if (Singleton<GuildSlayMode>.Instance.IsStart == true)
			{
				// RestTime is a realtimeSinceStartup deadline, like the shop's Time.
				int remainTime = (int)(Singleton<GuildSlayMode>.Instance.RestTime - Time.realtimeSinceStartup);
				if (remainTime <= 0)
				{
					remainTime = 0;
				}
				guildslayTime.text = TimeUtil.GetTimeHhmmss(remainTime);
			}
		}

		private void ShowWeddingTime()
		{
			if (Singleton<MarryMode>.Instance.ShowWeddingBtn == true)
			{
				// States 2 and 3 show fixed word text instead of a countdown.
				if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 || Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3)
				{
					weddingTime.text = LanguageManager.GetWord("MainTopRightView_300");
				}
				else
				{
					// Countdown minus elapsed real time, clamped at zero and shown as minutes and
					// seconds.
					int marryWeddingRestTime = (int)(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.countdown - Time.realtimeSinceStartup);
					if (marryWeddingRestTime <= 0)
					{
						marryWeddingRestTime = 0;
					}
					weddingTime.text = TimeUtil.GetTimeMmss(marryWeddingRestTime);
				}
			}
		}

		public void ShowFirstPayEffect()
		{
			// bLoadingEffect is set while an asynchronous load is in flight, so repeated calls
			// during the load return here.
			if (bLoadingEffect == true)
			{
				return;
			}

			GameObject go = NGUITools.FindChild(btnShouChong.gameObject, "effect");
			// When MallMode no longer wants the effect, any existing child named "effect" is
			// destroyed.
			if (Singleton<com.game.module.Mall.MallMode>.Instance.ShowEffect == false)
			{
				if (go != null)
				{
					GameObject.Destroy(go);
					go = null;
				}
				return;
			}
			// An effect that is already attached is kept and nothing is reloaded.
			if (go != null)
				return;

			string url = UrlUtils.GetUIEffectUrl("30060");
			bLoadingEffect = true;
			AssetManager.Instance.LoadAsset<GameObject>(url, obj1 =>
			{
				// The flag is cleared even when the load returns null, so a later call can retry.
				bLoadingEffect = false;
				if (obj1 != null)
				{
					// The child is looked up again, because one may have been attached while the
					// asset was loading.
					go = NGUITools.FindChild(btnShouChong.gameObject, "effect");
					if (go != null)
					{
						GameObject.Destroy(go);
						go = null;
					}
					var eff = GameObject.Instantiate(obj1) as GameObject;
					CommonEffectControler.DoGameObject(eff, url);
					// The effect follows this panel's layer: an NGUI panel puts it on Viewport,
					// any other layer on TopUI.
					switch (LayerMask.LayerToName(this.gameObject.layer))
					{
						case "NGUI":
							NGUITools.SetLayer(eff, LayerMask.NameToLayer("Viewport"));
							break;
						default:
							NGUITools.SetLayer(eff, LayerMask.NameToLayer("TopUI"));
							break;
					}
					eff.SetActive(false);
					// The "effect" name is what the FindChild lookups above use to detect or
					// remove this instance.
					eff.name = "effect";
					// Setting transform.parent keeps the world transform and so changes
					// localScale. The prefab's own scale is saved here and reapplied after
					// reparenting.
					Vector3 v3 = eff.transform.localScale;
					eff.transform.parent = btnShouChong.transform;
					eff.transform.localPosition = new Vector3(2f, 5f, 0f);
					eff.transform.localScale = v3;
					eff.transform.localEulerAngles = Vector3.zero;
					eff.SetActive(true);
				}
			}, null, true, true);
		}

		protected override void HandleAfterOpenView()
		{
			List<SysWildBossVo> wildBossList = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>();
			// Find returns null when no wild boss entry uses the current map.
			if (wildBossList.Find(o => { return o.map == MapParser.Instance.MapId; }) != null)
			{
				string str = MapParser.Instance.GetMapName(MapParser.Instance.MapId);
				// On wild boss maps a line break goes before the parenthesis, so "A(B)" becomes
				// "A\n(B)".
				btnMap1.FindInChild<UILabel>("name").text = str.Replace("(", "\n(");
			}
			else
			{
				btnMap1.FindInChild<UILabel>("name").text = MapParser.Instance.GetMapName(MapParser.Instance.MapId);
			}

			// All activity markers are reset to hidden; hhd_Shouchong is the only one left active.
			NGUITools.SetActive(hhhd_hook, false);
			NGUITools.SetActive(hhhd_qiri, false);
			NGUITools.SetActive(hhhd_zeroGift, false);
			NGUITools.SetActive(hhhd_divination, false);
			NGUITools.SetActive(hhhd_Sign, false);
			NGUITools.SetActive(hhhd_InvestPlan, false);
			NGUITools.SetActive(hhd_download, false);
			NGUITools.SetActive(hhd_cangbaoge, false);
			NGUITools.SetActive(hhd_LoginReward, false);
			NGUITools.SetActive(hhd_SevenDay, false);
			NGUITools.SetActive(hhd_Pay, false);
			NGUITools.SetActive(hhhd_TreasureBag, false);
			NGUITools.SetActive(hhd_Shouchong, true);
			NGUITools.SetActive(hhhd_roleReborn, false);
			NGUITools.SetActive(hhhd_KFHD, false);
			NGUITools.SetActive(hhhd_loginReward, false);
			NGUITools.SetActive(hhhd_Back, false);
			NGUITools.SetActive(hhhd_surpriseChest, false);
			NGUITools.SetActive(hhhd_roulette_jchd, false);
			NGUITools.SetActive(hhhd_btnShow, false);
			NGUITools.SetActive(hhhd_btn_dungeonBoss, false);
			NGUITools.SetActive(hhhd_btn_giftrecharge, false);
			NGUITools.SetActive(hhhd_btn_giftcornucopia, false);
			NGUITools.SetActive(hhhd_btn_Recharge, false);
			NGUITools.SetActive(hhhd_btn_GodTree, false);
			NGUITools.SetActive(hhhd_btn_LordTreasure, false);
			NGUITools.SetActive(hhhd_copyMain, false);
			NGUITools.SetActive(hhhd_hundred, false);
			NGUITools.SetActive(hhhd_btn_HolidayCelebrations, false);
			NGUITools.SetActive(hhhd_muse, false);
			NGUITools.SetActive(hhhd_btn_twelveHolyWar, false);

			Singleton<MainActiveThingView>.Instance.CloseView();
			UpdateLoginSevenDay();
			btnExit.onClick = StopGame;

			UpdateOnlineInfo(-1);
			// The boss view is requested only once the player's level reaches the opening level of
			// that view's panel id.
			if (MeVo.instance.Level >= OpenLevelLimitManager.GetOpenLevel(Singleton<BossRandomNewView>.Instance.panelID))
			{
				Singleton<BossRandomMode>.Instance.RequestOpenView();
			}

			if (!Singleton<LoginMode>.Instance.PaymentOpened)
			{
				btnChongzhi.gameObject.SetActive(false);
			}

			//是否模板地图需要隐藏 "退出"按钮
			if (MapParser.Instance.MapVo.type == 7)
			{
				// Map type 7, marriage, guild and party maps hide the whole panel; showExit is
				// still set below either way.
				gameObject.SetActive(false);
			}
			if (MapParser.Instance.IsMarryMap || MapParser.Instance.IsGuildMap)
			{
				gameObject.SetActive(false);
			}
			if (MapParser.Instance.IsPartyMap)
			{
				gameObject.SetActive(false);
			}
			if (MapParser.Instance.IsMirrorCopy)
			{
				showExit = false;
			}
			else
			{
				showExit = true;
			}

			updateActBtnState();

			// This sets btnMap's label, which is separate from the btnMap1 label set above.
			SetMapName(Singleton<MapControl>.Instance.CurMapVo);
			CheckShowWelcomeView();

			//第一次弹出公告
			if (Singleton<MailMode>.Instance.IsOpenFirstGongGao && Singleton<MailMode>.Instance.IsFirst)
			{
				Singleton<MailView>.Instance.OpenView();
				// IsFirst is cleared so the announcement mail view opens only on the first
				// qualifying open.
				Singleton<MailMode>.Instance.IsFirst = false;
			}

			OnShow(null);

			UpdateChapterMode();

			if (Singleton<ChatSmallView>.Instance.firstLogin)
			{
				// This request is sent only while ChatSmallView reports a first login.
				Singleton<GoodsLimitsShopControl>.Instance.Sen_5_40();
			}
			Singleton<LoginAwardMode>.Instance.OpenActivityOpenHint();
		}
		/// <summary>
		/// For most buttons the flag passed is the negation of the activity's open or tips state.
		/// btn_hundred passes isGetHundred directly, btnTouZi passes true when everything is
		/// collected or the plan is closed, and the camp kitchen button passes whether the
		/// double-time end is already reached.
		/// </summary>
		private void updateActBtnState()
		{
			//道士与鬼
			modifyButtonList(true, btn_act_5, !Singleton<QuizMode>.Instance.ShowTips, false);

			//首领挑战
			if (!dictEffect.ContainsKey(btn_dungeonBoss))
			{
				// The dictEffect entry makes the boss button's first-activity effect start only
				// once per panel lifetime of that dictionary.
				if (Singleton<BossRandomMode>.Instance.ShowTips || Singleton<WildBossMode>.Instance.isShowIcon)
				{
					dictEffect.Add(btn_dungeonBoss, true);
					ShowFirstActEffect (btn_dungeonBoss, true);
				}
			}
			//跨服活动
			modifyButtonList(true, btnKFHD, (!OpenLevelLimitManager.CheckOpenState(326, false) || !Singleton<Com.Game.Module.TopList.RankMode>.Instance.m_IsShowActivity), false);

			//决斗场
			modifyButtonList(true, btn_act_9, !Singleton<PVPDuelMode>.Instance.ShowTips, false);

			//组队副本
			modifyButtonList(true, btn_act_10, !Singleton<TeamCopyMode>.Instance.ShowTips, false);
			modifyButtonList(true, btn_act_122, !Singleton<KingWarMode>.Instance.ShowTips, false);

			//引仙五重天
			modifyButtonList(true, btn_act_158, !Singleton<StarMazeMode>.Instance.ShowTips, false);

			//血雨腥风

			modifyButtonList(true, btn_act_171, !Singleton<ResourceFightMode>.Instance.IsResoureRobOpen, false);

			//灵宝抢夺

			modifyButtonList(true, btn_act_174, !Singleton<ResourceFightMode>.Instance.IsTreasureRobOpen, false);

			//天域矿脉

			modifyButtonList(true, btn_act_178, !Singleton<ResourceFightMode>.Instance.IsCrystalOpen, false);

			//行会boss
			modifyButtonList(true, btn_act_guildBattle, !Singleton<GuildBattleMode>.Instance.ShowTips, false);

			//结婚
			modifyButtonList(true, btn_wedding, !Singleton<MarryMode>.Instance.ShowWeddingBtn, false);

			//七日活动
			modifyButtonList(true, btn_Qiri, !Singleton<GiftSevenDayMode>.Instance.IsOpen, false);

			modifyButtonList(true, btnGodnessLight, !Singleton<GoddessLightMode>.Instance.IsShowMainViewIcon(), false);

			//天域陨石
			modifyButtonList(true, btn_skyDropItem, !Singleton<ResourceFightMode>.Instance.IsSkyDropItemOpen, false);

			//押镖
			modifyButtonList(true, btn_convoy, !Singleton<ConvoyMode>.Instance.IsDouble, false);

			//角色转生领取
			modifyButtonList(true, btn_roleReborn, !Singleton<RoleRebornMode>.Instance.ShowTips, false);

			//行会悬赏
			modifyButtonList(true, btn_mTask, !Singleton<GuildMode>.Instance.IsMTaskMatch, false);

			//红装宝库
			modifyButtonList(true, btn_act_189, !(Singleton<RedTowerMode>.Instance.TowerState == 0 && OpenLevelLimitManager.CheckOpenState(189, false)), false);

			//勇者之决斗
			modifyButtonList(true, btn_bd, !Singleton<BraveDuelMode>.Instance.isStart, false);

			modifyButtonList(true, btn_ctd, !Singleton<CrossTeamDuelMode>.Instance.IsStart, false);

			//狂欢派对
			modifyButtonList(true, btn_party, !Singleton<PartyMode>.Instance.IsStart, false);

			modifyButtonList(true, btn_starwar, !Singleton<StarWarMode>.Instance.IsStart, false);

			//攻城战
			modifyButtonList(true, btn_siege, !(Singleton<SiegeMode>.Instance.state == 2 && OpenLevelLimitManager.CheckOpenState(305, false)), false);

			modifyButtonList(true, btn_hundred, (Singleton<ActivityMode>.Instance.isGetHundred), false);
			//幸运财神
			modifyButtonList(true, btn_Fortunecat, (!OpenLevelLimitManager.CheckOpenState(389, false) || !Singleton<FortunecatMode>.Instance.IsOpen), false);

			//公会金库
			modifyButtonList(true, btn_GuildTreasure, !Singleton<GuildTreasureMode>.Instance.isOpenTreasure(), false);

			//限时商店
			modifyButtonList(true, btn_GoodsLimitsShop, !Singleton<GoodsLimitsShopMode>.Instance.IsOpen, false);

			//七日豪礼
			modifyButtonList(true, btnSevenDay, !Singleton<ActivityMode>.Instance.ShowSevenDay, false);

			//宝箱活动
			modifyButtonList(true, btnTreasureBag, !Singleton<TreasureBagMode>.Instance.IsOpen, false);
			//封神台
			modifyButtonList(true, btn_GodTree, !Singleton<GodTreeMode>.Instance.ShowGodTree, false);

			//开启月卡
			modifyButtonList(true, btn_mouthCard, !OpenLevelLimitManager.CheckOpenState(358, false), false);

			//修真藏宝库
			modifyButtonList(true, btn_LordTreasure, !Singleton<LordTreasureMode>.Instance.IsOpen, false);

			//恶魔试炼
			modifyButtonList(true, btn_devil, !(Singleton<BossRandomMode>.Instance.ShowTips || Singleton<WildBossMode>.Instance.isShowIcon), false);
			//投资计划
			modifyButtonList(true, btnTouZi, Singleton<InvestPlanMode>.Instance.AllGet || !Singleton<InvestPlanMode>.Instance.IsOpen, true);
			//金箍棒抽奖
			modifyButtonList(true, btn_GiftLottery, (!Singleton<GiftLotteryMode>.Instance.ShowGiftLottery), false);

			//限时挑战
			modifyButtonList(true, btn_LimitTimeChallenge, (!Singleton<LimitTimeChallengeMode>.Instance.ShowLimitTimeChallenge), false);

			//帮派封神台
			modifyButtonList(true, btn_act_guildRift, !Singleton<GuildRiftMode>.Instance.IsStart, false);

			// Job duel has three buttons, each driven by its own flag: the duel itself, betting,
			// and the finals.
			modifyButtonList(true, btn_jobduel, !Singleton<JobDuelMode>.Instance.IsStartJD, false);
			modifyButtonList(true, btn_jdbet, !Singleton<JobDuelMode>.Instance.IsShowBet, false);
			modifyButtonList(true, btn_jdFinals, !Singleton<JobDuelMode>.Instance.isOpenMyVs, false);

			modifyButtonList(true, btn_twelveHolyWar, !Singleton<TwelveHolyWarMode>.Instance.ShowActivity, false);

			// With a double-time end of 1000 and a server timestamp of 999, the flag is false; at
			// 1000 or later it is true.
			modifyButtonList(true, btn_CampKitchenDouble, (Singleton<CampMode>.Instance.CampKitchenDoubleTime <= ServerTime.Instance.Timestamp), false);

			bool qqInviteFriend = GameConfig.QQInviteFriend;
			int valution = GetQQInviteLocalValue();
			// The flag is true when QQ invites are disabled in config or today's stored value is
			// 1.
			modifyButtonList(true, btnQQInvite, !qqInviteFriend || valution == 1, false);

			//占卜红点
			updateDivinationIcon();

			UpdateDaysGiftView();

			modifyButtonList(true, btn_act_daluandou, !Singleton<PVPLuanDouMode>.Instance.ShowTips, true);
		}

		public void SetMapName(SysMapVo map)
		{
			// Either reference being null makes this a no-op.
			if (btnMap != null && map != null)
			{
				btnMap.label.text = map.name;
			}
		}

		/// <summary>
		/// 充值按钮
		/// </summary>
		/// <param name="go"></param>
		private void OnRechangeClick(GameObject go)
		{
			// isfirstBtn_Recharge is cleared on the first click only; the recharge view opens on
			// every click.
			if (isfirstBtn_Recharge)
			{
				isfirstBtn_Recharge = false;
			}
			Singleton<RechangeAddView>.Instance.OpenView();
		}
		private int GetQQInviteLocalValue()
		{
			var curTime = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
			// The day index is 31*(12*Year+Month)+Day, with Day from 1 to 31, so each calendar day
			// gets a distinct key for the account. SetQQInviteLocalValue must build the key the
			// same way.
			int index = curTime.Year * 12 * 31 + curTime.Month * 31 + curTime.Day;
			// A missing key reads as 0, which leaves the invite flag false when invites are
			// enabled.
			int valution = LocalVarManager.GetInt(MeVo.instance.accountName + index.ToString(), 0, true);
			return valution;
		}
		public void SetQQInviteLocalValue()
		{
			var curTime = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
			int index = curTime.Year * 12 * 31 + curTime.Month * 31 + curTime.Day;
			// Storing 1 under today's key makes later updateActBtnState calls compute a true flag
			// for btnQQInvite until the day changes.
			LocalVarManager.SetInt(MeVo.instance.accountName + index.ToString(), 1, true);

			// The button is refreshed right away with the same true flag, rather than waiting for
			// the next full refresh.
			modifyButtonList(true, btnQQInvite, true, true);
		}

		/// <summary>
		/// 设置各个体验玩法的按钮状态
		/// </summary>
		/// <param name="btn"></param>
		/// <param name="typeValue"></param>
		private void setExperienceActBtn(Button btn, int typeValue)
		{
			// A null button is ignored and is not registered.
			if (null == btn)
			{
				return;
			}
			// typeValue is captured by the lambda, so each button opens its own experience item. A
			// leftover "effect" child is removed through ShowFirstActEffect before the item opens.
			btn.onClick = (GameObject go) =>
			{
				GameObject obj = NGUITools.FindChild(go, "effect");
				if (obj != null)
				{
					ShowFirstActEffect(go.GetComponent<Button>(), false);
				}
				Singleton<ExperienceMode>.Instance.OpenExperieItem(typeValue);
			};
			btn.SetActive(false);

			// The indexer overwrites any earlier button with the same typeValue, and btn_hook is
			// never stored.
			if (btn != btn_hook) experienceActBtnDic[typeValue] = btn;
		}

		protected override void HandleBeforeCloseView()
		{
			// The guide callback runs at most once per close and is cleared, so a later close does
			// not run it again.
			if (guideDelegate != null)
			{
				guideDelegate();
				guideDelegate = null;
			}
		}

		private void AddLingshiBtnClick(GameObject go)
		{
		}
	}
}
