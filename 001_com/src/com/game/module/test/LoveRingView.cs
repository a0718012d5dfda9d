/*
 * Shows the player's owned rings and then the configured rings they do not own in one grid, with
 * the selected ring's attributes, strengthening progress and material count on the right. Init
 * binds the widgets and loads every SysRingVo. RegisterUpdateHandler routes notifications from the
 * ring, goods and equipment models into Handle, which tells them apart by sender and code.
 * Clicking a row's toggle sets the three current-selection fields together, then refreshes the
 * right panel and the buttons. Auto training is a loop: AutoTrainOnClick sends a strengthen
 * request, and each code 2 notification calls it again until the ring is full, materials run out
 * or the player presses stop.
 */
namespace com.game.module.test
{
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.Public.Confirm;
    using com.game.Public.Rules;
    using com.game.Public.UICommon;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.Equip;
    using Com.Game.Module.Role;

    [Hotfix(HotfixFlag.Stateless)]
    public class LoveRingView : BaseView<LoveRingView>
    {
        /// <summary>
        /// Parent of the rows. Each child's name is its row index as a string, and UpdateRingInfo
        /// looks rows up by that name.
        /// </summary>
        private UIGrid grid;
        private Button btn_rule;
        private Button btn_train;
        private Button btn_autoTrain;
        private Button btn_use;
        private Button btn_stop;
        private Button btn_get;
        private UISlider sli_base;
        private UISlider sli_special;
        private UILabel lab_base;
        private UILabel lab_special;
        private UILabel lab_num;
        private UILabel lab_name;
        private UILabel lab_max;
        private UIToggle tog_autoBuy;
        private UISprite spr_ring;
        private UISprite spr_item;
        /// <summary>
        /// Row "0" of the grid. It is the template cloned for new rows and also the row that
        /// HandleAfterOpenView selects first.
        /// </summary>
        private GameObject item;
        /// <summary>
        /// Every configured ring, including ones the player does not own. Used to build the locked
        /// rows.
        /// </summary>
        private List<SysRingVo> ringList;
        /// <summary>
        /// This field, currentPGoods and currentRingVo are set together by a row toggle.
        /// currentPGoods is null when a locked, unowned ring is selected.
        /// </summary>
        private SysEquipVo currentEquipVo;
        private PCustomDataType.PGoods currentPGoods;
        private SysRingVo currentRingVo;
        /// <summary>
        /// True while the auto-train loop runs. Handle only continues the loop on code 2 while this
        /// is set.
        /// </summary>
        private bool autoTrain;
        private uint add;
        private static UIWidgetContainer.VoidDelegate fmb;

        public override void CancelUpdateHandler()
        {
            // Removes the same Handle method from all three models that RegisterUpdateHandler
            // subscribed it to. Removal matches delegates by target and method, so new delegate
            // instances work here.
            Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingMode>.Instance.dataUpdated -= new DataUpateHandler(this.Handle);
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.Handle);
            Singleton<Equip1Mode>.Instance.dataUpdated -= new DataUpateHandler(this.Handle);
        }

