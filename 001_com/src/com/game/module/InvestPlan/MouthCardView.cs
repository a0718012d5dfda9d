/*
 * Shows a panel with two daily-goal entries, ids 17 and 18 held in the moon and wuxian children,
 * and one purchase entry in manxing built from recharge row 10001. Each daily-goal button takes
 * its label and click action from the player's DailyGoalMode record state: 0 links elsewhere, 1
 * claims a reward, and any other state shows the "hav" marker. The view refreshes on DailyGoalMode
 * codes 1, 2 and 114 and closes when ZeroGiftMode reports UPDATE_GIFT_RECHARGE. TweenOpenView
 * makes the panel grow out of the main screen's btn_mouthCard. AutoCloseView shrinks it back there
 * unless any entry button has set isOperation.
 */
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.VIP;
using com.game.manager;
using com.game.module.DailyGoal;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Elf;
using Com.Game.Module.Waiting;
using System;
using UnityEngine;
using com.game.module.login;
using Assets.Plugins.SDKManager;
using Com.Game.Module.ZeroGift;
using static com.game.Main;

namespace com.game.module.InvestPlan
{
    class MouthCardView : BaseView<MouthCardView>
    {
        private GameObject moon;
        private GameObject wuxian;
        private GameObject manxing;
        private Button btn_close;
        /// <summary>
        /// Set by every entry button click, and it stops AutoCloseView from closing the panel.
        /// </summary>
        private bool isOperation;
        private SysRechargeBuyVo buyVo;
        private string[] strBuy;
        private UISprite mask;
        /// <summary>
        /// Holds the goal whose reward was last requested, so the code 2 update can show that
        /// goal's reward.
        /// </summary>
        private uint clickPlanId;
        /// <summary>
        /// Set by TweenOpenView and used up by the next HandleAfterOpenView.
        /// </summary>
        private bool isTween;
        public MouthCardView()
        {
            // Row 10001 is loaded once, when the view is constructed. Its desc, price and reward
            // feed UpdateSpritePanel, HideSprite and PaySpriteFunc.
            buyVo = BaseDataMgr.instance.GetDataById<SysRechargeBuyVo>(10001);
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/MouthCard/MouthCardView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get { return 358; }
        }

        protected override void Init()
        {
            mask = this.FindInChild<UISprite>("mask");
            btn_close = this.FindInChild<Button>("btn_close");
            btn_close.onClick = delegate(GameObject o)
            {
                CloseView();
            };
            moon = FindChild("moon");
            wuxian = FindChild("wuxian");
            manxing = FindChild("manxing");
        }

        protected override void HandleAfterOpenView()
        {
            // The panel starts at zero scale, parented to the button and centred on it, while
            // TopMaskView blocks input. SetParent keeps the world position, so after 0.4 s the
            // local position under ViewTree equals the button's offset. From there position and
            // scale tween to the centre and full size over 0.5 s, and the mask is released when
            // the position tween finishes.
            if (isTween)
            {
                isTween = false;
                Singleton<Com.Game.Module.Waiting.TopMaskView>.Instance.OpenView(gameObject);
                mask.alpha = 255;
                gameObject.transform.localScale = new UnityEngine.Vector3(0,0,0);
                gameObject.transform.SetParent(Singleton<MainTopRightView>.Instance.btn_mouthCard.transform);
                gameObject.transform.localPosition = new UnityEngine.Vector3(0, 0, gameObject.transform.localPosition.z);
                vp_Timer.In(0.4f, () =>
                {
                    gameObject.transform.SetParent(ViewTree.go.transform);
                    TweenPosition twp = TweenUtils.AddTweenPositionComponent(gameObject, new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z), new Vector3(0, 0, gameObject.transform.localPosition.z), 0.5f, true);
                    TweenScale tws = TweenUtils.AddTweenScaleComponent(gameObject, new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.5f, true);
                    EventDelegate.Add(twp.onFinished, () =>
                    {
                        mask.alpha = 1f;
                        Singleton<Com.Game.Module.Waiting.TopMaskView>.Instance.CloseView(gameObject);
                    });
                });
            }
            else
            {
                // A plain open snaps straight to the centre at full scale, which also undoes any
                // earlier shrink into the button.
                gameObject.transform.SetParent(ViewTree.go.transform);
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localScale = Vector3.one;
            }
            UpdateView(moon, 17);
            UpdateView(wuxian, 18);
            UpdateSpritePanel(manxing, 10001);
            // Runs after the panels are filled, so the layout change is applied on top of them.
            HideSprite();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<DailyGoalMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ZeroGiftMode>.Instance.dataUpdated += UpdateGiftMode;
        }

