/*
 * Runs the equipment identification panel in two modes: a first identification and a repeat
 * identification, which offers new appraisal attributes the player can then save. The player picks
 * a piece from a SimpleBagView that opens beside the panel. selectEquip stores it in curEquip,
 * shows it in the slot and refreshes the item and gold cost labels; in repeat mode SetAgainInfo
 * also shows the current attributes next to the pending ones. The identify button checks gold and
 * item counts before IdentifyControl sends the request. Model events from RoleMode, GoodsMode and
 * IdentifyMode are routed through DataUpdated and DataUpdatedWithParam to refresh labels and power
 * arrows and to reselect the piece after a successful identification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.vo;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.Role;
using com.game.module.Role.Equip;
using com.game.module.Mall;
using com.game.module.Identify;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game.module.Alchemy;
using Com.Game.Module.Tips;

namespace Assets.Scripts.com.game.module.Identify
{
    class IdentifyView : BaseView<IdentifyView>
    {
        #region 公共

        /// <summary>
        /// Chooses the mode for the whole panel: panel id, cost item, layout, bag filter and
        /// whether repeat-identify attributes are shown. Any value other than first is laid out
        /// like again by setUIByViewType and gets panel id 176.
        /// </summary>
        public IdentifyViewType identifyViewType = IdentifyViewType.first;

        private UILabel itemCount;
        private UILabel gold;

        private UILabel txtDesc;
        private UILabel txtDescHigh;

        private ItemContainer costItemIcon;
        private ItemContainer costGoldIcon;

        private UIToggle autoBuy;

        public Button btn;
        public Button rm;

        public Button btnMulti;

        private ItemContainer equip;

        /// <summary>
        /// The equipment in the slot, or null when the slot is empty. onIdentify and
        /// onIdentifyMulti return early on null, and the cost labels fall back to "0/0" and "0".
        /// </summary>
        public PCustomDataType.PGoods curEquip;
        /// <summary>
        /// Goods instance id to preselect when the panel opens; zero means none. OpenView sets it
        /// and the override Clear() resets it.
        /// </summary>
        private uint openId = 0;
        /// <summary>
        /// Together with tsCurEquip, this holds the selection taken when an identify success
        /// arrives, so that selectOpenId can put the same piece back after clear() has emptied the
        /// slot.
        /// </summary>
        private uint curOpenId = 0;
        private PCustomDataType.PGoods tsCurEquip;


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
                // Also passed to the rules window, so the rules shown follow the current mode.
                return identifyViewType == IdentifyViewType.first ? 127 : 176;
            }
        }

        /// <summary>
        /// Item consumed by identification. setUIByViewType resets it to 100019 in first mode and
        /// 100020 in the other modes. The bag count, the get-item guide and auto-buy all use it.
        /// </summary>
        private uint costGoodsId = 100019;

        #endregion

        //打开识装界面
        public void OpenView(IdentifyViewType type = IdentifyViewType.first, uint id = 0)
        {
            // Both values must be stored before base.OpenView, because HandleAfterOpenView reads
            // the mode and selectOpenId reads openId.
            identifyViewType = type;
            openId = id;
            base.OpenView();
        }

        protected override void Init()
        {
            itemCount = FindInChild<UILabel>("left/item/num");
            gold = FindInChild<UILabel>("left/gold/num");
            txtDesc = FindInChild<UILabel>("left/tip");
            txtDescHigh = FindInChild<UILabel>("left/tipHigh");
            autoBuy = FindInChild<UIToggle>("left/autoBuy");
            // The toggle mirrors IdentifyMode.AutoBuyItem in both directions, so the setting lives
            // in the model rather than in this view.
            autoBuy.value = IdentifyMode.Instance.AutoBuyItem;
            autoBuy.onStateChange = delegate(bool b) { IdentifyMode.Instance.AutoBuyItem = b; };

            rm = FindInChild<Button>("left/rm");
            rm.onClick = onRemove;
            // Hidden while the slot is empty; selectEquip shows it and clear() hides it again.
            rm.SetActive(false);
            tuijian = FindChild("left/tuijian");

            //替换属性部分
            againObj = FindChild("left/advance");
            btnSave = FindInChild<Button>("left/advance/newAttr/btn_save");
            curAttr = FindChild("left/advance/curAttr");
            newAttr = FindChild("left/advance/newAttr");
            labCurAttr = FindInChild<UILabel>("left/advance/curAttr/label");
            labNewAttr = FindInChild<UILabel>("left/advance/newAttr/label");
            labNewPower = FindInChild<UILabel>("left/advance/newAttr/power");
            jiantou = FindInChild<UISprite>("left/advance/newAttr/power/Sprite");
            btnSave.onClick = SaveOnClick;
            //end
            btn = FindInChild<Button>("left/btn");
            btn.onClick = onIdentify;

            btnMulti = FindInChild<Button>("left/btnMulti");
            btnMulti.onClick = onIdentifyMulti;
            // AddMissingComponent reuses an existing ItemContainer if one is already on the object
            // instead of adding a second one.
            equip = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/equip")).initContainer();
            costItemIcon = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/item")).initContainer();
            costGoldIcon = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/gold")).initContainer();

            // The gold icon is fixed to goods id 900003 with a zero instance id; only its number
            // label changes later.
            costGoldIcon.setGoods(900003, 0, true);
            costGoldIcon.updateGoodsSprite(true);

            // panelID is read when the button is clicked, so the rules match the mode that is
            // active at that moment.
            FindInChild<Button>("btn_rules").onClick = (GameObject e) => RulesView.instance.ShowWindow(this.panelID, null);
        }

        #region 消息处理

        public override void RegisterUpdateHandler()
        {
            // RoleMode fortune changes refresh gold, GoodsMode goods changes refresh the item
            // count, and IdentifyMode appraise info refreshes the attribute panels; see
            // DataUpdated.
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<IdentifyMode>.Instance.dataUpdated += DataUpdated;

            Singleton<IdentifyMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<IdentifyMode>.Instance.dataUpdated -= DataUpdated;

            Singleton<IdentifyMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;

            // Dropping the pending callback keeps it from firing on a later identify success after
            // the panel has closed.
            updateCallback = null;
        }

        /// <summary>
        /// On an identification success, param carries the goods instance id. The (uint) unboxing
        /// cast requires param to be a boxed uint. On a fight-power result, param is the 5_36
        /// message.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<IdentifyMode>.Instance && code == IdentifyMode.UPDATE_IDENTIFY_SUCC)
            {
                if (equip.Id == (uint)param)
                {
                    // Setting the same ids again reloads the updated goods data into the slot, and
                    // curEquip then takes that refreshed GoodsInfo.
                    equip.setGoods(equip.GoodsId, equip.Id, true);
                    curEquip = equip.GoodsInfo;
                    if (identifyViewType == IdentifyViewType.first)
                    {
                        Singleton<EquiptTipsView>.Instance.OpenViewByVo(equip.GoodsInfo, EquiptTipsState.NoBtns, PopupRule.B_ManualRule);
                    }

                    // Only for a piece that is not worn (not in RoleMode.equipList or the
                    // DragonSpirit list), is an equipment type, and for which CheckEquipIdentify
                    // returns false. CheckBetterEquip is then asked about the newly identified
                    // piece.
                    if (Singleton<RoleMode>.Instance.equipList.Find(o => o.id == equip.Id) == null
                        && Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList.Find(o => o.id == equip.Id) == null
                        && GoodsConst.IsEquip(equip.GoodsId) && !Singleton<EquipPutOnMode>.Instance.CheckEquipIdentify(equip.GoodsInfo))
                    {
                        Singleton<EquipPutOnMode>.Instance.CheckBetterEquip(equip.GoodsInfo);
                    }

                    // One-shot: it is cleared right after it runs, so it fires at most once per
                    // identification.
                    if (updateCallback != null)
                    {
                        updateCallback();
                        updateCallback = null;
                    }

                }
                // This runs for every success event, even when the id differs from the slot. It
                // snapshots the selection, empties the slot, zeroes openId and calls selectOpenId,
                // whose openId == 0 branch reselects tsCurEquip if its id still equals curOpenId.
                // With an empty slot both are null/0, so nothing is reselected.
                curOpenId = curEquip != null ? curEquip.id : 0;
                tsCurEquip = curEquip;
                clear();
                Clear();
                selectOpenId();
            }
            else if (sender == Singleton<GoodsMode>.Instance && code == GoodsMode.Instance.UPDATE_CALCSEMELTFIGHT)
            {
                // The as-cast gives null for any other payload, and UpdatePower hides the label in
                // that case.
                GoodsCalcSmeltFightMsg_5_36 msg = param as GoodsCalcSmeltFightMsg_5_36;
                UpdatePower(msg);
            }
        }


        /// <summary>
        /// Compares the server-calculated power (list[0]) with the player's current FightPoint. For
        /// example, 1000 now and 1200 new gives a green arrow rotated 90° and "[09C600]200"; 1000
        /// now and 900 new gives a red arrow rotated -90° and "[FF0001]100". Equal values hide the
        /// label.
        /// </summary>
        private void UpdatePower(GoodsCalcSmeltFightMsg_5_36 msg)
        {
            if (msg != null && msg.list.Count > 0)
            {
                labNewPower.SetActive(MeVo.instance.FightPoint != msg.list[0]);
                int melmeza = MeVo.instance.FightPoint < msg.list[0] ? 1 : 2;
                jiantou.spriteName = melmeza == 1 ? "zhiyin_2" : "zhiyin_3";
                jiantou.transform.localRotation = melmeza == 1 ? Quaternion.Euler(0, 0, 90) : Quaternion.Euler(0, 0, -90);
                labNewPower.text = melmeza == 1 ? "[09C600]" + (msg.list[0] - MeVo.instance.FightPoint) : "[FF0001]" + (MeVo.instance.FightPoint - msg.list[0]);
            }
            else
            {
                labNewPower.SetActive(false);
            }
        }


        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == RoleMode.Instance.UPDATE_FORTUNE)
                {
                    updateGold();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == GoodsMode.Instance.UPDATE_GOODS)
                {
                    updateItemCount();
                }
            }
            else if (sender == Singleton<IdentifyMode>.Instance)
            {
                if (code == IdentifyMode.UPDATE_APPRAISE_INFO)
                {
                    SetAgainInfo();
                }
            }
        }

        #endregion

        #region 方法



        /// <summary>
        /// Gold turns red when the mode's cost exceeds MeVo.gold. From 1,000,000 up, the cost is
        /// shown in units of ten thousand with a localized suffix; integer division truncates, so
        /// 1,234,567 shows as "123" plus the suffix.
        /// </summary>
        private void updateGold()
        {
            if (curEquip != null)
            {
                uint cost = Singleton<IdentifyMode>.Instance.GetGoldCost(curEquip, identifyViewType);

                if (cost <= MeVo.instance.gold)
                {
                    gold.color = ColorConst.WHITE_COLOR;
                }
                else
                {
                    gold.color = ColorConst.RED_COLOR;
                }

                if (cost >= 1000000)
                {
                    gold.text = (cost / 10000) + LanguageManager.GetWord("IdentifyView_800");
                }
                else
                {
                    gold.text = cost.ToString();
                }
            }
            else
            {
                gold.text = "0";
                gold.color = ColorConst.WHITE_COLOR;
            }
        }

        /// <summary>
        /// Shows owned over required. For example, 3 owned and 5 required shows "3/5" in red; 5 or
        /// more owned shows white. numInBag actually holds the required count from GetItemCost.
        /// </summary>
        private void updateItemCount()
        {
            if (curEquip != null)
            {
                uint numInBag = Singleton<IdentifyMode>.Instance.GetItemCost(curEquip);
                int own = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId);

                itemCount.text = own + "/" + numInBag;

                if (own >= numInBag)
                {
                    itemCount.color = ColorConst.WHITE_COLOR;
                }
                else
                {
                    itemCount.color = ColorConst.RED_COLOR;
                }
            }
            else
            {
                itemCount.text = "0/0";
                itemCount.color = ColorConst.WHITE_COLOR;
            }
        }

        //鉴定多洗
        private void onIdentifyMulti(GameObject go)
        {
            if (curEquip == null)
            {
                return;
            }
            // The multi-identify view receives the current piece directly; this view only supplies
            // the selection.
            Singleton<global::com.game.module.Identify.MultiIdentifyView>.Instance.OpenView(curEquip);
        }
        //鉴定
        private void onIdentify(GameObject go)
        {
            if (curEquip == null)
            {
                return;
            }

            // In first mode an already identified piece is refused with a message. The repeat mode
            // filter in showRule only lists identified pieces.
            if (IdentifyPGoods.IsIdentify(curEquip) && identifyViewType == IdentifyViewType.first)
            {
                MessageManager.Show(LanguageManager.GetWord("IdentifyView_100"));
                return;
            }

            // Each gold check applies only to its own mode, so compose mode reaches the item check
            // without either of them.
            if (identifyViewType == IdentifyViewType.first
    && !GoodsConst.isGoldEnough(Singleton<IdentifyMode>.Instance.GetGoldCost(curEquip, IdentifyViewType.first)))
            {
                return;
            }

            if (identifyViewType == IdentifyViewType.again && !GoodsConst.isGoldEnough(Singleton<IdentifyMode>.Instance.GetGoldCost(curEquip, identifyViewType)))
            {
                return;
            }

            int own = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId);
            uint count = Singleton<IdentifyMode>.Instance.GetItemCost(curEquip);

            // In first mode, a shortage without auto-buy opens the get-item guide. A shortage with
            // auto-buy and AutoBuyTips on asks for confirmation and sends the request from its
            // callback. All other cases, including a shortage with auto-buy and tips off, send
            // directly and leave the purchase to the autoBuy flag passed in request().
            if (identifyViewType == IdentifyViewType.first)
            {
                if (!Singleton<IdentifyMode>.Instance.AutoBuyItem && count > own)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(costGoodsId);
                }
                else if (Singleton<IdentifyMode>.Instance.AutoBuyItem && count > own && Singleton<IdentifyMode>.Instance.AutoBuyTips)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(costGoodsId, "Identify_Item", true, () => request());
                }
                else
                {
                    request();
                }
            }
            else if (count > own)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(costGoodsId);
            }
            else
            {
                request();
            }

        }

        /// <summary>
        /// Saves the pending appraisal attributes of curEquip. It expects curEquip to be set and to
        /// have an entry in NewAppraiseAttrs. With several candidates it sends MaxAttrsIndex as the
        /// chosen set, a 1-based value since SetAgainInfo subtracts 1 from it; with one candidate
        /// it sends 1.
        /// </summary>
        private void SaveOnClick(GameObject go)
        {
            tuijian.SetActive(false);
            Singleton<WaitingView>.Instance.DelayOpenView(btnSave);
            if (IdentifyMode.Instance.NewAppraiseAttrs[curEquip.id].Count > 1)
            {
                Singleton<IdentifyControl>.Instance.AppraiseSave(curEquip.GetGoodsRepos(), curEquip.id, (byte)IdentifyMode.Instance.MaxAttrsIndex[curEquip.id]);
            }
            else
            {
                Singleton<IdentifyControl>.Instance.AppraiseSave(curEquip.GetGoodsRepos(), curEquip.id, 1);
            }

        }

        private void request()
        {
            // 打开识装等待UI
            Singleton<IdentifyControl>.Instance.Identify(curEquip.GetGoodsRepos(), curEquip.id, autoBuy, 1);
            Singleton<WaitingView>.Instance.DelayOpenView(btn);

        }

        private void onRemove(GameObject go)
        {
            // After clear() sets curEquip to null, SetAgainInfo hides the attribute panels in
            // repeat mode.
            clear();
            Singleton<SimpleBagView>.Instance.ReLoad();
            SetAgainInfo();
        }

        /// <summary>
        /// Opens the companion bag 0.02 s later through vp_Timer. It passes this panel, a bag state
        /// for the mode, selectEquip as the pick callback, showRule as the filter and selectOpenId.
        /// In the meantime the slot is emptied, the layout is set and selectOpenId is tried once
        /// directly.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
         
            tuijian.SetActive(false);
            {
                SimpleBagState state = identifyViewType == IdentifyViewType.first ? SimpleBagState.Identify : SimpleBagState.AgainRecast;
                vp_Timer.In(0.02f, () =>
                    {
                        Singleton<SimpleBagView>.Instance.OpenView(gameObject.GetComponent<UIPanel>(),
                        state, selectEquip, showRule,
                        false, selectOpenId, null, null, null, SimpleBagView.ShowType.Body);
                    }
                    );
            }
            clear();

            setUIByViewType();
            selectOpenId();
        }

        /// <summary>
        /// Lays out the panel for the mode and picks the cost item. In repeat mode, when no
        /// appraise data is loaded yet, it shows the waiting view and requests it; DataUpdated then
        /// calls SetAgainInfo on IdentifyMode's UPDATE_APPRAISE_INFO.
        /// </summary>
        private void setUIByViewType()
        {
            // localPosition returns a Vector3 copy, so x is edited on pos and written back at the
            // end.
            var pos = btn.transform.localPosition;
            if (identifyViewType == IdentifyViewType.first)
            {
                btn.label.text = LanguageManager.GetWord("IdentifyView_300");
                pos.x = 0;
                txtDesc.SetActive(true);
                txtDesc.text = LanguageManager.GetWord("IdentifyView_400");
                txtDescHigh.SetActive(false);
                btnMulti.SetActive(false);
                autoBuy.SetActive(true);

                //替换属性部分
                againObj.SetActive(false);

                costGoodsId = 100019;
            }
            else
            {
                btn.label.text = LanguageManager.GetWord("IdentifyView_300");
                pos.x = 14;
                txtDescHigh.SetActive(false);
                txtDescHigh.text = LanguageManager.GetWord("IdentifyView_700");
				txtDesc.SetActive(false);
                btnMulti.SetActive(true);
                autoBuy.SetActive(false);

                //替换属性部分
                againObj.SetActive(true);

                costGoodsId = 100020;
                if (IdentifyMode.Instance.NewAppraiseAttrs == null)
                {
                    Singleton<WaitingView>.Instance.OpenView();
                    Singleton<IdentifyControl>.Instance.AppraiseInfo();
                }
            }
            btn.transform.localPosition = pos;
            costItemIcon.setGoods(costGoodsId, 0, true);
            costItemIcon.updateGoodsSprite(true);
        }

        GameObject tuijian;
        UISprite jiantou;

        //属性替换部分
        GameObject againObj;
        Button btnSave;
        GameObject curAttr;
        GameObject newAttr;
        UILabel labCurAttr;
        UILabel labNewAttr;
        UILabel labNewPower;

        /// <summary>
        /// Rebuilt by SetAgainInfo from the appraise attributes of the piece's first equip entry.
        /// </summary>
        EquipAppraiseArray curArray = null;



        /// <summary>
        /// For a piece in repository 2 with nonzero durability, power is asked from the server via
        /// Send_5_36 and shown later by UpdatePower. Otherwise the change is computed locally as
        /// new minus current. For example, 350 − 300 gives green "[09C600]50", while −20 gives red
        /// "[FF0001]-20", which keeps the minus sign.
        /// </summary>
        private void power(List<PCustomDataType.PEquipAppraise> attrs)
        {
             if (curEquip.GetGoodsRepos() == (byte)2 && curEquip.durability != 0)
            {
                Singleton<GoodsControl>.Instance.Send_5_36(curEquip.GetGoodsRepos(), 2, curEquip.id, 0);
            }
            else
            {
                int pow = (int)(GoodsConst.getEquipAppraisePower(attrs, curEquip) - GoodsConst.getEquipAppraisePower(curEquip));
                labNewPower.SetActive(pow != 0);
                int melmeza = pow > 0 ? 1 : 2;
                jiantou.spriteName = melmeza == 1 ? "zhiyin_2" : "zhiyin_3";
                jiantou.transform.localRotation = melmeza == 1 ? Quaternion.Euler(0, 0, 90) : Quaternion.Euler(0, 0, -90);
                labNewPower.text = melmeza == 1 ? "[09C600]" + pow : "[FF0001]" + pow;
            }
        }

        /// <summary>
        /// Only acts in repeat mode. It shows the current attributes and, when new ones are pending
        /// for this piece, one candidate set with its power change. With several candidates the set
        /// is picked by MaxAttrsIndex (1-based). When the piece has no index yet, the list is first
        /// handed to MultiIdentifyView.SetList and MaxAttrsIndex is then read the same way. A
        /// single candidate uses index 0.
        /// </summary>
        private void SetAgainInfo()
        {
            if (identifyViewType != IdentifyViewType.again)
            {
                return;
            }
            if (curEquip != null)
            {
                labNewPower.SetActive(false);
                newAttr.SetActive(false);
                tuijian.SetActive(false);
                curAttr.SetActive(true);
                labCurAttr.text = GoodsConst.getEquipAttrStr(curEquip);
                curArray = new EquipAppraiseArray(curEquip.equip[0].appraiseAttr);
                if (IdentifyMode.Instance.NewAppraiseAttrs != null && IdentifyMode.Instance.NewAppraiseAttrs.ContainsKey(curEquip.id))
                {
                    newAttr.SetActive(true);
                    SysEquipVo equiptVo = VoUtils.GetEquiptVo(curEquip);
                    EquipAppraiseArray arra;

                    labNewPower.SetActive(false);

                    if (IdentifyMode.Instance.NewAppraiseAttrs[curEquip.id].Count > 1)
                    {
                        if (IdentifyMode.Instance.MaxAttrsIndex.Keys.Contains(curEquip.id))
                        {
                            labNewAttr.text = GoodsConst.getEquipAttrStr(IdentifyMode.Instance.NewAppraiseAttrs[curEquip.id][IdentifyMode.Instance.MaxAttrsIndex[curEquip.id] - 1].list);
                            power(IdentifyMode.Instance.NewAppraiseAttrs[curEquip.id][IdentifyMode.Instance.MaxAttrsIndex[curEquip.id] - 1].list);
                            arra = new EquipAppraiseArray(IdentifyMode.Instance.NewAppraiseAttrs[curEquip.id][IdentifyMode.Instance.MaxAttrsIndex[curEquip.id] - 1].list);
                        }
                        else
                        {
                            List<PCustomDataType.PEquipAppraiseArray> arrlist;
                            IdentifyMode.Instance.NewAppraiseAttrs.TryGetValue(curEquip.id, out arrlist);
                            Singleton<global::com.game.module.Identify.MultiIdentifyView>.Instance.SetList(arrlist, curEquip.id);
                            labNewAttr.text = GoodsConst.getEquipAttrStr(IdentifyMode.Instance.NewAppraiseAttrs[curEquip.id][IdentifyMode.Instance.MaxAttrsIndex[curEquip.id] - 1].list);
                            power(IdentifyMode.Instance.NewAppraiseAttrs[curEquip.id][IdentifyMode.Instance.MaxAttrsIndex[curEquip.id] - 1].list);

                            arra = new EquipAppraiseArray(IdentifyMode.Instance.NewAppraiseAttrs[curEquip.id][IdentifyMode.Instance.MaxAttrsIndex[curEquip.id] - 1].list);
                        }
                    }
                    else
                    {
                        labNewAttr.text = GoodsConst.getEquipAttrStr(IdentifyMode.Instance.NewAppraiseAttrs[curEquip.id][0].list);
                        power(IdentifyMode.Instance.NewAppraiseAttrs[curEquip.id][0].list);
                        arra = new EquipAppraiseArray(IdentifyMode.Instance.NewAppraiseAttrs[curEquip.id][0].list);
                    }
                    tuijian.SetActive(false);
                }
            }
            else
            {
                // With an empty slot, both attribute panels are hidden.
                labCurAttr.text = string.Empty;
                newAttr.SetActive(false);
                curAttr.SetActive(false);
            }
        }

        /// <summary>
        /// Returns true when array ranks above curArray. It compares allColor first, then maxColor,
        /// then MaxClolrNum, each strictly greater. For example, equal allColor 3 and maxColor 4
        /// with MaxClolrNum 1 vs 2 gives true; equality on all three gives false.
        /// </summary>
        private bool SetTuijian(EquipAppraiseArray curArray, EquipAppraiseArray array)
        {
            if (curArray.allColor == array.allColor)
            {
                if (curArray.maxColor == array.maxColor)
                {
                    return curArray.MaxClolrNum < array.MaxClolrNum;
                }
                return curArray.maxColor < array.maxColor;
            }
            return curArray.allColor < array.allColor;
        }



        #endregion

        #region 装备选择

        // 打开背包，首先要判断背包是否装备列表是否直接选着
        private void selectOpenId()
        {
            if (openId != 0)
            {
                var list = Singleton<SimpleBagView>.Instance.EquipList;
                if (list != null && list.Count > 0)
                {
                    foreach (PCustomDataType.PGoods goods in list)
                    {
                        if (goods.id == openId)
                        {
                            selectEquip(goods);
                            return;
                        }
                    }
                }

                var equips = Singleton<SimpleBagView>.Instance.BagEquipList;
                if (equips != null && equips.Count > 0)
                {
                    foreach (PCustomDataType.PGoods goods in equips)
                    {
                        if (goods.id == openId)
                        {
                            selectEquip(goods);
                            return;
                        }
                    }
                }

                var dragonSpisitList = Singleton<SimpleBagView>.Instance.ConstellationEquipList;
                if (dragonSpisitList != null && dragonSpisitList.Count > 0)
                {
                    foreach (PCustomDataType.PGoods goods in dragonSpisitList)
                    {
                        if (goods.id == openId)
                        {
                            selectEquip(goods);
                            return;
                        }
                    }
                }
            }
            else
            {
                var cureLists = Singleton<SimpleBagView>.Instance.CurList;
                if (cureLists == null)
                {
                    var lists = Singleton<SimpleBagView>.Instance.EquipList;
                    if (lists != null && lists.Count > 0)
                    {
                        openId = lists[0].id;
                        foreach (PCustomDataType.PGoods goods in lists)
                        {
                            if (goods.id == openId)
                            {
                                selectEquip(goods);
                                break;
                            }
                        }
                    }
                    return;
                }
                if (openId == 0 && identifyViewType == IdentifyViewType.first && tsCurEquip != null && tsCurEquip.id == curOpenId)
                {
                    selectEquip(tsCurEquip);
                }
                if (openId == 0 && identifyViewType == IdentifyViewType.again && tsCurEquip != null && tsCurEquip.id == curOpenId)
                {
                    selectEquip(tsCurEquip);
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // The bag belongs to this panel's lifetime, so it is closed along with it.
            Singleton<SimpleBagView>.Instance.CloseView();
        }

        /// <summary>
        /// curEquip must be set before updateItemCount and updateGold, because both read it. The
        /// chosen piece is then removed from the bag list, and SetAgainInfo refreshes the
        /// repeat-mode panels.
        /// </summary>
        private void selectEquip(PCustomDataType.PGoods pGoods)
        {
            Singleton<SimpleBagView>.Instance.ReLoad();

            curEquip = pGoods;
            rm.SetActive(true);
            equip.setGoods(pGoods.goodsId, pGoods.id, true);
            // The element shown is taken from the first entry of the piece's equip list.
            equip.SetElement(pGoods.equip[0].elemType);
            equip.updateGoodsSprite(true);
            updateItemCount();
            updateGold();
            Singleton<SimpleBagView>.Instance.RemoveItem(pGoods);

            SetAgainInfo();
        }

        /// <summary>
        /// Lowercase clear empties the slot and curEquip; the override Clear below only resets
        /// openId. curEquip is nulled before the label updates, so they show "0/0" and "0".
        /// </summary>
        private void clear()
        {
            equip.Clear();
            curEquip = null;
            rm.SetActive(false);
            updateItemCount();
            updateGold();
            Singleton<SimpleBagView>.Instance.ReLoad();

        }

        //打开界面的时候清空上次打开界面遗留下的数据
        public override void Clear()
        {
            openId = 0;
        }

        /// <summary>
        /// 显示规则
        /// </summary>
        /// <returns><c>true</c>, if rule was shown, <c>false</c> otherwise.</returns>
        /// <param name="goods">Goods.</param>
        private bool showRule(PCustomDataType.PGoods goods)
        {
            // Bag filter: only equipment the player's job can wear. First mode also needs an
            // unidentified piece that can be identified. Repeat mode needs an identified piece
            // that can be identified again. Finally, the SysEquipVo type must be 1. Compose mode
            // skips both mode checks.
            if (!GoodsConst.IsEquip(goods.goodsId) || !VoUtils.IsJobCanEquip(goods)) // 装备
            {
                return false;
            }

            if (identifyViewType == IdentifyViewType.first)
            {
                //首次鉴定
                if (goods.IsIdentify() || !goods.CanIdentify())
                {
                    return false;
                }
            }

            if (identifyViewType == IdentifyViewType.again)
            {
                //再次鉴定
                if (!goods.IsIdentify() || !goods.CanIdentifyMore())
                {
                    return false;
                }
            }
            var vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            if (vo.type == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// compose has no branch of its own here; it takes the again paths in panelID and
        /// setUIByViewType and opens the bag in the AgainRecast state.
        /// </summary>
        public enum IdentifyViewType
        {
            /// <summary>
            /// 首次鉴定
            /// </summary>
            first = 0,
            /// <summary>
            /// 再次鉴定
            /// </summary>
            again = 1,
            compose = 2
        }

        #endregion
    }
}
