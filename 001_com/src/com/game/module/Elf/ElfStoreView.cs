/*
 * Drives the elf collection panel. It shows a filtered, sorted scroll list of owned elves and
 * collectible soul entries, and a detail area for the selected entry with level-up, star-up and
 * soul-slot tabs plus a 3D model. Init wires the buttons and toggles once. Opening the view runs
 * InitPage to fill the list through UpdateInfo, and picking an entry sets m_CurSelectID and
 * m_CurSelectElfID before UpdateElfInfo redraws the details. Button handlers only send requests
 * through ElfControl; the screen changes when ElfMode or GoodsMode raise dataUpdated and
 * DataUpdated reruns UpdateInfo and/or UpdateElfInfo for that code. Auto level-up is a loop: each
 * level update sends the next request while atuojj stays set.
 */
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.consts;
using com.game.module.fight.vo;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.fight.arpg;
using com.game.module.test;
using com.game.Public;
using com.game.Public.Confirm;
using com.game.Public.Hud;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.sound;
using com.game.start;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.Team;
using Com.Game.Module.Waiting;
using PCustomDataType;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using XLua;

namespace Com.Game.Module.Elf
{
	/// <summary>
	/// isDestroy is false, so the instance and its fields (filter, selection, auto flag) survive
	/// between a close and the next open.
	/// </summary>
	internal class ElfStoreView : BaseView<ElfStoreView>
	{
		private UIGrid m_StoreGrid;

		private GameObject m_ElfItemObj;

		private GameObject m_PageGrid;

		private ElfStoreScroll m_Scroll;

		private UILabel lab_name;

		private UILabel lab_qlty;

		private UILabel lab_elflvl;

		private UILabel lab_power;

		private UILabel lab_lvl;

		private UISprite spr_type;

		private UIGrid m_StarGrid;

		private GameObject m_ModelContainer;

		private GameObject ModelContainerBg;

		/// <summary>
		/// 0 keeps every elf; any other value keeps only elves whose SysElfVo.qlty equals it. It is
		/// read from the name of the filter toggle that was switched on.
		/// </summary>
		private int m_Curfilter;

		private TweenPosition Twe_Position;

		private Button btn_Left;

		private Button btn_right;

		private List<ItemContainer> m_EquipIC;

		private UISlider sli_lvl;

		private UISlider sli_num;

		private UILabel lab_num;

		private UILabel lab_skillname;

		private UILabel lab_skilltxt;

		private UISprite spr_skillicon;

		private UISprite spr_upStarMaterial;

		private GameObject m_none;

		private UILabel lab_arr;

		private UILabel lab_upStarArr;

		private UILabel upLvlMaterial;

		private UILabel upStarMaterial;

		private UILabel lab_InfoAttrSliLvl;

		/// <summary>
		/// Maps a soul-slot index to its slot widget and is rebuilt per selection in UpdateElfInfo.
		/// Quality 3 uses keys 0-3 on item0, item2, item4 and item6; quality 4 uses keys 0-7 on
		/// item0 to item7.
		/// </summary>
		private Dictionary<uint, ElfItem> m_fulin = new Dictionary<uint, ElfItem>();

		/// <summary>
		/// One-entry payload (key 100150, val 1) built in Init and reused unchanged for every
		/// level-up request, manual or automatic.
		/// </summary>
		private List<PKeyValue> sendList = new List<PKeyValue>();

		/// <summary>
		/// Indices of unlocked but empty soul slots of the selected elf, refilled by UpdateElfInfo
		/// and consumed by the fill button and the slot upgrade view.
		/// </summary>
		private List<uint> elfPos = new List<uint>();

		/// <summary>
		/// Indices of slots at or past the elf's soulNum, which show the lock marker.
		/// </summary>
		private List<uint> gridPos = new List<uint>();

		private GameObject lvl;

		private GameObject star;

		private GameObject fulin;

		private GameObject fulinItems;

		private UIToggle tog_lvl;

		private UIToggle tog_star;

		private UIToggle tog_fulin;

		private Button btn_Infofulin;

		private Button btn_remove;

		private Button btn_InfoUpStar;

		private Button btn_InfoUpLvl;

		private Button btn_AutoUpLvl;

		private Button btn_cancelUpLvl;

		private Button btn_unreal;

		private List<uint> m_SelectList = new List<uint>();

		private List<PElf> elfList = new List<PElf>();

		/// <summary>
		/// Shared request buffer for Send_110_16; every handler that uses it clears it first.
		/// </summary>
		private List<PKeyValue> list = new List<PKeyValue>();

		private Button btn_hecheng;

		private Button btn_skill;

		private GameObject m_suipian;

		private GameObject m_skill;

		private GameObject Lvlhhhd;

		private GameObject Starhhhd;

		private GameObject FuLinhhhd;

		private UISprite spr_useIcon;

		private GameObject FullLvl;

		private GameObject FullStar;

		private List<int> count = new List<int>();

		/// <summary>
		/// True while auto level-up runs; an UPDATE_ELF_LVL notification then sends the next
		/// request. OnStopClick clears it on filter change, new selection, reaching the cap and
		/// close.
		/// </summary>
		private bool atuojj;

		private bool buttonac = true;

		private UIToggle m_toggle;

		private int m_PageMax = 1;

		private int m_CurPage;

		private const int PageItemMax = 20;

		private List<PElf> m_list;

		private List<KeyValuePair<SysElfVo, int>> m_SoulList;

		/// <summary>
		/// Instance id of the selected owned elf. 0 marks an unowned soul entry, which sends
		/// UpdateElfInfo down its fragment branch.
		/// </summary>
		private uint m_CurSelectID;

		/// <summary>
		/// Config id of the selected elf, set for both owned and soul entries and used to look up
		/// SysElfVo.
		/// </summary>
		private uint m_CurSelectElfID;

		private PElf m_CurSelectPElfVo;

		private SysElfVo m_CurSelectElfVo;

		private SysSkillBaseVo m_CurSelectSkillVo;

		private ElfItem m_CurSelect;

		private uint m_CurPos;

		/// <summary>
		/// Model currently on screen; LoadModel keeps it when its elf id matches the selection,
		/// otherwise disposes and replaces it.
		/// </summary>
		private ElfNDisplay m_elfNDisplay;

		private bool initPage;

		/// <summary>
		/// Also handed to RulesView by the rule button, so the help shown belongs to this panel.
		/// </summary>
		public override int panelID
		{
			get
			{
				return 308;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return false;
			}
		}

