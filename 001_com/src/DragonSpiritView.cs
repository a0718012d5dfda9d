/*
 * Drives the dragon spirit equipment panel: ten numbered slots that each unlock once the matching
 * worn equipment slot holds a piece with color above 4. Spirit items dressed in those slots are
 * drawn from DragonSpiritMode, with an arrow where a stronger candidate is in the bag. Init wires
 * buttons and caches widgets, and HandleAfterOpenView and DataUpdate both rebuild the panel
 * through UpdateEquipInfo. Clicking an open empty slot fills a reusable list of candidates from
 * GoodsMode, sorted by fight value, and the dress button sends the chosen item to
 * DragonSpiritViewControl. The attribute popup totals flat and percentage bonuses from dressed
 * items in unlocked slots only.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using PGoods = PCustomDataType.PGoods;
using PEquipAppraise = PCustomDataType.PEquipAppraise;
using PropertyConst = Assets.Scripts.com.game.consts.PropertyConst;
using PlayerConst = Assets.Scripts.com.game.consts.PlayerConst;
using PropertyTuple = com.game.Public.core.Tuple<int, uint>;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class DragonSpiritView : BaseView<DragonSpiritView>
{
    /// <summary>
    /// Ten slot containers in slot order. Each container's GameObject name is its slot number
    /// "1".."10", and lookups elsewhere match slots by parsing that name.
    /// </summary>
    private List<ItemContainer> equipList = new List<ItemContainer>();
    /// <summary>
    /// Lock sprites, one per slot, indexed by slot number minus one. An active lock marks a slot as
    /// closed, and locked slots count toward neither fight value nor the attribute totals.
    /// </summary>
    private List<UISprite> suos = new List<UISprite>();
    private List<UISprite> jiantous = new List<UISprite>();
    private GameObject dragonSpirit;
    public GameObject choicequiptip;
    private Button btn_dress;
    private UIScrollView scrollview;
    private UIGrid grid;
    private GameObject item;
    private Button btn_add;
    private uint polishItemID;
    public List<PGoods> pGoods;
    private byte pos;
    private AdvancetipsView.Tipstype m_ViewType;
    /// <summary>
    /// Pool of candidate rows in the chooser. Rows are reused across openings and extra ones are
    /// only hidden, never destroyed.
    /// </summary>
    private List<GameObject> Gobjects;
    private Button btn_suosou;
    private Button btn_rules;
    private Button btn_dragonSpiritTipsClose;
    private GameObject dragonSpiritTips;
    private UILabel dragonSpiritTipsAttr;
    private UILabel fightvalue;
    private GameObject panel;
    public UIScrollView scrollViewpanel;
    public UITable table;
    public GameObject baseAttrGo;
    public GameObject superAttrGo;
    private GameObject noequip;
    private Button btn_change;
    private GameObject btn_change_hhhd;
    /// <summary>
    /// Spirit items currently dressed, refreshed from DragonSpiritMode on each UpdateEquipInfo.
    /// </summary>
    private List<PGoods> DragonSpiritEquipList;
    /// <summary>
    /// Candidate the dress button will send. It is null while nothing is selected, and the dress
    /// button then does nothing.
    /// </summary>
    private PGoods choicePGoods;
    private SysEquipVo sysequipVo;
    /// <summary>
    /// Attribute labels for the popup, in child-name order "0", "1", ... Extra labels are cloned
    /// from the first when more are needed.
    /// </summary>
    private List<UILabel> attrs;
    private UIGrid attrGrid;

    public override ViewLayer layerType
    {
        get { return ViewLayer.NoneLayer; }
    }

    public override int panelID
    {
        // Used for the open-level check and to pick the rules text shown by the rules button.
        get { return 316; }
    }

    public override bool isDestroy
    {
        // The view is kept rather than destroyed on close, so the widgets cached in Init and the
        // row pool stay valid between openings.
        get { return false; }
    }

    protected override void Init()
    {
        // The pool must exist before any slot click can fill the chooser.
        Gobjects = new List<GameObject>();
        dragonSpirit = FindChild("Equipt");
        GetLeftItemList();
        dragonSpirit.SetActive(true);

        btn_change = this.FindInChild<Button>("btn_change");
        btn_change_hhhd = btn_change.FindChild("hhhd");
        // The switch button only shows when DragonVienView's panel passes the open-level check,
        // without prompting.
        btn_change.SetActive(OpenLevelLimitManager.CheckOpenState(Singleton<DragonVienView>.Instance.panelID, false));
        btn_change.onClick = go =>
        {
            // Opens the vein view before closing this one, then sets OpenId to 2 and retitles both
            // RoleView tab labels and the window title with the vein view's words.
            Singleton<DragonVienView>.Instance.OpenView();
            CloseView();
            Singleton<DragonSpiritMode>.Instance.OpenId = 2;
            UILabel dragonBgLabel = Singleton<RoleView>.Instance.lab_tog_dragonBg;
            string tabText = LanguageManager.GetWord("RoleView_3300");
            Singleton<RoleView>.Instance.lab_tog_dragonHg.text = tabText;
            dragonBgLabel.text = tabText;
            Singleton<RoleView>.Instance.txtTitle.text = LanguageManager.GetWord("RoleView_3100");
        };

        choicequiptip = FindChild("choicequiptipView");
        this.FindInChild<UIWidgetContainer>("choicequiptipView/mask").onClick = go => choicequiptip.SetActive(false);
        this.FindInChild<Button>("choicequiptipView/close").onClick = go => choicequiptip.SetActive(false);
        scrollview = this.FindInChild<UIScrollView>("choicequiptipView/Scroll View");
        grid = this.FindInChild<UIGrid>("choicequiptipView/Scroll View/Grid");
        // After the rows are laid out again, the scroll view snaps back to its start so a shorter
        // list is not left scrolled past its end.
        grid.onReposition = scrollview.ResetPosition;
        item = FindChild("choicequiptipView/Scroll View/Grid/item");
        // The template row stays hidden and is only cloned for candidate rows.
        item.SetActive(false);
        btn_dress = this.FindInChild<Button>("choicequiptipView/btn_dress");
        noequip = FindChild("choicequiptipView/noequip");
        btn_dress.onClick = go =>
        {
            // Nothing is selected, e.g. the chooser opened with no candidates.
            if (choicePGoods == null)
            {
                return;
            }
            sysequipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(choicePGoods.goodsId);
            // A bind value of 0 needs confirmation first, and the request is sent only from the OK
            // callback. Other bind values dress at once.
            if (choicePGoods.bind == 0)
            {
                ConfirmMgr.Instance.ShowSelectOneAlert2(LanguageManager.GetWord("DragonSpiritView_400"), "OK_CANCEL", () =>
                {
                    // Action code 1 with the item's id and the slot taken from its equipment data.
                    // UpdateOne checks the same action field for 2 to clear a slot.
                    Singleton<DragonSpiritViewControl>.Instance.requestDemountOrDress(1, choicePGoods.id, (byte)sysequipVo.pos);
                    choicequiptip.SetActive(false);
                }, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                return;
            }
            Singleton<DragonSpiritViewControl>.Instance.requestDemountOrDress(1, choicePGoods.id, (byte)sysequipVo.pos);
            choicequiptip.SetActive(false);
        };

        dragonSpiritTips = FindChild("dragonSpiritTips");
        dragonSpiritTipsAttr = this.FindInChild<UILabel>("dragonSpiritTips/window/attr");
        btn_dragonSpiritTipsClose = this.FindInChild<Button>("dragonSpiritTips/window/btn_close");
        btn_dragonSpiritTipsClose.onClick = go => dragonSpiritTips.SetActive(false);

        btn_rules = this.FindInChild<Button>("btn_rules");
        btn_rules.onClick = go => RulesView.instance.ShowWindow(panelID);

        btn_suosou = this.FindInChild<Button>("btn_suosou");
        btn_suosou.onClick = go => dragonSpiritTips.SetActive(true);

        fightvalue = this.FindInChild<UILabel>("fightvalue");
        fightvalue.text = string.Empty;
        panel = FindChild("dragonSpiritTips/panel");
        scrollViewpanel = this.FindInChild<UIScrollView>("dragonSpiritTips/panel");

        GameObject attrsRoot = FindChild("dragonSpiritTips/panel/attrs");
        attrs = new List<UILabel>();
        // Children are fetched by the names "0", "1", ... up to the child count, so a missing or
        // misnamed child throws here. All labels start hidden until ResetPropertys fills them.
        for (int i = 0; i < attrsRoot.transform.childCount; i++)
        {
            attrs.Add(attrsRoot.transform.Find(i.ToString()).GetComponent<UILabel>());
            NGUITools.SetActive(attrs[i], false);
        }
        attrGrid = attrsRoot.GetComponent<UIGrid>();
        // Re-laying out the labels resets the popup's scroll position.
        attrGrid.onReposition = scrollViewpanel.ResetPosition;
    }

    protected override void HandleAfterOpenView()
    {
        // Both popups start closed on each opening, since the view object survives between
        // openings.
        dragonSpiritTips.SetActive(false);
        choicequiptip.SetActive(false);
        UpdateEquipInfo();
        // The red-dot marker on the switch button follows DragonVienMode's tip flag.
        btn_change_hhhd.SetActive(Singleton<DragonVienMode>.Instance.ShowTips);
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<DragonSpiritMode>.Instance.dataUpdated += DataUpdate;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<DragonSpiritMode>.Instance.dataUpdated -= DataUpdate;
    }

    protected void DataUpdate(object send, int code)
    {
        // Events from other senders are ignored.
        if (send == Singleton<DragonSpiritMode>.Instance)
        {
            if (code == Singleton<DragonSpiritMode>.Instance.UPDATE_CODE_1)
            {
                UpdateEquipInfo();
            }
            else if (code == Singleton<DragonSpiritMode>.Instance.UPDATE_CODE_2)
            {
                // A dress or demount result first clears the slot if needed and refreshes totals,
                // then redraws all slots.
                UpdateOne();
                UpdateEquipInfo();
            }
        }
    }

    private void GetLeftItemList()
    {
        equipList.Clear();
        suos.Clear();
        // Slot children are named 1 to 10 under the "Equipt" object. Each gets an ItemContainer if
        // missing, and its lock starts shown until UpdateEquipInfo unlocks it.
        for (int i = 1; i <= 10; i++)
        {
            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(dragonSpirit, i.ToString())).initContainer();
            container.onClick = onEquipClicked;
            equipList.Add(container);
            UISprite lockSprite = container.FindInChild<UISprite>("suo");
            NGUITools.SetActive(lockSprite, true);
            suos.Add(lockSprite);
        }
        InitDefalutEquipItem();
    }

    private void InitDefalutEquipItem()
    {
        int index = 1;
        foreach (ItemContainer container in equipList)
        {
            container.Clear();
            container.FindChild("refine").SetActive(false);
            // The counter runs from 1 and equipList holds the ten slots, so every slot gets an
            // arrow set up.
            if (index <= 10)
            {
                UISprite arrow = NGUITools.FindInChild<UISprite>(container.gameObject, "jiantou");
                TweenPosition tween = arrow.GetComponent<TweenPosition>();
                // A tween is only created when absent, so calling this again does not stack
                // animations. The arrow bobs 10 units up and back every 0.5 seconds in ping-pong.
                if (tween == null)
                {
                    Vector3 position = arrow.transform.localPosition;
                    tween = TweenPosition.Begin(arrow.gameObject, 0.5f, new Vector3(position.x, position.y + 10f));
                    tween.method = UITweener.Method.EaseInOut;
                    tween.style = UITweener.Style.PingPong;
                }
                // Arrows stay hidden until UpdateEquipInfo finds a better item for the slot.
                arrow.gameObject.SetActive(false);
            }
            index++;
        }
    }

    private void onEquipClicked(GameObject go)
    {
        // Finds the dressed spirit item whose equipment data slot matches the clicked slot's name,
        // e.g. "3" for slot 3.
        PGoods dressed = DragonSpiritEquipList.Find(g => VoUtils.GetEquiptVo(g).pos == int.Parse(go.name));
        if (dressed != null)
        {
            // A dressed item in a locked slot opens tips with no buttons, so it cannot be swapped
            // from here.
            if (NGUITools.FindInChild<UISprite>(go, "suo").gameObject.activeSelf)
            {
                Singleton<DragonSpiritEquiptTipsView>.Instance.OpenView(dressed, DragonSpiritEquiptTipsView.EquiptTipsState.NoBtns);
                return;
            }
            Singleton<DragonSpiritEquiptTipsView>.Instance.OpenView(dressed, DragonSpiritEquiptTipsView.EquiptTipsState.EquipListShow);
        }
        else
        {
            // An empty locked slot only shows a message.
            if (NGUITools.FindInChild<UISprite>(go, "suo").gameObject.activeSelf)
            {
                MessageManager.Show(LanguageManager.GetWord("DragonSpiritView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            // Candidates are filtered by the color of the regular equipment worn in the same slot,
            // so the worn piece decides which spirit items are offered.
            PGoods worn = Singleton<RoleMode>.Instance.GetCurEquipSetList(0).Find(pg => pg.pos == int.Parse(go.name));
            SysEquipVo wornVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(worn.goodsId);
            ChoiceEquiptipTrue();
            UpdateChoiceEquiptsInfo(byte.Parse(go.name), (byte)wornVo.color);
        }
    }

    public void ChoiceEquiptipTrue()
    {
        // Selection is cleared before the chooser shows, and UpdateChoiceEquiptsInfo then selects
        // the first candidate if there is one.
        choicePGoods = null;
        choicequiptip.SetActive(true);
    }

    private void UpdateEquipInfo()
    {
        // isUp is cleared and set again below if any slot shows an upgrade arrow, so it reflects
        // only this pass.
        Singleton<DragonSpiritMode>.Instance.isUp = false;
        List<PGoods> wornList = Singleton<RoleMode>.Instance.GetCurEquipSetList(0);
        DragonSpiritEquipList = Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList;

        // Every slot is relocked first, then only the slots passing the check below are reopened.
        for (int i = 0; i < suos.Count; i++)
        {
            NGUITools.SetActive(suos[i], true);
        }

        for (int i = 0; i < wornList.Count; i++)
        {
            PGoods equipinfo = wornList[i];
            SysEquipVo wornVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipinfo.goodsId);
            // A slot opens when the worn piece there has color above 4 and slot 10 or lower. For
            // slots listed in DragonSpiritMode.poss, an arrow shows if any candidate of that color
            // and grade exists.
            if (equipinfo != null && wornVo.color > 4 && equipinfo.pos <= 10)
            {
                ItemContainer container = equipList.Find(q => equipinfo.pos == int.Parse(q.gameObject.name));
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(container.gameObject, "suo"), false);
                byte slot = (byte)VoUtils.GetEquiptVo(equipinfo).pos;
                if (Singleton<DragonSpiritMode>.Instance.poss.Contains(slot))
                {
                    if (GetEquip(slot, (byte)wornVo.color, VoUtils.GetEquiptVo(equipinfo).grade).Count > 0)
                    {
                        NGUITools.SetActive(NGUITools.FindInChild<UISprite>(container.gameObject, "jiantou"), true);
                        Singleton<DragonSpiritMode>.Instance.isUp = true;
                    }
                    else
                    {
                        NGUITools.SetActive(NGUITools.FindInChild<UISprite>(container.gameObject, "jiantou"), false);
                    }
                }
            }
        }

        // Fills each dressed item into its slot. This pass sets the arrow again from a fight value
        // comparison, overriding what the loop above set for that slot.
        for (int i = 0; i < DragonSpiritEquipList.Count; i++)
        {
            PGoods goods = DragonSpiritEquipList[i];
            SysEquipVo goodsVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            PGoods worn = wornList.Find(p => p.pos == goods.pos);
            ItemContainer container = equipList.Find(q => int.Parse(q.gameObject.name) == goodsVo.pos);
            container.setTipsActive(false);
            container.setGoods(goods.goodsId, goods.id, true, 0);
            container.SetBind(goods.bind);
            container.updateGoodsSprite(true);
            // The icon is drawn just below its quality frame, which is sized to 70 by 70.
            container.FindInChild<UISprite>("icon").depth = 1003;
            UISprite frame = container.FindInChild<UISprite>("pzk");
            frame.depth = 1004;
            frame.SetDimensions(70, 70);
            container.SetActive(true);
            UISprite arrow = container.FindInChild<UISprite>("jiantou");

            bool hasBetter = false;
            // When regular equipment sits in the same slot, candidates use its color and grade.
            // The arrow shows only if some candidate has a higher fight value than the dressed
            // item, e.g. candidates at 900 and 1100 against a dressed 1000 qualify through the
            // 1100 one.
            if (worn != null)
            {
                PGoods wornInSlot = Singleton<RoleMode>.Instance.GetCurEquipSetList(0).Find(o => VoUtils.GetEquiptVo(o).pos == goods.pos);
                List<PGoods> candidates = GetEquip((byte)goods.pos, (byte)VoUtils.GetEquiptVo(worn).color, VoUtils.GetEquiptVo(wornInSlot).grade);
                hasBetter = candidates.Where(candidate => FightValueCC(candidate) > FightValueCC(goods)).ToList().Count > 0;
            }

            if (hasBetter && !container.FindInChild<UISprite>("suo").gameObject.activeSelf)
            {
                arrow.gameObject.SetActive(true);
                Singleton<DragonSpiritMode>.Instance.isUp = true;
            }
            else
            {
                arrow.gameObject.SetActive(false);
            }
        }
        // Redraws the attribute popup from the dressed items in unlocked slots.
        ResetPropertys(GetPropertys());
    }

    private void UpdateOne()
    {
        Proto.GoodsDragonSpiritActionMsg_5_34 msgDemountOrDress = Singleton<DragonSpiritMode>.Instance.msgDemountOrDress;
        // Action 2 empties the slot named in the last action message. Other actions leave the slot
        // for UpdateEquipInfo to redraw.
        if (msgDemountOrDress.actionType == 2)
        {
            ItemContainer container = equipList.Find(q => int.Parse(q.gameObject.name) == msgDemountOrDress.pos);
            container.Clear();
        }
        ResetPropertys(GetPropertys());
    }

    public void UpdateChoiceEquiptsInfo(byte pos, byte color)
    {
        PGoods dressed = Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList.Find(o => o.pos == pos);
        SysEquipVo dressedVo = null;
        if (dressed != null)
        {
            dressedVo = VoUtils.GetEquiptVo(dressed);
        }

        // All pooled rows are hidden first, and only as many as there are candidates are shown
        // again.
        for (int i = 0; i < Gobjects.Count; i++)
        {
            Gobjects[i].SetActive(false);
        }

        PGoods worn = Singleton<RoleMode>.Instance.GetCurEquipSetList(0).Find(o => VoUtils.GetEquiptVo(o).pos == pos);
        // Candidates come from GoodsMode, filtered by slot, the given color and the grade of the
        // equipment worn in that slot, and are then sorted by compareTo.
        pGoods = GetEquip(pos, color, VoUtils.GetEquiptVo(worn).grade);
        noequip.SetActive(pGoods.Count == 0);
        pGoods.Sort(compareTo);

        // With a dressed item, the recommend marker goes to the first candidate in sorted order
        // whose fight value beats it, and at most one row gets it. With no dressed item, the
        // marker goes to the first row.
        bool needRecommend = true;
        for (int i = 0; i < pGoods.Count; i++)
        {
            PGoods goods = pGoods[i];
            GameObject itemGo;
            if (Gobjects.Count > i)
            {
                itemGo = Gobjects[i];
            }
            else
            {
                itemGo = NGUITools.AddChild(grid.gameObject, item);
                Gobjects.Add(itemGo);
            }

            GameObject recommend = NGUITools.FindChild(itemGo, "tuijian");
            recommend.SetActive(false);
            SysEquipVo goodsVo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
            if (dressedVo != null && needRecommend)
            {
                if (FightValueCC(dressed) < FightValueCC(goods))
                {
                    recommend.SetActive(true);
                    needRecommend = false;
                }
            }
            else
            {
                recommend.SetActive(i == 0);
            }

            string colorFormat = GoodsConst.ConvertColorFormat(goodsVo.color, true);
            NGUITools.FindInChild<UILabel>(itemGo, "name").text = string.Format(colorFormat, VoUtils.GetEquipNameShow(goods));
            // The row is named by its index so the click handler can look up its candidate in
            // pGoods at click time.
            itemGo.name = i.ToString();

            UIToggle toggle = itemGo.GetComponent<UIToggle>();
            // Allowing no selection lets the toggle be forced off even inside a group. The rule is
            // then restored, and only the first row is switched on, matching the default selection
            // set at the end.
            toggle.optionCanBeNone = true;
            toggle.value = false;
            toggle.optionCanBeNone = false;
            toggle.value = false;
            if (i == 0)
            {
                toggle.value = true;
            }
            itemGo.SetActive(true);
            itemGo.GetComponent<Button>().onClick = go =>
            {
                choicePGoods = pGoods[int.Parse(itemGo.name)];
            };

            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(itemGo, "ic")).initContainer();
            container.transform.localScale = new Vector3(0.8f, 0.8f, 0f);
            container.setGoods(goods.goodsId, 0u, true, 0);
            container.SetBind(goods.bind);
            container.setTipsActive(false);
            container.updateGoodsSprite(true);
            // The icon's own click is removed. A long press opens a comparison tip for the
            // candidate, and releasing closes it.
            container.onClick = null;

            SimpleRepeatButton repeatButton = NGUITools.AddMissingComponent<SimpleRepeatButton>(container.gameObject);
            repeatButton.SetData(goods);
            repeatButton.onRepeatPress = onItemRepeatePress;
            repeatButton.onRelease = onItemRelease;
        }
        grid.Reposition();

        // Defaults the selection to the top sorted candidate, or null when the list is empty.
        if (pGoods != null && pGoods.Count > 0)
        {
            choicePGoods = pGoods[0];
        }
        else
        {
            choicePGoods = null;
        }
    }

    private void onItemRelease(GameObject go, object data)
    {
        Singleton<DragonSpiritEquiptTipsView>.Instance.CloseView();
    }

    private void onItemRepeatePress(GameObject go, object data)
    {
        if (data != null)
        {
            PGoods goods = (PGoods)data;
            Singleton<DragonSpiritEquiptTipsView>.Instance.OpenView(goods, DragonSpiritEquiptTipsView.EquiptTipsState.CompareShow);
        }
    }

    public List<PGoods> GetEquip(byte pos, byte colot, int grade)
    {
        // Asks GoodsMode for common equipment matching slot, color and grade.
        return Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.Common, pos, colot, grade);
    }

    public int compareTo(PGoods p1, PGoods p2)
    {
        // Sorts by fight value from high to low, then by grade from high to low. Equal items
        // return 0.
        int result = FightValueCC(p2).CompareTo(FightValueCC(p1));
        if (result != 0)
        {
            return result;
        }
        // Only reached on equal fight values. Higher grade comes first, e.g. grades 5 and 3 at the
        // same fight value put the grade 5 item first.
        SysEquipVo vo1 = BaseDataMgr.instance.getEquipVo(p1.goodsId);
        SysEquipVo vo2 = BaseDataMgr.instance.getEquipVo(p2.goodsId);
        result = vo2.grade.CompareTo(vo1.grade);
        if (result != 0)
        {
            return result;
        }
        return 0;
    }

    private uint FightValue()
    {
        uint total = 0u;
        // Sums fight value over dressed items, skipping those whose slot lock is shown.
        for (int i = 0; i < DragonSpiritEquipList.Count; i++)
        {
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(DragonSpiritEquipList[i].goodsId);
            if (suos[equipVo.pos - 1].gameObject.activeSelf)
            {
                continue;
            }
            total += FightValueCC(DragonSpiritEquipList[i]);
        }
        return total;
    }

    public static uint FightValueCC(PGoods gs)
    {
        // Starts from the item's base properties and adds its appraisal values key by key,
        // creating keys that are absent.
        Dictionary<PropertyConst, int> props = GoodsConst.GetEquipProperty(gs);
        List<PEquipAppraise> appraiseAttrs = gs.equip[0].appraiseAttr;
        foreach (PEquipAppraise appraise in appraiseAttrs)
        {
            PropertyConst key = (PropertyConst)appraise.type;
            if (props.ContainsKey(key))
            {
                props[key] += (int)appraise.val;
            }
            else
            {
                props[key] = (int)appraise.val;
            }
        }

        if (VoUtils.GetEquiptVo(gs) != null && VoUtils.GetEquiptVo(gs).extra_attr.Length > 0)
        {
            foreach (uint[] extra in VoUtils.GetEquiptVo(gs).extra_attr)
            {
                PropertyConst key = (PropertyConst)extra[0];
                // A flag of 1 means the bonus is a share of the player's current attribute in
                // ten-thousandths. With a base of 2000 and a rate of 500, the bonus is 2000 × 500
                // / 10000 = 100, truncated to an integer.
                if (extra[1] == 1u)
                {
                    int baseValue;
                    switch (key)
                    {
                        case PropertyConst.att_min:
                            // Min and max attack use the magic attack values when job is 2 and the
                            // physical ones otherwise.
                            if (MeVo.instance.job == 2)
                            {
                                baseValue = (int)MeVo.instance.GetAttrValueById(PropertyConst.att_m_min);
                            }
                            else
                            {
                                baseValue = (int)MeVo.instance.GetAttrValueById(PropertyConst.att_p_min);
                            }
                            break;
                        case PropertyConst.att_max:
                            if (MeVo.instance.job == 2)
                            {
                                baseValue = (int)MeVo.instance.GetAttrValueById(PropertyConst.att_m_max);
                            }
                            else
                            {
                                baseValue = (int)MeVo.instance.GetAttrValueById(PropertyConst.att_p_max);
                            }
                            break;
                        default:
                            baseValue = (int)MeVo.instance.GetAttrValueById(key);
                            break;
                    }
                    int bonus = (int)(baseValue * (long)extra[2] / 10000f);
                    if (props.ContainsKey(key))
                    {
                        props[key] += bonus;
                    }
                    else
                    {
                        props[key] = bonus;
                    }
                }
                else if (props.ContainsKey(key))
                {
                    props[key] += (int)extra[2];
                }
                else
                {
                    props[key] = (int)extra[2];
                }
            }
        }

        // Fight points are computed from the merged properties, the attack type of the item's job,
        // and the player's level.
        return GoodsConst.CalcFightPoint(props, VoUtils.getAttType(VoUtils.GetEquiptVo(gs).job), MeVo.instance.Level, true);
    }

    private void AddProperty(Dictionary<PropertyConst, PropertyTuple> all, Dictionary<PropertyConst, int> gp)
    {
        foreach (PropertyConst key in gp.Keys)
        {
            // Zero values are skipped so they never create an entry that would need a label.
            if (gp[key] == 0)
            {
                continue;
            }
            if (all.ContainsKey(key))
            {
                PropertyTuple value = all[key];
                value.item1 += gp[key];
                all[key] = value;
            }
            else
            {
                // Flat values go into item1, and item2 holds percentage values filled by the
                // appraisal overload.
                all.Add(key, new PropertyTuple(gp[key], 0u));
            }
        }
    }

    private void AddProperty(Dictionary<PropertyConst, PropertyTuple> all, List<PEquipAppraise> attrs)
    {
        foreach (PEquipAppraise appraise in attrs)
        {
            if (appraise.val == 0u)
            {
                continue;
            }
            PropertyConst key = (PropertyConst)appraise.type;
            if (all.ContainsKey(key))
            {
                PropertyTuple value = all[key];
                // Percentage appraisals add to item2 and flat ones to item1 of the same key, so
                // one property can carry both.
                if (appraise.isPerc)
                {
                    value.item2 += appraise.val;
                }
                else
                {
                    value.item1 += (int)appraise.val;
                }
                all[key] = value;
            }
            else
            {
                PropertyTuple value = new PropertyTuple();
                if (appraise.isPerc)
                {
                    value.item2 = appraise.val;
                }
                else
                {
                    value.item1 = (int)appraise.val;
                }
                all.Add(key, value);
            }
        }
    }

    public void ResetPropertys(Dictionary<PropertyConst, PropertyTuple> propertys)
    {
        int index = 0;
        // The first pass lists flat values in enum order, and the second pass lists percentage
        // values after them.
        foreach (PropertyConst property in System.Enum.GetValues(typeof(PropertyConst)))
        {
            if (!propertys.ContainsKey(property))
            {
                continue;
            }
            int value = propertys[property].item1;
            if (value == 0)
            {
                continue;
            }
            string attrName;
            string attrValue;
            switch (property)
            {
                case PropertyConst.att_p_min:
                case PropertyConst.att_m_min:
                    attrName = PlayerConst.getPropertyNameById(property, true);
                    // Takes the property one enum value higher as the matching max and shows a
                    // range, e.g. min 120 and max 180 give "120-180". The max cases are skipped
                    // below because they are shown here.
                    PropertyConst maxProperty = (PropertyConst)((int)property + 1);
                    if (propertys.ContainsKey(maxProperty))
                    {
                        attrValue = value + "-" + propertys[maxProperty].item1;
                    }
                    else
                    {
                        attrValue = value.ToString();
                    }
                    break;
                case PropertyConst.att_p_max:
                case PropertyConst.att_m_max:
                    continue;
                case PropertyConst.cd_reduce_1:
                case PropertyConst.cd_reduce_2:
                case PropertyConst.cd_reduce_3:
                case PropertyConst.cd_reduce_4:
                    // The name format is filled with a skill name from SkillMode, chosen by job
                    // and an index computed from the property's enum value.
                    attrName = string.Format(PlayerConst.getPropertyNameById(property, false), Singleton<SkillMode>.Instance.GetSkillName(MeVo.instance.job, (byte)((int)property - 38 + 1)));
                    // Stored in thousandths of a second, e.g. 1500 shows as "1.5" followed by the
                    // unit word.
                    float seconds = value / 1000f;
                    attrValue = seconds.ToString("0.0") + LanguageManager.GetWord("ConstellationView_200");
                    break;
                case PropertyConst.hit:
                case PropertyConst.dodge:
                case PropertyConst.crit:
                case PropertyConst.flex:
                case PropertyConst.hurt_re_p:
                case PropertyConst.hurt_re_m:
                case PropertyConst.def_ignore:
                case PropertyConst.fatal:
                case PropertyConst.defFatal:
                    attrName = PlayerConst.getPropertyNameById(property, false);
                    // Stored in hundredths of a percent with integer division, e.g. 1550 shows as
                    // "15%".
                    attrValue = value / 100 + "%";
                    break;
                default:
                    attrName = PlayerConst.getPropertyNameById(property, false);
                    attrValue = value.ToString();
                    break;
            }
            if (index < attrs.Count)
            {
                attrs[index].text = setAttrTextColor(attrName, attrValue);
                NGUITools.SetActive(attrs[index], true);
            }
            else
            {
                // When the labels run out, the first label is cloned under the same parent and
                // kept for later calls.
                UILabel label = NGUITools.AddChild(attrs[0].transform.parent.gameObject, attrs[0].gameObject).GetComponent<UILabel>();
                attrs.Add(label);
                label.text = setAttrTextColor(attrName, attrValue);
            }
            index++;
        }

        foreach (PropertyConst property in System.Enum.GetValues(typeof(PropertyConst)))
        {
            if (!propertys.ContainsKey(property))
            {
                continue;
            }
            uint percent = propertys[property].item2;
            if (percent == 0u)
            {
                continue;
            }
            string attrName = PlayerConst.getPropertyNameById(property, false);
            // Divided as a float, so 250 shows as "2.5%".
            string attrValue = (float)percent / 100f + "%";
            if (index < attrs.Count)
            {
                attrs[index].text = setAttrTextColor(attrName, attrValue);
                NGUITools.SetActive(attrs[index], true);
            }
            else
            {
                UILabel label = NGUITools.AddChild(attrs[0].transform.parent.gameObject, attrs[0].gameObject).GetComponent<UILabel>();
                attrs.Add(label);
                label.text = setAttrTextColor(attrName, attrValue);
            }
            index++;
        }

        // Labels left over from a longer earlier list are hidden.
        for (; index < attrs.Count; index++)
        {
            NGUITools.SetActive(attrs[index], false);
        }
        attrGrid.Reposition();
    }

    public string setAttrTextColor(string attrName, string attrValue)
    {
        // Joins name and value with a full-width colon and applies the first text color.
        return ColorConst.Color1Text(attrName + "：" + attrValue);
    }

    public Dictionary<PropertyConst, PropertyTuple> GetPropertys()
    {
        Dictionary<PropertyConst, PropertyTuple> result = new Dictionary<PropertyConst, PropertyTuple>();
        foreach (PGoods goods in DragonSpiritEquipList)
        {
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            // Items in locked slots add nothing to the totals.
            if (suos[equipVo.pos - 1].gameObject.activeSelf)
            {
                continue;
            }
            // Adds the item's base integer properties as flat values, then its appraisal values as
            // flat or percentage values.
            AddProperty(result, GoodsConst.GetEquipPropertyInt(goods, null));
            AddProperty(result, goods.equip[0].appraiseAttr);
        }
        return result;
    }
}
