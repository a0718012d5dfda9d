/*
 * Fills the local player's role-profile panel from MeVo.instance: identity, guild, level, camp,
 * titles, medal, combat attributes and the ice/fire/thunder element ratios. Init looks up every
 * widget once, wires the buttons and the info/property toggle, and leaves the view's object
 * inactive. After each open, HandleAfterOpenView calls ShowProperty and places the EquipList
 * singleton under this view's transform; Clear detaches it again before the base teardown. While
 * the view is registered, RoleMode attribute updates re-run ShowProperty, and StateLevelModel
 * level-info messages pass the level id to updateStateLevelInfo.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.StateLevel;
using com.game.data;
using com.game.manager;
using com.game.module.Community;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.Role.Equip;

namespace Com.Game.Module.Role
{
    public class RolePropView : BaseView<RolePropView>
    {
        private UILabel lab_attr1;

        private UILabel lab_attr2;

        private UILabel lab_element_1;

        private UILabel lab_element_2;

        private UILabel lab_fml;

        private UILabel lab_fmltag;

        private Button btnLY;

        private Button btnFlower;

        private Button btnGuild;

        private UIGrid grid;

        private UIGrid gridFameStar;

        private UILabel lblStateLevel;

        private UIWidgetContainer hmContainer;

        private UILabel labHmValue;

        private UILabel labHmState;

        private UILabel labHmDesc;

        private UILabel labName;

        private UILabel labLvl;

        private UILabel labSide;

        private UILabel labLover;

        private UILabel labFight;

        private UILabel labCharm;

        private UILabel labAchieve;

        private UILabel labMedal;

        private UILabel labNone;

        private UISprite sprFame;

        private UISprite sprMedal;

        private UISprite sprSide;

        private UISprite sprIce;

        private UISprite sprFire;

        private UISprite sprThunder;

        private UISlider sliIce;

        private UISlider sliThunder;

        private HeadSpriteIcon avatarImg;

        private UISprite touxiangdi;

        private GameObject info;

        private GameObject property;

        private UISprite sprTipsIce;

        private UISprite sprTipsFire;

        private UISprite sprTipsThunder;

        private UISlider sliTipsIce;

        private UISlider sliTipsThunder;

        private UILabel labTipsProperty;

        private GameObject PropertiTips;

        /// <summary>
        /// Span along x, in local units, over which UpdateSlider spreads the three element icons;
        /// it is set to 345 in the constructor.
        /// </summary>
        private int bgCount;

        /// <summary>
        /// Small x offset that UpdateSlider subtracts from or adds to each icon position; it is set
        /// to 2 in the constructor.
        /// </summary>
        private int cutCount;

        public RolePropView()
        {
            this.bgCount = 345;
            this.cutCount = 2;
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            // The element tips popup is shared by the property tab's show button, its own mask and
            // close button, and HandleBeforeCloseView.
            this.PropertiTips = this.FindChild("elementTips");
            this.sprTipsIce = base.FindInChild<UISprite>("elementTips/sliderBg/icon/ice");
            this.sprTipsFire = base.FindInChild<UISprite>("elementTips/sliderBg/icon/fire");
            this.sprTipsThunder = base.FindInChild<UISprite>("elementTips/sliderBg/icon/thunder");
            this.sliTipsIce = base.FindInChild<UISlider>("elementTips/ice");
            this.sliTipsThunder = base.FindInChild<UISlider>("elementTips/thunder");
            // The mask and the close button both only hide the popup, so clicking outside it
            // behaves like pressing close.
            this.FindInChild<Button>("elementTips/mask").onClick = delegate (GameObject o)
            {
                this.PropertiTips.SetActive(false);
            };
            this.FindInChild<Button>("elementTips/btn_close").onClick = delegate (GameObject o)
            {
                this.PropertiTips.SetActive(false);
            };
            this.labTipsProperty = base.FindInChild<UILabel>("elementTips/txt/pro");
            this.sprIce = this.FindInChild<UISprite>("right/property/bg/icon/ice");
            this.sprFire = this.FindInChild<UISprite>("right/property/bg/icon/fire");
            this.sprThunder = this.FindInChild<UISprite>("right/property/bg/icon/thunder");
            this.sliIce = base.FindInChild<UISlider>("right/property/ice");
            this.sliThunder = base.FindInChild<UISlider>("right/property/thunder");
            this.info = base.FindChild("right/info");
            this.property = base.FindChild("right/property");
            this.labName = this.FindInChild<UILabel>("right/info/name");
            this.labLvl = this.FindInChild<UILabel>("right/info/name/lvl");
            this.labSide = this.FindInChild<UILabel>("right/info/side");
            this.labLover = this.FindInChild<UILabel>("right/info/lover");
            this.labNone = base.FindInChild<UILabel>("right/info/fameLvl/labfml/none");
            this.labFight = this.FindInChild<UILabel>("right/info/fight");
            this.labCharm = this.FindInChild<UILabel>("right/info/charm");
            this.labAchieve = this.FindInChild<UILabel>("right/info/achieveLvl");
            this.labMedal = base.FindInChild<UILabel>("right/info/medal");
            this.sprFame = this.FindInChild<UISprite>("right/info/fameLvl");
            // The fame stars grid is a child of the fame sprite, so it moves with the title icon;
            // ShowProperty toggles its item0 to item2 children.
            this.gridFameStar = NGUITools.FindInChild<UIGrid>(this.sprFame.gameObject, "grid");
            this.sprMedal = this.FindInChild<UISprite>("right/info/medal/icon");
            this.sprSide = this.FindInChild<UISprite>("right/info/side/icon");
            this.lab_attr1 = base.FindInChild<UILabel>("right/property/baseAttr/1");
            this.lab_attr2 = base.FindInChild<UILabel>("right/property/baseAttr/2");
            this.lab_fml = base.FindInChild<UILabel>("right/info/fml");
            this.lblStateLevel = base.FindInChild<UILabel>("right/state_level_info");
            this.lab_fmltag = base.FindInChild<UILabel>("right/info/fml/labfml");
            this.lab_fmltag.text = LanguageManager.GetWord("RolePropView.family");
            // The toggle keeps the info and property panels exclusive: when it is on, info shows
            // and property hides, and when it is off, the reverse.
            base.FindInChild<UIToggle>("right/function/left").onStateChange = delegate (bool o)
            {
                this.info.SetActive(o);
                this.property.SetActive(!o);
            };
            this.lab_element_1 = base.FindInChild<UILabel>("right/property/elementAttr/1");
            this.lab_element_2 = base.FindInChild<UILabel>("right/property/elementAttr/2");
            this.FindInChild<Button>("right/property/showFiveViewBtn").onClick = delegate (GameObject o)
            {
                this.PropertiTips.SetActive(true);
            };
            // Opens the community view for the player's own Id and then closes the parent
            // RoleView.
            this.FindInChild<Button>("right/info/btn_personalZone").onClick = delegate (GameObject o)
            {
                Singleton<CommunityView>.Instance.OpenView(MeVo.instance.Id, false);
                Singleton<RoleView>.Instance.CloseView();
            };
            // The btn_ly and btn_flower buttons start hidden, and nothing in this class shows them
            // again.
            this.btnLY = base.FindInChild<Button>("right/info/btn_ly");
            this.btnLY.SetActive(false);
            this.btnLY.onClick = delegate (GameObject obj)
            {
                MessageManager.Show(LanguageManager.GetWord("RolePropView_200"), MessageManager.ShowType.NORMAL);
            };
            this.btnFlower = base.FindInChild<Button>("right/info/btn_flower");
            this.btnFlower.SetActive(false);
            this.btnGuild = base.FindInChild<Button>("right/info/fml/btn");
            this.btnGuild.onClick = delegate (GameObject o)
            {
                Singleton<GuildView>.Instance.OpenView();
            };
            // AddMissingComponent reuses an existing HeadSpriteIcon on the avatar object or adds
            // one, so repeated Init calls never stack components.
            this.avatarImg = NGUITools.AddMissingComponent<HeadSpriteIcon>(base.FindChild("right/info/RoleAvatarImg"));
            this.touxiangdi = this.FindInChild<UISprite>("right/info/RoleAvatarImg/touxiangdi");
            this.grid = this.FindInChild<UIGrid>("left");
            // The btn_hm button also starts hidden; when it is clicked, OnShowHmTips fills and
            // shows the tips container under it.
            Button component = this.FindInChild<Button>("btn_hm");
            component.SetActive(false);
            component.onClick = delegate (GameObject go)
            {
                OnShowHmTips(go);
            };
            this.hmContainer = base.FindInChild<UIWidgetContainer>("btn_hm/hmTips");
            // Clicking anywhere on the tips container hides it again.
            this.hmContainer.onClick = delegate (GameObject o)
            {
                this.hmContainer.gameObject.SetActive(false);
            };
            this.labHmValue = base.FindInChild<UILabel>("btn_hm/hmTips/value");
            this.labHmState = base.FindInChild<UILabel>("btn_hm/hmTips/state");
            this.labHmDesc = base.FindInChild<UILabel>("btn_hm/hmTips/desc");
            // Under GameConfig.IS_BANSHU, the family label and its tag are hidden and the left
            // grid is repositioned.
            if (GameConfig.IS_BANSHU)
            {
                this.grid.Reposition();
                NGUITools.SetActive(this.lab_fml, false);
                NGUITools.SetActive(this.lab_fmltag, false);
            }
            // The view object starts inactive; showRolePropEquipList later checks
            // activeInHierarchy before it attaches the equipment list.
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the tips container with the player's Evil value cast to ushort. The state and
        /// description text depend on whether MeVo.instance.RedCostVo is set.
        /// </summary>
        private void OnShowHmTips(GameObject go)
        {
            this.hmContainer.SetActive(true);
            UILabel uILabel = this.labHmValue;
            ushort evil = (ushort)MeVo.instance.Evil;
            uILabel.text = evil.ToString();
            if (MeVo.instance.RedCostVo == null)
            {
                this.labHmState.text = LanguageManager.GetWord("RolePropView_1900");
                this.labHmDesc.text = LanguageManager.GetWord("RolePropView_2000");
            }
            else
            {
                this.labHmState.text = "[FF0001]" + LanguageManager.GetWord("RolePropView_2100");
                // attr and exp are unsigned and divided by 100 with integer division, so an attr
                // of 250 is shown as 2 and the remainder is dropped.
                this.labHmDesc.text = string.Format(LanguageManager.GetWord("RolePropView_2200"), MeVo.instance.RedCostVo.attr / 100u, MeVo.instance.RedCostVo.exp / 100u);
            }
        }

        /// <summary>
        /// Opens a panel by guide id, but only if OpenLevelLimitManager.CheckOpenState passes for
        /// that id. Unless closeSlefView is false, RoleView is closed first.
        /// </summary>
        private void openOtherView(int panelId, bool closeSlefView = true)
        {
            if (OpenLevelLimitManager.CheckOpenState(panelId, true))
            {
                if (closeSlefView)
                {
                    Singleton<RoleView>.Instance.CloseView();
                }
                UIGuideConst.openByUIGuideID(panelId, null);
            }
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        /// <summary>
        /// Both subscriptions pass new delegates. Each removal in CancelUpdateHandler still
        /// matches, because delegate equality compares the target and the method, so the two
        /// methods must list the same handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateRoleInfoHander);
            Singleton<StateLevelModel>.Instance.dataUpdated += new DataUpateHandler(this.UpdateHandler);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateRoleInfoHander);
            Singleton<StateLevelModel>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateHandler);
        }

        /// <summary>
        /// Only the RoleMode UPDATE_ROLE_ATTR code triggers a full ShowProperty refresh; other
        /// RoleMode codes are ignored here.
        /// </summary>
        private void UpdateRoleInfoHander(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR)
            {
                this.ShowProperty();
            }
        }

        public override void Clear()
        {
            // EquipList is reparented under this view when the view opens. It is detached and
            // closed only while it still hangs under this view, so that it is not destroyed
            // together with this view's hierarchy. If the EquipList object exists but has no
            // parent, it is left as it is.
            if (Singleton<EquipList>.Instance.gameObject != null && Singleton<EquipList>.Instance.gameObject.transform.parent != null && Singleton<EquipList>.Instance.gameObject.transform.parent.gameObject == this.gameObject)
            {
                Singleton<EquipList>.Instance.gameObject.transform.parent = null;
                Singleton<EquipList>.Instance.CloseView();
            }
            base.Clear();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Filters StateLevelModel messages to MSG_GET_LEVEL_INFO and passes the model's current
        /// stateLevelId to updateStateLevelInfo.
        /// </summary>
        private void UpdateHandler(object sender, int code)
        {
            if (code == Singleton<StateLevelModel>.Instance.MSG_GET_LEVEL_INFO)
            {
                uint stateLevelId = Singleton<StateLevelModel>.Instance.stateLevelId;
                this.updateStateLevelInfo(stateLevelId);
            }
        }

        private void updateStateLevelInfo(uint stateLevel)
        {
        }

        /// <summary>
        /// ShowProperty fills every label before the equipment list is attached. If no wardrobe row
        /// matches photoFrameID, frame icon 0 is passed.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.ShowProperty();
            this.avatarImg.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance.custom_icon, false, false);
            SysWardrobeVo dataById = BaseDataMgr.instance.GetDataById<SysWardrobeVo>((uint)MeVo.instance.photoFrameID);
            this.touxiangdi.SetPhotoFrameIcon((dataById == null) ? 0u : dataById.resource_id);
            this.showRolePropEquipList();
        }

        /// <summary>
        /// Hides the element tips so that the next open starts with the popup closed.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            this.PropertiTips.SetActive(false);
        }

        /// <summary>
        /// The list is reparented only while this view is active in the hierarchy. setParent runs
        /// before OpenView so that the list opens in RoleViewMode under this transform. Clear
        /// relies on that parent to decide whether to detach the list.
        /// </summary>
        public void showRolePropEquipList()
        {
            if (this.gameObject != null && this.gameObject.activeInHierarchy)
            {
                Singleton<EquipList>.Instance.setParent(base.transform, EquipList.OpenMode.RoleViewMode);
                ViewManager.UnRegister(Singleton<EquipList>.Instance);
                Singleton<EquipList>.Instance.OpenView();
            }
        }

        /// <summary>
        /// The ratios are stored in units of 1/10000. Ice and thunder drive both slider pairs, and
        /// fire takes the remaining share, 1 - ice - thunder. Each icon is placed near the middle
        /// of its segment of bgCount. For ice 3000 and thunder 2000 (0.3 and 0.2): ice x =
        /// 345*0.3/2 - 4 = 47.75, thunder x = 345 - 345*0.2/2 + 2 = 312.5, fire x = 345*0.5/2 +
        /// 345*0.3 - 2 = 187.75.
        /// </summary>
        private void UpdateSlider()
        {
            float num = this.sliTipsIce.value = (this.sliIce.value = (float)MeVo.instance.RatioIceFrost / 10000f);
            float value = this.sliTipsThunder.value = (this.sliThunder.value = (float)MeVo.instance.RatioThunder / 10000f);
            float x = (float)this.bgCount * this.sliIce.value / 2f - (float)(2 * this.cutCount);
            float x2 = (float)this.bgCount - (float)this.bgCount * this.sliThunder.value / 2f + (float)this.cutCount;
            float x3 = (float)this.bgCount * (1f - this.sliIce.value - this.sliThunder.value) / 2f + (float)this.bgCount * this.sliIce.value - (float)this.cutCount;
            // Each computed x is set on both the panel icon and its twin in the tips popup, so the
            // two bars always match.
            this.sprIce.transform.localPosition = (this.sprTipsIce.transform.localPosition = new Vector3(x, 0f, 0f));
            this.sprFire.transform.localPosition = (this.sprTipsFire.transform.localPosition = new Vector3(x3, 0f, 0f));
            this.sprThunder.transform.localPosition = (this.sprTipsThunder.transform.localPosition = new Vector3(x2, 0f, 0f));
        }

        /// <summary>
        /// Rebuilds every label from the current MeVo.instance. It is called after each open and on
        /// each RoleMode attribute update, so it must stay repeatable and overwrite every field it
        /// touches.
        /// </summary>
        private void ShowProperty()
        {
            this.UpdateSlider();
            // A guildId of 0 means no guild: the fallback text shows and the guild button hides.
            // Otherwise the label reads name(id), for example Foo(12).
            if (MeVo.instance.guildId == 0u)
            {
                this.lab_fml.text = LanguageManager.GetWord("RolePropView.NoAssist");
                this.btnGuild.SetActive(false);
            }
            else
            {
                this.btnGuild.SetActive(true);
                this.lab_fml.text = MeVo.instance.guildName + "(" + MeVo.instance.guildId + ")";
            }
            this.avatarImg.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance.custom_icon, false, false);
            SysWardrobeVo dataById = BaseDataMgr.instance.GetDataById<SysWardrobeVo>((uint)MeVo.instance.photoFrameID);
            this.touxiangdi.SetPhotoFrameIcon((dataById == null) ? 0u : dataById.resource_id);
            this.labName.text = MeVo.instance.Name;
            // Levels above 150 are split into a count of whole 150-level blocks and a remainder.
            // For 320 the label is 2, word 2300, 20, word 2400. For an exact multiple such as 300,
            // the label is 300/150 - 1 = 1 followed by word 2500. Levels of 150 or less show the
            // raw level with word 2600.
            if (MeVo.instance.Level > 150)
            {
                if (MeVo.instance.Level % 150 != 0)
                {
                    this.labLvl.text = string.Concat(new object[]
                    {
                        MeVo.instance.Level / 150,
                        LanguageManager.GetWord("RolePropView_2300"),
                        MeVo.instance.Level % 150,
                        LanguageManager.GetWord("RolePropView_2400")
                    });
                }
                else
                {
                    this.labLvl.text = MeVo.instance.Level / 150 - 1 + LanguageManager.GetWord("RolePropView_2500");
                }
            }
            else
            {
                this.labLvl.text = MeVo.instance.Level + LanguageManager.GetWord("RolePropView_2600");
            }
            // campGroup 0 selects word 2700 and hides the camp sprite. 1 selects word 2800 with
            // sprite LT_tangpai. Any other value selects word 2900 with sprite LT_yanpai.
            this.labSide.text = ((MeVo.instance.campGroup == 0) ? LanguageManager.GetWord("RolePropView_2700") : ((MeVo.instance.campGroup == 1) ? LanguageManager.GetWord("RolePropView_2800") : LanguageManager.GetWord("RolePropView_2900")));
            NGUITools.SetActive(this.sprSide, MeVo.instance.campGroup != 0);
            this.sprSide.spriteName = ((MeVo.instance.campGroup != 1) ? "LT_yanpai" : "LT_tangpai");
            // The fixed fallback text appears only when loveName equals string.Empty.
            this.labLover.text = ((MeVo.instance.loveName == string.Empty) ? "暫無" : MeVo.instance.loveName);
            this.labFight.text = MeVo.instance.fightPoint.ToString();
            this.labCharm.text = MeVo.instance.charm.ToString();
            // An AchieveLvl of 0 shows word 3000. Any other value is used as the id of a
            // SysAchievementTitleVo row, and that row's title_name is shown.
            this.labAchieve.text = ((MeVo.instance.AchieveLvl == 0) ? LanguageManager.GetWord("RolePropView_3000") : BaseDataMgr.instance.GetDataById<SysAchievementTitleVo>((uint)MeVo.instance.AchieveLvl).title_name);
            // A nonzero medalID looks up the SysMedal row. Its name gets leading spaces, and its
            // mini_icon number becomes the sprite name. With no medal, the sprite name is cleared.
            if (MeVo.instance.medalID != 0u)
            {
                SysMedal dataById2 = BaseDataMgr.instance.GetDataById<SysMedal>(MeVo.instance.medalID);
                this.labMedal.text = "        " + dataById2.name;
                this.sprMedal.spriteName = dataById2.mini_icon.ToString();
            }
            else
            {
                this.labMedal.text = LanguageManager.GetWord("RolePropView_3100");
                this.sprMedal.spriteName = string.Empty;
            }
            // The fame sprite always uses the TitleIcon atlas, whether or not a title is set,
            // before its sprite name is chosen.
            this.sprFame.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
            if (MeVo.instance.FameTitleId != 0)
            {
                SysfameVo dataById3 = BaseDataMgr.instance.GetDataById<SysfameVo>((uint)MeVo.instance.FameTitleId);
                this.sprFame.spriteName = dataById3.res_id.ToString();
                this.sprFame.MakePixelPerfect();
                this.gridFameStar.gameObject.SetActive(true);
                // Star items item0 to item2 are active when their index is below the row's star
                // count; with star 2, item0 and item1 show and item2 hides. The grid is then moved
                // to star_height and repositioned so that the visible stars lay out again.
                for (int i = 0; i < 3; i++)
                {
                    NGUITools.FindChild(this.gridFameStar.gameObject, "item" + i).SetActive(i < dataById3.star);
                }
                this.gridFameStar.transform.localPosition = new Vector3(0f, (float)dataById3.star_height, 0f);
                this.gridFameStar.Reposition();
            }
            else
            {
                this.gridFameStar.SetActive(false);
                this.sprFame.spriteName = string.Empty;
            }
            // labNone shows word 3200 only when there is no fame title, and is blank otherwise.
            this.labNone.text = ((MeVo.instance.FameTitleId == 0) ? LanguageManager.GetWord("RolePropView_3200") : string.Empty);
            // The attack type selects which attack range is shown (AttPMin to AttPMax or AttMMin
            // to AttMMax) and which damage bonus row follows (hurt_p or hurt_m). The other rows
            // are the same for both types.
            bool flag = MeVo.instance.AttType == AttType.phy;

            // The two colour strings are NGUI colour markup wrappers passed to
            // ColorUtils.SetTextColor for the label part and the value part of the attack row.
            this.lab_attr1.text = 
                this.MeVoAttrFormat(PropertyConst.hp) + "\n" +
                this.MeVoAttrFormat(PropertyConst.mp) + "\n" +
            (flag ?
            ColorUtils.SetTextColor(LanguageManager.GetWord("RoleView.AttrP") + "：", VoUtils.GetStringValue(MeVo.instance.AttPMin) + "-" + VoUtils.GetStringValue(MeVo.instance.AttPMax), "[9d7354]{0}[-]", "[5b3818]{0}[-]")
            :
            ColorUtils.SetTextColor(LanguageManager.GetWord("RoleView.AttrM") + "：", VoUtils.GetStringValue(MeVo.instance.AttMMin) + "-" + VoUtils.GetStringValue(MeVo.instance.AttMMax), "[9d7354]{0}[-]", "[5b3818]{0}[-]")) + "\n" +
                this.MeVoAttrFormat(PropertyConst.def_p) + "\n" +
                this.MeVoAttrFormat(PropertyConst.def_m) + "\n" +
                ((flag) ? this.MeVoAttrFormat(PropertyConst.hurt_p) : this.MeVoAttrFormat(PropertyConst.hurt_m)) + "\n" +
                this.MeVoAttrFormat(PropertyConst.hurt_final) + "\n" +
                this.MeVoAttrFormat(PropertyConst.fatal) + "\n";


            // The second column lists the luck, hit, dodge, crit, flex, damage reduction and
            // defFatal rows, each ending in a newline.
            this.lab_attr2.text = 
                this.MeVoAttrFormat(PropertyConst.luck) + "\n" +
                this.MeVoAttrFormat(PropertyConst.hit) + "\n" +
                this.MeVoAttrFormat(PropertyConst.dodge) + "\n" +
                this.MeVoAttrFormat(PropertyConst.crit) + "\n" +
                this.MeVoAttrFormat(PropertyConst.flex) + "\n" +
                this.MeVoAttrFormat(PropertyConst.hurt_re_p) + "\n" +
                this.MeVoAttrFormat(PropertyConst.hurt_re_m) + "\n" +
                this.MeVoAttrFormat(PropertyConst.defFatal) + "\n";
            // Damage and defence rows for each element are listed in ice, fire and thunder order,
            // with no newline after the last row.
            this.lab_element_1.text = 
                this.MeVoAttrFormat(PropertyConst.hurt_ice_frost) + "\n" +
                this.MeVoAttrFormat(PropertyConst.def_ice_frost) + "\n" + 
                this.MeVoAttrFormat(PropertyConst.hurt_fire_wall) + "\n" + 
                this.MeVoAttrFormat(PropertyConst.def_fire_wall) + "\n" + 
                this.MeVoAttrFormat(PropertyConst.hurt_thunder) + "\n" + 
                this.MeVoAttrFormat(PropertyConst.def_thunder);


            this.lab_element_2.text = this.MeVoAttrFormat(PropertyConst.ratio_ice_frost) + "\n" +
                this.MeVoAttrFormat(PropertyConst.ratio_fire_wall) + "\n" +
                this.MeVoAttrFormat(PropertyConst.ratio_thunder);

            // The tips popup repeats the three ratio rows and adds a green (1+N) suffix, where N
            // is the matching equipment count held by RoleMode.
            this.labTipsProperty.text = this.MeVoAttrFormat(PropertyConst.ratio_ice_frost) + "[09C600]        (1+" + Singleton<RoleMode>.Instance.IceEquipNum + ")\n"
                + this.MeVoAttrFormat(PropertyConst.ratio_fire_wall) + "[09C600]        (1+" + Singleton<RoleMode>.Instance.FireEquipNum + ")\n"
                + this.MeVoAttrFormat(PropertyConst.ratio_thunder) + "[09C600]        (1+" + Singleton<RoleMode>.Instance.ThunderEquipNum + ")";

            this.updateStateLevelInfo((uint)MeVo.instance.stageLevel);
        }

        /// <summary>
        /// Every attribute row is produced by VoUtils.RoleAttrFormat for MeVo.instance with the
        /// flag true, so all rows share one format.
        /// </summary>
        private string MeVoAttrFormat(PropertyConst type)
        {
            return VoUtils.RoleAttrFormat(MeVo.instance, type, true);
        }
    }
}
