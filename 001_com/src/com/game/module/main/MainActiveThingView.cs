/*
 * Shows a popup that presents one of five unlockable features, picked by Type, and lets the player
 * claim it. OpenView stores the type. HandleAfterOpenView then resets the shared widgets, picks
 * the feature's trailer row into m_CurrTrailervo and binds btn_FirstDay to that feature's request.
 * It also starts an asynchronous load whose callback parents the model under spr_icon, scaled and
 * rotated from m_CurrTrailervo's per-job arrays. Update refreshes the button label, diamond icon
 * and tip text at most once per server second. HandleBeforeCloseView cancels the pending animation
 * timer and frees every loaded model, so the single view instance can be reopened for another
 * type.
 */
using com.game.module.ShenBing;
using com.game;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.vo;
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;

using com.game.manager;
using com.game.utils;
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Halidom;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.data;


namespace com.game.module.main
{
    /// <summary>
    /// 主界面活动天坑界面
    /// </summary>
    public class MainActiveThingView : BaseView<MainActiveThingView>
    {
        /// <summary>
        /// Selects which feature the popup presents; both HandleAfterOpenView and Update branch on
        /// it, and Update has no LevelCard branch, so that type's labels are set only once on open.
        /// </summary>
        public enum Type : int
        {
            Shenbing = 0,
            Halidom = 1,
            Dancer = 2,
            Spellbook = 3,
            LevelCard=4,
        };
        private UILabel name;
        public Type type;
        private Button btn_close;
        private Button btn_FirstDay;
        private UILabel btn_FirstDayLabel;
        private UISprite btn_FirstDayIcon;
        private GameObject spr_icon;
        private GameObject itemcontainer;
        private GameObject modeldi;
        private UILabel wordtips;
        private UILabel point;
        private UILabel itemCtips;

        /// <summary>
        /// Trailer row for the current type, assigned in HandleAfterOpenView. The load callbacks
        /// index its model_ratio, model_height and show_angle arrays with job - 1, so the row must
        /// be assigned before any load finishes. LevelCard does not reassign it.
        /// </summary>
        private SysFunctionTrailerVo m_CurrTrailervo;
        /// <summary>
        /// Comma-split show_id of the current trailer row. Shenbing indexes it with job - 1 to pick
        /// the weapon asset, so show_id needs at least as many entries as the highest job value.
        /// </summary>
        private string[] str;
        private TweenPosition tw;
        private SpellbookDisplay spellbookDisplay;
        private DancerDisplay dancerDisplay;
        /// <summary>
        /// Handle for the delayed dancer "show" animation. It is cancelled before each reschedule
        /// and on close, so at most one play is pending and none fires after closing.
        /// </summary>
        private vp_Timer.Handle vp_timeh = new vp_Timer.Handle();
        private HolyDisplay holyDisplay;
        /// <summary>
        /// Weapon GameObject from loadSimpleRoleModel; a new load destroys the previous one, and
        /// close destroys it.
        /// </summary>
        private GameObject model;
        /// <summary>
        /// Server timestamp of the last Update refresh. Starting at -1 makes the first Update
        /// refresh at once: a timestamp of 1000 gives 1000 - (-1) = 1001, which is at least 1.
        /// </summary>
        private int interval_time = -1;
        /// <summary>
        /// Diamond cost formatted into the confirm texts and paid button labels; it stays at 1
        /// because nothing here assigns it.
        /// </summary>
        private uint firstdaydiamcost = 1;
        private bool FirstDay = false;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public MainActiveThingView()
        {
        }

        /// <summary>
        /// type is stored before base.OpenView because the open handler and Update read it. The
        /// auto-close timer is scheduled without vp_timeh, so HandleBeforeCloseView does not cancel
        /// it.
        /// </summary>
        public void OpenView(Type type, bool isAutoClose = false)
        {
            this.type = type;
            base.OpenView();
            if (isAutoClose)
            {
                vp_Timer.In(5, CloseView);
            }
        }

