/*
 * Shows a panel of tiered rewards that unlock as the player's total charge value passes each
 * tier's condition. It has gift buttons, progress sliders, one info panel per tier, a countdown
 * and a rotatable 3D preview of the selected tier's reward. Tier settings come from
 * RechangeAddMode.AllInfo, and per-tier claim states come from InfoList, ChargeValue and CloseTime
 * on the same singleton. The view refreshes when that model raises dataUpdated, and it sends info
 * and claim requests through RechangeAddControl. Init builds the slot lists before anything reads
 * them. Choosing a tier goes through ShowNowPosInfo, then ShowModel, then an asynchronous load
 * whose result LoadModelCallBack places. The view can grow out of the main screen's recharge
 * button when it opens and can shrink back into it when it closes on its own.
 */
using System;
using System.Collections.Generic;
using com.game.module.effect;
using com.game.module.Mall;
using com.game.module.SystemData;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Com.Game.Utils;
using com.game.utils;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using PCustomDataType;
using Com.Game;


namespace Com.Game.Module.RechangeAdd
{
    public class RechangeAddView : BaseView<RechangeAddView>
    {
        private Button btn_close;
        private Button btn_pay;
        private GameObject ShowInfoPool;
        private GameObject GiftBoxPool;
        private GameObject model;
        private GameObject SliderListObj;
        private UIGrid giftGrid;
        private SpinWithMouse SpinModel;
        private UIScrollView GiftScrollView;
        private UILabel lbl_Time;
        private UILabel AttaPower;
        private UISlider FirstSli;
        /// <summary>
        /// One slider per tier, in tier order; SetSliderInfo indexes AllInfo with the same index,
        /// so the two lists must stay the same length and order.
        /// </summary>
        private List<UISlider> SliderList = new List<UISlider>();
        /// <summary>
        /// Info panels for tiers, taken from ShowInfoPool children named "1".."N", so list index i
        /// holds the panel named i+1.
        /// </summary>
        private List<GameObject> InfoObjList = new List<GameObject>();
        private List<RechangeAddInfoItem> itemList = new List<RechangeAddInfoItem>();
        /// <summary>
        /// Gift buttons taken from GiftBoxPool children named "0".."N-1"; OnGiftClick parses a
        /// button's name back into its tier index.
        /// </summary>
        private List<Button> GiftObjList = new List<Button>();
        /// <summary>
        /// Countdown end point, set in SetAllItemInfo as CloseTime plus the server timestamp at
        /// refresh time; Update subtracts the current timestamp from it.
        /// </summary>
        private long LastTime;
        private UISprite spr_title;
        private UILabel alldiam_label;
        /// <summary>
        /// Set by any pay or gift click; once true, AutoCloseView does nothing, so the panel stays
        /// open after the player has used it.
        /// </summary>
        bool isOperation = false;
        UISprite mask;
        long NowLastTime;
        public RoleDisplay RoleModel;
        PetDisplay petModel;
        private RoleDisplay fightModel;
        public GameObject FighrModel;
        private TrumpVo trumpModelVo = new TrumpVo();

        private BaseDisplay monsterModel;
        /// <summary>
        /// Tier index last passed to ShowModel; LoadModelCallBack reads the settings for this
        /// index, so a load that finishes late uses whichever tier is selected now.
        /// </summary>
        private int curIndex;
        private string mappingUrl;
        private RoleDisplay roleModel;
        /// <summary>
        /// The loaded preview object under the spin root; it is replaced on each load and destroyed
        /// in ShowModel and HandleBeforeCloseView.
        /// </summary>
        private GameObject modelDisplay;

        private SysRechargeVo vo;

        /// <summary>
        /// Time.time of the last accepted gift click, used by OnGiftClick to reject clicks less
        /// than 1.2 seconds apart.
        /// </summary>
        private float _btnClickLastTime;
        /// <summary>
        /// Set only by TweenOpenView and cleared by the first HandleAfterOpenView that sees it, so
        /// a plain OpenView shows no grow animation.
        /// </summary>
        bool isTween = false;

