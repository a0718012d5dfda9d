/*
 * Drives a three-slot guard screen: three monster models shown beside up to three chosen
 * teammates, a remaining-attempts label, a background particle effect and a sweep (fast-fight)
 * panel. Init binds all widgets once and starts the monster model loads, and HandleAfterOpenView
 * refreshes teammates, attempts and sweep state each time the view opens, then asks GuardMode for
 * fresh data. GuardMode is the shared state: selectTeammates holds the per-slot picks, SelectRole
 * writes into it from outside, and dataUpdated events route back through UpdateGuardHandler. Model
 * loading is asynchronous, so callbacks parent the loaded objects into their slots and ShowModel
 * toggles every loaded model and the effect together.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using com.game.manager;
using com.game.Public.Confirm;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.CommonNewItemsAlert;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Waiting;
using com.u3d.bases.controller;
using com.game.Public.Rules;
using com.game.consts;
using com.game.utils;
using com.game.vo;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardMainView : BaseView<GuardMainView>
    {
        private Button btnClose;//关闭按钮
        private Button btnBegin;//开始按钮
        private List<GameObject> monsterBg;//怪物背景节点
		private List<UISprite> numImages;//编号列表
		private List<UISprite> tzImages;//图座
		private List<UILabel> roleNames; //角色名字
        private UILabel timeInfo;//时间
        private GameObject effectBg;//特效
        private GameObject txtRule;
        private List<UILabel> teammateNames;//队友名称
        private List<GameObject> teammateTips; //添加提示
        private List<UISprite> teammateHeads; //队友头像
        private List<Button> teammateButtons; //选择队友按钮

        /// <summary>
        /// One entry per slot, null when the slot has no teammate; UpdateTeammate disposes and
        /// replaces entries.
        /// </summary>
        private RoleDisplay[] RoleModels;//队友模型
        private BaseDisplay[] MonsterModels;

        /// <summary>
        /// These three arrays are read in parallel by Init's loop: entry i of each gives one
        /// monster's id and Y rotation, or one teammate slot's rotation.
        /// </summary>
        private uint[] monsterIds = { 710003,710002, 710001 };
        private float[] monsterRotations = { 45,-45, 225 };
        private float[] playerRotations = { 225,135, 45 };
        /// <summary>
        /// Next free monster slot in monsterBg; LoadMonsterCallback advances it once per loaded
        /// monster.
        /// </summary>
        private int monsterIndex = 0;

        private GameObject sweep;
        private GameObject sweepTip;
        private UISprite sweepBg;
        private Button btnSweep;
        private UILabel sweepInfo;
        private GameObject effectObj;

		/// <summary>
		/// Runs once when the view is built: finds widgets by hierarchy path, wires button
		/// handlers, collects the three boss and three teammate slots, and starts the three monster
		/// loads.
		/// </summary>
		protected override void Init()
		{
			this.btnClose = this.FindInChild<Button>("all/btn_close");
			this.btnClose.onClick = this.CloseOnClick;

			this.btnBegin = this.FindInChild<Button>("all/btn_kaisi");
			this.btnBegin.onClick = this.BeginOnClick;
            this.timeInfo = this.FindInChild<UILabel>("all/time");
            this.effectBg = this.FindChild("all/guard/Shd");
            this.txtRule = FindChild("all/rule");

            this.sweep = this.FindChild("all/teammates/sweep");
            this.sweepTip = this.FindChild("all/teammates/sweeptip");
            this.btnSweep = this.FindInChild<Button>("all/teammates/sweep/btn_sweep");
            this.sweepInfo = this.FindInChild<UILabel>("all/teammates/sweep/info");
            this.sweepBg = this.FindInChild<UISprite>("all/teammates/sweep/sweepbg");
            // The sweep cost icon uses the same item id that UpdateSweepInfo and SweepOnClick
            // count in the bag.
            this.sweepBg.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.sweepBg.spriteName = 100238.ToString();
            this.sweepBg.SetDimensions(32, 28);
            this.btnSweep.onClick = this.SweepOnClick;
           
            this.monsterBg = new List<GameObject>();
            this.numImages = new List<UISprite>();
			this.tzImages = new List<UISprite>();
			this.roleNames = new List<UILabel>();
            teammateNames = new List<UILabel>();
            teammateTips = new List<GameObject>();
            teammateHeads = new List<UISprite>();
            teammateButtons = new List<Button>();


            RoleModels = new RoleDisplay[3];
            MonsterModels = new BaseDisplay[3];

            // Slots are named boss1 to boss3, so list index 0 holds boss1 and so on;
            // UpdateTeammate and LoadMonsterCallback index these lists by slot.
            for (int i = 1; i <= 3; i++)
            {
                GameObject boss = FindChild("all/boss" + i);
                //怪物
                monsterBg.Add(NGUITools.FindChild(boss,"bossBg"));
                //编号
                this.numImages.Add(NGUITools.FindInChild<UISprite>(boss, "num"));
                //图座
                this.tzImages.Add(NGUITools.FindInChild<UISprite>(boss, "tz"));
                //名字
                this.roleNames.Add(NGUITools.FindInChild<UILabel>(boss, "name"));
            }

            // Each teammate slot button shares one handler, TeammateOnClick, which recovers the
            // slot by comparing the clicked object against teammateButtons.
            for (int i = 1; i <= 3; i++)
            {
                GameObject teammate = FindChild("all/teammates/item" + i);
                UISprite headSprite = NGUITools.FindInChild<UISprite>(teammate, "button/touxiang"); ;
                teammateHeads.Add(headSprite);
                headSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                teammateNames.Add(NGUITools.FindInChild<UILabel>(teammate, "line/name"));
                teammateTips.Add(NGUITools.FindChild(teammate, "tip"));

                Button button = NGUITools.FindInChild<Button>(teammate, "button");
                button.onClick = this.TeammateOnClick;
                teammateButtons.Add(button);
            }
            // Reset before the loads start so the first arriving monster goes into slot 0.
            monsterIndex = 0;
            for (int i = 0; i < monsterIds.Length; i++)
            {
                MonsterVo vo = new MonsterVo();
                vo.Type = 400;
                vo.monsterId = monsterIds[i];
                vo.Name = "monster";
                vo.NoAi = true;
                vo.CurHp = 100000;

                // radio and rotation are declared inside the loop, so each callback captures its
                // own values rather than the last iteration's; radio 45 gives a scale of 60 * 45 *
                // 0.01 = 27 in LoadMonsterCallback.
                int radio = 45;
                float rotation = monsterRotations[i];

                vo.ModelLoadCallBack = (dp) =>
                {
                    LoadMonsterCallback(dp,radio,rotation);
                };

                // The display is stored at once, but its GoBase is only placed under a slot when
                // ModelLoadCallBack fires.
                BaseDisplay dp = MonsterDisplay.CreateMonster(vo);
                MonsterModels[i] = dp;
            }

            // Opening the rules window hides all models and the effect, and the close callback
            // shows them again.
            NGUITools.FindInChild<UIWidgetContainer>(this.txtRule, string.Empty).onClick = go =>
            {
                RulesView.instance.ShowWindow(this.panelID, () => { this.ShowModel(true); });
                this.ShowModel(false);
            };
		}

        /// <summary>
        /// Refreshes the UI from cached GuardMode data first, then requests new data whose reply
        /// arrives through UpdateGuardHandler; teammate info is requested only when curPage is 0.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateTeammates();
            UpdateGuardInfo();
            UpdateSweepInfo();

            Singleton<GuardMode>.Instance.ApplyGuradInfo();
            if(Singleton<GuardMode>.Instance.curPage == 0) Singleton<GuardMode>.Instance.ApplyTeammateInfo();

            // Removes the effect left from a previous opening so reopening the view does not stack
            // copies under effectBg.
            GameObject particle = NGUITools.FindChild(effectBg,"effect");
            if(particle != null) GameObject.Destroy(particle);

            effectObj = null;
            string url = com.game.utils.UrlUtils.GetMainEffectUrl("20032");
            AssetManager.Instance.LoadAsset<GameObject>(url, obj1 =>
            {
                if (obj1 != null)
                {
                    // The load is asynchronous, so the view may have gone by the time the asset
                    // arrives.
                    if (effectBg == null || gameObject == null)
                        return;
                    GameObject effect = GameObject.Instantiate(obj1) as GameObject;
                    com.game.module.effect.CommonEffectControler.DoGameObject(effect, url);
                    effect.SetActive(false);
                    effect.name = "effect";

                    effect.transform.parent = effectBg.transform;
                    effect.transform.localPosition = Vector3.zero;
                    // The particle systems below are rescaled by this same factor, so with 0.1
                    // each startSize and startSpeed becomes a tenth of its authored value.
                    effect.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                    effect.transform.localEulerAngles = Vector3.zero;

                    effect.SetActive(true);
                    NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));

                    Vector3 localScale = effect.transform.localScale;

                    ParticleSystem[] particleSystems = effect.GetComponentsInChildren<ParticleSystem>(true);
                    foreach (ParticleSystem ps in particleSystems)
                    {
                        ps.startSize *= localScale.x;
                        ps.startSpeed *= localScale.x;
                    }
                    effectObj = effect;

                    // If the teammate selection view is already showing, the effect stays hidden,
                    // consistent with ShowModel(false).
                    if(Singleton<GuardSelectView>.Instance.gameObject != null && Singleton<GuardSelectView>.Instance.gameObject.activeInHierarchy == true)
                    {
                        effectObj.SetActive(false);
                    }
                }
            }, null, true, true, false);
        }

        /// <summary>
        /// Below level 48 only the tip is shown; otherwise the label shows the bag count of item
        /// 100238 against 10, red when under 10 (for example 3/10) and green from 10 up.
        /// </summary>
        private void UpdateSweepInfo()
        {
            if (MeVo.instance.Level >= 48)
            {
                sweep.SetActive(true);
                sweepTip.SetActive(false);

                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238, -1);
                if(count < 10)
                {
                    sweepInfo.text = LanguageManager.GetWord("GuardMainView_400") + ColorUtils.GetColorText("[FF0001]", count + "/10");
                }
                else
                {
                    sweepInfo.text = LanguageManager.GetWord("GuardMainView_500") + ColorUtils.GetColorText("[09C600]", count + "/10");
                }
            }
            else
            {
                sweep.SetActive(false);
                sweepTip.SetActive(true);
            }
        }

        /// <summary>
        /// The selection view is closed together with this one so it is not left open on its own.
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
            Singleton<GuardSelectView>.Instance.CloseView();
        }

        /// <summary>
        /// Called once per monster model as it finishes loading; if the view has closed meanwhile
        /// the display is disposed instead of placed.
        /// </summary>
        void LoadMonsterCallback(BaseDisplay display,int radio,float rotation)
        {
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }

            // Slots are taken in the order the callbacks arrive, while rotation comes from the
            // monster's own array index.
            display.GoBase.transform.parent = monsterBg[monsterIndex ++].transform;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
            display.GoBase.transform.localPosition = new Vector3(10, -40, 0);
            display.GoBase.transform.localScale = new Vector3(60, 60, 60) * radio * 0.01f;
            display.GoBase.transform.localRotation = Quaternion.AngleAxis(rotation, Vector3.up);

            NGUITools.RemoveComponent<MonsterAiController>(display.Controller.gameObject);
        }

        /// <summary>
        /// Rebuilds all three slots from GuardMode.selectTeammates; index 0 to 2 must exist in that
        /// collection.
        /// </summary>
        void UpdateTeammates()
        {
            for(int i = 0; i < 3; i++)
            {
                UpdateTeammate(i, Singleton<GuardMode>.Instance.selectTeammates[i]);
            }
        }

        /// <summary>
        /// An empty slot shows its number image, a placeholder name with the slot number (slot 0
        /// shows 1), the add tip, and disposes any old model; a filled slot shows name, job head
        /// sprite and a freshly created model.
        /// </summary>
        void UpdateTeammate(int i,PCustomDataType.PDefendTeammate playerVo)
        {
            if (playerVo == null)
            {
                numImages[i].gameObject.SetActive(true);
                teammateNames[i].text = LanguageManager.GetWord("GuardMainView_100") + (i + 1);
                teammateTips[i].SetActive(true);
                teammateHeads[i].gameObject.SetActive(false);

                roleNames[i].gameObject.SetActive(false);
                if(RoleModels[i] != null)
                {
                    RoleModels[i].Dispose();
                    RoleModels[i] = null;
                }
                
            }
            else
            {
                numImages[i].gameObject.SetActive(false);
                roleNames[i].gameObject.SetActive(true);
                string name = playerVo.name;
                teammateNames[i].text = roleNames[i].text = name;

                teammateTips[i].SetActive(false);
                teammateHeads[i].gameObject.SetActive(true);
                teammateHeads[i].spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(playerVo.job);

                // The old model is always disposed before a new one is built, so reselecting a
                // slot never leaves two models under it.
                if(RoleModels[i] != null)
                {
                    RoleModels[i].Dispose();
                    RoleModels[i] = null;
                }

                RoleModels[i] = new RoleDisplay();
                RoleModels[i].CreateRole(playerVo.job, playerVo.weapon, playerVo.weaponStar, playerVo.fashion, playerVo.fashionStar,playerVo.wing,playerVo.wingAwakeLevel,(go)=>
                {
                    LoadRoleCallBack(go, i);
                },1,true);
                // The model is parented right away and again in LoadRoleCallBack once loading
                // completes.
                RoleModels[i].GoBase.transform.parent = tzImages[i].gameObject.transform;
            }
        }

        /// <summary>
        /// Finishes placing a teammate model under its pedestal sprite with the slot's rotation
        /// from playerRotations, and disables its BoxCollider.
        /// </summary>
        public void LoadRoleCallBack(GameObject go, int index)
        {
            RoleModels[index].GoBase.transform.parent = tzImages[index].gameObject.transform;
            NGUITools.SetActive(RoleModels[index].GoBase, true);
            RoleModels[index].GoBase.transform.localPosition = new Vector3(0, 20, 0);
            RoleModels[index].GoBase.transform.localRotation = Quaternion.AngleAxis(playerRotations[index], Vector3.up);
            RoleModels[index].GoBase.transform.localScale = new Vector3(55, 55, 55);
            RoleModels[index].GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true, 0);
            RoleModels[index].GoCloth.GetComponent<BoxCollider>().enabled = false;
        }

        void CloseOnClick(GameObject go)
        {
            this.CloseView();
        }

        /// <summary>
        /// Sends one fast-fight request and opens a waiting view tied to the sweep button until the
        /// reply arrives.
        /// </summary>
        void ConfrimSweep()
        {
            Singleton<CopyPointMode>.Instance.ApplyFastFight(40002, 1, false);
            Singleton<WaitingView>.Instance.DelayOpenView(this.btnSweep);
        }

        /// <summary>
        /// Needs level 100 or more. With fewer than 10 of item 100238 the player is asked to
        /// confirm a diamond cost of unit price times the shortfall: 4 items at a price of 5 gives
        /// 5 * (10 - 4) = 30. With 10 or more the sweep starts at once.
        /// </summary>
        void SweepOnClick(GameObject go)
        {
            if(MeVo.instance.Level < 100)
            {
                com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("GuardMainView_600"));
                return;
            }
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238, -1) < 10)
            {
                string name = com.game.manager.BaseDataMgr.instance.getGoodsVo(100238).name;
                int diamCost = (int)(com.game.manager.BaseDataMgr.instance.GetSysPriceVos(1100).diam[0]);
                int costTotalDiam = diamCost * (10 - Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238, -1));
                ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("FastFightView_700"), name, costTotalDiam), "DAMIN_SD", new ClickCallback(ConfrimSweep), LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                ConfrimSweep();
            }
        }

        /// <summary>
        /// Does nothing when CheckEnterTime fails; otherwise it may ask for confirmation first, and
        /// both paths end in ConfirmBegin.
        /// </summary>
        void BeginOnClick(GameObject go)
        {
            if (Singleton<GuardMode>.Instance.CheckEnterTime())
            {
                if (Singleton<GuardMode>.Instance.CheckNeedTips())
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GuardMainView_200"), "OK_CANCEL", ConfirmBegin);
                }
                else
                {
                    ConfirmBegin();
                }
            }
        }

        void ConfirmBegin()
        {
            Singleton<GuardMode>.Instance.ApplyStartChallenge();
        }

        /// <summary>
        /// Entry point for the selection view: stores the pick in GuardMode and redraws only that
        /// slot.
        /// </summary>
        public void SelectRole(int index, PCustomDataType.PDefendTeammate playInfo)
        {
            Singleton<GuardMode>.Instance.selectTeammates[index] = playInfo;
            UpdateTeammate(index, Singleton<GuardMode>.Instance.selectTeammates[index]);
        }

        /// <summary>
        /// Returns without opening anything when CheckEnterTime fails. The loop leaves i at the
        /// matching slot, or at teammateButtons.Count if no button matches, and that value is
        /// passed to the selection view.
        /// </summary>
        void TeammateOnClick(GameObject go)
        {
            if (!Singleton<GuardMode>.Instance.CheckEnterTime())
            {
                return;
            }

            int i = 0;
            for(i = 0; i < teammateButtons.Count; i++)
            {
                if(go == teammateButtons[i].gameObject)
                {
                    break;
                }
            }

            Singleton<GuardSelectView>.Instance.OpenView(i);
        }

        /// <summary>
        /// Must be paired with CancelUpdateHandler so the singleton GuardMode does not keep calling
        /// this view after it closes.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated += this.UpdateGuardHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated -= this.UpdateGuardHandler;
        }

        /// <summary>
        /// Copy info updates only refresh the attempts label; sweep updates also refresh the sweep
        /// panel and, when SweepMsg is set, queue every reward and extra reward good into the
        /// new-items alert before calling addComplete.
        /// </summary>
        private void UpdateGuardHandler(object sender, int code)
        {
            if (code == Singleton<GuardMode>.Instance.UPDATE_GUARD_COPY_INFO)
            {
                UpdateGuardInfo();
            }
            else if(code == Singleton<GuardMode>.Instance.UPDATE_GUARD_SWEEP)
            {
                UpdateSweepInfo();
                if(Singleton<GuardMode>.Instance.SweepMsg != null)
                {
                    for (int i = 0; i < Singleton<GuardMode>.Instance.SweepMsg.reward.Count; i++)
                    {
                        for (int j = 0; j < Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods.Count; j++)
                            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods[j].id, Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods[j].count, Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods[j].bind);
                    }

                    for (int i = 0; i < Singleton<GuardMode>.Instance.SweepMsg.extraReward.Count; i++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<GuardMode>.Instance.SweepMsg.extraReward[i].id, Singleton<GuardMode>.Instance.SweepMsg.extraReward[i].count, Singleton<GuardMode>.Instance.SweepMsg.extraReward[i].bind);
                    }
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                }

            }
        }

        /// <summary>
        /// Shows useTime/maxTime from GuardMode in green text after the localized prefix.
        /// </summary>
        void UpdateGuardInfo()
        {
            timeInfo.text = LanguageManager.GetWord("GuardMainView_300") + 
                            ColorConst.GreenText(Singleton<GuardMode>.Instance.useTime + "/" + Singleton<GuardMode>.Instance.maxTime);
        }

        /// <summary>
        /// Toggles every loaded teammate model, monster model and the effect; null entries, meaning
        /// empty slots or an effect still loading, are skipped.
        /// </summary>
        public void ShowModel(bool value)
        {
            if (RoleModels == null || MonsterModels == null)
            {
                return;
            }
            for (int i = 0; i < RoleModels.Length; ++i)
            {
                if (RoleModels[i] != null)
                {
                    RoleModels[i].GoBase.SetActive(value);
                }
            } 
            for (int i = 0; i < MonsterModels.Length; ++i)
            {
                if (MonsterModels[i] != null)
                {
                    MonsterModels[i].GoBase.SetActive(value);
                }
            }

            if(effectObj != null)
            {
                effectObj.SetActive(value);
            }
        }

        #region override
        public override string url
        {
            get { return "UI/GuardShengZong/GuardMainView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        /// <summary>
        /// The view is destroyed on close, so Init runs again on each fresh open and rebuilds the
        /// monster models.
        /// </summary>
        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Passed to RulesView in Init to pick the rules shown for this screen.
        /// </summary>
        public override int panelID
        {
            get { return 47; }
        }

        #endregion override
    }
}
