/*
 * A character equipment panel that shows the player's name, level, VIP badge, experience bar and
 * fight point. It also shows thirteen equipment slots filled from RoleMode's current equipment
 * set, and two press-and-hold tips listing flower-charm and lover-intimacy attribute bonuses. Init
 * looks up the child widgets and wires the slots and buttons. HandleAfterOpenView reads the parent
 * and OpenMode stored by setParent, attaches and positions the panel, then refreshes text and
 * slots. While handlers are registered, RoleMode data updates re-run ShowText or UpdateEquipInfo
 * depending on the update code.
 */
namespace Com.Game.Module.Role.Equip
{
    using Assets.Scripts.com.game.module.Flower;
    using Assets.Scripts.com.game.module.Love;
    using Assets.Scripts.com.game.module.Role.Fame;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.effect;
    using com.game.module.fight.arpg;
    using com.game.module.fight.vo;
    using Com.Game.Module.Friend;
    using com.game.module.Mail;
    using com.game.module.Role;
    using com.game.module.Role.Tips;
    using com.game.module.RoleReborn;
    using com.game.module.test;
    using com.game.module.Tips;
    using com.game.Public.UICommon;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.Friend;
    using Com.Game.Module.Tips;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Panel view that owns the slot containers in equipList and the optional role model, and
    /// disposes the model when it closes.
    /// </summary>
    public class EquipList : BaseView<EquipList>
    {
        private GameObject hhhd_btn1;
        private GameObject hhhd_btn2;
        private GameObject hhhd_btn3;
        private GameObject hhhd_btn4;
        private GameObject hhhd_btn5;
        /// <summary>
        /// Serves two purposes: it is the number of slot children looked up (1 to 13), and the
        /// equipment position whose slot stays enabled when the slots are reset.
        /// </summary>
        private const int MarryRingItemPos = 13;
        private SpinWithMouse modelSpin;
        private UILabel lab_rname;
        private UILabel labLvl;
        private UILabel zhanLi;
        private UILabel lab_jy;
        private UISlider sld_jy;
        private UISprite spVip;
        /// <summary>
        /// Chosen through setParent; it decides placement and depth on open, and whether clicking a
        /// slot opens a tip.
        /// </summary>
        private OpenMode _openMode;
        public Transform parent;
        public RoleDisplay RoleModel;
        /// <summary>
        /// Holds the slot containers in child-name order, so the child named "i" sits at index i -
        /// 1, which is how EquipVoPos2Index results are used to look them up.
        /// </summary>
        private List<ItemContainer> equipList = new List<ItemContainer>();
        /// <summary>
        /// Re-applied at the end of every UpdateEquipInfo, so a selection survives a slot refresh
        /// until something replaces it.
        /// </summary>
        public ItemContainer currentSelectedItem;
        /// <summary>
        /// When set, the next open destroys roleBust once and then clears the flag.
        /// </summary>
        public bool ReLoginTag;
        public static event AlchemyEquipNotification AlchemyEquipSelected;
        /// <summary>
        /// Raised with a null argument after every slot refresh in UpdateEquipInfo.
        /// </summary>
        public static event UIWidgetContainer.VoidDelegate EquipListLoadFinished;
        private bool _firstLoadEquipments = true;
        /// <summary>
        /// Parent transform for the 3D role model in SetModel; it is the same node that carries
        /// modelSpin.
        /// </summary>
        private GameObject roleMode;
        private GameObject roleBust;
        public Button btn1;
        public Button btn2;
        public Button btn3;
        public Button btn4;
        public Button btn5;
        private GameObject flowerTips;
        private UILabel txtFlowerAttrList;
        private UILabel txtFlowerAttrTotal;
        private UILabel txtFlowerCharm;
        private GameObject loveTips;
        private UILabel txtLoverName;
        private UILabel txtLoveAttrTotal;
        private UILabel txtIntimate;
        private UILabel txtLoveAttrList;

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

