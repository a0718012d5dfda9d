/*
 * Drives the forging panel, which has four suit tabs, a side bag of equipment to pick from, and
 * slots for the chosen item, its material cost and the result. Picking a tab loads that suit's
 * SysSuitVo, reopens SimpleBagView filtered by FilterEquip and redraws the suit bonus text.
 * Picking a bag item fills the cost and result slots from the curSuitVo.goods row chosen by
 * curEquipVoGrade. The OK button checks the material count and then asks ForgingControl to forge;
 * the success notice from ForgingMode reselects an item and redraws the suit text. Separately,
 * each GoodsMode grid update recomputes a marker per tab showing whether an equipped item could be
 * forged there.
 */
using System.Collections.Generic;
using com.game.module.fight.vo;
using UnityEngine;
using com.game.manager;
using com.game.module.test;

using com.game.consts;
using com.game.utils;
using com.game.vo;
using com.game.data;
using com.game.Public.Message;
using com.u3d.bases.controller;
using com.game.start;
using com.game.module.Bag;
using com.game.sound;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;

using deleg = com.game.module.test.DataUpateHandler;
using com.game.module.Alchemy.SimpleBag;

namespace Assets.Scripts.com.game.module.Alchemy.Forging
{
    public class ForgingView : BaseView<ForgingView>
    {
        private UILabel prefixEffectc;
        private UILabel prefixEffectcDesc;
        private UILabel suit;
        private UILabel suitDescNum;
        private UILabel suitDesc_6;
        private UILabel suitDesc_8;
        private UILabel suitDesc_10;
        private UIToggle chb_brave;
        private UIToggle chb_holy;
        private UIToggle chb_sky;
        private UIToggle chb_endless;

        /// <summary>
        /// Id of the bag entry to reselect after a reload. Every assignment here writes 0, which
        /// makes selectOpenId take the first entry.
        /// </summary>
        private uint openId = 0;

        /// <summary>
        /// Item chosen in the bag, or null when nothing is chosen. The OK button, UpdateItem and
        /// curEquipVoGrade read it together with curEquipVo.
        /// </summary>
        public PCustomDataType.PGoods curEquip = null;
        public SysEquipVo curEquipVo = null;
        private ItemContainer costItemIcon;
        private ItemContainer costIcon;
        private ItemContainer resultsIcon;
        private UILabel costItemName;
        private UILabel costName;
        private UILabel resultsName;

        private UILabel costNum;
        private SysSuitVo curSuitVo;

        /// <summary>
        /// Gate for the OK button. Each send stores Time.time + 0.5, and the next send needs
        /// Time.time to exceed that by more than 0.5, so a send at t=10 blocks further sends until
        /// just after t=11.
        /// </summary>
        private float buttonTime = 0;

        /// <summary>
        /// Selected tab, 1 to 4 in toggle order. It is also the SysSuitVo id, and curTab minus one
        /// is the prefix an item must have to be offered.
        /// </summary>
        private int curTab = 1;

        /// <summary>
        /// One marker object per tab in the order brave, holy, sky, endless, so index i belongs to
        /// suit id i + 1 in UpdateHHHD.
        /// </summary>
        private List<GameObject> hhhdList;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            // Also passed to RulesView, so the rule button opens the rules for this panel id.
            get { return 365; }
        }

        /// <summary>
        /// Row of curSuitVo.goods for the current equipment's grade, clamped to the last row. With
        /// 5 rows, grade 3 gives row 2 and grade 7 gives row 4; it is 0 when no equipment or suit
        /// is set.
        /// </summary>
        public int curEquipVoGrade
        {
            get
            {
                //如果当前装备等级过高，则取最高配置材料的装备
                if (curEquipVo != null && curSuitVo != null)
                {
                    return curEquipVo.grade >= curSuitVo.goods.Length ? curSuitVo.goods.Length - 1 : curEquipVo.grade - 1;
                }
                return 0;
            }
        }

