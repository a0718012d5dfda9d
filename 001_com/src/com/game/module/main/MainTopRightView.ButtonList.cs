/*
 * Keeps the main screen's top-right button bar in step with game state. It decides which buttons
 * show, lays them out and handles their clicks. modifyButtonList records a button's activity id in
 * openActivityIdList and adds it to or removes it from _allButtonsTop, then calls
 * UpdateButtonOpenStatus. That method runs CalculateOpenedButton to rebuild _openedButtonsTop and
 * then SetButtonPositionTop to place and show those buttons, so the calculation must come first.
 * Most click handlers close all views and open one target view, and some first call
 * ShowFirstActEffect with false when the button has an "effect" child.
 */
using com.game;
using com.game.consts;
using com.game.data;
using Com.Game.Module.Arena;
using com.game.module.Guide;
using com.game.module.map;
using com.game.module.Mall;
using com.game.module.Store;
using com.game.module.TurnPlate;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Activity;
using Com.Game.Module.Arena;
using Com.Game.Module.GoodsSend;
using com.game.module.InvestPlan;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.TopList;
using UnityEngine;
using System.Collections.Generic;
using System;
using com.game.module.LoginAward;
using com.game.module.test;
using com.game.Public.Message;
using com.game.module.Task;
using com.game.manager;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Divination;
using Assets.Scripts.com.game.module.main;
using Assets.Scripts.com.game.utils;

namespace com.game.module.main
{

    public partial class MainTopRightView : BaseView<MainTopRightView>
    {  
        #region ClickHandles
        /// <summary>
        /// 修改按钮列表
        /// 逻辑加在这
        /// </summary>
        /// <param name="rePosition">是否刷新排序</param>
        public void modifyButtonList(bool top, Button btn, bool isRemove = false, bool rePosition = true)
        {
            // Only buttons mapped in buttonIdDic have their id tracked, and adding checks first so
            // each id appears at most once in openActivityIdList.
            if (buttonIdDic.ContainsKey(btn))
            {
                if (isRemove)
                {
                    if (openActivityIdList.Contains(buttonIdDic[btn]))
                    {
                        openActivityIdList.Remove(buttonIdDic[btn]);
                    }
                }
                else
                {
                    if (!openActivityIdList.Contains(buttonIdDic[btn]))
                    {
                        openActivityIdList.Add(buttonIdDic[btn]);
                    }
                }
            }
            // btn_devil still has its id tracked above, but it never enters or leaves the button
            // lists.
            if (btn == null || btn == btn_devil) return;
            // 添加或者删除列表并重排      
            if (top)
            {
                // Only the top list is edited here, so with top false the call does nothing beyond
                // the id tracking.
                if (_allButtonsTop == null) return;
                if (isRemove)
                {
                    // The button is hidden before it is dropped because later layout passes walk
                    // only _allButtonsTop and would never hide it again.
                    if (_allButtonsTop.IndexOf(btn) != -1 )
                    {
                        btn.SetActive(false);
                        _allButtonsTop.Remove(btn);
                    }
                }
                else
                {
                        // Adding does not activate the button; the layout pass decides whether it
                        // shows.
                        if (_allButtonsTop.IndexOf(btn) == -1 )
                                _allButtonsTop.Add(btn);
                }
                // With rePosition false the list changes but openness and layout are not
                // recomputed until a later call passes true.
                UpdateButtonOpenStatus(true, null, rePosition);
            }
        }
        private void OnDailyGiftClick(GameObject go)
        {
            UIGuideConst.openByUIGuideID2(350);
        }
        #endregion
        /// <summary>
        /// 更新按钮的开启状态，取决于
        /// 1.功能是否开启
        /// 2.是否满足进度需求
        /// </summary>
        /// <param name="flyBtn">飞出按钮，如果有飞出按钮，则检查时该按钮是显示的</param>
        public void UpdateButtonOpenStatus(bool top = true, Button flyBtn = null, bool rePosition = true)
        {
            if (gameObject == null) return;
            // Both steps are skipped when rePosition is false, leaving the current layout
            // untouched.
            if (rePosition) CalculateOpenedButton(top, flyBtn);

            if(top && rePosition) SetButtonPositionTop(flyBtn);
        }

