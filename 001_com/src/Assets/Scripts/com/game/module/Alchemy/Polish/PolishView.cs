/*
 * Drives the equipment polish panel: the player picks an equipment from a shared list, pages
 * through its polish slots, rolls trial attributes for the current slot, locks rows to keep them,
 * saves the trial roll, or performs a breakthrough on a slot that still needs one. A selection
 * arrives through SimpleEquipList's EquipSelectHandler; onEquipClicked stores the equipment and
 * its position, SetCurSlot picks the slot and the cost panel, and showEuqipInfo lays out the five
 * attribute rows and compares combat values. Actions go out as PolishControl requests. PolishMode,
 * RoleMode and GoodsMode notifications come back through DataUpdated to redraw the panel and to
 * release the next auto-polish request. Auto polish runs from Update, sending one request at a
 * time while i_isSend is false, and it ends when costs fail or when a trial result reaches the
 * colour chosen in the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    /// <summary>
    /// A non-destroyed view with panel id 54. That id also selects the rules text shown by the
    /// "rule" button. Row state lives in attrObjs and is shared by the layout, lock and request
    /// code below.
    /// </summary>
    internal class PolishView : BaseView<PolishView>
    {
        #region
        /// <summary>
        /// Number of attribute rows built in Init and walked by every layout pass. Each pass reads
        /// the polish and polishTmp lists only up to this many entries.
        /// </summary>
        private int attributeNum = 5;
        /// <summary>
        /// Count of rows currently locked. SetLockState keeps it below attrObjs.Count(), and
        /// ClearLock zeroes it. It is the number of lock items one polish needs.
        /// </summary>
        private int attrLockNum;
        /// <summary>
        /// Bag counts of the polish item and the lock item. They are refreshed before each label
        /// update and before each cost check.
        /// </summary>
        private int i_ItemCount;
        private int i_LockCount;
        private PolishAttributeObj[] attrObjs;
        private GameObject m_zhiyinObj;
        private UIToggle ckbAutoBuyItem;
        private UIToggle ckbNoShow;
        /// <summary>
        /// Server-side equipment position for the selected goods. Its polishAttrs list holds one
        /// PPolish per slot, and every slot lookup in this view searches it.
        /// </summary>
        private PCustomDataType.PEquipPos curSelectEquipPos;
        /// <summary>
        /// Slot (layer) currently displayed and polished. It is sent with every polish, save and
        /// breakthrough request.
        /// </summary>
        private byte m_CurSlot = 1;
        /// <summary>
        /// Position byte of the selected equipment, sent in every request. onEquipClicked ignores a
        /// click whose pos equals it.
        /// </summary>
        private byte i_CurrPos;
        private PCustomDataType.PGoods curSelectEquip;
        private GameObject btnxilianObj;
        public Button btn_up;
        public Button btn_Stop;
        public Button btnPolish;
        public Button btn_PolishAbout;
        public Button btnPolishSave;
        public Button btn_UpPolish;
        public Button btn_DoPolish;
        private GameObject m_PolishXlObj;
        private GameObject m_PolishTpObj;
        private ItemContainer spr_PolishGold;
        private ItemContainer spr_PolishItem;
        private ItemContainer spr_PolishLock;
        private ItemContainer spr_PolishTpGold;
        private ItemContainer spr_PolishTpItem;
        private UILabel lab_PolishGold;
        private UILabel lab_PolishItem;
        private UILabel lab_PolishLock;
        private UILabel lab_lvltxt;
        private UILabel lab_PolishTpGold;
        private UILabel lab_PolishTpItem;

        /// <summary>
        /// Gold cost of one polish as shown in UpdateItemCount and checked in ConfirmPolish and
        /// checkIsBreakThrough; it is not read from config here.
        /// </summary>
        public ulong polishCostGold = 10000;

        /// <summary>
        /// Item counted and required (one per polish) by UpdateItemCount and ConfirmPolish; the
        /// lock item below is needed once per locked row.
        /// </summary>
        public uint polishItemID = 100012;
        private uint polishLockID = 100013;

        private GameObject m_AutoWindObj;
        /// <summary>
        /// Values offered in the auto-stop popup; each is mapped to its colour text in Init and
        /// compared against a trial attribute's color.
        /// </summary>
        private int[] PopList = new int[] { 1, 2, 3, 4, 5, 6 };
        private UIGrid m_PopGrid;
        private GameObject m_PopItemObj;
        /// <summary>
        /// Maps the popup's displayed text back to its number. Two values with the same text would
        /// collapse into one entry.
        /// </summary>
        private Dictionary<string, int> PopItemList;
        private UIPopupList m_PopupList;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override int panelID
        {
            get { return 54; }
        }
        public override bool isDestroy
        {
            get { return false; }
        }
        #endregion

        #region UI

        private bool i_isAuto; //自动洗炼
        private bool i_isSend; //发协议

        /// <summary>
        /// Setting this swaps the manual buttons for the stop button. Turning it off also clears
        /// i_isSend, so a later auto run is not held back by a request still flagged as pending.
        /// CheckItem and CheckLockItem write i_isAuto directly instead. That pauses sending without
        /// changing the buttons.
        /// </summary>
        private bool AutoPolish
        {
            get { return i_isAuto; }
            set
            {
                i_isAuto = value;
                btnPolish.SetActive(!i_isAuto);
                btn_PolishAbout.SetActive(!i_isAuto);
                btnPolishSave.SetActive(!i_isAuto);
                btn_Stop.SetActive(i_isAuto);
                if (i_isAuto)
                {
                }
                else
                {
                    // Without this, Update would never resend after an auto run was stopped while
                    // a request was still out.
                    i_isSend = false;
                }
            }
        }

        private ItemContainer equipIcon;
        private GameObject m_xilianObj;
        private UILabel lab_txt;

        /// <summary>
        /// Resolves all child widgets once and wires the button callbacks. It seeds the two toggles
        /// and the popup from PolishMode, so those settings persist across opens. Rows must get
        /// their gameobject before isLock is set, because the isLock setter uses the lock sprite
        /// that the gameobject setter finds.
        /// </summary>
        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("rule").onClick = (o) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            lab_fight1 = FindInChild<UILabel>("left/equipInfo/attribute/lab_fight1");
            lab_fight2 = FindInChild<UILabel>("left/equipInfo/attribute/lab_fight2");
            spr_jiantou = FindInChild<UISprite>("left/equipInfo/attribute/lab_fight2/spr_jiantou");
            lab_fightDesc = FindInChild<UILabel>("left/equipInfo/attribute/lab_fight2/fight");

            attrObjs = new PolishAttributeObj[attributeNum];
            for (int i = 0; i < attributeNum; i++)
            {
                attrObjs[i] = new PolishAttributeObj();
                // Rows are bound to children named lock0..lock4 in index order; row index is the
                // order used when placing attributes.
                GameObject obj = FindChild("left/equipInfo/attribute/xilian/lock" + i);
                attrObjs[i].gameobject = obj;
                attrObjs[i].isLock = false;
            }
            m_zhiyinObj = FindChild("left/equipInfo/attribute/xilian/zhiyin");
            m_xilianObj = FindChild("left/equipInfo/attribute/xilian");
            lab_txt = FindInChild<UILabel>("left/equipInfo/attribute/lab_txt");
            lab_txt.SetActive(false);

            btnxilianObj = FindChild("left/btnxl");
            btnPolish = NGUITools.FindInChild<Button>(btnxilianObj, "btn_polish");
            btnPolish.onClick = onBtnPolishClick;
            btn_PolishAbout = NGUITools.FindInChild<Button>(btnxilianObj, "btn_polish_10");
            btn_PolishAbout.onClick = OnAutoPolishClick;
            btnPolishSave = NGUITools.FindInChild<Button>(btnxilianObj, "btn_polish_save");
            btnPolishSave.onClick = onBtnPolishSaveClick;
            btn_Stop = NGUITools.FindInChild<Button>(btnxilianObj, "btn_stop");
            btn_Stop.onClick = onBtnStopClick;

            lab_lvltxt = FindInChild<UILabel>("left/equipInfo/attribute/lab_lvltxt");
            lab_lvltxt.SetActive(false);

            // The up and down arrows step the slot by one and stop auto polish. SetCurSlot leaves
            // m_CurSlot unchanged when no slot with that number exists.
            btn_UpPolish = FindInChild<Button>("left/equipInfo/upPolish");
            btn_UpPolish.onClick = (o) =>
            {
                AutoPolish = false;
                SetCurSlot(m_CurSlot + 1);
            };
            btn_DoPolish = FindInChild<Button>("left/equipInfo/doPolish");
            btn_DoPolish.onClick = (o) =>
            {
                AutoPolish = false;
                SetCurSlot(m_CurSlot - 1);
            };

            m_PolishTpObj = FindChild("left/showItem/tupo");
            m_PolishXlObj = FindChild("left/showItem/xilian");
            ckbAutoBuyItem = NGUITools.FindInChild<UIToggle>(m_PolishXlObj, "autoBuy");
            // The toggle starts from the stored setting, and each change writes back to
            // PolishMode. ConfirmPolish reads the toggle's value to choose the buy-prompt path.
            ckbAutoBuyItem.value = Singleton<PolishMode>.Instance.autoBuyItem;
            EventDelegate.Add(ckbAutoBuyItem.onChange, () =>
            {
                Singleton<PolishMode>.Instance.autoBuyItem = ckbAutoBuyItem.value;
            });
            spr_PolishGold = NGUITools.FindChild(m_PolishXlObj, "gold").AddMissingComponent<ItemContainer>();
            spr_PolishItem = NGUITools.FindChild(m_PolishXlObj, "item").AddMissingComponent<ItemContainer>();
            spr_PolishLock = NGUITools.FindChild(m_PolishXlObj, "lock").AddMissingComponent<ItemContainer>();
            lab_PolishGold = NGUITools.FindInChild<UILabel>(m_PolishXlObj, "gold/num");
            lab_PolishItem = NGUITools.FindInChild<UILabel>(m_PolishXlObj, "item/num");
            lab_PolishLock = NGUITools.FindInChild<UILabel>(m_PolishXlObj, "lock/num");
            spr_PolishTpGold = NGUITools.FindChild(m_PolishTpObj, "gold").AddMissingComponent<ItemContainer>();
            spr_PolishTpItem = NGUITools.FindChild(m_PolishTpObj, "item").AddMissingComponent<ItemContainer>();
            lab_PolishTpGold = NGUITools.FindInChild<UILabel>(m_PolishTpObj, "gold/num");
            lab_PolishTpItem = NGUITools.FindInChild<UILabel>(m_PolishTpObj, "item/num");

            btn_up = FindInChild<Button>("left/btn_up");
            btn_up.onClick = onBtnUpClick;

            m_AutoWindObj = FindChild("left/autowin");
            m_AutoWindObj.SetActive(false);
            ckbNoShow = FindInChild<UIToggle>("left/autowin/togshow");
            ckbNoShow.value = Singleton<PolishMode>.Instance.autoShow;
            EventDelegate.Add(ckbNoShow.onChange, () =>
            {
                Singleton<PolishMode>.Instance.autoShow = ckbNoShow.value;
            });
            NGUITools.FindInChild<Button>(m_AutoWindObj, "close").onClick = (o) =>
            {
                m_AutoWindObj.SetActive(false);
            };
            NGUITools.FindInChild<Button>(m_AutoWindObj, "btn_ok").onClick = (o) =>
            {
                AutoPolish = true;
                m_AutoWindObj.SetActive(false);
            };

            m_PopupList = NGUITools.FindInChild<UIPopupList>(m_AutoWindObj, "btn_select");
            // The popup is rebuilt from PopList on each Init. The entry whose number equals the
            // stored autoSelectStar is preselected; if none matches, the popup's value is left as
            // it was.
            m_PopupList.items.Clear();
            EventDelegate.Add(m_PopupList.onChange, OnPopCheck);
            PopItemList = new Dictionary<string, int>();
            foreach (int i in PopList)
            {
                PopItemList[ColorUtils.GetColorLanguage(i)] = i;
            }
            // Items are added in the dictionary's enumeration order; OnPopCheck relies only on the
            // text-to-number lookup, not on position.
            foreach (KeyValuePair<string, int> pair in PopItemList)
            {
                m_PopupList.items.Add(pair.Key);
                if (pair.Value == Singleton<PolishMode>.Instance.autoSelectStar)
                {
                    m_PopupList.value = pair.Key;
                }
            }
            equipIcon = FindChild("left/equipInfo/icon").AddMissingComponent<ItemContainer>().initContainer();
        }

        /// <summary>
        /// Binds the fixed goods ids to the five cost icons each time the view opens, with a count
        /// of 0 so only the sprite is shown; the counts are drawn by the labels instead.
        /// </summary>
        private void UpdateItem()
        {
            spr_PolishGold.initContainer();
            spr_PolishGold.setGoods(900003u, 0, true);
            spr_PolishGold.updateGoodsSprite(true);

            spr_PolishItem.initContainer();
            // Same id as polishItemID; the lock icon below uses the same id as polishLockID.
            spr_PolishItem.setGoods(100012, 0, true);
            spr_PolishItem.updateGoodsSprite(true);

            spr_PolishLock.initContainer();
            spr_PolishLock.setGoods(100013, 0, true);
            spr_PolishLock.updateGoodsSprite(true);

            spr_PolishTpGold.initContainer();
            spr_PolishTpGold.setGoods(900003u, 0, true);
            spr_PolishTpGold.updateGoodsSprite(true);

            spr_PolishTpItem.initContainer();
            spr_PolishTpItem.setGoods(100016, 0, true);
            spr_PolishTpItem.updateGoodsSprite(true);
        }

        protected override void HandleAfterOpenView()
        {
            UpdateItem();
        }

        /// <summary>
        /// Drops the selection so a reopened panel shows nothing until a new pick. i_CurrPos is
        /// reset to 250, so the next pick passes the equipPos.pos != i_CurrPos check in
        /// onEquipClicked unless its pos is 250.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            curSelectEquip = null;
            curSelectEquipPos = null;
            i_CurrPos = 250;
        }

        /// <summary>
        /// Stores the number behind the chosen popup text; showEuqipInfo stops auto polish once a
        /// trial colour is at least this value.
        /// </summary>
        private void OnPopCheck()
        {
            Singleton<PolishMode>.Instance.autoSelectStar = PopItemList[m_PopupList.value];
        }

        private void onBtnStopClick(GameObject go)
        {
            AutoPolish = false;
        }

        /// <summary>
        /// Before auto polish starts, looks for a trial attribute whose star equals 12 with no
        /// matching current attribute. If one is found, the PolishView_2100 confirmation is shown
        /// first; otherwise auto polish starts straight away.
        /// </summary>
        private void OnAutoPolishClick(GameObject o)
        {
            bool needHint = false;
            foreach (var item in attrObjs)
            {
                // Clears the matching flags so this scan can reuse is_Update1 to mark rows already
                // paired; showEuqipInfo resets them again before its own layout.
                item.is_Update2 = item.is_Update1 = false;
            }
            //优先高品质锁定属性
            foreach (var attr in attrObjs)
            {
                // Each such trial attribute must pair with a different unpaired current row of the
                // same id. For example, two star-12 trials of id A against one current A: the
                // first pairs, the second finds none, needHint stays true and the scan stops.
                if (attr.Attribute2 != null && attr.Attribute2.star == 12)
                {
                    needHint = true;
                    //在原属性上找
                    foreach (var attr1 in attrObjs)
                    {
                        if (!attr1.is_Update1 && attr1.Attribute1 != null && attr1.Attribute1.id == attr.Attribute2.id)
                        {
                            needHint = false;
                            attr1.is_Update1 = true;
                            break;
                        }
                    }
                }
                if (needHint)
                {
                    break;
                }
            }
            //发现替换才提示
            if (needHint)
            {
                // Auto polish only starts if the player confirms; dismissing leaves the panel in
                // manual mode.
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("PolishView_2100"), "Polish", () =>
                {
                    OnAutoPolish();
                });
            }
            else
            {
                OnAutoPolish();
            }
        }

        /// <summary>
        /// With the "no show" toggle on, auto polish starts directly. Otherwise the autowin window
        /// opens, and its OK button sets AutoPolish.
        /// </summary>
        private void OnAutoPolish()
        {
            if (ckbNoShow.value)
            {
                AutoPolish = true;
            }
            else
            {
                m_AutoWindObj.SetActive(true);
            }
        }

        /// <summary>
        /// Unlocks every row. SetCurSlot calls it on each slot change or refresh, so locks never
        /// carry over to another slot or survive a save.
        /// </summary>
        private void ClearLock()
        {
            foreach (var attrObj in attrObjs)
            {
                attrObj.isLock = false;
            }
            attrLockNum = 0;
        }

        /// <summary>
        /// Toggles one row's lock, then recounts attrLockNum from every row rather than adjusting
        /// it by one.
        /// </summary>
        private void SetLockState(PolishAttributeObj po)
        {
            attrLockNum = 0;
            po.isLock = !po.isLock;
            foreach (var attrObj in attrObjs)
            {
                if (attrObj.isLock)
                {
                    attrLockNum++;
                }
            }
            // At least one row must stay unlocked. If the toggle would lock all five, it is undone
            // and the count drops back; for example, a fifth lock returns the count from 5 to 4.
            if (attrLockNum >= attrObjs.Count())
            {
                po.isLock = false;
                attrLockNum--;
            }
            // Moves locked attributes to the lowest rows by swapping Attribute1 values with the
            // first unlocked row above them. After this, rows 0..attrLockNum-1 are the locked
            // ones. The auto-stop check in showEuqipInfo skips results whose saved attribute sits
            // in a locked row. For example, locking only row 3 moves its attribute to row 0 and
            // marks row 0 locked.
            for (int i = attrObjs.Length - 1; i >= 0; i--)
            {
                if (attrObjs[i].isLock)
                {
                    for (int j = 0; j < i; j++)
                    {
                        if (attrObjs[j].isLock == false)
                        {
                            var attr = attrObjs[j].Attribute1;
                            attrObjs[j].Attribute1 = attrObjs[i].Attribute1;
                            attrObjs[i].Attribute1 = attr;
                            attrObjs[j].isLock = true;
                            attrObjs[i].isLock = false;
                            break;
                        }
                    }
                }
            }
            UpdateItemCount();
        }

        /// <summary>
        /// Shows the selected equipment's icon from its config and the element of its first equip
        /// entry; the icon's text label is hidden.
        /// </summary>
        private void UpdateEquipInfo()
        {
            PCustomDataType.PGoods goods = curSelectEquip;

            SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            equipIcon.setGoods((uint) equip.id, (uint)goods.id, true);
            equipIcon.SetElement(goods.equip[0].elemType);
            equipIcon.updateGoodsSprite();
            equipIcon.labelTrans.SetActive(false);
        }
        /// <summary>
        /// 显示当前选择装备的特性
        /// </summary>
        private void showEuqipInfo()
        {
            // Nothing to lay out until an equipment is selected; the slot-related calls below also
            // depend on curSelectEquipPos being set.
            if (curSelectEquip == null)
            {
                return;
            }

            UpdateItemCount();

            uint tmpSum = 0;
            uint totalAttr = 0;
            uint totalAttr2 = 0;

            // Both passes below use is_Update1 and is_Update2 as "already filled this pass" marks,
            // so they must start cleared.
            foreach (var item in attrObjs)
            {
                item.is_Update2 = item.is_Update1 = false;
            }

            PolishAttributeObj tmp = null;
            // Attributes come from the displayed slot: polish holds the saved ids and polishTmp
            // the trial ids of the last polish. An id of 0 or a missing index means an empty
            // entry.
            var vo = GetCurSlot();
            for (int i = 0; i < attributeNum; i++)
            {
                SysPolishVo sysPolishAttribute2 = null;
                SysPolishVo sysPolishAttribute = null;

                string attrTitle;
                uint polId;
                //1.获取属性
                if (i >= vo.polish.Count || vo.polish[i] == 0)
                {
                    // Empty entries still run the placement below with id 0, so a leftover row is
                    // refilled from SetPolishVo1(0) rather than keeping stale text.
                    attrTitle = string.Empty;
                    polId = 0;
                }
                else
                {
                    // The star total gathered here is not used later in this method; the returned
                    // vo is what the placement below matches on.
                    attrTitle = GetPropertyString(vo.polish[i], out sysPolishAttribute);
                    polId = vo.polish[i];
                    tmpSum += sysPolishAttribute.star;
                }
                string attrTitleNext;
                uint polId2;
                if (i >= vo.polishTmp.Count || vo.polishTmp[i] == 0)
                {
                    attrTitleNext = string.Empty;
                    polId2 = 0;
                }
                else
                {
                    attrTitleNext = GetPropertyString(vo.polishTmp[i], out sysPolishAttribute2);
                    polId2 = vo.polishTmp[i];
                }
                //2.放置正常属性
                //在之前的位置找
                tmp = null;
                // A saved attribute goes back into the row that already shows the same id. Locks
                // live on rows, so the locked attribute stays under its lock even though polish[i]
                // can arrive in another order. Example: row 0 shows id 7 and polish[2] is 7; index
                // 2 lands in row 0.
                foreach (var attr in attrObjs)
                {
                    if (!attr.is_Update1 && attr.Attribute1 != null && sysPolishAttribute != null && attr.Attribute1.id == sysPolishAttribute.id)
                    {
                        tmp = attr;
                        tmp.SetPolishVo1(polId);
                        tmp.is_Update1 = true;
                        break;
                    }
                }
                //放在空格
                if (tmp == null)
                {
                    // If no row shows that id, the first row not yet filled this pass takes it.
                    foreach (var attr in attrObjs)
                    {
                        if (!attr.is_Update1)
                        {
                            tmp = attr;
                            tmp.SetPolishVo1(polId);
                            tmp.is_Update1 = true;
                            break;
                        }
                    }
                }
                // Set on every index, so after the loop the guide object's state reflects the last
                // index only.
                m_zhiyinObj.SetActive(!(polId == 0));
                // Captured before tmp is reused for the trial pass. It is the lock of the row
                // where this index's saved attribute was placed.
                bool rowLocked = tmp != null && tmp.isLock;
                //放置试炼属性
                foreach (var attr in attrObjs)
                {
                    // Trial attributes are not matched by id. Each index fills the next unfilled
                    // row, so polishTmp[i] is shown in row i.
                    if (!attr.is_Update2)
                    {
                        tmp = attr;
                        tmp.SetPolishVo2(polId2);
                        tmp.is_Update2 = true;
                        break;
                    }
                }
                //检查是否洗到高星
                if (AutoPolish && !rowLocked && polId2 != 0)
                {
                    // The stop rule compares colours, not stars. Example: with autoSelectStar 4, a
                    // trial of color 3 keeps polishing and a trial of color 4 or 5 sets AutoPolish
                    // false, which Update then sees.
                    SysPolishVo vo2 = BaseDataMgr.instance.GetDataById<SysPolishVo>(polId2);
                    if (Singleton<PolishMode>.Instance.autoSelectStar <= (int) vo2.color)
                    {
                        AutoPolish = false;
                    }
                }
            }

            // Sums attribute values by property type for the saved rows (dic1) and the trial rows
            // (dic2), so two rows of the same property add together before pricing.
            Dictionary<PropertyConst, int> dic1 = new Dictionary<PropertyConst, int>();
            Dictionary<PropertyConst, int> dic2 = new Dictionary<PropertyConst, int>();
            foreach (var attr in attrObjs)
            {
                if (attr.Attribute1 != null)
                {
                    if (dic1.ContainsKey((PropertyConst) attr.Attribute1.attr))
                    {
                        dic1[(PropertyConst) attr.Attribute1.attr] += (int) attr.Attribute1.value;
                    }
                    else
                    {
                        dic1[(PropertyConst) attr.Attribute1.attr] = (int)attr.Attribute1.value;
                    }
                }

                if (attr.Attribute2 != null)
                {
                    if (dic2.ContainsKey((PropertyConst)attr.Attribute2.attr))
                    {
                        dic2[(PropertyConst)attr.Attribute2.attr] += (int)attr.Attribute2.value;
                    }
                    else
                    {
                        dic2[(PropertyConst)attr.Attribute2.attr] = (int)attr.Attribute2.value;
                    }
                }
            }
            // The saved combat value is hidden when it works out to 0, for example when no saved
            // attributes exist.
            uint f1 = CalcFight(dic1);
            if (f1 > 0)
            {
                lab_fight1.SetActive(true);
                lab_fight1.text = f1.ToString();
            }
            else
            {
                lab_fight1.SetActive(false);
            }

            // The trial side is shown whenever any trial attribute exists. A lower trial value is
            // red with a red sideways arrow, a higher one green with an upturned white arrow, and
            // an equal one green with no arrow.
            if (dic2.Count == 0)
            {
                lab_fight2.SetActive(false);
            }
            else
            {
                lab_fight2.SetActive(true);

                uint f2 = CalcFight(dic2);
                lab_fight2.text = f1 > f2 ? ColorConst.RedText(f2.ToString()) : ColorConst.GreenText(f2.ToString());
                lab_fightDesc.color = f1 > f2 ? ColorConst.RED_COLOR : ColorConst.GREEN_COLOR;
                if (f1 == f2)
                {
                    spr_jiantou.SetActive(false);
                }
                else if (f1 < f2)
                {
                    spr_jiantou.SetActive(true);
                    spr_jiantou.spriteName = "zhiyin";
                    spr_jiantou.color = Color.white;
                    spr_jiantou.SetDimensions(40, 54);
                    spr_jiantou.transform.localRotation = Quaternion.Euler(0, 0, 180);
                }
                else
                {
                    spr_jiantou.SetActive(true);
                    spr_jiantou.spriteName = "zhiyin_1";
                    spr_jiantou.color = Color.red;
                    spr_jiantou.SetDimensions(40, 25);
                    spr_jiantou.transform.localRotation = Quaternion.Euler(0, 0, 90);
                }
            }

            // The down arrow needs a slot number above 1. The up arrow shows while the current
            // slot number is below the count of slots in polishAttrs.
            if (m_CurSlot > 1)
            {
                btn_DoPolish.SetActive(true);
            }
            else
            {
                btn_DoPolish.SetActive(false);
            }
            btn_UpPolish.SetActive(m_CurSlot < curSelectEquipPos.polishAttrs.Count);

            //显示炼制等级
            byte lvl = (byte)(vo.slot - 1);
            // Slot 1 gives level 0 and uses PolishView_3100; a higher slot shows slot - 1 through
            // PolishView_2200.
            if (lvl == 0)
            {
                lab_lvltxt.text = LanguageManager.GetWord("PolishView_3100");
            }
            else
            {
                lab_lvltxt.text = string.Format(LanguageManager.GetWord("PolishView_2200"), lvl);
            }
            // Uses the up button's enabled flag, which is separate from the active state set
            // above.
            NGUITools.SetActive(lab_lvltxt, btn_UpPolish.enabled);
        }
        #endregion
        #region SetEquipList

        #endregion
        #region CONTROLLER

        /// <summary>
        /// Auto-polish pump, run each frame. Once a request is out, i_isSend blocks further sends
        /// until DataUpdated sees polish code 4 or auto polish is switched off.
        /// </summary>
        public override void Update()
        {
            if (AutoPolish)
            {
                // A positive f_autoTime delays the next send by that many seconds of frame time.
                if (f_autoTime > 0)
                {
                    f_autoTime -= Time.deltaTime;
                    return;
                }
                // The auto flag is passed through so a buy prompt can restore auto mode after the
                // player confirms.
                if (!i_isSend)
                {
                    f_autoTime = 0;
                    ConfirmPolish(true);
                }
            }
        }

        /// <summary>
        /// Countdown, in seconds, consumed by Update before the next auto request.
        /// </summary>
        private float f_autoTime;
        /// <summary>
        /// Attribute price table keyed by property; it is built on first use and kept for the life
        /// of the view.
        /// </summary>
        private Dictionary<PropertyConst, SysAttrPrice> m_CalcFightDic;
        /// <summary>
        /// Prices each property total as value × price / 100, then truncates to uint. For example,
        /// 200 at price 150 adds 300. A property with no price entry is logged and its raw value is
        /// added unchanged.
        /// </summary>
        public uint CalcFight(Dictionary<PropertyConst, int> attrDic)
        {
            // Ids of SysAttrPrice rows are taken as PropertyConst values; a later row with the
            // same id replaces the earlier one.
            if (m_CalcFightDic == null)
            {
                m_CalcFightDic = new Dictionary<PropertyConst, SysAttrPrice>();
                List<SysAttrPrice> list = BaseDataMgr.instance.GetDataListByType<SysAttrPrice>();
                foreach (SysAttrPrice data in list)
                {
                    m_CalcFightDic[(PropertyConst)data.id] = data;
                }
            }
            uint dtCalcFight = 0;
            foreach (KeyValuePair<PropertyConst, int> item in attrDic)
            {
                if (m_CalcFightDic.ContainsKey(item.Key))
                {
                    dtCalcFight += (uint) (item.Value * (float)m_CalcFightDic[item.Key].price/100.0f);
                }
                else
                {
                    Debug.Log("Polish Error:" + item.Key);
                    dtCalcFight += (uint)item.Value;
                }
            }
            return dtCalcFight;
        }

        /// <summary>
        /// Closes the shared equipment list along with this panel before the base cleanup.
        /// </summary>
        public override void Clear()
        {
            Singleton<SimpleEquipList>.Instance.CloseView();
            base.Clear();
        }

        /// <summary>
        /// Subscribes to the equipment list and the three data modes. CancelUpdateHandler removes
        /// exactly the same handlers, so the two must be kept in step.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler += onEquipClicked;
            Singleton<PolishMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= onEquipClicked;
            Singleton<PolishMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Every PolishMode or RoleMode notification closes the waiting view. Polish code 4
        /// releases the next auto request, code 5 stops auto polish, and code 6 calls
        /// SetCurSlot(m_CurSlot), which clears all locks and redraws the slot.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<PolishMode>.Instance)
            {
                Singleton<WaitingView>.Instance.CloseView();
                if (code == Singleton<PolishMode>.Instance.UPDATE_CODE_4) //洗炼
                {
                    i_isSend = false;
                }
                else if (code == Singleton<PolishMode>.Instance.UPDATE_CODE_5) //突破
                {
                    AutoPolish = false;
                }
                else if (code == Singleton<PolishMode>.Instance.UPDATE_CODE_6)  //保存
                {
                    //保存成功，刷新
                    SetCurSlot(m_CurSlot);
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                // A bag change refreshes costs and the list's upgrade tips without redrawing the
                // rows.
                UpdateItemCount();
                Singleton<SimpleEquipList>.Instance.UpdateUpTip();
            }
            else if (sender == Singleton<RoleMode>.Instance)
            {
                Singleton<WaitingView>.Instance.CloseView();
                if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
                {
                    // An equipment update redraws the rows. This is also where the auto-stop check
                    // runs on the new trial result.
                    showEuqipInfo();
                }
                else if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
                {
                    UpdateItemCount();
                }
            }
        }

        /// <summary>
        /// Switching to another equipment stops auto polish and rebuilds the view for it. The
        /// position record is fetched by the goods' pos, while i_CurrPos stores the list entry's
        /// pos.
        /// </summary>
        private void onEquipClicked(PCustomDataType.PEquipPos equipPos, PCustomDataType.PGoods pGoods)
        {
            // A null goods or a click on the equipment already shown does nothing, so the current
            // slot and locks survive repeat clicks.
            if (pGoods != null && equipPos.pos != i_CurrPos)
            {
                AutoPolish = false;
                curSelectEquip = pGoods;
                curSelectEquipPos = Singleton<RoleMode>.Instance.GetEquipPos(pGoods.pos);
                i_CurrPos = Convert.ToByte(equipPos.pos);
                UpdateEquipInfo();

                //因修改策划需求，删除突破按钮，增加了上下翻页按钮，修改成默认打开后显示最大等级的属性
                byte max = 0;
                // m_CurSlot ends as the highest slot number in polishAttrs; with an empty list it
                // is left unchanged.
                foreach (var vo in curSelectEquipPos.polishAttrs)
                {
                    max = vo.slot > max ? vo.slot : max;
                    m_CurSlot = max;
                }
                // checkIsBreakThrough also sets m_CurSlot. If the top slot is usable or can be
                // broken through now, it is shown; otherwise the slot below it is. Example: with
                // slots 1 to 3, slot 3 not upgraded and its level requirement unmet, slot 2 is
                // shown.
                if (checkIsBreakThrough(m_CurSlot))
                {
                    SetCurSlot(m_CurSlot);
                }
                else
                {
                    // When the top slot is 1 this passes 0, which SetCurSlot treats as "show the
                    // highest slot", so slot 1 is still shown.
                    SetCurSlot(m_CurSlot - 1);
                }
                showEuqipInfo();
            }
        }

        /// <summary>
        /// 获取洗炼属性的文本显示
        /// </summary>
        private string GetPropertyString(uint id, out SysPolishVo vo)
        {
            // Formats one polish attribute with its colour, attribute name, percent value and star
            // through PolishView_2400. Any exception while reading config or formatting returns a
            // single space and sets vo to null.
            try
            {
                vo = BaseDataMgr.instance.GetDataById<SysPolishVo>(id);
                var attrTitle = PlayerConst.getPropertyNameById((PropertyConst) vo.attr, false);

                 // Colour strings are indexed by color - 1, so color values start at 1.
                 attrTitle = string.Format(LanguageManager.GetWord("PolishView_2400"), ColorUtils.ColorStrings[vo.color - 1], VoUtils.GetRoleAttr((int)vo.attr), VoUtils.GetAttrPercent(vo.value), vo.star);
                return attrTitle;
            }
            catch
            {
                vo = null;
                return " ";
            }
        }

        /// <summary>
        /// One attribute row: the saved attribute (Attribute1), the trial attribute (Attribute2), a
        /// lock flag, and two scratch flags used by the placement passes. Setting an attribute
        /// updates its label at once.
        /// </summary>
        public class PolishAttributeObj
        {
            private GameObject m_GameObject;
            private bool is_Lock;
            /// <summary>
            /// Scratch marks for "filled or paired in this pass". They have meaning only during
            /// showEuqipInfo, OnAutoPolishClick and onBtnPolishClick, which each clear them first.
            /// </summary>
            public bool is_Update1;
            public bool is_Update2;
            private SysPolishVo m_PolishVo1;
            private SysPolishVo m_PolishVo2;
            public uint i_star1;
            public uint i_star2;
            public UISprite m_LockSprite;
            private UILabel m_attribute1;
            private UILabel m_attribute2;

            public GameObject gameobject
            {
                get
                {
                    return m_GameObject;
                }
                set
                {
                    // Finds the two labels and the lock sprite under the row. It must run before
                    // isLock or either attribute is set, since those setters write to these
                    // widgets.
                    m_GameObject = value;
                    m_attribute1 = NGUITools.FindInChild<UILabel>(m_GameObject, "attribute1");
                    m_attribute2 = NGUITools.FindInChild<UILabel>(m_GameObject, "attribute2");
                    m_LockSprite = NGUITools.FindInChild<UISprite>(m_GameObject, "lock");
                    NGUITools.FindInChild<UIWidgetContainer>(m_GameObject, "lock").onClick = (o) =>
                    {
                        // A lock click is routed to the PolishView singleton, not to an instance
                        // passed in, and passes this row.
                        Singleton<PolishView>.Instance.SetLockState(this);
                    };

                }
            }

            public bool isLock
            {
                get
                {
                    return is_Lock;
                }
                set
                {
                    // Only the sprite changes here; attrLockNum is kept by SetLockState and
                    // ClearLock, not by this setter.
                    is_Lock = value;
                    if (is_Lock)
                    {
                        m_LockSprite.spriteName = "suo2";
                    }
                    else
                    {
                        m_LockSprite.spriteName = "suo3";
                    }
                }
            }

            public SysPolishVo Attribute1
            {
                get { return m_PolishVo1; }
                set
                {
                    m_PolishVo1 = value;
                    // An empty row hides its lock sprite, which also hides the lock click target
                    // under it.
                    if (m_PolishVo1 == null)
                    {
                        m_attribute1.text = string.Empty;
                        m_LockSprite.SetActive(false);
                    }
                    else
                    {
                        m_LockSprite.SetActive(true);
                        m_attribute1.text = GetPropertyString (m_PolishVo1);
                    }
                }
            }
            public SysPolishVo Attribute2
            {
                get { return m_PolishVo2; }
                set
                {
                    m_PolishVo2 = value;
                    if (m_PolishVo2 == null)
                    {
                        m_attribute2.text = string.Empty;
                    }
                    else
                    {
                        m_attribute2.text = GetPropertyString(m_PolishVo2);
                    }
                }
            }

            public void SetPolishVo1(uint id)
            {
                // Looks up the config by id and assigns it through the property, so the label
                // refresh happens in one place.
                Attribute1 = GetSysPolishVo(id);
            }

            public void SetPolishVo2(uint id)
            {
                Attribute2 = GetSysPolishVo(id);
            }

            private static SysPolishVo GetSysPolishVo(uint id)
            {
                return BaseDataMgr.instance.GetDataById<SysPolishVo>(id);
            }
            private static string GetPropertyString(SysPolishVo vo)
            {
                if (vo != null)
                {
                    var attrTitle = PlayerConst.getPropertyNameById((PropertyConst) vo.attr, false) ;
                    attrTitle = string.Format(LanguageManager.GetWord("PolishView_3000"), VoUtils.RoleAttrFormat((PropertyConst)vo.attr, vo.value), vo.star, ColorUtils.ColorStrings[vo.color - 1]);
                    return attrTitle;
                }
                return string.Empty;
            }
        }

        private UISprite spr_jiantou;
        private UISprite polishIcon;
        private UILabel lab_fight1;
        private UILabel lab_fight2;
        private UILabel lab_fightDesc;

        private bool i_isSlotNext; //是否有下界
        /// <summary>
        /// 设置当前层级
        /// </summary>
        /// <param name="num">0：最大层级</param>
        private void SetCurSlot(int num)
        {
            // Shows slot num, or the highest slot when num is 0. Any other num with no matching
            // slot leaves m_CurSlot as it was. The method then picks the breakthrough or polish
            // panel, clears locks and redraws.
            i_isSlotNext = false;
            bool isExit = false;
            byte max = 0;
            //普通洗炼
            foreach (var po in curSelectEquipPos.polishAttrs)
            {
                // max is only complete when no slot matches and the loop runs to the end, which is
                // the case where num 0 uses it.
                max = po.slot > max ? po.slot : max;
                if (po.slot == num)
                {
                    isExit = true;
                    m_CurSlot = (byte)num;
                    break;
                }
            }

            //大于当前数值直接显示到最大,如果点击上层按钮会变成最大
            if (num == 0)
            {
                isExit = true;
                m_CurSlot = max;
            }

            //判断是否有上下
            if (m_CurSlot < curSelectEquipPos.polishAttrs.Count)
            {
                i_isSlotNext = true;
            }

            // The slot found here is dereferenced without a null check, so m_CurSlot must name an
            // existing slot.
            var vo = GetCurSlot();
            btn_up.SetActive(true);
            // isUpgrade 0 marks a slot that still needs a breakthrough. Its SysPolishControlVo
            // row, keyed by slot number, gives the level, star total and goods required.
            if (vo.isUpgrade == 0)
            {
                SysPolishControlVo akey = BaseDataMgr.instance.GetDataById<SysPolishControlVo>(m_CurSlot);
                SysPolishVo amValue = null;
                // The star requirement is checked against the star total of the previous slot's
                // saved attributes. Example: stars 2, 3 and 4 make 9, which fails a requirement of
                // 10.
                PCustomDataType.PPolish pd = curSelectEquipPos.polishAttrs.Find(o => o.slot == m_CurSlot - 1);
                uint totalAttr = 0;
                for (int i = 0; i < attributeNum; i++)
                {
                    if (pd != null && i < pd.polish.Count)
                    {
                        amValue = BaseDataMgr.instance.GetDataById<SysPolishVo>(pd.polish[i]);

                        totalAttr += amValue.star;
                    }
                }
                // Failing either requirement shows what is needed and disables the breakthrough
                // button; meeting both shows PolishView_3200 and enables it.
                if ((akey != null && MeVo.instance.Level < akey.lvl) || (pd != null && totalAttr < akey.star))
                {
                    m_xilianObj.SetActive(false);
                    lab_txt.SetActive(true);
                    lab_txt.text = string.Format(LanguageManager.GetWord("PolishView_2600"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv(akey.lvl), akey.star);
                    btn_up.isEnabled = false;
                }
                else
                {
                    m_xilianObj.SetActive(false);
                    lab_txt.SetActive(true);
                    lab_txt.text = string.Format(LanguageManager.GetWord("PolishView_3200"),akey.lvl/150);
                    btn_up.isEnabled = true;
                }
                // The cost area switches to the breakthrough panel, and the polish buttons are
                // hidden, so a slot waiting for breakthrough cannot be polished from here.
                m_PolishXlObj.SetActive(false);
                m_PolishTpObj.SetActive(true);
                // goods[1] is read as {goods id, count} and goods[0][1] as the gold amount,
                // matching how onBtnUpClick spends them.
                int count2 = Singleton<GoodsMode>.Instance.getGoodsCountInBag(akey.goods[1][0]);

                //显示突破信息
                if (akey.goods[0][1] >= 1000000)
                {
                    // Amounts of 1,000,000 or more are shown divided by 10000 with a localized
                    // suffix; for example, 2,500,000 shows as 250 plus the suffix.
                    lab_PolishTpGold.text = akey.goods[0][1] / 10000 + LanguageManager.GetWord("PolishView_3300");
                }
                else
                {
                    lab_PolishTpGold.text = akey.goods[0][1].ToString();
                }
                lab_PolishTpGold.color = MeVo.instance.gold >= akey.goods[0][1] ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
                lab_PolishTpItem.text = count2 + "/" + akey.goods[1][1];
                lab_PolishTpItem.color = (uint)count2 >= akey.goods[1][1] ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;

                btnxilianObj.SetActive(false);
            }
            else
            {
                // An upgraded slot shows the polish costs, the attribute rows and the polish
                // buttons, and hides the breakthrough button.
                m_PolishXlObj.SetActive(true);
                m_PolishTpObj.SetActive(false);
                m_xilianObj.SetActive(true);
                lab_txt.SetActive(false);
                btn_up.SetActive(false);
                btnxilianObj.SetActive(true);
            }
            // Locks are reset before the redraw so the lock count and lock cost shown match the
            // new slot.
            ClearLock();
            showEuqipInfo();
        }

        /// <summary>
        /// Linear search of polishAttrs for the displayed slot number; null when none matches.
        /// </summary>
        private PCustomDataType.PPolish GetCurSlot()
        {
            foreach (var vo in curSelectEquipPos.polishAttrs)
            {
                if (m_CurSlot == vo.slot)
                {
                    return vo;
                }
            }
            return null;
        }

        /// <summary>
        /// 洗练道具
        /// </summary>
        private void UpdateItemCount()
        {
            // Refreshes the cost labels from the bag and gold: each amount turns red when short.
            // The polish item needs 1, and the lock item needs attrLockNum.
            ulong gold = MeVo.instance.gold;
            i_ItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(polishItemID);
            i_LockCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(polishLockID);
            // Same 1,000,000 threshold and divide-by-10000 display as the breakthrough cost, with
            // its own suffix key.
            if (polishCostGold >= 1000000)
            {
                lab_PolishGold.text = (polishCostGold / 10000) + LanguageManager.GetWord("PolishView_3400");
            }
            else
            {
                lab_PolishGold.text = polishCostGold.ToString();
            }
            lab_PolishGold.color = gold >= polishCostGold ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
            lab_PolishItem.text = i_ItemCount.ToString() + "/1";
            lab_PolishItem.color = i_ItemCount > 0 ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;

            // Example: 3 lock items with 2 rows locked shows "3/2" in white; with 1 item it shows
            // "1/2" in red.
            lab_PolishLock.text = i_LockCount + "/" + attrLockNum;
            lab_PolishLock.color = (i_LockCount >= attrLockNum) ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
            // The lock cost icon appears only while at least one row is locked.
            spr_PolishLock.SetActive(attrLockNum > 0);

            //突破
            if (m_CurSlot > 1)
            {
                // For slots above 1, the breakthrough labels are refreshed from the current slot's
                // control row when one exists.
                var brValue = BaseDataMgr.instance.GetDataById<SysPolishControlVo>(m_CurSlot);
                if (brValue != null)
                {
                    int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(brValue.goods[1][0]);

                    if (brValue.goods[0][1] >= 1000000)
                    {
                        lab_PolishTpGold.text = brValue.goods[0][1] / 10000 + LanguageManager.GetWord("PolishView_3500");
                    }
                    else
                    {
                        lab_PolishTpGold.text = brValue.goods[0][1].ToString();
                    }
                    lab_PolishTpGold.color = MeVo.instance.gold >= brValue.goods[0][1] ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
                    lab_PolishTpItem.text = count + "/" + brValue.goods[1][1];
                    lab_PolishTpItem.color = (uint)count >= brValue.goods[1][1] ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
                }
            }
        }

        /// <summary>
        /// Decides whether a slot can be shown as the starting slot. It also sets m_CurSlot and
        /// activates the breakthrough button as side effects. An upgraded slot returns true at
        /// once.
        /// </summary>
        private bool checkIsBreakThrough(byte m_curslot)
        {
            m_CurSlot = m_curslot;
            var vo = GetCurSlot();
            btn_up.SetActive(true);
            if (vo.isUpgrade == 0)
            {
                SysPolishControlVo akey = BaseDataMgr.instance.GetDataById<SysPolishControlVo>(m_curslot);
                SysPolishVo amValue = null;
                PCustomDataType.PPolish pd = curSelectEquipPos.polishAttrs.Find(o => o.slot == m_CurSlot - 1);
                uint totalAttr = 0;
                for (int i = 0; i < attributeNum; i++)
                {
                    if (pd != null && i < pd.polish.Count)
                    {
                        amValue = BaseDataMgr.instance.GetDataById<SysPolishVo>(pd.polish[i]);

                        totalAttr += amValue.star;
                    }
                }
                // False if any of these fails: the level requirement, the previous slot's star
                // total, gold versus polishCostGold, or the bag count of the required goods.
                if ((akey != null && MeVo.instance.Level < akey.lvl) || (pd != null && totalAttr < akey.star) ||
                    polishCostGold > MeVo.instance.gold || Singleton<GoodsMode>.Instance.getGoodsCountInBag(akey.goods[1][0]) < akey.goods[1][1])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 检查是否是圣品装备
        /// </summary>
        private bool checkIsShengPin(PCustomDataType.PEquipPos equipPos)
        {
            return true;
        }

        /// <summary>
        /// 洗練
        /// </summary>
        private void onBtnPolishClick(GameObject go)
        {
            // Manual polish: it needs a selected equipment, then uses the same star-12 replacement
            // check as OnAutoPolishClick, but with the PolishView_2700 prompt.
            if (curSelectEquip == null)
            {
                MessageManager.Show(LanguageManager.GetWord("PolishView_800"));
                return;
            }
            bool needHint = false;
            foreach (var item in attrObjs)
            {
                item.is_Update2 = item.is_Update1 = false;
            }
            //优先高品质锁定属性
            foreach (var attr in attrObjs)
            {
                if (attr.Attribute2 != null && attr.Attribute2.star == 12)
                {
                    needHint = true;
                    //在原属性上找
                    foreach (var attr1 in attrObjs)
                    {
                        if (!attr1.is_Update1 && attr1.Attribute1 != null && attr1.Attribute1.id == attr.Attribute2.id)
                        {
                            needHint = false;
                            attr1.is_Update1 = true;
                            break;
                        }
                    }
                }
                if (needHint)
                {
                    break;
                }
            }
            //发现替换才提示
            if (needHint)
            {
                // The polish request is sent only after the player confirms.
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("PolishView_2700"), "Polish", () =>
                {
                    ConfirmPolish();
                });
            }
            else
            {
                ConfirmPolish();
            }
        }

        /// <summary>
        /// Saves the trial roll of the current slot. The request goes out only when at least one
        /// row holds a trial attribute, and the reply (polish code 6) redraws the slot.
        /// </summary>
        private void onBtnPolishSaveClick(GameObject go)
        {
            bool isPolish = false;
            foreach (var attr in attrObjs)
            {
                if (attr.Attribute2 != null)
                {
                    isPolish = true;
                    break;
                }
            }
            if (isPolish == false)
            {
                return;
            }
            // 发送保存洗炼属性
            Singleton<PolishControl>.Instance.Request14_12(i_CurrPos, m_CurSlot);
        }


        private void onBtnUpClick(GameObject go)
        {
            //下一级道具
            SysPolishControlVo akey = BaseDataMgr.instance.GetDataById<SysPolishControlVo>(m_CurSlot);
            // Without a control row for the slot there is nothing to spend, so the click is
            // ignored.
            if (akey == null)
            {
                return;
            }
            if (GoodsConst.isGoldEnough(akey.goods[0][1]) == false)
            {
                return;
            }

            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(akey.goods[1][0]);
            // When the required goods are short, the get-item guide for that goods opens instead
            // of sending.
            if (count < akey.goods[1][1])
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(akey.goods[1][0]);
                return;
            }
            // Breakthrough request for the selected position and slot; its reply (polish code 5)
            // stops any auto polish.
            Singleton<PolishControl>.Instance.Request14_10(i_CurrPos, m_CurSlot);
        }
        /// <summary>
        /// 去确定洗炼
        /// </summary>
        /// <param name="isAuto">直接洗炼</param>
        private void ConfirmPolish(bool isAuto = false)
        {
            // Common gate for manual and auto polish. Any failure stops auto polish, so Update
            // does not keep retrying. IsGuideClose is set true only once a request is actually
            // sent.
            IsGuideClose = false;
            if (GoodsConst.isGoldEnough(polishCostGold) == false)
            {
                AutoPolish = false;
                return;
            }
            // With auto-buy on, shortages lead to buy prompts instead of the get-item guide.
            if (ckbAutoBuyItem.value == true)
            {
                //循环中检查是否有道具不足
                CheckItem(isAuto);
                return;
            }
            i_ItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(polishItemID);
            i_LockCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(polishLockID);
            // 洗练石道具不足
            if (i_ItemCount <= 0)
            {
                // Without auto-buy, a missing polish item or too few lock items opens the get-item
                // guide for that item and ends the attempt.
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(polishItemID);
                AutoPolish = false;
                return;
            }
            //锁定道具不足
            if (i_LockCount < attrLockNum)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(polishLockID);
                AutoPolish = false;
                return;
            }
            RequestPolish(m_CurSlot);
        }

        /// <summary>
        /// Auto-buy path for the polish item. When none is in the bag, sending pauses by clearing
        /// i_isAuto directly, leaving the stop button visible, and the buy view opens. Confirming
        /// restores the auto flag and goes on to the lock check; cancelling stops auto polish.
        /// </summary>
        private bool CheckItem(bool iAuto = false)
        {
            i_ItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(polishItemID);
            if (i_ItemCount <= 0)
            {
                i_isAuto = false;
                //显示是否购买
                Singleton<MallMode>.Instance.ShowAutoBuyView(polishItemID, "POLISH_ITEM", true, () =>
                {
                    // iAuto is false for a manual click, so buying there does not start auto
                    // polish.
                    i_isAuto = iAuto;
                    CheckLockItem(iAuto);
                }, () =>
                {
                    AutoPolish = false;
                });
                return false;
            }
            // Returns true only when a request was sent without any prompt.
            return CheckLockItem(iAuto);
        }

        /// <summary>
        /// Same prompt flow for lock items. It applies only when some row is locked and the bag
        /// holds fewer lock items than locked rows; otherwise the request is sent at once.
        /// </summary>
        private bool CheckLockItem(bool iAuto = false)
        {
            if (attrLockNum != 0)
            {
                i_LockCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(polishLockID);
                if (i_LockCount < attrLockNum)
                {
                    i_isAuto = false;
                    //显示是否购买
                    Singleton<MallMode>.Instance.ShowAutoBuyView(polishLockID, "POLISH_LOCK_ITEM", true, () =>
                    {
                        i_isAuto = iAuto;
                        RequestPolish(m_CurSlot);
                    }, () =>
                    {
                        AutoPolish = false;
                    });
                    return false;
                }
            }
            RequestPolish(m_CurSlot);
            return true;
        }

        //发送洗炼协议
        private void RequestPolish(byte slot)
        {
            // Sends the saved-attribute ids of the locked rows. A locked row with no saved
            // attribute adds nothing, though attrLockNum still counts it.
            List<uint> lockIndex = new List<uint>();
            for (int i = 0; i < attrObjs.Count(); i++)
            {
                if (attrObjs[i].isLock && attrObjs[i].Attribute1 != null)
                {
                    lockIndex.Add(attrObjs[i].Attribute1.id);
                }
            }
            //控制角色信息面板关闭
            IsGuideClose = true;
            // Polish request for the selected position and slot, with the auto-buy flag and the
            // locked ids.
            Singleton<PolishControl>.Instance.Request14_11(i_CurrPos, slot, ckbAutoBuyItem.value, lockIndex);
            // Marks a request as pending so Update does not send another before the reply arrives.
            i_isSend = true;
        }
        #region 挡住touch漏出的部分特特效

        public void AddPolishEffect()
        {
        }
        #endregion

        #endregion
    }
}