        /// <summary>
        /// Caches child widgets and wires the mask and the close button to CloseView. The item
        /// container starts hidden because only LevelCard shows it.
        /// </summary>
        protected override void Init()
        {
            itemcontainer = FindChild("itemcontainer");
            itemcontainer.SetActive(false);
            itemCtips = FindInChild<UILabel>("itemcontainer/tips");
            itemCtips.text = LanguageManager.GetWord("MainActiveThingView_1200");
            FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            this.point = FindInChild<UILabel>("point");
            this.wordtips = this.FindInChild<UILabel>("wordtips");
            this.modeldi = this.FindChild("wordtips/modeldi");
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            this.spr_icon = this.FindChild("item/icon");
            // Position tween on the icon holder; HandleAfterOpenView enables it only for Shenbing
            // and close disables it.
            tw = spr_icon.GetComponent<TweenPosition>();
            name = FindInChild<UILabel>("name");
            //使用免费按钮
            btn_FirstDay = FindInChild<Button>("btn_FirstDay");
            // Label and diamond sprite inside the claim button. Each type and Update toggle them
            // to show a free label or a priced one.
            btn_FirstDayLabel = NGUITools.FindInChild<UILabel>(btn_FirstDay.gameObject, "label");
            btn_FirstDayIcon = NGUITools.FindInChild<UISprite>(btn_FirstDay.gameObject, "diam");
        }

