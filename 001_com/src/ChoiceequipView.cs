/*
 * Lists the candidate equipment for one slot (pos) of whichever advance system m_ViewType names,
 * and lets the player act on the highlighted item. OpenView stores the slot, system and guide item
 * id before the base open, because Init, HandleAfterOpenView and then Update read them. Update
 * pulls the system's worn list, level and candidates from that system's singletons, sorts the
 * candidates, puts the worn item first, and fills a pool of grid cells whose names map back to
 * list indexes. TuiJian marks the best-scoring wearable candidate, and OnitemClick sends one of
 * two per-system requests, depending on whether the highlighted item is already worn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using Com.Game.Module.Trump;
using Com.Game.Module.Dancer;
using com.game.module.test;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.GuardSprite;
using com.game.consts;
using com.game.module.ShenBing;
using com.game.module.Spellbook;
using Com.Game.Module.Role;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public partial class ChoiceequipView : BaseView<ChoiceequipView>
{
    Button btn_use, btn_choice;
    UIScrollView scrollview;
    UIGrid grid;
    GameObject item;
    GameObject right;
    Button btn_add;
    uint polishItemID;
    /// <summary>
    /// Candidate items for the slot, replaced on each Update, sorted in place, with the worn item
    /// inserted at index 0; its indexes match Gobjects and the cell names.
    /// </summary>
    public List<PCustomDataType.PGoods> pGoods;
    byte pos;
    AdvancetipsView.Tipstype m_ViewType;
    uint AdvanceGrade;
    /// <summary>
    /// Items the active system currently has equipped; Update and TuiJian search it by pos for the
    /// worn item, and OnitemClick searches it by id to pick a request branch.
    /// </summary>
    List<PCustomDataType.PGoods> EquipList = new List<PCustomDataType.PGoods>();
    UILabel lab_btnchoice;

    GameObject showequip;
    UILabel name, claim;
    UISprite touxiang;
    UISprite star;
    UIGrid refinestar;
    UITable table;
    /// <summary>
    /// The highlighted item shown in showequip and sent by btn_choice; Init clears it so the first
    /// Update selects pGoods[0].
    /// </summary>
    PCustomDataType.PGoods pgoods = null;
    UIGrid aattr;
    UILabel baseattr, addattr, shuoming;
    /// <summary>
    /// Starts with the template label alone; HandleAfterOpenView appends four clones of it under
    /// aattr.
    /// </summary>
    List<UILabel> addattrs;
    /// <summary>
    /// Pooled grid cells, created on demand in Update and reused by index; Update hides cells past
    /// pGoods.Count and does not destroy them here.
    /// </summary>
    List<GameObject> Gobjects = new List<GameObject>();

    public override bool isDestroy { get { return true; } }
    public override string url { get { return "UI/Tips/WingTips/choicequiptipView.assetbundle"; } }
    public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }


    /// <summary>
    /// polishItemID defaults to 0 and is only passed on to the guide view when btn_add is clicked.
    /// </summary>
    public void OpenView(byte pos, AdvancetipsView.Tipstype t = AdvancetipsView.Tipstype.Wing, uint polishItemID = 0)
    { m_ViewType = t; this.pos = pos; this.polishItemID = polishItemID; base.OpenView(); }
    protected override void Init()
    {
        FindInChild<UIWidgetContainer>("mask").onClick = (go) => { CloseView(); };
        FindInChild<Button>("right/close").onClick = (e) => { CloseView(); };
        right = FindChild("right");
        // The panel stays centred until Update finds at least one candidate and shifts it right to
        // make room for showequip.
        right.transform.localPosition = new Vector3(0, 0, 0);
        scrollview = FindInChild<UIScrollView>("right/Scroll View");
        grid = FindInChild<UIGrid>("right/Scroll View/Grid");
        item = FindChild("right/Scroll View/Grid/item");
        // Hidden template; every cell Update creates is cloned from it.
        item.SetActive(false);
        btn_add = FindInChild<Button>("right/Scroll View/Grid/zzz");
        btn_add.onClick = AddOnClick;
        btn_choice = FindInChild<Button>("right/btn_choice");
        btn_choice.onClick = OnitemClick;
        lab_btnchoice = FindInChild<UILabel>("right/btn_choice/Label");

        showequip = FindChild("showequip");
        showequip.SetActive(false);
        name = FindInChild<UILabel>("showequip/touxiang/skillname");
        claim = FindInChild<UILabel>("showequip/touxiang/claim");
        touxiang = FindInChild<UISprite>("showequip/touxiang");
        refinestar = FindInChild<UIGrid>("showequip/touxiang/refineStar");
        star = FindInChild<UISprite>("showequip/touxiang/refineStar/star");
        table = FindInChild<UITable>("showequip/panel/table");
        aattr = FindInChild<UIGrid>("showequip/panel/table/addattr/Grid");
        baseattr = FindInChild<UILabel>("showequip/panel/table/baseattr/lab_value");
        addattr = FindInChild<UILabel>("showequip/panel/table/addattr/Grid/lab_value");
        shuoming = FindInChild<UILabel>("showequip/panel/table/shuoming/lab_value");
        pgoods = null;
        addattrs = new List<UILabel>();
        addattrs.Add(addattr);
    }

    void AddOnClick(GameObject go)
    {
        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(polishItemID);
    }

    protected override void HandleAfterOpenView()
    {
        // Adds four copies of the star template under refinestar, then repositions the grid so the
        // copies are laid out.
        for (int i = 0; i < 4; i++)
        {
            refinestar.gameObject.AddChild(star.gameObject);
        }
        refinestar.Reposition();
        for (int i = 0; i < 4; i++)
        {
            addattrs.Add(aattr.gameObject.AddChild(addattr.gameObject).GetComponent<UILabel>());
        }
        scrollview.ResetPosition();
        Update();
    }

    public void Update()
    {
        // A type with no case here leaves EquipList, AdvanceGrade and pGoods at their previous
        // values.
        switch (m_ViewType)
        {
            case AdvancetipsView.Tipstype.Wing:
                EquipList = Singleton<WingNewMode>.Instance.WingEquipList;
                AdvanceGrade = Singleton<WingNewMode>.Instance.winginfo.lvl;
                pGoods = Singleton<WingView>.Instance.GetEquip(pos);
                break;
            case AdvancetipsView.Tipstype.Mount:
                EquipList = Singleton<MountAdvanceMode>.Instance.WingEquipList;
                AdvanceGrade = Singleton<MountAdvanceMode>.Instance.m_CurMountInfo.lvl;
                pGoods = Singleton<MountAdvanceView>.Instance.GetEquip(pos);
                break;
            case AdvancetipsView.Tipstype.Trump:
                EquipList = Singleton<TrumpEquipMode>.Instance.PetEquipList;
                AdvanceGrade = Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.lvl;
                pGoods = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.TrumpEquip, pos);
                break;
            case AdvancetipsView.Tipstype.Guard:
                EquipList = Singleton<GuardSpriteMode>.Instance.GuardEquipList;
                AdvanceGrade = Singleton<GuardSpriteMode>.Instance.guardinfo.lvl;
                pGoods = Singleton<GuardSpriteView>.Instance.GetEquip(pos);
                break;
            case AdvancetipsView.Tipstype.ShenBing:
                EquipList = Singleton<ShenBingMode>.Instance.ShenBingEquipList;
                AdvanceGrade = Singleton<ShenBingMode>.Instance.ShenBinginfo.lvl;
                pGoods = Singleton<ShenBingView>.Instance.GetEquip(pos);
                break;
            case AdvancetipsView.Tipstype.Dancer:
                EquipList = Singleton<DancerMode>.Instance.DancerEquipList;
                AdvanceGrade = Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl;
                pGoods = Singleton<DancerAdvanceView>.Instance.GetEquip(pos);
                break;
            case AdvancetipsView.Tipstype.Spellbook:
                EquipList = Singleton<SpellbookMode>.Instance.SpellbookEquipList;
                AdvanceGrade = Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.lvl;
                pGoods = Singleton<SpellbookView>.Instance.GetEquip(pos);
                break;
        }
        // Descending by color, then grade, then star; e.g. color 5 sorts before color 4, and at
        // equal color, grade 3 sorts before grade 2.
        pGoods.Sort((l, r) =>
        {
            SysEquipVo le = VoUtils.GetEquiptVo(l);
            SysEquipVo re = VoUtils.GetEquiptVo(r);
            int csi = re.color.CompareTo(le.color);
            if (csi != 0) return csi;
            csi = re.grade.CompareTo(le.grade);
            if (csi != 0) return csi;
            return r.star.CompareTo(l.star);
        });
        //当前穿的装备放在第一个
        PCustomDataType.PGoods now = null;
        // Takes the first worn item whose pos equals this slot; TuiJian repeats the same search.
        for (int i = 0; i < EquipList.Count; i++)
        {
            if (pos == EquipList[i].pos)
            {
                now = EquipList[i];
                break;
            }
        }
        // Inserting after the sort keeps the worn item first whatever its rank.
        if (now != null)
            pGoods.Insert(0, now);

        //右侧显示
        if (pGoods.Count > 0)
        {
            right.transform.localPosition = new Vector3(193, 0, 0);
            showequip.transform.localPosition = new Vector3(-201, 0, 0);
            showequip.SetActive(true);
            // A selection is replaced by the first entry when none exists yet or when it is a worn
            // item; any other earlier selection is kept across refreshes.
            if (pgoods == null || EquipList.Find(o => { return o.id == pgoods.id; }) != null)
                pgoods = pGoods[0];
            btn_choice.isEnabled = true;
        }
        else
        {
            right.transform.localPosition = new Vector3(0, 0, 0);
            showequip.SetActive(false);
            // Without candidates the button shows a fixed text and is disabled, and showequip
            // stays hidden.
            lab_btnchoice.text = LanguageManager.GetWord("ChoiceequipView_100");
            btn_choice.isEnabled = false;
        }
        //创建attr显示
        for (int i = 0; i < pGoods.Count; i++)
        {
            PCustomDataType.PGoods goods = pGoods[i];
            GameObject obj = null;
            if (Gobjects.Count > i)
                obj = Gobjects[i];
            else
            {
                // Only creates a new cell when the pool is shorter than the list.
                obj = grid.gameObject.AddChild(item);
                Gobjects.Add(obj);
            }
            // The zero-padded index is the cell name, e.g. 7 gives "0007"; the toggle handler
            // parses it back to 7 to index pGoods, so names are rewritten on each refresh.
            obj.name = string.Format("{0:d4}", i);
            ItemContainer item2 = obj.AddMissingComponent<ItemContainer>().initContainer();
            item2.setGoods(pGoods[i].goodsId);
            item2.SetBind(0);
            item2.setTipsActive(false);
            item2.updateGoodsSprite(true);
            item2.buttonType = Button.ButtonType.nothing;
            item2.onClick = null;

            UIToggle toggle = obj.GetComponent<UIToggle>();
            // The handler reads the pGoods field when it fires, so a reused cell picks from the
            // current list, and only the switch-on event changes the selection.
            toggle.onStateChange = (s) => {
                if (s)
                {
                    btn_choice.SetActive(true);
                    pgoods = pGoods[int.Parse(UIToggle.current.name)];
                    ShowEquip();
                }
            };
            // Only the cell whose id equals the selection starts checked.
            toggle.value = goods.id == pgoods.id;
            // Both markers are cleared here and set again below for the worn item and by TuiJian.
            NGUITools.SetActive(Gobjects[i].FindInChild<UISprite>("tuijian"), false);
            NGUITools.SetActive(Gobjects[i].FindInChild<UISprite>("now"), false);
        }
        ShowEquip();
        //当前穿的装备显示在第一位
        if (now != null)
            NGUITools.SetActive(Gobjects[0].FindInChild<UISprite>("now"), true);
        //多余的隐藏起来
        for (int i = 0; i < Gobjects.Count; i++)
        {
            if (i >= pGoods.Count)
                Gobjects[i].SetActive(false);
            else
                Gobjects[i].SetActive(true);
        }
        //推荐装备
        TuiJian();
        // Repositions after cells have been shown or hidden so the layout covers only active
        // cells.
        grid.Reposition();
    }

    /// <summary>
    /// Earliest Time.time at which OnitemClick accepts another click.
    /// </summary>
    float m_time;
    void OnitemClick(GameObject obj)
    {
        if (Time.time > m_time)
        {
            // Throttles to one accepted click per second: a click at 10.0 sets the limit to 11.0,
            // and a click at 10.5 only shows a message.
            m_time = Time.time + 1f;
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(pgoods.goodsId);
            // Selection not found among worn items: the first request set is sent; otherwise the
            // second set. The equip type code picks the system: 7, 8, 11, 9, 10, 12 and 13 in the
            // order of the cases.
            if (EquipList.Find(o => { return o.id == pgoods.id; }) == null)
            {
                // A type code without a case sends nothing, although the one-second limit has
                // already been set.
                switch (equipVo.type)
                {
                    case 7:
                        Singleton<WingControl>.Instance.request10(pgoods.id);

                        break;
                    case 8:
                        Singleton<MountAdvanceControl>.Instance.request10(pgoods.id);
                        break;
                    case 11:
                        Singleton<TrumpControl>.Instance.Send_55(pgoods.id);
                        break;
                    case 9:
                        Singleton<GuardSpriteControl>.Instance.request10(pgoods.id);
                        break;
                    case 10:
                        Singleton<ShenBingControl>.Instance.request10(pgoods.id);
                        break;
                    case 12:
                        Singleton<DancerControl>.Instance.Send_124_8(pgoods.id);
                        break;
                    case 13:
                        Singleton<SpellbookControl>.Instance.PutonEquip(pgoods.id);
                        break;

                }
            }
            else
            {
                switch (equipVo.type)
                {
                    case 7:
                        Singleton<WingControl>.Instance.request11(pgoods.id);
                        break;
                    case 8:
                        Singleton<MountAdvanceControl>.Instance.request11(pgoods.id);
                        break;
                    case 11:
                        Singleton<TrumpControl>.Instance.Send_56(pgoods.id);
                        break;
                    case 9:
                        Singleton<GuardSpriteControl>.Instance.request11(pgoods.id);
                        break;
                    case 10:
                        Singleton<ShenBingControl>.Instance.request11(pgoods.id);
                        break;
                    case 12:
                        Singleton<DancerControl>.Instance.Send_124_9(pgoods.id);
                        break;
                    case 13:
                        Singleton<SpellbookControl>.Instance.PutonOutEquip(pgoods.id);
                        break;
                }
            }
        }
        else
        {
            MessageManager.Show(LanguageManager.GetWord("ChoiceequipView_300"));
        }
    }

    void onItemRelease(GameObject go, object data)
    {
        Singleton<WingEquipView>.Instance.CloseView();
    }

    void onItemRepeatePress(GameObject go, object data)
    {
        // Needs data to be a PGoods; a null data is ignored.
        if (data != null)
        {
            PCustomDataType.PGoods goods = (PCustomDataType.PGoods)data;
            Singleton<WingEquipView>.Instance.OpenView(goods, false);
        }
    }
    //推荐装备
    void TuiJian()
    {
        // Nothing to mark without candidates.
        if (pGoods == null || pGoods.Count <= 0)
            return;
        //取当前身上穿的装备，作为比较的目标
        PCustomDataType.PGoods now = null;
        for (int i = 0; i < EquipList.Count; i++)
        {
            if (pos == EquipList[i].pos)
            {
                now = EquipList[i];
                break;
            }
        }
        int index = -1;
        // The baseline score is the worn item's, or 0 when nothing is worn; a candidate must beat
        // it strictly and have a grade no higher than AdvanceGrade.
        double tem = 0;
        if (now != null)
            tem = getAtt(now);
        for (int i = 0; i < pGoods.Count; i++)
        {
            if (VoUtils.GetEquiptVo(pGoods[i]).grade <= AdvanceGrade)
            {
                double att = getAtt(pGoods[i]);
                // Strict comparison keeps the earlier index on ties, and the worn item at index 0
                // scores exactly the baseline, so it is never marked.
                if (att > tem)
                {
                    tem = att;
                    index = i;
                }
            }
        }
        if (index > -1)
            NGUITools.SetActive(Gobjects[index].FindInChild<UISprite>("tuijian"), true);
    }
    /// <summary>
    /// Score is the first non-zero of hp, def_m and def_p, else extra_attr[0][2], then raised 20%
    /// per star: hp 1000 with 3 stars gives 1000 + 1000*0.2*3 = 1600. An unknown goodsId scores 0.
    /// </summary>
    double getAtt(PCustomDataType.PGoods goods)
    {
        double att = 0;
        SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
        if (equipVo != null)
        {
            if (equipVo.hp != 0) att = equipVo.hp;
            else if (equipVo.def_m != 0) att = equipVo.def_m;
            else if (equipVo.def_p != 0) att = equipVo.def_p;
            else att = equipVo.extra_attr[0][2];
        }
        if (goods.star >= 1)
            att += att * 0.2 * goods.star;
        return att;
    }

    /// <summary>
    /// True when o has the same id as the highlighted item.
    /// </summary>
    bool hip(PCustomDataType.PGoods o) { return o.id == pgoods.id; }


}
