/*
 * Shows one trump's details: a header with name, head icon and fight value, skill slots, four
 * attribute columns and a bottom action strip that depends on ownership. OpenView resolves the
 * TrumpVo, either the owned one from TrumpOperationView or a freshly built preview, and sets
 * curPetIsOwn before SetTrumpInfo fills every section from that shared state. Handlers registered
 * with TrumpMode, GoodsMode, MeVo and ChatMode re-read or refresh the shown vo when those models
 * change. Buttons hand off to other views for evolving, training, skills, rebirth, following and
 * finding items, so the same currentTrumpVo must stay set while the panel is open.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.vo;
using com.u3d.bases.debug;
using com.game;
using com.game.manager;
using com.game.module.Role;
using com.game.utils;
using com.game.Public.Message;
using com.game.Public.core;
using com.game.data;
using com.game.module.effect;
using com.game.module.RoleReborn;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Trump;
using Com.Game.Module.Waiting;
using Com.Game.Module.Chat;
using com.game.module.Guide;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Singleton-style panel; Init wires child widgets once, while OpenView and the update handlers
    /// fill them each time a trump is shown or changes.
    /// </summary>
    class TrumpInfoView : BaseView<TrumpInfoView>
    {

        /// <summary>
        /// Public hook for other code to assign.
        /// </summary>
        public EventDelegate.Callback TweenPlayEndCallback;

        private GameObject light;
        private GameObject chose;
        private uint choseItemId = 0;

        /// <summary>
        /// One-shot guide hook: OpenView invokes it after the panel is filled and then clears it,
        /// so it fires for one opening only.
        /// </summary>
        public EventDelegate.Callback GuideAfterOpenPetInfoView;

        public Button GuideEquipButton;//引导请求特殊的pet的

        public Button btn_show;
        /// <summary>
        /// 更改名字
        /// </summary>
        public Button btn_cn;
        /// <summary>
        /// 御灵
        /// </summary>
        public Button btn_trans;
        private Button btn_Praise;//赞
        private UILabel txt_Praise;//赞数

        private Button btnEvolve;
        public Button btnUpgrade;
        private Button btnSkill;

        private GameObject bottomGo1;
        private GameObject bottomGo2;
        private GameObject bottomGo3;

        private GameObject hhhUpgrade;
        private GameObject hhhEvolve;
        private GameObject hhhRebirth;

        private GameObject effectGo;

        public TrumpVo currentTrumpVo;//现在界面显示的宠物vo
        /// <summary>
        /// Set by OpenView. When false, the shown vo is a preview built from static data, so the
        /// bottom strip switches to the "get" panel and setBaseSkill leaves the slots that OpenView
        /// already filled alone.
        /// </summary>
        private bool curPetIsOwn = true;

        /// <summary>
        /// NoneLayer places this panel outside the managed view layers.
        /// </summary>
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Read through TrumpOperationView on every access, so it always reflects whether that view
        /// currently shows another player's trump.
        /// </summary>
        private bool IsOtherPet {
            get {
                return Singleton<TrumpOperationView>.Instance.IsOtherPet;
            }
        }

        /// <summary>
        /// Runs once per view instance, before any OpenView, and only binds widgets and click
        /// handlers. Content is filled later by SetTrumpInfo.
        /// </summary>
        protected override void Init()
        {
            currentTrumpVo = null;

            btnSkill = FindInChild<Button>("left/bottom/btn_skill");
            btnSkill.onClick = OnBtnSkillClick;

            btn_trans = NGUITools.FindInChild<Button>(gameObject, "left/bottom/btn_trans");
            btn_trans.onClick = OnBtnTransClick;
            btn_show = NGUITools.FindInChild<Button>(gameObject, "left/btn_show");
            btn_cn = NGUITools.FindInChild<Button>(gameObject, "left/btn_cn");
            btn_cn.onClick = ChangeName;

            btnEvolve = NGUITools.FindInChild<Button>(gameObject, "left/bottom/evolve/btn");
            btnEvolve.onClick = OnEvolveClick;

            btnUpgrade = NGUITools.FindInChild<Button>(gameObject, "left/bottom/upgrade/btn");
            btnUpgrade.onClick = OnUpgradeClick;

            // The child objects named hhhd under the evolve, rebirth and upgrade buttons start
            // hidden. setBottomInfo later shows the evolve and upgrade ones according to CanEvolve
            // and CanTrain.
            hhhEvolve = NGUITools.FindChild(gameObject, "left/bottom/evolve/btn/hhhd");
            hhhEvolve.SetActive(false);

            hhhRebirth = NGUITools.FindChild(btn_trans.gameObject, "hhhd");
            hhhRebirth.SetActive(false);

            hhhUpgrade = NGUITools.FindChild(gameObject, "left/bottom/upgrade/btn/hhhd");
            hhhUpgrade.SetActive(false);

            var evolveAddButton = NGUITools.FindInChild<Button>(gameObject, "left/bottom/evolve/cost/item/add");
            // Wrapped in a lambda because OnAddEvolveItemClick ignores its argument and opens the
            // source guide for the shown trump's soul_id.
            evolveAddButton.onClick = (GameObject go) => { OnAddEvolveItemClick(null); };

            var upgradeAddButton = NGUITools.FindInChild<Button>(gameObject, "left/bottom/upgrade/cost/item/add");
            upgradeAddButton.onClick = OnAddUpgradeItemClick;

            bottomGo1 = FindChild("left/bottom");
            bottomGo2 = FindChild("left/bottom_2");
            bottomGo3 = FindChild("left/bottom_3");

            // Moves the skill slots onto the TopUI layer so they render with the layer that
            // loadEffect also uses outside NGUI parents.
            NGUITools.SetLayer(FindChild("left/topleft/skills"), LayerMask.NameToLayer("TopUI"));
        }

        /// <summary>
        /// 灵宝更改名称
        /// <summary>
        private void ChangeName(GameObject go) {
        }

        /// <summary>
        /// Loads effect asset 30053 asynchronously and attaches one instance under parent. Any
        /// earlier child of the same name is destroyed first, so repeated calls leave a single
        /// copy.
        /// </summary>
        private void loadEffect(GameObject parent)
        {
            string url = UrlUtils.GetUIEffectUrl("30053");
            AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
            {
                // The load finishes later. A parent destroyed in the meantime compares equal to
                // null in Unity, so the result is dropped.
                if (parent == null){
                    return;
                }
                if (obj1 != null)
                {
                    effectGo = NGUITools.FindChild(parent, "30053");
                    if (effectGo != null)
                    {
                        GameObject.Destroy(effectGo);
                        effectGo = null;
                    }

                    GameObject go1 = GameObject.Instantiate(obj1) as GameObject;
                    CommonEffectControler.DoGameObject(go1, url);

                    // An effect under a parent on the NGUI layer goes to Viewport; a parent on any
                    // other layer sends it to TopUI.
                    switch (LayerMask.LayerToName(parent.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(go1, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(go1, LayerMask.NameToLayer("TopUI"));
                            break;
                    }

                    // Kept inactive while reparented and reset, then enabled. The local scale is
                    // saved first because assigning transform.parent keeps the world transform and
                    // would otherwise change the prefab's own scale.
                    go1.SetActive(false);
                    go1.name = "30053";

                    Vector3 w_ls = go1.transform.localScale;
                    go1.transform.parent = parent.transform;
                    go1.transform.localPosition = Vector3.zero;
                    go1.transform.localScale = w_ls;
                    go1.transform.localEulerAngles = Vector3.zero;

                    go1.SetActive(true);
                }
            }, null, true,true,false);
        }
        /// <summary>
        /// Resolves which vo to show, then fills the panel. When the player does not own trumpId, a
        /// preview vo is built with CreateTrumpVo(trumpId, 1, 0, 0) and curPetIsOwn becomes false.
        /// </summary>
        public void OpenView(uint trumpId)
        {
            base.OpenView();
            currentTrumpVo = TrumpOperationView.Instance.getTrumpVo(trumpId);
            if (currentTrumpVo == null) {
                curPetIsOwn = false;
                currentTrumpVo = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
                if (!curPetIsOwn) {
                    SysTrumpVo sysTrumpVo = BaseDataMgr.instance.GetSysTrump(trumpId);
                    TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
                    uint[] normal_skill = sysTrumpVo.normal_skill;
                    // Preview path: slot i+1 gets skill icon i from the built vo and a click that
                    // shows the matching normal_skill tip. This assumes normalSkillList has at
                    // least as many entries as normal_skill.
                    for (int i = 0; i < normal_skill.Length; i++) {
                        TrumpNormalSkillVo trumpNormalSkillVo = trumpVo.normalSkillList[i];
                        // skillIndex and SkillInfoVo are declared inside the loop, so each closure
                        // captures its own copy. Slot 2 therefore shows skill index 2's tip, not
                        // the last one.
                        int skillIndex = i + 1;
                        GameObject skill = NGUITools.FindChild(FindChild("left/topleft/skills"), "skill" + skillIndex);
                        TrumpLogic.setSkillItem(trumpNormalSkillVo.skillInfo, skill, false, false);
                        uint normalSkillId = normal_skill[i];
                        SysSkillBaseVo SkillInfoVo = BaseDataMgr.instance.GetSysSkillBaseVo(normalSkillId);
                        skill.GetComponent<UIWidgetContainer>().onClick = (GameObject obj) => {
                            TrumpSkillTips.Instance.ShowNormalSkill3Tips(SkillInfoVo,skillIndex);
                        };
                    }
                }
            } else {
                curPetIsOwn = true;
            }
            // Runs after currentTrumpVo and curPetIsOwn are set because every section reads both.
            SetTrumpInfo();
            if (GuideAfterOpenPetInfoView != null) {
                GuideAfterOpenPetInfoView();
                GuideAfterOpenPetInfoView = null;
            }
        }

        /// <summary>
        /// Each subscription here has a matching removal in CancelUpdateHandler. Adding one without
        /// the other leaves DataUpdated or DataHandlerParm attached after the panel closes.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            TrumpMode.Instance.dataUpdated += DataUpdated;
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated += DataUpdated;
            MeVo.instance.DataUpdated += DataUpdated;
            ChatMode.Instance.dataUpdatedWithParam += DataHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            TrumpMode.Instance.dataUpdated -= DataUpdated;
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated -= DataUpdated;
            MeVo.instance.DataUpdated -= DataUpdated;
            ChatMode.Instance.dataUpdatedWithParam -= DataHandlerParm;
        }

        /// <summary>
        /// Fills every section in a fixed order. With no vo it does nothing, so Destroy clearing
        /// the field stops later refreshes from reaching the child lookups.
        /// </summary>
        private void SetTrumpInfo()
        {
            if (currentTrumpVo == null)
            {
                return;
            }
            
            setBottomInfo();
            setTrumpHeadInfo(FindChild("left/topleft"), currentTrumpVo);
            setBaseSkill(FindChild("left/topleft/skills"), currentTrumpVo);
            setEvloveDesc();
            SetProperty(currentTrumpVo);
        }

        /// <summary>
        /// Builds the four right-hand columns from calcTrumpAllProperty: hp, hit and crit; attack
        /// range, damage and final damage; three ratio_ entries; three hurt_ entries. Lines within
        /// a column are joined with newlines.
        /// </summary>
        private void SetProperty(TrumpVo vo)
        {
            Dictionary<PropertyConst, int> AttDic = TrumpLogic.calcTrumpAllProperty(vo);

            UILabel labelProperty1 = this.FindInChild<UILabel>("right/property/txt1");
            UILabel labelProperty2 = this.FindInChild<UILabel>("right/property/txt2");
            UILabel labelProperty3 = this.FindInChild<UILabel>("right/property/txt3");
            UILabel labelProperty4 = this.FindInChild<UILabel>("right/property/txt4");

            string attStr1 = string.Empty;
            string attStr2 = string.Empty;
            string attStr3 = string.Empty;
            string attStr4 = string.Empty;

            attStr1 += GetAttStr(AttDic, PropertyConst.hp) + "\n";

            bool isPhysics = true;
            if (isPhysics)
            {
                // Attack is printed as a min-max range read directly from the dictionary, for
                // example att_p_min 120 and att_p_max 150 gives "…：120-150". Unlike GetAttStr,
                // this lookup requires both keys to be present.
                attStr2 += LanguageManager.GetWord("RolePropView.wugongji") + "：" + AttDic[PropertyConst.att_p_min] + "-" + AttDic[PropertyConst.att_p_max] + "\n";
            }
            else
            {
                attStr2 += LanguageManager.GetWord("RolePropView.mogongji") + "：" + AttDic[PropertyConst.att_m_min] + "-" + AttDic[PropertyConst.att_m_max] + "\n";
            }
            attStr1 += GetAttStr(AttDic, PropertyConst.hit) + "\n" + GetAttStr(AttDic, PropertyConst.crit);
            attStr2 += (isPhysics ? GetAttStr(AttDic, PropertyConst.hurt_p) : GetAttStr(AttDic, PropertyConst.hurt_m)) 
                      + "\n" + GetAttStr(AttDic, PropertyConst.hurt_final);
            attStr3 += GetAttStr(AttDic, PropertyConst.ratio_fire_wall) + "\n"
                      + GetAttStr(AttDic, PropertyConst.ratio_thunder) + "\n"
                      + GetAttStr(AttDic, PropertyConst.ratio_ice_frost);
            attStr4 += GetAttStr(AttDic, PropertyConst.hurt_fire_wall) + "\n"
                      + GetAttStr(AttDic, PropertyConst.hurt_thunder) + "\n"
                      + GetAttStr(AttDic, PropertyConst.hurt_ice_frost);
            
            labelProperty1.text = attStr1;
            labelProperty2.text = attStr2;
            labelProperty3.text = attStr3;
            labelProperty4.text = attStr4;
        }

        /// <summary>
        /// Looks a key up with 0 as the default when it is absent, then formats it. The value
        /// passes through uint to ulong, which leaves any value from 0 to int.MaxValue unchanged.
        /// </summary>
        private string GetAttStr(Dictionary<PropertyConst, int> dic, PropertyConst key)
        {
            int v = 0;
            if (dic.ContainsKey(key))
            {
                v = dic[key];
            }
            return VoUtils.RoleAttrFormat(key, (ulong)((uint)v));
        }

        /// <summary>
        /// Chooses one of three bottom strips. Viewing another player's trump shows only bottom_3.
        /// An owned trump shows bottom with upgrade and evolve controls. An unowned one shows
        /// bottom_2 with a button that leads to where its soul item is obtained.
        /// </summary>
        private void setBottomInfo()
        {
            PCustomDataType.PTrump vo = currentTrumpVo.pTrump;
            SysTrumpVo sysVo = currentTrumpVo.SysTrump;

            if (IsOtherPet) {
                bottomGo1.SetActive(false);
                bottomGo2.SetActive(false);
                bottomGo3.SetActive(true);
            } else {
                bottomGo1.SetActive(curPetIsOwn);
                bottomGo2.SetActive(!curPetIsOwn);
                bottomGo3.SetActive(false);
                if (curPetIsOwn) {

                    bool canTrain = true;
                    btnUpgrade.label.text = canTrain ? LanguageManager.GetWord("TrumpInfoView_2200") : LanguageManager.GetWord("TrumpInfoView_2300");
                    UISprite costIcon = this.FindInChild<UISprite>("left/bottom/upgrade/cost/item/icon");
                    if (!canTrain)
                    {
                        costIcon.SetDimensions(35, 35);
                        costIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        costIcon.spriteName = "icon_yb_1";
                        Button updateAddButton = NGUITools.FindInChild<Button>(gameObject, "left/bottom/upgrade/cost/item/add");
                        updateAddButton.SetActive(false);
                    }
                    else
                    {
                        Button updateAddButton = NGUITools.FindInChild<Button>(gameObject, "left/bottom/upgrade/cost/item/add");
                        updateAddButton.SetActive(true);

                        costIcon.SetDimensions(35, 35);
                        costIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    }

                    // Reads the bag count of the trump's soul item. The evolve cost icon below
                    // uses that item's icon from the CommonIcon atlas.
                    int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysVo.soul_id);
                    
                    UISprite evolveCostIcon = this.FindInChild<UISprite>("left/bottom/evolve/cost/item/icon");
                    evolveCostIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    evolveCostIcon.spriteName = BaseDataMgr.instance.getGoodsVo(sysVo.soul_id).icon.ToString();
                    
                    // Markers on the evolve and upgrade buttons follow CanEvolve and CanTrain on
                    // the current pTrump and are recomputed on every refresh.
                    hhhEvolve.SetActive(TrumpLogic.CanEvolve(currentTrumpVo.pTrump));
                    hhhUpgrade.SetActive(TrumpLogic.CanTrain(currentTrumpVo.pTrump));

                    float cost = 0;
                    NGUITools.FindInChild<UILabel>(bottomGo1, "evolve/cost").text = LanguageManager.GetWord("TrumpInfoView_200");
                } else {                    
                    int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysVo.soul_id);
                    Button getBtn = NGUITools.FindInChild<Button>(bottomGo2, "btn_get");
                    // Assigned with =, not +=, so each refresh replaces the previous handler
                    // instead of stacking another one. The lambda captures sysVo from this call.
                    getBtn.onClick = (GameObject obj)=>{
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(sysVo.soul_id);
                    };
                }
            }
        }

        /// <summary>
        /// Fills the header under parent. It also caches the praise label in txt_Praise and rebinds
        /// the follow and property buttons, which are each skipped if absent from the prefab.
        /// </summary>
        public void setTrumpHeadInfo(GameObject parent, TrumpVo trumpVo)
        { 
            PCustomDataType.PTrump vo = trumpVo.pTrump;
            SysTrumpVo sysVo = trumpVo.SysTrump;

            var headGo = NGUITools.FindChild(parent, "head");
            UILabel nameLbl = NGUITools.FindInChild<UILabel>(parent, "name");
            UILabel dengjiLbl = NGUITools.FindInChild<UILabel>(parent, "dengji");
            UILabel jinhuaLbl = NGUITools.FindInChild<UILabel>(parent, "jinhua");
            UILabel fightLbl = NGUITools.FindInChild<UILabel>(parent, "fightvalue");
            Button followBtn = NGUITools.FindInChild<Button>(parent, "btn_follow");
            Button btnProperty = NGUITools.FindInChild<Button>(parent, "btn_property");
            txt_Praise = NGUITools.FindInChild<UILabel>(parent, "praise");

            if (followBtn != null)
            {
                // Another player's trump cannot be set to follow, so the button is hidden in that
                // case.
                followBtn.SetActive(!IsOtherPet);
                followBtn.onClick = onBtnFollowClick;
            }

            if (btnProperty != null)
            {
                btnProperty.onClick = OnBtnPropertyClick;
                btnProperty.onPress = OnBtnPropertyPress;
            }

            ItemManager.Instance.InitItemToObj(headGo, trumpVo.trumpId, (int)com.game.consts.ItemType.Trump);
            // Both the border sprite and the name colouring are chosen from color index 0.
            int iColor = 0;
            NGUITools.FindInChild<UISprite>(headGo, ItemContainer.IC_COLOR_BORDER).spriteName = TrumpLogic.GetTrumpColorBorder(iColor);
          
            nameLbl.text = TrumpLogic.GetPetName(iColor, trumpVo.Name);
            fightLbl.text = LanguageManager.GetWord("TrumpInfoView_2500") + trumpVo.fight;
        }

        public void SkillGoOnClick(GameObject go)
        {
        }
       
        /// <summary>
        /// Only refreshes slot icons for an owned trump. For a preview, OpenView has already filled
        /// the slots and bound their tip clicks, and re-filling here would be redundant.
        /// </summary>
        public void setBaseSkill(GameObject parent, TrumpVo trumpVo)
        {
            PCustomDataType.PTrump vo = trumpVo.pTrump;
            SysTrumpVo sysVo = trumpVo.SysTrump;

            if (curPetIsOwn) {
                for (int i = 0, length = trumpVo.normalSkillList.Count; i < length; i++) {
                    TrumpNormalSkillVo trumpNormalSkillVo = trumpVo.normalSkillList[i];
                    int skillIndex = i + 1;
                    GameObject skill = NGUITools.FindChild(parent, "skill" + skillIndex);
                    TrumpLogic.setSkillItem(trumpNormalSkillVo.skillInfo, skill, false, false);
                }
            }

        }

        /// <summary>
        /// Clears click handlers on children named "1" to "8" under parent. All eight must exist,
        /// because a missing child makes go null before GetComponent.
        /// </summary>
        public void setLearnedSkill(GameObject parent, TrumpVo trumpVo)
        {
            PCustomDataType.PTrump vo = trumpVo.pTrump;
            SysTrumpVo sysVo = trumpVo.SysTrump;
            UIWidgetContainer container;
             
            for (int i = 0; i < 8; i++)
            {
                GameObject go = NGUITools.FindChild(parent, (i + 1).ToString());
                container = go.GetComponent<UIWidgetContainer>();
                container.onClick = null;
            }
        }

        /// <summary>
        /// Resets the evolve description label on the right to empty on every refresh.
        /// </summary>
        private void setEvloveDesc()
        {
            PCustomDataType.PTrump vo = currentTrumpVo.pTrump;
            SysTrumpVo sysVo = currentTrumpVo.SysTrump;
            UILabel descLbl = this.FindInChild<UILabel>("right/evlove/scrollView/txt");
            descLbl.text = string.Empty;
        }

        public string setTextColor(string str1, string str2)
        {
            return ColorUtils.SetTextColor(str1, str2);
        }

        /// <summary>
        /// Reacts to three sources. For TrumpMode, currentTrumpVo is first replaced by the model's
        /// current vo with the same Id, so the branches below see fresh data.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == TrumpMode.Instance)
            {
                currentTrumpVo = TrumpMode.Instance.GetTrumpById((uint)currentTrumpVo.Id);
                switch (code)
                {
                    // Code 3 redraws the panel and floats the attribute gains. Codes 4 and 5 open
                    // TrumpEvloveUpView from trumpVoOld with the UpStar or UpQuality type. Other
                    // codes only refresh the cached vo.
                    case 3:
                        SetTrumpInfo();
                        ShowUpdatedTrumpAttTips(this.FindInChild<UILabel>("left/topleft/name"));
                        break;
                    case 4:
                        Singleton<TrumpEvloveUpView>.Instance.OpenView(TrumpMode.Instance.trumpVoOld, TrumpEvloveUpView.Type.UpStar);
                        break;
                    case 5:
                        Singleton<TrumpEvloveUpView>.Instance.OpenView(TrumpMode.Instance.trumpVoOld, TrumpEvloveUpView.Type.UpQuality);
                        break;
                    default:
                        break;
                }
            }
            else if (sender == GoodsMode.Instance)
            {
                // Goods changes matter only for UPDATE_PET_GOODS, where bag counts and marker
                // states may differ, so the whole panel is redrawn.
                if (code == GoodsMode.Instance.UPDATE_PET_GOODS)
                {
                    if (currentTrumpVo != null)
                    {
                        SetTrumpInfo();
                    }
                }
            }
            else if (sender == MeVo.instance && code == MeVo.DataMyPetSummon)
            {
                CheckBtnFollow();
            }

        }

        /// <summary>
        /// Floats one tip per stat with new minus old value. For example, Hp going from 100 to 130
        /// shows +30 for hp. It returns early when trumpVoOld belongs to a different trump than the
        /// one on screen.
        /// </summary>
        private void ShowUpdatedTrumpAttTips(UILabel name)
        {
            TrumpVo trumpVoOld = TrumpMode.Instance.trumpVoOld;
            if (currentTrumpVo == null || trumpVoOld.trumpId != currentTrumpVo.trumpId)
            {
                return;
            }

            TrumpVo trumpVoNew = TrumpMode.Instance.GetTrumpByTrumpId(trumpVoOld.trumpId);
            Vector2 nameCenterPosition = Vector2.zero;

            var attributeTipsView = Singleton<AttributeTipsView>.Instance;
            // Hp is converted to int before subtracting, so a drop such as 130 to 100 gives -30.
            // The other stats are subtracted first and then cast.
            attributeTipsView.ShowAttributeTips(PropertyConst.hp, (long)((int)trumpVoNew.Hp - (int)trumpVoOld.Hp), nameCenterPosition);
            attributeTipsView.ShowAttributeTips(PropertyConst.hit, (long)(int)(trumpVoNew.Hit - trumpVoOld.Hit), nameCenterPosition);
            attributeTipsView.ShowAttributeTips(PropertyConst.flex, (long)(int)(trumpVoNew.Flex - trumpVoOld.Flex), nameCenterPosition);
            attributeTipsView.ShowAttributeTips(PropertyConst.dodge, (long)(int)(trumpVoNew.Dodge - trumpVoOld.Dodge), nameCenterPosition);
            attributeTipsView.ShowAttributeTips(PropertyConst.crit, (long)(int)(trumpVoNew.Crit - trumpVoOld.Crit), nameCenterPosition);
            attributeTipsView.ShowAttributeTips(PropertyConst.hurt_p, (long)(int)(trumpVoNew.HurtP - trumpVoOld.HurtP), nameCenterPosition);
            attributeTipsView.ShowAttributeTips(PropertyConst.hurt_m, (long)(int)(trumpVoNew.HurtM - trumpVoOld.HurtM), nameCenterPosition);
        }

        /// <summary>
        /// When evolving is allowed, the delayed waiting view is opened with btnEvolve. Otherwise a
        /// message is shown and the soul item's source guide opens, the same as the add button.
        /// </summary>
        private void OnEvolveClick(GameObject obj)
        {
            if (TrumpLogic.CanEvolve(currentTrumpVo.pTrump))
            {
                Singleton<WaitingView>.Instance.DelayOpenView(btnEvolve);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_1100"));
                OnAddEvolveItemClick(null);
            }
        }

        /// <summary>
        /// If training is possible, TrumpTuPoView opens for this vo. Otherwise the common panel 140
        /// is opened.
        /// </summary>
        private void OnUpgradeClick(GameObject obj)
        {
            if (TrumpLogic.CanTrain(currentTrumpVo.pTrump))
            {
                Singleton<TrumpTuPoView>.Instance.OpenView(currentTrumpVo);
            }
            else
            {
                Singleton<CommonMode>.Instance.OpenPanel(140);
            }
        }

        private void OnAddEvolveItemClick(GameObject go = null)
        {
            if (currentTrumpVo != null)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(currentTrumpVo.SysTrump.soul_id);
            }
        }

        private void OnAddUpgradeItemClick(GameObject go)
        {
        }

        /// <summary>
        /// Looks the trump up in TrumpMode by trumpId and uses its Id. If MeVo already returns a vo
        /// for that Id, PetFollow gets 0; otherwise it gets the Id. The button label is updated
        /// later, when MeVo raises DataMyPetSummon.
        /// </summary>
        private void onBtnFollowClick(GameObject go)
        {
            if (TrumpMode.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId)!=null){
                uint trumpId = (uint)TrumpMode.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId).Id;
                TrumpVo trumpNow = MeVo.instance.GetLingBaoVO(trumpId);
                if (trumpNow != null){    
                    TrumpChoiceControl.Instance.PetFollow(0);     
                }else{
                    TrumpChoiceControl.Instance.PetFollow((uint)TrumpMode.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId).Id);
                } 
            }
        }

        /// <summary>
        /// Relabels the follow button. TrumpListView_100 is used when MeVo's vo for this trump's Id
        /// has the same trumpId, and TrumpListView_200 otherwise. It does nothing without a vo, a
        /// live gameObject, a TrumpMode entry or the button.
        /// </summary>
        private void CheckBtnFollow() {
            if (currentTrumpVo != null  && gameObject != null && TrumpMode.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId)!=null) {
                uint trumpId = (uint)TrumpMode.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId).Id;
                TrumpVo trumpNow = MeVo.instance.GetLingBaoVO(trumpId);
                Button btnFollow = NGUITools.FindInChild<Button>(FindChild("left/topleft"), "btn_follow");
                if (btnFollow == null) {
                    return;
                }
                if (trumpNow != null && trumpNow.trumpId == currentTrumpVo.trumpId) {
                    btnFollow.label.text = LanguageManager.GetWord("TrumpListView_100");
                } else {
                    btnFollow.label.text = LanguageManager.GetWord("TrumpListView_200");
                }
            }
        }

        private void OnBtnPropertyClick(GameObject go)
        {
        }

        /// <summary>
        /// A hold-to-view tip: pressing fills and shows TrumpOperationView's shared tips object,
        /// and releasing hides it again.
        /// </summary>
        private void OnBtnPropertyPress(GameObject go, bool state)
        {
            if (state)
            {
                ShowPropertyTips(Singleton<TrumpOperationView>.Instance.propertyTipsGo);
            }
            else
            {
                Singleton<TrumpOperationView>.Instance.propertyTipsGo.SetActive(false);
            }
        }

        private void OnBtnSkillClick(GameObject go)
        {
            Singleton<TrumpSkillView>.Instance.OpenView(currentTrumpVo.trumpId);
        }

        /// <summary>
        /// Rebirth opens only when GetReborn for the player's current level returns more than 0.
        /// Otherwise an error text is shown.
        /// </summary>
        private void OnBtnTransClick(GameObject go)
        {
            if (Singleton<RoleRebornMode>.Instance.GetReborn((int)MeVo.instance.Level) > 0){
                Singleton<TrumpRebirthView>.Instance.OpenView(currentTrumpVo.trumpId);
            }else{
                ErrorCodeManager.ShowError(LanguageManager.GetWord("TrumpInfoView_3400"));
            }
        }

        /// <summary>
        /// Clearing the vo after the base teardown makes SetTrumpInfo a no-op until the next
        /// OpenView sets it again.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            currentTrumpVo = null;
        }

        public Button GetGuideEquip()
        {
            return null;
        }
        
        /// <summary>
        /// Lists every positive attribute except revenge and combo in ascending PropertyConst
        /// order. The first 12 go to txt1 and the rest to txt2; for example, 15 qualifying
        /// attributes give 12 lines and 3 lines.
        /// </summary>
        private void ShowPropertyTips(GameObject go)
        {
            go.SetActive(true);
            UILabel txtAtt1 = NGUITools.FindInChild<UILabel>(go, "window/txt1");
            UILabel txtAtt2 = NGUITools.FindInChild<UILabel>(go, "window/txt2");
            List<KeyValuePair<PropertyConst, UlongMixer>> list = currentTrumpVo.AllAtts.ToList();
            list.Sort((a, b) =>
            {
                // Orders by the enum's integer value, so the column order follows the
                // PropertyConst declaration values rather than dictionary order.
                return (int)a.Key - (int)b.Key;
            });
            string temp1 = string.Empty;
            string temp2 = string.Empty;
            int i = 0;

            foreach (KeyValuePair<PropertyConst, UlongMixer> pair in list)
            {
                if (pair.Value.Value <= 0)
                {
                    continue;
                }
                if (pair.Key == PropertyConst.revenge || pair.Key == PropertyConst.combo)
                {
                    continue;
                }
                // i counts only attributes that passed both filters, so skipped entries do not use
                // up any of the 12 slots in the first column.
                if (i < 12)
                {
                    temp1 += VoUtils.RoleAttrFormat(pair.Key, pair.Value.Value) + "\n";
                }
                else
                {
                    temp2 += VoUtils.RoleAttrFormat(pair.Key, pair.Value.Value) + "\n";
                }
                ++i;
            }
            txtAtt1.text = temp1;
            txtAtt2.text = temp2;
        }

        /// <summary>
        /// Sends a praise request for this trump, with 2 as the second argument. A PlayerRoleId of
        /// 0 stands for the local player, so MeVo's Id is used as the owner.
        /// </summary>
        private void onClickParise(GameObject go)
        {
            if (currentTrumpVo != null)
            {
                ulong roleId = 0;
                if (currentTrumpVo.PlayerRoleId == 0)
                {
                    roleId = MeVo.instance.Id;
                }
                else
                {
                    roleId = currentTrumpVo.PlayerRoleId;
                }
                Singleton<ChatControl>.Instance.ReqParise(roleId, 2, currentTrumpVo.pTrump.trumpId);
            }
        }

        /// <summary>
        /// Handles praise updates from ChatMode. The parameter is read as a uint array, and element
        /// 0 is compared with 2, the same value onClickParise passes to ReqParise.
        /// </summary>
        private void DataHandlerParm(object sender, int code, object param)
        {
            uint[] items = param as uint[];
            if (code == ChatMode.Instance.UPDATE_PRAISE)
            {
                if (items[0] == 2)
                {
                    TrumpVo trumpVo = TrumpMode.Instance.GetTrumpById(items[1]);
                }
            }
            else if (code == ChatMode.Instance.UPDATE_PRAISE2)
            {
                if (items[0] == 2)
                {
                }
            }
        }
    }
}