        /// <summary>
        /// Returning true marks the view to be destroyed rather than kept, which is when Destroy
        /// also drops roleBust.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Both tip panels start hidden and are only shown while their button is held. The slot
        /// list is built before the buttons are looked up, so the slots are reset before any button
        /// is wired.
        /// </summary>
        protected override void Init()
        {
            this.flowerTips = base.FindChild("flowerTips");
            this.txtFlowerAttrList = base.FindInChild<UILabel>("flowerTips/txt/attrList");
            this.txtFlowerAttrTotal = base.FindInChild<UILabel>("flowerTips/txt/totalAttr");
            this.txtFlowerCharm = base.FindInChild<UILabel>("flowerTips/txt/curCharm");
            this.flowerTips.SetActive(false);
            this.loveTips = base.FindChild("loveTips");
            this.txtLoverName = base.FindInChild<UILabel>("loveTips/txt/loverName");
            this.txtLoveAttrTotal = base.FindInChild<UILabel>("loveTips/txt/totalAttr");
            this.txtIntimate = base.FindInChild<UILabel>("loveTips/txt/loveValue");
            this.txtLoveAttrList = base.FindInChild<UILabel>("loveTips/txt/attrList");
            this.loveTips.SetActive(false);
            this.zhanLi = base.FindInChild<UILabel>("Background/zl");
            NGUITools.SetActive(this.zhanLi, false);
            this.lab_rname = base.FindInChild<UILabel>("Background/rname");
            this.labLvl = base.FindInChild<UILabel>("Background/lvl");
            this.sld_jy = base.FindInChild<UISlider>("Background/sld_jy");
            this.lab_jy = base.FindInChild<UILabel>("Background/sld_jy/label");
            this.spVip = base.FindInChild<UISprite>("Background/vip");
            this.roleMode = base.FindChild("Background/modelContianer");
            this.modelSpin = base.FindInChild<SpinWithMouse>("Background/modelContianer");
            this.GetLeftItemList();
            this.btn5 = base.FindInChild<Button>("Background/btns/btn_5");
            // Each button's "tips" child is a badge hidden here; only btn1's badge is driven
            // afterwards, by Update.
            this.hhhd_btn5 = this.btn5.FindChild("tips");
            this.hhhd_btn5.SetActive(false);
            this.btn4 = base.FindInChild<Button>("Background/btns/btn_4");
            this.hhhd_btn4 = this.btn4.FindChild("tips");
            this.hhhd_btn4.SetActive(false);
            this.btn2 = base.FindInChild<Button>("Background/btns/btn_2");
            this.hhhd_btn2 = this.btn2.FindChild("tips");
            this.hhhd_btn2.SetActive(false);
            this.btn3 = base.FindInChild<Button>("Background/btns/btn_3");
            this.hhhd_btn3 = this.btn3.FindChild("tips");
            this.hhhd_btn3.SetActive(false);
            this.btn1 = base.FindInChild<Button>("Background/btns/btn_1");
            this.hhhd_btn1 = this.btn1.FindChild("tips");
            this.hhhd_btn1.SetActive(false);
            // onPress fires with true on press and false on release, so the love and flower tips
            // show only while the button is held.
            this.btn5.onPress = new UIWidgetContainer.BoolDelegate(this.onLovePress);
            this.btn4.onPress = new UIWidgetContainer.BoolDelegate(this.onFlowerPress);
            this.btn3.onClick = go => Singleton<GotoTips_RefineView>.Instance.OpenView();
            this.btn2.onClick = go => Singleton<GotoTips_StrengView>.Instance.OpenView();
            this.btn1.onClick = go => Singleton<GotoTips_FameView>.Instance.OpenView();
            // In this configuration only btn3, the refine shortcut, stays visible.
            if (GameConfig.IS_BANSHU)
            {
                this.btn1.SetActive(false);
                this.btn2.SetActive(false);
                this.btn4.SetActive(false);
                this.btn5.SetActive(false);
            }
        }

        /// <summary>
        /// The tip is moved to the TopUI layer before it is filled, and it is rebuilt on every
        /// press so it reflects current intimacy.
        /// </summary>
        private void onLovePress(GameObject go, bool state)
        {
            this.loveTips.SetActive(state);
            if (state)
            {
                NGUITools.SetLayer(this.loveTips, LayerMask.NameToLayer("TopUI"));
                this.updateLoveTips();
            }
        }

