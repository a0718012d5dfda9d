/*
 * Shows another player's profile panel: identity, camp, partner, fight power, charm, titles,
 * guild, the full attribute lists and an ice/fire/thunder element bar. Each time the panel opens
 * it rebuilds all of this from the first entry of RoleMode's otherAttr list, using a BaseRoleVo
 * built from that entry's attributes. updatePanel fills the info labels and element bar, then
 * calls ShowProperty for the attribute text and guild line. After that it refreshes the friend or
 * block state that the add/delete button reads. Buttons hand the player's id to other singleton
 * views (guild, community, flower, friend control, chat) instead of acting locally.
 */
namespace Com.Game.Module.Role
{
	using Assets.Scripts.com.game.consts;
	using Assets.Scripts.com.game.module.Flower;
	using com.game;
	using com.game.data;
	using com.game.manager;
	using com.game.Public.Confirm;
	using com.game.module.Community;
	using Com.Game.Module.Friend;
	using com.game.module.main;
	using com.game.module.test;
	using com.game.utils;
	using com.game.vo;
	using Com.Game.Module.Chat;
	using Com.Game.Module.Guild;
	using Com.Game.Module.Manager;
	using System;
	using UnityEngine;

	/// <summary>
	/// A destroyable city view on no layer; Init binds every widget by child path once, so renaming
	/// a node in the prefab breaks the matching lookup here.
	/// </summary>
	internal class OtherPropertyView : BaseView<OtherPropertyView>
	{
		private UILabel lab_attr1;
		private UILabel lab_attr2;
		private UILabel lab_element_1;
		private UILabel lab_element_2;
		private UILabel lab_fml;
		private UILabel lab_fmltag;
		private Button btnAddOrDelete;
		private Button btn_personalZone;
		private Button btnFlower;
		private Button btnGuild;
		/// <summary>
		/// Set by updateBlockState from the chat block list each time the panel refreshes.
		/// </summary>
		private bool isBlock;
		private UISprite sprIce;
		private UISprite sprFire;
		private UISprite sprThunder;
		private UISlider sliIce;
		private UISlider sliThunder;
		private UILabel lblStateLevel;

		/// <summary>
		/// Cached by updateRelation and read by onAddOrDeleteClick to choose between a friend
		/// request and a delete confirmation; it keeps its old value while the player is blocked.
		/// </summary>
		public bool isFriend;
		/// <summary>
		/// Rebuilt on every updatePanel from the shown player's attributes; ShowProperty and
		/// RoleVoAttrFormat read it, so they must run after it is set.
		/// </summary>
		private BaseRoleVo roleVo;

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

		private HeadSpriteIcon avatarImg;

		private GameObject info;
		private GameObject property;

		private UISprite sprTipsIce;
		private UISprite sprTipsFire;
		private UISprite sprTipsThunder;
		private UISlider sliTipsIce;
		private UISlider sliTipsThunder;
		private UILabel labTipsProperty;

		private UIGrid gridFameStar;
		private GameObject PropertiTips;

		/// <summary>
		/// Width units of the element bar used in the icon position formulas; cutCount nudges each
		/// icon sideways.
		/// </summary>
		private int bgCount = 0x159;
		private int cutCount = 2;

		public override com.game.module.test.ViewLayer layerType
		{
			get
			{
				return com.game.module.test.ViewLayer.NoneLayer;
			}
		}