        protected override void HandleAfterOpenView()
        {
            // The same instance is reused across types, so every shared widget is first reset:
            // texts cleared, icon holder recentred, button and model base shown, item container
            // hidden. Each case then overrides only what it needs.
            point.text = string.Empty;
            spr_icon.transform.localPosition = Vector3.zero;
            tw.enabled = type == Type.Shenbing;
            wordtips.text = string.Empty;
            modeldi.SetActive(true);
            btn_FirstDay.SetActive(true);
            itemcontainer.SetActive(false);
            switch (type)
            {
                case Type.Shenbing:
                    wordtips.text = LanguageManager.GetWord("MainActiveThingView_400");
                    // If ShenBingMode is not free, a priced OK/CANCEL alert is shown and the
                    // activation request is sent only on OK. If it is free, the request is sent at
                    // once. Either way the view closes right after the click, without waiting for
                    // the alert's answer.
                    btn_FirstDay.onClick = delegate(GameObject f)
                    {
                        if (!Singleton<ShenBingMode>.Instance.isFree)
                        {
                            ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("MainActiveThingView_100"), firstdaydiamcost), "OK_CANCEL", delegate()
                            {
                                Singleton<ShenBingControl>.Instance.requestWeaponActive();
                            }, LanguageManager.GetWord("ConfirmView.Ok"));
                        }
                        else
                        {
                            Singleton<ShenBingControl>.Instance.requestWeaponActive();
                        }
                        Singleton<MainActiveThingView>.Instance.CloseView();
                    };
                    // The weapon asset path uses the show_id entry for the player's job, so job 2
                    // loads the second entry, e.g. "Model/Weapon/" + str[1] + ".assetbundle".
                    m_CurrTrailervo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(9);
                    str = StringUtils.GetValueListFromString(m_CurrTrailervo.show_id, ',');
                    name.text = LanguageManager.GetWord("MainActiveThingView_200");
                    string url = "Model/Weapon/" + str[MeVo.instance.job - 1] + ".assetbundle";
                    loadSimpleRoleModel(url);
                    break;
                case Type.Halidom:
                    SysHolyVo holyvo = BaseDataMgr.instance.GetDataById<SysHolyVo>(101);
                    // Sums the holy item's attribute pairs [property, value] per property, adding
                    // duplicates. For example [[5,100],[5,50],[7,20]] becomes {5:150, 7:20}, which
                    // is then scored for the player's attribute type and level to fill the point
                    // label.
                    Dictionary<PropertyConst, int> dict = new Dictionary<PropertyConst, int>();
                    for (int i = 0; i < holyvo.att.Length; i++)
                    {
                        PropertyConst key = (PropertyConst)(int)holyvo.att[i][0];
                        if (!dict.ContainsKey(key))
                        {
                            dict.Add(key, (int)holyvo.att[i][1]);
                        }
                        else
                        {
                            dict[key] += (int)holyvo.att[i][1];
                        }
                    }
                    point.text = LanguageManager.GetWord("MainActiveThingView_1100") + GoodsConst.CalcFightPoint(dict, VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level, true);
                    // The claim button shows only once HolyActiveTime is non-zero and server time
                    // has reached it; Update repeats this test every second so the button appears
                    // without reopening.
                    if (ServerTime.Instance.Timestamp >= Singleton<HalidomMode>.Instance.HolyActiveTime && Singleton<HalidomMode>.Instance.HolyActiveTime != 0)
                    {
                        btn_FirstDay.SetActive(true);
                    }
                    else
                    {
                        btn_FirstDay.SetActive(false);
                    }
                    // Claiming the holy item costs nothing here, so the diamond sprite is hidden
                    // and the click sends the activation for id 101 with no confirmation.
                    NGUITools.SetActive(btn_FirstDayIcon, false);
                    btn_FirstDayLabel.text = LanguageManager.GetWord("HalidomView_300");
                    btn_FirstDay.onClick = delegate(GameObject f)
                    {
                        Singleton<HalidomControl>.Instance.requestHolyActive(101);
                        Singleton<MainActiveThingView>.Instance.CloseView();
                    };
                    m_CurrTrailervo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(10);
                    str = StringUtils.GetValueListFromString(m_CurrTrailervo.show_id, ',');
                    name.text = LanguageManager.GetWord("MainActiveThingView_300");
                    // The holy model loads asynchronously; LoadModelComplete places it when ready.
                    UpdateChapterMode(101);
                    break;
                case Type.Dancer:
                    wordtips.text = LanguageManager.GetWord("MainActiveThingView_400");
                    btn_FirstDay.onClick = delegate(GameObject f)
                    {
                        // Same priced-or-free pattern as Shenbing, keyed on DancerMode.isFree; the
                        // alert uses its own text key.
                        if (!Singleton<Com.Game.Module.Dancer.DancerMode>.Instance.isFree)
                        {
                            ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("MainActiveThingView_600"), firstdaydiamcost), "OK_CANCEL", delegate()
                            {
                                Singleton<Com.Game.Module.Dancer.DancerControl>.Instance.Send_124_10();

                            }, LanguageManager.GetWord("ConfirmView.Ok"));
                        }
                        else
                        {
                            Singleton<Com.Game.Module.Dancer.DancerControl>.Instance.Send_124_10();
                        }
                        Singleton<MainActiveThingView>.Instance.CloseView();
                    };
                    m_CurrTrailervo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(12);
                    str = StringUtils.GetValueListFromString(m_CurrTrailervo.show_id, ',');
                    name.text = LanguageManager.GetWord("MainActiveThingView_500");
                    // The dancer display is built from the trailer's show_id. dancerDisplay is
                    // assigned here and again in LoadDancerComplete, so DestoryModel can dispose
                    // it even before loading completes.
                    DancerVo _vo = new DancerVo();
                    _vo.ModelID = m_CurrTrailervo.show_id;
                    _vo.dancerId = 1;
                    _vo.ModelLoadCallBack = LoadDancerComplete;
                    dancerDisplay = DisplayCreater.CreateDancer(_vo, false, 10404);
                    break;
                case Type.Spellbook:
                    wordtips.text = LanguageManager.GetWord("MainActiveThingView_400");
                    btn_FirstDay.onClick = delegate(GameObject f)
                    {
                        // For the spellbook the paid confirm depends on the spellbook mode's
                        // isFree flag, the same flag Update uses for the label.
                        if (!Singleton<com.game.module.Spellbook.SpellbookMode>.Instance.isFree)
                        {
                            ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("MainActiveThingView_1000"), firstdaydiamcost), "OK_CANCEL", delegate()
                            {
                                Singleton<com.game.module.Spellbook.SpellbookControl>.Instance.GetSpellbook();
                            }, LanguageManager.GetWord("ConfirmView.Ok"));
                        }
                        else
                        {
                            Singleton<com.game.module.Spellbook.SpellbookControl>.Instance.GetSpellbook();
                        }
                        Singleton<MainActiveThingView>.Instance.CloseView();
                    };
                    m_CurrTrailervo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(13);
                    str = StringUtils.GetValueListFromString(m_CurrTrailervo.show_id, ',');
                    name.text = LanguageManager.GetWord("MainActiveThingView_900");

                    // Built like the dancer: show_id as model id at level 1. LoadSpellbookComplete
                    // positions it once loaded.
                    SpellbookVo _vo2 = new SpellbookVo();
                    _vo2.ModelID = m_CurrTrailervo.show_id;
                    _vo2.m_Lvl = 1;
                    _vo2.ModelLoadCallBack = LoadSpellbookComplete;
                    spellbookDisplay = DisplayCreater.CreateSpellbook(_vo2, false, 10405);
                    break;
                case Type.LevelCard:
                    // LevelCard shows an item icon instead of a 3D model, so the model base is
                    // hidden and the priced label and diamond sprite are set directly. The click
                    // sends a mall discount purchase for item 100158 with no confirmation.
                    modeldi.SetActive(false);
                    NGUITools.SetActive(btn_FirstDayIcon, true);
                    btn_FirstDayLabel.text = string.Format(LanguageManager.GetWord("MainActiveThingView_1300"), firstdaydiamcost);
                    name.text = BaseDataMgr.instance.GetDataById<SysItemVo>(100158).name;

                    // AddMissingComponent reuses the ItemContainer added on an earlier LevelCard
                    // open instead of adding a second one.
                    ItemContainer itemCon = NGUITools.AddMissingComponent<ItemContainer>(itemcontainer).initContainer();
                    itemCon.setGoods(100158, 0, true, 0);
                    itemCon.updateGoodsSprite(true);
                    itemcontainer.SetActive(true);
                    btn_FirstDay.onClick = delegate(GameObject f)
                    {

                        Singleton<com.game.module.Mall.MallMode>.Instance.ApplyMallDiscountGoodsBuyMsg(100158);
                        Singleton<MainActiveThingView>.Instance.CloseView();
                    };
                    break;
            }

        }

        #region 法杖
        /// <summary>
        /// If the view is inactive by the time the load finishes, the display is disposed rather
        /// than left unparented. Otherwise it goes under spr_icon with a fixed offset, a 150° Y
        /// turn and a uniform scale taken from model_ratio for the player's job. It is put on the
        /// "Mode" layer, and the "show" clip is played only if the Animation holds a state with
        /// that name.
        /// </summary>
        private void LoadSpellbookComplete(BaseDisplay go)
        {
            if (!this.gameObject.activeSelf)
            {
                go.Dispose();
                return;
            }
            spellbookDisplay = go as SpellbookDisplay;
            spellbookDisplay.GoBase.transform.parent = spr_icon.transform;
            spellbookDisplay.GoBase.transform.localPosition = new Vector3(-15, -50, 0);
            spellbookDisplay.GoBase.transform.localRotation = Quaternion.Euler(0f, 150f, 0f);
            spellbookDisplay.GoBase.transform.localScale = new Vector3(m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
            NGUITools.SetLayer(spellbookDisplay.GoBase,LayerMask.NameToLayer("Mode"));
            Animation anim = spellbookDisplay.GoBase.GetComponentInChildren<Animation>();
            foreach (AnimationState state in anim)
            {
                if (state.name == "show")
                {
                    anim.Play("show");
                }
            }

        }
        #endregion

        #region 舞姬
        /// <summary>
        /// Uses the same inactive-view guard as the spellbook. The rotation comes from
        /// show_angle[job - 1] as x, y, z Euler angles, and the scale is a fixed 80. The Animation
        /// is read from the model's first child.
        /// </summary>
        private void LoadDancerComplete(BaseDisplay go)
        {
            if (!this.gameObject.activeSelf)
            {
                go.Dispose();
                return;
            }
            this.dancerDisplay = go as DancerDisplay;
            this.dancerDisplay.GoBase.transform.parent = spr_icon.transform;
            this.dancerDisplay.GoBase.transform.localPosition = new Vector3(0, -50, 0);
            this.dancerDisplay.GoBase.transform.localRotation = Quaternion.Euler(m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0], m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1], m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
            this.dancerDisplay.GoBase.transform.localScale = new Vector3(80f, 80f, 80f);
            NGUITools.SetLayer(this.dancerDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            var anim = dancerDisplay.GoBase.transform.GetChild(0).transform.GetComponent<Animation>();
            bool hasAnim = false;
            foreach (AnimationState state in anim)
            {
                if (state.name == "show")
                {
                    hasAnim = true;
                }
            }
           // The "show" clip plays 0.1 s later through vp_timeh. Cancelling first drops any
           // earlier pending play, and the delayed check confirms the view, display and Animation
           // still exist before playing.
           if (hasAnim)
            {
                vp_timeh.Cancel();
                vp_Timer.In(0.1f, () =>
                {
                    if ((bool)Singleton<MainActiveThingView>.Instance.gameObject && dancerDisplay != null && dancerDisplay.GoBase != null && anim)
                    {
                        anim.Play("show");
                    }
                }, vp_timeh);
            }


        }
        #endregion

        #region 玛利亚肖像
        /// <summary>
        /// Requests the holy model for the given id asynchronously; the display arrives in
        /// LoadModelComplete.
        /// </summary>
        private void UpdateChapterMode(uint hloyid)
        {
            HolyVo _vo = new HolyVo();
            _vo.ModelLoadCallBack = LoadModelComplete;
            _vo.m_HolyId = hloyid;
            this.holyDisplay = DisplayCreater.CreateHOLY(_vo, false);

        }
        /// <summary>
        /// This guard tests whether the view's GameObject still exists, not whether it is active;
        /// the display is disposed only when the view is gone.
        /// </summary>
        private void LoadModelComplete(BaseDisplay go)
        {
            if (!this.gameObject)
            {
                go.Dispose();
                return;
            }
            this.holyDisplay = go as HolyDisplay;
            this.holyDisplay.GoBase.transform.parent = spr_icon.transform;
            // Height offset, rotation and uniform scale all come from the trailer row's entries
            // for the player's job (index job - 1).
            this.holyDisplay.GoBase.transform.localPosition = new Vector3(0, m_CurrTrailervo.model_height[MeVo.instance.job - 1], 0);
            this.holyDisplay.GoBase.transform.localRotation = Quaternion.Euler(m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0], m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1], m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
            this.holyDisplay.GoBase.transform.localScale = new Vector3(m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
            NGUITools.SetLayer(this.holyDisplay.GoBase, LayerMask.NameToLayer("Mode"));
        }
        #endregion

        /// <summary>
        /// Disposes each loaded display and nulls its field, so repeated calls, such as on every
        /// close, do nothing the second time. The weapon GameObject in model is handled separately
        /// in HandleBeforeCloseView.
        /// </summary>
        public void DestoryModel()
        {
            if (this.holyDisplay != null)
            {
                this.holyDisplay.Dispose();
                this.holyDisplay = null;
            }
            if (this.dancerDisplay != null)
            {
                this.dancerDisplay.Dispose();
                this.dancerDisplay = null;
            }
            if (this.spellbookDisplay != null)
            {
                this.spellbookDisplay.Dispose();
                this.spellbookDisplay = null;
            }
        }

        /// <summary>
        /// Loads the asset bundle at modelUrl through BatchLoader; the result arrives in
        /// LoadSimpleRoleCallBack.
        /// </summary>
        private void loadSimpleRoleModel(string modelUrl, string mappingUrl = null)
        {
            BatchLoader.LoadUnit(modelUrl, mappingUrl, LoadSimpleRoleCallBack);
        }

        /// <summary>
        /// The object is deactivated before any checks. If the view is gone it is destroyed;
        /// otherwise it replaces and destroys the previous model, so only one weapon model exists
        /// at a time.
        /// </summary>
        public void LoadSimpleRoleCallBack(GameObject obj)
        {
            obj.SetActive(false);
            if (!this.gameObject)
            {
                GameObject.Destroy(obj);
                return;
            }
            if (model != null)
            {
                GameObject.Destroy(model);
            }
            model = obj;
            // Scaling and activation wait 0.01 s, while parenting, position, rotation and layer
            // below are applied immediately. The model therefore first appears already placed
            // under spr_icon.
            vp_Timer.In(0.01f, () =>
           {
               obj.transform.localScale = new Vector3(m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
               obj.SetActive(true);
           });
            obj.transform.parent = spr_icon.transform;
            obj.transform.localPosition = new Vector3(0, m_CurrTrailervo.model_height[MeVo.instance.job - 1], 0);
            if (m_CurrTrailervo.show_type == 0)
            {
                obj.transform.localRotation = Quaternion.Euler(m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0], m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1], m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
            }
            else
            {
                obj.transform.localRotation = Quaternion.Euler(m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0], m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1], m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
            }
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("Mode"));
        }

        /// <summary>
        /// Refreshes at most once per server second. With interval_time 1000, timestamps 1000 skip
        /// and 1001 refreshes and stores 1001.
        /// </summary>
        public override void Update()
        {
            if (ServerTime.Instance.Timestamp - interval_time >= 1)
            {
                interval_time = ServerTime.Instance.Timestamp;
                if (type == Type.Shenbing)
                {
                    // Labels update only while the weapon level is 0; once it rises they keep
                    // their last values.
                    if (Singleton<ShenBingMode>.Instance.ShenBinginfo.lvl == 0)
                    {
                        // Not free shows the tip, the diamond sprite and the priced label; free
                        // hides both and shows the free label.
                        if (!Singleton<ShenBingMode>.Instance.isFree)
                        {
                            //检测免费，头上提示
                            NGUITools.SetActive(wordtips, true);
                            //检测免费，按钮上是否有绿色
                            NGUITools.SetActive(btn_FirstDayIcon, true);
                            btn_FirstDayLabel.text = string.Format(LanguageManager.GetWord("ShenBingView_1600"),firstdaydiamcost);

                        }
                        else
                        {
                            NGUITools.SetActive(wordtips, false);
                            NGUITools.SetActive(btn_FirstDayIcon, false);
                            btn_FirstDayLabel.text = LanguageManager.GetWord("ShenBingView_1700");

                        }
                    }
                }
                else if (type == Type.Dancer)
                {
                    // Mirrors the Shenbing refresh but with no level check, keyed only on
                    // DancerMode.isFree.
                    if (Singleton<Com.Game.Module.Dancer.DancerMode>.Instance.isFree)
                    {
                        //检测免费，头上提示
                        NGUITools.SetActive(wordtips, false);
                        //检测免费，按钮上是否有绿色
                        NGUITools.SetActive(btn_FirstDayIcon, false);
                        btn_FirstDayLabel.text = LanguageManager.GetWord("ShenBingView_1700");

                    }
                    else
                    {
                        NGUITools.SetActive(wordtips, true);
                        btn_FirstDayLabel.text = string.Format(LanguageManager.GetWord("ShenBingView_1600"), firstdaydiamcost);

                        NGUITools.SetActive(btn_FirstDayIcon, true);

                    }
                }
                else if (type == Type.Spellbook)
                {
                    // Same refresh keyed on SpellbookMode.isFree; it matches the flag the click
                    // handler tests.
                    if (Singleton<com.game.module.Spellbook.SpellbookMode>.Instance.isFree)
                    {
                        //检测免费，头上提示
                        NGUITools.SetActive(wordtips, false);
                        //检测免费，按钮上是否有绿色
                        NGUITools.SetActive(btn_FirstDayIcon, false);
                        btn_FirstDayLabel.text = LanguageManager.GetWord("ShenBingView_1700");

                    }
                    else
                    {
                        NGUITools.SetActive(wordtips, true);
                        btn_FirstDayLabel.text = string.Format(LanguageManager.GetWord("ShenBingView_1600"), firstdaydiamcost);
                        NGUITools.SetActive(btn_FirstDayIcon, true);

                    }
                }
                else if (type == Type.Halidom)
                {
                    // Repeats the open-time visibility test so the claim button appears as soon as
                    // server time reaches HolyActiveTime.
                    if (ServerTime.Instance.Timestamp >= Singleton<HalidomMode>.Instance.HolyActiveTime && Singleton<HalidomMode>.Instance.HolyActiveTime != 0)
                    {
                        btn_FirstDay.SetActive(true);
                    }
                    else
                    {
                        btn_FirstDay.SetActive(false);
                    }
                    if (Singleton<HalidomMode>.Instance.HolyActiveTime > 0)
                    {//判断是否是0，是0则隐藏
                        // Remaining seconds are clamped at 0 and formatted by GetTimeHhmmss into
                        // the tip text; e.g. HolyActiveTime 1060 at timestamp 1000 shows 60 s. At
                        // 0 the tip widget is deactivated. HandleAfterOpenView resets only its
                        // text, not its active state, so it stays hidden until an Update branch
                        // that activates it runs.
                        int time = (int)Singleton<HalidomMode>.Instance.HolyActiveTime - ServerTime.Instance.Timestamp;
                        if (time < 0) time = 0;
                        string stime = TimeUtil.GetTimeHhmmss(time);
                        if (time == 0)
                        {
                            NGUITools.SetActive(wordtips, false);
                        }
                        else
                        {
                            wordtips.text = string.Format(LanguageManager.GetWord("GodTreeView_500"), stime);

                        }

                    }
                }
            }

        }

        /// <summary>
        /// Cancels the pending dancer animation and returns the icon holder and its tween to the
        /// open-time baseline. It then frees the weapon model and the displays, so nothing from
        /// this type remains when the view opens for another type.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            vp_timeh.Cancel();
            spr_icon.transform.localPosition = Vector3.zero;
            tw.enabled = false;
            if (model != null)
            {
                GameObject.Destroy(model);
            }
            model = null;

            DestoryModel();
        }
    }
}
