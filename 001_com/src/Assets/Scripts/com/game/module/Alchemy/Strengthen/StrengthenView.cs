/*
 * Runs the equipment strengthening panel. It picks an equipped item in slots 1 to 10, shows its
 * current and next strengthen values, costs and success rate, and sends strengthen or upgrade
 * requests through StrengthenControl. A selection can come from HandleAfterOpenView, ChoiceEquip
 * or the SimpleEquipList event, and each goes through onEquipClick, which stores the curSelect*
 * fields that the other methods read. setEquipInfo then switches between an upgrade layout and a
 * normal strengthen layout. Server results arrive through DataUpdateStreng, which also keeps the
 * auto-strengthen loop going: each success sends the next request while isAuto stays true.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using System;
using com.game.data;
using com.game.vo;
using com.game.utils;
using com.game.consts;
using com.game.module.Task;
using com.game.module.Mall;
using com.game.Public.Message;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using System.Collections.Generic;
using Com.Game.Module.Lottery;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Role.Equip;
using PCustomDataType;
using Assets.Scripts.com.game.module.Task;
using Com.Game.Module.Waiting;
using com.game.Public.Rules;


namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
    internal class StrengthenView : BaseView<StrengthenView>
    {
        private  ItemContainer equipIcon;
        private  ItemContainer nextEquipIcon;
        public Button btnCer;

        private  UILabel curProperty;
        private  UILabel nextProperty;
        private  UILabel curInfo;
        private  UILabel rate;
        private  UILabel rateDesc;
        private  UILabel MaxDesc;
        private  UILabel itemCount;
        private UILabel gold;
        private UILabel curPropLabel;
        private UILabel nextPropLabel;
        private UILabel curStrengthenLvl;
        private UILabel nextStrengthenLvl;

        private  Button btnAuto;
        private  Button btnStop;
        private Button btnUpgrade;

        private GameObject autoBuyGo;

        private ItemContainer itemContainer;
        private ItemContainer goldContainer;
        private Button btn_cer_10;

        /// <summary>
        /// Selection state, written together in onEquipClick. Most methods below read
        /// curSelectEquipPos and curSelectEquipVo without a null check, so they assume a selection
        /// has already been made.
        /// </summary>
        private PCustomDataType.PGoods curSelectEquip;
        private PCustomDataType.PEquipPos curSelectEquipPos;
        private SysEquipVo curSelectEquipVo;

        private GameObject consum;
        private GameObject none;
        private GameObject container1;
        private GameObject container2;
        private GameObject properSprite;


        private UILabel Lvlreminder;
        private UILabel reminder;




        //是否自动强化
        private bool _isAuto;

        //强化内容
        private int[][] stren_att;

        private SysEquipVo _equipVo;

        public override ViewLayer layerType
	    {
		    get { return ViewLayer.NoneLayer; }
	    }

        /// <summary>
        /// Also passed to RulesView.ShowWindow in Init, so the rules window opens the entry for
        /// this panel id.
        /// </summary>
        public override int panelID
        {
            get { return 2; }
        }

        /// <summary>
        /// Caches every widget by its path under the view root and wires the button handlers. It
        /// must run before any refresh method, because those methods write straight into these
        /// fields.
        /// </summary>
        protected override void Init()
        {
            Lvlreminder = FindInChild<UILabel>("info/UpgradeContainer/Lvlreminder");
            reminder = FindInChild<UILabel>("info/UpgradeContainer/reminder");
            // 规则
            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o)
            {
                RulesView.instance.ShowWindow(panelID);
            };

            // equipIcon shows the current position, and nextEquipIcon is fed a copy of it one
            // strengthen level higher in setEquipInfo.
            equipIcon = FindChild("info/equipInfo/icon").AddMissingComponent<ItemContainer>().initContainer();
            nextEquipIcon = FindChild("info/equipInfo/nextIcon").AddMissingComponent<ItemContainer>().initContainer();
            properSprite = FindChild("info/equipInfo/Sprite");
            curProperty = FindInChild<UILabel>("info/equipInfo/Sprite/curAtk");
            nextProperty = FindInChild<UILabel>("info/equipInfo/Sprite/nextAtk");
            nextPropLabel = FindInChild<UILabel>("info/equipInfo/Sprite/nextPropLabel");
            curPropLabel = FindInChild<UILabel>("info/equipInfo/Sprite/curPropLabel");
            curStrengthenLvl = FindInChild<UILabel>("info/equipInfo/Sprite/curStrengthenLvl");
            nextStrengthenLvl = FindInChild<UILabel>("info/equipInfo/Sprite/nextStrengthenLvl");
            rate = FindInChild<UILabel>("info/equipInfo/Sprite/rate");
            rateDesc = FindInChild<UILabel>("info/equipInfo/Sprite/rateLabel");
            MaxDesc = FindInChild<UILabel>("info/equipInfo/Sprite/MaxDesc");
            itemCount = FindInChild<UILabel>("info/consum/item/num");
            gold = FindInChild<UILabel>("info/consum/gold/num");
            itemContainer = FindChild("info/consum/item").AddMissingComponent<ItemContainer>();
            // goldContainer is set once here to the fixed item id 900003. itemContainer, by
            // contrast, is re-initialised on every refresh because its item id depends on the cost
            // table.
            goldContainer = FindChild("info/consum/gold").AddMissingComponent<ItemContainer>();
            goldContainer.initContainer();
            goldContainer.setGoods((UInt32)900003, 0, true, 0);
            goldContainer.updateGoodsSprite(true);

            autoBuyGo = FindChild("info/autoBuy");
            autoBuyGo.SetActive(false);

            consum = FindChild("info/consum");
            none = FindChild("info/none");
            none.SetActive(false);
            // The toggle reads and writes StrengthenMode.AutoBuyItem directly, so the choice
            // survives after the view closes. OnUpgrade, onCerClicked_10 and doEquipStren all read
            // it.
            UIToggle toggle = FindInChild<UIToggle>("info/autoBuy");
            toggle.value = Singleton<StrengthenMode>.Instance.AutoBuyItem;
            toggle.onStateChange = delegate(bool b)
            {
                Singleton<StrengthenMode>.Instance.AutoBuyItem = b;
            };

            btnCer = FindInChild<Button>("info/btnContainer/btn_cer");
            btnCer.onClick = onCerClicked;
            btn_cer_10 = FindInChild<Button>("info/btnContainer/btn_certen");
            btn_cer_10.onClick = onCerClicked_10;

            btnStop = FindInChild<Button>("info/btnContainer/btn_stop");
            btnStop.onClick = onBtnStop;

            btnUpgrade = FindInChild<Button>("info/UpgradeContainer/btn_upgrade");
            btnUpgrade.onClick = OnUpgrade;

            btnAuto = FindInChild<Button>("info/btnContainer/btn_auto");
            btnAuto.onClick = onBtnAuto;

            container1 = FindChild("info/btnContainer");
            container2 = FindChild("info/UpgradeContainer");
        }

        /// <summary>
        /// After each set, exactly one of btnAuto and btnStop is active. Setting false is also how
        /// every failure path ends the auto-strengthen loop.
        /// </summary>
        private bool isAuto
        {
            get
            {
                return _isAuto;
            }
            set
            {
                _isAuto = value;
                btnAuto.SetActive(!value);
                btnStop.SetActive(value);
            }
        }

        /// <summary>
        /// temp comes from GetUpCost as two pairs. temp[0] holds the money id and amount, and
        /// temp[1] holds the item id and count. The two checks run in order and stop at the first
        /// shortfall, so a player short of both money and items only sees the money guide.
        /// </summary>
        private void OnUpgrade(GameObject go)
        {
            //去升级
            int[][] temp = Singleton<StrengthenMode>.Instance.GetUpCost(curSelectEquipPos);

            // The amount is cast to ulong to compare with the balance. For example, a cost of
            // 50000 against a balance of 40000 opens the guide for item 900003 and sends nothing.
            if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Gold) < (ulong)temp[0][1])
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900003);
                return;
            }
            // The -1 argument is passed as-is to getGoodsCountInBag, and the same value is used at
            // every call site in this view.
            int n = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)temp[1][0], -1);
            if (n < temp[1][1])
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)temp[1][0]);
                return;
            }
            // The auto-buy setting travels to the server as a byte, 1 when on and 0 when off.
            Singleton<StrengthenControl>.Instance.requestUpgrade((byte)curSelectEquip.pos, (byte)(Singleton<StrengthenMode>.Instance.AutoBuyItem?1:0));
        }

        private void onBtnStop(GameObject go)
        {
            isAuto = false;
        }

        /// <summary>
        /// Starts the auto loop only when the position is below max_stren and the player's vip
        /// value is 3 or more. The first request uses 10 tries, and later ones are sent from
        /// DataUpdateStreng.
        /// </summary>
        private void onBtnAuto(GameObject go)
        {
            if (curSelectEquipVo.max_stren <= curSelectEquipPos.stren)
            {
                MessageManager.Show(LanguageManager.GetWord("StrengthenView_1600"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (MeVo.instance.vip >= 3) //VIP开挂
            {
                isAuto = true;

                doEquipStren(go, 10);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("StrengthenView_1100"), MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// Resets auto mode, then picks a default equip. It tries slot 1 of the current equip set
        /// first. If that slot is empty, it takes the lowest-numbered occupied slot from 1 to 10.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            isAuto = false;

            curSelectEquip = Singleton<RoleMode>.Instance.getEquipByPos(1, MeVo.instance.EquipSet);

            if (curSelectEquip == null)
            {
                // Only GetCurEquipSetList(0) is searched, and slots outside 1 to 10 are filtered
                // out before sorting by pos.
                List<PGoods> list = Singleton<RoleMode>.Instance.GetCurEquipSetList(0)    //只查当前装备方案
                    .FindAll(o => o.pos >= 1 && o.pos <= 10);

                list.Sort((p1, p2) => p1.pos.CompareTo(p2.pos));

                if (curSelectEquip == null && list.Count > 0)
                    curSelectEquip = list[0];
            }

            // ChoiceEquip may then replace this choice with the first slot that can be
            // strengthened. If no slot is occupied, curSelectEquip stays null and ChoiceEquip
            // returns without selecting anything.
            ChoiceEquip(true);
            Singleton<SimpleEquipList>.Instance.UpdateUpTip();
        }

        /// <summary>
        /// Walks slots 1 to 10 in ascending order and takes the first one that AlchemyMode reports
        /// as able to strengthen or upgrade. If none qualifies, the earlier curSelectEquip is kept.
        /// For example, with slots 1 and 3 occupied and only slot 3 eligible, slot 3 becomes the
        /// selection.
        /// </summary>
        private void ChoiceEquip(bool isInit = true)
        {
            List<PGoods> list = Singleton<RoleMode>.Instance.GetCurEquipSetList(0)    //只查当前装备方案
                   .FindAll(o => o.pos >= 1 && o.pos <= 10);

            list.Sort((p1, p2) => p1.pos.CompareTo(p2.pos));

            foreach (PGoods p in list)
            {
                PCustomDataType.PEquipPos ePos = Singleton<RoleMode>.Instance.GetEquipPos(p.pos);
                if (Singleton<AlchemyMode>.Instance.checkEquipCanStrenOrUp(p, ePos))
                {
                    curSelectEquip = p;
                    break;
                }
            }

            // Reached with null only when no selection existed before and no slot qualified.
            if (curSelectEquip == null)
                return;

            Singleton<SimpleEquipList>.Instance.curSelectPos = curSelectEquip.pos;
            Singleton<SimpleEquipList>.Instance.preSelectPos = curSelectEquip.pos;
            // Both curSelectPos and preSelectPos are set first. UpdateCurSelectPos is called only
            // for a change after opening, and the initial call skips it.
            if (!isInit)
                Singleton<SimpleEquipList>.Instance.UpdateCurSelectPos();

            onEquipClick(Singleton<RoleMode>.Instance.GetEquipPos(curSelectEquip.pos), curSelectEquip);
        }

        /// <summary>
        /// Each += here has a matching -= in CancelUpdateHandler. Adding a subscription without its
        /// removal would leave the handler firing on a view that is no longer open.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler += onEquipClick;
            Singleton<RoleMode>.Instance.dataUpdated += updateGoldHandler;
            Singleton<GoodsMode>.Instance.dataUpdated += updateItem;
            Singleton<StrengthenMode>.Instance.dataUpdatedWithParam += DataUpdateStreng;
            Singleton<GlobalBuffMode>.Instance.dataUpdated += GlobalBuffUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= onEquipClick;
            Singleton<RoleMode>.Instance.dataUpdated -= updateGoldHandler;
            Singleton<GoodsMode>.Instance.dataUpdated -= updateItem;
            Singleton<StrengthenMode>.Instance.dataUpdatedWithParam -= DataUpdateStreng;
            Singleton<GlobalBuffMode>.Instance.dataUpdated -= GlobalBuffUpdate;
        }

        /// <summary>
        /// Refreshes costs on a bag change only while the position is in the upgrade state below
        /// max. In the normal strengthen layout, bag changes do not rewrite itemCount here.
        /// </summary>
        private void updateItem(object sender, int code)
        {
            //更新强化球数量
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS && curSelectEquipPos != null
                && Singleton<StrengthenMode>.Instance.IsUp(curSelectEquipPos) && !Singleton<StrengthenMode>.Instance.IsStrenMax(curSelectEquipPos.stren))
            {
                updateUpgradeItems(curSelectEquipPos);
            }
        }

        /// <summary>
        /// Code 10000 only refreshes the list tips. Code 10001 carries a bool param telling whether
        /// the last strengthen succeeded.
        /// </summary>
        private void DataUpdateStreng(object sender, int code, object param)
        {
            if (code == 10000)
            {
                Singleton<SimpleEquipList>.Instance.UpdateUpTip();
            }
            else if (code == 10001)
            {
                // The cast assumes code 10001 always comes with a boxed bool. Any other param type
                // would throw here.
                bool isSuccess = (bool)param;

                if (isSuccess)
                {
                    updateStrenRate();

                    if (curSelectEquip == null)
                        return;

                    // Re-reads the position from RoleMode rather than using curSelectEquipPos, so
                    // the check sees the level the server just updated.
                    PCustomDataType.PEquipPos ePos = Singleton<RoleMode>.Instance.GetEquipPos(curSelectEquip.pos);
                    if (!Singleton<AlchemyMode>.Instance.checkEquipCanStrenOrUp(curSelectEquip, ePos))    //选中的装备本身不能强化，强化的目标变为下一个可以强化的装备
                        ChoiceEquip(false);

                    if (isAuto)//自动强化
                    {
                        // One ten-times request goes out per success, with isAutoStrength set.
                        // doEquipStren ignores that flag, so it takes the same path as a press.
                        doEquipStren(null, 10, true);
                    }
                }
                else
                {
                    // Any failed result ends auto mode, and no further request is sent.
                    isAuto = false;
                }
            }
        }
        /// <summary>
        /// Code 1000 from GlobalBuffMode recomputes the rate label, since buffs add to the shown
        /// rate.
        /// </summary>
        private void GlobalBuffUpdate(object sender, int code)
        {
            if (code == 1000)
            {
                updateStrenRate();
            }
        }

        /// <summary>
        /// Closes the side equip list before the base clear. isAuto is reset last, so a reopened
        /// view starts with btnAuto showing.
        /// </summary>
        public override void Clear()
        {
            Singleton<SimpleEquipList>.Instance.CloseView();

            base.Clear();

            isAuto = false;
        }

        /// <summary>
        /// While StrengthenMode reports a strengthen task, all task navigation is turned off when
        /// the view closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (Singleton<StrengthenMode>.Instance.hasStrengthenTask)
                Singleton<TaskNavigator>.Instance.SetAllTask(false);
        }

        /// <summary>
        /// Swaps the cost area for the none placeholder. btnAuto is left alone while auto runs, so
        /// btnStop stays the visible control. btnStop is only ever hidden here, never shown.
        /// </summary>
        private void setBottmonVisible(bool visible)
        {
            consum.SetActive(visible);
            none.SetActive(!visible);

            btnCer.SetActive(visible);
            btn_cer_10.SetActive(visible);
            if (!isAuto)
                btnAuto.SetActive(visible);
            if (!visible)
                btnStop.SetActive(visible);
        }

        private void updateItemCount()
        {
            ulong num = Singleton<StrengthenMode>.Instance.GetStrenItemCost(curSelectEquip, curSelectEquipPos);

            if ((Singleton<GlobalBuffMode>.Instance.HavStrengStoneBuff()))
            {
                itemCount.text = LanguageManager.GetWord ("StrengthenView_100") + num;
                itemCount.color = ColorConst.GREEN_COLOR;
            }
            else
            {
                uint id = (UInt32)Singleton<StrengthenMode>.Instance.getUseId(curSelectEquipPos.stren);
                ItemVo vo = GoodsConst.GetItemVO(id);

                itemContainer.initContainer();
                itemContainer.setGoods(id, 0, true, 0);
                itemContainer.updateGoodsSprite(true);
                int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id, -1);

                itemCount.text = vo.getNumStr(num);
            }
        }

        /// <summary>
        /// A null pGoods is ignored, so the selection stays as it was. Choosing a different
        /// position stops auto mode, so a running loop never carries over to another slot.
        /// </summary>
        private void onEquipClick(PEquipPos equipPos, PGoods pGoods)
        {
            if (pGoods != null)
            {
                if (curSelectEquipPos != equipPos)
                    isAuto = false;
                curSelectEquip = pGoods;
                curSelectEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
                curSelectEquipPos = equipPos;
                setEquipInfo(pGoods, equipPos);
            }
        }

        /// <summary>
        /// Only fortune updates recolour the gold label: white when the strengthen cost is within
        /// MeVo.instance.gold, red otherwise. The label's text is not changed here.
        /// </summary>
        private void updateGoldHandler(object sender, int code)
        {
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)     //元宝、绑钻
            {
                if (curSelectEquip == null)
                    return;

                ulong totalGold = 0;

                totalGold = Singleton<StrengthenMode>.Instance.GetStrenGoldCost(curSelectEquip, curSelectEquipPos);
                if (totalGold <= MeVo.instance.gold)
                {
                    gold.color = ColorConst.WHITE_COLOR;
                }
                else
                {
                    gold.color = ColorConst.RED_COLOR;
                }
            }
        }
        private string getLv(int lvl,int grade)
        {
            if (grade > 0)
            {
                return string.Format(LanguageManager.GetWord("StrengthenView_1200"), grade, lvl - 150 * grade);
            }
            return lvl.ToString();
        }

        /// <summary>
        /// Fills both icons and labels, then chooses between two layouts. If IsUp holds and the
        /// level is below max, it shows the upgrade layout in container2. Otherwise it shows the
        /// strengthen layout in container1, which covers both the max-level case and the normal
        /// next-level view.
        /// </summary>
        private void setEquipInfo(PGoods pGoods, PEquipPos equipPos)
        {
            SysEquipVo vo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
            PEquip pEquip = pGoods.equip[0];

            equipIcon.setGoods(pGoods.goodsId, pGoods.id, true, 0);
            equipIcon.SetBind(pGoods.bind);
            equipIcon.setEquipEffect(equipPos);
            equipIcon.setEquipPos(equipPos);
            equipIcon.SetElement(pEquip.elemType);
            equipIcon.updateGoodsSprite(false);

            // DeepCopy keeps the increment off the shared equipPos, which curSelectEquipPos and
            // RoleMode still hold. Without it the current icon and the cost lookups would all read
            // the next level.
            PCustomDataType.PEquipPos nextPos = equipPos.DeepCopy();
            nextPos.stren += 1;
            nextEquipIcon.setEquipPos(nextPos);
            nextEquipIcon.GoodsInfo = pGoods;
            nextEquipIcon.SetBind(pGoods.bind);
            nextEquipIcon.setEquipEffect(nextPos);
            nextEquipIcon.SetElement(pEquip.elemType);
            nextEquipIcon.updateGoodsSprite(false);

            string text = GoodsConst.GetEquipPropertyName((uint)vo.id, true) + "：";
            curPropLabel.text = nextPropLabel.text = text;


            ushort lvl = equipPos.stren;
            // Entering the upgrade layout always clears auto mode, because the auto loop only
            // sends strengthen requests.
            if (Singleton<StrengthenMode>.Instance.IsUp(equipPos) && Singleton<StrengthenMode>.Instance.IsStrenMax(lvl) == false)
            {
                isAuto = false;
                container1.SetActive(false);
                container2.SetActive(true);
                itemContainer.SetActive(true);
                setBottmonVisible(true);
                // The upgrade button is enabled only when the player level is strictly greater
                // than the strengthen level. For example, level 151 against stren 150 enables it,
                // while level 150 against stren 150 does not.
                if (MeVo.instance.Level > lvl)
                {
                    btnUpgrade.isEnabled = true;
                }
                else
                {
                    btnUpgrade.isEnabled = false;
                }
                updateUpgradeItems(equipPos);
                properSprite.SetActive(false);
                // Integer division gives the grade. With lvl 300, reminder gets 2 and 1, and
                // Lvlreminder gets " 300" and 450.
                reminder.text = string.Format(LanguageManager.GetWord("StrengthenView_1400"), lvl / 150, 1);
                Lvlreminder.text = string.Format(LanguageManager.GetWord("StrengthenView_1500"), " " + lvl, lvl + 150);
            }
            else
            {
                container1.SetActive(true);
                container2.SetActive(false);
                itemContainer.SetActive(false);
                // At max, the whole bottom area and the property block are hidden. updateStrenRate
                // below then shows MaxDesc, provided max_stren agrees with IsStrenMax.
                if (Singleton<StrengthenMode>.Instance.IsStrenMax(lvl))
                {
                    setBottmonVisible(false);
                    properSprite.SetActive(false);
                }
                else
                {
                    properSprite.SetActive(true);
                    int nextProp = Singleton<StrengthenMode>.Instance.GetNextStrenProperty(pGoods, equipPos);
                    nextProperty.text = "+" + nextProp;
                    curProperty.text = "+" + Singleton<StrengthenMode>.Instance.GetStrenProperty(pGoods, equipPos);

                    nextStrengthenLvl.text = ((equipPos.stren) + 1).ToString();
                    curStrengthenLvl.text = equipPos.stren.ToString();

                    setBottmonVisible(true);

                    //花费的元宝
                    ulong totalGold = 0;

                    totalGold = Singleton<StrengthenMode>.Instance.GetStrenGoldCost(pGoods, equipPos);

                    ItemVo goldVo = GoodsConst.GetItemVO(900003u);
                    gold.text = goldVo.getNumStr(totalGold);

                    // Same colour rule as updateGoldHandler: a cost equal to the balance still
                    // shows white.
                    gold.color = totalGold <= MeVo.instance.gold ? ColorConst.WHITE_COLOR : (gold.color = ColorConst.RED_COLOR);
                }

                // Runs for both the max and non-max branches so the rate or MaxDesc stays in step
                // with the layout.
                updateStrenRate();
            }
        }

        /// <summary>
        /// Writes the upgrade cost from GetUpCost into the shared gold and itemCount labels, which
        /// the strengthen layout also uses.
        /// </summary>
        private void updateUpgradeItems(PEquipPos equipPos)
        {

            int[][] temp = Singleton<StrengthenMode>.Instance.GetUpCost(equipPos);
            ItemVo costGoldVo = GoodsConst.GetItemVO((uint)temp[0][0]);
            // Large amounts are shown divided by 10000 with a suffix word. Integer division
            // truncates, so 2500000 shows as 250 and 1234567 shows as 123.
            if (temp[0][1] >= 1000000)
            {
                gold.text = costGoldVo.getNumStr((ulong)(temp[0][1]/10000)) + LanguageManager.GetWord("StrengthenView_1700");
            }
            else
            {
                gold.text = costGoldVo.getNumStr((ulong)temp[0][1]);
            }

            // The colour check uses the full amount, not the shortened figure shown in the label.
            gold.color = (ulong)temp[0][1] <= MeVo.instance.gold ? ColorConst.WHITE_COLOR : (gold.color = ColorConst.RED_COLOR);

            ItemVo vo = GoodsConst.GetItemVO((uint)temp[1][0]);
            itemContainer.initContainer();
            itemContainer.setGoods((uint)temp[1][0], 0, true, 0);
            itemContainer.updateGoodsSprite(true);

            // Shows the required count only. The bag count is not part of the label.
            itemCount.text = vo.getNumStr((ulong)temp[1][1]);
        }

        /// <summary>
        /// Below max_stren it shows the base rate plus the extra rate. Otherwise it shows MaxDesc
        /// in place of both rate labels.
        /// </summary>
        public void updateStrenRate()
        {
            if (curSelectEquipPos.stren < curSelectEquipVo.max_stren)
            {
                NGUITools.SetActive(MaxDesc, false);
                NGUITools.SetActive(rate, true);
                NGUITools.SetActive(rateDesc, true);
            
                float extraRate = 0;

                // GetRate's value is divided by 100 and then passed through
                // CommonMode.GetfloatMinValue before display.
                float rate_temp = Singleton<StrengthenMode>.Instance.GetRate(curSelectEquipPos) / 100;
                rate_temp = Singleton<CommonMode>.Instance.GetfloatMinValue(rate_temp);

                // Checking for a non-zero strenRate leaves extraRate at 0 either way when
                // strenRate is 0, so this is simply extraRate = strenRate.
                if(curSelectEquipPos.strenRate != 0)
                {
                   extraRate = curSelectEquipPos.strenRate;
                }

                extraRate += Singleton<GlobalBuffMode>.Instance.GetStrengthenRateAdd(rate_temp);

                // The sum is capped in display only. For example, base 80 plus extra 30 shows
                // "100%", while base 40 plus extra 10 shows "+40% + 10%" in two colours.
                if (rate_temp + extraRate >= 100)
                {
                    rate.text = "[6cd000]100%[-]";
                }
                else
                {
                    rate.text = string.Format("[291e1c]+{0}% [-][6cd000]+ {1}%[-]", rate_temp, extraRate);
                }
            }
            else
            {
                NGUITools.SetActive(MaxDesc, true);
                NGUITools.SetActive(rate, false);
                NGUITools.SetActive(rateDesc, false);
            }
        }

        /// <summary>
        /// A single strengthen attempt, with the same checks as the auto path but with n = 1.
        /// </summary>
        private void onCerClicked(GameObject go)
        {
            doEquipStren(go, 1);
        }

        /// <summary>
        /// Sends a ten-try request after its own checks. No WaitingView is opened here, unlike
        /// doEquipStren.
        /// </summary>
        private void onCerClicked_10(GameObject go)
        {
            if (curSelectEquip == null)
                return;
            if (curSelectEquipVo.max_stren <= curSelectEquipPos.stren)
            {
                MessageManager.Show(LanguageManager.GetWord("StrengthenView_1600"), MessageManager.ShowType.NORMAL);
                return;
            }
            uint id = (uint)Singleton<StrengthenMode>.Instance.getUseId(curSelectEquipPos.stren);
            int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id, -1);
            ulong num = Singleton<StrengthenMode>.Instance.GetStrenItemCost(curSelectEquip, curSelectEquipPos);

            // An active strengthen-stone buff means items are never treated as short. The count is
            // cast through long so it compares with the ulong cost.
            bool noitem = !(Singleton<GlobalBuffMode>.Instance.HavStrengStoneBuff()) && (ulong)(long)goodsCount < num;

            if (noitem && !Singleton<StrengthenMode>.Instance.AutoBuyItem)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(id);
                return;
            }
            // With auto-buy on, the purchase dialog is shown even when the bag already holds
            // enough, and the request is sent only from its confirm callback.
            if (Singleton<StrengthenMode>.Instance.AutoBuyItem)
            {
               Singleton<MallMode>.Instance.ShowAutoBuyView(id, "stren_Item", true, delegate()
               {
                   Singleton<StrengthenControl>.Instance.startStren((byte)curSelectEquip.pos, 10, Singleton<StrengthenMode>.Instance.AutoBuyItem);
               }, null);
            }
            else
            {
                Singleton<StrengthenControl>.Instance.startStren((byte)curSelectEquip.pos, 10, Singleton<StrengthenMode>.Instance.AutoBuyItem);
            }
        }

        /**装备强化**/
        private void doEquipStren(GameObject go, byte n, bool isAutoStrength = false)
        {
            // With nothing selected this check is skipped and the null check below returns.
            if (curSelectEquip != null && curSelectEquipVo.max_stren <= curSelectEquipPos.stren)
            {
                MessageManager.Show(LanguageManager.GetWord("StrengthenView_1600"), MessageManager.ShowType.NORMAL);
                return;
            }

            // IsGuideClose stays false on every early return and on the item-guide path. It is set
            // true only just before a request is sent, either directly or from the auto-buy
            // confirm.
            IsGuideClose = false;
            if (curSelectEquip == null)
            {
                isAuto = false;
                return;
            }

            uint goodsId;
            int goodsCount;

            // IsStrenMax is a second cap, separate from max_stren above, with its own message. It
            // also ends auto mode.
            if (Singleton<StrengthenMode>.Instance.IsStrenMax(curSelectEquipPos.stren))  //满级
            {
                isAuto = false;
                MessageManager.Show(LanguageManager.GetWord("AlchemyView_500"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                // A gold shortfall ends auto mode and returns. Whatever isGoldEnough shows to the
                // player happens inside that call.
                if (!GoodsConst.isGoldEnough(Singleton<StrengthenMode>.Instance.GetStrenGoldCost(curSelectEquip, curSelectEquipPos), null))
                {
                    isAuto = false;
                    return;
                }

                goodsId = (uint)Singleton<StrengthenMode>.Instance.getUseId(curSelectEquipPos.stren);
                goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
                ulong num = Singleton<StrengthenMode>.Instance.GetStrenItemCost(curSelectEquip, curSelectEquipPos);

                // Three outcomes follow. If items are short and auto-buy is off, the guide opens
                // and auto stops. If items are short and auto-buy is on, the purchase dialog
                // opens. Otherwise the request is sent at once.
                bool noitem = !(Singleton<GlobalBuffMode>.Instance.HavStrengStoneBuff()) && (ulong)(long)goodsCount < num;

                if (noitem && !Singleton<StrengthenMode>.Instance.AutoBuyItem)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
                    isAuto = false;
                }
                else if (Singleton<StrengthenMode>.Instance.AutoBuyItem&&noitem)
                {
                    // The request and waiting indicator run only after the purchase is confirmed.
                    // Cancelling runs the second delegate, which ends auto mode.
                    Singleton<MallMode>.Instance.ShowAutoBuyView(goodsId, "stren_Item", true, delegate()
                    {
                        IsGuideClose = true;
                        Singleton<StrengthenControl>.Instance.startStren((byte)curSelectEquip.pos, n, Singleton<StrengthenMode>.Instance.AutoBuyItem);
                        // The waiting indicator is anchored to btnAuto for multi-try requests and
                        // to btnCer for single ones.
                        Singleton<WaitingView>.Instance.DelayOpenView(n > 1 ? btnAuto : btnCer);
                    },
                    delegate ()
                    {
                    isAuto = false;
                    });
                }
                else
                {
                    // Same send as the confirm callback. The next auto round starts only when
                    // DataUpdateStreng receives a success.
                    IsGuideClose = true;
                    Singleton<StrengthenControl>.Instance.startStren((byte)curSelectEquip.pos, n, Singleton<StrengthenMode>.Instance.AutoBuyItem);
                    Singleton<WaitingView>.Instance.DelayOpenView(n > 1 ? btnAuto : btnCer);
                }
            }
        }
    }
}
