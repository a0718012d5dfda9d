/*
 * Drives a panel that appraises one equipment piece five times at once and lets the player keep
 * one of the results. OpenView(pgoods) stores the piece, and after the view opens setIdentifyInfo
 * and setCost fill the slots and the cost labels. Slot 0 holds the current attributes and slots 1
 * onward hold new candidates from IdentifyMode.NewAppraiseAttrs, sorted by color through SetList
 * and SortList. Model events from GoodsMode and IdentifyMode redraw the costs, the slots or the
 * power deltas. onIdentify and onSubmit send requests through IdentifyControl, and the replies
 * come back as those same events.
 */
using com.game.consts;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.game.module.Identify
{
    class MultiIdentifyView : BaseView<MultiIdentifyView>
    {
        /// <summary>
        /// One entry per child of "grid", in transform order; entry 0 is the current-attribute slot
        /// and entry i shows candidate myList[i - 1].
        /// </summary>
        List<Item> listItem;

        ItemContainer spItemCost;
        ItemContainer spGoldCost;
        UILabel labelItemCost;
        UILabel labelGoldCost;

        /// <summary>
        /// Set together with pgoods by OpenView(pgoods) and used as the lookup key for the goods
        /// info and the per-equip dictionaries in IdentifyMode.
        /// </summary>
        uint equipId;

        PCustomDataType.PGoods pgoods;

        Item itemSelect;

        /// <summary>
        /// Candidates for the current equip, sorted best first; each keeps its original 1-based
        /// position in index, which is what the save request needs.
        /// </summary>
        List<EquipAppraiseArray> myList = new List<EquipAppraiseArray>();

        public override string url
        {
            get
            {
                return "UI/Identify/MultiIdentifyView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Builds the slot wrappers and cost widgets; Item.Index equals the child's position, which
        /// onItem later recovers from the child's name.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            listItem = new List<Item>();
            int index = 0;
            foreach (Transform tf in FindInChild<Transform>("grid"))
            {
                Item it = new Item();
                it.Init(tf.gameObject, onItem, index);
                listItem.Add(it);
                index++;
            }

            // The two cost icons always show goods 100020 and 900003; only the amounts in the
            // labels change later.
            spItemCost = NGUITools.AddMissingComponent<ItemContainer>(FindChild("itemCost")).initContainer();
            spItemCost.setGoods(100020, 0, true);
            spItemCost.updateGoodsSprite(true);

            spGoldCost = NGUITools.AddMissingComponent<ItemContainer>(FindChild("goldCost")).initContainer();
            spGoldCost.setGoods(900003, 0, true);
            spGoldCost.updateGoodsSprite(true);

            labelItemCost = FindInChild<UILabel>("itemCost/cost");
            labelGoldCost = FindInChild<UILabel>("goldCost/cost");
            FindInChild<Button>("btnClose").onClick = (GameObject o) => { CloseView(); };
            FindInChild<Button>("btnSubmit").onClick = onSubmit;
            FindInChild<Button>("btnIdentify").onClick = onIdentify;
        }

        /// <summary>
        /// Checks gold first and then the item count, each at five times the single cost, to match
        /// the count of 5 passed to Identify. With too few items it opens the guide for getting
        /// goods 100020 instead of sending anything.
        /// </summary>
        void onIdentify(GameObject go)
        {
            if (GoodsConst.isGoldEnough(Singleton<Assets.Scripts.com.game.module.Identify.IdentifyMode>.Instance.GetGoldCost(GoodsConst.GetEquipPGoodsInfoById(equipId), Assets.Scripts.com.game.module.Identify.IdentifyView.IdentifyViewType.again) * 5ul) == false)
            {
                return;
            }

            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100020);
            uint itemCost = Singleton<Assets.Scripts.com.game.module.Identify.IdentifyMode>.Instance.GetItemCost(GoodsConst.GetEquipPGoodsInfoById(equipId)) * 5;
            if (count < itemCost)
            {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(100020);
            }
            else
            {
                Singleton<Assets.Scripts.com.game.module.Identify.IdentifyControl>.Instance.Identify(GoodsConst.GetEquipPGoodsInfoById(equipId), false, 5);
            }
        }

        /// <summary>
        /// Slot 0 is the current set, so choosing it or nothing saves nothing. For slot i it sends
        /// myList[i - 1].index, the candidate's original position, not its sorted position.
        /// </summary>
        void onSubmit(GameObject go)
        {
            if (itemSelect == null)
            {
                return;
            }
            if (itemSelect.Index == 0)
            {
                return;
            }
            Singleton<Assets.Scripts.com.game.module.Identify.IdentifyControl>.Instance.AppraiseSave(GoodsConst.GetEquipPGoodsInfoById(equipId), myList[itemSelect.Index - 1].index);
        }

        /// <summary>
        /// Must be paired with CancelUpdateHandler so the singletons do not keep calling a closed
        /// view.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Assets.Scripts.com.game.module.Identify.IdentifyMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Assets.Scripts.com.game.module.Identify.IdentifyMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Handles the reply to the Send_5_36 request made in setIdentifyInfo; other codes and
        /// senders are ignored.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_CALCSEMELTFIGHT)
            {
                GoodsCalcSmeltFightMsg_5_36 msg = param as GoodsCalcSmeltFightMsg_5_36;
                UpdatePower(msg);
            }
        }

        /// <summary>
        /// Shows each candidate's fight point change against MeVo.instance.FightPoint, using
        /// msg.list[i - 1] for slot i; slots without an entry get their label hidden. Example:
        /// FightPoint 1000 and an entry of 1200 give a green "200" with the arrow at 90 degrees, an
        /// entry of 900 gives a red "100" at -90 degrees, and an equal entry hides the label.
        /// </summary>
        void UpdatePower(GoodsCalcSmeltFightMsg_5_36 msg)
        {
            if (msg != null)
            {
                if (msg.list.Count > 0)
                {
                    for (int i = 1; i < listItem.Count; i++)
                    {
                        if (msg.list != null && msg.list.Count >= i)
                        {
                            NGUITools.SetActive(listItem[i].power, MeVo.instance.FightPoint != msg.list[i - 1]);
                            int type = MeVo.instance.FightPoint < msg.list[i - 1] ? 1 : 2;
                            listItem[i].jiantou.spriteName = type == 1 ? "zhiyin_2" : "zhiyin_3";
                            listItem[i].jiantou.transform.localRotation = type == 1 ? Quaternion.Euler(0, 0, 90) : Quaternion.Euler(0, 0, -90);
                            listItem[i].power.text = type == 1 ? "[09C600]" + (msg.list[i - 1] - MeVo.instance.FightPoint) : "[FF0001]" + (MeVo.instance.FightPoint - msg.list[i - 1]);
                        }
                        else
                        {
                            NGUITools.SetActive(listItem[i].power, false);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// A goods change only redraws costs, and new appraisal data redraws every slot; other
        /// codes are passed to the base only.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    setCost();
                }
            }
            else if (sender == Singleton<Assets.Scripts.com.game.module.Identify.IdentifyMode>.Instance)
            {
                if (code == Assets.Scripts.com.game.module.Identify.IdentifyMode.UPDATE_APPRAISE_INFO)
                {
                    setIdentifyInfo();
                }
            }
        }

        /// <summary>
        /// Counts are shown as owned/needed, green when enough and red otherwise, with both costs
        /// at five times the single appraisal cost.
        /// </summary>
        void setCost()
        {
            int itemNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100020);
            uint itemCost = Singleton<Assets.Scripts.com.game.module.Identify.IdentifyMode>.Instance.GetItemCost(GoodsConst.GetEquipPGoodsInfoById(equipId)) * 5;
            string color = itemNum >= itemCost ? "[09C600]" : "[FF0001]";
            labelItemCost.text = ColorUtils.GetColorText(color, itemNum.ToString()) + "/" + itemCost;

            uint gold = Singleton<Assets.Scripts.com.game.module.Identify.IdentifyMode>.Instance.GetGoldCost(GoodsConst.GetEquipPGoodsInfoById(equipId), Assets.Scripts.com.game.module.Identify.IdentifyView.IdentifyViewType.again) * 5;
            color = MeVo.instance.gold >= gold ? "[09C600]" : "[FF0001]";
            // Large gold amounts are shown in units of 10000 plus a localized word: 2,500,000
            // displays as "250" followed by that word.
            if (gold >= 1000000)
            {
                labelGoldCost.text = ColorUtils.GetColorText(color, (gold / 10000) + LanguageManager.GetWord("MultiIdentifyView_100"));
            }
            else
            {
                labelGoldCost.text = ColorUtils.GetColorText(color, gold.ToString());
            }

        }

        /// <summary>
        /// Relies on each grid child being named with its numeric index, since byte.Parse on the
        /// name selects the slot and a non-numeric name would throw.
        /// </summary>
        void onItem(GameObject go)
        {
            if (itemSelect != null)
            {
                itemSelect.Choose(false);
            }
            itemSelect = listItem[byte.Parse(go.name)];
            itemSelect.Choose();
        }

        /// <summary>
        /// OpenView(pgoods) must have run first, because both calls read equipId and pgoods.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            setIdentifyInfo();
            setCost();
        }

        /// <summary>
        /// Resets the selection to slot 0 and rebuilds myList from scratch; the Clear must come
        /// before SetList, which only appends.
        /// </summary>
        void setIdentifyInfo()
        {
            List<PCustomDataType.PEquipAppraise> self = GoodsConst.GetEquipPGoodsInfoById(equipId).equip[0].appraiseAttr;
            if (itemSelect != null)
            {
                itemSelect.Choose(false);
            }
            listItem[0].SetInfo(self);
            itemSelect = listItem[0];
            itemSelect.Choose();
            myList.Clear();

            List<PCustomDataType.PEquipAppraiseArray> list;
            Singleton<Assets.Scripts.com.game.module.Identify.IdentifyMode>.Instance.NewAppraiseAttrs.TryGetValue(equipId, out list);
            if (list != null)
            {
                SetList(list, equipId);
            }

            // Values of the same property type are summed, so two entries of one type count as one
            // larger entry in CalcFightPoint.
            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> dic = new Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>();
            foreach (var item in self)
            {
                if (dic.ContainsKey((Assets.Scripts.com.game.consts.PropertyConst)item.type))
                {
                    dic[(Assets.Scripts.com.game.consts.PropertyConst)item.type] += (int)item.val;
                }
                else
                {
                    dic[(Assets.Scripts.com.game.consts.PropertyConst)item.type] = (int)item.val;
                }

            }
            uint pow = GoodsConst.CalcFightPoint(dic, VoUtils.getAttType(VoUtils.GetEquiptVo(GoodsConst.GetEquipPGoodsInfoById(equipId)).job), MeVo.instance.Level, true);

            int index = 0;
            // Empty candidate slots get blank text and a disabled collider, so they cannot be
            // chosen.
            for (int i = 1; i < listItem.Count; i++)
            {
                dic.Clear();
                listItem[i].SetInfo((myList != null && myList.Count >= i) ? (myList[i - 1].list) : (null));
                listItem[i].Choose(false);
                listItem[i].box.enabled = false;
                // Outside repository 2, or with zero durability, the power change is worked out
                // here as appraise power with the candidate minus current appraise power. In this
                // branch a loss keeps its minus sign; for example, -40 displays as "[FF0001]-40".
                if (GoodsConst.GetGoodsRepos(pgoods) != 2 || pgoods.durability == 0)
                {
                    if (myList != null && myList.Count >= i)
                    {
                        int addPower = (int)(GoodsConst.getEquipAppraisePower(myList[i - 1].list, pgoods) - GoodsConst.getEquipAppraisePower(pgoods));
                        NGUITools.SetActive(listItem[i].power, addPower != 0);
                        int type = addPower > 0 ? 1 : 2;

                        listItem[i].jiantou.spriteName = type == 1 ? "zhiyin_2" : "zhiyin_3";
                        listItem[i].jiantou.transform.localRotation = type == 1 ? Quaternion.Euler(0, 0, 90) : Quaternion.Euler(0, 0, -90);
                        listItem[i].power.text = type == 1 ? "[09C600]" + addPower : "[FF0001]" + addPower;
                    }
                    else
                    {
                        NGUITools.SetActive(listItem[i].power, false);
                    }
                }
                else
                {
                    NGUITools.SetActive(listItem[i].power, false);
                }


                if (myList != null && myList.Count >= i)
                {
                    foreach (var item in myList[i - 1].list)
                    {
                        if (dic.ContainsKey((Assets.Scripts.com.game.consts.PropertyConst)item.type))
                        {
                            dic[(Assets.Scripts.com.game.consts.PropertyConst)item.type] += (int)item.val;
                        }
                        else
                        {
                            dic[(Assets.Scripts.com.game.consts.PropertyConst)item.type] = (int)item.val;
                        }

                    }
                    listItem[i].box.enabled = true;
                }


                uint powNew = GoodsConst.CalcFightPoint(dic, VoUtils.getAttType(VoUtils.GetEquiptVo(GoodsConst.GetEquipPGoodsInfoById(equipId)).job), MeVo.instance.Level, true);
                if (pow < powNew)
                {
                    pow = powNew;
                    index = i;
                }

            }

            // In repository 2 with durability left and exactly five candidates, the deltas are
            // requested from the server instead, and UpdatePower draws them when the reply
            // arrives.
            if (GoodsConst.GetGoodsRepos(pgoods) == 2 && pgoods.durability != 0 && myList.Count == 5)
            {
                Singleton<GoodsControl>.Instance.Send_5_36(
                    GoodsConst.GetGoodsRepos(pgoods),
                    (byte)2,
                    pgoods.id,
                    0);
            }

            if (myList != null && myList.Count == 5)
            {
                listItem[1].tuijian.SetActive(false);
            }
            else
            {
                listItem[1].tuijian.SetActive(false);
            }
        }

        /// <summary>
        /// Wraps each server entry with its 1-based position before sorting, then records the
        /// position of the top-sorted candidate for this equip in IdentifyMode.MaxAttrsIndex,
        /// overwriting any earlier value.
        /// </summary>
        public void SetList(List<PCustomDataType.PEquipAppraiseArray> list, uint equipId)
        {
            for (int i = 0; i < list.Count; i++)
            {
                myList.Add(new EquipAppraiseArray(list[i].list, (byte)(i + 1)));
            }
            myList.Sort(SortList);
            if (Singleton<Assets.Scripts.com.game.module.Identify.IdentifyMode>.Instance.MaxAttrsIndex.Keys.Contains(equipId))
            {
                Singleton<Assets.Scripts.com.game.module.Identify.IdentifyMode>.Instance.MaxAttrsIndex[equipId] = myList[0].index;
            }
            else
            {
                Singleton<Assets.Scripts.com.game.module.Identify.IdentifyMode>.Instance.MaxAttrsIndex.Add(equipId, myList[0].index);
            }
        }

        /// <summary>
        /// The parameters are taken as (b, a) so the comparison sorts in descending order: higher
        /// total color first, then higher top color, then the higher MaxClolrNum. Ties return 0.
        /// </summary>
        int SortList(EquipAppraiseArray b, EquipAppraiseArray a)
        {
            if (a.allColor != b.allColor)
            {
                return a.allColor - b.allColor;
            }
            if (a.maxColor != b.maxColor)
            {
                return a.maxColor - b.maxColor;
            }
            if (a.MaxClolrNum != b.MaxClolrNum)
            {
                return a.MaxClolrNum - b.MaxClolrNum;
            }
            return 0;
        }

        /// <summary>
        /// Stores the goods before calling the base OpenView so that HandleAfterOpenView finds
        /// them.
        /// </summary>
        public void OpenView(PCustomDataType.PGoods pgoods)
        {
            this.pgoods = pgoods;
            equipId = pgoods.id;
            OpenView();
        }

        /// <summary>
        /// Wraps one grid slot: the background sprite and the "gou" child show selection, "attr"
        /// shows the attribute text, and "power" with its arrow sprite shows the fight point
        /// change.
        /// </summary>
        class Item
        {
            GameObject go;
            GameObject gou;
            public GameObject tuijian;
            UILabel labelAttr;
            UISprite spBg;
            public BoxCollider box;
            public UILabel power;
            public UISprite jiantou;
            public int Index;

            public void Init(GameObject go, UIWidgetContainer.VoidDelegate onClick, int index)
            {
                this.go = go;
                gou = NGUITools.FindChild(go, "gou");
                labelAttr = NGUITools.FindInChild<UILabel>(go, "attr");
                spBg = go.GetComponent<UISprite>();
                go.GetComponent<UIWidgetContainer>().onClick = onClick;
                Index = index;
                tuijian = NGUITools.FindChild(go, "tuijian");
                jiantou = NGUITools.FindInChild<UISprite>(go, "power/Sprite");
                power = NGUITools.FindInChild<UILabel>(go, "power");
                box = go.GetComponent<BoxCollider>();
                tuijian.SetActive(false);
            }

            /// <summary>
            /// Selected slots use background "diban05" with the check mark shown, and unselected
            /// ones use "diban04" with it hidden.
            /// </summary>
            public void Choose(bool value = true)
            {
                spBg.spriteName = value ? "diban05" : "diban04";
                gou.SetActive(value);
            }

            /// <summary>
            /// A null list clears the text; this is how empty candidate slots are blanked.
            /// </summary>
            public void SetInfo(List<PCustomDataType.PEquipAppraise> list)
            {
                labelAttr.text = list == null ? string.Empty : GoodsConst.getEquipAttrStr(list);
            }
        }
    }

    public class EquipAppraiseArray
    {
        public List<PCustomDataType.PEquipAppraise> list;
        public int allColor; //总颜色数值
        public int maxColor; //最大颜色
        public int MaxClolrNum; //最大颜色数
        public byte index;

        /// <summary>
        /// Works out the color summaries once when the entry is built. MaxClolrNum starts at 1 and
        /// grows by one for each entry whose color equals the running maximum at that step. With
        /// colors 2, 3, 3 this gives allColor 8, maxColor 3 and MaxClolrNum 4.
        /// </summary>
        public EquipAppraiseArray(List<PCustomDataType.PEquipAppraise> list, byte index = 0)
        {
            this.list = new List<PCustomDataType.PEquipAppraise>();
            MaxClolrNum = 1;
            this.list = list;
            this.index = index;
            for (int i = 0; i < list.Count; i++)
            {
                allColor += list[i].color;
                if (maxColor < list[i].color)
                {
                    maxColor = list[i].color;
                }
                if (maxColor == list[i].color)
                {
                    MaxClolrNum++;
                }
            }
        }
    }
}