		protected override void Init()
		{
			this.FindInChild<Button>("rule").onClick = delegate(GameObject o)
			{
				RulesView.instance.ShowWindow(panelID, null);
			};
			// Tip markers on the three tabs, switched by Updatehhhd together with the markers on
			// the matching action buttons.
			Lvlhhhd = base.FindChild("body/function/tog_lvl/tips");
			Starhhhd = base.FindChild("body/function/tog_star/tips");
			FuLinhhhd = base.FindChild("body/function/tog_fulin/tips");
			tog_lvl = this.FindInChild<UIToggle>("body/function/tog_lvl");
			tog_star = this.FindInChild<UIToggle>("body/function/tog_star");
			tog_fulin = this.FindInChild<UIToggle>("body/function/tog_fulin");
			tog_fulin.onStateChange = OnTogStateChange;
			tog_star.onStateChange = OnTogStateChange;
			tog_lvl.onStateChange = OnTogStateChange;
			lvl = base.FindChild("body/lvl");
			lab_arr = this.FindInChild<UILabel>("body/lvl/arr");
			lab_InfoAttrSliLvl = this.FindInChild<UILabel>("body/lvl/sli_lvl/lab_num");
			sli_lvl = this.FindInChild<UISlider>("body/lvl/sli_lvl");
			upLvlMaterial = this.FindInChild<UILabel>("body/lvl/material");
			spr_useIcon = this.FindInChild<UISprite>("body/lvl/material/Sprite");
			star = base.FindChild("body/star");
			lab_upStarArr = this.FindInChild<UILabel>("body/star/arr");
			upStarMaterial = this.FindInChild<UILabel>("body/star/material");
			spr_upStarMaterial = upStarMaterial.gameObject.FindInChild<UISprite>("Sprite");
			fulin = base.FindChild("body/fulin");
			fulinItems = fulin.FindChild("items");
			// The single entry is filled here once, so the level-up handlers can send sendList
			// without rebuilding it.
			sendList.Add(new PKeyValue());
			sendList[0].key = 100150u;
			sendList[0].val = 1u;
			m_none = base.FindChild("body/none");
			m_none.SetActive(value: false);
			FullLvl = base.FindChild("body/lvl/full");
			FullStar = base.FindChild("body/star/full");
			btn_InfoUpStar = this.FindInChild<Button>("body/star/btn_star");
			btn_InfoUpStar.onClick = delegate
			{
				// Star 6 is the top; only below it is the add_star row read, which keeps the index
				// star - 1 within the configured rows.
				if (m_CurSelectPElfVo.star >= 6)
				{
					MessageManager.Show("ElfStoreView_400", MessageManager.ShowType.NORMAL);
				}
				else if (m_CurSelectPElfVo.star < 6)
				{
					// add_star is indexed by current star minus one, and each row is [goods id,
					// required count]. At star 2, row 1 is checked; if the bag holds fewer of
					// row[0] than row[1], the get-goods guide opens instead of sending.
					if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(m_CurSelectElfVo.add_star[m_CurSelectPElfVo.star - 1][0]) >= m_CurSelectElfVo.add_star[m_CurSelectPElfVo.star - 1][1])
					{
						Singleton<ElfControl>.Instance.Send_110_5(m_CurSelectPElfVo.id);
					}
					else
					{
						Singleton<GoodsGuideToGetView>.Instance.OpenTheView(m_CurSelectElfVo.add_star[m_CurSelectPElfVo.star - 1][0]);
					}
				}
			};
			btn_InfoUpLvl = this.FindInChild<Button>("body/lvl/btn_lvl");
			btn_InfoUpLvl.onClick = delegate
			{
				PElf elfByID = Singleton<ElfMode>.Instance.GetElfByID(m_CurSelectID);
				// The level cap is 25 per star, read from the ElfMode copy of the elf, so a 3-star
				// elf stops at level 75.
				if ((long)m_CurSelectPElfVo.lvl < 25 * elfByID.star)
				{
					if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100150u) > 0)
					{
						Singleton<ElfControl>.Instance.Send_110_3(elfByID.id, sendList);
					}
					else
					{
						Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100150u);
					}
				}
				else
				{
					MessageManager.Show(LanguageManager.GetWord("ElfStoreView_500"), MessageManager.ShowType.NORMAL);
				}
			};
			btn_AutoUpLvl = this.FindInChild<Button>("body/lvl/btn_audoLvl");
			btn_AutoUpLvl.onClick = OnATJJClick;
			btn_cancelUpLvl = this.FindInChild<Button>("body/lvl/btn_cancelUpLvl");
			btn_cancelUpLvl.SetActive(false);
			btn_cancelUpLvl.onClick = OnStopClick;
			btn_Infofulin = this.FindInChild<Button>("body/fulin/btn_fulin");
			btn_Infofulin.onClick = delegate
			{
				// Fills every empty slot in one request when the elf has any. Candidates are store
				// elves with state 0 and quality 2, paired in order with the indices in elfPos.
				if (elfPos.Count > 0)
				{
					list.Clear();
					int num = 0;
					if (Singleton<ElfMode>.Instance.m_ElfStoreList != null)
					{
						elfList = Singleton<ElfMode>.Instance.m_ElfStoreList.FindAll((PElf p) => p.state == 0 && BaseDataMgr.instance.GetDataById<SysElfVo>(p.elfId).qlty == 2);
					}
					if (elfList.Count == 0)
					{
						MessageManager.Show(LanguageManager.GetWord("ElfStoreView_600"), MessageManager.ShowType.NORMAL);
					}
					else
					{
						// Pairing stops when the candidates run out. With elfPos [1, 3] and one
						// candidate, only (1, candidate id) is sent.
						foreach (uint item in elfPos)
						{
							if (elfList.Count > num)
							{
								PKeyValue pKeyValue2 = new PKeyValue();
								pKeyValue2.key = item;
								pKeyValue2.val = elfList[num++].id;
								PKeyValue item2 = pKeyValue2;
								list.Add(item2);
							}
						}
						Singleton<ElfControl>.Instance.Send_110_16(m_CurSelectPElfVo.id, list);
					}
				}
				else
				{
					MessageManager.Show(LanguageManager.GetWord("ElfStoreView_700"), MessageManager.ShowType.NORMAL);
				}
			};
			btn_remove = this.FindInChild<Button>("body/fulin/btn_remove");
			btn_remove.onClick = delegate
			{
				list.Clear();
				// A val of 0 for every slot index below soulNum asks to empty all slots of the elf
				// in one Send_110_16 call.
				for (int i = 0; i < m_CurSelectPElfVo.soulNum; i++)
				{
					PKeyValue pKeyValue = new PKeyValue();
					pKeyValue.key = (uint)i;
					pKeyValue.val = 0u;
					PKeyValue item = pKeyValue;
					list.Add(item);
				}
				Singleton<ElfControl>.Instance.Send_110_16(m_CurSelectPElfVo.id, list);
			};
			int num;
			// The five filter toggles are named 0 to 4. The handler ignores the switch-off event
			// of the previously active toggle and acts only on the one turning on.
			for (num = 0; num < 5; num++)
			{
				UIToggle filterToggle = this.FindInChild<UIToggle>("body/tog/" + num);
				filterToggle.onStateChange = delegate(bool o)
				{
					if (o)
					{
						OnStopClick(null);
						// UIToggle.current is the toggle that fired, so its GameObject name gives
						// the filter value. Clearing m_CurSelect before InitPage lets AutoSelect
						// choose a fresh entry from the new list.
						int filter = int.Parse(UIToggle.current.gameObject.name);
						m_Curfilter = filter;
						m_CurSelect = null;
						InitPage();
						m_Scroll.AutoSelect(m_CurSelect);
					}
				};
			}
			this.FindInChild<Button>("body/btn_property").onClick = delegate
			{
				Singleton<ElfTipsView>.Instance.OpenView(m_CurSelectID);
			};
			btn_unreal = this.FindInChild<Button>("body/lvl/btn_unreal");
			btn_unreal.onClick = delegate
			{
				// Works as a toggle. If the selected elf is already the one shown in ElfMode, 0 is
				// sent and ElfMode.ID is reset; otherwise ElfMode.ID is set first and the selected
				// config id is sent.
				if (Singleton<ElfMode>.Instance.elfID == m_CurSelectElfID && Singleton<ElfMode>.Instance.ID == m_CurSelectID)
				{
					Singleton<ElfControl>.Instance.Send_110_15(0u);
					Singleton<ElfMode>.Instance.ID = 0u;
				}
				else
				{
					Singleton<ElfMode>.Instance.ID = m_CurSelectID;
					Singleton<ElfControl>.Instance.Send_110_15(m_CurSelectElfID);
				}
			};
			m_ModelContainer = base.FindChild("body/modecontrol");
			ModelContainerBg = base.FindChild("body/modebg");
			// Tapping the model background replays the model's show animation.
			this.FindInChild<UIWidgetContainer>("body/modebg").onClick = delegate
			{
				m_elfNDisplay.PlayUIShow();
			};
			lab_elflvl = this.FindInChild<UILabel>("body/lab_elflvl");
			lab_elflvl.SetActive(state: false);
			lab_lvl = this.FindInChild<UILabel>("body/lvl/lab_lvl");
			lab_name = this.FindInChild<UILabel>("body/lab_name");
			lab_qlty = this.FindInChild<UILabel>("body/lab_qlty");
			spr_type = this.FindInChild<UISprite>("body/lab_qlty/spr_type");
			lab_power = this.FindInChild<UILabel>("body/power");
			m_StarGrid = this.FindInChild<UIGrid>("body/stars");
			m_StoreGrid = this.FindInChild<UIGrid>("body/storelist/PageView");
			m_PageGrid = m_StoreGrid.gameObject.FindChild("grid");
			// ElfStoreScroll owns the list widgets and reports taps through OnClickElf into
			// OnItemClick.
			m_Scroll = new ElfStoreScroll();
			m_Scroll.gameobject = base.FindChild("body/storelist");
			m_Scroll.OnClickElf = OnItemClick;
			m_suipian = base.FindChild("body/suipian");
			m_skill = base.FindChild("body/skill");
			btn_hecheng = m_suipian.FindInChild<Button>("btn_hecheng");
			sli_num = m_suipian.FindInChild<UISlider>("sli_num");
			lab_num = m_suipian.FindInChild<UILabel>("sli_num/lab_num");
			lab_skillname = m_skill.FindInChild<UILabel>("lab_name");
			lab_skilltxt = m_skill.FindInChild<UILabel>("lab_txt");
			btn_skill = m_skill.FindInChild<Button>("icon");
			spr_skillicon = m_skill.FindInChild<UISprite>("icon");
			spr_skillicon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
			// Composing needs compound_soul pieces of soul_id in the bag. With 50 of 50 the
			// waiting view opens and the request is sent; with fewer, the get-goods guide for
			// soul_id opens.
			btn_hecheng.onClick = delegate
			{
				int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)m_CurSelectElfVo.soul_id);
				if (goodsCountInBag >= m_CurSelectElfVo.compound_soul)
				{
					Singleton<WaitingView>.Instance.OpenView();
					Singleton<ElfControl>.Instance.Send_110_8((ushort)m_CurSelectElfVo.id);
				}
				else
				{
					Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)m_CurSelectElfVo.soul_id);
				}
			};
			m_CurSelect = null;
		}

		/// <summary>
		/// Sends one level-up request and sets auto mode. DataUpdated calls this again with null
		/// after each level update, so the chain runs until the cap or an empty bag stops it. Only
		/// a real press (obj not null) opens the get-goods guide; a chained call with no items just
		/// stops.
		/// </summary>
		private void OnATJJClick(GameObject obj)
		{
			if (obj != null && Singleton<GoodsMode>.Instance.getGoodsCountInBag(100150u) <= 0)
			{
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100150u);
				return;
			}
			PElf elfByID = Singleton<ElfMode>.Instance.GetElfByID(m_CurSelectID);
			if ((long)m_CurSelectPElfVo.lvl < 25 * elfByID.star && Singleton<GoodsMode>.Instance.getGoodsCountInBag(100150u) > 0)
			{
				Singleton<ElfControl>.Instance.Send_110_3(elfByID.id, sendList);
				atuojj = true;
			}
			else
			{
				OnStopClick(null);
			}
			// Reaching the cap, whether by button or by the chain, also shows the cap message.
			if ((long)m_CurSelectPElfVo.lvl >= 25 * elfByID.star)
			{
				MessageManager.Show(LanguageManager.GetWord("ElfStoreView_800"), MessageManager.ShowType.NORMAL);
			}
		}

		private void OnStopClick(GameObject obj)
		{
			atuojj = false;
		}

		/// <summary>
		/// Reacts only to a tab turning on. The soul-slot tab moves the model and its background
		/// lower and hides the power label, while the level and star tabs share one layout. After
		/// this, only the panel matching the active tab among lvl, star and fulin is left active.
		/// </summary>
		public void OnTogStateChange(bool state)
		{
			if (state)
			{
				if (UIToggle.current == tog_lvl)
				{
					m_ModelContainer.transform.localPosition = new Vector3(56f, -80f, 0f);
					ModelContainerBg.transform.localPosition = new Vector3(56f, -60f, 0f);
					lab_power.gameObject.SetActive(value: true);
				}
				else if (UIToggle.current == tog_star)
				{
					m_ModelContainer.transform.localPosition = new Vector3(56f, -80f, 0f);
					ModelContainerBg.transform.localPosition = new Vector3(56f, -60f, 0f);
					lab_power.gameObject.SetActive(value: true);
				}
				else if (UIToggle.current == tog_fulin)
				{
					m_ModelContainer.transform.localPosition = new Vector3(56f, -140f, 0f);
					ModelContainerBg.transform.localPosition = new Vector3(56f, -110f, 0f);
					lab_power.gameObject.SetActive(value: false);
				}
				m_toggle = UIToggle.current;
				lvl.SetActive(UIToggle.current == tog_lvl);
				star.SetActive(UIToggle.current == tog_star);
				fulin.SetActive(UIToggle.current == tog_fulin);
			}
		}

		/// <summary>
		/// Rebuilds the list and forces the level tab on, so every filter change returns the detail
		/// area to the level tab.
		/// </summary>
		private void InitPage()
		{
			UpdateInfo();
			tog_lvl.value = true;
		}

		/// <summary>
		/// Builds m_list from the ElfMode store using the current filter, sorts it, fetches the
		/// soul entries for that filter and hands both lists to the scroll. isScroll is passed
		/// through to SetInfo; the update codes that only change the current entry pass false.
		/// </summary>
		private void UpdateInfo(bool isScroll = true)
		{
			if (Singleton<ElfMode>.Instance.m_ElfStoreList != null)
			{
				m_list = Singleton<ElfMode>.Instance.m_ElfStoreList.FindAll((PElf o) => m_Curfilter == 0 || BaseDataMgr.instance.GetDataById<SysElfVo>(o.elfId).qlty == m_Curfilter);
			}
			// The first parameter is named o2 and the second o1, and every comparison is second
			// minus first. Elves in a group come first, then higher quality, then higher fight
			// value, then larger id. For example, an ungrouped quality 4 elf sorts before a
			// grouped one only if neither is grouped.
			m_list.Sort(delegate(PElf o2, PElf o1)
			{
				int num = (Singleton<ElfMode>.Instance.IsElfGroupById((int)o1.id)) ? 1 : (-1);
				int num2 = (Singleton<ElfMode>.Instance.IsElfGroupById((int)o2.id)) ? 1 : (-1);
				if (num != num2)
				{
					return (num > num2) ? 1 : (-1);
				}
				SysElfVo dataById = BaseDataMgr.instance.GetDataById<SysElfVo>(o1.elfId);
				SysElfVo dataById2 = BaseDataMgr.instance.GetDataById<SysElfVo>(o2.elfId);
				Dictionary<PropertyConst, int> dictionary = new Dictionary<PropertyConst, int>();
				Dictionary<PropertyConst, int> dictionary2 = new Dictionary<PropertyConst, int>();
				dictionary = ElfMode.ClaceElfBaseProperty(o1);
				dictionary2 = ElfMode.ClaceElfBaseProperty(o2);
				// FightValueCC returns a string, so each fight value is parsed to an int before
				// comparing, and ties fall through to the id difference.
				return (dataById.qlty != dataById2.qlty) ? (dataById.qlty - dataById2.qlty) : ((int.Parse(Singleton<ElfMode>.Instance.FightValueCC(dictionary, o1)) != int.Parse(Singleton<ElfMode>.Instance.FightValueCC(dictionary2, o2))) ? (int.Parse(Singleton<ElfMode>.Instance.FightValueCC(dictionary, o1)) - int.Parse(Singleton<ElfMode>.Instance.FightValueCC(dictionary2, o2))) : ((int)(o1.id - o2.id)));
			});
			m_SoulList = Singleton<ElfMode>.Instance.GetElfSoulList((byte)m_Curfilter);
			// The empty-list marker shows only when there are neither owned elves nor soul entries
			// for the filter.
			m_none.SetActive(m_list.Count <= 0 && m_SoulList.Count <= 0);
			m_Scroll.SetInfo(m_list, m_SoulList, isScroll);
			m_Scroll.SetCurPage();
			// With fewer than 12 owned elves dragging is disabled. The soul entries are not
			// counted here.
			if (m_list.Count < 12)
			{
				m_Scroll.gameobject.GetComponent<UIScrollView>().enabled = false;
			}
			else
			{
				m_Scroll.gameobject.GetComponent<UIScrollView>().enabled = true;
			}
		}

		/// <summary>
		/// Selection from the scroll. The ids are stored first, then a tap on the entry already
		/// selected (same instance id for owned, same config id for unowned) returns without a
		/// redraw. Otherwise the old highlight is cleared and the details are rebuilt.
		/// </summary>
		private void OnItemClick(ElfItem sel)
		{
			OnStopClick(null);
			m_CurSelectElfID = sel.m_SysElfVo.id;
			m_CurSelectID = ((sel.m_ElfVo == null) ? 0u : sel.m_ElfVo.id);
			if (m_CurSelect != null && ((m_CurSelect.m_ElfVo != null && sel.m_ElfVo != null && m_CurSelect.m_ElfVo.id == m_CurSelectID) || (m_CurSelect.m_ElfVo == null && sel.m_ElfVo == null && m_CurSelect.m_SysElfVo.id == m_CurSelectElfID)))
			{
				return;
			}
			if (m_CurSelect != null)
			{
				m_CurSelect.Select = false;
			}
			m_CurSelect = sel;
			sel.Select = true;
			UpdateElfInfo();
		}

		/// <summary>
		/// Index-based selection across the two lists. Indexes past m_list continue into
		/// m_SoulList; with 5 owned elves, index 7 picks m_SoulList[2] and marks the selection as
		/// unowned with id 0.
		/// </summary>
		private void OnItemClick(int index)
		{
			if (index < m_list.Count)
			{
				m_CurSelectID = (ushort)m_list[index].id;
				m_CurSelectElfID = m_list[index].elfId;
			}
			else
			{
				m_CurSelectID = 0u;
				m_CurSelectElfID = m_SoulList[index - m_list.Count].Key.id;
			}
			UpdateElfInfo();
		}

		protected override void HandleBeforeCloseView()
		{
		}

		/// <summary>
		/// Subscribes to both models; CancelUpdateHandler removes the same two handlers, so the
		/// pair must stay symmetric.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<ElfMode>.Instance.dataUpdated += DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<ElfMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
		}

		/// <summary>
		/// Routes change codes. Store-wide changes rebuild the list, and changes to one elf redraw
		/// the detail area. Codes that end a star-up or soul action also switch to the matching
		/// tab. Any GoodsMode change redraws the details, because the material counts and tip
		/// markers shown there depend on the bag.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			if (Singleton<ElfMode>.Instance == sender)
			{
				if (code == ElfMode.UPDATE_ELF_STORE)
				{
					UpdateInfo();
				}
				else if (code == ElfMode.UPDATE_ELF_ADVANCE)
				{
					UpdateElfInfo();
				}
				else if (code == ElfMode.UPDATE_ELF_STAR)
				{
					UpdateElfInfo();
					tog_star.value = true;
				}
				else if (code == ElfMode.UPDATE_ELF_LVL)
				{
					// This is the step that keeps auto level-up going: each level response sends
					// the next request before the screen redraws.
					if (atuojj)
					{
						OnATJJClick(null);
					}
					UpdateElfInfo();
				}
				else if (code == ElfMode.UPDATE_ELF_GENERATE)
				{
					UpdateInfo(isScroll: false);
					UpdateElfInfo();
				}
				else if (code == ElfMode.UPDATE_ELF_STORE_PART)
				{
					UpdateInfo(isScroll: false);
				}
				else if (code == ElfMode.UPDATE_ELF_EARN_SOUL)
				{
					UpdateInfo(isScroll: false);
					UpdateElfInfo();
					tog_fulin.value = true;
				}
				else if (code == ElfMode.UPDATE_ELF_EARN_COMBINE)
				{
					UpdateInfo(isScroll: false);
					UpdateElfInfo();
				}
				else if (code == ElfMode.UPDATE_ELF_EARN_FIGURE)
				{
					// Only refreshes the model button's label and enabled state after the shown
					// elf changes.
					if (Singleton<ElfMode>.Instance.ID == m_CurSelectID)
					{
						btn_unreal.gameObject.FindInChild<UILabel>("label").text = LanguageManager.GetWord("ElfStoreView_1000");
						btn_unreal.isEnabled = false;
					}
					else
					{
						btn_unreal.gameObject.FindInChild<UILabel>("label").text = LanguageManager.GetWord("ElfStoreView_900");
						btn_unreal.isEnabled = true;
					}
				}
			}
			else if (Singleton<GoodsMode>.Instance == sender)
			{
				UpdateElfInfo();
			}
		}

		/// <summary>
		/// Redraws the detail area for the current selection. With a nonzero instance id it fills
		/// the owned-elf tabs, slots, stats and materials; with 0 it shows the compose view for the
		/// soul entry. If the config or instance lookup fails, it asks the scroll to reselect and
		/// stops.
		/// </summary>
		private void UpdateElfInfo()
		{
			if (m_CurSelectID != 0)
			{
				m_CurSelectPElfVo = Singleton<ElfMode>.Instance.GetElfByID(m_CurSelectID);
				m_CurSelectElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(m_CurSelectElfID);
				m_CurSelectSkillVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)m_CurSelectElfVo.skill);
				if (m_CurSelectPElfVo == null || m_CurSelectElfVo == null)
				{
					m_Scroll.AutoSelect(m_CurSelect);
					return;
				}
				tog_star.SetActive(state: true);
				tog_fulin.SetActive(state: true);
				tog_lvl.SetActive(state: true);
				// Quality 2 has no soul slots or skill, so the slot tab is hidden and, if it was
				// open, the level tab takes over. Qualities 3 and 4 rebuild m_fulin and show the
				// skill block.
				switch (m_CurSelectElfVo.qlty)
				{
				case 2:
					if (tog_fulin.value)
					{
						tog_fulin.value = false;
						tog_lvl.value = true;
					}
					tog_fulin.SetActive(state: false);
					m_skill.SetActive(value: false);
					break;
				case 3:
				{
					m_fulin.Clear();
					uint slotKey = 0u;
					// Quality 3 uses only the even-numbered slot objects and hides the odd ones.
					// item0, item2, item4 and item6 become keys 0, 1, 2, 3, so keys stay
					// contiguous for the loop below.
					for (uint num4 = 0u; num4 < 8; num4++)
					{
						if (num4 % 2 != 0)
						{
							fulinItems.FindChild("item" + num4).SetActive(value: false);
							continue;
						}
						ElfItem slotItem = new ElfItem();
						slotItem.gameobject = fulinItems.FindChild("item" + num4);
						m_fulin.Add(slotKey, slotItem);
						slotKey++;
					}
					if (!tog_fulin.gameObject.activeSelf)
					{
						tog_fulin.SetActive(state: true);
					}
					m_skill.SetActive(value: true);
					break;
				}
				case 4:
				{
					m_fulin.Clear();
					for (uint num5 = 0u; num5 < 8; num5++)
					{
						ElfItem elfItem2 = new ElfItem();
						elfItem2.gameobject = fulinItems.FindChild("item" + num5);
						elfItem2.gameobject.SetActive(value: true);
						m_fulin.Add(num5, elfItem2);
					}
					if (!tog_fulin.gameObject.activeSelf)
					{
						tog_fulin.SetActive(state: true);
					}
					m_skill.SetActive(value: true);
					break;
				}
				}
				// Makes sure one tab panel is visible after the toggles were reactivated.
				if (!lvl.activeSelf && !star.activeSelf && !fulin.activeSelf)
				{
					lvl.SetActive(value: true);
				}
				m_suipian.gameObject.SetActive(value: false);
				if (m_CurSelectSkillVo != null)
				{
					lab_skillname.text = m_CurSelectSkillVo.name;
					lab_skilltxt.text = m_CurSelectSkillVo.desc;
					spr_skillicon.spriteName = m_CurSelectSkillVo.icon.ToString();
					btn_skill.onClick = delegate
					{
						Singleton<ElfSkillTips>.Instance.OpenView((uint)m_CurSelectSkillVo.id, true, false);
					};
				}
				if (Singleton<ElfMode>.Instance.ID == m_CurSelectID)
				{
					btn_unreal.gameObject.FindInChild<UILabel>("label").text = LanguageManager.GetWord("ElfStoreView_1000");
					btn_unreal.isEnabled = false;
				}
				else
				{
					btn_unreal.gameObject.FindInChild<UILabel>("label").text = LanguageManager.GetWord("ElfStoreView_900");
					btn_unreal.isEnabled = true;
				}
				lab_elflvl.text = "LV." + m_CurSelectPElfVo.lvl;
				// Shows level over cap in NGUI color tags, e.g. level 40 at star 2 gives 40/50.
				lab_lvl.text = $"[ff001e]{m_CurSelectPElfVo.lvl}[9d7354]/{m_CurSelectPElfVo.star * 25}";
				lab_elflvl.SetActive(state: true);
				lab_name.text = m_CurSelectElfVo.name;
				lab_qlty.text = ElfMode.GetElfQlty(m_CurSelectElfVo.qlty);
				spr_type.spriteName = ElfMode.ElfTypeIconByType(m_CurSelectElfVo.type);
				SetElfStar(m_CurSelectPElfVo.star);
				// Below the cap, the manual and auto buttons show and the cancel button appears
				// only while auto mode runs. At the cap all three hide and auto mode is cleared.
				if ((long)m_CurSelectPElfVo.lvl < 25 * m_CurSelectPElfVo.star)
				{
					btn_InfoUpLvl.SetActive(state: true);
					FullLvl.SetActive(value: false);
					btn_cancelUpLvl.SetActive(atuojj);
					btn_AutoUpLvl.SetActive(!atuojj);
				}
				else
				{
					FullLvl.SetActive(value: true);
					btn_InfoUpLvl.SetActive(state: false);
					btn_cancelUpLvl.SetActive(state: false);
					btn_AutoUpLvl.SetActive(state: false);
					OnStopClick(null);
				}
				FullStar.SetActive(m_CurSelectPElfVo.star >= 6);
				btn_InfoUpStar.SetActive(m_CurSelectPElfVo.star < 6);
				upStarMaterial.SetActive(m_CurSelectPElfVo.star < 6);
				btn_unreal.SetActive(state: true);
				m_SelectList.Clear();
				if (elfPos.Count > 0)
				{
					elfPos.Clear();
				}
				if (gridPos.Count > 0)
				{
					gridPos.Clear();
				}
				// Each slot falls into one of three states. Below soulNum it is either filled (a
				// soul in list has this pos) or empty and added to elfPos; at or above soulNum it
				// is locked and added to gridPos. Click handlers are reassigned on every redraw.
				for (uint num = 0u; num < m_fulin.Count; num++)
				{
					m_fulin[num].gameobject.FindChild("suo").SetActive(value: false);
					m_fulin[num].gameobject.FindChild("melmeza").SetActive(value: false);
					bool flag = false;
					if (num < m_CurSelectPElfVo.soulNum)
					{
						foreach (PElfSoul item in m_CurSelectPElfVo.list)
						{
							if (item.pos != num)
							{
								continue;
							}
							m_SelectList.Add(item.id);
							ElfItem elfItem = m_fulin[num];
							elfItem.SetPElfVo(item);
							// Tapping a filled slot asks to empty that one slot, sending its index
							// with val 0.
							m_fulin[num].gameobject.GetComponent<Button>().onClick = delegate(GameObject o)
							{
								int num3;
								if (m_CurSelectElfVo.qlty == 4)
								{
									num3 = int.Parse(o.name.Remove(0, 4));
								}
								else
								{
									// The index comes from the object name after its first four
									// characters. For quality 3 the even object numbers map back
									// to slot keys, so item4 becomes slot 2; quality 4 uses the
									// number as is.
									num3 = int.Parse(o.name.Remove(0, 4));
									switch (num3)
									{
									case 0:
										break;
									case 2:
										num3 = 1;
										break;
									case 4:
										num3 = 2;
										break;
									case 6:
										num3 = 3;
										break;
									}
								}
								List<PKeyValue> list = new List<PKeyValue>();
								PKeyValue pKeyValue = new PKeyValue();
								pKeyValue.key = (uint)num3;
								pKeyValue.val = 0u;
								PKeyValue item2 = pKeyValue;
								list.Add(item2);
								Singleton<ElfControl>.Instance.Send_110_16(m_CurSelectID, list);
							};
							flag = true;
						}
						// The upgrade view gets the shared elfPos list, so it sees every empty
						// slot index for this elf.
						if (!flag)
						{
							elfPos.Add(num);
							m_fulin[num].SetPElfVo();
							m_fulin[num].gameobject.FindChild("melmeza").SetActive(value: true);
							m_fulin[num].gameobject.GetComponent<Button>().onClick = delegate
							{
								Singleton<ElfUpgradeView>.Instance.OpenView(m_CurSelectID, elfPos, ElfUpgradeView.EELF_UPGRADE_TYPE.Spirit);
							};
						}
					}
					else
					{
						// Locked slots open the same view in advance mode with the locked indices.
						gridPos.Add(num);
						m_fulin[num].SetPElfVo();
						m_fulin[num].gameobject.FindChild("suo").SetActive(value: true);
						m_fulin[num].gameobject.GetComponent<Button>().onClick = delegate
						{
							Singleton<ElfUpgradeView>.Instance.OpenView(m_CurSelectID, gridPos, ElfUpgradeView.EELF_UPGRADE_TYPE.Advance);
						};
					}
				}
				Dictionary<PropertyConst, int> dictionary = new Dictionary<PropertyConst, int>();
				dictionary = ElfMode.ClaceElfBaseProperty(m_CurSelectPElfVo);
				foreach (KeyValuePair<PropertyConst, int> item3 in dictionary)
				{
					lab_arr.text = $"[9D7354]{VoUtils.GetRoleAttr((int)item3.Key)}:[-][5B3818]{item3.Value}[-]";
				}
				if (m_CurSelectPElfVo.star < 6)
				{
					// Walks the star rows from index 0 up to star - initial. For star 3 and
					// initial 2, rows 0 and 1 are read.
					for (int i = 0; i < m_CurSelectPElfVo.star + 1 - m_CurSelectElfVo.initial; i++)
					{
						uint[][] array = m_CurSelectElfVo.star[i];
						foreach (uint[] array2 in array)
						{
							lab_upStarArr.text = $"{VoUtils.GetRoleAttr((int)array2[0])}:{array2[1]}";
						}
					}
				}
				// Experience for the current level comes from SysElfExpVo keyed by level. With exp
				// 120 and a requirement of 300, the slider reads 0.4 and the label 120/300.
				SysElfExpVo dataById = BaseDataMgr.instance.GetDataById<SysElfExpVo>(m_CurSelectPElfVo.lvl);
				if (dataById != null)
				{
					sli_lvl.value = (float)(long)m_CurSelectPElfVo.exp / (float)dataById.exp;
					lab_InfoAttrSliLvl.text = $"{m_CurSelectPElfVo.exp}/{dataById.exp}";
				}
				upLvlMaterial.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100150u).ToString();
				SysItemVo dataById2 = BaseDataMgr.instance.GetDataById<SysItemVo>(100150u);
				spr_useIcon.SetItemIcon(dataById2.icon);
				if (m_CurSelectPElfVo.star < 6)
				{
					// The required count comes from the same add_star row as the star-up button;
					// the bag count and icon come from the goods id that ElfMode derives from the
					// elf type. Green text marks enough, red marks too few.
					uint num2 = m_CurSelectElfVo.add_star[m_CurSelectPElfVo.star - 1][1];
					int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(ElfMode.ElfTypeIDByType(m_CurSelectElfVo.type));
					SysItemVo dataById3 = BaseDataMgr.instance.GetDataById<SysItemVo>(ElfMode.ElfTypeIDByType(m_CurSelectElfVo.type));
					if (goodsCountInBag >= num2)
					{
						upStarMaterial.text = $"[5b3818]{goodsCountInBag}/{num2}[-]";
					}
					else
					{
						upStarMaterial.text = $"[FF001E]{goodsCountInBag}/{num2}[-]";
					}
					spr_upStarMaterial.SetItemIcon(dataById3.icon);
				}
				lab_power.text = string.Format(LanguageManager.GetWord("ElfStoreView_300"), Singleton<ElfMode>.Instance.FightValueCC(dictionary, m_CurSelectPElfVo));
				Updatehhhd();
			}
			else
			{
				// Fragment branch for unowned entries. The owned-elf tabs, panels and model button
				// are hidden, and m_CurSelectPElfVo is set to null so LoadModel treats the entry
				// as unowned.
				tog_lvl.SetActive(state: false);
				tog_star.SetActive(state: false);
				tog_fulin.SetActive(state: false);
				lvl.SetActive(value: false);
				star.SetActive(value: false);
				fulin.SetActive(value: false);
				btn_unreal.SetActive(state: false);
				lab_power.text = string.Empty;
				m_CurSelectPElfVo = null;
				m_CurSelectElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(m_CurSelectElfID);
				if (m_CurSelectElfVo == null)
				{
					m_Scroll.AutoSelect(m_CurSelect);
					return;
				}
				m_suipian.gameObject.SetActive(value: true);
				m_skill.gameObject.SetActive(value: false);
				int goodsCountInBag2 = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)m_CurSelectElfVo.soul_id);
				// Progress toward composing: 30 pieces with compound_soul 50 gives a slider of 0.6
				// and the label 30/50.
				sli_num.value = (float)goodsCountInBag2 / (float)m_CurSelectElfVo.compound_soul;
				lab_num.text = $"{goodsCountInBag2}/{m_CurSelectElfVo.compound_soul}";
				lab_elflvl.SetActive(state: false);
				lab_name.text = m_CurSelectElfVo.name;
				lab_qlty.text = ElfMode.GetElfQlty(m_CurSelectElfVo.qlty);
				spr_type.spriteName = ElfMode.ElfTypeIconByType(m_CurSelectElfVo.type);
				SetElfStar((int)m_CurSelectElfVo.initial);
				// The compose button's marker and label switch together at the point where the
				// count reaches compound_soul.
				btn_hecheng.gameObject.FindChild("hhhd").SetActive(goodsCountInBag2 >= m_CurSelectElfVo.compound_soul);
				if (goodsCountInBag2 >= m_CurSelectElfVo.compound_soul)
				{
					btn_hecheng.label.text = LanguageManager.GetWord("ElfStoreView_100");
				}
				else
				{
					btn_hecheng.label.text = LanguageManager.GetWord("ElfStoreView_200");
				}
			}
			// The model is not reloaded during auto level-up, so the chained level responses do
			// not replay the model each time.
			if (!atuojj)
			{
				LoadModel();
			}
		}

		/// <summary>
		/// Mirrors each tip check on both the action button and its tab, so the marker shows in
		/// both places for level, star and soul slots.
		/// </summary>
		private void Updatehhhd()
		{
			GameObject gameObject = btn_InfoUpLvl.gameObject.FindChild("hhhd");
			gameObject.SetActive(Singleton<ElfMode>.Instance.ElfUpLvlTips(m_CurSelectPElfVo));
			Lvlhhhd.SetActive(Singleton<ElfMode>.Instance.ElfUpLvlTips(m_CurSelectPElfVo));
			GameObject gameObject2 = btn_InfoUpStar.gameObject.FindChild("hhhd");
			gameObject2.SetActive(Singleton<ElfMode>.Instance.ElfUpStarTips(m_CurSelectPElfVo));
			Starhhhd.SetActive(Singleton<ElfMode>.Instance.ElfUpStarTips(m_CurSelectPElfVo));
			GameObject gameObject3 = btn_Infofulin.gameObject.FindChild("hhhd");
			gameObject3.SetActive(Singleton<ElfMode>.Instance.ElfFuLinTips(m_CurSelectPElfVo));
			FuLinhhhd.SetActive(Singleton<ElfMode>.Instance.ElfFuLinTips(m_CurSelectPElfVo));
		}

		/// <summary>
		/// Fills the star row from the left: with 6 children and star 3, children 0-2 get the lit
		/// sprite and 3-5 the dim one.
		/// </summary>
		private void SetElfStar(int star)
		{
			for (int i = 0; i < m_StarGrid.transform.childCount; i++)
			{
				if (i < star)
				{
					m_StarGrid.transform.GetChild(i).gameObject.FindInChild<UISprite>(null).spriteName = "star02";
				}
				else
				{
					m_StarGrid.transform.GetChild(i).gameObject.FindInChild<UISprite>(null).spriteName = "star01";
				}
			}
		}

		/// <summary>
		/// Equip positions are 1-based, so widget i shows the equip with pos i + 1 or the empty
		/// icon. temppos and equip are declared inside the loop, so each release handler keeps its
		/// own slot and equip.
		/// </summary>
		private void UpdateElfEquip()
		{
			int num;
			for (num = 0; num < m_EquipIC.Count; num++)
			{
				PElfEquip equip = null;
				int temppos = num + 1;
				foreach (PElfEquip equip2 in m_CurSelectPElfVo.equipList)
				{
					if (equip2.pos == num + 1)
					{
						equip = equip2;
						break;
					}
				}
				if (equip == null)
				{
					m_EquipIC[num].setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0u, true, 0);
				}
				else
				{
					m_EquipIC[num].setGoods(equip.id, 0u, true, 0);
				}
				m_EquipIC[num].updateGoodsSprite(true);
				SimpleElfEquipButton simpleElfEquipButton = m_EquipIC[num].gameObject.AddMissingComponent<SimpleElfEquipButton>();
				simpleElfEquipButton.SetData(equip);
				simpleElfEquipButton.onRepeatPress = onItemRepeatePress;
				simpleElfEquipButton.onRelease = delegate
				{
					Singleton<ElfEquipTipView>.Instance.OpenView((byte)temppos, (ushort)m_CurSelectID, equip != null);
				};
				m_EquipIC[num].onClick = null;
			}
		}

		private void LoadModel()
		{
			// Reuses the current model when it shows the same elf and only replays the show
			// animation once loading has finished. Otherwise the old model is disposed before a
			// new one starts loading asynchronously.
			if (m_elfNDisplay != null && ((ElfNVo)m_elfNDisplay.GetVo()).m_ElfId == m_CurSelectElfVo.id)
			{
				if (m_elfNDisplay.isCreatedModeSucced)
				{
					m_elfNDisplay.PlayUIShow();
				}
			}
			else
			{
				DestoryModel();
				ElfNVo elfNVo = new ElfNVo();
				elfNVo.m_ElfId = m_CurSelectElfVo.id;
				elfNVo.ModelLoadCallBack = LoadModelComplete;
				if (m_CurSelectPElfVo != null)
				{
					// For owned elves the third argument tells whether star 6 has been reached;
					// unowned entries always pass false.
					m_elfNDisplay = DisplayCreater.CreateElfN(elfNVo, false, m_CurSelectPElfVo.star >= 6, 10704);
				}
				else
				{
					m_elfNDisplay = DisplayCreater.CreateElfN(elfNVo, false, false, 10704);
				}
			}
		}

		/// <summary>
		/// Load callback. If the view has closed meanwhile or the result is not an ElfNDisplay, the
		/// model is disposed instead of shown. Otherwise it is attached under the container, raised
		/// by height_show, scaled evenly by model_show, moved to the Mode layer and turned before
		/// playing its show animation.
		/// </summary>
		private void LoadModelComplete(BaseDisplay obj)
		{
			m_elfNDisplay = (obj as ElfNDisplay);
			if (!IsOpened || m_elfNDisplay == null)
			{
				obj.Dispose();
				return;
			}
			m_elfNDisplay.GoBase.transform.parent = m_ModelContainer.transform;
			m_elfNDisplay.GoBase.transform.localPosition = new Vector3(0f, m_CurSelectElfVo.height_show);
			float num = m_CurSelectElfVo.model_show;
			m_elfNDisplay.GoBase.transform.localScale = new Vector3(num, num, num);
			NGUITools.SetLayer(m_elfNDisplay.GoBase, LayerMask.NameToLayer("Mode"));
			m_elfNDisplay.ChangeDire(3);
			m_elfNDisplay.PlayUIShow();
		}

		/// <summary>
		/// Disposes and clears the reference so LoadModel and Destroy can call it repeatedly.
		/// </summary>
		private void DestoryModel()
		{
			if (m_elfNDisplay == null)
			{
				return;
			}
			m_elfNDisplay.Dispose();
			m_elfNDisplay = null;
		}

		/// <summary>
		/// The model is disposed before the base teardown.
		/// </summary>
		public override void Destroy()
		{
			DestoryModel();
			base.Destroy();
		}

		/// <summary>
		/// Sliding out hides the store list at once; sliding back waits for the tween's end event
		/// (one shot) before showing it again, so the list does not appear mid-slide.
		/// </summary>
		private void OnMovePanle(bool roll)
		{
			if (roll)
			{
				Twe_Position.PlayForward();
				btn_Left.gameObject.SetActive(value: true);
				btn_right.gameObject.SetActive(value: false);
				base.FindChild("body/storelist").SetActive(value: false);
			}
			else
			{
				Twe_Position.PlayReverse();
				btn_Left.gameObject.SetActive(value: false);
				btn_right.gameObject.SetActive(value: true);
				EventDelegate.Add(Twe_Position.OnEnd, delegate
				{
					base.FindChild("body/storelist").SetActive(value: true);
				}, oneShot: true);
			}
		}

		/// <summary>
		/// Fills a skill block: underlined name opening the skill tips, and up to four member icons
		/// from elf_team, hiding slots past its length. One ElfItem is reused, pointed at each slot
		/// object in turn.
		/// </summary>
		private void SetSkillItem(GameObject obj, SysElfSkillVo vo)
		{
			SysSkillBaseVo skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(vo.unikey);
			obj.FindInChild<UILabel>("lab_name").text = $"[u]{skill.name}[/u]";
			obj.FindInChild<UIWidgetContainer>("lab_name").onClick = delegate
			{
				Singleton<ElfSkillTips>.Instance.OpenView(skill.unikey, false, false);
			};
			ElfItem elfItem = new ElfItem();
			int num;
			for (num = 0; num < 4; num++)
			{
				if (num < vo.elf_team.Length)
				{
					elfItem.gameobject = obj.FindChild("item" + num);
					elfItem.gameobject.SetActive(value: true);
					elfItem.SetSysElfVo((uint)vo.elf_team[num]);
				}
				else
				{
					obj.FindChild("item" + num).SetActive(value: false);
				}
			}
		}

		/// <summary>
		/// Returns the attribute's display name wrapped in ColorConst text color.
		/// </summary>
		private static string GetAttrName(SysElfVo vo, uint attr)
		{
			return ColorConst.Color4Text(VoUtils.GetRoleAttr((int)attr));
		}

		private void OnToggleChangeState(bool v)
		{
		}

		/// <summary>
		/// After opening, the list is rebuilt and the first filter toggle is switched on. If a
		/// selection survived from before, auto mode is cleared and its details are redrawn.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			InitPage();
			this.FindInChild<UIToggle>("body/tog/0").value = true;
			if (m_CurSelect != null)
			{
				OnStopClick(null);
				UpdateElfInfo();
			}
		}

		public override void OpenView()
		{
			base.OpenView();
		}

		/// <summary>
		/// Clears auto mode first so no further level requests are chained after the panel closes.
		/// </summary>
		public override void CloseView()
		{
			OnStopClick(null);
			base.CloseView();
		}

		/// <summary>
		/// Long press on an equip opens the equip info tip; presses with no equip data do nothing.
		/// </summary>
		private void onItemRepeatePress(GameObject go, object data)
		{
			if (data != null)
			{
				PElfEquip pElfEquip = data as PElfEquip;
				Singleton<ElfEquipInfoTip>.Instance.OpenView(pElfEquip);
			}
		}
	}
}
