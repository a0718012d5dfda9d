/*
 * Shows a read-only panel of another player's equipment, stats, portrait and flower/love bonus
 * tips, reading all data from Singleton<RoleMode>.Instance (otherAttr[0], otherList,
 * otherEquipPos). Init caches the widgets, builds the 13 equipment slots and blanks them, and
 * hides the buttons and tip panels. OpenView(GameObject) stores a parent; HandleAfterOpenView
 * attaches the view under it, then fills text and slots through updatePanel and picks the job
 * portrait. Clicking a slot opens medal or equipment tips. Holding the flower or love button shows
 * its tip panel only while pressed. Closing disposes any role model and empties the slot list.
 */
namespace Com.Game.Module.Role {
using System;
using System.Collections.Generic;
using System.Linq;
using com.game;
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using com.game.consts;
using com.game.module.map;
using com.game.utils;
using Com.Game.Module.Tips;
using com.game.data;
using com.game.Public.UICommon;
using com.game.module.RoleReborn;
using Com.Game.Module.Manager;

internal class OtherEquipList : BaseView<OtherEquipList>
{

  
    public override string url
    {
        get
        {
            return "UI/Role/EquipList.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.NoneLayer;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.CityView;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        // The panel depth is set one above OtherInfoView's panel so this list draws over that
        // view, which must already have a UIPanel.
        this.gameObject.GetComponent<UIPanel>().depth = Singleton<OtherInfoView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
        // The list is reallocated before GetLeftItemList fills it, so each Init starts with
        // exactly the 13 freshly built slots.
        equipList = new List<ItemContainer>();
        zhanLi = this.FindInChild<UILabel>("Background/zl");
        lab_rname = this.FindInChild<UILabel>("Background/rname");
        labLvl = this.FindInChild<UILabel>("Background/lvl");

        sld_jy = this.FindInChild<UISlider>("Background/sld_jy");
        lab_jy = this.FindInChild<UILabel>("Background/sld_jy/label");
        spVip = this.FindInChild<UISprite>("Background/vip");

        roleMode = FindChild("Background/modelContianer");
        modelSpin = this.FindInChild<SpinWithMouse>("Background/modelContianer");

        GetLeftItemList();
        if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
        {
            //如果是台湾渠道，则默认隐藏VIP信息
            NGUITools.SetActive(this.spVip, false);
        }
        btn5 = this.FindInChild <Button>("Background/btns/btn_5");
        // onPress is given true on press and false on release, so the love tip is visible only
        // while the button is held.
        btn5.onPress = onLovePress;
        btn5.SetActive(false);

        btn4 = this.FindInChild<Button>("Background/btns/btn_4");
        // The flower tip follows the same press/release pattern as the love button.
        btn4.onPress = onFlowerPress;
        btn4.SetActive(false);
        this.FindInChild<Button>("Background/btns/btn_2").SetActive(false);

        this.FindInChild<Button>("Background/btns/btn_3").SetActive(false);

        this.FindInChild<Button>("Background/btns/btn_1").SetActive(false);

        // Both tip panels start hidden and are toggled only by onFlowerPress and onLovePress.
        flowerTips = FindChild("flowerTips");
        txtFlowerAttrList = this.FindInChild<UILabel>("flowerTips/txt/attrList");
        txtFlowerAttrTotal = this.FindInChild<UILabel>("flowerTips/txt/totalAttr");
        txtFlowerCharm = this.FindInChild<UILabel>("flowerTips/txt/curCharm");
        flowerTips.SetActive(false);

        loveTips = FindChild("loveTips");
        txtLoverName = this.FindInChild<UILabel>("loveTips/txt/loverName");
        txtLoveAttrTotal = this.FindInChild<UILabel>("loveTips/txt/totalAttr");
        txtIntimate = this.FindInChild<UILabel>("loveTips/txt/loveValue");
        txtLoveAttrList = this.FindInChild<UILabel>("loveTips/txt/attrList");
        loveTips.SetActive(false);

        btn_godhood = this.FindInChild<Button>("Background/btns/btn_godhood");
        btn_godhood.SetActive(false);
        
    }
    /// <summary>
    /// Set by OpenView(GameObject) and read in HandleAfterOpenView, so the view must be opened
    /// through that overload to have a parent to attach to.
    /// </summary>
    private GameObject parent = null;

    public void OpenView(GameObject parent)
    {
        this.parent = parent;

        OpenView();
    }

    protected override void HandleAfterOpenView()
    {      
        // The love button background is dimmed to alpha 0.2 when the viewed player has no love
        // name and is shown at full opacity otherwise.
        btn5.FindInChild<UISprite>("background").alpha = string.IsNullOrEmpty(Singleton<RoleMode>.Instance.otherAttr[0].loveName) ? .2f : 1;
        // After reparenting, the local position and scale are set explicitly so the view sits at
        // (-418, 27) in the parent's space at unit scale, whatever its previous transform.
        this.transform.parent = parent.transform;
        this.transform.localPosition = new Vector3(-418, 27, 0);
        this.transform.localScale = Vector3.one;
        updatePanel();
        loadRoleMode();
    }

    private void onFlowerPress(GameObject go, bool state)
    {
        flowerTips.SetActive(state);
        if (state)
        {
            // Content is rebuilt on each press from the current charm, not cached.
            showFlowerTips(Singleton<RoleMode>.Instance.otherAttr[0].charm);
        }
    }
    private void onLovePress(GameObject go, bool state)
    {
        loveTips.SetActive(state);
        if (state)
        {
            // The tip is moved to the TopUI layer on each press before it is filled.
            NGUITools.SetLayer(loveTips, LayerMask.NameToLayer("TopUI"));
            updateLoveTips();
        }
    }
    /// <summary>
    /// Without a love name, intimacy stays 0, so only targets with a threshold of 0 count as
    /// reached. Each target row is green when reached and grey with its threshold when not.
    /// curIntimateTarget ends as the last reached entry in dictionary enumeration order. Example:
    /// intimacy 250 with thresholds enumerated 100, 200, 300 gives two green rows, one grey row
    /// showing 300, and the totals line from the 200 target.
    /// </summary>
    private void updateLoveTips()
    {
        bool hasLove = !string.IsNullOrEmpty(Singleton<RoleMode>.Instance.otherAttr[0].loveName);
        string content = LanguageManager.GetWord("OtherInfoView_100");
        uint intimate = 0;
        if (hasLove)
        {
            content = ColorUtils.GetColorText("[dc36ff]", Singleton<RoleMode>.Instance.otherAttr[0].loveName) + LanguageManager.GetWord("OtherInfoView_200");
            intimate = Singleton<RoleMode>.Instance.otherAttr[0].loveIntimate;
        }
        txtLoverName.text = content;

        Dictionary<uint, object> dicIntimate = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();
        SysIntimateTargetVo curIntimateTarget = null;
        string attrList = string.Empty;
        foreach (SysIntimateTargetVo tempIntimateTarget in dicIntimate.Values)
        {
            // att is parsed into ints: [0] is the attribute id passed to VoUtils.GetRoleAttr and
            // [1] is its value, so each entry needs at least two numbers.
            int[] personalAttr = StringUtils.GetStringToInt(tempIntimateTarget.att);
            if (intimate >= tempIntimateTarget.intimate)
            {
                curIntimateTarget = tempIntimateTarget;
                attrList += ColorUtils.GetColorText("[09C600]", string.Format(LanguageManager.GetWord("OtherInfoView_300"), VoUtils.GetRoleAttr(personalAttr[0]), personalAttr[1]));
            }
            else
            {
                attrList += ColorUtils.GetColorText("[7c7c7c]", string.Format(LanguageManager.GetWord("OtherInfoView_400"), VoUtils.GetRoleAttr(personalAttr[0]), personalAttr[1], tempIntimateTarget.intimate));
            }
        }
        txtLoveAttrList.text = attrList;
        txtIntimate.text = string.Format(LanguageManager.GetWord("OtherInfoView_500"), ColorUtils.GetColorText("[09C600]", intimate.ToString()));
        string attrTotal;
        // If no target is reached, a fixed gold-coloured message replaces the totals line.
        if (curIntimateTarget == null)
        {
            attrTotal = ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("OtherInfoView_600"));
        }
        else
        {
            int[] personalAttr = StringUtils.GetStringToInt(curIntimateTarget.att_sum);
            // The word is coloured first and then formatted, so its placeholders are filled inside
            // the colour tags.
            attrTotal = string.Format(ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("OtherInfoView_700")), VoUtils.GetRoleAttr(personalAttr[0]), personalAttr[1]);
        }
        txtLoveAttrTotal.text = attrTotal;
    }