        /// <summary>
        /// Builds a label with the base attribute in the view's two colours, joined by a full-width
        /// colon, then a green "+" and the strengthened bonus as a plain number. The third and
        /// fourth arguments describe the bonus.
        /// </summary>
        private string GetText(uint pro, uint value, uint strPro, uint strValue)
        {
            return (VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst) pro, (ulong) value, true, true, false, "：", "[9d7354]{0}[-]", "[5b3818]{0}[-]", false) + "[09C600]+" + VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst) strPro, (ulong) strValue, false, false, false, "：", string.Empty, string.Empty, false));
        }

        /// <summary>
        /// The single listener for three models. The sender picks the branch and the code picks the
        /// event within it.
        /// </summary>
        private void Handle(object sender, int code)
        {
            if (sender == Singleton<Equip1Mode>.Instance)
            {
                if (code == Singleton<Equip1Mode>.Instance.UPDATE_EQUIP_SUCC)
                {
                    // The equip button stores the ring in MarryRingMode before sending the
                    // request. That stored ring is read back here because the list is about to be
                    // rebuilt.
                    this.currentPGoods = Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingMode>.Instance.currentPGoods;
                    this.UpdateRingInfo();
                    this.UpdateRightInfo();
                    // Selects the first row. Its toggle callback then sets the current fields and
                    // refreshes the right panel.
                    this.grid.transform.GetChild(0).GetComponent<UIToggle>().value = true;
                }
            }
            else if (sender == Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingMode>.Instance)
            {
                // Code 2 from the ring model continues the auto-train loop. A manual train leaves
                // autoTrain false, so the loop stops there.
                if (code == 2)
                {
                    if (this.autoTrain)
                    {
                        this.AutoTrainOnClick(null);
                    }
                }
                else if (((code == 1) && ((this.currentPGoods != null) && (Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingMode>.Instance.currentTrain.id == this.currentPGoods.id))) && Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingMode>.Instance.isTrain)
                {
                    Debug.Log(1);
                    // Only acts when the trained ring is the one being shown and the model's
                    // isTrain flag is set. Clearing the flag stops a second code 1 from refreshing
                    // again.
                    this.currentPGoods = Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingMode>.Instance.currentTrain;
                    Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingMode>.Instance.isTrain = false;
                    this.UpdateRingInfo();
                    this.UpdateRightInfo();
                }
            }
            else if ((sender == Singleton<GoodsMode>.Instance) && (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS))
            {
                // Shows owned/required material as "have/need", using cost[0] as the item id and
                // cost[1] as the count. The text is green when enough is held and red otherwise,
                // as in UpdateRightInfo.
                this.lab_num.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.currentRingVo.cost[0], -1).ToString() + "/" + this.currentRingVo.cost[1].ToString();
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.currentRingVo.cost[0], -1) >= this.currentRingVo.cost[1])
                {
                    this.lab_num.color = ColorConst.Color1_color;
                }
                else
                {
                    this.lab_num.color = ColorConst.red;
                }
            }
        }

        /// <summary>
        /// Order matters here. UpdateRingInfo must run first so row "0" has its toggle callback
        /// before it is switched on. Switching it on sets the selection that UpdateButton reads.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.UpdateRingInfo();
            this.item.GetComponent<UIToggle>().value = true;
            this.UpdateButton();
        }

        /// <summary>
        /// Clears autoTrain, so a code 2 notification that arrives after closing does not send
        /// another strengthen request.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            this.OnStopClick(null);
        }

        /// <summary>
        /// Finds every widget by its path under the view and wires the buttons. The ring config
        /// list is read once here.
        /// </summary>
        protected override void Init()
        {
            this.item = base.FindChild("left/list/grid/0");
            this.grid = base.FindInChild<UIGrid>("left/list/grid");
            this.btn_train = base.FindInChild<Button>("btn_train");
            this.btn_train.onClick = new UIWidgetContainer.VoidDelegate(this.TrainOnClick);
            this.btn_autoTrain = base.FindInChild<Button>("btn_auto");
            this.btn_autoTrain.onClick = new UIWidgetContainer.VoidDelegate(this.AutoTrainOnClick);
            this.btn_rule = base.FindInChild<Button>("btn_rule");
            this.btn_rule.onClick = delegate (GameObject o) {
                // Opens the rules window keyed by this view's panelID.
                RulesView.instance.ShowWindow(this.panelID, (com.game.Public.Rules.ClosedCallback) null);
            };
            this.btn_use = base.FindInChild<Button>("btn_adorn");
            this.btn_use.onClick = delegate (GameObject o) {
                // Sends the equip request for the selected owned ring. The ring is kept in
                // MarryRingMode so Handle can restore the selection when UPDATE_EQUIP_SUCC
                // arrives.
                Singleton<Com.Game.Module.Equip.Equip1Control>.Instance.requestTakeOnEquip(this.currentPGoods.id, 10, 1);
                Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingMode>.Instance.currentPGoods = this.currentPGoods;
            };
            this.btn_stop = base.FindInChild<Button>("btn_stop");
            this.btn_stop.onClick = new UIWidgetContainer.VoidDelegate(this.OnStopClick);
            this.btn_get = base.FindInChild<Button>("btn_get");
            this.btn_get.onClick = delegate (GameObject o) {
                // Opens the "how to get" guide for the selected ring's own id. The button is shown
                // when no owned ring is selected.
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(this.currentRingVo.id);
            };
            this.sli_base = base.FindInChild<UISlider>("basePro/slider");
            this.sli_special = base.FindInChild<UISlider>("specialPro/slider");
            this.lab_base = base.FindInChild<UILabel>("basePro/label");
            this.lab_special = base.FindInChild<UILabel>("specialPro/label");
            this.lab_num = base.FindInChild<UILabel>("item/itemNum");
            this.lab_name = base.FindInChild<UILabel>("name");
            this.lab_max = base.FindInChild<UILabel>("max");
            this.tog_autoBuy = base.FindInChild<UIToggle>("tog_auto");
            this.spr_ring = base.FindInChild<UISprite>("name/icon");
            this.spr_item = base.FindInChild<UISprite>("item");
            // Only SysRingVo rows are loaded. Equipment data is looked up per ring in
            // UpdateRingInfo.
            this.ringList = BaseDataMgr.instance.GetDataListByType<SysRingVo>();
        }

        /// <summary>
        /// Shared by the stop button, row selection, closing and auto-buy cancel. It ends auto
        /// training and puts the button set back into the idle layout.
        /// </summary>
        private void OnStopClick(GameObject obj)
        {
            this.autoTrain = false;
            this.UpdateButton();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingMode>.Instance.dataUpdated += new DataUpateHandler(this.Handle);
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.Handle);
            Singleton<Equip1Mode>.Instance.dataUpdated += new DataUpateHandler(this.Handle);
        }

        /// <summary>
        /// Finds the item's price in mall shop 5 and falls back to shop 1. It then shows a confirm
        /// dialog whose OK and cancel run the given callbacks.
        /// </summary>
        private void ShowAutoBuyView(uint itemId, string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null)
        {
            string name = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name;
            PCustomDataType.PLimitGoods pLimitgoods = Singleton<com.game.module.Mall.MallMode>.Instance.GetPLimitgoods(5, itemId);
            if (pLimitgoods == null)
            {
                pLimitgoods = Singleton<com.game.module.Mall.MallMode>.Instance.GetPLimitgoods(1, itemId);
            }
            // The text is chosen by whether the player holds any binding diamonds. The incoming
            // useBindDiamond value is replaced by this check.
            useBindDiamond = MeVo.instance.bindingDiamond != 0L;
            string text = null;
            if (useBindDiamond)
            {
                text = string.Format(LanguageManager.GetWord("MallMode_300"), name, pLimitgoods.price);
            }
            else
            {
                text = string.Format(LanguageManager.GetWord("MallMode_200"), name, pLimitgoods.price);
            }
            ConfirmMgr.Instance.ShowSelectOneAlert2(text, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /// <summary>
        /// A single train. It first cancels any auto training, then either spends held materials or
        /// handles a shortage.
        /// </summary>
        private void TrainOnClick(GameObject go)
        {
            this.autoTrain = false;
            // Example: with cost = [itemId, 5] and 3 held, 3 < 5, so the shortage branch runs.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.currentRingVo.cost[0], -1) < this.currentRingVo.cost[1])
            {
                if (this.tog_autoBuy.value)
                {
                    // With auto-buy ticked, the mall's buy dialog is shown. Confirming sends the
                    // strengthen request with 1 as its second argument, the value also used in the
                    // auto path.
                    Singleton<com.game.module.Mall.MallMode>.Instance.ShowAutoBuyView(this.currentRingVo.cost[0], "RingAdvanced", true, delegate {
                        Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingControl>.Instance.sendStrength(this.currentPGoods.id, 1, 0);
                    }, null);
                }
                else
                {
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(this.currentRingVo.cost[0]);
                }
            }
            else
            {
                // Enough material is held, so the request is sent with 0 as the second argument.
                Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingControl>.Instance.sendStrength(this.currentPGoods.id, 0, 0);
            }
        }

        /// <summary>
        /// Picks which buttons show from three things: whether the selection is at full strength,
        /// whether an owned ring is selected, and whether auto training is running.
        /// </summary>
        private void UpdateButton()
        {
            if (Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingMode>.Instance.CheckRingStrengthFull(this.currentPGoods, this.currentRingVo))
            {
                this.btn_stop.SetActive(false);
                this.btn_train.SetActive(false);
                this.btn_autoTrain.SetActive(false);
                NGUITools.SetActive(this.lab_max, true);
                // When full, only the max label remains visible, plus the get button if the
                // selected ring is not owned.
                this.btn_get.SetActive((this.currentPGoods == null) ? true : false);
            }
            else
            {
                // Stop replaces train and auto-train while the loop runs. All three stay hidden
                // for an unowned ring, which shows get instead.
                this.btn_stop.SetActive(this.autoTrain && (this.currentPGoods != null));
                this.btn_train.SetActive(!this.autoTrain && (this.currentPGoods != null));
                this.btn_autoTrain.SetActive(!this.autoTrain && (this.currentPGoods != null));
                this.btn_get.SetActive((this.currentPGoods == null) ? true : false);
                NGUITools.SetActive(this.lab_max, false);
            }
        }

        /// <summary>
        /// Fills the right panel from the three current-selection fields. currentEquipVo and
        /// currentRingVo must be set first, which the row toggles ensure.
        /// </summary>
        private void UpdateRightInfo()
        {
            this.spr_ring.SetItemIcon(this.currentEquipVo.icon);
            NGUITools.FindInChild<UISprite>(this.spr_ring.gameObject, ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(this.currentEquipVo.color);
            NGUITools.FindInChild<UISprite>(this.spr_ring.gameObject, ItemContainer.IC_EFFECT_BACKGROUND).spriteName = UIUtils.getItemFrameNameByColor2(this.currentEquipVo.color);
            // ColorStrings is indexed by color - 1, so equipment colours start at 1.
            this.lab_name.text = ColorUtils.ColorStrings[this.currentEquipVo.color - 1] + this.currentEquipVo.name;
            this.lab_num.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.currentRingVo.cost[0], -1).ToString() + "/" + this.currentRingVo.cost[1].ToString();
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.currentRingVo.cost[0], -1) >= this.currentRingVo.cost[1])
            {
                this.lab_num.color = ColorConst.Color1_color;
            }
            else
            {
                this.lab_num.color = ColorConst.red;
            }
            this.spr_item.SetItemIcon(this.currentRingVo.cost[0]);
            // Get is hidden first and shown again only in the unowned branch below.
            this.btn_get.SetActive(false);
            if (this.currentPGoods == null)
            {
                // An unowned ring shows empty bars and its base values from config with a "+"
                // separator. There is no strengthened amount to add.
                this.sli_base.value = 0f;
                this.sli_special.value = 0f;
                this.lab_base.text = VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst) this.currentRingVo.base_attr[0], (ulong) this.currentRingVo.base_attr[1], true, true, false, "+", "[9d7354]{0}[-]", "[5b3818]{0}[-]", false);
                this.lab_special.text = VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst) this.currentRingVo.special_attr[0], (ulong) this.currentRingVo.special_attr[1], true, true, false, "+", "[9d7354]{0}[-]", "[5b3818]{0}[-]", false);
                this.btn_use.SetActive(false);
                this.btn_get.SetActive(true);
            }
            else
            {
                // Progress is the strengthened amount over the range from base to cap in
                // base_attr. Example: base_attr [attr, 100, 300] with ringStrenAttr[0] = 50 gives
                // 50 / 200 = 0.25.
                this.sli_base.value = ((float) this.currentPGoods.equip[0].ringStrenAttr[0]) / (((float) this.currentRingVo.base_attr[2]) - ((float) this.currentRingVo.base_attr[1]));
                this.sli_special.value = ((float) this.currentPGoods.equip[0].ringStrenAttr[1]) / (((float) this.currentRingVo.special_attr[2]) - ((float) this.currentRingVo.special_attr[1]));
                this.lab_base.text = this.GetText(this.currentRingVo.base_attr[0], this.currentRingVo.base_attr[1], this.currentRingVo.base_attr[0], this.currentPGoods.equip[0].ringStrenAttr[0]);
                this.lab_special.text = this.GetText(this.currentRingVo.special_attr[0], this.currentRingVo.special_attr[1], this.currentRingVo.special_attr[0], this.currentPGoods.equip[0].ringStrenAttr[1]);
                // The equip button shows only when no equipped item in RoleMode has this ring's
                // goodsId.
                this.btn_use.SetActive(Singleton<RoleMode>.Instance.equipList.Find(i => i.goodsId == this.currentPGoods.goodsId) == null);
            }
        }

        /// <summary>
        /// Rebuilds the grid in two passes: owned rings first, then configured rings the player
        /// lacks, shown locked. Existing rows are reused by name and new ones are cloned from the
        /// template.
        /// </summary>
        private void UpdateRingInfo()
        {
            // Hides every row first, so rows beyond the current count stay hidden after the list
            // shrinks.
            foreach (Transform child in this.grid.transform)
            {
                child.gameObject.SetActive(false);
            }
            for (int i = 0; i < this.list.Count; i++)
            {
                // Owned rows are named 0 to list.Count - 1 and created from the template when
                // missing.
                GameObject gameObject = this.grid.FindChild(i.ToString());
                if (gameObject == null)
                {
                    gameObject = NGUITools.AddChild(this.grid.gameObject, this.item);
                    gameObject.name = i.ToString();
                }
                gameObject.SetActive(true);
                NGUITools.FindChild(gameObject, "lock").SetActive(false);
                // The owned ring's goodsId is the key into both the ring table and the equipment
                // table. A row whose config is missing stays visible but keeps its old contents
                // and callback.
                SysRingVo vo = BaseDataMgr.instance.GetDataById<SysRingVo>(this.list[i].goodsId);
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(this.list[i].goodsId);
                if ((vo != null) && (equipVo != null))
                {
                    PCustomDataType.PGoods pgoods = this.list[i];
                    NGUITools.FindInChild<UISprite>(gameObject, "icon").SetItemIcon(equipVo.icon);
                    // Row backgrounds alternate by index between two sprites.
                    NGUITools.FindInChild<UISprite>(gameObject, "background").spriteName = ((i % 2) == 0) ? "L_suk" : "L_suk1";
                    NGUITools.FindInChild<UILabel>(gameObject, "name").text = ColorUtils.ColorStrings[equipVo.color - 1] + equipVo.name;
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(gameObject, "use"), Singleton<RoleMode>.Instance.equipList.Find(j => j.goodsId == pgoods.goodsId) != null);
                    // Displays the config base value plus the ring's strengthened amount for that
                    // attribute.
                    NGUITools.FindInChild<UILabel>(gameObject, "base").text = "[9d7354]" + LanguageManager.GetWord("LoveRingView_100") + VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst) ((int) vo.base_attr[0]), (ulong) (vo.base_attr[1] + this.list[i].equip[0].ringStrenAttr[0]), true, true, false, "+", "[9d7354]{0}[-]", "[5b3818]{0}[-]", false);
                    // Special attribute id 0x11 is formatted through GetRoleAttr and GetAttrValue
                    // with mode 2. Every other id uses RoleAttrFormat.
                    if (vo.special_attr[0] == 0x11)
                    {
                        NGUITools.FindInChild<UILabel>(gameObject, "special").text = "[9d7354]" + LanguageManager.GetWord("LoveRingView_200") + "[9d7354]" + VoUtils.GetRoleAttr((int) vo.special_attr[0]) + "+[-][5b3818]" + VoUtils.GetAttrValue(vo.special_attr[0], 2, vo.special_attr[1] + this.list[i].equip[0].ringStrenAttr[1]);
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(gameObject, "special").text = "[9d7354]" + LanguageManager.GetWord("LoveRingView_200") + VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst) ((int) vo.special_attr[0]), (ulong) (vo.special_attr[1] + this.list[i].equip[0].ringStrenAttr[1]), true, true, false, "+", "[9d7354]{0}[-]", "[5b3818]{0}[-]", false);
                    }
                    NGUITools.FindInChild<UISprite>(gameObject, ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(equipVo.color);
                    NGUITools.FindInChild<UISprite>(gameObject, ItemContainer.IC_EFFECT_BACKGROUND).spriteName = UIUtils.getItemFrameNameByColor2(equipVo.color);
                    // The closure captures this row's equipVo, pgoods and vo. Switching the row on
                    // makes them the current selection and stops any auto training.
                    gameObject.GetComponent<UIToggle>().onStateChange = delegate (bool o) {
                        if (o)
                        {
                            this.currentEquipVo = equipVo;
                            this.currentPGoods = pgoods;
                            this.currentRingVo = vo;
                            this.UpdateRightInfo();
                            this.OnStopClick(null);
                        }
                    };
                }
            }
            // Configured rings with no matching goodsId in the owned list get a locked row.
            for (int j = 0; j < this.ringList.Count; j++)
            {
                GameObject gameObject2;
                // Locked rows are named list.Count + j using the index into the whole config list,
                // so the numbering can skip indices that belong to owned rings. Rows left over
                // from an earlier build were hidden above and stay hidden unless reused.
                if (this.list.Find(t => t.goodsId == this.ringList[j].id) == null)
                {
                    gameObject2 = this.grid.FindChild((this.list.Count + j).ToString());
                    if (gameObject2 == null)
                    {
                        gameObject2 = NGUITools.AddChild(this.grid.gameObject, this.item);
                        gameObject2.name = (this.list.Count + j).ToString();
                    }
                    gameObject2.SetActive(true);
                    SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(this.ringList[j].id);
                    // Unlike owned rows, the config entry comes straight from ringList, and only
                    // the equipment data is looked up.
                    SysRingVo vo = this.ringList[j];
                    if ((vo != null) && (equipVo != null))
                    {
                        NGUITools.FindInChild<UISprite>(gameObject2, "icon").SetItemIcon(equipVo.icon);
                        NGUITools.FindInChild<UISprite>(gameObject2, "background").spriteName = ((j % 2) == 0) ? "L_suk" : "L_suk1";
                        NGUITools.FindInChild<UILabel>(gameObject2, "name").text = ColorUtils.ColorStrings[equipVo.color - 1] + equipVo.name;
                        NGUITools.SetActive(NGUITools.FindInChild<UISprite>(gameObject2, "use"), false);
                        NGUITools.FindInChild<UILabel>(gameObject2, "base").text = "[9d7354]" + LanguageManager.GetWord("LoveRingView_300") + VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst) ((int) this.ringList[j].base_attr[0]), (ulong) this.ringList[j].base_attr[1], true, true, false, "+", "[9d7354]{0}[-]", "[5b3818]{0}[-]", false);
                        if (this.ringList[j].special_attr[0] == 0x11)
                        {
                            NGUITools.FindInChild<UILabel>(gameObject2, "special").text = "[9d7354]" + LanguageManager.GetWord("LoveRingView_200") + "[9d7354]" + VoUtils.GetRoleAttr((int) this.ringList[j].special_attr[0]) + "+[-][5b3818]" + VoUtils.GetAttrValue(vo.special_attr[0], 2, this.ringList[j].special_attr[1]);
                        }
                        else
                        {
                            NGUITools.FindInChild<UILabel>(gameObject2, "special").text = "[9d7354]" + LanguageManager.GetWord("LoveRingView_400") + VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst) ((int) this.ringList[j].special_attr[0]), (ulong) this.ringList[j].special_attr[1], true, true, false, "+", "[9d7354]{0}[-]", "[5b3818]{0}[-]", false);
                        }
                        NGUITools.FindInChild<UILabel>(gameObject2, "special").text = "[9d7354]" + LanguageManager.GetWord("LoveRingView_400") + VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst) ((int) this.ringList[j].special_attr[0]), (ulong) this.ringList[j].special_attr[1], true, true, false, "+", "[9d7354]{0}[-]", "[5b3818]{0}[-]", false);
                        // The lock overlay marks the ring as not owned. The owned pass turns this
                        // overlay off.
                        NGUITools.FindChild(gameObject2, "lock").SetActive(true);
                        NGUITools.FindInChild<UISprite>(gameObject2, ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(equipVo.color);
                        NGUITools.FindInChild<UISprite>(gameObject2, ItemContainer.IC_EFFECT_BACKGROUND).spriteName = UIUtils.getItemFrameNameByColor2(equipVo.color);
                        gameObject2.GetComponent<UIToggle>().onStateChange = delegate (bool o) {
                            if (o)
                            {
                                this.currentEquipVo = equipVo;
                                this.currentRingVo = vo;
                                // Selecting a locked ring clears currentPGoods, which switches the
                                // right panel and buttons into the not-owned layout.
                                this.currentPGoods = null;
                                this.UpdateRightInfo();
                                this.OnStopClick(null);
                            }
                        };
                    }
                }
            }
            // Grid positions are recalculated only when the player owns at least one ring.
            if (this.list.Count != 0)
            {
                this.grid.Reposition();
            }
        }

        /// <summary>
        /// Entry point for the auto-train button (obj set) and for each loop step from Handle (obj
        /// null).
        /// </summary>
        private void AutoTrainOnClick(GameObject obj)
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.currentRingVo.cost[0], -1) < this.currentRingVo.cost[1])
            {
                // Only a button press without auto-buy opens the guide and returns. A loop step
                // falls through to the shortage handling below, where cancelling or a missing
                // auto-buy stops the loop.
                if ((obj != null) && !this.tog_autoBuy.value)
                {
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(this.currentRingVo.cost[0]);
                    return;
                }
            }
            this.autoTrain = true;
            this.UpdateButton();
            // The ring counts as full when both strengthened amounts have reached cap minus base.
            // In that case the loop ends without sending anything.
            if ((((float) this.currentPGoods.equip[0].ringStrenAttr[1]) >= (((float) this.currentRingVo.special_attr[2]) - ((float) this.currentRingVo.special_attr[1]))) && (((float) this.currentPGoods.equip[0].ringStrenAttr[0]) >= (((float) this.currentRingVo.base_attr[2]) - ((float) this.currentRingVo.base_attr[1]))))
            {
                this.autoTrain = false;
                this.UpdateButton();
            }
            else if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.currentRingVo.cost[0], -1) < this.currentRingVo.cost[1])
            {
                // Confirming the purchase continues with a strengthen request. Cancelling calls
                // OnStopClick, ending the loop.
                if (this.tog_autoBuy.value)
                {
                    this.ShowAutoBuyView(this.currentRingVo.cost[0], "RingAdvanced", true, delegate {
                        Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingControl>.Instance.sendStrength(this.currentPGoods.id, 1, 0);
                    }, delegate {
                        this.OnStopClick(null);
                    });
                }
                else
                {
                    this.OnStopClick(null);
                }
            }
            else
            {
                // Materials are sufficient, so the request is sent. The next code 2 notification
                // re-enters this method through Handle.
                Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingControl>.Instance.sendStrength(this.currentPGoods.id, 1, 0);
            }
        }

        /// <summary>
        /// Identifies this panel. Init passes it to RulesView.
        /// </summary>
        public override int panelID =>
            0x144;

        /// <summary>
        /// The player's owned rings, read from MarryRingMode on every access, so each use sees the
        /// model's current list.
        /// </summary>
        private List<PCustomDataType.PGoods> list =>
            Singleton<Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingMode>.Instance.MarryRingList;

        public override bool isDestroy =>
            false;
    }
}