		/// <param name="flyBtn">是否强制显示指定的按钮</param>
		private void CalculateOpenedButton(bool top, Button flyBtn = null) {
			// With top false, the right-side list is filled, still from the top button list.
			var openBtnList = top ? _openedButtonsTop : _openedButtonsRight;
            var allBtnList = _allButtonsTop;
			if (openBtnList == null) return;
			openBtnList.Clear();

            // 构造任务Id 以及类型（接取或完成）用于判断按钮是否需要开启
			int mainTaskParam = 1;
			var mainTask = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
			if (mainTask != null)
            {
                mainTaskParam = (int)mainTask.TaskId * 10 + TaskUtil.GetTaskTriggerType(mainTask);
			}
			
			// 确定是否开启
			for (int i = 0; i < allBtnList.Count; i++) {
                Button btn = allBtnList[i];
				// 检查指定等级的按钮是否开启了
                if (levelLimit.ContainsKey(btn) && MeVo.instance.Level < levelLimit[btn]) {
                    continue;
                }
                // btnCopy, btnLilian1 and btnSign are never placed in the opened list by this
                // pass.
                if (btn == btnCopy){
                    continue;
                }
                if (btn == btnLilian1)
                {
                    continue;
                }
                if (allBtnList[i] == btnSign) {
					continue;
				}
                // btn_muse also needs function 307 to be open.
                if (btn == btn_muse && !GameConfig.isFuncOpen(307))
                {
                    continue;
                }
				// 检查是不是需要飞出的按钮
                if (flyBtn != null && flyBtn == allBtnList[i]) {
					openButtonAdd(openBtnList, allBtnList[i]);
				} else if ( _buttonGuideRelation.ContainsKey(allBtnList[i]) ) {
					// 检查按钮需要的任务条件
					SysGuideVo data = BaseDataMgr.instance.GetDataById<SysGuideVo>((uint)_buttonGuideRelation[allBtnList[i]]);
                    // The first number of the guide's condition string is taken as the task id.
                    int[] condition = StringUtils.GetArrayStringToInt(data.condition);
					int taskid = condition[0];
                    int buttonparam = data.trigger_type + taskid*10;//配置表 trigger_type 与 类型的关系
					// The comparison is strict: a button needing task 1005 with trigger type 1
					// (10051) opens once the main task reaches 10052, but not at 10051 itself.
					if (mainTaskParam > buttonparam) {
						openButtonAdd(openBtnList, allBtnList[i]);
					}
				}
                else {
					openButtonAdd(openBtnList, allBtnList[i]);
				}
			}
		}
        /// <summary>
        /// Filters a candidate before adding it: null or duplicate buttons, review-mode and
        /// banshu-closed buttons, and non-first-row buttons while icons are hidden are all
        /// rejected.
        /// </summary>
        private void openButtonAdd(List<Button> btnList, Button btn)
        {
            if (btnList==null||btn == null || btnList.Contains(btn)) return;

            // The download tip is shown every time the button is added while downloading is
            // unfinished; the button is still added.
            if (btn == btn_download && !GameDownLoadingManager.instance.GetDownloadFinish())
            {
                GameDownLoadingManager.instance.ShowDownLoadTip();
            }
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                if (btn == btnLoginReward || btn == btnSign || btn == btn_roulette || btn == btn_cangbaoge)
                    return;
            }
            
            if (GameConfig.IS_BANSHU && banshuClosed.IndexOf(btn) != -1) return;
            // When MainTopGongNengView is open, no button is added at all, so the opened list
            // stays empty.
            if ((IsHideIcon && firstRow.IndexOf(btn) == -1)||Singleton<MainTopGongNengView>.Instance.IsOpened) return;
            btnList.Add(btn);
        }
        #region Top