        public override string url
        {
            get { return "UI/RechangeAddView/RechangeAddView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 322; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        /// <summary>
        /// Looks up all widgets, then sizes every per-tier list to AllInfo.Count. The loops up to 7
        /// hide the unused slider and button slots, so the layout holds seven slots. The three Set*
        /// calls must run after the lists are built, and SetAllItemInfo also sets LastTime before
        /// Update reads it.
        /// </summary>
        protected override void Init()
        {
            mask=FindInChild<UISprite>("mask");
            alldiam_label = FindInChild<UILabel>("Alldiam");
            spr_title = FindInChild<UISprite>("title");
            NGUITools.SetActive(spr_title, false);
            btn_close = FindInChild<Button>("btn_close");
            // Clearing showingPay on the map controller goes only through the close button; other
            // ways of closing leave it unchanged.
            btn_close.onClick=delegate(GameObject go) {
                Singleton<MapControl>.Instance.showingPay = false;
                CloseView();
            };
            btn_pay = FindInChild<Button>("btn_pay");
            btn_pay.onClick = OnPayClick;
            AttaPower = FindInChild<UILabel>("AttaPower");
            GiftBoxPool = FindChild("liveness/SliderScrollView/GiftBoxPool");
            ShowInfoPool = FindChild("ShowInfoPool");
            SliderListObj = FindChild("liveness/SliderScrollView/SliderList");
            GiftScrollView = FindInChild<UIScrollView>("liveness/SliderScrollView");
            model = FindChild("Model");
            SpinModel = NGUITools.FindInChild<SpinWithMouse>(model, "spin");
            lbl_Time = FindInChild<UILabel>("OverTime");
            FirstSli = NGUITools.FindInChild<UISlider>(SliderListObj, "0");
            // Each slider starts at 0 and is filled by SetSliderInfo below.
            for (int i = 0; i < Singleton<RechangeAddMode>.Instance.AllInfo.Count;i++)
            {
                var sli = NGUITools.FindInChild<UISlider>(SliderListObj, i.ToString());
                sli.value = 0;
                SliderList.Add(sli);
            }
            for (int i = 0; i < 7;i++)
            {
                if (i >= Singleton<RechangeAddMode>.Instance.AllInfo.Count)
                {
                    NGUITools.FindInChild<UISlider>(SliderListObj, i.ToString()).SetActive(false);
                }
            }

            // Info panels are named from 1, unlike sliders and buttons, which start at 0.
            for (int j = 1; j <= Singleton<RechangeAddMode>.Instance.AllInfo.Count;j++)
            {
                var info = NGUITools.FindChild(ShowInfoPool, j.ToString());
                InfoObjList.Add(info);
                var item = info.AddComponent<RechangeAddInfoItem>();
                itemList.Add(item);
            }
            for (int i = 0; i < Singleton<RechangeAddMode>.Instance.AllInfo.Count;i++)
            {
                var obj = NGUITools.FindInChild<Button>(GiftBoxPool, i.ToString());
                obj.onClick = OnGiftClick;
                GiftObjList.Add(obj);
            }
            for (int i = 0; i < 7;i++ )
            {
                if (i >= Singleton<RechangeAddMode>.Instance.AllInfo.Count)
                {
                    var objBtn = NGUITools.FindInChild<Button>(GiftBoxPool, i.ToString());
                    objBtn.SetActive(false);
                }
            }
            SetAllItemInfo();
            SetAllGiftInfo();
            SetSliderInfo();

            // Closes the waiting overlay once the widgets are set up, if it is still showing.
            if (Singleton<WaitingView>.Instance.IsOpened)
            {
                Singleton<WaitingView>.Instance.CloseView();
            }
           
        }

        /// <summary>
        /// When opened through TweenOpenView, the view is first parented to the recharge button at
        /// zero scale with the input mask open. After 0.4 s it moves back under ViewTree and tweens
        /// to the centre while growing from 0 to 1 over 0.5 s. When the position tween finishes, it
        /// restores the mask alpha and closes the input mask. The tier selection then runs whether
        /// or not the tween ran.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (isTween)
            {
                isTween = false;
                Singleton<TopMaskView>.Instance.OpenView(gameObject);
                mask.alpha = 0;
                gameObject.transform.localScale=new Vector3(0,0,0);
                gameObject.transform.SetParent(Singleton<MainTopRightView>.Instance.btn_Recharge.transform);
                gameObject.transform.localPosition = new Vector3(0, 0, gameObject.transform.localPosition.z);
                vp_Timer.In(0.4f, delegate()
                                      {
                                          gameObject.transform.SetParent(ViewTree.go.transform);
                                          Vector3 pos = gameObject.transform.localPosition;
                                          TweenPosition tp = TweenUtils.AddTweenPositionComponent(gameObject, new Vector3(pos.x, pos.y, pos.z), new Vector3(0, 0, pos.z), 0.5f, true);
                                          EventDelegate.Add(tp.onFinished, delegate()
                                                {
                                                    mask.alpha = 1;
                                                    Singleton<TopMaskView>.Instance.CloseView(gameObject); 
                                                }, true);
                                          TweenScale ps = TweenUtils.AddTweenScaleComponent(gameObject, new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.5f, true);
                                      });
                
            }
            // Selects the tier the player can claim now if the model reports one; otherwise it
            // selects the index from GetCanNotRewardCount. An index outside the list hides every
            // info panel and loads no model (see ShowNowPosInfo).
            if (Singleton<RechangeAddMode>.Instance.GetNowCanReward(Singleton<RechangeAddMode>.Instance.InfoList))
            {
                ShowNowPosInfo(Singleton<RechangeAddMode>.Instance.CanReward); 
            }
            else
            {
               ShowNowPosInfo(Singleton<RechangeAddMode>.Instance.GetCanNotRewardCount());
            }
        }
        /// <summary>
        /// Clears the display objects and the preview so no loaded model stays in memory after the
        /// view is destroyed.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            ClearModel();
            Destroy(modelDisplay);
            modelDisplay = null;
        }


