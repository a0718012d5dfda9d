/*
 * Shows the gem-inlay panel for one equipment position: its total gem level, the current and next
 * attribute bonus, six gem sockets, and the bag gems that fit that equipment. HandleAfterOpenView
 * picks a starting position and hands it to SelectPart, which does all the drawing and then calls
 * ResetGemList to fill the bag list. RuneMode data updates and equipment picks from
 * SimpleEquipList also end in SelectPart. curEquipPos, currSelectEquip and PGoodsList are shared
 * state: the click handlers and the one-key buttons read the values SelectPart and ResetGemList
 * last stored. Init must run before any of this, because it binds every label, socket and button
 * used later.
 */
namespace com.game.module.Alchemy.Gem
{
	using Assets.Scripts.com.game.consts;
    using Assets.Scripts.com.game.module.Alchemy;
    using Assets.Scripts.com.game.module.Alchemy.Polish;
    using Assets.Scripts.com.game.module.Role.Equip;
    using Assets.Scripts.com.game.module.Role.Goods;
    using com.game;
	using com.game.Public.Confirm;
	using com.game.Public.Message;
	using com.game.Public.Rules;
	using com.game.consts;
	using com.game.data;
	using com.game.manager;
	using com.game.module.Contract;
	using com.game.module.test;
	using com.game.module.Tips;
	using com.game.utils;
	using com.game.vo;
	using Com.Game;
	using Com.Game.Module.Manager;
	using Com.Game.Module.Role;
	using PCustomDataType;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class GemView : BaseView<GemView>
	{
		public UILabel lab_currLv;
		public UILabel lab_currValue;
		public UILabel lab_nextLv;
		public UILabel lab_nextValue;
		public UILabel lab_partTitle;
		public UILabel lab_GemListDesc;
		public ItemContainer equiptItem;
		public ItemAsynCreater gemList;
		public List<GemSlotItem> slotList = new List<GemSlotItem>();
		public Button btn_onekey_compostion;
		public Button btn_onekey_inset;
		private Button btnGemCutting;
		public Button btn_onekey_Unsnatch;
		private Button btn_add;
		public GameObject m_NextDescObj;
		public GameObject m_MaxLvlObj;
		/// <summary>
		/// curEquipPos is the position on screen, and currSelectEquip is the equipment worn there;
		/// the latter is null for an empty position, which makes every one-key button do nothing.
		/// </summary>
		private PEquipPos curEquipPos;
		private PGoods currSelectEquip;
		/// <summary>
		/// Holds the bag gems last listed by ResetGemList; one-key compose builds its upgrade list
		/// from them.
		/// </summary>
		private List<PGoods> PGoodsList;

		public override void Clear()
		{
			// Closes the companion equipment list before the base cleanup.
			Singleton<SimpleEquipList>.Instance.CloseView();
			base.Clear();
		}

		public override void DataUpdated(object sender, int code)
		{
			if (sender != Singleton<RuneMode>.Instance)
			{
				return;
			}
			// On a red-tip update, the tip markers are refreshed first; the selection then moves
			// only when the current position no longer needs a tip.
			if (code == Singleton<RuneMode>.Instance.UPDATE_RED_TIPS)
			{
				Singleton<SimpleEquipList>.Instance.UpdateUpTip();
				if (curEquipPos == null)
				{
					return;
				}
				if (!Singleton<RuneMode>.Instance.CheckEquiptGemShowTip(curEquipPos))
				{
					List<PEquipPos> posList = Singleton<RoleMode>.Instance.equipPos;
					// Sort works in place, so RoleMode's equipPos list itself stays ordered by
					// pos, and the search below finds the lowest pos that needs a tip.
					posList.Sort((p1, p2) => p1.pos.CompareTo(p2.pos));
					foreach (PEquipPos pos in posList)
					{
						if (Singleton<RuneMode>.Instance.CheckEquiptGemShowTip(pos))
						{
							curEquipPos = pos;
							break;
						}
					}
					// Keeps the equipment list's highlight in step with the new position before
					// the panel is redrawn.
					Singleton<SimpleEquipList>.Instance.curSelectPos = curEquipPos.pos;
					Singleton<SimpleEquipList>.Instance.UpdateCurSelectPos();
					SelectPart(curEquipPos);
				}
			}
			else
			{
				// Any other RuneMode update redraws the current position, so sockets and the bag
				// list reflect the new data.
				SelectPart(curEquipPos);
			}
		}

		protected override void HandleAfterOpenView()
		{
			// Starts at position 1, or at the lowest pos after sorting when position 1 is absent.
			curEquipPos = Singleton<RoleMode>.Instance.GetEquipPos(1);
			List<PEquipPos> posList = Singleton<RoleMode>.Instance.equipPos;
			posList.Sort((p1, p2) => p1.pos.CompareTo(p2.pos));
			if (curEquipPos == null && posList.Count > 0)
			{
				curEquipPos = posList[0];
			}
			// A position needing a gem tip overrides the default; the list is already sorted, so
			// with tips on pos 4 and pos 2, pos 2 is chosen.
			foreach (PEquipPos pos in Singleton<RoleMode>.Instance.equipPos)
			{
				if (Singleton<RuneMode>.Instance.CheckEquiptGemShowTip(pos))
				{
					curEquipPos = pos;
					break;
				}
			}
			Singleton<SimpleEquipList>.Instance.preSelectPos = curEquipPos.pos;
			SelectPart(curEquipPos);
			Singleton<SimpleEquipList>.Instance.UpdateUpTip();
			// The cutting button appears only while function 225 is open.
			btnGemCutting.SetActive(GameConfig.isFuncOpen(225));
		}

		protected override void Init()
		{
			this.FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject e)
			{
				RulesView.instance.ShowWindow(panelID, null);
			};
			lab_GemListDesc = this.FindInChild<UILabel>("lab_GemListDesc");
			lab_currLv = this.FindInChild<UILabel>("info/lab_currLv");
			lab_partTitle = this.FindInChild<UILabel>("lab_partTitle");
			// AddMissingComponent reuses an existing ItemContainer on the child or adds one, so
			// reopening doesn't stack components.
			equiptItem = NGUITools.AddMissingComponent<ItemContainer>(FindChild("equiptItem")).initContainer();
			lab_nextValue = this.FindInChild<UILabel>("info/next/lab_nextValue");
			gemList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("panel/grid"));
			gemList.itemTemplete = FindChild("panel/grid/item");
			lab_currValue = this.FindInChild<UILabel>("info/lab_currValue");
			lab_nextLv = this.FindInChild<UILabel>("info/next/lab_nextLv");
			m_NextDescObj = FindChild("info/next");
			m_NextDescObj.SetActive(true);
			m_MaxLvlObj = FindChild("info/lab_maxlvl");
			m_MaxLvlObj.SetActive(false);
			btn_onekey_compostion = this.FindInChild<Button>("btn_onekey_compostion");
			btn_onekey_inset = this.FindInChild<Button>("btn_onekey_inset");
			btn_onekey_Unsnatch = this.FindInChild<Button>("btn_onekey_outset");
			// Binds sockets item1 to item6 to indices 0 to 5; a socket locked at this moment never
			// gets a click handler.
			for (int i = 0; i < 6; i++)
			{
				GemSlotItem slot = FindChild("slot/item" + (i + 1)).AddComponent<GemSlotItem>();
				slot.Init(i);
				slotList.Add(slot);
				if (!slot.isLock)
				{
					slot.item.onClick = OnSlotClick;
				}
			}
			btn_onekey_compostion.onClick = OnOneKeyCompostionClick;
			btn_onekey_inset.onClick = OnOneKeyInsertClick;
			btn_onekey_Unsnatch.onClick = OnOneKeyUnsnatch;
			btnGemCutting = this.FindInChild<Button>("btnCut");
			btnGemCutting.onClick = delegate(GameObject o)
			{
				// The open-state check runs with its prompt flag set, and the Alchemy view closes
				// only when the check passes.
				if (OpenLevelLimitManager.CheckOpenState(225, true))
				{
					Singleton<AlchemyView>.Instance.CloseView();
				}
			};
			btn_add = this.FindInChild<Button>("panel/grid/z");
			btn_add.onClick = delegate(GameObject o)
			{
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100156u);
			};
		}

		private void OnBagGemClick(GameObject go)
		{
			// Ignores clicks on objects with no ItemContainer; the tips get the bag instance id
			// and false, while socket clicks pass true and id 0.
			ItemContainer item = go.GetComponent<ItemContainer>();
			if (item == null)
			{
				return;
			}
			if (currSelectEquip == null)
			{
				MessageManager.Show(LanguageManager.GetWord("GemView_400"), MessageManager.ShowType.NORMAL);
				return;
			}
			Vector3 position = go.transform.position;
			Singleton<GemTipsView>.Instance.ShowTips(currSelectEquip, item.GoodsId, item.isBind == 1, false, position.x, position.y, item.Id);
		}

		private void OnOneKeyCompostionClick(GameObject go)
		{
			if (currSelectEquip == null)
			{
				return;
			}
			ulong cost = 0ul;
			// Asks for the upgrade list built from the listed gems with the argument 15; the total
			// price accumulates into cost through the ref parameter.
			List<POneKeyGemUpgrade> list = ContractMode.GetGemUpgradeList(PGoodsList, 15, ref cost);
			// Shows a message and stops when nothing can be upgraded or the equipment count is
			// zero.
			if (list.Count == 0 || currSelectEquip.count == 0)
			{
				MessageManager.Show(LanguageManager.GetWord("GemView_500"), MessageManager.ShowType.NORMAL);
				return;
			}
			// The cost is green when current gold covers it and red otherwise, e.g. gold 500
			// against cost 800 shows red.
			string costText = ColorUtils.GetColorText(MeVo.instance.gold >= cost ? "[09C600]" : "[FF0001]", cost.ToString());
			ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GemView_600") + costText + LanguageManager.GetWord("GemView_700"), "OK_CANCEL", delegate
			{
				// The mode 3 request goes out only after the player confirms, carrying the list
				// computed above.
				Singleton<RuneControl>.Instance.OnOneKey(currSelectEquip.id, 3, list);
			}, NGUIText.Alignment.Automatic);
		}

        private void OnOneKeyInsertClick(GameObject go)
        {
            if (currSelectEquip == null)
            {
                return;
            }
            // Mode 1 (inset) and mode 2 (remove) send an empty upgrade list.
            Singleton<RuneControl>.Instance.OnOneKey(currSelectEquip.id, 1, new List<POneKeyGemUpgrade>());
        }

        private void OnOneKeyUnsnatch(GameObject go)
        {
            if (currSelectEquip == null)
            {
                return;
            }
            Singleton<RuneControl>.Instance.OnOneKey(currSelectEquip.id, 2, new List<POneKeyGemUpgrade>());
        }

		private void OnSelectEquip(PEquipPos equipPos, PGoods pGoods)
		{
			// Compares by reference, so picking the same position object again redraws nothing.
			if (curEquipPos == equipPos)
			{
				return;
			}
			SelectPart(equipPos);
		}

		private void OnSlotClick(GameObject go)
		{
			GemSlotItem slot = go.GetComponent<GemSlotItem>();
			if (currSelectEquip == null)
			{
				MessageManager.Show(LanguageManager.GetWord("GemView_300"), MessageManager.ShowType.NORMAL);
				return;
			}
			// Empty sockets don't open tips; a socket gem is shown with id 0 because it has no bag
			// instance.
			if (slot.item == null || slot.item.isEmpty())
			{
				return;
			}
			Vector3 position = go.transform.position;
			Singleton<GemTipsView>.Instance.ShowTips(currSelectEquip, slot.item.GoodsId, slot.item.isBind == 1, true, position.x, position.y, 0u);
		}

        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler removes these same handlers; registering twice without
            // cancelling would run each handler twice per event.
            Singleton<RuneMode>.Instance.dataUpdated += DataUpdated;
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler += OnSelectEquip;
        }

		private void ResetGemList(int[] gempTypes)
		{
			PGoodsList = Singleton<RuneMode>.Instance.GetGemListByPart(gempTypes);
			// Pooled items beyond the new count are hidden; with 3 gems and 5 pooled items, items
			// 3 and 4 are hidden and items 0 to 2 are refilled.
			for (int i = PGoodsList.Count; i < gemList.itemList.Count; i++)
			{
				gemList.itemList[i].SetActive(false);
			}
			// The empty-list hint is visible only when no gem matches.
			NGUITools.SetActive(lab_GemListDesc, PGoodsList.Count == 0);
			for (int i = 0; i < PGoodsList.Count; i++)
			{
				PGoods goods = PGoodsList[i];
				ItemContainer item;
				// New items are created only when the list grows, and the bag-click handler is
				// attached once, at creation.
				if (i < gemList.itemList.Count)
				{
					item = gemList.itemList[i].GetComponent<ItemContainer>();
				}
				else
				{
					item = gemList.Add<ItemContainer>().initContainer();
					item.onClick = OnBagGemClick;
				}
				item.SetActive(true);
				item.setGoods(goods.goodsId, goods.id, true, 0);
				item.setItemCount(goods.count, true, false);
				item.SetBind(goods.bind);
				item.setGemEffect(goods);
				item.updateGoodsSprite(true);
			}
			gemList.Reposition();
		}

		private void SelectPart(PEquipPos equipPos)
		{
			// The position is stored even when nothing is equipped; then only the position name is
			// shown and the rest of the panel keeps its earlier content.
			curEquipPos = equipPos;
			PGoods equip = Singleton<RoleMode>.Instance.getEquipByPos(equipPos.pos, MeVo.instance.EquipSet);
			currSelectEquip = equip;
			string posName = GoodsConst.GetEquipPosName(equipPos.pos);
			if (equip == null)
			{
				lab_partTitle.text = posName;
				return;
			}
			lab_partTitle.text = VoUtils.GetEquipNameShow(equip);
			// Equipment colour values start at 1, so colour 1 picks colors[0].
			lab_partTitle.color = ColorUtils.colors[BaseDataMgr.instance.getEquipVo(equip.goodsId).color - 1];
			int totalLv = Singleton<RuneMode>.Instance.getEquipTotalRuneLv(equipPos);
			float currRatio = Singleton<RuneMode>.Instance.getRuneAttrAddRatio(totalLv);
			lab_currLv.text = totalLv.ToString();
			// The ratio is shown as a percentage, e.g. 0.05 becomes "5%".
			lab_currValue.text = currRatio * 100f + "%";
			equiptItem.setGoods(equip.goodsId, equip.id, true, 0);
			equiptItem.SetElement(equip.equip[0].elemType);
			NGUITools.FindChild(equiptItem.gameObject, "stren").SetActive(false);
			NGUITools.FindInChild<UILabel>(equiptItem.gameObject, "gemgrade").text = " " + totalLv;
			equiptItem.updateGoodsSprite(false);
			int nextLv = Singleton<RuneMode>.Instance.getRuneNextLvl(totalLv);
			float nextRatio = Singleton<RuneMode>.Instance.getRuneAttrAddRatio(nextLv);
			// A next level of 0 hides the next-level block.
			if (nextLv == 0)
			{
				m_NextDescObj.SetActive(false);
				m_MaxLvlObj.SetActive(false);
			}
			else
			{
				m_NextDescObj.SetActive(true);
				m_MaxLvlObj.SetActive(false);
			}
			lab_nextLv.text = nextLv.ToString();
			lab_nextValue.text = nextRatio * 100f + "%";
			Dictionary<PropertyConst, int> properties = Singleton<RuneMode>.Instance.getEquiptGemProperDic(equipPos);
			string propertyName = null;
			// After the loop, propertyName holds the name of the last key enumerated, or stays
			// null when the dictionary is empty.
			foreach (PropertyConst key in properties.Keys)
			{
				propertyName = PlayerConst.getPropertyNameById(key, false);
			}
			lab_GemListDesc.text = LanguageManager.GetWord("GemView_100") + propertyName + LanguageManager.GetWord("GemView_200");
			int filledCount = 0;
			// For sockets 0 to 4, a gem is shown only if its id is non-zero and the equipment's
			// right_icon reaches UnLockLvl[i]; e.g. right_icon 3 against a threshold of 4 shows
			// the lock and an empty icon.
			for (int i = 0; i < 5; i++)
			{
				ItemContainer item = slotList[i].item;
				SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(currSelectEquip.goodsId);
				if (equipPos != null && equipPos.gemList.Count > i && equipPos.gemList[i] != 0u && equipVo.right_icon >= RuneMode.UnLockLvl[i])
				{
					uint gemId = equipPos.gemList[i];
					item.setGoods(gemId, 0u, true, 0);
					item.setGemEffect(gemId);
					item.SetBind(1);
					slotList[i].go_lock.SetActive(false);
					filledCount++;
				}
				else
				{
					slotList[i].go_lock.SetActive(equipVo.right_icon < RuneMode.UnLockLvl[i]);
					item.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0u, true, 0);
				}
				item.updateGoodsSprite(true);
			}
			ItemContainer lastItem = slotList[5].item;
			// The sixth socket follows the isLock flag set in Init rather than the UnLockLvl
			// threshold.
			if (!slotList[5].isLock)
			{
				// The sixth slot takes the gem at index 5, shown only when that id is non-zero.
				if (equipPos.gemList.Count > 5 && equipPos.gemList[5] != 0u)
				{
					uint gemId = equipPos.gemList[5];
					lastItem.setGoods(gemId, 0u, true, 0);
					lastItem.setGemEffect(gemId);
					lastItem.SetBind(1);
					slotList[5].go_lock.SetActive(false);
					lastItem.updateGoodsSprite(true);
				}
				else
				{
					slotList[5].go_lock.SetActive(false);
					lastItem.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0u, true, 0);
					lastItem.updateGoodsSprite(true);
				}
			}
			else
			{
				slotList[5].go_lock.SetActive(true);
				lastItem.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0u, true, 0);
				lastItem.updateGoodsSprite(true);
			}
			// EquipVo here comes from the setGoods call above, so the bag list is filtered by the
			// gem types of the equipment being shown.
			ResetGemList(equiptItem.EquipVo.gem_type);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<RuneMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= OnSelectEquip;
		}

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override int panelID
        {
            get
            {
                // The rule button in Init uses this id to choose which rules to show.
                return 52;
            }
        }

        /// <summary>
        /// Returning false tells the base view not to destroy this view.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
    }
}