        /// <summary>
        /// Lays out in two passes: opened first-row buttons go right to left from rightX on y = 0,
        /// 60 apart. For example, the third opened first-row button gets x = rightX - 120.
        /// </summary>
        private void SetButtonPositionTop(Button flyBtn = null) {
			// 布局的宽度
			float width = 60;

			int count = 0;
			float startX = 0, startY = 0, x = 0,y = 0;
			Vector3 topPos;
			BoxCollider coll;
			// 首行的显示模式
			foreach (Button btn in firstRow) {
				if (_openedButtonsTop.Contains(btn)) {
					topPos = btn.transform.localPosition;
					coll = btn.GetComponent<BoxCollider>();
					startX = -width * count + MainTopRightView.rightX;
					x = startX;
                    y = 0;
                    count++;
					topPos.x = x;
					topPos.y = y;
                    topPos.z = 0;
					btn.SetActive(true);
                    // The position is only written when the button already sits under one of the
                    // row containers.
                    if (btn.transform.parent == topRowTrans || btn.transform.parent == horizontalTrans || btn.transform.parent == horizontalconst.transform)
                    {
                        btn.transform.localPosition = topPos;
                    }
				}
			}

			float dbY = 0;
			float dbX = 0;
			int hcount = 0;
			width = 60;
			float height = 60;
			int count2 = 0;
			startX = 0; startY = 0; x = 0; y = 0;
			if (_allButtonsTop == null) return;
			// 非首行的显示模式 - 第二行排序
			foreach (Button currentBtn in _allButtonsTop) {
				if (_openedButtonsTop.Contains(currentBtn)) {
                    // These four buttons are shown but take no grid slot, so they do not advance
                    // hcount.
                    if (currentBtn == this.btn_hook || currentBtn == this.btnSevenDay || currentBtn == this.btn_surpriseChset || currentBtn == this.btnLoginReward)
                    {
                        currentBtn.SetActive(true);
                        continue;
                    }
					var parentTran2 = currentBtn.transform.parent;
					topPos = currentBtn.transform.localPosition;
					coll = currentBtn.GetComponent<BoxCollider>();
                    if (firstRow.IndexOf(currentBtn) == -1)
                    {
                        // The grid has seven columns growing leftward and rows going down from y =
                        // -60. For example, hcount 9 gives column 2 (x = rightX - 120) and row 2
                        // (y = -120).
                        dbX = -width * (hcount % 7) + MainTopRightView.rightX;
                        // The new parent is applied only in the instant branch below; a flying
                        // layout keeps the current parent.
                        parentTran2 = horizontal.transform;
                        dbY = -(hcount / 7+1) * height;
                        x = dbX;
                        y = dbY;
                        hcount++;
                    }

					// 当没有飞出按钮时瞬间移动
					if (flyBtn == null) {
						if (firstRow.IndexOf(currentBtn) == -1) {
                            topPos.x = x;
                            topPos.y = y;
                            topPos.z = 0;
                            currentBtn.SetActive(true);
							currentBtn.transform.parent = parentTran2;
							if (currentBtn.transform.parent == topRowTrans || currentBtn.transform.parent == horizontalTrans || currentBtn.transform.parent == horizontalconst.transform) {
								currentBtn.transform.localPosition = topPos;
							}
						}
                        // Experience-activity buttons get their first-show effect only once, with
                        // dictEffect recording those already shown.
                        if (experienceActBtnDic.ContainsValue(currentBtn) && !dictEffect.ContainsKey(currentBtn))
                        {
                            dictEffect.Add(currentBtn, true);
                            ShowFirstActEffect(currentBtn, true);
                        }
					} else {
						// During a fly, the flying button is hidden and the others are shown;
						// moved buttons are queued in GuideView.moveButtons with their target
						// position instead of jumping there.
						currentBtn.SetActive(currentBtn != flyBtn);
						if (firstRow.IndexOf(currentBtn) == -1 && (topPos.x != x || topPos.y != y)) {
                            topPos.x = x;
                            topPos.y = y;
							topPos.z = 0;
							if (currentBtn == flyBtn) {
								// The flying button is set to its target at once; when its parent
								// is not horizontalPar, the local target is converted to a world
								// point through horizontalPar.
								if (horizontalPar.transform != currentBtn.transform.parent)
								{
								    currentBtn.transform.position = horizontalPar.transform.TransformPoint(topPos);
								}
								else
								{
								    currentBtn.transform.localPosition = topPos;
								}
							} else {
                                Singleton<Guide.GuideView>.Instance.moveButtons.Add(currentBtn.gameObject, topPos);
							}

						}
					}
				} else {
                    currentBtn.SetActive(false);
				}

				// 移除任务战斗奖励 -
				var yuliuImg = NGUITools.FindInChild<UISprite>(currentBtn.gameObject, "hhhd");
				if (yuliuImg != null) {
					NGUITools.SetActive(yuliuImg, false);
				}
			}
		}
        #endregion


