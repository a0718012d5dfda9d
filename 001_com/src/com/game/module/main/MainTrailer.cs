/*
 * Drives a small main-screen panel that previews the next function unlock from the
 * SysFunctionTrailerVo table, with a title, a level line and a 3D model or icon. On open,
 * UpdateTrailer picks the first row, by ascending lvl, that the player has not yet reached by both
 * level and main-quest progress. It fills the labels, then replaces the previous display through
 * one of several loaders chosen by show_type. Each loader's callback parents the result under
 * spr_icon and applies per-job height, angle and scale. Every method first hands the call to its
 * XLua DelegateBridge when a hotfix is installed, and otherwise runs the C# body.
 */
namespace com.game.module.main
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;
    using com.game.data;
    using com.game.manager;
    using com.game.module.effect;
    using com.game.module.RoleReborn;
    using com.game.module.Task;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using com.u3d.bases.display;
    using com.u3d.bases.display.character;
    using Com.Game.Module.Activity;
    using Com.Game.Module.Camp;
    using Com.Game.Module.Role;
    using Com.Game.Module.Trump;

    /// <summary>
    /// Shows the next upcoming feature on the main screen; clicking the compact panel opens a
    /// detail view with the description and the unlock conditions.
    /// </summary>
    public class MainTrailer : BaseView<MainTrailer>
    {
        private UISprite spr_icon;
        private UILabel lab_name;
        private UILabel lab_level;
        /// <summary>
        /// Root of the compact panel; Init hides it, and UpdateTrailer shows or hides it depending
        /// on whether a row was found.
        /// </summary>
        private GameObject petWakeup;
        /// <summary>
        /// Detail popup opened by clicking the compact panel and closed by its close button or
        /// mask.
        /// </summary>
        private GameObject obj_TrailerView;
        private UILabel lab_ViewName;
        private UILabel lab_ViewTxt;
        private UILabel lab_ViewCon;
        private UILabel lab_ViewConLvl;
        private UISprite spr_ViewIcon;
        private UISprite spr_bg;
        /// <summary>
        /// Row chosen by the last UpdateTrailer run, or null when none qualified; all load
        /// callbacks read their per-job arrays from it, so it must be set before any loader starts.
        /// </summary>
        private SysFunctionTrailerVo m_CurrTrailervo;
        private int modelId;
        private int scale;
        private float time;
        /// <summary>
        /// Per-job entries of show_id split on commas; index job - 1 selects the player's entry, so
        /// job 2 reads str[1].
        /// </summary>
        private string[] str;
        /// <summary>
        /// Role display used by the Closet and Mount paths; a non-null value blocks LoadMountMode
        /// and, with a live GoBase, blocks loadRoleModel from building another.
        /// </summary>
        private RoleDisplay roleModel;
        /// <summary>
        /// Id of the trailer row whose model was last requested or placed; UpdateTrailer skips the
        /// whole model rebuild when it matches the chosen row.
        /// </summary>
        public uint lastModel;
        /// <summary>
        /// Plain GameObject from LoadModel or LoadSimpleRoleCallBack, destroyed by UpdateTrailer
        /// before a different model is shown.
        /// </summary>
        private GameObject model;
        private TrumpVo currentTrump;
        /// <summary>
        /// Pet display for the Trump path; while it is non-null, loadTrumpModel does nothing.
        /// </summary>
        private PetDisplay petDisplay;
        /// <summary>
        /// Instantiated UI effect placed under spr_icon, destroyed when a Sprite row is shown.
        /// </summary>
        private GameObject eff;
        /// <summary>
        /// Set when LoadEffect is requested so the effect is loaded at most once until a Sprite row
        /// resets it.
        /// </summary>
        private bool hasEff;
        /// <summary>
        /// XLua hotfix bridges, one per patchable member; each stays null unless a Lua patch is
        /// installed, and a non-null bridge replaces the matching C# body.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_Update;
        private static DelegateBridge __Hotfix0_UpdateTrailer;
        private static DelegateBridge __Hotfix0_loadRoleModel;
        private static DelegateBridge __Hotfix0_LoadRoleCallBack;
        private static DelegateBridge __Hotfix0_loadSimpleRoleModel;
        private static DelegateBridge __Hotfix0_LoadSimpleRoleCallBack;
        private static DelegateBridge __Hotfix0_LoadModel;
        private static DelegateBridge __Hotfix0_loadTrumpModel;
        private static DelegateBridge __Hotfix0_onTrumpModelLoadBack;
        private static DelegateBridge __Hotfix0_destroyModel;
        private static DelegateBridge __Hotfix0_LoadMountMode;
        private static DelegateBridge __Hotfix0_LoadMountCallBack;
        private static DelegateBridge __Hotfix0_SetMountModel;
        private static DelegateBridge __Hotfix0_ShowView;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_LoadEffect;
        private static DelegateBridge __Hotfix0_HandleBeforeCloseView;
        private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
        private static DelegateBridge __Hotfix0_CancelUpdateHandler;
        private static DelegateBridge __Hotfix0_SetActive;

        public MainTrailer()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        /// <summary>
        /// Removes the DataUpdated subscription made in RegisterUpdateHandler.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_CancelUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                Singleton<ActivityMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            }
        }

        /// <summary>
        /// Disposes only the pet display and clears the reference so loadTrumpModel can create a
        /// new one.
        /// </summary>
        private void destroyModel()
        {
            DelegateBridge bridge = __Hotfix0_destroyModel;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                if (this.petDisplay != null)
                {
                    this.petDisplay.Dispose();
                    this.petDisplay = null;
                }
            }
        }

        /// <summary>
        /// Refreshes the trailer every time the view opens, so the shown row follows the current
        /// level and main quest.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            DelegateBridge bridge = __Hotfix0_HandleAfterOpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                this.UpdateTrailer();
            }
        }

        /// <summary>
        /// Has no C# work of its own; only a hotfix can add behaviour here.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            DelegateBridge bridge = __Hotfix0_HandleBeforeCloseView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        /// <summary>
        /// Caches the widgets of both panels and wires their clicks; both panels start hidden until
        /// UpdateTrailer or a click shows them.
        /// </summary>
        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                this.petWakeup = base.FindChild("trumpwakeup");
                this.petWakeup.SetActive(false);
                this.spr_icon = NGUITools.FindInChild<UISprite>(this.petWakeup, "item/icon");
                this.lab_level = NGUITools.FindInChild<UILabel>(this.petWakeup, "level");
                this.lab_name = NGUITools.FindInChild<UILabel>(this.petWakeup, "name");
                this.obj_TrailerView = base.FindChild("view");
                this.obj_TrailerView.SetActive(false);
                this.lab_ViewName = NGUITools.FindInChild<UILabel>(this.obj_TrailerView, "lab_name");
                this.lab_ViewTxt = NGUITools.FindInChild<UILabel>(this.obj_TrailerView, "lab_txt");
                this.lab_ViewCon = NGUITools.FindInChild<UILabel>(this.obj_TrailerView, "lab_condition");
                this.lab_ViewConLvl = NGUITools.FindInChild<UILabel>(this.obj_TrailerView, "lab_conditionlvl");
                this.spr_bg = base.FindInChild<UISprite>("trumpwakeup/background");
                this.spr_ViewIcon = NGUITools.FindInChild<UISprite>(this.obj_TrailerView, "item/icon");
                // Hides the quality frame and item background on the compact panel's icon so only
                // the icon or the model shows.
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(this.petWakeup, "item/pzk"), false);
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(this.petWakeup, "item/background"), false);
                // A null path makes FindInChild look at the petWakeup object itself, so a click
                // anywhere on the compact panel opens the detail view.
                NGUITools.FindInChild<Button>(this.petWakeup, null).onClick = delegate (GameObject o)
                {
                    this.ShowView();
                };
                NGUITools.FindInChild<Button>(this.obj_TrailerView, "btn_close").onClick = delegate (GameObject o)
                {
                    this.obj_TrailerView.SetActive(false);
                };
                NGUITools.FindInChild<UIWidgetContainer>(this.obj_TrailerView, "mask").onClick = delegate (GameObject o)
                {
                    this.obj_TrailerView.SetActive(false);
                };
            }
        }

        /// <summary>
        /// Loads the UI effect asset and attaches it under spr_icon as a decoration behind 3D
        /// models.
        /// </summary>
        private void LoadEffect()
        {
            DelegateBridge bridge = __Hotfix0_LoadEffect;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                string uIEffectUrl = UrlUtils.GetUIEffectUrl("60001");
                AssetManager.Instance.LoadAsset<GameObject>(uIEffectUrl, delegate (GameObject obj1)
                {
                    // The load is asynchronous, so the callback checks that the view is still open
                    // and that the asset arrived before instantiating anything.
                    if (this.IsOpened)
                    {
                        if (obj1 != null)
                        {
                            this.eff = UnityEngine.Object.Instantiate<GameObject>(obj1);
                            CommonEffectControler.DoGameObject(this.eff, uIEffectUrl);
                            this.eff.SetActive(false);
                            // Assigning transform.parent keeps the world scale and changes the
                            // local one, so the prefab's local scale is saved here and written
                            // back after reparenting.
                            Vector3 localScale = this.eff.transform.localScale;
                            Vector3 vector2 = new Vector3(0f, -60f, 100f);
                            this.eff.transform.parent = this.spr_icon.transform;
                            this.eff.transform.localPosition = vector2;
                            this.eff.transform.localScale = localScale;
                            this.eff.transform.localEulerAngles = Vector3.zero;
                            this.eff.SetActive(true);
                            this.eff.name = "r_effect";
                            // Moves the effect onto the NGUI layer so the UI camera renders it
                            // together with the panel.
                            NGUITools.SetLayer(this.eff, LayerMask.NameToLayer("NGUI"));
                        }
                    }
                }, null, true, true, false);
            }
        }

        /// <summary>
        /// Loads a prefab by URL, replaces the stored model with it and scales it by the player's
        /// per-job model_ratio.
        /// </summary>
        private void LoadModel(string url)
        {
            DelegateBridge bridge = __Hotfix0_LoadModel;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, url);
            }
            else
            {
                AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject obj) {
                    if (this.roleModel != null)
                    {
                        UnityEngine.Object.Destroy(this.model);
                    }
                    this.model = obj;
                    // model_ratio holds one value per job; a ratio of 2 for the player's job gives
                    // a uniform scale of (2, 2, 2).
                    obj.transform.localScale = new Vector3((float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], (float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], (float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
                    obj.transform.parent = this.spr_icon.transform;
                    obj.transform.localPosition = Vector3.zero;
                    this.lastModel = this.m_CurrTrailervo.id;
                }, null, true, true, false);
            }
        }

        /// <summary>
        /// ModelControl callback for the Closet path; it places roleModel.GoBase rather than the
        /// passed object and ignores the call when the role or its base is already gone.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_LoadRoleCallBack;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, go);
            }
            else if ((this.roleModel != null) && (this.roleModel.GoBase != null))
            {
                this.lastModel = this.m_CurrTrailervo.id;
                this.roleModel.GoBase.transform.parent = this.spr_icon.transform;
                NGUITools.SetActive(this.roleModel.GoBase, true);
                // The z of -10 puts the model in front of the icon sprite; the y offset is the
                // per-job model_height.
                this.roleModel.GoBase.transform.localPosition = new Vector3(0f, (float) this.m_CurrTrailervo.model_height[MeVo.instance.job - 1], -10f);
                // show_angle is one Euler triple per job, given as x, y and z degrees.
                this.roleModel.GoBase.transform.localRotation = Quaternion.Euler((float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0], (float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1], (float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
                this.roleModel.GoBase.transform.localScale = new Vector3((float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], (float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], (float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
                NGUITools.SetLayer(this.roleModel.GoBase, LayerMask.NameToLayer("NGUI"));
            }
        }

        /// <summary>
        /// Callback for BatchLoader.LoadUnit in the Wings, Shenbing and Monster paths; it replaces
        /// the stored model and positions the new one under the icon.
        /// </summary>
        public void LoadSimpleRoleCallBack(GameObject obj)
        {
            DelegateBridge bridge = __Hotfix0_LoadSimpleRoleCallBack;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, obj);
            }
            else
            {
                if (this.roleModel != null)
                {
                    UnityEngine.Object.Destroy(this.model);
                }
                this.model = obj;
                // The scale is applied about 0.01 seconds later through vp_Timer instead of right
                // away, while parent, position and rotation are set at once below.
                vp_Timer.In(0.01f, delegate {
                    obj.transform.localScale = new Vector3((float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], (float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], (float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
                }, null);
                obj.transform.parent = this.spr_icon.transform;
                obj.transform.localPosition = new Vector3(0f, (float) this.m_CurrTrailervo.model_height[MeVo.instance.job - 1], 0f);
                if (this.m_CurrTrailervo.show_type == 6)
                {
                    obj.transform.localRotation = Quaternion.Euler((float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0], (float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1], (float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
                }
                else
                {
                    obj.transform.localRotation = Quaternion.Euler((float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0], (float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1], (float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
                }
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("NGUI"));
            }
        }

        /// <summary>
        /// Builds a RoleDisplay for the Closet path when no usable one exists; the role is created
        /// with the per-job show_id entry as its model id only when show_type is 5.
        /// </summary>
        private void loadRoleModel()
        {
            DelegateBridge bridge = __Hotfix0_loadRoleModel;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else if ((this.roleModel == null) || (this.roleModel.GoBase == null))
            {
                this.roleModel = new RoleDisplay();
                if (this.m_CurrTrailervo.show_type == 5)
                {
                    string[] valueListFromString = StringUtils.GetValueListFromString(this.m_CurrTrailervo.show_id, ',');
                    // show_id holds comma-separated per-job ids, and the entry at index job - 1 is
                    // parsed as a uint, so a non-numeric entry throws here.
                    this.roleModel.CreateRole(MeVo.instance.job, 0, 0, uint.Parse(valueListFromString[MeVo.instance.job - 1]), 0, 0, 0, new ModelControl(this.LoadRoleCallBack), 2, false);
                }
            }
        }

        /// <summary>
        /// Queues a model, plus an optional mapping bundle such as the monster materials, through
        /// BatchLoader; LoadSimpleRoleCallBack places it when it arrives.
        /// </summary>
        private void loadSimpleRoleModel(string modelUrl, string mappingUrl = null)
        {
            DelegateBridge bridge = __Hotfix0_loadSimpleRoleModel;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp15(this, modelUrl, mappingUrl);
            }
            else
            {
                BatchLoader.LoadUnit(modelUrl, mappingUrl, new LoadAssetFinish<GameObject>(this.LoadSimpleRoleCallBack));
                // lastModel is set when the load is requested, not when it completes, so a second
                // UpdateTrailer for the same row does not request it again.
                this.lastModel = this.m_CurrTrailervo.id;
            }
        }

        /// <summary>
        /// Creates a pet display for the given id at level 1 only when none exists;
        /// onTrumpModelLoadBack places it once its model loads.
        /// </summary>
        private void loadTrumpModel(uint trumpId)
        {
            DelegateBridge bridge = __Hotfix0_loadTrumpModel;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp99(this, trumpId);
            }
            else if (this.petDisplay == null)
            {
                this.destroyModel();
                this.currentTrump = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
                this.currentTrump.ModelLoadCallBack = new Action<BaseDisplay>(this.onTrumpModelLoadBack);
                this.petDisplay = PetDisplay.CreatePet(this.currentTrump);
            }
        }

        /// <summary>
        /// Runs when the mount role's model is ready; it scales it, records the row as loaded and
        /// hands placement to SetMountModel.
        /// </summary>
        private void LoadMountCallBack(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_LoadMountCallBack;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, go);
            }
            else if (go != null)
            {
                go.transform.localScale = new Vector3((float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], (float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], (float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
                this.lastModel = this.m_CurrTrailervo.id;
                this.SetMountModel();
            }
        }

        /// <summary>
        /// Builds a RoleDisplay for the player's job with mount 1 attached; an existing roleModel
        /// blocks a second build.
        /// </summary>
        private void LoadMountMode()
        {
            DelegateBridge bridge = __Hotfix0_LoadMountMode;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                if (this.roleModel != null)
                {
                    return;
                }
                this.roleModel = new RoleDisplay();
                // IsCheckShowMount is turned off before CreateRole and ChangeMount, which request
                // the role and then put it on mount 1.
                this.roleModel.IsCheckShowMount = false;
                this.roleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, new ModelControl(this.LoadMountCallBack), 2, false);
                this.roleModel.ChangeMount(1, 1, 0, 0, false);
                SysMountAdvance sysMountAdVo = Singleton<MountAdvanceMode>.Instance.GetSysMountAdVo(1);
            }
        }

        /// <summary>
        /// Places the loaded pet under the icon with the row's per-job height, angle and scale, and
        /// moves it to the NGUI layer.
        /// </summary>
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            DelegateBridge bridge = __Hotfix0_onTrumpModelLoadBack;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, go);
            }
            else
            {
                this.lastModel = this.m_CurrTrailervo.id;
                go.GoBase.transform.parent = this.spr_icon.transform;
                go.GoBase.transform.localPosition = new Vector3(0f, (float) this.m_CurrTrailervo.model_height[MeVo.instance.job - 1], 0f);
                go.GoBase.transform.localRotation = Quaternion.Euler((float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0], (float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1], (float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
                go.GoBase.transform.localScale = new Vector3((float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], (float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], (float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
                NGUITools.SetLayer(go.GoBase, LayerMask.NameToLayer("NGUI"));
            }
        }

        /// <summary>
        /// Subscribes DataUpdated to ActivityMode's dataUpdated event; CancelUpdateHandler removes
        /// the same handler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_RegisterUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                Singleton<ActivityMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            }
        }

        /// <summary>
        /// Only has an effect while the view is open; calls made before it opens are ignored.
        /// </summary>
        public void SetActive(bool active)
        {
            DelegateBridge bridge = __Hotfix0_SetActive;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp42(this, active);
            }
            else if (base.IsOpened)
            {
                if (active)
                {
                    base.gameObject.SetActive(true);
                }
                else
                {
                    base.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Positions the mount role under the icon, then disables the collider on GoCloth and hides
        /// every direct child of GoCloth.
        /// </summary>
        private void SetMountModel()
        {
            DelegateBridge bridge = __Hotfix0_SetMountModel;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                if ((this.roleModel != null) && (this.roleModel.GoBase != null))
                {
                    SysMountAdvance sysMountAdVo = Singleton<MountAdvanceMode>.Instance.GetSysMountAdVo(1);
                    float show_angle = sysMountAdVo.show_angle;
                    // The delayed scale checks roleModel again because UpdateTrailer may dispose
                    // it during the 0.02 second wait.
                    vp_Timer.In(0.02f, delegate {
                        if ((this.roleModel != null) && this.roleModel.GoBase)
                        {
                            this.roleModel.GoBase.transform.localScale = new Vector3((float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], (float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], (float) this.m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
                        }
                    }, null);
                    this.roleModel.GoBase.transform.localRotation = Quaternion.Euler((float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0], (float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1], (float) this.m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
                    this.roleModel.GoBase.transform.parent = this.spr_icon.transform;
                    NGUITools.SetActive(this.roleModel.GoBase, true);
                    this.roleModel.GoBase.transform.localPosition = new Vector3(0f, (float) this.m_CurrTrailervo.model_height[MeVo.instance.job - 1], 0f);
                    NGUITools.SetLayer(this.roleModel.GoBase, LayerMask.NameToLayer("NGUI"));
                    this.roleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                    for (int i = 0; i < this.roleModel.GoCloth.transform.childCount; i++)
                    {
                        this.roleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }

        public void ShowView()
        {
            DelegateBridge bridge = __Hotfix0_ShowView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                this.obj_TrailerView.SetActive(true);
            }
        }

        /// <summary>
        /// Chooses the row to preview, fills both panels and rebuilds the model when the row
        /// changed; nothing happens when there is no main quest.
        /// </summary>
        public void UpdateTrailer()
        {
            DelegateBridge bridge = __Hotfix0_UpdateTrailer;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                this.m_CurrTrailervo = null;
                TaskVo taskVoByType = Singleton<com.game.module.Task.TaskModel>.Instance.GetTaskVoByType(TaskType.Main);
                if (taskVoByType != null)
                {
                    List<SysFunctionTrailerVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysFunctionTrailerVo>();
                    // Ascending lvl order makes the first row that is not yet reached the nearest
                    // upcoming unlock.
                    dataListByType.Sort((o1, o2) => o1.lvl - o2.lvl);
                    foreach (SysFunctionTrailerVo vo2 in dataListByType)
                    {
                        // A row counts as reached only when both its level and its quest condition
                        // are met; for example, at level 30 with main quest 1005, a row with lvl
                        // 20 and condition 1000 is skipped, while a row with lvl 25 and condition
                        // 1010 is chosen.
                        if ((vo2.lvl <= MeVo.instance.Level) && (vo2.condition < taskVoByType.TaskId))
                        {
                            // Reached rows are skipped, but reaching row 8 also opens the camp
                            // selection view when the player has no camp group and that panel's
                            // open level allows it.
                            if (vo2.id != 8)
                            {
                                continue;
                            }
                            if ((MeVo.instance.campGroup == 0) && OpenLevelLimitManager.CheckOpenState(Singleton<CampSelectView>.Instance.panelID, true))
                            {
                                Singleton<CampSelectView>.Instance.OpenView(new object[0]);
                            }
                            continue;
                        }
                        this.m_CurrTrailervo = vo2;
                        break;
                    }
                    // With no upcoming row left, the compact panel is hidden.
                    if (this.m_CurrTrailervo == null)
                    {
                        this.petWakeup.SetActive(false);
                    }
                    else
                    {
                        this.str = StringUtils.GetValueListFromString(this.m_CurrTrailervo.show_id, ',');
                        // Type 0 rows and all other types use different level text templates, each
                        // given the row's lvl.
                        if (this.m_CurrTrailervo.type == 0)
                        {
                            this.lab_level.text = string.Format(LanguageManager.GetWord("MainTrailer_100"), this.m_CurrTrailervo.lvl);
                        }
                        else
                        {
                            this.lab_level.text = string.Format(LanguageManager.GetWord("MainTrailer_600"), this.m_CurrTrailervo.lvl);
                        }
                        this.lab_name.text = this.m_CurrTrailervo.title;
                        ItemSpriteExt.SetItemIcon(this.spr_ViewIcon, this.m_CurrTrailervo.tips_id[MeVo.instance.job - 1]);
                        this.lab_ViewName.text = this.m_CurrTrailervo.title;
                        this.lab_ViewTxt.text = this.m_CurrTrailervo.explain;
                        // A matching lastModel returns here, which also skips the condition texts
                        // and the SetActive call at the end.
                        if (this.lastModel == this.m_CurrTrailervo.id)
                        {
                            return;
                        }
                        // Clears every earlier display form, since the new row may use a different
                        // one.
                        if (this.model != null)
                        {
                            UnityEngine.Object.Destroy(this.model);
                        }
                        if (this.roleModel != null)
                        {
                            this.roleModel.Dispose();
                            this.roleModel = null;
                        }
                        // Zero size hides the icon sprite for model types; the Sprite case
                        // restores it to 80 by 80.
                        this.spr_icon.SetDimensions(0, 0);
                        if (this.petDisplay != null)
                        {
                            this.petDisplay.Dispose();
                            this.petDisplay = null;
                        }
                        // flag stays true for model types and asks for the decoration effect after
                        // the switch; the Sprite case clears it.
                        bool flag = true;
                        NGUITools.SetActive(this.spr_bg, false);
                        // show_type maps onto Type: 0 Sprite, 1 Trump, 2 Mount, 3 Wings, 5 Closet,
                        // 6 Shenbing, 7 Monster; 4 matches no case and loads nothing.
                        switch ((Type) this.m_CurrTrailervo.show_type)
                        {
                            case Type.Sprite:
                                flag = false;
                                this.spr_icon.SetDimensions(80, 80);
                                ItemSpriteExt.SetItemIcon(this.spr_icon, long.Parse(this.str[MeVo.instance.job - 1]));
                                // Sprite rows show a flat icon, so any effect is destroyed and
                                // hasEff is reset, letting a later model row load it again.
                                if (this.eff != null)
                                {
                                    UnityEngine.Object.Destroy(this.eff);
                                    this.eff = null;
                                    this.hasEff = false;
                                }
                                NGUITools.SetActive(this.spr_bg, true);
                                break;

                            case Type.Trump:
                                this.loadTrumpModel(1);
                                break;

                            case Type.Mount:
                                this.LoadMountMode();
                                break;

                            case Type.Wings:
                            {
                                // Wing bundles live in a folder named after the per-job show_id
                                // entry, which also names the bundle file.
                                string modelUrl = "Model/wing/" + this.str[MeVo.instance.job - 1] + "/Model/" + this.str[MeVo.instance.job - 1] + ".assetbundle";
                                this.loadSimpleRoleModel(modelUrl, null);
                                break;
                            }
                            case Type.Shenbing:
                            {
                                string str3 = "Model/Weapon/" + this.str[MeVo.instance.job - 1] + ".assetbundle";
                                this.loadSimpleRoleModel(str3, null);
                                break;
                            }
                            case Type.Closet:
                                this.loadRoleModel();
                                break;

                            case Type.Monster:
                            {
                                // Monster rows load both the model bundle and a materials bundle
                                // whose name is the entry followed by 00.
                                string str4 = "Model/Monster/" + this.str[MeVo.instance.job - 1] + "/Model/" + this.str[MeVo.instance.job - 1] + ".assetbundle";
                                string str5 = "Model/Monster/" + this.str[MeVo.instance.job - 1] + "/FBX/Materials/" + this.str[MeVo.instance.job - 1] + "00.assetbundle";
                                this.loadSimpleRoleModel(str4, str5);
                                break;
                            }
                        }
                        // hasEff is set before the asynchronous load starts, so repeated refreshes
                        // request the effect only once.
                        if (flag && !this.hasEff)
                        {
                            this.hasEff = true;
                            this.LoadEffect();
                        }
                        if (this.m_CurrTrailervo != null)
                        {
                            // The temporary TaskVo only serves to look up the condition quest's
                            // name through SysTaskVo.
                            TaskVo vo3 = new TaskVo {
                                TaskId = this.m_CurrTrailervo.condition,
                                Statu = TaskStatu.StatuUnAccept
                            };
                            // The required level is turned into reborn-and-level text by
                            // RoleRebornMode and colored in NGUI color tags.
                            string str6 = string.Format("[FF0001]{0}[-]", Singleton<RoleRebornMode>.Instance.GetRebornAndLv(this.m_CurrTrailervo.lvl));
                            string[] textArray1 = new string[] { "[FF0001]", (this.m_CurrTrailervo.lvl - MeVo.instance.Level).ToString(), "[-]" };
                            string str7 = string.Concat(textArray1);
                            // A condition at or past the current main quest is still unmet, so the
                            // quest name line is shown next to the level line.
                            if (this.m_CurrTrailervo.condition >= taskVoByType.TaskId)
                            {
                                NGUITools.SetActive(this.lab_ViewCon, true);
                                this.lab_ViewCon.text = "[9d7354]" + string.Format(LanguageManager.GetWord("MainTrailer_200"), "[5b3818]" + vo3.SysTaskVo.name + "[-]");
                                this.lab_ViewConLvl.text = string.Format(LanguageManager.GetWord("MainTrailer_300"), str6);
                            }
                            // A condition of 0 means there is no quest requirement, and a condition
                            // below the current main quest id is already done, so only the level
                            // line is shown.
                            if ((this.m_CurrTrailervo.condition == 0) || (this.m_CurrTrailervo.condition < taskVoByType.TaskId))
                            {
                                NGUITools.SetActive(this.lab_ViewCon, false);
                                this.lab_ViewConLvl.text = string.Format(LanguageManager.GetWord("MainTrailer_300"), str6);
                            }
                        }
                        // The compact panel is shown only after the labels and the display have
                        // been set.
                        this.petWakeup.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Has no C# per-frame work; only a hotfix can add behaviour here.
        /// </summary>
        public override void Update()
        {
            DelegateBridge bridge = __Hotfix0_Update;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        /// <summary>
        /// Returns NoneLayer unless a hotfix supplies another layer.
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_layerType;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp33(this);
                }
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Values follow show_type in the trailer table; 4 is skipped, so Closet, Shenbing and
        /// Monster are set explicitly.
        /// </summary>
        private enum Type
        {
            Sprite,
            Trump,
            Mount,
            Wings,
            Closet = 5,
            Shenbing = 6,
            Monster = 7
        }
    }
}
