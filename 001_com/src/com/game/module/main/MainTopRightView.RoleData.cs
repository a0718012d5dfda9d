/*
 * Handles role and activity events for the main view's top-right button bar. A level-up refreshes
 * most activity buttons through modifyButtonList, then offers any level-gated use-items, the
 * level-card hint and one-time popups. Each popup is gated by a per-player PlayerPrefs key. Other
 * handlers each react to one module event code and toggle a single button. Polling methods refresh
 * the download-gift progress label and the online-gift countdown. Helpers cover auto-pathing to a
 * display, a one-shot global click hook for guides, and attaching a loaded effect to a button.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.map;
using com.game.module.Guide;
using com.game.module.test;
using UnityEngine;
using Proto;
using com.u3d.bases.debug;

using com.net;
using Com.Game.Module.Equip;
using com.game.sound;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using Com.Game.Module.Guild;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.vo;
using com.game.data;
using com.game.module.fight;
using Com.Game.Module.Activity;
using com.game.module.GodTree;
using com.game.utils;
using com.game.module.giftlottery;
using Com.Game.Module.Arena;
using Com.Game.Module.SummonBoss;
using com.game.module.WildBoss;
using com.game.module.BraveDuel;
using Com.Game.Module.TopList;
using Com.Game.Module.LimitTimeChallenge;
using com.game.cmd;
using Assets.Scripts.com.game.module.GuildRift;
using com.game.module.InvestPlan;
using com.game.module.siege;
using com.game.module.JobDuel;
using Com.Game.Module.GoodsLimitsShop;
using com.game.module.GiftSevenDay;
using com.game.module.TreasureBag;
using com.game.start;
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Arena;
using com.game.module.effect;
using Assets.Scripts.com.game.module.GodnessLight;
using com.game.module.Experience;
using Com.Game.Module.Boss;
using com.game.module.RoleReborn;
using Com.Game.Module.GoodsSend;
using com.game.module.Mall;
using com.game.module.SystemData;
using com.game.module.LoginAward;
using com.game.module.TwelveHolyWar;
using com.game.autoroad;
using Com.Game.Module.Waiting;
using PCustomDataType;
using XLua;

namespace com.game.module.main {
	public partial class MainTopRightView : BaseView<MainTopRightView> {

		/// <summary>
		/// Acts only on the level-up code. Every modifyButtonList call passes the inverse of its
		/// module's show condition as the third argument. The one-time popups run last, in
		/// OnceOpen, after the buttons have been refreshed.
		/// </summary>
		void UpdateRoleDataHandler(object sender, int code) {
			if (code == RoleMode.Instance.PLAYER_UPGRADE_INFO)
			{
				Singleton<ActivityMode>.Instance.checkLevelTips();
				updateDivinationIcon();
				updateLoginGift();
				UpdateDaysGiftView();
				modifyButtonList(true, btn_roleReborn, !Singleton<RoleRebornMode>.Instance.ShowTips);
				modifyButtonList(true, btn_Qiri, !Singleton<GiftSevenDayMode>.Instance.IsOpen);
				modifyButtonList(true, btnSevenDay, !Singleton<ActivityMode>.Instance.ShowSevenDay, false);
				modifyButtonList(true, btnKFHD, !OpenLevelLimitManager.CheckOpenState(326) || !RankMode.Instance.m_IsShowActivity);
				modifyButtonList(true, btn_mouthCard, !OpenLevelLimitManager.CheckOpenState(358));
				modifyButtonList(true, btnTouZi, Singleton<InvestPlanMode>.Instance.AllGet || !Singleton<InvestPlanMode>.Instance.IsOpen);
				modifyButtonList(true, btn_devil, !(Singleton<BossRandomMode>.Instance.ShowTips || Singleton<WildBossMode>.Instance.isShowIcon), false);
				modifyButtonList(true, btn_GodTree, !Singleton<GodTreeMode>.Instance.ShowGodTree);
				modifyButtonList(true, btn_GiftLottery, !Singleton<GiftLotteryMode>.Instance.ShowGiftLottery);
				modifyButtonList(true, btn_LimitTimeChallenge, !Singleton<LimitTimeChallengeMode>.Instance.ShowLimitTimeChallenge);
				modifyButtonList(true, btn_bd, !Singleton<BraveDuelMode>.Instance.isStart);
				modifyButtonList(true, btn_robber, !(GuildMode.Instance.RobberIsOpen && OpenLevelLimitManager.CheckOpenState(138)));
				modifyButtonList(true, btnTreasureBag, !Singleton<TreasureBagMode>.Instance.IsOpen);
				modifyButtonList(true, btn_act_guildRift, !Singleton<Assets.Scripts.com.game.module.GuildRift.GuildRiftMode>.Instance.IsStart);
				modifyButtonList(true, btn_jobduel, !Singleton<JobDuelMode>.Instance.IsStartJD);
				modifyButtonList(true, btn_jdbet, !Singleton<JobDuelMode>.Instance.IsShowBet);
				modifyButtonList(true, btn_jdFinals, !Singleton<JobDuelMode>.Instance.isOpenMyVs);
				modifyButtonList(true, btnGodnessLight, !Singleton<GoddessLightMode>.Instance.IsShowMainViewIcon());
				modifyButtonList(true, btn_twelveHolyWar, !Singleton<TwelveHolyWarMode>.Instance.ShowActivity);
				UpdateGitTips();
				UpGoodsMindUse();
				HintBuyLevelCard();
				
				// Sets the recharge-button flag only on the exact level from guide limit 322. A
				// level-up that skips past that level does not set it.
				if (BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(322).lvl == MeVo.instance.Level)
				{
					isfirstBtn_Recharge = true;
				}
				// OnceOpen reads btn_mouthCard's active state, so it has to run after
				// modifyButtonList has updated that button above.
				OnceOpen();
			}
		}
		
		/// <summary>
		/// Shows each popup at most once per player id. The PlayerPrefs key is written and saved
		/// before the view-open check. A popup skipped because another view is open, or because the
		/// map is not wild, is never offered again.
		/// </summary>
		void OnceOpen()
		{
			if (btn_mouthCard.gameObject.activeSelf)
			{
				
				// Both conditions must hold: the level equals the month card's open level, and the
				// key is unset. GetInt defaults to 0 when the key is missing.
				if (OpenLevelLimitManager.GetOpenLevel(358) == MeVo.instance.Level &&
				    PlayerPrefs.GetInt(MeVo.instance.Id + "btn_mouthCard", 0) == 0)
				{
					Singleton<WaitingView>.Instance.CloseView();
					PlayerPrefs.SetInt(MeVo.instance.Id + "btn_mouthCard", 1);
					PlayerPrefs.Save();
					// The bottom-right bar is reset first when btnHide is false, and the popup
					// then closes itself after 15 seconds.
					if (!ViewManager.hasOpen&& MapParser.Instance.IsWildMap) {
						if(!Singleton<MainBottomRightView>.Instance.btnHide.value){
							Singleton<MainBottomRightView>.Instance.reset ();
						}
						Singleton<MouthCardView>.Instance.TweenOpenView ();
						vp_Timer.In (15f, Singleton<MouthCardView>.Instance.AutoCloseView, null);
					}
				}
				
			}

			// These branches form an else-if chain, so at most one of the level-19 or level-32
			// popups is checked per call. Both require fewer than three entries in the mall's done
			// list.
			if (MeVo.instance.Level == 19 && Singleton<MallMode>.Instance.m_InitalInfo.done.Count<3 &&
			    PlayerPrefs.GetInt(MeVo.instance.Id + "shouchongSmall", 0) == 0)
			{
				Singleton<WaitingView>.Instance.CloseView();
				PlayerPrefs.SetInt(MeVo.instance.Id + "shouchongSmall", 1);
				PlayerPrefs.Save();
				if (!ViewManager.hasOpen&& MapParser.Instance.IsWildMap) {
					if(!Singleton<MainBottomRightView>.Instance.btnHide.value){
						Singleton<MainBottomRightView>.Instance.reset ();
					}
					Singleton<VipTipsView>.Instance.OpenView ();
				}
				Debug.Log("19级是不是有其他界面打开"+ViewManager.hasOpen+"地图类型+" +MapParser.Instance.IsWildMap);
			}
			else if (MeVo.instance.Level == 32 && Singleton<MallMode>.Instance.m_InitalInfo.done.Count<3 &&
			         PlayerPrefs.GetInt(MeVo.instance.Id + "shouchongBig", 0) == 0)
			{
				Singleton<WaitingView>.Instance.CloseView();
				PlayerPrefs.SetInt(MeVo.instance.Id + "shouchongBig", 1);
				PlayerPrefs.Save();
				if (!ViewManager.hasOpen&& MapParser.Instance.IsWildMap) {
					if(!Singleton<MainBottomRightView>.Instance.btnHide.value){
						Singleton<MainBottomRightView>.Instance.reset ();
					}
					// The charge view opens after 0.5 seconds, and its auto-close is scheduled 15
					// seconds from this call, not from the opening.
					vp_Timer.In(0.5f, Singleton<InitalChargeView>.Instance.TweenOpenView);
					vp_Timer.In(15, Singleton<InitalChargeView>.Instance.AutoCloseView);
				}
				Debug.Log("32级是不是有其他界面打开"+ViewManager.hasOpen+"地图类型+" +MapParser.Instance.IsWildMap);
				
			}
		}

		/// <summary>
		/// Does anything only at exactly level 79. GetInt without a default returns 0 for a missing
		/// key, so the deadline is stored on the first visit only. Later calls see the saved
		/// nonzero timestamp and keep it.
		/// </summary>
		void HintBuyLevelCard()
		{
			if(MeVo.instance.Level == 79)
			{
				if (PlayerPrefs.GetInt(MeVo.instance.Id + Singleton<MallMode>.Instance.LEVEL59_Str) == 0&&!Singleton<MallMode>.Instance.MallDiscountGoodsMsgList.Contains(100158))
				{
					// The deadline is 7200 added to the server timestamp. It is kept both in
					// memory and in the prefs key.
					Singleton<MallMode>.Instance.LEVEL59_Time = ServerTime.Instance.Timestamp + 7200;
					PlayerPrefs.SetInt(MeVo.instance.Id + Singleton<MallMode>.Instance.LEVEL59_Str, (ServerTime.Instance.Timestamp + 7200));
					PlayerPrefs.Save();
				}

				// The level-card view is not opened when this view is hidden or when goods 100158
				// is already in the discount list.
				if (!Singleton<MainTopRightView>.Instance.gameObject.activeInHierarchy ||
					Singleton<MallMode>.Instance.MallDiscountGoodsMsgList.Contains(100158))
					return;

				// An already open MainActiveThingView is closed first, so it reopens with the
				// LevelCard type.
				if (Singleton<MainActiveThingView>.Instance.IsOpened)
						Singleton<MainActiveThingView>.Instance.CloseView();
					Singleton<MainActiveThingView>.Instance.OpenView(MainActiveThingView.Type.LevelCard, false);
			}
		}

		/// <summary>
		/// Collects the use-items for any level threshold crossed by this level-up into
		/// GoodsMindUseView's list, then opens it. Only the first matching branch runs. For
		/// example, oldLevel 95 and newLevel 132 match the 100 branch, which adds the 100 and 60
		/// items, and the 130 branch is never tested.
		/// </summary>
		void UpGoodsMindUse()
		{
			List<PGoods> lv60;
			List<PGoods> lv100;
			List<PGoods> lv130;
			List<PGoods> lv150;

			lv60 = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100039);
			lv100 = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100040);
			lv130 = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100041);
			lv150 = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100042);


			List<PGoods> pgs = new List<PGoods>();

			if (RoleMode.Instance.oldLevel < 60 && RoleMode.Instance.newLevel >= 60)
			{
				if (lv60.Count > 0)
					pgs.AddRange(lv60);
			}
			else if (RoleMode.Instance.oldLevel < 100 && RoleMode.Instance.newLevel >= 100)
			{
				if (lv100.Count > 0)
					pgs.AddRange(lv100);
				if (lv60.Count > 0)
					pgs.AddRange(lv60);
			}
			else if (RoleMode.Instance.oldLevel < 130 && RoleMode.Instance.newLevel >= 130)
			{
				if (lv130.Count > 0)
					pgs.AddRange(lv130);
				if (lv100.Count > 0)
					pgs.AddRange(lv100);
				if (lv60.Count > 0)
					pgs.AddRange(lv60);
			}
			else if (RoleMode.Instance.oldLevel < 149 && RoleMode.Instance.newLevel >= 149)
			{ 
				if (lv150.Count > 0)
					pgs.AddRange(lv150);
				if (lv130.Count > 0)
					pgs.AddRange(lv130);
				if (lv100.Count > 0)
					pgs.AddRange(lv100);
				if (lv60.Count > 0)
					pgs.AddRange(lv60);
			}

			// Items whose id is already in the view's list are skipped, so repeated level-ups do
			// not add duplicates.
			for (int i = 0; i < pgs.Count; i++)
			{
				if (Singleton<GoodsMindUseView>.Instance.pgoods.Find(o => o.id == pgs[i].id) == null)
				{
					Singleton<GoodsMindUseView>.Instance.pgoods.Add(pgs[i]);
				}
			}
			// The view opens whenever its list is non-empty, including entries left from earlier
			// calls.
			if (Singleton<GoodsMindUseView>.Instance.pgoods.Count > 0)
			{
				Singleton<GoodsMindUseView>.Instance.OpenListView();
			}
		}

		/// <summary>
		/// Runs for every code except 9. The param carries a button type and a state, and state
		/// true means the button should be visible.
		/// </summary>
		void UpdateExperienceActBtn(System.Object sender, int code, System.Object param)
		{
			if (code != 9)
			{
				ExperienceActBtnUpdateEvent temp = param as ExperienceActBtnUpdateEvent;
				Button btn = null;
				if (experienceActBtnDic.ContainsKey(temp.type))
				{
					btn = experienceActBtnDic[temp.type];
				}
	           
				if (btn != null)
				{
					// The active state is captured before modifyButtonList. This lets the step
					// below detect a hidden-to-shown change.
					var bf = btn.gameObject.activeSelf;
					modifyButtonList(true, btn, !temp.state);
					if (!temp.state)
					{
						// A hidden button loses its entry in dictEffect.
						dictEffect.Remove(btn);
					}
	                // When a button has just appeared, and the function view is open with no guide
	                // showing, the function view's ShowView is called with false.
	                if (!bf && temp.state && Singleton<MainTopGongNengView>.Instance.IsOpened && !Singleton<GuideModel>.Instance.IsShowGuide)
	                {
		                Singleton<MainTopGongNengView>.Instance.ShowView(false);
	                }
				}

				// The new state is recorded only for types already present in the daily limit
				// dictionary. No new keys are added.
				if (ExperienceMode.Instance.dailyXianshiLimitHhhds.ContainsKey(temp.type))
				{
					ExperienceMode.Instance.dailyXianshiLimitHhhds[temp.type] = temp.state;
				}
			}
		}

		void UpdateGoodsSendHandler(System.Object sender, int code)
		{
			if (code == 21)
			{
				modifyButtonList(true, btnBackMaterials, !GoodsSendMode.Instance.IsShowMainViewBackMaterailsBtn());
			}
		}
		void updateLoginGift()
		{
		}

		void UpdateRankHandler(System.Object sender, int code)
		{
			if (code == 110)
			{
				modifyButtonList(true, btnKFHD, !OpenLevelLimitManager.CheckOpenState(326) || !RankMode.Instance.m_IsShowActivity);
			}
		}

		void UpdateGoodsLimitsShop(System.Object sender, int code)
		{
			if (code == GoodsLimitsShopMode.Instance.UPDATE_LIMITSHOP)
			{
				modifyButtonList(true, btn_GoodsLimitsShop, !GoodsLimitsShopMode.Instance.IsOpen);
			}
		}
		/// <summary>
		/// Code 23 refreshes the hundred-gift button. The popup below uses the same
		/// save-before-check pattern as OnceOpen, under its own key.
		/// </summary>
		void UpdateOnlineInfoHandler(System.Object sender,int code)
		{
			if (code == 23)
			{
				modifyButtonList(true, btn_hundred, ActivityMode.Instance.isGetHundred);
				if (btn_hundred.gameObject.activeSelf && !ActivityMode.Instance.isGetHundred
					&& PlayerPrefs.GetInt(MeVo.instance.Id + "ShowHundredTips", 0) == 0)
				{
					Singleton<WaitingView>.Instance.CloseView();
					PlayerPrefs.SetInt(MeVo.instance.Id + "ShowHundredTips", 1);
					PlayerPrefs.Save();
					if (!ViewManager.hasOpen&& MapParser.Instance.IsWildMap) {
						if(!Singleton<MainBottomRightView>.Instance.btnHide.value){
							Singleton<MainBottomRightView>.Instance.reset ();
						}
						// OnShow(null) is called before the gift view opens. The gift view then
						// closes itself after 15 seconds.
						OnShow(null);
						Singleton<HundredGiftView>.Instance.TweenOpenView();
						vp_Timer.In (15f, Singleton<HundredGiftView>.Instance.AutoCloseView, null);
					}
				}
			}
		}
		void UpdateGuildTreasureHandler(System.Object sender, int code, System.Object param)
		{
			if (code == 1)
			{
				GuildVaultInfoMsg_126_1 temp = param as GuildVaultInfoMsg_126_1;
				// The treasure button is shown only when the message state is 2 and the count is
				// positive.
				bool isOpen = temp.state == 2 && temp.count > 0;
				modifyButtonList(true, btn_GuildTreasure, !isOpen);
			}
		}

		
		/// <summary>
		/// While the treasure is open, subtracts the server timestamp from the mode's end time.
		/// Once that reaches zero or below, it requests fresh vault status from the server.
		/// </summary>
		void GuildTreasureTime()
		{
			if (Singleton<GuildTreasureMode>.Instance.isOpenTreasure())
			{
				int temp = (int)Singleton<GuildTreasureMode>.Instance.m_time - ServerTime.Instance.Timestamp;
				if (temp <= 0)
				{
					//请求状态
					Singleton<GuildTreasureControl>.Instance.Send_126_1();
					temp = 10;
				}
			}
		}

		/// <summary>
		/// 倒计时下载礼包
		/// </summary>
		void CountDownloadGift()
		{
			// Throttles the body to at most once per 0.2 seconds of Time.time. m_DownBtnUpdateTime
			// holds the next allowed run time.
			if (m_DownBtnUpdateTime < Time.time)
			{
				m_DownBtnUpdateTime = Time.time + 0.2f;
                // The label flag ignores open state 292, while the button visibility below
                // requires it. The label can therefore be updated while the button is hidden.
                bool isCanDownLoad = AppStart.isSubPackage &&
		                             (!Singleton<LoginAwardMode>.Instance.SplitStatus ||
		                              !GameDownLoadingManager.instance.GetDownloadFinish());

		        if (AppStart.isSubPackage && OpenLevelLimitManager.CheckOpenState(292))
		        {
			        if (!Singleton<LoginAwardMode>.Instance.SplitStatus ||
			            !GameDownLoadingManager.instance.GetDownloadFinish())
			        {
				        // modifyButtonList is called only when the current active state differs
				        // from the wanted one. This avoids a call on every tick.
				        if (!btn_download.gameObject.activeSelf)
				        {
					        modifyButtonList(true, btn_download, false);
				        }
			        }
			        else if (btn_download.gameObject.activeSelf)
			        {
				        modifyButtonList(true, btn_download, true);
			        }
		        }
		        else if (btn_download.gameObject.activeSelf)
		        {
			        modifyButtonList(true, btn_download, true);
		        }
		        
				if (isCanDownLoad)
				{
					if (GameDownLoadingManager.instance.GetDownloadFinish())
					{
						lab_downlaod.text = LanguageManager.GetWord("MainTopRightView_600");
					}
					else
					{
						var all = GameDownLoadingManager.instance.totalCount;
						var down = GameDownLoadingManager.instance.DownCount();
						// The progress is a fraction of totalCount, printed with two decimals. For
						// example, 37 of 200 gives 0.185, which shows as "18.50%".
						var jd = (down * 1.0f) / all;
						lab_downlaod.text = string.Format("{0:f}%", jd * 100);
					}
				}
			}
		}

		/// <summary>
		/// When the button is inactive, this call only re-activates it if some gift is unclaimed,
		/// and it returns. When the button is active and everything is claimed, it hides the button
		/// and clears the hint flag. The countdown is updated only on a later call.
		/// </summary>
		void CountDownOnline(float value)
		{
			var isShow = Singleton<ActivityView>.Instance.CheckAllGet();
			if (!_btnZaixian.gameObject.activeInHierarchy)
			{
				if (!isShow)
					_btnZaixian.SetActive(true);
				return;
			}
			else if (_btnZaixian.gameObject.activeInHierarchy &&isShow)
			{
				_showOnlineHit = false;
				_btnZaixian.SetActive(false);
				return;
            }

			// The label is rewritten only when the whole-second value changes or the time is zero.
			// For example, 12.7 and then 12.3 both truncate to 12, so the second call does
			// nothing.
			if (ActivityMode.Instance.OnlineGiftTime == 0 || lastSecond != (int) ActivityMode.Instance.OnlineGiftTime)
			{
				lastSecond = (int) ActivityMode.Instance.OnlineGiftTime;
				UpdateOnlineInfo(ActivityMode.Instance.OnlineGiftTime);
			}
		}

		/// <summary>
		/// 显示或者关闭在线领取的奖励
		/// </summary>
		private void UpdateOnlineInfo(float time)
		{
            // When tips are pending, the label shows fixed text. Otherwise it shows the remaining
            // time as hh:mm:ss. Convert.ToInt32 rounds the float to the nearest integer rather
            // than truncating it.
            if (ActivityMode.Instance.ShowOnlineGiftTips)
			{
				_labZaixian.text = LanguageManager.GetWord("MainTopRightView_200");
				_showOnlineHit = true;
			}
			else
			{
				_showOnlineHit = false;
				_labZaixian.text = TimeUtil.GetTimeHhmmss(Convert.ToInt32(time));
			}
		}

		public void EndPlay() {
			

		}

		/// <summary>
		/// 寻路到某个目标显示
		/// </summary>
		/// <param name="display">Display.</param>
		void MoveTo(BaseDisplay display)
		{
			// Nothing is opened unless both the display and its GoBase are present. The shield
			// view opens before pathing starts.
			if (display == null)
			{
				return;
			}
			if (display.GoBase == null)
			{
				return;
			}
			Singleton<AutoShieldView>.Instance.OpenView();
			AutoRoad.intance.moveTo(display);
		}

		/// <summary>
		/// Works as a one-shot global click hook. A click anywhere except on the registered object
		/// runs the stored delegate. Both fields are cleared after any click, so the delegate fires
		/// at most once.
		/// </summary>
		void GuideGlobalHandler(UnityEngine.GameObject target)
		{
			if (guideObj != target && guideDelegate != null)
				guideDelegate();
			guideDelegate = null;
			guideObj = null;
		}

		public void SetGuildeGlobaHandler(UIWidgetContainer.GuideDelegate handler, GameObject go)
		{
			guideDelegate = handler;
			guideObj = go;
			UICamera.SetUIGlobalClickHandler(GuideGlobalHandler, false);
		}

		/// <summary>
		/// 设置首充/比奇送宝/活动一级界面按钮特效
		/// </summary>
		/// <param name="btn">需要播放的按钮</param>
		/// <param name="isShowEffect">true 播放 false 清除</param>
		public void ShowFirstActEffect(Button btn, bool isShowEffect)
		{
            // The child named "effect" marks an existing effect. Removing it handles the false
            // case, and finding it stops a second copy from loading.
            GameObject effect = NGUITools.FindChild(btn.gameObject, "effect");

            if (!isShowEffect)
            {
                if (effect != null)
                {
                    GameObject.Destroy(effect);
                    effect = null;
                }
                return;
            }

            if (effect != null)
            {
                return;
            }

            string url = UrlUtils.GetUIEffectUrl("30060");
            AssetManager.Instance.LoadAsset<GameObject>(url, onloadFinish, null);
            // The load finishes later, so the button may have gained an "effect" child in the
            // meantime. That child is destroyed before the new instance is attached, which leaves
            // a single effect.
            void onloadFinish(GameObject obj1)
			{
				if (obj1 != null)
				{
                    effect = NGUITools.FindChild(btn.gameObject, "effect");

                    if (effect != null)
                    {
                        GameObject.Destroy(effect);
                        effect = null;
                    }
                    GameObject obj2 = GameObject.Instantiate(obj1) as GameObject;
                    CommonEffectControler.DoGameObject(obj2, url);

                    // The effect's layer follows this view's layer. It goes to Viewport when the
                    // view is on NGUI, and to TopUI otherwise.
                    switch (LayerMask.LayerToName(this.gameObject.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(obj2, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(obj2, LayerMask.NameToLayer("TopUI"));
                            break;
                    }

                    // The object stays inactive while it is named, parented and placed, and it is
                    // activated only at the end.
                    obj2.SetActive(false);
                    obj2.name = "effect";
                    // Assigning transform.parent keeps the world scale and changes the local
                    // scale. The scale is saved first and restored after reparenting.
                    Vector3 scale = obj2.transform.localScale;
                    obj2.transform.parent = btn.transform;
                    obj2.transform.localPosition = new Vector3(2f, 5f, 0);
                    obj2.transform.localScale = scale;
                    obj2.transform.localEulerAngles = Vector3.zero;

                    obj2.SetActive(true);
				}
			}
		}

		/// <summary>
		/// 七天登录按钮显示
		/// </summary>
		void UpdateLoginSevenDay()
		{
			// An open day of 10 indexes the gift table by ActivityMode.Day and shows the "today"
			// marker. Any other day indexes the table by that day directly.
			byte day = Singleton<ActivityMode>.Instance.GetOpenDay();
			List<SysGiftVo> list = BaseDataMgr.instance.GetDataListByType<SysGiftVo>();
			SysGiftVo data;
			if (day == 10)
			{
				data = list[(int) Singleton<ActivityMode>.Instance.Day];
				btnSevenDay.FindChild("today").SetActive(true);
			}
			else
			{
				btnSevenDay.FindChild("today").SetActive(false);
				data = list[day];
			}

			// goods is indexed by job minus one, so job is taken as 1-based. The first value of
			// its first entry is looked up as an item id. The desc label gets words_outside
			// whether or not the lookup finds an item.
			SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(data.goods[MeVo.instance.job - 1][0][0]);
			if (vo != null)
			{
				btnSevenDay.FindInChild<UILabel>("desc").text = data.words_outside;
			}
			else
			{
				SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(data.goods[MeVo.instance.job - 1][0][0]);
				btnSevenDay.FindInChild<UILabel>("desc").text = data.words_outside;
			}
		}
	}
}