        public void CheckShowWelcomeView()
        {
            // Opens WelcomeView only when MapControl reports it should be shown.
            if (Singleton<MapControl>.Instance.IsShowWelcomeView())
            {
                Singleton<WelcomeView>.Instance.OpenView();
                return;
            }
        }

        private void CheckShowTrumpWakeup()
        {
        }
        private void FlyTrumpWakeup()
        {
        }
        private void FlyTrumpWakeupCallBack()
        {

        }
        private void MaskOnClick(GameObject go)
        {
   
        }
        public void ShouChongOnClick(GameObject go)
        {
            // A null go falls back to btnShouChong, so code can trigger this without a click.
            if (go == null ) go = btnShouChong.gameObject;
            var eff = NGUITools.FindChild(go, "effect");
            if(eff != null)
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            ViewManager.CloseAllView();
            // The first-pay click flag is set before the mall opens on its FirstPay page.
            Singleton<MallMode>.Instance.ClickFirstPay = true;
            Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.FirstPay);
        }
        private void TouZiOnClick(GameObject go)
        {
            // Marks the invest plan as opened, then hides the mask and calls resetDi before
            // closing views.
            Singleton<InvestPlanMode>.Instance.isOpend = true;
            var eff = NGUITools.FindChild(go, "effect");
            if (eff != null)
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            mask.SetActive(false);
            resetDi();
            ViewManager.CloseAllView();
            Singleton<InvestPlanMainView>.Instance.OpenView(InvestPlanMainView.OpenType.Activities);
        }
        private void KaiFuHuoDongOnClick(GameObject go)
        {
            mask.SetActive(false);
            resetDi();
            ViewManager.CloseAllView();
            Singleton<TopListActivitiesView>.Instance.OpenView();
        }
        public void OnPushSale(GameObject go)
        {
            // Clearing isClickPushGoods comes before the push-goods page opens.
            isClickPushGoods = false;
            Singleton<MallShopView>.Instance.OpenPushGoods();
        }
        private void QQInviteOnClick(GameObject go)
        {
            // Sets the progress flag, requests QQ invite data and shows the waiting view.
            Singleton<QQInviteFriendView>.Instance.bShowProgress = true;
            Singleton<ActivityMode>.Instance.ApplyQQInviteInfo();
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
        }

        /// <summary>
        /// QQ邀请长按
        /// </summary>
        public void QQInviteOnPress(GameObject go, bool state = false)
        {
            // Only the press-down state (true) acts; the release is ignored.
            if (state)
            {
                QQInviteOnClick(go);
            }
        }

        private void RouletteOnClick(GameObject go)
        {
            var eff = NGUITools.FindChild(go, "effect");
            if (eff != null)
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            resetDi();
            mask.SetActive(false);            
            ViewManager.CloseAllView();
            Singleton<GiftLuckyRouletteView>.Instance.OpenView();
        }

        private void btnDivinationOnclick(GameObject go)
        {
            Singleton<DivinationView>.Instance.OpenView();
        }
        private void SignOnClick(GameObject go)
        {
            // The login award view opens only if CheckOpenState(16, true) succeeds.
            if (!OpenLevelLimitManager.CheckOpenState(16, true)) return;
            ViewManager.CloseAllView();
            Singleton<LoginAwardView>.Instance.OpenView();
        }
        private void BackMaterialsOnClick(GameObject go)
        {
            Singleton<BackMaterialsView>.Instance.RequestDataAfterOpenView();
        }

        private void ZaiXianBtnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            // When LoginAwardMode.ShowTips is set, the Award tab opens instead of the ONLINE tab.
            if (Singleton<LoginAwardMode>.Instance.ShowTips)
            {
                Singleton<ActivityView>.Instance.OpenView(ActivityView.ActivityType.Award);
                return;
            }
            Singleton<ActivityView>.Instance.OpenView(ActivityView.ActivityType.ONLINE);
        }

        private void ChongzhiOnPress(GameObject go, bool state)
        {
            if (state)
            {
                // The press time is stored so ChongzhiOnClick can measure how long the button was
                // held.
                _chongZiTestTime = Time.time;
            }
        }

        private void ChongzhiOnClick(GameObject go)
        {
            var eff = NGUITools.FindChild(go, "effect");
            if (eff != null)
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            ViewManager.CloseAllView();
            Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.onlyPay);
            // If 10 seconds or more have passed since the last press or click, TestPay runs. A
            // press at 100.0 with a click at 110.5 triggers it, while a quick tap does not. The
            // time then resets to the click.
            if (Time.time - _chongZiTestTime >= 10.0f)
            {
                Singleton<PayView>.Instance.TestPay();
            }
            _chongZiTestTime = Time.time;
        }

        /// <summary>
        /// 竞技场
        /// </summary>
        /// <param name="go"></param>
        private void ArenaOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<ArenaView>.Instance.OpenArenaMainView();
        }

        /// <summary>
        /// 登录奖励
        /// </summary>
        /// <param name="go"></param>
        private void LoginRewardOnClick(GameObject go)
        {
            var eff = NGUITools.FindChild(go, "effect");
            if (eff != null)
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            ViewManager.CloseAllView();
            Singleton<ActivityView>.Instance.OpenView();
        }
		
		/// <summary>
		/// 七日登陆
		/// </summary>
		private void SevenDayOnClick(GameObject go)
		{
			ViewManager.CloseAllView();
			Singleton<LoginSevenDayView>.Instance.OpenView();
			// Day info is requested after the seven-day view opens.
			Singleton<ActivityMode>.Instance.ApplyDayInfo();
		}
		
		/// <summary>
		/// 藏宝阁
		/// </summary>
		/// <param name="go"></param>
		private void CangbaogeOnClick(GameObject go)
		{
            var eff = NGUITools.FindChild(go, "effect");
            if (eff != null)
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            ViewManager.CloseAllView();
			Singleton<LuckDrawView>.Instance.OpenView();
		}

        /// <summary>
        /// 商城
        /// </summary>
        /// <param name="go"></param>
        private void StoreOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_GERNAL);
        }


        private void FuliduoOnClick(GameObject go)
        {
            // Checking feature 23 is the only gate before the benefit view opens.
            if (!OpenLevelLimitManager.CheckOpenState(23, true)) return;
            ViewManager.CloseAllView();
            Singleton<MainActivityListView>.Instance.openBenefitView();
        }

        public void ActivityOnClick(GameObject go)
        {
            // Checking feature 25 is the only gate before the activity list opens.
            if (!OpenLevelLimitManager.CheckOpenState(25, true)) return;
            ViewManager.CloseAllView();
            Singleton<MainActivityListView>.Instance.openActivityView();
        }

        private void resetFirstPayName()
        {
            // The first-pay label changes only when a next gift exists: the text depends on
            // whether isGetFirstPay equals 3, and the hhd_Shouchong marker is hidden.
            if (Singleton<MallMode>.Instance.nextipGiftVo != null)
            {
                this.btnShouChong.label.text = Singleton<MallMode>.Instance.isGetFirstPay != 3 ? LanguageManager.GetWord("MainTopRightView_400") : LanguageManager.GetWord("MainTopRightView_1000");
                NGUITools.SetActive(this.hhd_Shouchong, false);
            }
        }
    }
}