        protected override void Init()
        {
            prefixEffectc = this.FindInChild<UILabel>("left/prefixEffectc");
            prefixEffectcDesc = this.FindInChild<UILabel>("left/prefixEffectcDesc");
            suit = this.FindInChild<UILabel>("left/suit");
            suitDescNum = this.FindInChild<UILabel>("left/suit/DescNum");

            suitDesc_6 = this.FindInChild<UILabel>("left/6suitDesc");
            suitDesc_8 = this.FindInChild<UILabel>("left/8suitDesc");
            suitDesc_10 = this.FindInChild<UILabel>("left/10suitDesc");
            chb_brave = this.FindInChild<UIToggle>("function/chb_brave");
            chb_holy = this.FindInChild<UIToggle>("function/chb_holy");
            chb_sky = this.FindInChild<UIToggle>("function/chb_sky");
            chb_endless = this.FindInChild<UIToggle>("function/chb_endless");

            // All four toggles share one handler, which tells them apart through UIToggle.current.
            chb_endless.onStateChange = chb_sky.onStateChange = chb_holy.onStateChange = chb_brave.onStateChange = onStateChange;

            // Each goods row is [material item id, required count]. With enough material in the
            // bag the request is sent; otherwise the get-it guide opens for that material item.
            this.FindInChild<Button>("btn_ok").onClick = delegate(GameObject o)
            {
                if (curEquip != null)
                {                    
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)curSuitVo.goods[curEquipVoGrade][0], -1) >= curSuitVo.goods[curEquipVoGrade][1])
                    {
                        if (Time.time - buttonTime > 0.5f)
                        {
                            buttonTime = Time.time + 0.5f;

                            Singleton<ForgingControl>.Instance.Send_14_49(GoodsConst.GetGoodsRepos(curEquip), curEquip.id);
                        }
                    }
                    else
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)curSuitVo.goods[curEquipVoGrade][0]);
                    }                  
                    
                    // Returning here means the no-selection message below shows only when curEquip
                    // is null.
                    return;
                }
                MessageManager.Show(LanguageManager.GetWord("ForgingView_600"), MessageManager.ShowType.NORMAL);
            };

            this.FindInChild<Button>("rule").onClick = delegate(GameObject o)
            {
                global::com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
            };

            // AddMissingComponent reuses an ItemContainer already on the slot or adds one; each
            // slot's name and count labels are then looked up under it.
            costItemIcon = NGUITools.AddMissingComponent<ItemContainer>(FindChild("right/itemL")).initContainer();
            costItemName = costItemIcon.FindInChild<UILabel>("name");
            costIcon = NGUITools.AddMissingComponent<ItemContainer>(FindChild("right/itemR")).initContainer();
            costName = costIcon.FindInChild<UILabel>("name");
            costNum = costIcon.FindInChild<UILabel>("num");
            resultsIcon = NGUITools.AddMissingComponent<ItemContainer>(FindChild("right/item")).initContainer();
            resultsName = resultsIcon.FindInChild<UILabel>("name");

            hhhdList = new List<GameObject>();
            hhhdList.Add(FindChild("function/chb_brave/hhhd"));
            hhhdList.Add(FindChild("function/chb_holy/hhhd"));
            hhhdList.Add(FindChild("function/chb_sky/hhhd"));
            hhhdList.Add(FindChild("function/chb_endless/hhhd"));
        }

        private void onStateChange(bool state)
        {
            // Only the toggle switching on acts; the one switching off also calls here with false
            // and is ignored.
            if (state)
            {
                openId = 0;

                // UIToggle.current is the toggle whose change is being reported, and it maps to
                // tabs 1 to 4.
                if (UIToggle.current == chb_brave)
                {
                    curTab = 1;
                }
                else if (UIToggle.current == chb_holy)
                {
                    curTab = 2;
                }
                else if (UIToggle.current == chb_sky)
                {
                    curTab = 3;
                }
                else if (UIToggle.current == chb_endless)
                {
                    curTab = 4;
                }
                // The tab number is the suit id, so curSuitVo is reloaded before anything below
                // reads it.
                curSuitVo = BaseDataMgr.instance.GetDataById<SysSuitVo>((uint)curTab);

                // The bag opens after a 0.02 second vp_Timer delay, so the ReLoad, suit text
                // update and clear below run before it. selectOpenId is handed to the bag together
                // with the filter.
                vp_Timer.In(0.02f, () => Singleton<SimpleBagView>.Instance.OpenView(
                    gameObject.GetComponent<UIPanel>(),
                    SimpleBagState.BAG_BODY_DRAGON,
                    this.OnClickItem,
                    this.FilterEquip, false, selectOpenId));

                Singleton<SimpleBagView>.Instance.ReLoad(false);

                UpdateSuitInfo();

                // Empties the three slots and curEquip, so nothing selected under the previous tab
                // stays shown.
                clear();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The bag is opened here if it has no gameObject yet or chb_brave is already on;
            // otherwise the tab handler reloads it.
            bool braveOn = chb_brave.value;
            if (!Singleton<SimpleBagView>.Instance.gameObject || braveOn)
            {
                vp_Timer.In(0.02f, () => Singleton<SimpleBagView>.Instance.OpenView(
                    gameObject.GetComponent<UIPanel>(),
                    SimpleBagState.BAG_BODY_DRAGON,
                    this.OnClickItem,
                    this.FilterEquip, false, selectOpenId));

                clear();
            }

            // Suit id 1 matches the brave tab switched on next. When brave was already on, the
            // block below relies on it for UpdateSuitInfo.
            curSuitVo = BaseDataMgr.instance.GetDataById<SysSuitVo>(1);
            chb_brave.value = true;
            if (braveOn)
            {
                curTab = 1;
                openId = 0;
                UpdateSuitInfo();
            }
        }

        /// <summary>
        /// Fills the three slots from curEquip and the material row picked by curEquipVoGrade, or
        /// empties them when nothing is selected.
        /// </summary>
        private void UpdateItem()
        {
            if (curEquip != null)
            {
                costItemIcon.setGoods(curEquip.goodsId, curEquip.id, true);
                costItemName.text = VoUtils.GetEquipNameShow(curEquip);

                costIcon.setGoods((uint)curSuitVo.goods[curEquipVoGrade][0], 0);

                int hasCost = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)curSuitVo.goods[curEquipVoGrade][0], -1);
                // Shows have/need, such as 3/5, behind one color tag when have meets need and
                // another when it falls short.
                costNum.text = (hasCost >= curSuitVo.goods[curEquipVoGrade][1] ? "[09C600]" : "[FF0001]") + hasCost + "/" + curSuitVo.goods[curEquipVoGrade][1];

                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)curSuitVo.goods[curEquipVoGrade][0]);
                costName.text = vo.name;

                //show the meta equip
                resultsIcon.setGoods(curEquip.goodsId, 0, false, curEquip.prefix + 1);
                resultsIcon.GetComponent<BoxCollider>().enabled = false;
                resultsName.text = string.Format(LanguageManager.GetWord("ForgingView_100"), curSuitVo.name) + curEquipVo.name;

                costItemIcon.updateGoodsSprite(true);
                costIcon.updateGoodsSprite(true);
                resultsIcon.updateGoodsSprite(true);
            }
            else
            {
                clear();
            }
        }

        /// <summary>
        /// Writes the suit panel for curTab. The piece count is the number of items in the current
        /// equip set whose prefix equals curTab.
        /// </summary>
        private void UpdateSuitInfo()
        {
            List<PCustomDataType.PGoods> suitPgList = Singleton<RoleMode>.Instance.GetCurEquipSetList();
            string name = string.Empty;
            int count = 0;
            // Tab 1 uses curSuitVo's own name, which is suit 1. Tabs 2 to 4 join the formatted
            // names of suit ids 1 up to the tab number, so tab 3 joins suits 1, 2 and 3.
            switch (curTab)
            {
                case 1:
                    name = string.Format(LanguageManager.GetWord("ForgingView_100"), curSuitVo.name);
                    break;
                case 2:
                    for (uint id = 1; id <= 2; id++)
                    {
                        name += string.Format(LanguageManager.GetWord("ForgingView_100"), BaseDataMgr.instance.GetDataById<SysSuitVo>(id).name);
                    }
                    break;
                case 3:
                    for (uint id = 1; id <= 3; id++)
                    {
                        name += string.Format(LanguageManager.GetWord("ForgingView_100"), BaseDataMgr.instance.GetDataById<SysSuitVo>(id).name);
                    }
                    break;
                case 4:
                    for (uint id = 1; id <= 4; id++)
                    {
                        name += string.Format(LanguageManager.GetWord("ForgingView_100"), BaseDataMgr.instance.GetDataById<SysSuitVo>(id).name);
                    }
                    break;
            }
            for (int i = 0; i < suitPgList.Count; i++)
            {
                if (suitPgList[i].prefix == curTab)
                {
                    ++count;
                }
            }

            if (count >= 6)
            {
                // A count of 6 or more gets the same tag used for enough material; lower counts
                // get the other tag.
                suitDescNum.text = "[09C600]" + string.Format(LanguageManager.GetWord("ForgingView_400"), count);    
            }
            else
            {
                suitDescNum.text = "[9d7354]" + string.Format(LanguageManager.GetWord("ForgingView_400"), count);    
            }
            
            suit.text = prefixEffectc.text = string.Format(LanguageManager.GetWord("ForgingView_100"), curSuitVo.name);
            // Each suit_att row is [pieces needed, bonus value], and rows 0 to 2 fill the three
            // bonus lines.
            suitDesc_6.text = changeColor(count, curSuitVo.suit_att[0][0]) + string.Format(LanguageManager.GetWord("ForgingView_300"),
                curSuitVo.suit_att[0][0],
                name,
                curSuitVo.suit_att[0][1]);

            suitDesc_8.text = changeColor(count, curSuitVo.suit_att[1][0]) + string.Format(LanguageManager.GetWord("ForgingView_300"),
                curSuitVo.suit_att[1][0],
                name,                               
                curSuitVo.suit_att[1][1]);
            suitDesc_10.text = changeColor(count, curSuitVo.suit_att[2][0]) + string.Format(LanguageManager.GetWord("ForgingView_300"),
                curSuitVo.suit_att[2][0],
                name,
                curSuitVo.suit_att[2][1]);

            prefixEffectcDesc.text = string.Format(LanguageManager.GetWord("ForgingView_200"), curSuitVo.att);
        }

        /// <summary>
        /// Highlights a bonus line when the owned count equals its threshold or is one above it.
        /// With a threshold of 6, counts 6 and 7 are highlighted but 8 is not.
        /// </summary>
        private string changeColor(int hasCout, int count)
        {
            if (hasCout == count || hasCout == count + 1)
            {
                return "[09C600]";
            }
            else
            {
                return "[9d7354]";
            }
        }


        /// <summary>
        /// Bag filter. It keeps equipment the role's job can wear whose color is at least the
        /// suit's and whose star equals it. The item's prefix must also be one below curTab, so tab
        /// 2 offers only prefix 1 items.
        /// </summary>
        private bool FilterEquip(PCustomDataType.PGoods p)
        {
            var pVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(p.goodsId);

            if (p != null)
            {
                if (!GoodsConst.IsEquip(p.goodsId))
                {
                    return false;
                }
                if (!VoUtils.IsJobCanEquip(p))
                {
                    return false;
                }
            }
            return pVo.color >= curSuitVo.color &&
                   pVo.star == curSuitVo.star &&
                   p.prefix == curTab - 1;
        }

        /// <summary>
        /// Called by the bag on a click and by selectOpenId. Null clears the selection through
        /// UpdateItem, which then calls clear.
        /// </summary>
        private void OnClickItem(PCustomDataType.PGoods pg = null)
        {
            if (pg == null)
            {
                curEquip = null;
                curEquipVo = null;
                UpdateItem();
                return;
            }

            curEquip = pg;
            curEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(curEquip.goodsId);

            Singleton<SimpleBagView>.Instance.ReLoad(false);

            UpdateItem();
        }

        /// <summary>
        /// Chooses the bag entry to select after the bag opens or after a forge. With openId 0 it
        /// takes the first entry, otherwise the first entry whose id matches. A null or empty list,
        /// or no match, clears the selection.
        /// </summary>
        private void selectOpenId()
        {
            List<PCustomDataType.PGoods> list = Singleton<SimpleBagView>.Instance.EquipList;
            if (list != null && list.Count > 0)
            {
                foreach (PCustomDataType.PGoods pg in list)
                {
                    if (openId == 0)
                    {
                        OnClickItem(pg);
                        // After 0.1 seconds the bag's onbody toggle is set on.
                        vp_Timer.In(0.1f, () => Singleton<SimpleBagView>.Instance.onbody.value = true);
                        return;
                    }

                    if (pg.id == openId)
                    {
                        OnClickItem(pg);
                        vp_Timer.In(0.1f, () => Singleton<SimpleBagView>.Instance.onbody.value = true);
                        return;
                    }
                }
            }

            OnClickItem(null);
        }

        /// <summary>
        /// Empties the three slots and drops curEquip while leaving curEquipVo as it was, then
        /// reloads the bag.
        /// </summary>
        private void clear()
        {
            costItemName.text = string.Empty;
            costName.text = string.Empty;
            resultsName.text = string.Empty;

            costItemIcon.Clear();
            costIcon.Clear();
            resultsIcon.Clear();

            curEquip = null;

            Singleton<SimpleBagView>.Instance.ReLoad(false);
        }

        /// <summary>
        /// Must be paired with CancelUpdateHandler. Removing with a new delegate for the same
        /// method works because C# delegates compare by target and method.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ForgingMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdate);
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateHhhd;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ForgingMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdate);
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateHhhd;
        }

        public void DataUpdate(object sender, int code)
        {
            // Runs after a successful forge. openId is reset so the first bag entry is reselected,
            // the bag reloads, and the suit text is redrawn.
            if (code == ForgingMode.UPDATE_FORGING)
            {
                openId = 0;

                Singleton<SimpleBagView>.Instance.ReLoad(false);
                selectOpenId();

                UpdateSuitInfo();
            }
        }

        private void UpdateHhhd(object sender, int code)
        {
            // Only bag grid changes recompute the tab markers.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GRID)
            {
                UpdateHHHD();
            }
        }

        /// <summary>
        /// Switches on marker i when any equipped item in slot position 10 or lower passes
        /// FilterEquip's color, star and prefix test for suit i + 1. The bag must also hold enough
        /// of that suit's material for the item's grade row.
        /// </summary>
        private void UpdateHHHD()
        {
            List<PCustomDataType.PGoods> equipsPgList = new List<PCustomDataType.PGoods>();

            //去掉坐骑和宠物背饰
            foreach (PCustomDataType.PGoods pg in Singleton<RoleMode>.Instance.equipList)
            {
                SysEquipVo vo = VoUtils.GetEquiptVo(pg);
                if (vo.pos <= 10)
                {
                    equipsPgList.Add(pg);
                }
            }

            for (int i = 0; i < hhhdList.Count; i++)
            {
                bool labelState = false;
                // Suit ids 1 to 4 follow the marker order.
                SysSuitVo curVo = BaseDataMgr.instance.GetDataById<SysSuitVo>((uint)(i + 1));

                for (int j = 0; j < equipsPgList.Count; j++)
                {
                    PCustomDataType.PGoods pGoods = equipsPgList[j];
                    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
                    // The same clamped row index as curEquipVoGrade, computed for each item and
                    // suit.
                    int num = vo.grade >= curVo.goods.Length ? curVo.goods.Length - 1 : vo.grade - 1;
                    int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)curVo.goods[num][0], -1);
                    // (i + 1) - 1 is the prefix FilterEquip requires on tab i + 1, which is i.
                    if (vo.color >= curVo.color && vo.star == curVo.star && pGoods.prefix == (i + 1) - 1 && count>=curVo.goods[num][1])
                    {
                        labelState = true;
                        break;
                    }
                }
                hhhdList[i].SetActive(labelState);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Closes the side bag together with this panel.
            Singleton<SimpleBagView>.Instance.CloseView();
        }
    }
}