		public override com.game.module.test.ViewType viewType
		{
			get
			{
				return com.game.module.test.ViewType.CityView;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Dialog-style buttons are wired as closures over RoleMode.otherAttr[0], so they act on
		/// whichever player is loaded when clicked, not when Init ran.
		/// </summary>
		protected override void Init()
		{
			this.PropertiTips = base.FindChild("elementTips");
			this.sprTipsIce = base.FindInChild<UISprite>("elementTips/sliderBg/icon/ice");
			this.sprTipsFire = base.FindInChild<UISprite>("elementTips/sliderBg/icon/fire");
			this.sprTipsThunder = base.FindInChild<UISprite>("elementTips/sliderBg/icon/thunder");
			this.sliTipsIce = base.FindInChild<UISlider>("elementTips/ice");
			this.sliTipsThunder = base.FindInChild<UISlider>("elementTips/thunder");
			// The mask and close button both only hide the element tips popup; the panel stays
			// open.
			this.FindInChild<Button>("elementTips/mask").onClick = go => this.PropertiTips.SetActive(false);
			this.FindInChild<Button>("elementTips/btn_close").onClick = go => this.PropertiTips.SetActive(false);
			this.labTipsProperty = base.FindInChild<UILabel>("elementTips/txt/pro");
			this.info = base.FindChild("right/info");
			this.property = base.FindChild("right/property");
			this.sprIce = base.FindInChild<UISprite>("right/property/bg/icon/ice");
			this.sprFire = base.FindInChild<UISprite>("right/property/bg/icon/fire");
			this.sprThunder = base.FindInChild<UISprite>("right/property/bg/icon/thunder");
			this.sliIce = base.FindInChild<UISlider>("right/property/ice");
			this.sliThunder = base.FindInChild<UISlider>("right/property/thunder");
			this.labName = base.FindInChild<UILabel>("right/info/name");
			this.labLvl = base.FindInChild<UILabel>("right/info/name/lvl");
			this.labSide = base.FindInChild<UILabel>("right/info/side");
			this.labLover = base.FindInChild<UILabel>("right/info/lover");
			this.labFight = base.FindInChild<UILabel>("right/info/fight");
			this.labCharm = base.FindInChild<UILabel>("right/info/charm");
			this.labNone = base.FindInChild<UILabel>("right/info/fameLvl/labfml/none");
			this.labAchieve = base.FindInChild<UILabel>("right/info/achieveLvl");
			this.labMedal = base.FindInChild<UILabel>("right/info/medal");
			this.sprFame = base.FindInChild<UISprite>("right/info/fameLvl");
			this.gridFameStar = NGUITools.FindInChild<UIGrid>(this.sprFame.gameObject, "grid");
			this.sprMedal = base.FindInChild<UISprite>("right/info/medal/icon");
			this.sprSide = base.FindInChild<UISprite>("right/info/side/icon");
			this.lab_attr1 = base.FindInChild<UILabel>("right/property/baseAttr/1");
			this.lab_attr2 = base.FindInChild<UILabel>("right/property/baseAttr/2");
			this.lab_fml = base.FindInChild<UILabel>("right/info/fml");
			this.lblStateLevel = base.FindInChild<UILabel>("right/state_level_info");
			this.lab_fmltag = base.FindInChild<UILabel>("right/info/fml/labfml");
			this.lab_fmltag.text = LanguageManager.GetWord("RolePropView.family");
			this.lab_element_1 = base.FindInChild<UILabel>("right/property/elementAttr/1");
			this.lab_element_2 = base.FindInChild<UILabel>("right/property/elementAttr/2");
			this.FindInChild<Button>("right/property/showFiveViewBtn").onClick = go => this.PropertiTips.SetActive(true);
			this.btnGuild = base.FindInChild<Button>("right/info/fml/btn");
			// Reads the guild id at click time; ShowProperty hides this button when the guild id
			// is 0.
			this.btnGuild.onClick = go => Singleton<GuildJoinView>.Instance.OpenViewById(Singleton<RoleMode>.Instance.otherAttr[0].guildId);
			this.btnAddOrDelete = base.FindInChild<Button>("right/info/btn_ly");
			this.btnAddOrDelete.onClick = new UIWidgetContainer.VoidDelegate(this.onAddOrDeleteClick);
			this.btnAddOrDelete.SetActive(true);
			// The left tab shows the info block and the other tab shows the property block; the
			// two are never visible together.
			base.FindInChild<UIToggle>("right/function/left").onStateChange = delegate (bool o) {
				this.info.SetActive(o);
				this.property.SetActive(!o);
			};
			this.btn_personalZone = base.FindInChild<Button>("right/info/btn_personalZone");
			this.btn_personalZone.onClick = delegate (GameObject o) {
				ulong id = Singleton<RoleMode>.Instance.otherAttr[0].id;
				Singleton<CommunityView>.Instance.OpenView(id, false);
				// Closes the surrounding OtherInfoView so the community view replaces it.
				Singleton<OtherInfoView>.Instance.CloseView();
			};
			this.btnFlower = base.FindInChild<Button>("right/info/btn_flower");
			this.btnFlower.onClick = delegate (GameObject o) {
				ulong id = Singleton<RoleMode>.Instance.otherAttr[0].id;
				Singleton<FlowerView>.Instance.OpenView(id);
			};
			this.btnFlower.SetActive(true);
			this.avatarImg = NGUITools.AddMissingComponent<HeadSpriteIcon>(base.FindChild("right/info/RoleAvatarImg"));
			// The panel starts hidden after binding and is shown by the view's open flow.
			base.gameObject.SetActive(false);
		}

		/// <summary>
		/// Opens another panel only if its open-level check passes, optionally closing RoleView
		/// first.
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

		protected override void HandleAfterOpenView()
		{
			this.updatePanel();
		}

		/// <summary>
		/// Hides the tips popup so the next open starts without it.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			this.PropertiTips.SetActive(false);
		}

		/// <summary>
		/// Does nothing unless the view is open and otherAttr exists; only entry 0 is shown.
		/// </summary>
		public void updatePanel()
		{
			if (this.IsOpened && (Singleton<RoleMode>.Instance.otherAttr != null))
			{
				PCustomDataType.PRoleAttr otherAttr = Singleton<RoleMode>.Instance.otherAttr[0];
				this.roleVo = new BaseRoleVo();
				this.roleVo.setAttrByPBase(otherAttr.attr, true);
				this.avatarImg.SetInfo(otherAttr.id, otherAttr.job, otherAttr.customIcon, false, false);
				this.labName.text = otherAttr.name;
				// Levels above 150 are split into a tier count and a remainder. For level 320 this
				// gives 2 and 20 with two words. For an exact multiple such as 300 it shows tier 1
				// with a different word. A level of 150 or lower, including 150, is shown as is.
				if (otherAttr.level > 150)
				{
					if (otherAttr.level % 150 != 0)
					{
						this.labLvl.text = (otherAttr.level / 150) + LanguageManager.GetWord("OtherPropertyView_2200") + (otherAttr.level % 150) + LanguageManager.GetWord("OtherPropertyView_2300");
					}
					else
					{
						this.labLvl.text = ((otherAttr.level / 150) - 1) + LanguageManager.GetWord("OtherPropertyView_2400");
					}
				}
				else
				{
					this.labLvl.text = otherAttr.level + LanguageManager.GetWord("OtherPropertyView_2500");
				}
				// Camp group 1 picks one label; every other value, including 0, picks the second.
				this.labSide.text = (otherAttr.campGroup != 1) ? LanguageManager.GetWord("OtherPropertyView_2700") : LanguageManager.GetWord("OtherPropertyView_2600");
				// The camp icon is hidden for group 0, yet its sprite name is still assigned.
				NGUITools.SetActive(this.sprSide, otherAttr.campGroup != 0);
				this.sprSide.spriteName = (otherAttr.campGroup != 0) ? ((otherAttr.campGroup != 1) ? "LT_yanpai" : "LT_tangpai") : LanguageManager.GetWord("OtherPropertyView_2800");
				// An empty partner name falls back to a fixed placeholder text.
				this.labLover.text = !(otherAttr.loveName == string.Empty) ? otherAttr.loveName : "暂无";
				this.labFight.text = otherAttr.attr.fightPoint.ToString();
				this.labCharm.text = otherAttr.charm.ToString();
				// Zero achievement level shows a fallback word; otherwise the title name is looked
				// up by id in the achievement title table.
				this.labAchieve.text = (otherAttr.achieveLvl != 0) ? BaseDataMgr.instance.GetDataById<SysAchievementTitleVo>((uint) otherAttr.achieveLvl).title_name : LanguageManager.GetWord("OtherPropertyView_2900");
				if (otherAttr.medal != 0)
				{
					SysMedal serverData = BaseDataMgr.instance.GetDataById<SysMedal>((uint) otherAttr.medal);
					// The leading spaces leave room for the medal icon drawn over the start of the
					// label.
					this.labMedal.text = "        " + serverData.name;
					this.sprMedal.spriteName = serverData.mini_icon.ToString();
				}
				else
				{
					this.labMedal.text = LanguageManager.GetWord("OtherPropertyView_3000");
					this.sprMedal.spriteName = string.Empty;
				}
				this.sprFame.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
				// A fame level picks a title sprite and shows up to three stars: item0..item2 are
				// active while their index is below the record's star count. The star row's y is
				// set from star_height before the grid is repositioned.
				if (otherAttr.fameLvl != 0)
				{
					this.gridFameStar.SetActive(true);
					SysfameVo dataById = BaseDataMgr.instance.GetDataById<SysfameVo>((uint) otherAttr.fameLvl);
					this.sprFame.spriteName = dataById.res_id.ToString();
					this.sprFame.MakePixelPerfect();
					this.gridFameStar.gameObject.SetActive(true);
					for (int i = 0; i < 3; i++)
					{
						NGUITools.FindChild(this.gridFameStar.gameObject, "item" + i).SetActive(i < dataById.star);
					}
					this.gridFameStar.transform.localPosition = new UnityEngine.Vector3(0f, (float) dataById.star_height, 0f);
					this.gridFameStar.Reposition();
					this.sprFame.spriteName = dataById.res_id.ToString();
				}
				else
				{
					this.gridFameStar.SetActive(false);
					this.sprFame.spriteName = string.Empty;
				}
				this.labNone.text = (otherAttr.fameLvl != 0) ? string.Empty : LanguageManager.GetWord("OtherPropertyView_3100");
				// Ratios are stored out of 10000, so 3000 becomes a slider value of 0.3. The main
				// panel and the tips popup share each value.
				this.sliTipsIce.value = this.sliIce.value = ((float) otherAttr.attr.ratioIceFrost) / 10000f;
				this.sliTipsThunder.value = this.sliThunder.value = ((float) otherAttr.attr.ratioThunder) / 10000f;
				// Each icon is placed near the middle of its segment. Ice fills the left share,
				// thunder the right share and fire the remainder. Take ice 0.3 and thunder 0.2
				// with bgCount 345 and cutCount 2. Ice: 345*0.3/2-4 = 47.75. Thunder:
				// 345-345*0.2/2+2 = 312.5. Fire: 345*0.5/2+345*0.3-2 = 187.75.
				float x = ((this.bgCount * this.sliIce.value) / 2f) - (this.cutCount * 2);
				float num4 = (this.bgCount - ((this.bgCount * this.sliThunder.value) / 2f)) + this.cutCount;
				float num5 = ((this.bgCount * (1f - this.sliIce.value - this.sliThunder.value)) / 2f) + (this.bgCount * this.sliIce.value) - this.cutCount;
				this.sprIce.transform.localPosition = this.sprTipsIce.transform.localPosition = new UnityEngine.Vector3(x, 0f, 0f);
				this.sprFire.transform.localPosition = this.sprTipsFire.transform.localPosition = new UnityEngine.Vector3(num5, 0f, 0f);
				this.sprThunder.transform.localPosition = this.sprTipsThunder.transform.localPosition = new UnityEngine.Vector3(num4, 0f, 0f);
				// These run after roleVo is rebuilt so the attribute text, friend flag and block
				// flag match the newly shown player.
				this.ShowProperty();
				this.updateRelation();
				this.updateBlockState();
			}
		}

		/// <summary>
		/// The button is hidden when there is no player data. A blocked player leaves isFriend
		/// untouched, which is harmless because the click handler checks the block list first.
		/// </summary>
		private void updateRelation()
		{
			if ((Singleton<RoleMode>.Instance.otherAttr == null) || (Singleton<RoleMode>.Instance.otherAttr.Count <= 0))
			{
				this.btnAddOrDelete.SetActive(false);
			}
			else
			{
				this.btnAddOrDelete.SetActive(true);
				if (Singleton<ChatMode>.Instance.FindBlockListById(Singleton<RoleMode>.Instance.otherAttr[0].id) != null)
				{
				}
				else if (Singleton<FriendMode>.Instance.findFriend(Singleton<RoleMode>.Instance.otherAttr[0].id) == null)
				{
					this.isFriend = false;
				}
				else
				{
					this.isFriend = true;
				}
			}
		}

		private void updateStateLevelInfo(uint stageLevel)
		{
		}

		/// <summary>
		/// Reads entry 0 directly, so it relies on updatePanel having confirmed otherAttr is set.
		/// </summary>
		private void updateBlockState()
		{
			ulong id = Singleton<RoleMode>.Instance.otherAttr[0].id;
			this.isBlock = Singleton<ChatMode>.Instance.FindBlockListById(id) != null;
			this.ChangeFlowerBtnState(this.isBlock);
		}

		private void ChangeFlowerBtnState(bool isBlock)
		{
		}

		/// <summary>
		/// Guild id 0 means no guild: a fixed word is shown and the guild button is hidden.
		/// Otherwise the line reads name(id).
		/// </summary>
		private void ShowProperty()
		{
			if (Singleton<RoleMode>.Instance.otherAttr[0].guildId == 0L)
			{
				this.lab_fml.text = LanguageManager.GetWord("RolePropView.NoAssist");
				this.btnGuild.SetActive(false);
			}
			else
			{
				this.btnGuild.SetActive(true);
				this.lab_fml.text = Singleton<RoleMode>.Instance.otherAttr[0].guildName + "(" + Singleton<RoleMode>.Instance.otherAttr[0].guildId + ")";
			}
			// Physical roles show physical attack range and physical hurt; any other attack type
			// shows the magic versions. The remaining rows are the same for both.
			bool flag = this.roleVo.AttType == AttType.phy;
			this.lab_attr1.text = this.RoleVoAttrFormat(PropertyConst.hp) + "\n" + this.RoleVoAttrFormat(PropertyConst.mp) + "\n" + (!flag ? ColorUtils.SetTextColor(LanguageManager.GetWord("RoleView.AttrM") + "：", VoUtils.GetStringValue(this.roleVo.AttMMin) + "-" + VoUtils.GetStringValue(this.roleVo.AttMMax), "[9d7354]{0}[-]", "[5b3818]{0}[-]") : ColorUtils.SetTextColor(LanguageManager.GetWord("RoleView.AttrP") + "：", VoUtils.GetStringValue(this.roleVo.AttPMin) + "-" + VoUtils.GetStringValue(this.roleVo.AttPMax), "[9d7354]{0}[-]", "[5b3818]{0}[-]")) + "\n" + this.RoleVoAttrFormat(PropertyConst.def_p) + "\n" + this.RoleVoAttrFormat(PropertyConst.def_m) + "\n" + ((!flag ? this.RoleVoAttrFormat(PropertyConst.hurt_m) : this.RoleVoAttrFormat(PropertyConst.hurt_p)) + "\n" + this.RoleVoAttrFormat(PropertyConst.hurt_final)) + "\n" + this.RoleVoAttrFormat(PropertyConst.fatal) + "\n";
			this.lab_attr2.text = this.RoleVoAttrFormat(PropertyConst.luck) + "\n" + this.RoleVoAttrFormat(PropertyConst.hit) + "\n" + this.RoleVoAttrFormat(PropertyConst.dodge) + "\n" + this.RoleVoAttrFormat(PropertyConst.crit) + "\n" + this.RoleVoAttrFormat(PropertyConst.flex) + "\n" + this.RoleVoAttrFormat(PropertyConst.hurt_re_p) + "\n" + this.RoleVoAttrFormat(PropertyConst.hurt_re_m) + "\n" + this.RoleVoAttrFormat(PropertyConst.defFatal) + "\n";
			this.lab_element_1.text = string.Concat(new object[] { this.RoleVoAttrFormat(PropertyConst.hurt_ice_frost), "\n", this.RoleVoAttrFormat(PropertyConst.def_ice_frost), "\n", this.RoleVoAttrFormat(PropertyConst.hurt_fire_wall), "\n", this.RoleVoAttrFormat(PropertyConst.def_fire_wall), "\n", this.RoleVoAttrFormat(PropertyConst.hurt_thunder), "\n", this.RoleVoAttrFormat(PropertyConst.def_thunder) });
			this.lab_element_2.text = string.Concat(new object[] { this.RoleVoAttrFormat(PropertyConst.ratio_ice_frost), "\n", this.RoleVoAttrFormat(PropertyConst.ratio_fire_wall), "\n", this.RoleVoAttrFormat(PropertyConst.ratio_thunder) });
			// Each element ratio in the tips popup is followed by "(1+N)", where N is that
			// element's equipment count held on RoleMode.
			this.labTipsProperty.text = string.Concat(new object[] { this.RoleVoAttrFormat(PropertyConst.ratio_ice_frost), "[09C600]        (1+", Singleton<RoleMode>.Instance.OtherIceEquipNum, ")\n", this.RoleVoAttrFormat(PropertyConst.ratio_fire_wall), "[09C600]        (1+", Singleton<RoleMode>.Instance.OtherFireEquipNum, ")\n", this.RoleVoAttrFormat(PropertyConst.ratio_thunder), "[09C600]        (1+", Singleton<RoleMode>.Instance.OtherThunderEquipNum, ")" });
			this.updateStateLevelInfo(Singleton<RoleMode>.Instance.otherAttr[0].stageLevel);
		}

		/// <summary>
		/// All attribute rows go through VoUtils.RoleAttrFormat with the current roleVo and its
		/// third argument set to true.
		/// </summary>
		private string RoleVoAttrFormat(PropertyConst type)
		{
			return VoUtils.RoleAttrFormat(this.roleVo, type, true);
		}

		/// <summary>
		/// The block list is checked first, so a blocked player is unblocked rather than friended.
		/// A non-friend gets a friend request. A friend gets a confirmation dialog, and only on
		/// confirm is the delete sent and the info view closed.
		/// </summary>
		private void onAddOrDeleteClick(GameObject go)
		{
			if (Singleton<ChatMode>.Instance.FindBlockListById(Singleton<RoleMode>.Instance.otherAttr[0].id) != null)
			{
				Singleton<ChatView>.Instance.RemoveBlock(Singleton<RoleMode>.Instance.otherAttr[0].id);
			}
			else if (!this.isFriend)
			{
				Singleton<FriendControl>.Instance.SendFriendAskInfo(Singleton<RoleMode>.Instance.otherAttr[0].id);
			}
			else
			{
				ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("OtherPropertyView_1900"), Singleton<RoleMode>.Instance.otherAttr[0].name), "SELECT_ONE", delegate {
					Singleton<FriendControl>.Instance.SendDeleteFriendInfo(Singleton<RoleMode>.Instance.otherAttr[0].id);
					Singleton<OtherInfoView>.Instance.CloseView();
				}, string.Empty, null, string.Empty);
			}
		}

		/// <summary>
		/// Closes the info view and all other views before opening the flower view for the saved
		/// id, so the id is read before anything closes.
		/// </summary>
		private void OnFlowerClick(GameObject go)
		{
			ulong id = Singleton<RoleMode>.Instance.otherAttr[0].id;
			Singleton<OtherInfoView>.Instance.CloseView();
			ViewManager.CloseAllView(false, null);
			Singleton<FlowerView>.Instance.OpenView(id);
		}
	}
}
