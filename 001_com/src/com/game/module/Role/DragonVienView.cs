/*
 * Drives a ten-node upgrade track for each revolution. Each node's highlight, slider and attribute
 * label is filled from SysDragonVeinVo records with id revolutions*10+slot. The view also shows
 * the cost of the next step and sends the upgrade request. Replies come back through DataUpdated
 * from DragonVienMode and GoodsMode, and lead either to a one-step animation (UpDragon, then
 * SliderTween) or to a full redraw (UpdateInit). CurSlider, Curlights and CurAtt track the node at
 * the current LightsPostion and are shared by those three methods, while PlayerEnd blocks clicks
 * while the slider animates.
 */
namespace Com.Game.Module.Role
{
    using System.Collections.Generic;
    using Assets.Scripts.com.game.consts;
    using Assets.Scripts.com.game.module.Role.Goods;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using com.game.vo;
    using PCustomDataType;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class DragonVienView : BaseView<DragonVienView>
    {
        /// <summary>
        /// Children of Equipt named "1" to childCount, added in that order, so index i is the node
        /// for slot i+1 and objectList[LightsPostion-1] is the node being worked on.
        /// </summary>
        private List<GameObject> objectList;
        private GameObject Equipt;
        private UILabel TrunNum;
        private UILabel priceCount;
        private UISprite itemSprite;
        private Button btn_up;
        private UILabel nextatt;
        private UISlider CurSlider;
        private UISprite Curlights;
        private UILabel CurAtt;
        /// <summary>
        /// Copy of mode.IsRebirth taken at click time, so DataUpdated knows whether the reply
        /// belongs to a normal step or a rebirth.
        /// </summary>
        private bool IsRebirth;
        /// <summary>
        /// False while SliderTween is filling a slider; btn_up ignores clicks until it turns true
        /// again.
        /// </summary>
        private bool PlayerEnd;
        /// <summary>
        /// Time.time of the last accepted click, used for a 0.5 second debounce.
        /// </summary>
        private float btntime;
        private Button Btn_SuoSou;
        private GameObject dragonVeinTips;
        /// <summary>
        /// Tip-panel labels named "0" upward, filled in order by InitDragonVeinTips.
        /// </summary>
        private List<UILabel> attrs;
        private GameObject btn_up_hhhd;
        private GameObject btn_change_hhhd;

        public DragonVienView()
        {
            // Starts true so the first click is not blocked before any animation has run.
            this.PlayerEnd = true;
        }

        public override void CancelUpdateHandler()
        {
            // Must remove the same two handlers RegisterUpdateHandler adds.
            Singleton<DragonVienMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<DragonVienMode>.Instance)
            {
                if (code == 1)
                {
                    // A rebirth changes the revolution and therefore every node's record, so it
                    // gets a full redraw instead of the single-node animation.
                    if (!this.IsRebirth)
                    {
                        this.UpDragon();
                    }
                    else
                    {
                        this.UpdateInit();
                    }
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                // Bag changes alter the have/need cost count, so the whole view is refreshed.
                this.UpdateInit();
            }
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateInit();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_rules").onClick = go =>
            {
                RulesView.instance.ShowWindow(this.panelID, null);
            };
            this.objectList = new List<GameObject>();
            this.Equipt = this.FindChild("Equipt");
            // Opens DragonSpiritView before closing this one, then sets OpenId to 1 and retitles
            // RoleView's tab labels and window title.
            this.FindInChild<Button>("btn_change").onClick = go =>
            {
                Singleton<DragonSpiritView>.Instance.OpenView();
                this.CloseView();
                Singleton<DragonSpiritMode>.Instance.OpenId = 1;
                string title = LanguageManager.GetWord("RoleView_3200");
                Singleton<RoleView>.Instance.lab_tog_dragonHg.text = title;
                Singleton<RoleView>.Instance.lab_tog_dragonBg.text = title;
                Singleton<RoleView>.Instance.txtTitle.text = LanguageManager.GetWord("RoleView_2800");
            };
            // Node names are 1-based, so the loop runs from 1 to childCount inclusive.
            for (int i = 1; i <= this.Equipt.transform.childCount; i++)
            {
                this.objectList.Add(NGUITools.FindChild(this.Equipt, i.ToString()));
            }
            this.nextatt = this.FindInChild<UILabel>("nextatt");
            this.TrunNum = this.FindInChild<UILabel>("num");
            this.priceCount = this.FindInChild<UILabel>("ascension/itemCount");
            this.priceCount.color = Color.white;
            this.itemSprite = this.FindInChild<UISprite>("ascension/item");
            this.btn_up = this.FindInChild<Button>("ascension/btn_up");
            this.btn_up.onClick = go =>
            {
                // Checks run in this order: rebirth cap, then the animation gate, then the
                // debounce, then cost. With IsRebirth true, RebirthLevel 3 and Revolutions 3, the
                // message shows even while an animation is playing.
                DragonVienMode mode = Singleton<DragonVienMode>.Instance;
                if (mode.IsRebirth && MeVo.instance.RebirthLevel <= mode.Revolutions)
                {
                    MessageManager.Show(LanguageManager.GetWord("DragonVienView_500"), MessageManager.ShowType.NORMAL);
                    return;
                }
                if (!this.PlayerEnd)
                {
                    return;
                }
                if (Time.time - this.btntime > 0.5f)
                {
                    this.btntime = Time.time;
                    this.IsRebirth = mode.IsRebirth;
                    // In both cost arrays, index 0 is the item id and index 1 is the required
                    // count; IsRebirth picks which array applies.
                    if ((!mode.IsRebirth && Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)mode.CurVo.cost[0], -1) >= mode.CurVo.cost[1])
                        || (mode.IsRebirth && Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)mode.CurVo.rebirth_cost[0], -1) >= mode.CurVo.rebirth_cost[1]))
                    {
                        Singleton<DragonVienControl>.Instance.Sen_5_43();
                    }
                    else
                    {
                        // When the bag holds too few items, a guide view for a fixed item opens
                        // instead of sending the request.
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100018u);
                    }
                }
            };
            this.dragonVeinTips = this.FindChild("dragonVeinTips");
            NGUITools.FindInChild<Button>(this.dragonVeinTips, "window/btn_close").onClick = go =>
            {
                this.dragonVeinTips.SetActive(false);
            };
            GameObject attrRoot = NGUITools.FindChild(this.dragonVeinTips, "panel/attrs");
            this.attrs = new List<UILabel>();
            for (int i = 0; i < attrRoot.transform.childCount; i++)
            {
                this.attrs.Add(attrRoot.transform.Find(i.ToString()).GetComponent<UILabel>());
                NGUITools.SetActive(this.attrs[i], false);
            }
            // The tips panel and all its labels start hidden; labels are shown only when the panel
            // is opened.
            this.dragonVeinTips.SetActive(false);
            this.Btn_SuoSou = this.FindInChild<Button>("btn_suosou");
            this.Btn_SuoSou.onClick = go =>
            {
                // Totals are recomputed every time the panel opens, so they follow the current
                // revolution and equipment.
                this.dragonVeinTips.SetActive(true);
                this.InitDragonVeinTips();
            };
            // These markers are toggled from the ShowTips flags in UpDragon and UpdateInit.
            this.btn_up_hhhd = this.btn_up.FindChild("hhhd");
            this.btn_change_hhhd = this.FindChild("btn_change/hhhd");
        }

        /// <summary>
        /// Sums attribute values per PropertyConst over all ten slots. Slots before LightsPostion-1
        /// use current-revolution records; the rest use the previous revolution's records, with
        /// negative ids clamped to 0. For example, revolutions 2 and LightsPostion 4 read ids 21 to
        /// 23, then 14 to 20. Slots whose record is null are skipped.
        /// </summary>
        private void InitDragonVeinTips()
        {
            int revolutions = Singleton<DragonVienMode>.Instance.Revolutions;
            Dictionary<PropertyConst, int> totals = new Dictionary<PropertyConst, int>();
            for (int i = 0; i < 10; i++)
            {
                SysDragonVeinVo vo;
                if (i < Singleton<DragonVienMode>.Instance.LightsPostion - 1)
                {
                    vo = BaseDataMgr.instance.GetDataById<SysDragonVeinVo>((uint)(revolutions * 10 + i + 1));
                }
                else
                {
                    int id = (revolutions - 1) * 10 + i + 1;
                    vo = BaseDataMgr.instance.GetDataById<SysDragonVeinVo>((uint)(id < 0 ? 0 : id));
                }
                if (vo != null)
                {
                    // Here the bonus applies whenever a spirit equip fills the slot's equip_type.
                    // There is no color comparison with the role equip like the one in UpdateInit.
                    List<PGoods> spiritEquips = Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList.FindAll(p => p.pos == vo.equip_type);
                    int bonus = 0;
                    if (spiritEquips.Count > 0)
                    {
                        SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(spiritEquips[0].goodsId);
                        bonus = equip.grade * equip.color;
                    }
                    PropertyConst key = (PropertyConst)vo.attr[0];
                    // The bonus is a percentage: an attribute of 100 with grade 5 and color 5
                    // gives bonus 25 and value (int)(100*1.25) = 125.
                    int value = (int)(vo.attr[1] * (1f + bonus / 100f));
                    if (totals.ContainsKey(key))
                    {
                        totals[key] = totals[key] + value;
                    }
                    else
                    {
                        totals.Add(key, value);
                    }
                }
            }
            int index = 0;
            // Labels are filled in the dictionary's enumeration order, one per attribute type; any
            // labels left over are hidden below.
            foreach (KeyValuePair<PropertyConst, int> pair in totals)
            {
                NGUITools.SetActive(this.attrs[index], true);
                this.attrs[index].text = VoUtils.RoleAttrFormat(pair.Key, (ulong)pair.Value, true, true, false, " : ", "[5b3818]{0}[-]", "[9d7354]{0}[-]", false);
                index++;
            }
            for (int i = index; i < this.attrs.Count; i++)
            {
                NGUITools.SetActive(this.attrs[i], false);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<DragonVienMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += this.DataUpdated;
        }

        /// <summary>
        /// Called ten times by the vp_Timer from UpDragon, each call adding 0.1 to the slider. When
        /// the value equals 1f, the node lights and the current pointers move to the slot at the
        /// new LightsPostion, which clears PlayerEnd's block.
        /// </summary>
        public void SliderTween()
        {
            this.PlayerEnd = false;
            this.CurSlider.value += 0.1f;
            if (this.CurSlider.value == 1f)
            {
                NGUITools.SetActive(this.Curlights, true);
                int position = Singleton<DragonVienMode>.Instance.LightsPostion;
                // A LightsPostion of 11 means all ten nodes are lit, so the pointers become null
                // and UpdateNextAtt hides nextatt.
                this.CurSlider = position == 11 ? null : NGUITools.FindInChild<UISlider>(this.objectList[position - 1], "zhi");
                this.Curlights = position == 11 ? null : NGUITools.FindInChild<UISprite>(this.objectList[position - 1], "hightlight");
                this.UpdateNextAtt(this.Curlights != null ? this.Curlights.transform.parent : null);
                this.CurAtt = position == 11 ? null : NGUITools.FindInChild<UILabel>(this.objectList[position - 1], "att");
                this.PlayerEnd = true;
            }
        }

        /// <summary>
        /// Handles a normal step reply. By now the mode has advanced LightsPostion, so CurAtt still
        /// points at the node just reached.
        /// </summary>
        private void UpDragon()
        {
            this.btn_up_hhhd.SetActive(Singleton<DragonVienMode>.Instance.ShowTips);
            this.UpdateCost();
            if (this.CurAtt != null)
            {
                // The just-reached slot index is LightsPostion-2, and its record id is
                // revolutions*10+LightsPostion-1. For example, revolutions 1 and LightsPostion 5
                // read record 15 for node "4".
                SysDragonVeinVo vo = BaseDataMgr.instance.GetDataById<SysDragonVeinVo>((uint)(Singleton<DragonVienMode>.Instance.Revolutions * 10 + Singleton<DragonVienMode>.Instance.LightsPostion - 1));
                List<PGoods> roleEquips = Singleton<RoleMode>.Instance.GetCurEquipSetList(0).FindAll(p => p.pos == vo.equip_type);
                List<PGoods> spiritEquips = Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList.FindAll(p => p.pos == vo.equip_type);
                int bonus = 0;
                // The bonus is shown only when both equips exist in that position and the role
                // equip's color is higher than the spirit equip's.
                if (roleEquips.Count > 0 && spiritEquips.Count > 0 && VoUtils.GetEquiptVo(roleEquips[0]).color > VoUtils.GetEquiptVo(spiritEquips[0]).color)
                {
                    SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(spiritEquips[0].goodsId);
                    bonus = equip.grade * equip.color;
                }
                string bonusText = bonus != 0 ? string.Format("[6cd000]{0}[-]", "(+" + bonus + "%)") : string.Empty;
                this.CurAtt.text = VoUtils.RoleAttrFormat((PropertyConst)vo.attr[0], (ulong)vo.attr[1], true, true, false, " + ", "[fe7412]{0}[-]", "[ffbd60]{0}[-]", false) + bonusText;
            }
            int position = Singleton<DragonVienMode>.Instance.LightsPostion;
            // At LightsPostion 2 the target is node 1, which has no slider to fill. It lights at
            // once and the pointers move to node 2 without animating.
            if (position - 1 == 1)
            {
                NGUITools.SetActive(this.Curlights, true);
                this.CurSlider = NGUITools.FindInChild<UISlider>(this.objectList[position - 1], "zhi");
                this.Curlights = NGUITools.FindInChild<UISprite>(this.objectList[position - 1], "hightlight");
                this.UpdateNextAtt(this.Curlights != null ? this.Curlights.transform.parent : null);
                this.CurAtt = NGUITools.FindInChild<UILabel>(this.objectList[position - 1], "att");
            }
            else
            {
                // Runs SliderTween 10 times, 0.01 seconds apart, to fill the slider in 0.1 steps.
                vp_Timer.In(0.01f, new vp_Timer.Callback(this.SliderTween), 10, null);
            }
        }

        /// <summary>
        /// Shows a fixed item icon and a have/need count, green when have &gt;= need and red
        /// otherwise. The button text depends on IsRebirth.
        /// </summary>
        private void UpdateCost()
        {
            ItemSpriteExt.SetItemIcon(this.itemSprite, 100063L);
            DragonVienMode mode = Singleton<DragonVienMode>.Instance;
            int need = mode.IsRebirth ? mode.CurVo.rebirth_cost[1] : mode.CurVo.cost[1];
            int have = mode.IsRebirth
                ? Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)mode.CurVo.rebirth_cost[0], -1)
                : Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)mode.CurVo.cost[0], -1);
            string color = have >= need ? "[09C600]" : "[FF001E]";
            this.priceCount.text = color + have + "/" + need;
            this.btn_up.label.text = mode.IsRebirth ? LanguageManager.GetWord("DragonVienView_200") : LanguageManager.GetWord("DragonVienView_300");
        }

        /// <summary>
        /// Full redraw. Lit slots use current-revolution records with a full slider; unlit slots
        /// use previous-revolution records with an empty slider. Node 0's slider is never touched.
        /// </summary>
        private void UpdateInit()
        {
            int revolutions = Singleton<DragonVienMode>.Instance.Revolutions;
            for (int i = 0; i < 10; i++)
            {
                SysDragonVeinVo vo;
                if (i < Singleton<DragonVienMode>.Instance.LightsPostion - 1)
                {
                    vo = BaseDataMgr.instance.GetDataById<SysDragonVeinVo>((uint)(revolutions * 10 + i + 1));
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(this.objectList[i], "hightlight"), true);
                    if (i >= 1)
                    {
                        NGUITools.FindInChild<UISlider>(this.objectList[i], "zhi").value = 1f;
                    }
                }
                else
                {
                    int id = (revolutions - 1) * 10 + i + 1;
                    vo = BaseDataMgr.instance.GetDataById<SysDragonVeinVo>((uint)(id < 0 ? 0 : id));
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(this.objectList[i], "hightlight"), false);
                    if (i >= 1)
                    {
                        NGUITools.FindInChild<UISlider>(this.objectList[i], "zhi").value = 0f;
                    }
                }
                bool hasValue = vo != null;
                // When no record exists, the current-revolution record is used only for the
                // attribute type and equip_type, and the value shows as 0. For example,
                // revolutions 0 and i=3 gives id -6, clamped to 0.
                if (!hasValue)
                {
                    vo = BaseDataMgr.instance.GetDataById<SysDragonVeinVo>((uint)(revolutions * 10 + i + 1));
                }
                SysDragonVeinVo current = vo;
                List<PGoods> roleEquips = Singleton<RoleMode>.Instance.GetCurEquipSetList(0).FindAll(p => p.pos == current.equip_type);
                List<PGoods> spiritEquips = Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList.FindAll(p => p.pos == current.equip_type);
                int bonus = 0;
                if (roleEquips.Count > 0 && spiritEquips.Count > 0 && VoUtils.GetEquiptVo(roleEquips[0]).color > VoUtils.GetEquiptVo(spiritEquips[0]).color)
                {
                    SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(spiritEquips[0].goodsId);
                    bonus = equip.grade * equip.color;
                }
                string bonusText = bonus != 0 ? string.Format("[6cd000]{0}[-]", "(+" + bonus + "%)") : string.Empty;
                ulong value = hasValue ? (ulong)current.attr[1] : 0ul;
                NGUITools.FindInChild<UILabel>(this.objectList[i], "att").text = VoUtils.RoleAttrFormat((PropertyConst)current.attr[0], value, true, true, false, "+", "[fe7412]{0}[-]", "[ffbd60]{0}[-]", false) + bonusText;
            }
            int position = Singleton<DragonVienMode>.Instance.LightsPostion;
            // Position 1 has no slider because node 1 has none, and position 11 means the track is
            // complete, so there is nothing to point at.
            this.CurSlider = (position == 1 || position == 11) ? null : NGUITools.FindInChild<UISlider>(this.objectList[position - 1], "zhi");
            this.Curlights = position == 11 ? null : NGUITools.FindInChild<UISprite>(this.objectList[position - 1], "hightlight");
            this.UpdateNextAtt(this.Curlights != null ? this.Curlights.transform.parent : null);
            this.CurAtt = position == 11 ? null : NGUITools.FindInChild<UILabel>(this.objectList[position - 1], "att");
            // Shows CurVo.rebirth followed by a localized word.
            this.TrunNum.text = string.Concat(Singleton<DragonVienMode>.Instance.CurVo.rebirth, LanguageManager.GetWord("DragonVienView_100"));
            this.btn_up_hhhd.SetActive(Singleton<DragonVienMode>.Instance.ShowTips);
            this.btn_change_hhhd.SetActive(Singleton<DragonSpiritMode>.Instance.ShowTips);
            this.UpdateCost();
        }

        /// <summary>
        /// Moves nextatt under the given node, 70 units below it, and shows CurVo's attribute with
        /// a localized prefix. It is hidden when there is no node.
        /// </summary>
        private void UpdateNextAtt(Transform parent)
        {
            if (parent == null)
            {
                this.nextatt.gameObject.SetActive(false);
            }
            else
            {
                this.nextatt.gameObject.SetActive(true);
                this.nextatt.transform.parent = parent;
                this.nextatt.transform.localPosition = new Vector3(0f, -70f, 0f);
                SysDragonVeinVo curVo = Singleton<DragonVienMode>.Instance.CurVo;
                this.nextatt.text = curVo != null
                    ? string.Format("[6cd000]{0}[-]", LanguageManager.GetWord("DragonVienView_400")) + VoUtils.RoleAttrFormat((PropertyConst)curVo.attr[0], (ulong)curVo.attr[1], true, true, false, " + ", "[fe7412]{0}[-]", "[ffbd60]{0}[-]", false)
                    : string.Empty;
            }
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
                // The same id is passed to RulesView by the rules button in Init.
                return 352;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
    }
}