    /// <summary>
    /// Same scheme as updateLoveTips but keyed on charm, with NGUI colour tags written inline;
    /// "[-]" closes each colour.
    /// </summary>
    private void showFlowerTips(uint curCharm)
    {

        NGUITools.SetLayer(this.flowerTips, LayerMask.NameToLayer("TopUI"));

        Dictionary<uint, object> dicFlower = BaseDataMgr.instance.GetDicByType<SysFlowerTargetVo>();
        SysFlowerTargetVo curFlowerTarget = null;
        string attrList = string.Empty;
        foreach (SysFlowerTargetVo tempFlowerTarget in dicFlower.Values)
        {
            // Because every reached target overwrites the variable, the last reached entry in
            // enumeration order supplies the totals line below.
            if (curCharm >= tempFlowerTarget.charm)
            {
                curFlowerTarget = tempFlowerTarget;
            }

            int[] personalAttr = StringUtils.GetStringToInt(tempFlowerTarget.att);
            if (curCharm >= tempFlowerTarget.charm)
            {
                attrList += string.Format("[09C600]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_100"), VoUtils.GetRoleAttr(personalAttr[0]), personalAttr[1]));
            }
            else
            {
                attrList += string.Format("[7c7c7c]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_200"), VoUtils.GetRoleAttr(personalAttr[0]), personalAttr[1], tempFlowerTarget.charm));
            }
        }
        txtFlowerAttrList.text = attrList;
        // Current charm is appended in green after the localized label.
        txtFlowerCharm.text = LanguageManager.GetWord("OtherEquipList_300") + string.Format("[09C600]{0}[-]", curCharm);

        // attrList is reused here to hold the totals line rather than the row list.
        if (curFlowerTarget == null)
        {
            attrList = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("OtherEquipList_400"));
        }
        else
        {
            int[] personalAttr = StringUtils.GetStringToInt(curFlowerTarget.att_sum);
            attrList = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_500"), VoUtils.GetRoleAttr(personalAttr[0]), personalAttr[1]));
        }
        txtFlowerAttrTotal.text = attrList;
    }

    /// <summary>
    /// After this the slot list is empty, so GetFirstEquip returns null until Init builds the slots
    /// again.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        destoryModel();
        equipList.Clear();
        currentSelectedItem = null;
    }

    /// <summary>
    /// Returns without changes when the view is closed or no other-player data is loaded. Otherwise
    /// it clears every slot highlight, then refreshes text and slots. otherAttr must also hold at
    /// least one entry.
    /// </summary>
    public void updatePanel()
    {
        if (!IsOpened || Singleton<RoleMode>.Instance.otherAttr == null) return;
        SetSelectItem(null);
        ShowText();
        UpdateEquipInfo();
    }

    /// <summary>
    /// Nothing is subscribed, so the panel does not refresh itself from events; callers refresh it
    /// through updatePanel or ShowText.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
    }

    public override void CancelUpdateHandler()
    {
    }

    private void UpdateInfoHander(object sender, int code)
    {
    }

    public void ShowText()
    {
         // The VIP level is narrowed to a byte to choose the sprite name.
         spVip.spriteName =  UIUtils.GetVipSpriteName((byte)Singleton<RoleMode>.Instance.otherAttr[0].vip);
         this.zhanLi.text = LanguageManager.GetWord("OtherEquipList_800") + Singleton<RoleMode>.Instance.otherAttr[0].attr.fightPoint.ToString();
         // The level goes through RoleRebornMode so the label shows the reborn state together with
         // the level.
         this.labLvl.text = "Lv." + Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)Singleton<RoleMode>.Instance.otherAttr[0].level);
         this.lab_rname.text = Singleton<RoleMode>.Instance.otherAttr[0].name;

         // Float division is used, so an expFull of 0 yields Infinity or NaN rather than an
         // exception.
         this.sld_jy.value = (float)Singleton<RoleMode>.Instance.otherAttr[0].exp / (float)Singleton<RoleMode>.Instance.otherAttr[0].expFull;
         this.lab_jy.text = Singleton<RoleMode>.Instance.otherAttr[0].exp + "/" + Singleton<RoleMode>.Instance.otherAttr[0].expFull;
    }
    public override void CloseView()
    {
        base.CloseView();
    }

    #region 装备

    /// <summary>
    /// 初始化默认装备图标
    /// </summary>
    private void InitDefalutEquipItem()
    {
        // Puts every slot into the empty state: empty icon, icon and quality border hidden with
        // alpha 0, click disabled, goods cleared, refine and arrow hidden, strengthen label blank.
        UILabel _stren;
        UISprite _pzkBorder = null;
        int count = 0;
        foreach (ItemContainer item in equipList)
        {
            Singleton<ItemManager>.Instance.InitItem(item, Singleton<ItemManager>.Instance.EMPTY_ICON);  //未激活状态

            _stren = item.FindInChild<UILabel>("stren");
            _stren.text = string.Empty;

            item.FindInChild<UISprite>("icon").alpha = 0;
            item.FindInChild<UISprite>("pzk").alpha = 0;
            item.isEnabled = false;
            item.background.color = Color.white;
            item.setTipsActive(false);
            item.setGoods(0, 0, true, 0);
            item.FindChild("refine").SetActive(false);

            // The border is drawn at depth 1004, above the icon at 1003, and fixed at 70x70.
            item.FindInChild<UISprite>("icon").depth = 1003;
            _pzkBorder = item.FindInChild<UISprite>("pzk");
            _pzkBorder.depth = 1004;
            _pzkBorder.SetDimensions(70, 70);
            count++;
            //清除默认箭头
            UISprite jiantou = NGUITools.FindInChild<UISprite>(item.gameObject, "jiantou");
            if (jiantou != null)
                NGUITools.SetActive(jiantou, false);
        }
    }

    /// <summary>
    /// Slot children are named "Background/left/1" to "13". Slot i is stored at index i-1, which
    /// GetEquipByPos relies on. AddMissingComponent reuses an existing ItemContainer rather than
    /// adding a second one.
    /// </summary>
    private void GetLeftItemList()
    {
        equipList.Clear();

        for (int i = 1; i <= 13; i++)
        {
            ItemContainer l_item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("Background/left/" + i)).initContainer();
            l_item.onClick = onEquipClicked;
            l_item.highLight = this.FindInChild<UISprite>("Background/left/" + i + "/hightlight");
            equipList.Add(l_item);
        }
        this.InitDefalutEquipItem();
    }

    public ItemContainer GetFirstEquip()
    {
        if (equipList != null && equipList.Count > 0)
            return equipList[0];
        else
            return null;
    }

    /// <summary>
    /// pos is 1-based: pos 13 returns index 12, and pos 14 returns null because 13 &lt; 14.
    /// </summary>
    public ItemContainer GetEquipByPos(int pos)
    {
        if (equipList.Count < pos)
            return null;
        return equipList[pos - 1];
    }

    /// <summary>
    /// Medal ids open MedalTips at the clicked slot's position. Any other slot opens equipment
    /// tips, and only normal-type equipment is then highlighted.
    /// </summary>
    private void onEquipClicked(GameObject go)
    {
        currentSelectedItem = go.GetComponent<ItemContainer>();
        if (GoodsConst.IsMedal(currentSelectedItem.GoodsId))
        {
            Singleton<com.game.module.Tips.MedalTips>.Instance.openViewByID(currentSelectedItem.GoodsId, PopupRule.A_AutoRule, go.transform.position.x, go.transform.position.y);
        }
        else
        {
            handleEquipClicked(currentSelectedItem);
            ItemContainer tmp_item = go.GetComponent<ItemContainer>();
            if (tmp_item.EquipVo.type == (int)EquipType.TYPE_NORMAL)
            {
                SetSelectItem(currentSelectedItem);
            }
        }
    }

    /// <summary>
    /// Passing null clears every highlight, since no slot equals it.
    /// </summary>
    public void SetSelectItem(ItemContainer selectItem)
    {
        foreach (ItemContainer tmp_item in equipList)
        {

            if (tmp_item == selectItem)
            {
                NGUITools.SetActive(tmp_item.highLight, true);
            }
            else
            {
                NGUITools.SetActive(tmp_item.highLight, false);
            }
        }
    }

    /// <summary>
    /// Finds the first entry in otherList whose goodsId matches the slot and opens its tips without
    /// action buttons. It passes the viewed player's id and the strengthen/refine record for that
    /// position. If nothing matches, for example on an empty slot, no tips open.
    /// </summary>
    private void handleEquipClicked(ItemContainer item)
    {
        PCustomDataType.PGoods goods = null;
        int i;
        for (i = 0; i < Singleton<RoleMode>.Instance.otherList.Count; i++)
        {
            if (Singleton<RoleMode>.Instance.otherList[i].goodsId == item.GoodsId)
            {
                goods = Singleton<RoleMode>.Instance.otherList[i];
                break;
            }
        }

        if (goods != null)
        {
            PCustomDataType.PEquipPos equipPos = Singleton<RoleMode>.Instance.otherEquipPos.Find(p => p.pos == goods.pos);
            Singleton<EquiptTipsView>.Instance.OpenViewByVo(goods, EquiptTipsState.NoBtns, Com.Game.Module.Tips.PopupRule.A_AutoRule, item.gameObject, Singleton<RoleMode>.Instance.otherAttr[0].id, false, equipPos);
        }
    }

    /// <summary>
    /// 获取装备战力总和
    /// </summary>
    public double getEquipmentsTotalPower()
    {
        // Adds the first equip entry's fightPoint for each owned item whose equipment position is
        // below 11. Position 10 is counted; positions from 11 up are not.
        double fightPoint = 0;
        List<PCustomDataType.PGoods> list = Singleton<RoleMode>.Instance.otherList;
        foreach (PCustomDataType.PGoods goods in list)
        {
            //pos == 11 的是翅膀
            if (BaseDataMgr.instance.getEquipVo(goods.goodsId).pos < 11)
                fightPoint += goods.equip[0].fightPoint;
        }
        return fightPoint;
    }

    public ItemContainer currentSelectedItem;
    private List<ItemContainer> equipList = new List<ItemContainer>();

    //部分装备属性
    private void UpdateEquipInfo()
    {
        var goodsList = Singleton<RoleMode>.Instance.otherList;
        var equipPosList = Singleton<RoleMode>.Instance.otherEquipPos;

        foreach (PCustomDataType.PGoods goods in goodsList)
        {
            var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            if (equipVo == null || equipVo.type == (int)EquipType.TYPE_FASHION)
                continue;
            // The strengthen/refine record is looked up by the item's position and may be null,
            // which every later use checks.
            PCustomDataType.PEquipPos equipPos = equipPosList.Find(p => p.pos == goods.pos);
            ItemContainer item = equipList[GoodsConst.EquipVoPos2Index(equipVo.pos)];
            item.setTipsActive(false);
            item.setGoods(goods.goodsId, goods.id, true, 0);
            item.SetBind(goods.bind);
            if (GoodsConst.IsEquip(goods.goodsId))
            {
                item.SetElement((byte)goods.equip[0].elemType);

            }

            item.updateGoodsSprite(true);


            // Refine shows as "×n" only when n > 0. For example, refine 3 gives "×3", and refine 0
            // hides the label.
            if (equipPos != null && equipPos.refine > 0)
            {
                item.FindChild("refine").SetActive(true);
                item.FindInChild<UILabel>("refine").text = "×" + equipPos.refine;
            }
            else
            {
                item.FindChild("refine").SetActive(false);
            }
            item.setEquipEffect(equipPos);

            Singleton<ItemManager>.Instance.InitItem(item, goods.goodsId);

            UILabel _stren = item.FindInChild<UILabel>("stren");
            // Strengthen shows as "+n" only when above zero, so 5 gives "+5" and 0 gives an empty
            // label.
            _stren.text = (equipPos != null && equipPos.stren > 0) ? "+" + equipPos.stren : string.Empty;

            item.FindInChild<UISprite>("icon").alpha = 1;
            item.FindInChild<UISprite>("pzk").alpha = 1;
            (item.FindInChild<UISprite>("icon")).MakePixelPerfect();
            (item.FindInChild<UISprite>("pzk")).MakePixelPerfect();
            item.labelTrans.gameObject.SetActive(false);
            item.isEnabled = true;
            // Broken items keep their mask colour; all others are reset to white.
            if (!item.IsBroken)
                item.setMaskColor(Color.white);
            // The border sprite is chosen from the equipment's quality colour.
            item.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(equipVo.color);    //物品颜色
        }

        // 勋章
        var medalIdx = GoodsConst.EquipVoPos2Index(99);
        if (equipList.Count > medalIdx && medalIdx != -1)
        {
            // A medal id above 0 means one is worn. Its star count is shown as the slot's number,
            // with the label moved to (21, -5) and given an outline colour.
            if (Singleton<RoleMode>.Instance.otherAttr[0].medal > 0)
            {    //佩戴了勋章
                var item = equipList[medalIdx];
                item.FindInChild<UISprite>("icon").alpha = 1;
                item.FindInChild<UISprite>("pzk").alpha = 1;

                item.setTipsActive(false);
                var medalVo = BaseDataMgr.instance.GetDataById<SysMedal>((uint)Singleton<RoleMode>.Instance.otherAttr[0].medal);
                item.setGoods((uint)Singleton<RoleMode>.Instance.otherAttr[0].medal, 0, true, 0);
                item.setItemCount((uint)medalVo.star, false, true);         //勋章
                item.SetBind(0);
                item.SetTipsStyle(1);
                item.updateGoodsSprite(true);
                item.labelNumber.transform.localPosition = new Vector3(21, -5, 0);  //调节一下文字位置
                item.labelNumber.effectColor = new Color(0.757f, 0.353f, 0.039f);
                item.isEnabled = true;
            }
        }
    }

  
    #endregion

    #region 模型

    UILabel lab_rname;
    UILabel labLvl;

    UISlider sld_jy;
    UILabel lab_jy;
    UISprite spVip;
    UILabel zhanLi;

    private GameObject roleMode;
    private GameObject roleBust;
    private SpinWithMouse modelSpin;

    public RoleDisplay RoleModel;
    public Button btn1;
    public Button btn2;
    public Button btn3;
    public Button btn4;
    public Button btn5;
    public Button btn_godhood;

    UILabel txtFlowerAttrList;
    UILabel txtFlowerAttrTotal;
    UILabel txtFlowerCharm;

    UILabel txtLoverName;
    UILabel txtLoveAttrTotal;
    UILabel txtIntimate;
    UILabel txtLoveAttrList;
    GameObject flowerTips;
    GameObject loveTips;

    /// <summary>
    /// Hides the three job portraits and then shows only "role_" plus the viewed player's job.
    /// </summary>
    private void loadRoleMode()
    {
        var attr = Singleton<RoleMode>.Instance.otherAttr[0];

        FindChild("Background/role_1").SetActive(false);
        FindChild("Background/role_2").SetActive(false);
        FindChild("Background/role_3").SetActive(false);
        FindChild("Background/role_" + attr.job).SetActive(true);

       
    }

    /// <summary>
    /// Does nothing if the view has closed by the time the model loads. Otherwise it points the
    /// mouse spin at the model base with speed 3, then places the model.
    /// </summary>
    private void LoadRoleCallBack(GameObject go)
    {
        if (!IsOpened) return;
        modelSpin.target = RoleModel.GoBase.transform;
        modelSpin.speed = 3;
        SetModel();
    }

    /// <summary>
    /// Parents the model under the model container at the local origin on the "Mode" layer, turned
    /// 180 degrees about the vertical axis. It disables the cloth collider and then plays the UI
    /// show animation. It does nothing when there is no model or no model base.
    /// </summary>
    private void SetModel()
    {
        if (RoleModel != null && RoleModel.GoBase != null)
        {
            RoleModel.GoBase.transform.parent = roleMode.transform;
            NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
            NGUITools.SetActive(RoleModel.GoBase, true);
            RoleModel.GoBase.transform.localPosition = Vector3.zero;
            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            RoleModel.PlayUIShow(null, true);
        }
     }

    /// <summary>
    /// Disposes the model and clears the reference, so a second call does nothing.
    /// </summary>
    public void destoryModel()
    {
        if (RoleModel != null)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
    }

    #endregion


}
}
