/*
 * Drives the spellbook panel. It shows the player's level, stars, bless progress, attributes,
 * skills, equipment slots and a rotating 3D model, and lets the player advance (once or
 * repeatedly), browse neighbouring levels and equip or unequip the spellbook. Opening the view
 * asks SpellbookControl for advance info. SpellbookMode and GoodsMode then raise dataUpdated
 * codes, which DataUpdated routes to the matching refresh methods, with UpdateMountInfo rebuilding
 * the whole panel. The refresh methods share m_CurSpellbookAdvanceInfo, m_CurSpellbookAdvanceVo
 * and m_CurViewSpellbookLvl, so UpdateMountInfo must set them before the others read them.
 * Auto-advance is a loop: each advance reply re-enters OnAutoJJClick until materials run out, the
 * level changes or the player stops.
 */
using System.Runtime.CompilerServices;
using XLua;
using System.Collections.Generic;
using UnityEngine;
using com.game.utils;
using com.game.module.test;
using com.game.manager;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.consts;
using com.game.module.Role;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using com.game.vo;
using com.game.Public.Message;
using Proto;
using PCustomDataType;
using com.game.data;
using com.game.module.StormDay;
using com.game.module.SystemData;
using com.game.module.Mall;
using com.game.consts;
using com.game.module.effect;
using com.game.Public.Confirm;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace com.game.module.Spellbook
{
	/// <summary>
	/// Singleton-style view on the middle UI layer, loaded from an asset bundle and destroyed on
	/// close because isDestroy returns true.
	/// </summary>
	internal class SpellbookView : BaseView<SpellbookView>
	{

		/// <summary>
		/// Per-slot ids passed to ChoiceequipView, indexed by slot position minus one, so slots 1
		/// to 4 map to entries 0 to 3.
		/// </summary>
		private List<uint> idList = new List<uint>() { 47001, 47101, 47201, 47301 };

		public override string url
		{
			get
			{
				return "UI/Spellbook/SpellbookView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override int panelID
		{
			get
			{
				return (int)SystemOpenConst.SystemIds.Spell;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}

		private GameObject go_aptitudeTips;
		private GameObject go_growupTips;
		private Button btn_equip;
		private Button btnGotoGet;
		private Button btn_left;
		private Button btn_right;
		private Button btnaptitude;
		private Button btngrowup;
		private Button btn_FirstDay;

		private UIScrollView scrollView;
		private UIGrid grid;
		private UICenterOnChild centerOnChild;
		private SpinWithMouse modelSpin;
		private SpellbookDisplay PetModel = null;
		private GameObject modelContainer;

		private GameObject gridItemBase;
		private GameObject wingListGo;
		private GameObject noneObj;
		private GameObject desc;

		private UILabel wingjieshu;
		private UILabel zhanlivalue;
		private UIGrid attrgrid;
		private GameObject advancejl1;
		private GameObject advancejl2;
		private UILabel valuetext;
		private UILabel usetext;
		private UILabel txt;


		private UILabel talentName;

		private UISprite spr_useIcon;
		private UISlider slider;
		private UIToggle btn_Autobuy;

		private Button btn_up;
		private Button btn_upauto;
		private Button btn_stop;

		private List<ItemContainer> adjianglis = new List<ItemContainer>();

		private List<GameObject> m_SkillItems;
		private List<GameObject> m_EquipItems;
		private List<ItemContainer> m_EquipItemContainer;
		private List<UISprite> m_SkillSprite;
		private List<UISprite> m_NormalSkillSprite;
		private List<UISprite> m_NormalSkillUp;
		private List<Button> m_SkillBtns;
		private List<Button> m_NormalSkillBtns;

		private GameObject none;
		private GameObject advancejiangli;
		private GameObject advance;

		UISprite fengxian;
		private UISprite hhhd_up;
		UILabel btn_FirstDayLabel;
		UISprite btn_FirstDayIcon;
		UILabel wordtips;
		uint firstdaydiamcost = 1;

		private UIGrid starGrid;
		private UISprite[] stars;
		private UILabel[] lab_LinShis;
		/// <summary>
		/// Number of SysMountAdvance records, used as the top level: at this level the advance
		/// panel is swapped for the "none" panel and the right arrow is hidden.
		/// </summary>
		private int ADVANCE_MAX_LVL;

		private List<UILabel> m_AttrNames;
		private List<UILabel> m_AttrNum;
		private List<UISprite> m_AttrSprites;
		private List<UILabel> m_AttrAddnum;

		/// <summary>
		/// Owned level recorded at the end of each UpdateMountInfo; a later server level that
		/// differs from it means a level-up happened, which ends auto-advance and triggers a full
		/// info refresh.
		/// </summary>
		int jinjiechenggong = 0;
		/// <summary>
		/// Star count last shown, so the star effect and attribute refresh fire only when an
		/// advance reply carries a new star.
		/// </summary>
		int oldStar = 0;
		/// <summary>
		/// Either the mode's live info or, when the player owns no spellbook (server level 0), a
		/// local placeholder at level 1 star 1 so preview tables can still be looked up.
		/// </summary>
		private SpellbookAdvanceInfoMsg_125_1 m_CurSpellbookAdvanceInfo;
		private SysSpellbook m_CurSpellbookAdvanceVo;
		/// <summary>
		/// Level the player is currently browsing with the arrows; it may be one above the owned
		/// level for a preview and is reset to 0 on close.
		/// </summary>
		private uint m_CurViewSpellbookLvl = 0;

		/// <summary>
		/// True while auto-advance has not been started; OnAutoJJClick uses it to swap the buttons
		/// only on the first step, and OnStopClick sets it back.
		/// </summary>
		private bool buttonac = true;

		private bool trumpEquipTip1 = false;
		private bool trumpEquipTip2 = false;

		byte equippos = (byte)0;

		// 是否打开一键飞升界面
		private bool m_IsAtuojj = false;

		private SpellbookVo SpellbookVo;
		private string str1;
		private string str2;
		private string str3;
		private static ClickCallback gov;
		private static ClickCallback gow;

		public SpellbookView()
		{
		}

		/// <summary>
		/// Binds every widget once; the attribute lists built at the end are parallel, so row i of
		/// m_AttrNames, m_AttrNum, m_AttrSprites, m_AttrAddnum and lab_LinShis belong to the same
		/// attribute line.
		/// </summary>
		protected override void Init()
		{
			ADVANCE_MAX_LVL = BaseDataMgr.instance.GetDataListByType<SysMountAdvance>().Count;
			desc = FindChild("desc");
			
			//提示语提取
            wordtips = FindInChild<UILabel>("left/btn_FirstDay/wordtips");
            wordtips.text = string.Format(LanguageManager.GetWord("DancerAdvanceView_1400"),BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)SystemOpenConst.SystemIds.Spell).lvl);
            btn_FirstDay = FindInChild<Button>("left/btn_FirstDay");
            // Closes this panel before asking the control to grant the spellbook, so the refresh
            // from that request lands on a reopened view.
            btn_FirstDay.onClick = (GameObject o)=>{
            	CloseView();
            	Singleton<SpellbookControl>.Instance.GetSpellbook();
            };
            btn_FirstDayLabel = NGUITools.FindInChild<UILabel>(btn_FirstDay.gameObject,"label");
            btn_FirstDayIcon = NGUITools.FindInChild<UISprite>(btn_FirstDay.gameObject,"diam");
			NGUITools.FindInChild<Button>(gameObject, "btn_close").onClick = (o) => { CloseView(); };

			adjianglis = new List<ItemContainer>();

			talentName = this.FindInChild<UILabel>("left/skill/Grid/item/bg/Label");

			wingListGo = FindChild("list");

			gridItemBase = FindChild("list/ScrollView/Grid/1");
			scrollView = FindInChild<UIScrollView>("list/ScrollView");
			grid = this.FindInChild<UIGrid>("list/ScrollView/Grid");
			centerOnChild = FindInChild<UICenterOnChild>("list/ScrollView/Grid");

			modelSpin = this.FindInChild<SpinWithMouse>("left/roleBg");
			modelContainer = this.FindChild("left/modelContainer");
			btn_equip = FindInChild<Button>("left/btn_equip");
			btn_equip.label.text = LanguageManager.GetWord("SpellbookView_100");
			btn_equip.SetActive(false);
			btn_equip.onClick = onGoOutSpellbookClick;
			btn_left = FindInChild<Button>("left/btn_leftthing");
			btn_left.onClick = OnLeftClick;
			btn_right = FindInChild<Button>("left/btn_rightthing");
			btn_right.onClick = OnRightClick;
			btnaptitude = FindInChild<Button>("left/aptitude");
			btnaptitude.onClick = OnaptitudeClick;
			go_aptitudeTips = btnaptitude.gameObject.FindChild("tips");
			btngrowup = FindInChild<Button>("left/growup");
			btngrowup.onClick = OngrowupClick;
			go_growupTips = btngrowup.gameObject.FindChild("tips");

			m_SkillSprite = new List<UISprite>();
			m_NormalSkillSprite = new List<UISprite>();
			m_NormalSkillUp = new List<UISprite>();
			m_SkillBtns = new List<Button>();
			m_NormalSkillBtns = new List<Button>();

			m_SkillBtns.Add(this.FindInChild<Button>("left/skill/Grid/item"));
			m_SkillSprite.Add(this.FindInChild<UISprite>("left/skill/Grid/item/icon"));

			GameObject normalSkill = FindChild("left/normalskill/Grid");
			// One button, icon and upgrade marker per child of the grid; UpdateSkillInfo indexes
			// these lists by the server's normal-skill order, so the grid needs at least as many
			// children as the server sends skills.
			foreach (Transform item in normalSkill.transform)
			{
				m_NormalSkillBtns.Add(item.gameObject.GetComponent<Button>());
				m_NormalSkillSprite.Add(NGUITools.FindInChild<UISprite>(item.gameObject, "icon"));
				m_NormalSkillUp.Add(NGUITools.FindInChild<UISprite>(item.gameObject, "uptips"));
			}

			m_EquipItems = new List<GameObject>();
			m_EquipItems = NGUITools.GetChildren(this.FindInChild<UIGrid>("left/equip/Grid").gameObject);

			wingjieshu = this.FindInChild<UILabel>("left/name/jieshu");
			zhanlivalue = this.FindInChild<UILabel>("advanced/new/zhanlisprite/zhanli");
			zhanlivalue.text = string.Empty;
			attrgrid = this.FindInChild<UIGrid>("advanced/new/attr/Grid");
			advancejiangli = FindChild("advanced/new/advancejiangli");
			advancejl1 = FindChild("advanced/new/advancejiangli/1");
			advancejl2 = FindChild("advanced/new/advancejiangli/2");

			// Two reward slots; UpdateRewards indexes them by reward row, so a level's reward
			// table is expected to hold at most two rows.
			adjianglis.Add(advancejl1.AddMissingComponent<ItemContainer>());
			adjianglis.Add(advancejl2.AddMissingComponent<ItemContainer>());

			foreach (ItemContainer d in adjianglis)
			{
				d.initContainer();
			}
			valuetext = this.FindInChild<UILabel>("advanced/new/advance/Label");
			usetext = this.FindInChild<UILabel>("advanced/new/advance/use/Label");
			spr_useIcon = this.FindInChild<UISprite>("advanced/new/advance/use/icon");
			slider = this.FindInChild<UISlider>("advanced/new/advance/zhi");
			txt = this.FindInChild<UILabel>("advanced/new/advance/zhi/txt");
			btn_Autobuy = this.FindInChild<UIToggle>("advanced/new/advance/ckb_danxuan_gou");
			btn_Autobuy.value = false;
			btn_Autobuy.onStateChange = OnStateAuto;
			btn_up = FindInChild<Button>("advanced/new/advance/btn_up");
			btn_up.onClick = OnJJClick;
			hhhd_up = FindInChild<UISprite>("advanced/new/advance/btn_up/tips");
			btn_upauto = FindInChild<Button>("advanced/new/advance/btn_upauto");
			btn_upauto.onClick = OnAutoJJClick;
			btn_stop = FindInChild<Button>("advanced/new/advance/btn_stop");
			btn_stop.onClick = OnStopClick;
			btn_stop.SetActive(false);

			starGrid = FindInChild<UIGrid>("advanced/new/advance/stars");
			// Star sprites come from the grid's children in order; UpdateStar and UpdateGoodsInfo
			// treat index i as star i+1.
			stars = new UISprite[starGrid.transform.childCount];
			for (int i = 0; i < starGrid.transform.childCount; i++)
			{
				Transform dTransform = starGrid.transform.GetChild(i);
				stars[i] = dTransform.GetComponent<UISprite>();
			}

			none = FindChild("advanced/new/none");
			advance = FindChild("advanced/new/advance");

			fengxian = FindInChild<UISprite>("advanced/new/bg/fengexian");

			m_AttrNames = new List<UILabel>();
			m_AttrNum = new List<UILabel>();
			m_AttrSprites = new List<UISprite>();
			m_AttrAddnum = new List<UILabel>();
			// One temporary-gain label per attribute row; UpdateLinShi reads values[i] for each,
			// so the attribute table for a star must have at least this many rows.
			lab_LinShis = new UILabel[attrgrid.transform.childCount];
			for (int i = 0; i < attrgrid.transform.childCount; i++)
			{
				Transform item = attrgrid.transform.GetChild(i);
				m_AttrNames.Add(item.GetComponent<UILabel>());

				UILabel nun = NGUITools.FindInChild<UILabel>(item.gameObject, "num");
				nun.text = string.Empty;

				UISprite spr = NGUITools.FindInChild<UISprite>(item.gameObject, "Sprite");
				NGUITools.SetActive(spr, false);

				UILabel addNun = NGUITools.FindInChild<UILabel>(item.gameObject, "addnum");
				NGUITools.SetActive(addNun, false);

				m_AttrNum.Add(nun);
				m_AttrSprites.Add(spr);
				m_AttrAddnum.Add(addNun);

				lab_LinShis[i] = NGUITools.FindInChild<UILabel>(item.gameObject, "linshinum");
			}

		}

		/// <summary>
		/// Unticking auto-buy stops any running auto-advance; ticking it does nothing here.
		/// </summary>
		private void OnStateAuto(bool state)
		{
			if (!state)
			{
				OnStopClick(null);
			}
		}

		/// <summary>
		/// Refreshes the three red-dot markers; called after every full refresh and whenever bag
		/// contents change.
		/// </summary>
		private void UpdateTips()
		{

			go_aptitudeTips.SetActive(Singleton<SpellbookMode>.Instance.CheckAptitudeTips());
			go_growupTips.SetActive(Singleton<SpellbookMode>.Instance.CheckGrowupTips());
			NGUITools.SetActive(hhhd_up, UpdateUpTips());
		}
		
		/// <summary>
		/// 宝物进阶红点
		/// </summary>
		private bool UpdateUpTips()
		{
			// Only levels 1 to 5 can show the advance red dot, and both the current and the next
			// level records must exist.
			if (Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl <= 0)
				return false;
			if (Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl >= 6)
				return false;
			SysSpellbook vo = BaseDataMgr.instance.GetDataById<SysSpellbook>((uint)Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl);
			if (vo == null)
				return false;
			SysSpellbook vo1 = BaseDataMgr.instance.GetDataById<SysSpellbook>((uint)(Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl + 1));
			if (vo1 == null)
				return false;
			int[] goodsInfo = vo.goods;
			SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goodsInfo[0]);
			int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)item.id);
			// For example, goods {itemId, 5} with 7 in the bag gives 5 <= 7, so the dot shows;
			// with 4 it stays hidden.
			if (goodsInfo[1] <= itemCount)//拥有突破道具可显示红点
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Shows the waiting overlay and requests fresh advance info; the reply arrives later as
		/// UPDATE_SPELLBOOK_ADVANCE_INFO and runs UpdateMountInfo.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			Singleton<WaitingView>.Instance.OpenView(true, null);
			Singleton<SpellbookControl>.Instance.AdvanceInfo();
			desc.SetActive(Singleton<StormDayMode>.Instance.IsOpenById(10006));

			// Uses info cached from a previous open, so a maxed spellbook hides the advance panels
			// immediately instead of after the reply.
			if (m_CurSpellbookAdvanceInfo != null && m_CurSpellbookAdvanceInfo.lvl == ADVANCE_MAX_LVL)
			{
				none.SetActive(true);
				advance.SetActive(false);
				advancejiangli.SetActive(false);
			}
		}

		protected override void HandleBeforeCloseView()
		{
			// Clearing the browsed level makes the next open start from the owned level set in
			// UpdateMountInfo.
			m_CurViewSpellbookLvl = 0;
		}

		/// <summary>
		/// Both subscriptions must be removed in CancelUpdateHandler; removing with a new delegate
		/// works because C# delegate equality compares target and method.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<SpellbookMode>.Instance.dataUpdated += DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<SpellbookMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
		}

		public override void DataUpdated(object sender, int code)
		{
			if (sender == Singleton<SpellbookMode>.Instance)
			{
				if (code == SpellbookMode.UPDATE_SPELLBOOK_ADVANCE_INFO)
				{
					UpdateMountInfo();
				}
				else if (code == SpellbookMode.UPDATE_SPELLBOOK_STOPAUTO)//中断一键飞升
				{
					OnStopClick(null);
				}
				else if (code == SpellbookMode.UPDATE_SPELLBOOK_OUT)
				{
					UpdateEquipBtn();
				}
				else if (code == SpellbookMode.UPDATE_SPELLBOOK_ADVANCE)
				{
					// During auto-advance each advance reply immediately triggers the next step,
					// which is what keeps the loop running.
					if (m_IsAtuojj)
					{
						OnAutoJJClick(null);
					}
					else if (Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl != jinjiechenggong
						&& Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl != 0)
					{
						m_IsAtuojj = false;
						Singleton<SpellbookControl>.Instance.AdvanceInfo();
					}

					UpdateLinShi();
					UpdateStar(Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.star);

					// 更新信息   
					slider.value = (float)Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.bless / m_CurSpellbookAdvanceVo.bless_value[Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.star - 1];
					txt.text = Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.bless.ToString();

					if (oldStar != Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.star)
					{
						ShowStarEffect(Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.star);
						UpdateSpellbookAttr();
						oldStar = Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.star;
					}

					UpdateGoodsNum();
				}
				else if (code == SpellbookMode.UPDATE_SPELLBOOK_ADVANCE_TALENT)
				{
					Singleton<SpellbookControl>.Instance.AdvanceInfo();
				}
				else if (code == SpellbookMode.UPDATE_SPELLBOOK_ADVANCE_GET_REWARD)
				{
					UpdateMountInfo();
				}
				else if (code == SpellbookMode.UPDATE_SPELLBOOK_ADVANCE_EQUIP)
				{
					// Gives the open equipment chooser the current bag list for the slot held in
					// equippos, then refreshes attributes and slots.
					Singleton<ChoiceequipView>.Instance.pGoods = GetEquip(equippos);
					Singleton<ChoiceequipView>.Instance.Update();
					UpdateSpellbookAttr();
					UpdateEquipInfo();
				}
				else if (code == SpellbookMode.UPDATE_SPELLBOOK_ADVANCE_GROWUP)
				{
					Singleton<SpellbookControl>.Instance.AdvanceInfo();
				}
				else if (code == SpellbookMode.UPDATE_SPELLBOOK_SKILLUP)
				{
					UpdateSkillInfo();
					UpdateSpellbookAttr();
					if (Singleton<SpellbookSkillTipsView>.Instance.IsOpened)
					{
						Singleton<SpellbookSkillTipsView>.Instance.Update();
					}
				}
			}
			else if(sender == Singleton<GoodsMode>.Instance)
			{
				// Bag changes can alter material counts and red dots, so both are refreshed.
				if(code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
				{
					UpdateTips();
					UpdateGoodsNum();
				}
			}
		}

		/// <summary>
		/// 更新等级信息，星级状态     
		/// </summary>
		/// <param name="star"></param>
		private void UpdateStar(int star)
		{
			for (int i = 0; i < stars.Length; i++)
			{
				//已点亮
				if (i < star - 1)
				{
					stars[i].spriteName = "star02";
				}
				else//未点亮
				{
					stars[i].spriteName = "star01";
				}
			}
		}

		/// <summary>
		/// Plays the effect on the star that has just been lit: newStar 3 gives tempStar 2 and the
		/// effect on stars[1]; newStar 1 plays nothing.
		/// </summary>
		private void ShowStarEffect(byte newStar)
		{
			int tempStar = newStar - 1;
			if (tempStar > 0)
			{
				EffectMgr.Instance.CreateUIEffect("30063", stars[tempStar - 1].transform.position, null, true, null, false, false, true);
			}
		}

		//刷新材料个数
		private void UpdateGoodsNum()
		{
			if (m_CurSpellbookAdvanceVo != null && m_CurSpellbookAdvanceVo.goods.Length > 0)
			{
				int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)m_CurSpellbookAdvanceVo.goods[0]);
				SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)m_CurSpellbookAdvanceVo.goods[0]);
				ItemSpriteExt.SetItemIcon(spr_useIcon, item.icon);
				if (count < m_CurSpellbookAdvanceVo.goods[1])
				{
					usetext.text = ColorConst.RedText(count + "/" + m_CurSpellbookAdvanceVo.goods[1]);
				}
				else
				{
					usetext.text = ColorConst.Color1Text(count + "/" + m_CurSpellbookAdvanceVo.goods[1]);
				}
			}
		}

		/// <summary>
		/// Full rebuild. Server level 0 means no spellbook is owned: action buttons are disabled,
		/// the first-day button is shown, and a level 1 star 1 placeholder drives the preview.
		/// </summary>
		private void UpdateMountInfo()
		{
			if (Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl == 0)
			{
				btn_up.isEnabled = false;
				btn_upauto.isEnabled = false;
				btngrowup.isEnabled = false;
				btnaptitude.isEnabled = false;
				btn_FirstDay.SetActive(true);
				btn_right.SetActive(false);
				btn_equip.SetActive(false);
			}
			else
			{
				btn_up.isEnabled = true;
				btn_upauto.isEnabled = true;
				btngrowup.isEnabled = true;
				btnaptitude.isEnabled = true;
				btn_FirstDay.SetActive(false);
				btn_right.SetActive(true);
				btn_equip.SetActive(true);
			}

			if (Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl == 0)
			{
				m_CurSpellbookAdvanceInfo = new SpellbookAdvanceInfoMsg_125_1();
				m_CurSpellbookAdvanceInfo.lvl = 1;
				m_CurSpellbookAdvanceInfo.star = 1;
				m_CurViewSpellbookLvl = m_CurSpellbookAdvanceInfo.lvl;
			}
			else
			{
				m_CurSpellbookAdvanceInfo = Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo;
				m_CurViewSpellbookLvl = m_CurSpellbookAdvanceInfo.lvl;
			}
			// Must be set before UpdateRewards, UpdateGoodsInfo and UpdateGoodsNum, which all read
			// this record.
			m_CurSpellbookAdvanceVo = Singleton<SpellbookMode>.Instance.GetSpellbookAdvanceInfo(m_CurSpellbookAdvanceInfo.lvl);

			UpdateSpellbookAttr();
			UpdateRewards();

			if (m_CurSpellbookAdvanceInfo.lvl == ADVANCE_MAX_LVL)
			{
				none.SetActive(true);
				advance.SetActive(false);
				advancejiangli.SetActive(false);
			}
			else
			{
				UpdateGoodsInfo();
			}

			UpdateSkillInfo();
			UpdateAdvanceView();
			UpdateEquipInfo();
			LoadMode();
			// Recorded after the rebuild so the next advance reply can tell whether the level
			// changed.
			jinjiechenggong = m_CurSpellbookAdvanceInfo.lvl;
			UpdateTips();
		}

		/// <summary>
		/// 更新属性信息
		/// </summary>
		private void UpdateSpellbookAttr(uint ilvl = 0)
		{
			Dictionary<PropertyConst, int> attrdict = SpellbookAdvancetipsMode.AllAttr(ilvl, m_AttrNames, m_AttrNum, m_AttrAddnum);
			if (ilvl == 0)
			{
				zhanlivalue.text = GoodsConst.CalcFightPoint(attrdict, true).ToString();
			}
		}

		/// <summary>
		/// The plus markers and added values show only when the browsed level is above the owned
		/// one, i.e. on the one-level-ahead preview.
		/// </summary>
		private void UpdateAdvanceView()
		{
			SysSpellbook spellbook = Singleton<SpellbookMode>.Instance.GetSpellbookAdvanceInfo(m_CurViewSpellbookLvl);
			wingjieshu.text = ColorUtils.GetEquipColor(spellbook.color, spellbook.name);
			bool isview = m_CurViewSpellbookLvl > m_CurSpellbookAdvanceInfo.lvl;

			UpdateLinShi();
			foreach (var spr in m_AttrSprites)
			{
				NGUITools.SetActive(spr, isview);
			}

			foreach (var label in m_AttrAddnum)
			{
				NGUITools.SetActive(label, isview);
			}
		}

		/// <summary>
		/// Temporary labels show the share of the next star's gain already covered by accumulated
		/// bless; they are visible only when not previewing and bless is nonzero.
		/// </summary>
		private void UpdateLinShi()
		{
			for (int i = 0; i < lab_LinShis.Length; i++)
			{
				if (m_CurViewSpellbookLvl <= m_CurSpellbookAdvanceInfo.lvl && m_CurSpellbookAdvanceInfo.bless != 0)
				{
					NGUITools.SetActive(lab_LinShis[i], true);
				}
				else
				{
					NGUITools.SetActive(lab_LinShis[i], false);
				}
			}

			SysFightAwakeVo spellbookinfo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>((uint)m_CurSpellbookAdvanceInfo.lvl);
			float needbless = spellbookinfo.bless_value[m_CurSpellbookAdvanceInfo.star - 1];
			uint[][] values = spellbookinfo.att[m_CurSpellbookAdvanceInfo.star - 1];
			uint[][] lastvalues = null;
			// The gain is measured against the previous star: star 1 above level 1 uses the last
			// star row of the previous level, and star 1 at level 1 has no previous row, so the
			// whole value is used.
			if (m_CurSpellbookAdvanceInfo.star == 1 && m_CurSpellbookAdvanceInfo.lvl > 1)
			{
				SysFightAwakeVo lastspellbook = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>((uint)(m_CurSpellbookAdvanceInfo.lvl - 1));
				lastvalues = lastspellbook.att[lastspellbook.att.Length - 1];
			}
			else if (m_CurSpellbookAdvanceInfo.star > 1)
			{
				lastvalues = spellbookinfo.att[m_CurSpellbookAdvanceInfo.star - 2];
			}

			if (lastvalues != null)
			{
				for (int i = 0; i < lab_LinShis.Length; i++)
				{
					// For example, bless 50 of 200 needed, row value 1000 against a previous 600,
					// gives 0.25 × 400 = 100 shown.
					lab_LinShis[i].text = string.Format(LanguageManager.GetWord("WingView_900"), (uint)(m_CurSpellbookAdvanceInfo.bless / needbless * (values[i][1] - lastvalues[i][1])));
				}
			}
			else
			{
				for (int i = 0; i < lab_LinShis.Length; i++)
				{
					lab_LinShis[i].text = string.Format(LanguageManager.GetWord("WingView_900"), (uint)(m_CurSpellbookAdvanceInfo.bless / needbless * values[i][1]));
				}
			}
		}

		private void UpdateRewards()
		{
			// Each reward row is {itemId, count}; the count is written straight onto the slot
			// label.
			int[][] rewards = m_CurSpellbookAdvanceVo.rewards;
			for (int i = 0; i < rewards.Length; i++)
			{
				int[] data = rewards[i];
				ItemContainer dAdvanceitemcontainer = adjianglis[i];
				dAdvanceitemcontainer.setGoods((uint)data[0], 0, true);
				dAdvanceitemcontainer.labelNumber.text = data[1].ToString();
				dAdvanceitemcontainer.SetBind(0);
				dAdvanceitemcontainer.updateGoodsSprite(true);
			}
		}

		private void UpdateSkillInfo()
		{
			{
				m_SkillSprite[0].atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
				if (m_CurSpellbookAdvanceInfo.talentSkill == 0)
				{
					// A zero talent skill is replaced with this fixed id before it is used as the
					// button name.
					m_CurSpellbookAdvanceInfo.talentSkill = 60900;
				}
				// The talent icon and name follow the browsed level, not the owned one, so the
				// arrows change them.
				SysSpellbook bo = BaseDataMgr.instance.GetDataById<SysSpellbook>(m_CurViewSpellbookLvl);
				m_SkillSprite[0].spriteName = BaseDataMgr.instance.GetSysSkillBaseVo(bo.talent_skill).icon.ToString();
				talentName.text = BaseDataMgr.instance.GetSysSkillBaseVo(bo.talent_skill).name;
				m_SkillBtns[0].name = m_CurSpellbookAdvanceInfo.talentSkill.ToString();
				m_SkillBtns[0].onClick = delegate (GameObject go)
				{
					Singleton<TrumpSkillTipsView>.Instance.OpenView(bo.talent_skill, true);
				};
			}

			for (int i = 0; i < m_CurSpellbookAdvanceInfo.normalSkills.Count; i++)
			{
				// kv is declared inside the loop, so each button's closure keeps its own skill
				// pair instead of the last one.
				PKeyValue kv = m_CurSpellbookAdvanceInfo.normalSkills[i];
				SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(kv.val);
				UISprite sprite = m_NormalSkillSprite[i];
				// The upgrade marker shows when the skill has an upgrade cost and the bag holds at
				// least goods_need[1] of item goods_need[0].
				NGUITools.SetActive(m_NormalSkillUp[i], (vo != null && vo.goods_need.Length > 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)vo.goods_need[0]) >= vo.goods_need[1]));
				sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
				sprite.spriteName = vo.icon.ToString();
				sprite.IsGray = vo.skill_lvl == 0;
				m_NormalSkillBtns[i].name = i.ToString();
				m_NormalSkillBtns[i].onClick = delegate (GameObject go)
				{
					Singleton<SpellbookSkillTipsView>.Instance.OpenView(kv.val, kv.key);
				};
			}
		}


		/// <summary>
		/// Reports the two equipment hint flags, which keep whatever UpdateEquipInfo last wrote.
		/// </summary>
		public bool SpellbookEquipTip()
		{
			if (trumpEquipTip1 || trumpEquipTip2)
			{
				return true;
			}
			else
			{
				return false;
			}


		}
		/// <summary>
		/// Slots are 1-based positions (slot i holds pos i+1); if several equipped items share a
		/// position, the last match in the list wins.
		/// </summary>
		private void UpdateEquipInfo()
		{
			List<PGoods> pgoods = Singleton<SpellbookMode>.Instance.SpellbookEquipList;

			for (int i = 0; i < m_EquipItems.Count; i++)
			{
				PGoods good = null;
				for (int j = 0; j < pgoods.Count; j++)
				{
					if ((i + 1) == pgoods[j].pos)
					{
						good = pgoods[j];
					}
				}

				ItemContainer itemitem = m_EquipItems[i].AddMissingComponent<ItemContainer>().initContainer();
				if (null != good)
				{
					itemitem.setGoods(good.goodsId, 0u);
					itemitem.GoodsInfo = good;
					// Filled slot: the hint shows when the bag holds a stronger piece for this
					// position that the current level can wear.
					trumpEquipTip1 = trumpEquipCompare((byte)(i + 1), good);
					itemitem.gameObject.FindChild("melmeza").SetActive(trumpEquipTip1);
				}
				else
				{
					itemitem.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0u);
					// Empty slot: no hint without a spellbook; otherwise the hint shows when any
					// piece for this position is wearable.
					if (Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo == null || (Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl == 0))
					{
						itemitem.gameObject.FindChild("melmeza").SetActive(false);
					}
					else
					{
						trumpEquipTip2 = trumpEquipInGoods((byte)(i + 1));
						itemitem.gameObject.FindChild("melmeza").SetActive(trumpEquipTip2);
					}
				}

				itemitem.setTipsActive(false);
				itemitem.SetBind(0);
				itemitem.updateGoodsSprite(true);
				// The slot object is named by its position so OnEquipClick can parse it back.
				itemitem.gameObject.name = (i + 1).ToString();

				itemitem.onClick = OnEquipClick;
			}

		}

		/// <summary>
		/// True as soon as one bag piece for the position has a required level at or below the
		/// owned level; an empty list gives false.
		/// </summary>
		private bool trumpEquipInGoods(byte pos)
		{
			List<PGoods> eqList = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.SpellbookEquip, pos);
			if (eqList.Count == 0)
			{
				return false;
			}
			else
			{
				for (int i = 0; i < eqList.Count; i++)
				{
					if (BaseDataMgr.instance.GetDataById<SysEquipVo>(eqList[i].goodsId).lvl <= m_CurSpellbookAdvanceInfo.lvl)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True if any bag piece for the position scores higher than the equipped one under getAtt
		/// and is wearable at the owned level.
		/// </summary>
		private bool trumpEquipCompare(byte pos, PGoods pg)
		{
			List<PGoods> eqList = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.SpellbookEquip, pos);
			if (eqList.Count != 0)
			{
				for (int i = 0; i < eqList.Count; i++)
				{
					if (getAtt(eqList[i]) > getAtt(pg) && BaseDataMgr.instance.GetDataById<SysEquipVo>(eqList[i].goodsId).lvl <= m_CurSpellbookAdvanceInfo.lvl)
					{
						return true;
					}
				}
			}
			return false;

		}

		/// <summary>
		/// Scores a piece by its first nonzero stat among hp, def_m and def_p, otherwise by
		/// extra_attr[0][2], then adds 20% per star: 100 with 2 stars gives 100 + 100 × 0.2 × 2 =
		/// 140.
		/// </summary>
		private double getAtt(PGoods goods)
		{
			double score = 0;
			SysEquipVo vo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
			if (vo != null)
			{
				if (vo.hp != 0)
				{
					score = vo.hp;
				}
				else if (vo.def_m != 0)
				{
					score = vo.def_m;
				}
				else if (vo.def_p != 0)
				{
					score = vo.def_p;
				}
				else
				{
					score = vo.extra_attr[0][2];
				}
			}

			if (goods.star >= 1)
			{
				score = score + (score * 0.2 * goods.star);
			}
			return score;
		}

		private void OnEquipClick(GameObject obj)
		{
			if (Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo == null || (Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl == 0))
				return;
			// The slot name holds the position; for example "2" opens the chooser for position 2
			// with idList[1].
			Singleton<ChoiceequipView>.Instance.OpenView((byte.Parse(obj.name)), AdvancetipsView.Tipstype.Spellbook, idList[byte.Parse(obj.name) - 1]);
		}

		/// <summary>
		/// Shows level_2 − 1 stars at 30 px spacing: level_2 of 10 shows 9 stars, and Reposition
		/// re-lays out the grid after hidden ones are skipped.
		/// </summary>
		private void UpdateGoodsInfo()
		{
			starGrid.cellWidth = 30;
			for (int i = 0; i < stars.Length; i++)
			{
				NGUITools.SetActive(stars[i], i < m_CurSpellbookAdvanceVo.level_2 - 1);
			}

			starGrid.Reposition();

			// With zero bless, the status text depends on whether this level's bless is cleared;
			// when bless is nonzero the text is left to the countdown in Update.
			if (m_CurSpellbookAdvanceVo.clear && m_CurSpellbookAdvanceInfo.bless == 0)
			{
				valuetext.text = string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("WingView_1600"));
			}
			else if (m_CurSpellbookAdvanceInfo.bless == 0)
			{
				valuetext.text = string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("WingView_1700"));
			}

			UpdateStar(m_CurSpellbookAdvanceInfo.star);

			// 更新信息
			slider.value = (float)m_CurSpellbookAdvanceInfo.bless / m_CurSpellbookAdvanceVo.bless_value[m_CurSpellbookAdvanceInfo.star - 1];
			txt.text = m_CurSpellbookAdvanceInfo.bless.ToString();
			UpdateGoodsNum();
		}

		/// <summary>
		/// A null obj marks a call from code rather than a button press; in that case a shortage
		/// without auto-buy just stops instead of opening the item guide.
		/// </summary>
		private void OnJJClick(GameObject obj)
		{
			int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)m_CurSpellbookAdvanceVo.goods[0]);

			//材料不足
			if (obj != null && count < m_CurSpellbookAdvanceVo.goods[1] && !this.btn_Autobuy.value)
			{
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)m_CurSpellbookAdvanceVo.goods[0]);
			}
			else
			{

				//材料不足，自动购买
				if (count < m_CurSpellbookAdvanceVo.goods[1])
				{
					if (btn_Autobuy.value)
					{
						// Shortage with auto-buy ticked asks the player to confirm; confirming
						// sends an advance flagged for auto-buy, cancelling stops auto mode.
						this.ShowAutoBuyView((uint)this.m_CurSpellbookAdvanceVo.goods[0], "SPELLBOOK_ADVANCED", true, () =>
						{
							Singleton<SpellbookControl>.Instance.Advance(true);

						}, () =>
						{
							OnStopClick(null);
						});
					}
					else
					{
						OnStopClick(null);
					}
				}
				else
				{
					Singleton<SpellbookControl>.Instance.Advance();
				}
			}
		}

		/// <summary>
		/// The first call enters auto mode and swaps the buttons; later calls come from DataUpdated
		/// on each advance reply and skip this block because buttonac is then false.
		/// </summary>
		private void OnAutoJJClick(GameObject obj)
		{
			if (buttonac)
			{
				m_IsAtuojj = true;
				UpdateButton();
				buttonac = false;
			}
			int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)m_CurSpellbookAdvanceVo.goods[0]);

			// A changed, nonzero level means the last step levelled up, so the loop ends and full
			// info is requested instead of advancing again.
			if (Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl != jinjiechenggong && Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl != 0)
			{
				m_IsAtuojj = false;
				Singleton<SpellbookControl>.Instance.AdvanceInfo();
				return;
			}

			//材料不足
			if (count < m_CurSpellbookAdvanceVo.goods[1])
			{
				if (btn_Autobuy.value)
				{
					this.ShowAutoBuyView((uint)this.m_CurSpellbookAdvanceVo.goods[0], "SPELLBOOK_ADVANCED", true, () =>
					{
						Singleton<SpellbookControl>.Instance.Advance(true);

					}, () =>
					{
						OnStopClick(null);
					});
				}
				else
				{
					OnStopClick(null);//中断一键飞升
					Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)m_CurSpellbookAdvanceVo.goods[0]);
				}
			}
			else
			{
				Singleton<SpellbookControl>.Instance.Advance();
			}
		}

		/// <summary>
		/// The price is looked up first in the ZSSC mall and then in the normal mall; the
		/// useBindDiamond argument is replaced by whether the player holds any bound diamonds,
		/// which picks the message key.
		/// </summary>
		private void ShowAutoBuyView(uint itemId, string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null)
		{
			string itemName = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name;
			//获取钻石
			PLimitGoods goodVo = Singleton<MallMode>.Instance.GetPLimitgoods((int)Mall.MallType.ZSSC, itemId);
			//获取绑钻
			if (goodVo == null)
				goodVo = Singleton<MallMode>.Instance.GetPLimitgoods((int)Mall.MallType.MALL, itemId);
			useBindDiamond = MeVo.instance.bindingDiamond != 0;
			string msg = null;
			if (useBindDiamond)
			{
				msg = string.Format(LanguageManager.GetWord("MallMode_300"), itemName, goodVo.price);
			}
			else
			{
				msg = string.Format(LanguageManager.GetWord("MallMode_200"), itemName, goodVo.price);
			}
			ConfirmMgr.Instance.ShowSelectOneAlert2(msg, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
		}

		/// <summary>
		/// Leaves auto mode and re-enables it for the next start; it also runs on close, when the
		/// auto-buy box is unticked, and when the mode reports an interruption.
		/// </summary>
		public void OnStopClick(GameObject obj)
		{
			m_IsAtuojj = false;
			UpdateButton();
			buttonac = true;
		}

		private void UpdateButton()
		{
			// Unity's overloaded bool test also skips destroyed objects, so a late reply after the
			// view is torn down does nothing.
			if (!gameObject || !btn_stop)
			{
				return;
			}
			btn_stop.SetActive(m_IsAtuojj);
			btn_up.SetActive(!m_IsAtuojj);
			btn_upauto.SetActive(!m_IsAtuojj);
		}

		/// <summary>
		/// If the browsed level is the active spellbook, activating 0 unequips it and the local
		/// copy is cleared; otherwise the browsed level is activated.
		/// </summary>
		private void onGoOutSpellbookClick(GameObject go)
		{

			if (MeVo.instance.spellbookVo != null && m_CurViewSpellbookLvl == MeVo.instance.spellbookVo.m_Lvl)
			{
				Singleton<SpellbookControl>.Instance.Active(0);
				MeVo.instance.spellbookVo = null;
			}
			else
			{
				Singleton<SpellbookControl>.Instance.Active(m_CurViewSpellbookLvl);
			}
		}

		/// <summary>
		/// Clamps the browsed level to 1 through owned + 1 and hides the arrow at each bound: owned
		/// level 3 browsed at 5 becomes 4, with the right arrow hidden.
		/// </summary>
		private void LoadMode()
		{
			btn_right.SetActive(true);
			btn_left.SetActive(true);

			if (m_CurViewSpellbookLvl <= 1)
			{
				m_CurViewSpellbookLvl = 1;
				btn_left.SetActive(false);
			}
			else
			{
				if (m_CurViewSpellbookLvl == ADVANCE_MAX_LVL)
				{
					btn_right.SetActive(false);
				}
				else if (m_CurViewSpellbookLvl >= m_CurSpellbookAdvanceInfo.lvl + 1)
				{
					m_CurViewSpellbookLvl = m_CurSpellbookAdvanceInfo.lvl + 1u;
					btn_right.SetActive(false);
				}
			}

			// The model is rebuilt only when no model is loaded or it shows another level; without
			// an advance record the old model is still removed, but no new one is created.
			if (SpellbookVo == null || SpellbookVo.SpellbookInfo == null || SpellbookVo.SpellbookInfo.level != m_CurViewSpellbookLvl)
			{
				DestoryModel();
				if (m_CurSpellbookAdvanceVo == null)
				{
					return;
				}

				SpellbookVo = new SpellbookVo();
				SpellbookVo.m_Lvl = m_CurViewSpellbookLvl;
				// Creation is asynchronous; the model is placed in LoadModeCallBack when it
				// finishes loading.
				SpellbookVo.ModelLoadCallBack += LoadModeCallBack;
				PetModel = DisplayCreater.CreateSpellbook(SpellbookVo, false, 10405);
			}

			UpdateEquipBtn();
		}

		/// <summary>
		/// Unsubscribes itself, and disposes the model if the view closed while it was loading, so
		/// no stray model remains.
		/// </summary>
		private void LoadModeCallBack(BaseDisplay go)
		{
			if (gameObject == null)
			{
				return;
			}
			PetModel = null;
			PetModel = (SpellbookDisplay)go;
			go.GetVo().ModelLoadCallBack -= LoadModeCallBack;
			if(!IsOpened && go != null)
			{
				DestoryModel();
				return;
			}
			modelSpin.target = PetModel.GoBase.transform;
			modelSpin.speed = 3;
			SetModel();
		}

		/// <summary>
		/// Parents the model under the container at the origin, turns it to the configured y angle,
		/// scales it uniformly by model_radio, moves it to the "Mode" layer, disables its collider
		/// and plays "show" when the clip exists.
		/// </summary>
		private void SetModel()
		{
			if (PetModel != null && PetModel.GoBase != null)
			{
				modelSpin.target = PetModel.GoBase.transform.GetChild(0);
				modelSpin.speed = 3;
				PetModel.GoBase.transform.parent = modelContainer.transform;
				int defaultheight = 0;
				PetModel.GoBase.transform.localPosition = new Vector3(0, defaultheight, 0);
				float show_angle = SpellbookVo.SpellbookInfo != null ? SpellbookVo.SpellbookInfo.show_angle : SpellbookVo.SpellbookInfo.show_angle;
				PetModel.GoBase.transform.localRotation = Quaternion.Euler(PetModel.GoBase.transform.localRotation.x, show_angle, PetModel.GoBase.transform.localRotation.z);
				float radio = (float)SpellbookVo.SpellbookInfo.model_radio;
				PetModel.GoBase.transform.localScale = new Vector3(radio, radio, radio);
				PetModel.GoBase.SetLayer(LayerMask.NameToLayer("Mode"));
				PetModel.BoxCollider.enabled = false;
				Animation ani = PetModel.GoBase.GetComponentInChildren<Animation>();
				foreach (AnimationState item in ani)
				{
					if (item.name == "show")
					{
						ani.Play("show");
					}
				}

			}
		}

		//宝物装备按钮
		private void UpdateEquipBtn()
		{
			if (PetModel == null || PetModel.GetVo() == null || m_CurSpellbookAdvanceVo == null)
			{
				return;
			}
			if (Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl == 0)
			{
				btn_equip.SetActive(false);
				return;
			}

			if (MeVo.instance.spellbookVo != null && m_CurViewSpellbookLvl == MeVo.instance.spellbookVo.m_Lvl)
			{
				btn_equip.label.text = LanguageManager.GetWord("SpellbookView_200");
			}
			else
			{
				btn_equip.label.text = LanguageManager.GetWord("SpellbookView_300");
			}
			if (m_CurViewSpellbookLvl > m_CurSpellbookAdvanceVo.level)
			{
				btn_equip.SetActive(false);
			}
			else
			{
				btn_equip.SetActive(true);
			}
		}

		public void DestoryModel()
		{
			if (PetModel != null)
			{
				PetModel.Dispose();
				PetModel = null;
			}
		}

		/// <summary>
		/// Stops auto-advance and hides the preview markers before the base close.
		/// </summary>
		public override void CloseView()
		{
			OnStopClick(null);

			foreach (var spr in m_AttrSprites)
			{
				NGUITools.SetActive(spr, false);
			}

			foreach (var label in m_AttrAddnum)
			{
				NGUITools.SetActive(label, false);
			}

			base.CloseView();
		}

		/// <summary>
		/// If this level's bless is cleared and some has built up, a tip view opens with current
		/// and needed bless and the expiry time before the view is cleared.
		/// </summary>
		public override void Clear()
		{
			DestoryModel();
			if (m_CurSpellbookAdvanceVo != null && m_CurSpellbookAdvanceVo.clear && m_CurSpellbookAdvanceInfo.bless != 0)
			{
				Singleton<AdvancewishvaluetipsView>.Instance.OpenView((int)m_CurSpellbookAdvanceInfo.bless, m_CurSpellbookAdvanceVo.bless_value[m_CurSpellbookAdvanceInfo.star - 1], m_CurSpellbookAdvanceInfo.blessExpire, AdvancetipsView.Tipstype.Spellbook);
			}
			base.Clear();
		}

		private void OnLeftClick(GameObject obj)
		{
			// The browsed level is unsigned; moving left from 1 gives 0, which is clamped back to
			// 1.
			m_CurViewSpellbookLvl--;
			if (m_CurViewSpellbookLvl <= 1)
			{
				m_CurViewSpellbookLvl = 1;
			}

			UpdateSpellbookAttr();
			UpdateAdvanceView();
			UpdateSkillInfo();
			LoadMode();
		}

		private void OnRightClick(GameObject obj)
		{
			m_CurViewSpellbookLvl++;
			// Past the owned level, the view stops at owned + 1 and fills the attribute labels for
			// that preview level.
			if (m_CurViewSpellbookLvl >= m_CurSpellbookAdvanceInfo.lvl + 1)
			{
				m_CurViewSpellbookLvl = m_CurSpellbookAdvanceInfo.lvl + 1u;
				UpdateSpellbookAttr(m_CurViewSpellbookLvl);
			}

			UpdateAdvanceView();
			UpdateSkillInfo();
			LoadMode();

		}

		private float lastUpdateDownCountTime = -1f;
		/// <summary>
		/// Runs at most once a second. The first block ticks the bless countdown; the second
		/// refreshes the first-day button's cost or free label. Both share lastUpdateDownCountTime,
		/// so on a tick where the countdown ran, the second block waits until the next second.
		/// </summary>
		public override void Update()
		{
			if (m_CurSpellbookAdvanceVo != null && m_CurSpellbookAdvanceVo.clear && Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo != null && Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.bless != 0 && Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.blessExpire >= ServerTime.Instance.Timestamp)
			{

				if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1f && valuetext != null)
				{

					valuetext.text = GetDownCountStr();
					lastUpdateDownCountTime = Time.realtimeSinceStartup;
				}
			}
			if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1f)
            {
                lastUpdateDownCountTime = Time.realtimeSinceStartup;
                if (!Singleton<SpellbookMode>.Instance.isFree)
                {
                	NGUITools.SetActive(btn_FirstDayIcon,true);
                	btn_FirstDayLabel.text = string.Format(LanguageManager.GetWord("ShenBingView_1600"),firstdaydiamcost);
                }
                else
                {
                	NGUITools.SetActive(wordtips,false);
                	NGUITools.SetActive(btn_FirstDayIcon,false);
                	btn_FirstDayLabel.text = LanguageManager.GetWord("ShenBingView_1700");
                }
            }
			base.Update();
		}

		/// <summary>
		/// Seconds left until the bless expires: more than a day, or none left (negatives count as
		/// 0), shows the cleared or kept status text; otherwise the time is shown as hh:mm:ss, for
		/// example 3725 seconds as 01:02:05.
		/// </summary>
		public string GetDownCountStr()
		{
			int totalSecond = (int)Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.blessExpire - ServerTime.Instance.Timestamp;

			if (totalSecond > 3600 * 24)
			{
				if (m_CurSpellbookAdvanceVo.clear)
				{

					return string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("WingView_1600"));
				}
				else if (!m_CurSpellbookAdvanceVo.clear)
				{

					return string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("WingView_1700"));
				}

			}

			if (totalSecond < 0)
			{
				totalSecond = 0;
			}
			string str = TimeUtil.GetTimeHhmmss(totalSecond);
			if (totalSecond == 0)
			{
				if (m_CurSpellbookAdvanceVo.clear)
				{

					return string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("WingView_1600"));
				}
				else if (!m_CurSpellbookAdvanceVo.clear)
				{

					return string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("WingView_1700"));
				}
			}

			return string.Format(LanguageManager.GetWord("WingView_2000"), str);
		}

		private void OnaptitudeClick(GameObject obj)
		{
			Singleton<MountTalentTipsView>.Instance.OpenView(m_CurSpellbookAdvanceVo.aptitude_max, AdvancetipsView.Tipstype.Spellbook);
		}

		private void OngrowupClick(GameObject obj)
		{
			// Passes the level's growth cap and its first aptitude cap to the growth tips view.
			Singleton<MountGrowupTipsView>.Instance.OpenView(m_CurSpellbookAdvanceVo.grow_max, m_CurSpellbookAdvanceVo.aptitude_max[0], AdvancetipsView.Tipstype.Spellbook);
		}

		/// <summary>
		/// Bag equipment of the spellbook type for one position, as used by the equipment chooser.
		/// </summary>
		public List<PGoods> GetEquip(byte pos)
		{
			return Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.SpellbookEquip, pos);
		}
	}
}