        private void UpdateGiftMode(object sender, int code)
        {
            if (code == Singleton<ZeroGiftMode>.Instance.UPDATE_GIFT_RECHARGE)
            {
                CloseView();
            }
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DailyGoalMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ZeroGiftMode>.Instance.dataUpdated -= UpdateGiftMode;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Codes 1 and 2 refresh all three entries, and code 2 also shows the reward of the
            // goal claimed last. Code 114 refreshes only the purchase entry and re-checks the
            // layout, and other codes are ignored.
            if (code == 1 || code == 2)
            {
                UpdateView(moon, 17);
                UpdateView(wuxian, 18);
                UpdateSpritePanel(manxing, 10001);
                if (code == 2)
                {
                    var vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(clickPlanId);
                    // The popup is shown only for goals whose item_reward has more than two
                    // values.
                    if (vo != null && vo.item_reward.Length > 2)
                    {
                        uint v1 = 0;
                        uint v2 = 0;
                        DailyGoalObj.getReward(clickPlanId, out v1, out v2);
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(v1, v2, 0, 0);
                        Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                    }
                }
            }else if (code == 114)
            {
                UpdateSpritePanel(manxing, 10001);
                HideSprite();
            }
        }

        /// <summary>
        /// Each call first resets the button text, its visibility and enablement, and hides the
        /// "hav" marker and the highlight, so a state left by an earlier refresh does not persist.
        /// The desc of goals 17 and 18 must split into at least three '|' parts, or indexing
        /// throws.
        /// </summary>
        private void UpdateView(GameObject go, uint defaultPlanId)
        {
            var desc = go.FindInChild<UILabel>("desc");
            var btnGet = go.FindInChild<Button>("btn_buy");
            var state_2 = go.FindChild("hav");
            var vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(defaultPlanId);
            if (vo != null)
            {
                var descArr = vo.desc.Split('|');
                if (defaultPlanId == 17)
                {
                    desc.text = descArr[0] + "     " + descArr[1] + "       " + descArr[2];
                }
                else if (defaultPlanId == 18)
                {
                    desc.text = descArr[0] + "         " + descArr[1] + "       " + descArr[2];
                }
            }
            var pVo = Singleton<DailyGoalMode>.Instance.GetPDailyGoal((byte)defaultPlanId);
            btnGet.label.text = LanguageManager.GetWord("MouthCardView_100");
            btnGet.SetActive(true);
            NGUITools.SetButtonEnabled(btnGet, true);
            state_2.SetActive(false);

            var highLight = NGUITools.FindChild(btnGet.gameObject, "hhhd");
            highLight.SetActive(false);
            if (pVo != null)
            {
                // State 0: goal 18 opens VIPView with 6, and goal 17 follows the row's direction
                // through UIGuideConst.
                if (pVo.state == 0)
                {
                    // 前往查看
                    if (defaultPlanId == 17)
                    {
                        btnGet.label.text = LanguageManager.GetWord("MouthCardView_200");
                        btnGet.onClick = delegate(GameObject o)
                        {
                            isOperation = true;
                        };
                    }
                    else if (defaultPlanId == 18)
                    {
                        btnGet.label.text = LanguageManager.GetWord("MouthCardView_300");
                    }
                    else if(defaultPlanId == 10001)
                    {
                        btnGet.label.text = LanguageManager.GetWord("MouthCardView_500");
                    }

                    if (defaultPlanId == 18)
                    {
                        btnGet.onClick = delegate(GameObject o)
                        {
                            isOperation = true;
                            Singleton<VIPView>.Instance.OpenView(6u);
                        };
                    }else if(defaultPlanId == 17)
                    {
                        btnGet.onClick = delegate(GameObject o)
                        {
                            isOperation = true;
                            UIGuideConst.openByUIGuideID(vo.direction);
                        };
                    }
                    
                }
                else if (pVo.state == 1)
                {
                    var gid = defaultPlanId;
                    highLight.SetActive(true);
                    btnGet.background.SetDimensions(120, 42);
                    btnGet.highLight.SetDimensions(120, 42);

                    btnGet.onClick = delegate(GameObject obj)
                    {
                        isOperation = true;
                        clickPlanId = gid;
                        Singleton<WaitingView>.Instance.DelayOpenView(btnGet);
                        Singleton<DailyGoalMode>.Instance.GetReward((byte)vo.id);
                    };
                }
                else
                {
                    // The reward has been claimed: the button is hidden and the "hav" marker is
                    // shown.
                    state_2.SetActive(true);
                    btnGet.SetActive(false);

                    btnGet.onClick = delegate(GameObject o)
                    {
                        isOperation = true;
                    };
                }
            }
        }