        /// <summary>
        /// Runs every frame. A CloseTime of zero or less shows a fixed text; otherwise the time
        /// left is LastTime minus the current server timestamp, and GetTimeMmss formats it as
        /// seconds.
        /// </summary>
        public override void Update()
        {
            if (Singleton<RechangeAddMode>.Instance.CloseTime<=0)
            {
                lbl_Time.text = LanguageManager.GetWord("RechangeAddView_500");
            }
            else
            {
                NowLastTime = LastTime - ServerTime.Instance.Timestamp;
                lbl_Time.text = GetTimeMmss((int) NowLastTime);
            }
        }

        /// <summary>
        /// Splits a count of seconds into days, hours, minutes and seconds and shows only the two
        /// largest non-zero units. For 90061: d=1, h=1, m=1, s=1, so the day/hour form. For 3725:
        /// d=0, h=1, m=2, s=5, so the hour/minute form. For 45 only seconds appear. Zero or a
        /// negative count matches no branch and returns an empty string.
        /// </summary>
        public static string GetTimeMmss(int leftTime)
        {
            var d = leftTime/(3600*24);
            var h = (leftTime - d*3600*24)/3600;
            var m = (leftTime - d*3600*24 - h*3600)/60;
            var s = leftTime%60;
            string str = string.Empty;
            if (d >= 1)
            {
                str = d + LanguageManager.GetWord("RechangeAddView_600")+ h + LanguageManager.GetWord("RechangeAddView_700");
            }
            else if (d == 0 && h >= 1)
            {
                str = h + LanguageManager.GetWord("RechangeAddView_800") + m + LanguageManager.GetWord("RechangeAddView_900");
            }
            else if (h == 0 && m >= 1)
            {
                str = m + LanguageManager.GetWord("RechangeAddView_1000") + s + LanguageManager.GetWord("RechangeAddView_1100");
            }
            else if (m == 0 && s >= 1)
            {
                str = LanguageManager.GetWord("RechangeAddView_1200") + s + LanguageManager.GetWord("RechangeAddView_1300");
            }
            return str;
        }

        /// <summary>
        /// Subscribes to model updates while the view is registered; CancelUpdateHandler removes
        /// the same handler, so the two calls must stay paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RechangeAddMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RechangeAddMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// A full info update redraws the panels, buttons and sliders. A new-info update redraws
        /// only the buttons' claim state, and a model update re-shows the preview root.
        /// </summary>
        void DataUpdated(object sender, int code)
        {
            if (code == RechangeAddMode.UPDATERECHANGE_INFO)
            {
                SetAllItemInfo();
                SetAllGiftInfo();
                SetSliderInfo();
            }
            else if (code == RechangeAddMode.UPDATENEW_INFO)
            {
                SetAllGiftInfo();
            }
            else if (code == RechangeAddMode.UPDATEMODEL)
            {
                OpenModel(); 
            }
        }

        /// <summary>
        /// Scrolls the gift list so that tier pos comes into view, using a spring motion of
        /// strength 7 toward the x offset from GetVector3Pos. It does nothing if the scroll view or
        /// its panel is missing.
        /// </summary>
        void MoveTo(int pos)
        {
            if (GiftScrollView != null&&GiftScrollView.panel!=null)
            {
                var tarPos = new Vector3(GetVector3Pos(pos), 0, 0);
                
                SpringPanel.Begin(GiftScrollView.panel.cachedGameObject, tarPos, 7f);
            }
        }

        /// <summary>
        /// Fixed scroll x offsets for tier indices 0 to 6; tiers 5 and 6 share the last offset, and
        /// any other index gives 0, the unscrolled position.
        /// </summary>
        private float GetVector3Pos(int pos)
        {
            float targetPos = 0;
            switch (pos)
            {
                case 0:
                    targetPos = -112;
                    break;
                case 1:
                    targetPos = -274;
                    break;
                case 2:
                    targetPos = -396;
                    break;
                case 3:
                    targetPos = -534;
                    break;
                case 4:
                    targetPos = -605;
                    break;
                case 5:
                case 6:
                    targetPos = -664;
                    break;
            }
            return targetPos;
        }

        void OpenModel()
        {
            if (!model.gameObject.activeSelf)
            {
                model.SetActive(true);
            }
            
        }