        private void onFlowerPress(GameObject go, bool state)
        {
            this.flowerTips.SetActive(state);
            if (state)
            {
                // The tip is rebuilt from FlowerMode's current charm on every press.
                this.showFlowerTips(Singleton<FlowerMode>.Instance.MyCharm);
            }
        }

        /// <summary>
        /// Walks every flower target row in dictionary order. Rows whose charm threshold is met get
        /// a green line and become targetVo, and unmet rows get a grey line with their threshold.
        /// The total line uses att_sum of the last met row seen. Example: charm 150 with rows at
        /// 100 and 200 gives one green and one grey line, and the total comes from the 100 row.
        /// </summary>
        private void showFlowerTips(uint curCharm)
        {
            NGUITools.SetLayer(this.flowerTips, LayerMask.NameToLayer("TopUI"));
            Dictionary<uint, object> dicByType = BaseDataMgr.instance.GetDicByType<SysFlowerTargetVo>();
            SysFlowerTargetVo targetVo = null;
            string text = string.Empty;
            using (Dictionary<uint, object>.ValueCollection.Enumerator enumerator = dicByType.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SysFlowerTargetVo current = (SysFlowerTargetVo) enumerator.Current;
                    if (curCharm >= current.charm)
                    {
                        targetVo = current;
                    }
                    // att is parsed into integers where index 0 is the attribute id passed to
                    // GetRoleAttr and index 1 is its value, so each row needs at least two
                    // numbers.
                    int[] stringToInt = StringUtils.GetStringToInt(current.att);
                    if (curCharm >= current.charm)
                    {
                        text = text + string.Format("[09C600]{0}[-]", string.Format(LanguageManager.GetWord("EquipList_100"), VoUtils.GetRoleAttr(stringToInt[0]), stringToInt[1]));
                    }
                    else
                    {
                        text = text + string.Format("[7c7c7c]{0}[-]", string.Format(LanguageManager.GetWord("EquipList_200"), VoUtils.GetRoleAttr(stringToInt[0]), stringToInt[1], current.charm));
                    }
                }
            }
            this.txtFlowerAttrList.text = text;
            this.txtFlowerCharm.text = LanguageManager.GetWord("EquipList_300") + string.Format("[09C600]{0}[-]", curCharm);
            // No threshold was met, for example charm 0 with every threshold above zero, so a
            // fixed message replaces the total.
            if (targetVo == null)
            {
                text = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("EquipList_400"));
            }
            else
            {
                int[] numArray2 = StringUtils.GetStringToInt(targetVo.att_sum);
                text = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("EquipList_500"), VoUtils.GetRoleAttr(numArray2[0]), numArray2[1]));
            }
            this.txtFlowerAttrTotal.text = text;
        }

        /// <summary>
        /// Intimacy stays 0 when the player has no lover name, or when the lover id is not found
        /// among friends. Every intimacy row then shows grey unless some row's threshold is 0.
        /// </summary>
        private void updateLoveTips()
        {
            bool flag = !string.IsNullOrEmpty(MeVo.instance.loveName);
            string text = LanguageManager.GetWord("RoleView_600");
            uint intimate = 0;
            if (flag)
            {
                // The label combines the lover's name in purple, a joining word, and the
                // relationship title for MeVo's loveState.
                text = ColorUtils.GetColorText("[dc36ff]", MeVo.instance.loveName) + LanguageManager.GetWord("RoleView_700") + Singleton<LoveMode>.Instance.GetLoveCallName(MeVo.instance.loveState);
                PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
                if (info != null)
                {
                    intimate = info.intimate;
                }
            }
            this.txtLoverName.text = text;
            Dictionary<uint, object> dicByType = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();
            SysIntimateTargetVo targetVo = null;
            string attrStr = string.Empty;
            using (Dictionary<uint, object>.ValueCollection.Enumerator enumerator = dicByType.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SysIntimateTargetVo current = (SysIntimateTargetVo)enumerator.Current;
                    int[] stringToInt = StringUtils.GetStringToInt(current.att);
                    // Same rule as the flower tip: met rows turn green and the last met row in
                    // enumeration order supplies the total. Example: intimacy 500 with rows at 100
                    // and 1000 makes only the 100 row green.
                    if (intimate >= current.intimate)
                    {
                        targetVo = current;
                        attrStr = attrStr + ColorUtils.GetColorText("[09C600]", string.Format(LanguageManager.GetWord("RoleView_800"), VoUtils.GetRoleAttr(stringToInt[0]), stringToInt[1]));
                    }
                    else
                    {
                        attrStr = attrStr + ColorUtils.GetColorText("[7c7c7c]", string.Format(LanguageManager.GetWord("RoleView_900"), VoUtils.GetRoleAttr(stringToInt[0]), stringToInt[1], current.intimate));
                    }
                }
            }
            this.txtLoveAttrList.text = attrStr;
            this.txtIntimate.text = string.Format(LanguageManager.GetWord("RoleView_1000"), ColorUtils.GetColorText("[09C600]", intimate.ToString()));
            if (targetVo == null)
            {
                attrStr = ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("RoleView_1100"));
            }
            else
            {
                int[] stringToInt = StringUtils.GetStringToInt(targetVo.att_sum);
                // The colour markup wraps the localized pattern first, and its placeholders are
                // filled afterwards with the attribute name and value.
                attrStr = string.Format(ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("RoleView_1200")), VoUtils.GetRoleAttr(stringToInt[0]), stringToInt[1]);
            }
            this.txtLoveAttrTotal.text = attrStr;
        }

        /// <summary>
        /// Runs every frame and only mirrors FameModel.ShowTips onto btn1's badge.
        /// </summary>
        public override void Update()
        {
            this.hhhd_btn1.SetActive(Singleton<FameModel>.Instance.ShowTips);
        }

        /// <summary>
        /// The Unity object truth test skips roleBust when it is missing or already destroyed.
        /// Nulling the field makes repeated calls do nothing.
        /// </summary>
        public void DestroyRole()
        {
            if (this.roleBust)
            {
                UnityEngine.Object.Destroy(this.roleBust);
                this.roleBust = null;
            }
        }

        /// <summary>
        /// The base teardown runs first, then the role object is released.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            this.DestroyRole();
        }

        /// <summary>
        /// Stores the host transform and mode that HandleAfterOpenView uses, so both should be set
        /// before the view opens.
        /// </summary>
        public void setParent(Transform transform, OpenMode openMode)
        {
            this.parent = transform;
            this._openMode = openMode;
        }

        public OpenMode GetOpenMode()
        {
            return this._openMode;
        }

        /// <summary>
        /// Register and Cancel each build a new delegate for the same instance method; delegate
        /// equality compares target and method, so the removal matches the earlier addition.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateInfoHander);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateInfoHander);
        }

        /// <summary>
        /// Attribute and level-up codes refresh the text only, and the equipment code rebuilds the
        /// slots; other codes are ignored.
        /// </summary>
        private void UpdateInfoHander(object sender, int code)
        {
            if ((code == Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR) || (code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO))
            {
                this.ShowText();
            }
            if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
            {
                this.UpdateEquipInfo();
            }
        }

        /// <summary>
        /// Copies MeVo fields into the labels. The bar is exp divided by expFull as floats; for
        /// example 300 of 1200 gives 0.25 and the label "300/1200".
        /// </summary>
        public void ShowText()
        {
            this.spVip.spriteName = UIUtils.GetVipSpriteName(MeVo.instance.vip);
            this.zhanLi.text = MeVo.instance.FightPoint.ToString();
            // The level text is the reborn-and-level string from RoleRebornMode followed by a
            // localized suffix.
            this.labLvl.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv() + LanguageManager.GetWord("EquipList_1200");
            this.lab_rname.text = MeVo.instance.Name;
            this.sld_jy.value = ((float) MeVo.instance.exp) / ((float) MeVo.instance.expFull);
            object[] objArray1 = new object[] { MeVo.instance.exp.ToString(), "/", MeVo.instance.expFull.ToString() };
            this.lab_jy.text = string.Concat(objArray1);
        }

        /// <summary>
        /// SetLove runs first, then the panel is reparented under the host and placed by mode. In
        /// each mode the panel depth is set one above the host view's panel so it draws on top, and
        /// only RoleViewMode also resets the scale.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.SetLove();
            base.transform.parent = this.parent;
            if (this._openMode == OpenMode.RoleViewMode)
            {
                base.transform.localPosition = new Vector3(-418f, 27f, 0f);
                base.gameObject.GetComponent<UIPanel>().depth = Singleton<RoleView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
                base.transform.localScale = Vector3.one;
            }
            else if (this._openMode == OpenMode.BagMode)
            {
                base.transform.localPosition = new Vector3(-195f, 28f, 0f);
                base.gameObject.GetComponent<UIPanel>().depth = Singleton<GoodsView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }
            // Clearing the selection before UpdateEquipInfo means that method re-applies null, so
            // no slot is highlighted just after opening.
            this.SetSelectItem(null);
            this.ShowText();
            this.UpdateEquipInfo();
            if (this.ReLoginTag)
            {
                this.DestroyRole();
                this.ReLoginTag = false;
            }
            // In this function mode the VIP badge is hidden after ShowText has set it.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(this.spVip, false);
            }
            this.loadRoleMode();
        }

        /// <summary>
        /// The heart button uses the filled sprite when a lover name exists and the "_1" sprite
        /// otherwise.
        /// </summary>
        private void SetLove()
        {
            this.btn5.FindInChild<UISprite>("background").spriteName = !string.IsNullOrEmpty(MeVo.instance.loveName) ? "xinxing" : "xinxing_1";
        }

        /// <summary>
        /// If the role view is still active in the hierarchy, the role property view is told to
        /// show its equipment list again.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            if ((Singleton<RoleView>.Instance.gameObject != null) && Singleton<RoleView>.Instance.gameObject.activeInHierarchy)
            {
                Singleton<RolePropView>.Instance.showRolePropEquipList();
            }
        }

        /// <summary>
        /// The role model is disposed before the base close runs.
        /// </summary>
        public override void CloseView()
        {
            this.destoryModel();
            base.CloseView();
        }

        /// <summary>
        /// Resets every slot. It disables each slot except the one whose name maps to
        /// MarryRingItemPos, clears its goods, tint and refine marker, and hides the arrow on the
        /// first ten slots. Slot names must parse as integers, which GetLeftItemList ensures by
        /// using the children "1" to "13".
        /// </summary>
        private void InitDefalutEquipItem()
        {
            int num = 1;
            foreach (ItemContainer container in this.equipList)
            {
                int num2 = int.Parse(container.name);
                container.isEnabled = false;
                if (GoodsConst.EquipIndex2VoPos(num2 - 1) == MarryRingItemPos)
                {
                    container.isEnabled = true;
                }
                container.background.color = Color.white;
                container.Clear();
                container.FindChild("refine").SetActive(false);
                // The arrow tween is created only when none is attached yet: it moves 10 units up
                // over 0.5 s, ping-pong with ease-in-out, and the arrow is then hidden so later
                // code can show it already animating.
                if (num <= 10)
                {
                    UISprite sprInChild = NGUITools.FindInChild<UISprite>(container.gameObject, "jiantou");
                    TweenPosition component = sprInChild.GetComponent<TweenPosition>();
                    if (component == null)
                    {
                        component = TweenPosition.Begin(sprInChild.gameObject, 0.5f, new Vector3(sprInChild.transform.localPosition.x, sprInChild.transform.localPosition.y + 10f));
                        component.method = UITweener.Method.EaseInOut;
                        component.style = UITweener.Style.PingPong;
                    }
                    NGUITools.SetActive(sprInChild, false);
                }
                num++;
            }
        }

        /// <summary>
        /// Clears the list before adding so repeated calls do not duplicate slots. It adds an
        /// ItemContainer to each child if missing, hooks clicks and highlight sprites, then resets
        /// all slots.
        /// </summary>
        private void GetLeftItemList()
        {
            this.equipList.Clear();
            for (int i = 1; i <= MarryRingItemPos; i++)
            {
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("Background/left/" + i)).initContainer();
                container.onClick = new UIWidgetContainer.VoidDelegate(this.onEquipClicked);
                container.highLight = base.FindInChild<UISprite>("Background/left/" + i + "/hightlight");
                this.equipList.Add(container);
            }
            this.InitDefalutEquipItem();
        }

        /// <summary>
        /// Only slots holding goods become selected. The equipment tip opens only when GoodsInfo
        /// exists, while the medal branch checks GoodsId alone.
        /// </summary>
        private void onEquipClicked(GameObject go)
        {
            ItemContainer component = go.GetComponent<ItemContainer>();
            if (component.GoodsInfo != null)
            {
                this.SetSelectItem(component);
            }
            if ((this._openMode == OpenMode.RoleViewMode) || (this._openMode == OpenMode.BagMode))
            {
                if ((component.GoodsInfo != null) && GoodsConst.IsEquip(component.GoodsId))
                {
                    Singleton<EquiptTipsView>.Instance.OpenViewByVo(component.GoodsInfo, EquiptTipsState.EquipListShow, PopupRule.A_AutoRule, go, 0L, false, null);
                }
                else if (GoodsConst.IsMedal(component.GoodsId))
                {
                    // The medal tip is placed at the clicked slot's world x and y.
                    Singleton<MedalTips>.Instance.openViewByID(component.GoodsId, default(PopupRule), go.transform.position.x, go.transform.position.y, true, 0);
                }
            }
        }

        /// <summary>
        /// Passing null turns every highlight off; otherwise exactly the matching container is
        /// highlighted.
        /// </summary>
        public void SetSelectItem(ItemContainer selectItem)
        {
            this.currentSelectedItem = selectItem;
            foreach (ItemContainer container in this.equipList)
            {
                if (container == selectItem)
                {
                    NGUITools.SetActive(container.highLight, true);
                }
                else
                {
                    NGUITools.SetActive(container.highLight, false);
                }
            }
        }

        /// <summary>
        /// Sums the first equip entry's fightPoint for worn goods whose equipment position is below
        /// 11. Example: items at positions 1, 5 and 12 worth 100, 200 and 50 give 300.
        /// </summary>
        public double getEquipmentsTotalPower()
        {
            double num = 0.0;
            foreach (PGoods data in Singleton<RoleMode>.Instance.equipList)
            {
                if (BaseDataMgr.instance.getEquipVo(data.goodsId).pos < 11)
                {
                    num += data.equip[0].fightPoint;
                }
            }
            return num;
        }

        /// <summary>
        /// Resets all slots, then fills the slot for each item of equipment set 0, skipping goods
        /// with no equipment row and rows of type 4. Afterwards it fills the medal slot, raises
        /// EquipListLoadFinished and restores the highlight.
        /// </summary>
        private void UpdateEquipInfo()
        {
            this.InitDefalutEquipItem();
            List<PGoods> list = Singleton<RoleMode>.Instance.GetCurEquipSetList(0);
            List<PEquipPos> equipPos = Singleton<RoleMode>.Instance.equipPos;
            using (List<PGoods>.Enumerator enumerator = list.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PGoods temp = enumerator.Current;
                    SysEquipVo dataById = BaseDataMgr.instance.GetDataById<SysEquipVo>(temp.goodsId);
                    if (dataById != null)
                    {
                        if (dataById.type == 4)
                        {
                            continue;
                        }
                        // The refine record is matched by equipment position; it can be absent,
                        // which hides the refine count and is passed on to setEquipEffect.
                        PEquipPos pEquipPos = equipPos.Find(e => e.pos == dataById.pos);
                        ItemContainer container = this.equipList[GoodsConst.EquipVoPos2Index(dataById.pos)];
                        container.setTipsActive(false);
                        container.setGoods(temp.goodsId, temp.id, true, 0);
                        container.SetBind(temp.bind);
                        if (GoodsConst.IsEquip(temp.goodsId))
                        {
                            container.SetElement(temp.equip[0].elemType);
                        }
                        container.updateGoodsSprite(true);
                        // The icon and quality frame get fixed depths 1003 and 1004 so the frame
                        // draws above the icon, and the frame is sized to 70 by 70.
                        container.FindInChild<UISprite>("icon").depth = 0x3eb;
                        UISprite sprInChild = container.FindInChild<UISprite>("pzk");
                        sprInChild.depth = 0x3ec;
                        sprInChild.SetDimensions(70, 70);
                        // A refine level above zero shows as "×" followed by the level, for
                        // example "×3".
                        if ((pEquipPos != null) && (pEquipPos.refine > 0))
                        {
                            container.FindChild("refine").SetActive(true);
                            container.FindInChild<UILabel>("refine").text = "×" + pEquipPos.refine.ToString();
                        }
                        else
                        {
                            container.FindChild("refine").SetActive(false);
                        }
                        container.labelTrans.gameObject.SetActive(false);
                        container.isEnabled = true;
                        // Broken items keep their mask colour; others are reset to white.
                        if (!container.IsBroken)
                        {
                            container.setMaskColor(Color.white);
                        }
                        container.setEquipEffect(pEquipPos);
                        container.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(dataById.color);
                    }
                }
            }
            // The medal slot index comes from EquipVoPos2Index of this position. It is filled only
            // when the index is valid and inside the list and the player has a medal id above
            // zero.
            int num = GoodsConst.EquipVoPos2Index(0x63);
            if ((this.equipList.Count > num) && ((num != -1) && (MeVo.instance.medalID > 0)))
            {
                ItemContainer container2 = this.equipList[num];
                SysMedal medal = BaseDataMgr.instance.GetDataById<SysMedal>(MeVo.instance.medalID);
                container2.setTipsActive(false);
                container2.setGoods(MeVo.instance.medalID, 0, true, 0);
                // The medal's star value is shown as the item count, with the number label moved
                // and recoloured.
                container2.setItemCount((uint) medal.star, false, true);
                container2.SetBind(0);
                container2.SetTipsStyle(1);
                container2.updateGoodsSprite(true);
                container2.labelNumber.transform.localPosition = new Vector3(21f, -5f, 0f);
                container2.labelNumber.effectColor = new Color(0.757f, 0.353f, 0.039f);
                container2.isEnabled = true;
            }
            if (EquipListLoadFinished != null)
            {
                EquipListLoadFinished(null);
            }
            // Re-applies the previous selection, since the reset at the top does not touch
            // highlights.
            this.SetSelectItem(this.currentSelectedItem);
        }

        /// <summary>
        /// Hides the three job-specific role nodes, then shows the one whose suffix equals MeVo's
        /// job.
        /// </summary>
        private void loadRoleMode()
        {
            base.FindChild("Background/role_1").SetActive(false);
            base.FindChild("Background/role_2").SetActive(false);
            base.FindChild("Background/role_3").SetActive(false);
            base.FindChild("Background/role_" + MeVo.instance.job).SetActive(true);
        }

        /// <summary>
        /// Does nothing if the view has already closed by the time the model finishes loading;
        /// otherwise the spin control targets the model and SetModel places it.
        /// </summary>
        private void LoadRoleCallBack(GameObject go)
        {
            if (base.IsOpened)
            {
                this.modelSpin.target = this.RoleModel.GoBase.transform;
                this.modelSpin.speed = 3f;
                this.SetModel();
            }
        }

        /// <summary>
        /// Parents the model base under the model container, moves it to the "Mode" layer and plays
        /// the UI pose. It turns the model 180 degrees about Y, disables the cloth collider and
        /// zeroes the local position after reparenting.
        /// </summary>
        private void SetModel()
        {
            if ((this.RoleModel != null) && (this.RoleModel.GoBase != null))
            {
                this.RoleModel.GoBase.transform.parent = this.roleMode.transform;
                NGUITools.SetLayer(this.RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                NGUITools.SetActive(this.RoleModel.GoBase, true);
                this.RoleModel.PlayUIShow(null, true);
                this.RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                this.RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                this.RoleModel.GoBase.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Disposes the model and nulls the field so a second close does not dispose it again.
        /// </summary>
        public void destoryModel()
        {
            if (this.RoleModel != null)
            {
                this.RoleModel.Dispose();
                this.RoleModel = null;
            }
        }

        /// <summary>
        /// Where the panel is hosted; this sets its position and which host panel its depth is
        /// based on.
        /// </summary>
        public enum OpenMode
        {
            RoleViewMode,
            BagMode
        }
    }
}
