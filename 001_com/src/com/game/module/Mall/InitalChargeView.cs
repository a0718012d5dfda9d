/*
 * Drives the first-charge reward panel: three tier toggles, each tied to a SysInitialCharge record
 * with id 1 to 3. Choosing a tier fills its two texts, six reward slots picked by the player's
 * job, two preview models or effects and a title sprite, then sets the claim button from
 * MallMode's active and done id lists. Opening the view sends a request through MallControl and
 * selects a tier; each MallMode update with UPDATE_INITAL_INFO selects again. Models and effects
 * load asynchronously, and their callbacks match the loaded object against m_model1 and m_model2
 * before placing it under its container. The view can fly out of, and shrink back into, the main
 * screen's first-charge button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.module.map;
using com.game.module.main;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using com.game.module.effect;
using com.game.utils;
using com.game.module.test;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Manager;


namespace com.game.module.Mall
{
	class InitalChargeView : BaseView<InitalChargeView>
	{
	    private Button btn_get;
        private UILabel lab_txt1;
        private UILabel lab_txt2;
        private GameObject m_model1Obj;
        private GameObject m_model2Obj;
        private UISprite spr_title;
        private UISprite sprite;
        /// <summary>
        /// The three tier toggles in order 1 to 3; UpdateTips and UpdateSelect index them 0 to 2,
        /// so Init must fill exactly three.
        /// </summary>
        private List<UIToggle> m_Togs = new List<UIToggle>();
        /// <summary>
        /// Six reward slots, body/item0 to body/item5; UpdateInfo reads one reward pair per slot,
        /// so each job's config entry needs at least six pairs.
        /// </summary>
        private List<ItemContainer> itemlist = new List<ItemContainer>();
        /// <summary>
        /// Becomes true when the player picks a tier by hand or presses claim; AutoCloseView does
        /// nothing while it is true.
        /// </summary>
        private bool isOperation = false;
        private float time = 0f;
        private UISprite mask;
        /// <summary>
        /// While true, the next toggle-on counts as a selection made by code, not by the player, so
        /// it does not set isOperation.
        /// </summary>
        private bool IsInit = true;
        /// <summary>
        /// Toggle accepted last; OnToggleChange turns it back on when a change comes too soon after
        /// the previous one.
        /// </summary>
        private UIToggle m_last = null;
        /// <summary>
        /// Set by TweenOpenView and cleared in HandleAfterOpenView, so the fly-in animation plays
        /// only for that one open.
        /// </summary>
        private bool isTween = false;
        /// <summary>
        /// Current tier record. Init and UpdateSelect also use it as their loop variable, so it
        /// holds the last record any of them read, and UpdateBtn, the load callbacks and
        /// SetRewardEffect read that value.
        /// </summary>
        private SysInitialCharge m_infoSys;

        #region tween
        public override string url
        {
            get
            {
                return "UI/Mall/InitalChargeView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override int panelID
        {
            get
            {
                return 43;
            }
        }
        protected override void Init()
        {
            mask = FindInChild<UISprite>("mask");
	        // Clears MapControl's showingPay flag before closing.
	        FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                MapControl.Instance.showingPay = false;
                this.CloseView();
            };
            btn_get = FindInChild<Button>("body/btn_get");
            lab_txt1 = FindInChild<UILabel>("body/lab_txt1");
            lab_txt2 = FindInChild<UILabel>("body/lab_txt2");
            m_model1Obj = FindChild("body/model1");
            m_model2Obj = FindChild("body/model2");
            spr_title = FindInChild<UISprite>("body/model1/model3");
            // The title sprite starts out blank. UpdateInfo fills it only for tiers whose
            // model3_id has entries.
            spr_title.atlas = AtlasManager.Instance.GetAtlas("TitleIcon");
            spr_title.spriteName = string.Empty;
            sprite = FindInChild<UISprite>("body/sprite");
            for (int i = 0; i < 6; i++)
            {
                ItemContainer container = FindChild("body/item" + i).AddMissingComponent<ItemContainer>().initContainer();
                itemlist.Add(container);
            }
            // Reads records 1 to 3 in order. Each toggle is renamed to its record id so
            // OnToggleChange can parse the tier back out of the name.
            for (int i = 1; i<=3;i++)
            {
                m_infoSys = BaseDataMgr.instance.GetDataById<SysInitialCharge>((uint)i);
                UIToggle toggle = FindInChild<UIToggle>("body/btn_pay" + i);
                m_Togs.Add(toggle);
                toggle.name = m_infoSys.id.ToString();
                UILabel background = toggle.FindInChild<UILabel>("background/label");
                string word = string.Format(LanguageManager.GetWord("InitalChargeView_100"),  m_infoSys.title);
                toggle.FindInChild<UILabel>("hightlight/label").text = word;
                background.text = word;
                // All three toggles share one handler. It tells them apart through
                // UIToggle.current.
                toggle.onStateChange = OnToggleChange;
                if (i == 1)
                {
                    m_last = toggle;
                }
            }
            // These reward effects load into the "effect" child of each model container, apart
            // from the per-tier models.
            SetRewardEffect(NGUITools.FindChild(m_model1Obj, "effect"), "40801");
            SetRewardEffect(NGUITools.FindChild(m_model2Obj, "effect"), "40802");
        }

        /// <summary>
        /// Reacts only when a toggle turns on. Changes less than 1 second after the last UpdateInfo
        /// are undone. For example, with m_changeTime 10.0 a click at 10.4 gives 0.4 &lt; 1, so
        /// m_last is switched back on and nothing reloads.
        /// </summary>
        public void OnToggleChange(bool b)
        {
            if (b)
            {
                // The first toggle-on after IsInit was set is treated as made by code. Every later
                // one counts as a player action.
                if (!IsInit)
                {
                    isOperation = true;
                }
                IsInit = false;
                if (Time.time - m_changeTime < 1f)
                {
                    if (m_last != null)
                    {
                        m_last.value = true;
                    }
                    return;
                }
                m_last = UIToggle.current;
                int id = int.Parse(UIToggle.current.name);
                UpdateInfo((uint)id);
            }
        }

        /// <summary>
        /// Sets the flag before OpenView so that HandleAfterOpenView, which runs during the open,
        /// plays the animation.
        /// </summary>
        public void TweenOpenView()
        {
            isTween = true;
            base.OpenView();
        }
        #endregion

	    #region 更新界面
        /// <summary>
        /// Mount ids, scales and angles of the current tier for both slots, kept so the
        /// asynchronous load callbacks can place models after UpdateInfo returns.
        /// </summary>
        uint m_mount1ID = 0;
        uint m_mount2ID = 0;
        uint m_scale1 = 0;
        uint m_scale2 = 0;
        uint[] m_angle1 = null;
	    uint[] m_angle2 = null;
        uint m_CurID = 0;
        /// <summary>
        /// Starts at -10 so the first selection can never fall within the 1-second limit.
        /// </summary>
        float m_changeTime = -10;

        /// <summary>
        /// Rebuilds the panel for tier id. It returns early for the tier already shown, so a repeat
        /// selection keeps the loaded models and does not reset m_changeTime.
        /// </summary>
        private void UpdateInfo(uint id)
        {
            if (m_CurID == id)
            {
                return;
            }
            m_changeTime = Time.time;
            m_CurID = id;
            m_infoSys = BaseDataMgr.instance.GetDataById<SysInitialCharge>(id);
            SysItemVo _goodsVo = BaseDataMgr.instance.getGoodsVo(m_infoSys.goods[0]);
            lab_txt1.text = m_infoSys.words_left;
            lab_txt2.text = m_infoSys.words_right;
            // Sprite suffix is id + 1; tier 1 uses "shouchong_zi2".
            sprite.spriteName = "shouchong_zi" + (id + 1);
            // The first goods' other field holds one entry per job, picked by job - 1 (job 1 uses
            // index 0). That entry parses into pairs of [goods id, count], one pair per slot.
            string[] valueListFromString3 = StringUtils.GetValueListFromString3(_goodsVo.other);
            int[][] arrayStringToInt = StringUtils.GetArrayStringToInt2(valueListFromString3[MeVo.instance.job - 1]);
            for (int i = 0; i < itemlist.Count; i++)
            {
                itemlist[i].setGoods((uint)arrayStringToInt[i][0], 0, true, 0);
                itemlist[i].setItemCount((uint)arrayStringToInt[i][1], true, false);
                itemlist[i].updateGoodsSprite(true);
            }
            // Old models and the slot-2 effect are released before the new ones are requested.
            // Callbacks for models still loading then match neither slot and are ignored.
            this.DisposeModel();
            // Slot 1 always uses index 0 of its id and ratio arrays. Slot 2 uses the player's job
            // - 1.
            m_mount1ID = m_infoSys.model1_id[0]; //大坐骑
            m_mount2ID = m_infoSys.model2_id[MeVo.instance.job - 1];
            m_scale1 = m_infoSys.model1_ratio[0];
            m_scale2 = m_infoSys.model2_ratio[MeVo.instance.job - 1];
            m_angle1 = m_infoSys.show_angle1;
            m_angle2 = m_infoSys.show_angle2;
            // CreateModel returns null for type 9 and for types it does not handle. Nonnull models
            // are positioned later by their load callbacks, not here.
            m_model1 = CreateModel(m_infoSys.model1_type, m_mount1ID);
            m_model2 = CreateModel(m_infoSys.model2_type, m_mount2ID);
            if (m_infoSys.model3_id.Length == 0)
            {
                spr_title.spriteName = string.Empty;
            }
            else
            {
                spr_title.spriteName = m_infoSys.model3_id[MeVo.instance.job - 1].ToString();
                spr_title.MakePixelPerfect();
                spr_title.transform.localPosition = new Vector3(0f, m_infoSys.model_height3);
                spr_title.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
            // The claim button depends on the server lists, so it is refreshed after every tier
            // change.
            UpdateBtn();
        }

        /// <summary>
        /// Shows the "hhhd" marker on each toggle whose tier id is in MallMode's active list.
        /// UpdateBtn calls this only after checking m_InitalInfo for null.
        /// </summary>
        private void UpdateTips()
        {
            for (int i = 0; i < 3; i++)
            {
                NGUITools.FindChild(m_Togs[i].gameObject, "hhhd").SetActive(MallMode.Instance.m_InitalInfo.active.Contains((byte)int.Parse(m_Togs[i].gameObject.name)));
            }
        }

        /// <summary>
        /// Sets the button to one of three states for m_infoSys: claimable (active), already
        /// claimed (done), or open the pay page. Active is checked first, so an id present in both
        /// lists is claimable.
        /// </summary>
        private void UpdateBtn()
        {
            if (MallMode.Instance.m_InitalInfo == null)
            {
                return;
            }
            UpdateTips();
            foreach (var id in MallMode.Instance.m_InitalInfo.active)
            {
                if (id == m_infoSys.id)
                {
                    btn_get.isEnabled = true;
                    btn_get.label.text = LanguageManager.GetWord("InitalChargeView_200");
                    // Claiming counts as a player operation and sends the tier id as a byte to
                    // MallControl.Send29_77.
                    btn_get.onClick = (GameObject o) =>
                    {
                        isOperation = true;
                        MallControl.Instance.Send29_77((byte)m_infoSys.id);
                    };
                    btn_get.FindChild("hhhd").SetActive(true);
                    return;
                }
            }
            foreach (var id in MallMode.Instance.m_InitalInfo.done)
            {
                if (id == m_infoSys.id)
                {
                    btn_get.isEnabled = false;
                    btn_get.label.text = LanguageManager.GetWord("InitalChargeView_300");
                    btn_get.onClick = null;
                    btn_get.FindChild("hhhd").SetActive(false);
                    return;
                }
            }
            btn_get.FindChild("hhhd").SetActive(false);
            btn_get.isEnabled = true;
            btn_get.label.text = LanguageManager.GetWord("InitalChargeView_400");
            // For a tier neither active nor done, the button closes this view and opens the mall's
            // pay-only page.
            btn_get.onClick = (GameObject o) =>
            {
                CloseView();
                MallMainView.Instance.OpenView(MallMainView.OpenType.onlyPay);
            };
        }

        /// <summary>
        /// Picks the first tier, in order 1 to 3, that is either active or not in done. If every
        /// tier is done it picks tier 1. Example: active empty and done {1} skips tier 1 and
        /// selects toggle index 1. If the chosen toggle is already on, setting value would not fire
        /// OnToggleChange, so UpdateBtn is called directly.
        /// </summary>
        private void UpdateSelect()
        {
            bool isReady = false;
            for (int i = 0; i < 3; i++)
            {
                m_infoSys = BaseDataMgr.instance.GetDataById<SysInitialCharge>((uint) (i + 1));
                foreach (var id in MallMode.Instance.m_InitalInfo.active)
                {
                    if (m_infoSys.id ==id)
                    {
                        m_last = m_Togs[i];
                        if (m_last.value)
                        {
                            UpdateBtn();
                        }
                        else
                        {
                            m_last.value = true;
                        }
                        return;
                    }
                }
                isReady = false;
                foreach (var id in MallMode.Instance.m_InitalInfo.done)
                {
                    if (m_infoSys.id == id)
                    {
                        isReady = true;
                        break;
                    }
                }
                if (!isReady)
                {
                    m_last = m_Togs[i];
                    if (m_last.value)
                    {
                        UpdateBtn();
                    }
                    else
                    {
                        m_last.value = true;
                    }
                    return;
                }
            }
            if (m_Togs[0].value)
            {
                UpdateBtn();
            }
            else
            {
                m_Togs[0].value = true;
            }
        }
        #endregion

        #region
        private BaseDisplay m_model1;
        private BaseDisplay m_model2;
        /// <summary>
        /// Effect created for slot 2 when its id equals m_mount2ID, kept so DisposeModel can
        /// destroy it.
        /// </summary>
        private GameObject m_effectObj2 = null;

        private void DisposeModel()
        {
            if (m_model1 != null) m_model1.Dispose();
            if (m_model2 != null) m_model2.Dispose();
            if (m_effectObj2 != null)
            {
                GameObject.Destroy(m_effectObj2);
            }
        }

        /// <summary>
        /// Builds the preview for one slot by type: 1 a pet from a trump vo, 2 the player's role
        /// with a mount added once loaded, 3 the role in a fashion, 4 a guard, 5 the role with a
        /// weapon, 6 and 8 the role with a wing part, 9 a UI effect. Types 1 and 4 report through
        /// OnLoadBack. The role types report through one of the GameObject callbacks.
        /// </summary>
        private BaseDisplay CreateModel(uint modeltype, uint modelid)
        {
            BaseDisplay model = null;
            if (modeltype == 1)//坐骑
            {
                var vo = TrumpLogic.CreateTrumpVo(modelid, (byte)1, (byte)0, (byte)0);
                vo.ModelLoadCallBack = OnLoadBack;
                model = PetDisplay.CreatePet(vo);
            }
            else if (modeltype == 2)//基础
            {
                RoleDisplay role = new RoleDisplay();
                role.IsCheckShowMount = false;
                role.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, OnLoadRoleCallBackMount, 1, true, 0, false);
                model = role;
            }
            else if (modeltype == 3)//时装
            {
                RoleDisplay role = new RoleDisplay();
                role.IsCheckShowMount = false;
                role.CreateRole(MeVo.instance.job, 0, 0, 0, 0, modelid, 1, OnLoadRoleCallBack, 2, true, 0, false);
                model = role;
            }
            else if (modeltype == 4)
            {
                GuardVo vo = new GuardVo();
                vo.ModelLoadCallBack = OnLoadBack;
                vo.guardID = (int)modelid;
                model = DisplayCreater.CreateGuard(vo,true);
            }
            else if (modeltype == 5)//武器
            {
                RoleDisplay role = new RoleDisplay();
                role.IsCheckShowMount = false;
                role.CreateRole(MeVo.instance.job, 0, 0, modelid, 0, 0, 0, OnLoadRoleCallBack, 2, true, 0, false);
                model = role;
            }
            else if (modeltype == 6)//翅膀
            {
                RoleDisplay role = new RoleDisplay();
                role.IsCheckShowMount = false;
                role.CreateRole(MeVo.instance.job, modelid, 0, 0, 0, 0, 0, OnLoadRoleCallBackHide, 1, true, 0, false);
                model = role;
            }
            else if (modeltype == 8)
            {
                RoleDisplay role = new RoleDisplay();
                role.IsCheckShowMount = false;
                role.CreateRole(MeVo.instance.job, modelid, 0, 0, 0, 0, 0, OnLoadRoleCallBackHide, 1, true, 0, false);
                model = role;
            }
            else if (modeltype == 9)//特效
            {
                // Type 9 returns no model. It loads the effect into the slot-2 container by id,
                // and SetRewardEffect records it in m_effectObj2 when the id equals m_mount2ID.
                if(m_model2!=null)
                    m_model2.Dispose();
                SetRewardEffect(m_model2Obj,modelid.ToString());
            }

            return model;
        }

        /// <summary>
        /// Finds the slot by reference equality. A display from an earlier tier matches neither
        /// slot and is left unplaced.
        /// </summary>
        private void OnLoadBack(BaseDisplay go)
        {
            if (m_model1 == go)
            {
                SetModel(go, m_model1Obj, m_scale1, m_angle1, m_infoSys.model_height1);
            }
            else if (m_model2 == go)
            {
                SetModel(go, m_model2Obj, m_scale2, m_angle2, m_infoSys.model_height2);
            }
        }

        /// <summary>
        /// Role callbacks get only the GameObject, so the slot is found by comparing it with each
        /// model's GoBase.
        /// </summary>
        private void OnLoadRoleCallBack(GameObject go)
        {
            RoleDisplay role = null;
            if (m_model1 != null && m_model1.GoBase == go)
            {
                role = m_model1 as RoleDisplay;
                if (role == null)
                {
                    return;
                }
                SetModel(role, m_model1Obj, m_scale1, m_angle1, m_infoSys.model_height1);
            }
            else if (m_model2 != null && m_model2.GoBase == go)
            {
                role = m_model2 as RoleDisplay;
                if (role == null)
                {
                    return;
                }
                SetModel(role, m_model2Obj, m_scale2, m_angle2, m_infoSys.model_height2);
            }
        }

        /// <summary>
        /// Places the role like OnLoadRoleCallBack and then hides its cloth parts. It returns first
        /// when the object matches neither slot.
        /// </summary>
        private void OnLoadRoleCallBackHide(GameObject go)
        {
            RoleDisplay role = null;
            if (m_model1 != null && m_model1.GoBase == go)
            {
                role = m_model1 as RoleDisplay;
                if (role == null)
                {
                    return;
                }
                SetModel(role, m_model1Obj, m_scale1, m_angle1, m_infoSys.model_height1);
            }
            else if (m_model2 != null && m_model2.GoBase == go)
            {
                role = m_model2 as RoleDisplay;
                if (role == null)
                {
                    return;
                }
                SetModel(role, m_model2Obj, m_scale2, m_angle2, m_infoSys.model_height2);
            }
            if (role == null)
            {
                return;
            }
            HideRoleCloth(role);
        }

        /// <summary>
        /// Disables the cloth collider and turns off every cloth child except the one named
        /// "Bip001", which stays active.
        /// </summary>
        private void HideRoleCloth(RoleDisplay RoleModel)
        {
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
            {
                var part = RoleModel.GoCloth.transform.GetChild(i);
                if (part.gameObject.name == "Bip001")
                {
                    part.gameObject.SetActive(true);
                }
                else
                {
                    part.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Type-2 roles get the slot's mount id from UpdateInfo once loaded, then their cloth parts
        /// are hidden as with the wing types.
        /// </summary>
        private void OnLoadRoleCallBackMount(GameObject go)
        {
            RoleDisplay role = null;
            if (m_model1 != null && m_model1.GoBase == go)
            {
                role = m_model1 as RoleDisplay;
                if (role == null)
                {
                    return;
                }
                SetModel(role, m_model1Obj, m_scale1, m_angle1, m_infoSys.model_height1);
                role.ChangeMount(m_mount1ID,1);
            }
            else if (m_model2 != null && m_model2.GoBase == go)
            {
                role = m_model2 as RoleDisplay;
                if (role == null)
                {
                    return;
                }
                SetModel(role, m_model2Obj, m_scale2, m_angle2, m_infoSys.model_height2);
                role.ChangeMount(m_mount2ID,1);
            }
            if (role == null)
            {
                return;
            }
            HideRoleCloth(role);
        }

        /// <summary>
        /// Places only while the view's GameObject still exists and the model has a GoBase.
        /// Otherwise it disposes the model, so a load that ends after the view is gone leaves
        /// nothing behind. The scale is used as a raw number, for example 150 gives localScale
        /// (150,150,150), and angle must hold at least three values.
        /// </summary>
        private void SetModel(BaseDisplay RoleModel, GameObject modelContainer, uint scale, uint[] angle, uint hight)
        {
            if (gameObject && RoleModel!=null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(0, hight);
                RoleModel.GoBase.transform.localScale = new Vector3(scale, scale, scale);
                RoleModel.GoBase.transform.localRotation = Quaternion.Euler(angle[0], angle[1], angle[2]);
            }
            else if(RoleModel != null)
            {
                RoleModel.Dispose();
            }
        }

        #endregion

	    #region 打开界面


	    protected override void HandleAfterOpenView()
	    {
            // Fly-in: the panel starts at scale 0 under the first-charge button with the mask
            // hidden. After 0.4 s it moves under the view root, then tweens to the centre and to
            // full scale over 0.5 s. TopMaskView covers the screen until the move finishes.
            if (isTween)
            {
                isTween = false;
                TopMaskView.Instance.OpenView(gameObject);
                this.mask.alpha = 0;
                gameObject.transform.localScale = new Vector3(0, 0, 0);
                gameObject.transform.SetParent(MainTopRightView.Instance.btnShouChong.transform);
                gameObject.transform.localPosition = new Vector3(0f,0,gameObject.transform.localPosition.z);
                vp_Timer.In(0.4f, delegate()
                {
                    gameObject.transform.SetParent(ViewTree.go.transform);
                    Vector3 pos = gameObject.transform.localPosition;
                    TweenPosition tpos = TweenUtils.AddTweenPositionComponent(gameObject, new Vector3(pos.x, pos.y, pos.z), new Vector3(0, 0, pos.z), 0.5f,true);
                    EventDelegate.Add(tpos.onFinished, delegate()
                    {
                        this.mask.alpha = 1;
                        TopMaskView.Instance.CloseView(gameObject);
                    }, true);
                    TweenScale ts = TweenUtils.AddTweenScaleComponent(gameObject, new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.5f,true);
                });
            }
            // Requests the first-charge state, then selects from whatever MallMode holds now. A
            // later UPDATE_INITAL_INFO selects again.
            MallControl.Instance.Send29_76();
	        UpdateSelect();
	        // Set after UpdateSelect, so the next toggle-on, such as one caused by the reply to
	        // the request, is again not counted as a player action.
	        IsInit = true;
	    }
        #endregion

	    /// <summary>
	    /// Closes the panel by shrinking it into the first-charge button over 0.5 s, but only while
	    /// it is open and the player has not acted. A 1-second timer also closes it if it is still
	    /// open, whichever comes first.
	    /// </summary>
	    public void AutoCloseView()
	    {
	        if (!isOperation && IsOpened)
	        {
                TopMaskView.Instance.OpenView(gameObject);
                this.mask.alpha = 0;
                gameObject.transform.localScale = new Vector3(0, 0, 0);
                gameObject.transform.SetParent(MainTopRightView.Instance.btnShouChong.transform);
                // The position is read after reparenting, so the tween runs from the panel's
                // offset relative to the button to the button's origin.
                Vector3 pos = gameObject.transform.localPosition;
                TweenPosition tpos = TweenUtils.AddTweenPositionComponent(gameObject, new Vector3(pos.x, pos.y, pos.z), new Vector3(0, 0, pos.z), 0.5f,true);
                EventDelegate.Add(tpos.onFinished, delegate()
                {
                    TopMaskView.Instance.CloseView(gameObject);
                    CloseView();
                }, true);
                TweenScale ts = TweenUtils.AddTweenScaleComponent(gameObject, new Vector3(1, 1, 1), new Vector3(0, 0, 0), 0.5f,true);
	            vp_Timer.In(1, delegate()
	            {
	                if (InitalChargeView.Instance.IsOpened)
	                {
	                    InitalChargeView.Instance.CloseView();
	                }
	            });
	        }
	    }

        #region override
        public override void RegisterUpdateHandler()
        {
            MallMode.Instance.dataUpdated += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            MallMode.Instance.dataUpdated -= DataUpdatedWithParam;
        }
        #endregion
        #region datahandler

        /// <summary>
        /// Responds only to MallMode events with code UPDATE_INITAL_INFO, selecting a tier again
        /// from the new lists.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code)
        {
            if (sender == MallMode.Instance)
            {
                if (code == MallMode.Instance.UPDATE_INITAL_INFO)
                {
                    UpdateSelect();
                }
            }
        }
        #endregion

        #region 特效函数

        /// <summary>
        /// Loads a UI effect asynchronously and parents it under effobj. Results that arrive after
        /// the view closes are dropped. The instance stays inactive while placed. If effectid
        /// equals m_mount2ID as text (for example id 123 and "123"), it is treated as the slot-2
        /// effect: stored for DisposeModel, scaled by m_scale2 and raised by model_height2. Any
        /// other effect keeps its prefab scale at the container's origin.
        /// </summary>
        private void SetRewardEffect(GameObject effobj, string effectid)
        {
            var effectobj = effobj;
            string url = UrlUtils.GetUIEffectUrl(effectid);
            AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
            {
                if (!IsOpened) return;
                if (obj1 != null)
                {
                    var eff = (GameObject)GameObject.Instantiate(obj1);
                    CommonEffectControler.DoGameObject(eff, url);
                    eff.SetActive(false);
                    Vector3 scale = eff.transform.localScale;
                    Vector3 lpos = Vector3.zero;
                    if (m_mount2ID.ToString() == effectid)
                    {
                        m_effectObj2 = eff;
                        scale = new Vector3(m_scale2, m_scale2, m_scale2);
                        lpos = new Vector3(0, m_infoSys.model_height2);
                    }
                    eff.transform.parent = effectobj.transform;
                    eff.transform.localPosition = lpos;
                    eff.transform.localScale = scale;
                    eff.transform.localEulerAngles = Vector3.zero;
                    eff.SetActive(true);
                    eff.name = "r_effect";
                    // Moves the effect and its children onto the "Mode" layer, the layer also used
                    // by the preview models.
                    NGUITools.SetLayer(eff, LayerMask.NameToLayer("Mode"));
                }
            }, null, true, true, false);
        } 
        #endregion
	}
}