        /// <summary>
        /// Marks the view as used so it will not close on its own, hides the 3D preview so it does
        /// not draw over the mall, and opens the mall in pay-only mode.
        /// </summary>
        void OnPayClick(GameObject go)
        {
            isOperation = true;
            model.SetActive(false);
            Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.onlyPay);
        }

        /// <summary>
        /// Fills each tier's slider from ChargeValue. A tier whose condition is met shows 1. Tier 0
        /// shows charge / condition. Each later tier shows the share of the gap from the previous
        /// condition to its own. With conditions 100, 300 and 600 and a charge of 400, the sliders
        /// read 1, 1 and (400-300)/(600-300) ≈ 0.33. With a charge of 50 they read 0.5, 0 and 0.
        /// </summary>
        void SetSliderInfo()
        {
            var list = Singleton<RechangeAddMode>.Instance.InfoList;
            var chargeValue = Singleton<RechangeAddMode>.Instance.ChargeValue;
            alldiam_label.text = string.Format(LanguageManager.GetWord("RechangeAddView_200"), chargeValue);
            for (int i = 0; i < SliderList.Count;i++ )
            {
                if (chargeValue == 0)
                {
                    SliderList[i].value = 0;
                }
                else if (chargeValue >= Singleton<RechangeAddMode>.Instance.AllInfo[i].condition)
                {
                    SliderList[i].value = 1;
                }
                else if (i == 0)
                {
                    SliderList[i].value = chargeValue / ((float)Singleton<RechangeAddMode>.Instance.AllInfo[i].condition);
                }
                else if (chargeValue < Singleton<RechangeAddMode>.Instance.AllInfo[i].condition && (chargeValue - (float)Singleton<RechangeAddMode>.Instance.AllInfo[i - 1].condition) <= 0)
                {
                    SliderList[i].value = 0;
                }
                else
                {
                    SliderList[i].value = (chargeValue - Singleton<RechangeAddMode>.Instance.AllInfo[i-1].condition) / ((float)(Singleton<RechangeAddMode>.Instance.AllInfo[i].condition - Singleton<RechangeAddMode>.Instance.AllInfo[i-1].condition));
                }
            }
        }
        /// <summary>
        /// Resets the countdown end point from the model's CloseTime and gives each info panel the
        /// tier config at the same index; item.Init runs before SetItemInfo on every refresh.
        /// </summary>
        void SetAllItemInfo()
        {
            LastTime = Singleton<RechangeAddMode>.Instance.CloseTime+ServerTime.Instance.Timestamp;
            for (int i = 0; i < itemList.Count;i++ )
            {
                var item = itemList[i];
                var info = Singleton<RechangeAddMode>.Instance.AllInfo[i];
                item.Init();
                item.SetItemInfo(info);
            }
        }

        /// <summary>
        /// Redraws every gift button from the per-tier state list and stops without change if that
        /// list is not loaded yet. State 2 shows the "Get" marker, and OnGiftClick then refuses the
        /// claim. State 1 shows the effect, and a click on it sends a reward request. Icon ids are
        /// indexed by job minus one, so the player's job must be at least 1 and within the icon
        /// array. The button label joins the tier name with its colour-tagged condition.
        /// </summary>
        void SetAllGiftInfo()
        {
            var list = Singleton<RechangeAddMode>.Instance.InfoList;
            if (list == null)
                return;
            for (int i = 0; i < GiftObjList.Count;i++)
            {
                var lab = NGUITools.FindInChild<UILabel>(GiftObjList[i].gameObject, "0/Label");
                var iconsprite = NGUITools.FindInChild<UISprite>(GiftObjList[i].gameObject, "0/bg");
                var effect = NGUITools.FindChild(GiftObjList[i].gameObject, "EffectObj");
                var sl = NGUITools.FindInChild<UISprite>(GiftObjList[i].gameObject, "0/Get");
                // Reloads the effect under EffectObj on every refresh; the visibility set just
                // below decides whether it shows.
                createItemEffect(effect);
                var info = Singleton<RechangeAddMode>.Instance.AllInfo[i];
                if (list[i].state == 2)
                {
                    NGUITools.SetActive(sl, true);
                }
                else
                {
                    NGUITools.SetActive(sl, false);
                }
                if (list[i].state == 1)
                {
                    effect.SetActive(true);
                }
                else
                {
                    effect.SetActive(false);
                }
                
                iconsprite.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(info.icon[MeVo.instance.job - 1]);
                iconsprite.spriteName = info.icon[MeVo.instance.job - 1].ToString();
                lab.text = "[a800ff]" + info.name + "[-]" + "\n" + LanguageManager.GetWord("RechangeAddView_300") + "[ff001e]" + info.condition + "[-]" + LanguageManager.GetWord("RechangeAddView_400");
            }
        }

