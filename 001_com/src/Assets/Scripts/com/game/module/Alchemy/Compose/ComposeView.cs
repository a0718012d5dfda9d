/*
 * Drives a three-slot equipment compose panel that sits beside a SimpleBagView picker.
 * HandleAfterOpenView opens the bag with OnClickItem, FilterEquip, selectOpenId and showArrowRule
 * as callbacks, and clears any earlier selection. Picking an item fills a slot and, on the first
 * pick, auto-fills the other slots with copies of the same template. It also shows the compose
 * cost and target from the equip table. OnCompose checks the slot count and sends the chosen
 * instance ids through ComposeControl. A ComposeMode update with code 1 resets the panel and
 * announces the new item. selectIds and the slot containers are shared state and must change
 * together.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Compose
{
    public class ComposeView : BaseView<ComposeView>
    {
        /// <summary>
        /// Instance ids (PGoods.id, not template ids) of the selected items, in pick order; its
        /// Count drives the tips text and the OnCompose checks.
        /// </summary>
        List<uint> selectIds;
        /// <summary>
        /// The three input slots in fixed order; GetEmptyItem and GetFirstEquipId scan them front
        /// to back.
        /// </summary>
        List<ItemContainer> items;
        UISprite magicCrystalIcon;
	    ItemContainer consume1;
	    ItemContainer consume2;
	    UILabel num1;
	    UILabel num2;
        UILabel magicCrystalNum;
	    UILabel tips;
	    Button btn;
	    ItemContainer target;
	    /// <summary>
	    /// Id of the first cost item the player lacks enough of, set by UpdateCost; 0 means both
	    /// costs can be paid.
	    /// </summary>
	    uint notEnoughId;
	    /// <summary>
	    /// Instance id passed to OpenView; selectOpenId pre-selects it when the bag calls back, and
	    /// Clear resets it to 0.
	    /// </summary>
	    uint openId;
        uint id;
        /// <summary>
        /// Template ids whose purple-equip count is at least 3, rebuilt on each open and by
        /// AutoSelect.
        /// </summary>
        Dictionary<uint, int> dic;
        
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Finds all child widgets once, by fixed hierarchy paths; a renamed child in the prefab
        /// breaks these lookups.
        /// </summary>
        protected override void Init()
	    {
		    tips=FindInChild<UILabel>("tips");
		    tips.text=string.Empty;
		
		    magicCrystalNum = FindInChild<UILabel>("info/label");
            magicCrystalIcon = FindInChild<UISprite>("info/magicCrystal");
            magicCrystalIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The crystal sprite name is read from the item table, so the icon follows table data
            // rather than a sprite name in code.
            string iconName = BaseDataMgr.instance.GetDataById<SysItemVo>(900004).icon.ToString();
            magicCrystalIcon.spriteName = iconName;

		    ItemContainer icon1=NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/item1")).initContainer();
		    ItemContainer icon2=NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/item2")).initContainer();
		    ItemContainer icon3=NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/item3")).initContainer();

		    target=NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/targeItem")).initContainer();
		
		    items=new List<ItemContainer>();
            selectIds = new List<uint>();
            items.Add(icon1);
            items.Add(icon2);
            items.Add(icon3);

            // Passing null puts each slot into its empty state, with the add button shown and the
            // close button hidden.
            SetItemData(icon1, null);
            SetItemData(icon2, null);
            SetItemData(icon3, null);

            consume1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/consum/gold")).initContainer();
		    consume2=NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/consum/item")).initContainer();

		    num1=FindInChild<UILabel>("info/consum/gold/num");
		    num2=FindInChild<UILabel>("info/consum/item/num");

		    btn=FindInChild<Button>("info/btn");
		    // Only the compose button is wired here; slot buttons are rewired each time
		    // SetItemData fills or empties a slot.
		    btn.onClick=OnCompose;
	    }

        void UpdateNum()
        {
            magicCrystalNum.text = MeVo.instance.magicCrystal.ToString();
        }
        void RoleModeDataUpdated(object sender, int code)
        {
            // Only fortune updates refresh the crystal count; RoleMode's other update codes are
            // ignored.
            if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
            {
                UpdateNum();
            }
        }
	    /// <summary>
	    /// Stores the id before the base open so that selectOpenId can see it once the bag has
	    /// loaded.
	    /// </summary>
	    public void OpenView(uint id=0)
	    {
		    openId=id;
		    base.OpenView();
	    }

        /// <summary>
        /// Rules by selection size: 0 or 1 shows a warning; 2 composes only if some slotted equip
        /// has grade below 3 and color below 5; 3 composes unless UpdateCost recorded a shortfall,
        /// in which case the get-it guide opens for that cost item.
        /// </summary>
        void OnCompose(GameObject go)
        {
            if (selectIds.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ComposeView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            else if (selectIds.Count < 2)
            {
                MessageManager.Show(LanguageManager.GetWord("ComposeView_200"), MessageManager.ShowType.NORMAL);
                return;
            }
            else if (selectIds.Count < 3)
            {
                bool haveColor3Equip = false;
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].GoodsInfo != null)
                    {
                        SysEquipVo vo = BaseDataMgr.instance.getEquipVo(items[i].GoodsInfo.goodsId);
                        if (vo != null)
                        {
                            if (vo.grade < 3 && vo.color < 5)
                            {
                                haveColor3Equip = true;
                                break;
                            }
                        }
                    }
                }
                if (haveColor3Equip)
                {
                    List<PCustomDataType.PGoods> list = new List<PCustomDataType.PGoods>();
                    // Empty slots are skipped, so only the two filled slots are sent.
                    foreach (var item in items)
                    {
                        if (item.GoodsInfo != null)
                        {
                            list.Add(item.GoodsInfo);
                        }
                    }
                    RequestCompose(list, 0);
                    byte count = 0;      // 要鉴定装备的个数
                    byte index = 1;		 // 要鉴定的装备的下标	
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (IdentifyPGoods.IsIdentify(list[i]))
                        {
                            index = (byte)(i + 1);
                            count++;
                        }
                    }
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("ComposeView_200"), MessageManager.ShowType.NORMAL);
                    return;
                }
            }
            else
            {
                // Checked before any request, so a full selection that cannot be paid never
                // reaches the server.
                if (notEnoughId != 0)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(notEnoughId);
                    return;
                }
                List<PCustomDataType.PGoods> list = new List<PCustomDataType.PGoods>();
                // With three selections every slot is filled, so GoodsInfo is not null for any of
                // them.
                foreach (var item in items)
                {
                    list.Add(item.GoodsInfo);
                }

                RequestCompose(list, 0);
                byte count = 0;      // 要鉴定装备的个数
                byte index = 1;		 // 要鉴定的装备的下标	
                for (int i = 0; i < list.Count; i++)
                {
                    if (IdentifyPGoods.IsIdentify(list[i]))
                    {
                        index = (byte)(i + 1);
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// Turns each selected item into a key/value pair: the value is the instance id and the key
        /// is a location code. The code is 2 when RoleMode.getEquipById finds the id, otherwise 16
        /// when the id is in DragonSpiritMode's list, otherwise 6.
        /// </summary>
        void RequestCompose(List<PCustomDataType.PGoods> list, byte selectIndex)
        {
            List<PCustomDataType.PKeyValue> stepList = new List<PCustomDataType.PKeyValue>();
            foreach (var item in list)
            {
                PCustomDataType.PKeyValue pKeyValue = new PCustomDataType.PKeyValue();
                // The nested conditional tests role equipment first, so an id found there gets 2
                // even if it also appears in the dragon spirit list.
                pKeyValue.key = (uint)(Singleton<RoleMode>.Instance.getEquipById(item.id) == null ? (Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList.Find(o => { return item.id == o.id; }) == null ? 6 : 16) : 2);
                pKeyValue.val = item.id;
                stepList.Add(pKeyValue);
            }
            Singleton<ComposeControl>.Instance.RequestCompose(stepList, selectIndex);
        }

        /// <summary>
        /// Shows a template item, not an owned instance, with the given prefix; goodsId 0 empties
        /// the slot instead. It is used for the target slot.
        /// </summary>
        void SetItemData(ItemContainer item, uint goodsId, int prefix)
        {
            if (goodsId == 0)
            {
                item.Clear();
            }
            else
            {
                item.setGoods(goodsId, 0, true, prefix);
                item.updateGoodsSprite(true);
            }
        }

        /// <summary>
        /// Always clears first, so any earlier GoodsInfo and button state is dropped before the new
        /// state is set.
        /// </summary>
        void SetItemData(ItemContainer item, PCustomDataType.PGoods p)
        {
            item.Clear();
            if (p == null)
            {
                item.FindChild("btn_close").SetActive(false);
                Button btn = item.FindInChild<Button>("btn_add");
                btn.SetActive(true);
                // An empty slot's add button opens the get-it guide for item 100202, whatever
                // equipment is being composed.
                btn.onClick = (go) => { Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100202); };
                return;
            }
            item.GoodsInfo = p;
            // Reads equip[0] without a check, so p must carry at least one equip entry.
            item.SetElement(p.equip[0].elemType);
            item.SetBind(p.bind);
            item.updateGoodsSprite(true);
            item.FindChild("btn_add").SetActive(false);
            Button btn2 = item.FindInChild<Button>("btn_close");
            btn2.SetActive(true);
            // Closing a filled slot returns p to the bag list and then clears the slot through
            // OnRemoveItem. OnRemoveItem takes the slot from the button's parent, so btn_close
            // must be a direct child of the slot.
            btn2.onClick = (go) => { Singleton<SimpleBagView>.Instance.AddItem(p); OnRemoveItem(btn2.gameObject); };
        }

        /// <summary>
        /// Removes the slot's id from selectIds, empties the slot and rebuilds the tips text for
        /// the new count.
        /// </summary>
        void OnRemoveItem(GameObject go)
        {
            ItemContainer clickItem = go.transform.parent.GetComponent<ItemContainer>();
            ClearSelectItems(clickItem.Id);

            RemoveItem(clickItem);

            bool haveColor3Equip = false;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].GoodsInfo != null)
                {
                    SysEquipVo vo = BaseDataMgr.instance.getEquipVo(items[i].GoodsInfo.goodsId);
                    if (vo != null)
                    {
                        // This tips check uses grade below 4, while OnCompose's two-item rule uses
                        // grade below 3.
                        if (vo.grade < 4 && vo.color < 5)
                        {
                            haveColor3Equip = true;
                            break;
                        }
                    }
                }
            }
            // Tips by count: 1 gives _500 or _900, 2 gives _600 or _900 depending on the
            // grade/color check, 3 gives _700, any other count clears the text.
            switch (selectIds.Count)
            {
                case 1:
                    tips.text = haveColor3Equip ? LanguageManager.GetWord("ComposeView_500") : LanguageManager.GetWord("ComposeView_900");
                    break;
                case 2:
                    tips.text = haveColor3Equip ? LanguageManager.GetWord("ComposeView_600") : LanguageManager.GetWord("ComposeView_900");
                    break;
                case 3:
                    tips.text = LanguageManager.GetWord("ComposeView_700");
                    break;
                default:
                    tips.text = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Matches on ItemContainer.Id and skips empty slots; it returns null when no filled slot
        /// has that id.
        /// </summary>
        ItemContainer FindItemById(uint id)
        {
            foreach (ItemContainer item in items)
            {
                if (item.GoodsInfo != null)
                {
                    if (item.Id == id)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Resets only the buttons and contents; selectIds and cost must be updated by the caller.
        /// </summary>
        void RemoveItem(ItemContainer item)
        {
            item.FindChild("btn_close").SetActive(false);
            item.FindChild("btn_add").SetActive(true);
            item.Clear();
        }
        /// <summary>
        /// Bag filter. It needs an equip the player's job can wear. With a selection it also needs
        /// the first selected item's template and an id not yet chosen. With no selection it needs
        /// a nonzero compose target in the equip table.
        /// </summary>
        bool FilterEquip(PCustomDataType.PGoods p)
        {
            if (p != null)
            {
                if (!GoodsConst.IsEquip(p.goodsId)) return false;
                if (!VoUtils.IsJobCanEquip(p)) return false;
            }
            if (selectIds.Count > 0)
            {
                uint id = selectIds[0];
                ItemContainer item = FindItemById(id);
                // The match is against the template of the slot holding selectIds[0], so every
                // later candidate must be the same template as the first pick.
                return p.goodsId == item.GoodsId && !selectIds.Contains(p.id);
            }
            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(p.goodsId);
            return vo.target != 0;
        }
        /// <summary>
        /// Toggles pg. If already selected, it is removed. If not, it goes into the first empty
        /// slot, unless a slot already holds a different template (message _300) or all slots are
        /// full (message _400).
        /// </summary>
        void OnClickItem(PCustomDataType.PGoods pg)
        {
            if (pg == null) return;
            Singleton<SimpleBagView>.Instance.ReLoad(false);
            ItemContainer newItem = GetEmptyItem();
            if (selectIds.IndexOf(pg.id) != -1)
            {
                ItemContainer item = FindItemById(pg.id);
                RemoveItem(item);
                ClearSelectItems(pg.id);
            }
            else if (newItem != null)
            {
                uint firstId = GetFirstEquipId();
                if (firstId != 0 && pg.goodsId != firstId)
                {
                    MessageManager.Show(LanguageManager.GetWord("ComposeView_300"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    // prefix collects the highest prefix among the auto-added copies; the clicked
                    // item's own prefix is not counted.
                    int prefix = 0;
                    SetItemData(newItem, pg);
                    selectIds.Add(pg.id);
                    Singleton<SimpleBagView>.Instance.RemoveItem(pg, false);
                    Singleton<SimpleBagView>.Instance.ReLoad(false);
                    // Only the first pick triggers auto-fill and the cost and target update; later
                    // picks just occupy a slot.
                    if (selectIds.Count == 1)
                    {
                        UpdateCost(pg.goodsId);
                        List<PCustomDataType.PGoods> source = Singleton<SimpleBagView>.Instance.EquipList;
                        // Worn equipment is tried first, then dragon equipment, then the bag, and
                        // filling stops once GetEmptyItem returns null. Example: picking a bag
                        // item with two worn copies fills slots 2 and 3 from worn gear, so no
                        // further bag copy is taken.
                        for (int i = 0; i < source.Count; i++)
                        {
                            if (source[i].goodsId == pg.goodsId)
                            {
                                ItemContainer containerToAdd = GetEmptyItem();
                                if (containerToAdd != null)
                                {
                                    SetItemData(containerToAdd, source[i]);
                                    selectIds.Add(source[i].id);
                                    prefix = source[i].prefix > prefix ? source[i].prefix : prefix;
                                    Singleton<SimpleBagView>.Instance.RemoveItem(source[i], false);
                                }
                            }
                        }
                        source = Singleton<SimpleBagView>.Instance.DragonEquipList;
                        for (int i = 0; i < source.Count; i++)
                        {
                            if (source[i].goodsId == pg.goodsId)
                            {
                                ItemContainer containerToAdd = GetEmptyItem();
                                if (containerToAdd != null)
                                {
                                    SetItemData(containerToAdd, source[i]);
                                    selectIds.Add(source[i].id);
                                    prefix = source[i].prefix > prefix ? source[i].prefix : prefix;
                                    Singleton<SimpleBagView>.Instance.RemoveItem(source[i], false);
                                }
                            }
                        }
                        source = Singleton<SimpleBagView>.Instance.BagEquipList;
                        // FilterEquip now sees a non-empty selection, so it keeps only
                        // same-template items that are not already in selectIds.
                        source = source.FindAll(o => { return FilterEquip(o); });
                        for (int i = 0; i < source.Count; i++)
                        {
                            if (source[i].goodsId == pg.goodsId)
                            {
                                ItemContainer containerToAdd = GetEmptyItem();
                                if (containerToAdd != null)
                                {
                                    SetItemData(containerToAdd, source[i]);
                                    selectIds.Add(source[i].id);
                                    prefix = source[i].prefix > prefix ? source[i].prefix : prefix;
                                    Singleton<SimpleBagView>.Instance.RemoveItem(source[i], false);
                                }
                            }
                        }

                        // The target slot shows the table's compose result with the highest prefix
                        // found, then the bag reloads to hide the moved items.
                        UpdateTarget(pg.goodsId, prefix);
                        Singleton<SimpleBagView>.Instance.ReLoad(false);
                    }
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("ComposeView_400"), MessageManager.ShowType.NORMAL);
            }

            // This repeats the tips logic in OnRemoveItem so the hint matches the count after any
            // add or remove.
            bool haveColor3Equip = false;
            for (int i = 0; i < items.Count; i++)
            {
                if(items[i].GoodsInfo != null)
                {
                    SysEquipVo vo = BaseDataMgr.instance.getEquipVo(items[i].GoodsInfo.goodsId);
                    if (vo != null)
                    {
                        if (vo.grade < 4 && vo.color < 5)
                        {
                            haveColor3Equip = true;
                            break;
                        }
                    }
                }
            }
            switch (selectIds.Count)
            {
                case 1:
                    tips.text = haveColor3Equip ? LanguageManager.GetWord("ComposeView_500") : LanguageManager.GetWord("ComposeView_900");
                    break;
                case 2:
                    tips.text = haveColor3Equip ? LanguageManager.GetWord("ComposeView_600") : LanguageManager.GetWord("ComposeView_900");
                    break;
                case 3:
                    tips.text = LanguageManager.GetWord("ComposeView_700");
                    break;
                default:
                    tips.text = string.Empty;
                    break;
            }
        }



	    /// <summary>
	    /// Reads the target template from the source equip's table row; a target of 0 empties the
	    /// target slot.
	    /// </summary>
	    void UpdateTarget(uint sourceGoodsId, int maxPrefix)
	    {
		    SysEquipVo sourceEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(sourceGoodsId);
		    int targetGoodsId = sourceEquipVo.target;
            SetItemData(target, (uint)targetGoodsId, maxPrefix);
	    }

        /// <summary>
        /// Returns the template id of the first filled slot, or 0 when all three are empty.
        /// </summary>
        uint GetFirstEquipId()
        {
            foreach (ItemContainer item in items)
            {
                if (item.GoodsId != 0)
                {
                    return item.GoodsId;
                }
            }
            return 0;
        }

        /// <summary>
        /// spend holds [itemId, count] pairs; the first pair goes to consume1 and the second to
        /// consume2, and any further pairs are not shown. notEnoughId is reset first, so a stale
        /// shortfall from an earlier selection never blocks OnCompose.
        /// </summary>
        public void UpdateCost(uint id = 0)
	    {
            notEnoughId = 0;
		    if(id==0)
		    {
			    consume1.SetActive(false);
			    consume2.SetActive(false);
			    num1.text=num2.text=string.Empty;
		    }
		    else
		    {
			    consume1.SetActive(true);
			    consume2.SetActive(true);
			    num1.text=num2.text=string.Empty;
			
			    SysEquipVo vo=BaseDataMgr.instance.GetDataById<SysEquipVo>(id);
			    int[][] costArray = vo.spend;
			    uint costId=0;
			    int costNum=0;
			    if(costArray.Length>0)
			    {
				    costId=(uint)costArray[0][0];
				    costNum=costArray[0][1];
				    ItemVo costVo=GoodsConst.GetItemVO(costId);
				    consume1.setGoods(costId,0,true);
				    consume1.updateGoodsSprite(true);
				    // Large first costs are shown in units of 10000 with a suffix word. Example:
				    // 2,500,000 becomes 250 through integer division, and any remainder is
				    // dropped.
				    if(costNum>=1000000)
				    {
					    num1.text = costVo.getNumStr((ulong)(costNum / 10000)) + LanguageManager.GetWord("ComposeView_1000");
				    }
				    else
				    {
					    num1.text = costVo.getNumStr((ulong)costNum);
				    }
				    if(costNum>costVo.num)
				    {
					    notEnoughId=costId;
				    }
			    }
			    else
			    {
                    consume1.SetActive(false);
			    }
			    if(costArray.Length>1)
			    {
				    costId=(uint)costArray[1][0];
				    costNum=costArray[1][1];
				    ItemVo costVo=GoodsConst.GetItemVO(costId);
				    consume2.setGoods(costId,0,true);
				    consume2.updateGoodsSprite(true);
				    num2.text=costVo.getNumStr((ulong)costNum);
				    // The first cost keeps priority: the second only sets notEnoughId when the
				    // first could be paid.
				    if(notEnoughId==0&&costNum>costVo.num)
				    {
					    notEnoughId=costId;
				    }
			    }
			    else
			    {
				    consume2.SetActive(false);
			    }
		    }
	    }

        /// <summary>
        /// Returns the first slot with no goods, in slot order, or null when all three are filled.
        /// </summary>
        ItemContainer GetEmptyItem()
        {
            foreach (ItemContainer item in items)
            {
                if (item.GoodsId == 0)
                {
                    return item;
                }
            }
            return null;
        }

	    /// <summary>
	    /// Full reset of ids, slots, bag list, cost panel and target; the order keeps the bag
	    /// reload after selectIds is emptied.
	    /// </summary>
	    void ClearSelectItems()
	    {
		    selectIds.Clear();
		    RemoveItems();
		    Singleton<SimpleBagView>.Instance.ReLoad(false);
		    UpdateCost(0);
		    SetItemData(target,0,0);
	    }

        void RemoveItems()
        {
            foreach (ItemContainer item in items)
            {
                RemoveItem(item);
            }
        }

	    /// <summary>
	    /// Removes one id; only when none remain are the cost and target cleared. An id that is not
	    /// selected changes nothing and skips the reload.
	    /// </summary>
	    void ClearSelectItems(uint id)
	    {
            int index = selectIds.IndexOf(id);
            if (index != -1)
            {
                selectIds.RemoveAt(index);
                if (selectIds.Count == 0)
                {
                    UpdateCost(0);
                    SetItemData(target, 0,0);
                }
                Singleton<SimpleBagView>.Instance.ReLoad(false);
            }
	    }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 1 from ComposeMode resets the whole panel, then looks up m_NewEquipID, first in
            // GoodsMode and then in RoleMode's equip set 0, to show it in the new-items alert.
            if (code == 1)
            {
                ClearSelectItems();
                selectIds.Clear();
                Singleton<SimpleBagView>.Instance.ReLoad(false);
                UpdateCost(0);
                PCustomDataType.PGoods pGoods = Singleton<GoodsMode>.Instance.GetPGoodsById((Singleton<ComposeMode>.Instance.m_NewEquipID));
                if (pGoods == null)
                {
                    pGoods = Singleton<RoleMode>.Instance.GetCurEquipSetList(0).Find(o => { return o.id == Singleton<ComposeMode>.Instance.m_NewEquipID; });
                }
                // If the new id is found in neither place, the alert is skipped and the reset
                // still stands.
                if (pGoods != null)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(pGoods.goodsId, 1, 0, (int)Singleton<ComposeMode>.Instance.m_NewEquipID);
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            SimpleBagState simpleBagState = SimpleBagState.BAG_BODY_DRAGON;
            // The bag opens after a 0.02 second timer, while the reset below runs at once, so the
            // panel is empty before the bag's callbacks can fill it.
            vp_Timer.In(0.02f, delegate ()
            {
                // Passes the callbacks: OnClickItem for picks, FilterEquip for which items are
                // listed, selectOpenId for the preset selection and showArrowRule for arrow
                // markers.
                Singleton<SimpleBagView>.Instance.OpenView(this.gameObject.GetComponent<UIPanel>(), simpleBagState, OnClickItem, FilterEquip, false, selectOpenId, showArrowRule, null, null, SimpleBagView.ShowType.Bag);
            });
            ClearSelectItems();
            SetItemData(target, 0, 0);
            UpdateNum();
            dic = Singleton<SimpleBagView>.Instance.PurpleEquipCountDic.Where(i => i.Value >= 3).ToDictionary(j => j.Key, k => k.Value);
        }

        /// <summary>
        /// Counts every owned copy of the template across worn equipment, GoodsMode's full
        /// dictionary and dragon spirit equipment; three or more means a full compose set exists.
        /// totalCount is a byte.
        /// </summary>
        bool showArrowRule(PCustomDataType.PGoods goods)
        {
            byte totalCount = 0;
            foreach(var item in Singleton<RoleMode>.Instance.equipList)
            {
                if(item.goodsId == goods.goodsId)
                {
                    totalCount += 1;
                }
            }
            foreach(var item in Singleton<GoodsMode>.Instance.AllDic.Values)
            {
                if (item.goodsId == goods.goodsId)
                {
                    totalCount += 1;
                }
            }
            foreach(var item in Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList)
            {
                if (item.goodsId == goods.goodsId)
                {
                    totalCount += 1;
                }
            }
            return totalCount >= 3;
        }

        /// <summary>
        /// Picks the first template in dic (in dictionary enumeration order) and clicks the bag
        /// item with that id, which starts the same auto-fill as a manual pick.
        /// </summary>
        void AutoSelect()
        {
            dic = Singleton<SimpleBagView>.Instance.PurpleEquipCountDic.Where(i => i.Value >= 3).ToDictionary(j => j.Key, k => k.Value);
            if(dic.Count > 0)
            {
                Singleton<SimpleBagView>.Instance.ReLoad(false);
                id = dic.FirstOrDefault().Key;
                OnClickItem(Singleton<SimpleBagView>.Instance.GetItem(id));
            }
        }

        /// <summary>
        /// Looks for openId in worn, then bag, then constellation equipment, and clicks only the
        /// first match.
        /// </summary>
        void selectOpenId()
        {
            if (openId != 0)
            {
                List<PCustomDataType.PGoods> equipList = Singleton<SimpleBagView>.Instance.EquipList;
                if (equipList != null && equipList.Count > 0)
                {
                    foreach (PCustomDataType.PGoods p in equipList)
                    {
                        if (p.id == openId)
                        {
                            OnClickItem(p);
                            return;
                        }
                    }
                }
                List<PCustomDataType.PGoods> bagEquipList = Singleton<SimpleBagView>.Instance.BagEquipList;
                if (bagEquipList != null && bagEquipList.Count > 0)
                {
                    foreach (PCustomDataType.PGoods p2 in bagEquipList)
                    {
                        if (p2.id == openId)
                        {
                            OnClickItem(p2);
                            return;
                        }
                    }
                }
                List<PCustomDataType.PGoods> constellationEquipList = Singleton<SimpleBagView>.Instance.ConstellationEquipList;
                if (constellationEquipList != null && constellationEquipList.Count > 0)
                {
                    foreach (PCustomDataType.PGoods p3 in constellationEquipList)
                    {
                        if (p3.id == openId)
                        {
                            OnClickItem(p3);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The matching removal happens in CancelUpdateHandler. Removing a new DataUpateHandler
        /// works because delegates with the same target and method compare equal.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<ComposeMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(RoleModeDataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<ComposeMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(RoleModeDataUpdated);
        }

        /// <summary>
        /// The bag panel belongs to this view, so it is closed here rather than left open over
        /// other views.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<SimpleBagView>.Instance.CloseView();
        }

        public override void Clear()
        {
            // Resets openId before the base clear so that a later plain open does not pre-select
            // the old item.
            openId = 0;
            base.Clear();
        }
    }
}