        /// <summary>
        /// Only id 10001 is handled. Its desc must split into at least three '|' parts. The click
        /// shows a confirm dialog quoting price[0][1], and confirming sends the request for this id
        /// through DailyGoalControl.
        /// </summary>
        private void UpdateSpritePanel(GameObject go, uint defaultPlanId)
        {
            if (defaultPlanId != 10001)
            {
                return;
            }
            var pVo = Singleton<DailyGoalMode>.Instance.GetPDailyGoal((byte)defaultPlanId);
            var desc = go.FindInChild<UILabel>("desc");
            var btnGet = go.FindInChild<Button>("btn_buy");
            var state_2 = go.FindChild("hav");
            var highLight = NGUITools.FindChild(btnGet.gameObject, "hhhd");
            state_2.SetActive(false);
            highLight.SetActive(false);
            var descArr = buyVo.desc.Split('|');
            if (defaultPlanId == 10001)
            {
                desc.text = descArr[0] + "        " + descArr[1] + "        " + descArr[2];
            }
            // 前往查看
            btnGet.label.text = LanguageManager.GetWord("MouthCardView_500");
            btnGet.onClick = delegate(GameObject o)
            {
                isOperation = true;
                string info = string.Format(LanguageManager.GetWord("MouthCardView_600"), buyVo.price[0][1]);
                ConfirmMgr.Instance.ShowCommonAlert2(info, string.Empty, delegate
                    {
                            Singleton<DailyGoalControl>.Instance.Send_29_114(defaultPlanId);
                    }, string.Empty);
            };
        }

        /// <summary>
        /// Runs only while the panel is open and untouched. SetParent keeps the world position, so
        /// the panel is tweened from its offset to the button's origin while scaling from 1 to 0
        /// over 0.5 s. When the tween finishes, the transform is put back under ViewTree at the
        /// centre and full size before the view closes.
        /// </summary>
        public void AutoCloseView()
        {
            if (!isOperation && IsOpened)
            {
                Singleton<Com.Game.Module.Waiting.TopMaskView>.Instance.OpenView(gameObject);
                mask.alpha = 0;
                gameObject.transform.localScale = new UnityEngine.Vector3(0, 0, 0);
                gameObject.transform.SetParent(Singleton<MainTopRightView>.Instance.btn_mouthCard.transform);
                var tmpPos = gameObject.transform.localPosition;
                TweenPosition twp = TweenUtils.AddTweenPositionComponent(gameObject, new Vector3(tmpPos.x, tmpPos.y, tmpPos.z), new Vector3(0, 0, tmpPos.z), 0.5f, true);
                TweenScale tws = TweenUtils.AddTweenScaleComponent(gameObject, new Vector3(1, 1, 1), new Vector3(0, 0, 0), 0.5f, true);
                EventDelegate.Add(twp.onFinished, () =>
                {
                    Singleton<Com.Game.Module.Waiting.TopMaskView>.Instance.CloseView(gameObject);
                    gameObject.transform.SetParent(ViewTree.go.transform);
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.transform.localScale = Vector3.one;
                    // Stops the scale tween so it no longer drives the scale after it has been set
                    // back to one.
                    tws.enabled = false;
                    CloseView();
                });
                
                // Fallback: if the view is still open after one second, it is closed anyway.
                vp_Timer.In(1f, () =>
                {
                    if (Singleton<MouthCardView>.Instance.IsOpened)
                    {
                        mask.alpha = 255;
                        Singleton<MouthCardView>.Instance.CloseView();
                    }
                });
                    
            }
        }

        private void HideSprite()
        {
            // Only when the player already owns the elf from reward[0] is the purchase entry
            // hidden, the two goal entries set to x = ±158 and the close button moved to (290,
            // 192). Otherwise the layout is left as it is.
            var spriteVo = Singleton<ElfMode>.Instance.GetElfByElfID(buyVo.reward[0]);
            if (spriteVo == null)
            {
                return;
            }
            manxing.SetActive(false);
            moon.transform.localPosition = new Vector3(-158, 0, 0);
            wuxian.transform.localPosition = new Vector3(158, 0, 0);

            btn_close.transform.localPosition = new Vector3(290, 192, 0);
        }

        public void TweenOpenView()
        {
            // The flag must be set before OpenView, because HandleAfterOpenView reads it to choose
            // the animated path.
            isTween = true;
            OpenView();
        }

        private void PaySpriteFunc()
        {
            SDKPayData data = new SDKPayData();
            // The amount comes from the second row's second column of the price table, while the
            // confirm text quotes price[0][1].
            data.amount = (int)buyVo.price[1][1];
            data.serverId = MeVo.instance.serverId.ToString();
            data.serverName = Singleton<LoginMode>.Instance.serverName;
            data.zoneId = MeVo.instance.qqZoneId.ToString();
            data.roleId = MeVo.instance.Id.ToString();
            data.extInfo = Singleton<LoginMode>.Instance.PayExtentInfo;
            data.extInfo2 = MeVo.instance.accountName;

            MySDKManager.SDKPay(data);
        }
    }
}