        /// <summary>
        /// Removes any existing child named "Effect" under item, then loads the fixed UI effect
        /// asynchronously. When the load returns, the instance is added only if the view is still
        /// open and the asset is not null. It checks again for an "Effect" child first, because
        /// another refresh may have run while loading. The instance goes on the UIEffect layer at
        /// 0.8 scale under item, and it is activated only after parenting and placement.
        /// </summary>
        void createItemEffect(GameObject item)
        {
            string path = "30050";

            GameObject effect = NGUITools.FindChild(item.gameObject, "Effect");
            if (effect != null)
            {
                Destroy(effect);
            }

            if (!string.IsNullOrEmpty(path))
            {
                string resurl = UrlUtils.GetUIEffectUrl(path);
                AssetManager.Instance.LoadAsset<GameObject>(resurl, delegate(GameObject obj1)
                {
                    if (IsOpened && obj1 != null)
                    {
                        effect = NGUITools.FindChild(item.gameObject, "Effect");
                        if (effect != null)
                        {
                            Destroy(effect);
                            effect = null;
                        }
                        var ins = Instantiate(obj1) as GameObject;
                        CommonEffectControler.DoGameObject(ins, resurl);
                        NGUITools.SetLayer(ins, LayerMask.NameToLayer("UIEffect"));
                        ins.SetActive(false);
                        ins.name = "effect";
                        var scale = ins.transform.localScale;
                        ins.transform.parent = item.transform;
                        ins.transform.localPosition = Vector3.zero;
                        ins.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        ins.transform.localEulerAngles = Vector3.zero;
                        ins.SetActive(true);
                    }
                }, null, true, true, false);
            }
        }

        /// <summary>
        /// Marks the tier at index with its "Now" sprite and shows only that tier's info panel,
        /// which starts the model load for it. If the index is outside the info list, every panel
        /// stays hidden and no model is loaded.
        /// </summary>
        private void ShowNowPosInfo(int index)
        {
            for (int i = 0; i < GiftObjList.Count;i++)
            {
                var obj = GiftObjList[i].FindInChild<UISprite>("Now");
                if (i == index)
                {
                    NGUITools.SetActive(obj, true);
                }
                else
                {
                    NGUITools.SetActive(obj, false);
                }
            }
            for (int i = 0; i <InfoObjList.Count;i++)
            {
                if (i == index)
                {
                    InfoObjList[i].SetActive(true);
                    ShowModel(index);
                }
                else
                {
                    InfoObjList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Disposes each display helper that exists and nulls the fields, so ShowModel can create
        /// fresh ones. The separate FighrModel object is destroyed through Unity.
        /// </summary>
        private void ClearModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            if (petModel != null)
            {
                petModel.Dispose();
                petModel = null;
            }

            if (fightModel != null)
            {
                fightModel.Dispose();
                FighrModel = null;
            }
            if (FighrModel != null)
            {
                UnityEngine.Object.Destroy(FighrModel);
                FighrModel = null;
            }
            if (monsterModel != null)
            {
                monsterModel.Dispose();
                monsterModel = null;
            }

            if (roleModel != null)
            {
                roleModel = null;
            }

        }

        /// <summary>
        /// Shows the tier's zhanli value as the power text, or the fixed "+1000" text when no tier
        /// is given.
        /// </summary>
        private void SetAttaPower(SysRechargeVo info = null)
        {
            if (info != null)
            {
                AttaPower.text = info.zhanli.ToString();
            }
            else
            {
                AttaPower.text = "+1000";
            }
        }

        
        /// <summary>
        /// Clears the old preview and then picks a loader by the tier's model_type, using the model
        /// id for the player's job. Types 1, 2 and 4 load a monster bundle with its material
        /// mapping. Type 3 builds the player's role with the model id passed as an extra part
        /// beside the current fashion. Type 5 passes the id where the other call passes fashionId.
        /// Type 8 loads a UI effect bundle. Type 9 loads nothing and shows the title sprite
        /// instead. Any other type leaves the preview empty.
        /// </summary>
        private void ShowModel(int index)
        {
            curIndex = index;
            ClearModel();

            RoleModel = new RoleDisplay();
            petModel = new PetDisplay();
            fightModel = new RoleDisplay();
            monsterModel = new BaseDisplay();
            var vo = Singleton<RechangeAddMode>.Instance.AllInfo[index];
            SetAttaPower(vo);
            var modelNum = vo.model[MeVo.instance.job - 1];
            NGUITools.SetActive(spr_title, false);
            // Drops the old preview at once so it does not stay visible while the new asset loads.
            if (modelDisplay != null)
            {
                Destroy(modelDisplay);
                modelDisplay = null;
            }
            switch (vo.model_type)
            {
                case 1:
                case 2:
                case 4:
                    mappingUrl = string.Format("Model/Monster/{0}/FBX/Materials/{0}00.assetbundle", modelNum);
                    BatchLoader.LoadUnit(string.Format("Model/Monster/{0}/Model/{0}.assetbundle", modelNum), mappingUrl, LoadModelCallBack);
                    break;
                case 3:
                    roleModel = new RoleDisplay();
                    roleModel.CreateRole(MeVo.instance.job, 0, 0, MeVo.instance.fashionId, 0, modelNum, 0,
                        LoadModelCallBack, 2);
                    break;
                case 5:
                    roleModel = new RoleDisplay();
                    roleModel.CreateRole(MeVo.instance.job, 0, 0, modelNum, 0, 0, 0, LoadModelCallBack, 2);
                    break;
                case 8:
                    BatchLoader.LoadUnit("Effect/UI/" + modelNum + ".assetbundle", null, LoadModelCallBack);
                    break;
                case 9:
                    NGUITools.SetActive(spr_title, true);
                    spr_title.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                    spr_title.spriteName = modelNum.ToString();
                    break;
            }
        }
        /// <summary>
        /// Receives every model ShowModel loads. It discards the object if the view's GameObject is
        /// gone, or if the title sprite is showing, since a type 9 tier may have been picked while
        /// an older load was still running. Otherwise it replaces modelDisplay, parents the object
        /// under the spin root, and applies the tier's height, show_angle and model_ratio. It
        /// disables the object's own collider and the role's cloth collider and puts everything on
        /// the Mode layer. Type 8 effects instead get a 1.5 × 1.5 box collider.
        /// </summary>
        void LoadModelCallBack(GameObject obj)
        {
            if (gameObject == null)
            {
                obj.SetActive(false);
                Destroy(obj);
                return;
            }
            if (spr_title.gameObject.activeSelf)
            {
                Destroy(obj);
                return;
            }

            vo = Singleton<RechangeAddMode>.Instance.AllInfo[curIndex];
            if (modelDisplay != null)
            {
                Destroy(modelDisplay);
            }
            modelDisplay = obj;
            SpinModel.target = modelDisplay.transform;
            obj.transform.parent = SpinModel.transform;
            obj.transform.localPosition = new Vector3(0, vo.model_hight, 0);
            obj.transform.localRotation = Quaternion.Euler(vo.show_angle[0], vo.show_angle[1], vo.show_angle[2]);
            obj.transform.localScale = new Vector3(vo.model_ratio, vo.model_ratio, vo.model_ratio);
            if (obj.GetComponent<BoxCollider>() != null)
            {
                obj.GetComponent<BoxCollider>().enabled = false;
            }
            if (roleModel != null && roleModel.GoCloth.GetComponent<BoxCollider>() != null)
            {
                roleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }

            if (vo.model_type == 8)
            {
                NGUITools.AddMissingComponent<BoxCollider>(obj).size = new Vector3(1.5f, 1.5f, 0f);
            }
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("Mode"));
        }

        /// <summary>
        /// Places a loaded monster display under the preview root at a fixed offset and scale 150
        /// with spin speed 3. If the view has closed, it disposes the display instead.
        /// </summary>
        void LoadMonsterCallback(BaseDisplay display)
        {
            if (!IsOpened && display!=null)
            {
                display.Dispose();
                return; 
            }
            model.SetActive(true);

            if (display != null)
            {
                // The spin target is the first child of GoBase, so GoBase must have at least one
                // child.
                SpinModel.target = display.GoBase.transform.GetChild(0);
                SpinModel.speed = 3;
                display.GoBase.transform.parent = model.transform;
                NGUITools.SetActive(display.GoBase, true);
                NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
                display.GoBase.transform.localPosition = new Vector3(-5.5f, -47f, 135);
                display.GoBase.transform.localEulerAngles = new Vector3(0, 0, 0);
                display.GoBase.transform.localScale = new Vector3(150f, 150f, 150f);
            }
        }

        /// <summary>
        /// Puts RoleModel's base under the preview root with a fixed pose and scale 150 and hides
        /// the weapon. The loaded object itself is only used to detect a closed view.
        /// </summary>
        void LoadWingShowCallBack(GameObject go)
        {
            if (!IsOpened && go!=null)
            {
                GameObject.Destroy(go);
                return; 
            }
            model.SetActive(true);

            if (RoleModel != null && RoleModel.GoBase != null)
            {
                SpinModel.target = RoleModel.GoBase.transform.GetChild(0);
                SpinModel.speed = 3;
                RoleModel.GoBase.transform.parent = model.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(0f, -85f, 0);
                RoleModel.GoBase.transform.localEulerAngles = new Vector3(10, 180, 0);
                RoleModel.GoBase.transform.localScale = new Vector3(150f, 150f, 150f);

                if(RoleModel.GoWeapon != null)
                {
                    RoleModel.GoWeapon.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Stores the loaded object and its RoleDisplay so ClearModel can release them. It places
        /// the object under the preview root facing the camera, rotated 180 degrees about Y, at
        /// scale 160, and makes it the spin target.
        /// </summary>
        void LoadFightSpiritCallBack(GameObject go, RoleDisplay rm)
        {
            // All three conditions must hold before the object is destroyed; in every other case
            // the object is placed even if the view has closed.
            if (!IsOpened && go!=null && !model)
            {
                GameObject.Destroy(go);
                return; 
            }
            FighrModel = go;
            fightModel = rm;
            go.transform.parent = model.transform;
            go.transform.localPosition = new Vector3(0, -85, 0);
            go.transform.localScale = new Vector3(160, 160, 160);
            go.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            SpinModel.target = go.transform;
            SpinModel.speed = 3;
            NGUITools.SetLayer(go, LayerMask.NameToLayer("Mode"));
        }

        /// <summary>
        /// Same placement as the wing callback: RoleModel's base under the preview root at scale
        /// 150 with its weapon hidden.
        /// </summary>
        void LoadFashionCallBack(GameObject go)
        {
            if (!IsOpened && go != null && !model)
            {
                GameObject.Destroy(go);
                return; 
            }

            model.SetActive(true);
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                SpinModel.target = RoleModel.GoBase.transform.GetChild(0);
                SpinModel.speed = 3;
                RoleModel.GoBase.transform.parent = model.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(0f, -85f, 0);
                RoleModel.GoBase.transform.localEulerAngles = new Vector3(10, 180, 0);
                RoleModel.GoBase.transform.localScale = new Vector3(150f, 150f, 150f);

                if (RoleModel.GoWeapon != null)
                {
                    RoleModel.GoWeapon.gameObject.SetActive(false);
                }
            }
        }

        //坐骑模型加载完成
        void LoadMountCallBack(GameObject go)
        {
            if (!IsOpened && go != null && !model)
            {
                GameObject.Destroy(go);
                return; 
            }

            model.SetActive(true);

            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = model.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(0f, -60f, 0);
                RoleModel.GoBase.transform.localEulerAngles = new Vector3(6.5f, 146, 0);
                RoleModel.GoBase.transform.localScale = new Vector3(110f, 110f, 110f);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                SpinModel.target = RoleModel.GoBase.transform;
                SpinModel.speed = 3;

                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Runs once per subscription because it removes itself from trumpModelVo's callback first.
        /// It replaces petModel with the loaded display only if a pet display was already created.
        /// It places that display at scale 150 with the Y angle from the trump config, on the NGUI
        /// layer, with its collider off, and plays the "arder1" action at once if the cloth has an
        /// ActionMgr.
        /// </summary>
        void onTrumpModelLoadBack(BaseDisplay go)
        {
            if (!IsOpened && go!=null && !model)
            {
                go.Dispose();
                return; 
            }

            trumpModelVo.ModelLoadCallBack -= onTrumpModelLoadBack;
            if (petModel != null)
            {
                petModel = (PetDisplay) go;
                petModel.GoBase.transform.parent = model.transform;
                petModel.GoBase.transform.localPosition = new Vector3(0, -85, 0);
                petModel.GoBase.transform.localRotation = Quaternion.Euler(petModel.GoBase.transform.localRotation.x, (float) trumpModelVo.SysTrump.show_angle, petModel.GoBase.transform.localRotation.z);
                petModel.GoBase.transform.localScale = new Vector3(150f, 150f, 150f);
                NGUITools.SetLayer(petModel.GoBase, LayerMask.NameToLayer("NGUI"));
                SpinModel.target = petModel.GoBase.transform.GetChild(0);
                SpinModel.speed = 3;
                petModel.BoxCollider.enabled = false;

                var action = petModel.GoCloth.GetComponent<ActionMgr>();
                if (action != null)
                {
                    action.SetImmediately("arder1");
                }
            }
        }

        /// <summary>
        /// Activates the given parent and places RoleModel's base under it at a fixed pose and
        /// scale 150, making its first child the spin target.
        /// </summary>
        public void LoadFabaoRoleCallBack(GameObject go, GameObject parent)
        {
            if (!IsOpened && go != null && !model)
            {
                GameObject.Destroy(go);
                return; 
            }

            parent.SetActive(true);
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                SpinModel.target = RoleModel.GoBase.transform.GetChild(0);
                SpinModel.speed = 3;
                RoleModel.GoBase.transform.parent = parent.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(-6.5f, -100f, -150f);
                RoleModel.GoBase.transform.localEulerAngles = new Vector3(0, 175, 0);
                RoleModel.GoBase.transform.localScale = new Vector3(150f, 150f, 150f);
            }
        }

        /// <summary>
        /// Activates the given parent, but puts RoleModel's base under the preview root at scale
        /// 200. Under the cloth it keeps only the child named "Bip001" active and hides all the
        /// others, along with the weapon object, so the shown parts come from what remains under
        /// the base.
        /// </summary>
        public void LoadRoleWeaponCallBack(GameObject go, GameObject parent)
        {
            if (!IsOpened && go != null && !model)
            {
                GameObject.Destroy(go);
                return; 
            }

            parent.SetActive(true);
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                SpinModel.target = RoleModel.GoBase.transform.GetChild(0);
                SpinModel.speed = 3;
                RoleModel.GoBase.transform.parent = model.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(-105, -105, -150f);
                RoleModel.GoBase.transform.localEulerAngles = new Vector3(0, 340, 0);
                RoleModel.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);

                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    var tr = RoleModel.GoCloth.transform.GetChild(i);
                    if (tr.gameObject.name == "Bip001")
                    {
                        tr.gameObject.SetActive(true);
                    }
                    else
                    {
                        tr.gameObject.SetActive(false);
                    }
                }

                if (RoleModel.GoWeapon != null)
                {
                    RoleModel.GoWeapon.gameObject.SetActive(false);
                }
            }
            
        }
        /// <summary>
        /// Handles a gift button. Clicks less than 1.2 seconds after the last accepted one only
        /// show a message. Otherwise the button's name gives the tier index and the "Now" marker
        /// moves to it. If claim states are not loaded yet, it asks the server for them and stops.
        /// State 2 shows a message and changes nothing else. State 1 selects the tier and requests
        /// its reward by id, cast to ushort. Any other state only selects the tier.
        /// </summary>
        public void OnGiftClick(GameObject go)
        {
            // Set before the debounce check, so even a rejected click stops the automatic close.
            isOperation = true;
            if (Time.time - _btnClickLastTime < 1.2f)
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetView_3601"));
                return;
            }
            _btnClickLastTime = Time.time;
            var index = int.Parse(go.name);
            foreach (var button in GiftObjList)
            {
               var sl = button.FindInChild<UISprite>("Now");
                NGUITools.SetActive(sl, false);
            }
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "Now"), true);
            if (Singleton<RechangeAddMode>.Instance.InfoList == null)
            {
                Singleton<RechangeAddControl>.Instance.GetInfo();
                return;
            }
            if (Singleton<RechangeAddMode>.Instance.InfoList[index].state == 2)
            {
                MessageManager.Show(LanguageManager.GetWord("RechangeAddView_100"));
                return;
            }
            else if (Singleton<RechangeAddMode>.Instance.InfoList[index].state == 1)
            {
                ShowNowPosInfo(index);
                Singleton<RechangeAddControl>.Instance.GetReward((ushort)Singleton<RechangeAddMode>.Instance.AllInfo[index].id); 
            }
            else
            {
                ShowNowPosInfo(index);
            }
        }

        /// <summary>
        /// Shrinks the open view into the recharge button over 0.5 s and then closes it, with the
        /// input mask shown until the tween ends. It does nothing if the player has clicked pay or
        /// a gift, or if the view is not open. The 1 s timer closes the view even if the tween's
        /// finish callback never runs, and it checks IsOpened so it does not close twice.
        /// </summary>
        public void AutoCloseView()
        {
           
            if (isOperation || !IsOpened)return; 
            Singleton<TopMaskView>.Instance.OpenView(gameObject);
            mask.alpha = 0;
            gameObject.transform.localScale = new Vector3(0, 0, 0);
            gameObject.transform.SetParent(Singleton<MainTopRightView>.Instance.btn_Recharge.transform);
            Vector3 pos = gameObject.transform.localPosition;
            TweenPosition tp = TweenUtils.AddTweenPositionComponent(gameObject, new Vector3(pos.x, pos.y, pos.z), new Vector3(0, 0, pos.z), 0.5f, true);
            EventDelegate.Add(tp.onFinished, delegate()
            {
                Singleton<TopMaskView>.Instance.CloseView(gameObject);
                CloseView();
            }, true);
            TweenScale ps = TweenUtils.AddTweenScaleComponent(gameObject, new Vector3(1, 1, 1), new Vector3(0, 0, 0), 0.5f, true);
            vp_Timer.In(1f, delegate()
            {
                if (Singleton<RechangeAddView>.Instance.IsOpened)
                {
                    Singleton<RechangeAddView>.Instance.CloseView();
                }
            });
        }

        /// <summary>
        /// Opens the view with the grow-from-recharge-button animation; the flag must be set before
        /// OpenView so HandleAfterOpenView can see it.
        /// </summary>
        public void TweenOpenView()
        {
            isTween = true;
            OpenView();
        }
    }
}
