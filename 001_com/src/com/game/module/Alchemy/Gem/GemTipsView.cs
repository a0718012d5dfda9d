/*
 * Shows a tip panel for one gem and sends the gem action the player picks from it. A caller passes
 * the equipment, gem ids and flags to ShowTips, which stores them and opens the view;
 * HandleAfterOpenView then reads those fields to fill the name, attribute, button label and, when
 * the gem can be combined, the material and gold cost rows plus a highlight effect. Both buttons
 * choose their request by whether the gem is in use, and close the panel afterwards. showEffect
 * loads the effect asynchronously and keeps at most one instance under the composition button.
 */
using com.game.data;
using com.game.manager;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Com.Game.Module.Role;
using com.game.module.effect;
using com.game.module.test;
using System;
using System.Collections.Generic;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Alchemy.Gem
{
    public class GemTipsView : BaseView<GemTipsView>
    {
        private GameObject effectGo;
        private GameObject desc1;
        private UISprite tipsbg;
        private ItemContainer icTips;
        private ItemContainer item;
        private ItemContainer gold;
        private UILabel txtTipsRuneName;
        private UILabel txtTipsRuneDesc;
        private UILabel txtTipsRuneAttr;
        private UILabel txtItemName;
        private UILabel txtGoldName;
        public Button btnOprate;
        private Button btnCompostion;
        private PGoods _pGoods;
        /// <summary>
        /// isUesd picks the operate button's label and which request each button handler sends.
        /// </summary>
        private bool isUesd;
        private bool isbind = false;
        /// <summary>
        /// gemGoodsID is looked up as a SysItemVo for display and composition; gemID is sent only
        /// with request14_21 and defaults to 0 in ShowTips.
        /// </summary>
        private uint gemGoodsID;
        private uint gemID;

        public override string url
        {
            get
            {
                return "UI/Tips/GemTips/GemTipsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            tipsbg = FindInChild<UISprite>("diban");
            // AddMissingComponent reuses an ItemContainer already on the child instead of adding a
            // second one.
            icTips = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
            icTips.setTipsActive(false);
            this.item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("desc1/item")).initContainer();
            this.item.setTipsActive(false);
            this.gold = NGUITools.AddMissingComponent<ItemContainer>(FindChild("desc1/gold")).initContainer();
            this.gold.setTipsActive(false);
            this.txtTipsRuneName = FindInChild<UILabel>("name");
            this.txtTipsRuneDesc = FindInChild<UILabel>("desc");
            this.desc1 = FindChild("desc1");
            this.txtItemName = FindInChild<UILabel>("desc1/item/Label");
            this.txtGoldName = FindInChild<UILabel>("desc1/gold/Label");
            this.txtTipsRuneAttr = FindInChild<UILabel>("attr");
            this.btnOprate = FindInChild<Button>("btn_2");
            this.btnCompostion = FindInChild<Button>("btn_1");
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject e)
            {
                base.CloseView();
            };
            this.btnOprate.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnOprateClick);
            this.btnCompostion.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnCompostionClick);
        }

        protected override void HandleAfterOpenView()
        {
            // This reads the fields ShowTips sets, so they are only current when the view is
            // opened through ShowTips.
            SysItemVo gemData = BaseDataMgr.instance.GetDataById<SysItemVo>(this.gemGoodsID);
            this.icTips.setGoods(this.gemGoodsID, 0, true, 0);
            if (this.isUesd)
            {
                this.btnOprate.label.text = LanguageManager.GetWord("RuneView_900");
            }
            else
            {
                this.btnOprate.label.text = LanguageManager.GetWord("RuneView_800");
            }
            this.icTips.setItemCount(0U, false, false);
            this.icTips.updateGoodsSprite(true);
            this.txtTipsRuneName.text = ColorUtils.GetEquipColor(gemData.color, gemData.name);
            // The attr string parses to an attribute id then a value; a parsed [3, 120] shows the
            // name for attribute 3 followed by "+120".
            int[] attrs = StringUtils.GetArrayStringToInt(gemData.attr);
            txtTipsRuneAttr.text = string.Format("{0}：+{1}", VoUtils.GetRoleAttr(attrs[0]), attrs[1]);
            // A cost of 0 hides the composition button, the material rows and any effect left from
            // an earlier opening.
            if (gemData.cost == 0)
            {
                this.txtTipsRuneDesc.text = LanguageManager.GetWord("RuneView_1000");
                this.btnCompostion.SetActive(false);
                this.desc1.SetActive(false);
                if (this.effectGo)
                {
                    this.effectGo.SetActive(false);
                }
            }
            else
            {
                this.btnCompostion.SetActive(true);
                this.desc1.SetActive(true);
                Dictionary<uint, uint> compositeRelations =
                    BaseDataMgr.instance.getCompositeRelations();
                // The composite map is keyed by this gem's id; the recipe comes from the formula
                // of the item it maps to, not from this gem's own data.
                if (compositeRelations.ContainsKey((uint)gemData.id))
                {
                    SysItemVo srcGem = BaseDataMgr.instance.GetDataById<SysItemVo>(compositeRelations[(uint)gemData.id]);
                    int gemCount =
                        Singleton<GoodsMode>.Instance.getGoodsCountInBag(
                            (uint)gemData.id);
                    ulong silverNum = MeVo.instance.gold;
                    // The formula parses to three numbers in order: material item id, material
                    // count and gold cost.
                    int[] num2 = StringUtils.GetArrayStringToInt(srcGem.formula);
                    uint uint_1 = (uint)num2[0];
                    uint uint_2 = (uint)num2[1];
                    uint gole = (uint)num2[2];
                    SysItemVo sidata = BaseDataMgr.instance.GetDataById<SysItemVo>(uint_1);
                    this.txtItemName.text = ColorUtils.GetEquipColor(sidata.color, sidata.name);
                    this.item.setGoods(uint_1, 0, true, 0);
                    this.item.setItemCount(uint_2, false, false);
                    this.item.updateGoodsSprite(true);
                    // Item 900003 fills the gold row, with its count set to the gold cost from the
                    // formula.
                    sidata = BaseDataMgr.instance.GetDataById<SysItemVo>(900003);
                    this.txtGoldName.text = ColorUtils.GetEquipColor(sidata.color, sidata.name);
                    this.gold.setGoods(900003, 0, true, 0);
                    this.gold.setItemCount(gole, false, false);
                    this.gold.updateGoodsSprite(true);
                    this.txtTipsRuneDesc.text = string.Empty;
                    // The effect shows only when both the bag count of this gem and the player's
                    // gold cover the recipe; with a formula of [id, 3, 500], 4 gems and 1000 gold
                    // show it, while 2 gems hide it.
                    if (uint_2 <= gemCount && gole <= silverNum)
                    {
                        this.showEffect(true);
                    }
                    else
                    {
                        this.showEffect(false);
                    }
                }
            }
        }

        public void ShowTips(PGoods currEquip, uint gemGoodsID, bool isbind,bool isUesd = false,  float clickX = 0f, float clickY = 0f, uint gemID = 0u)
        {
            // The state is stored before OpenView because HandleAfterOpenView reads it to build
            // the panel.
            this._pGoods = currEquip;
            this.gemGoodsID = gemGoodsID;
            this.gemID = gemID;
            this.isUesd = isUesd;
            this.isbind = isbind;
            base.OpenView();
        }

        private void onBtnOprateClick(GameObject go)
        {
            // A bag gem sends the equipment id with gemID, while a gem in use sends the equipment
            // id with gemGoodsID.
            if (!this.isUesd)
            {
                Singleton<RuneControl>.Instance.request14_21(this._pGoods.id, this.gemID);
            }
            else
            {
                Singleton<RuneControl>.Instance.request14_22(this._pGoods.id, this.gemGoodsID);
            }
            base.CloseView();
        }

        private void onBtnCompostionClick(GameObject go)
        {
            Dictionary<uint, uint> compositeRelations =
                BaseDataMgr.instance.getCompositeRelations();
            SysItemVo gemData = BaseDataMgr.instance.GetDataById<SysItemVo>(this.gemGoodsID);
            uint uint_;
            // A bag gem combines straight from the inventory, and only when a composite
            // target exists.
            if (!this.isUesd)
            {
                if (compositeRelations.TryGetValue((uint)gemData.id, out uint_))
                {
                    Singleton<GoodsControl>.Instance.combineGoods(uint_, 1, isbind);
                    base.CloseView();
                }
            }
            else
            {
                if (compositeRelations.ContainsKey((uint)gemData.id))
                {
                    uint_ = compositeRelations[(uint)gemData.id];
                    Singleton<RuneControl>.Instance.request14_23(this._pGoods.id, this.gemGoodsID, uint_);
                    base.CloseView();
                }
            }
        }

        private void showEffect(bool isShow)
        {
            string url = UrlUtils.GetUIEffectUrl("30053");
            // The asset loads even when isShow is false, so an effect is still built but left
            // inactive.
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject obj1)
            {
                GameObject GO = btnCompostion.gameObject;
                if (GO == null)
                {
                    return;
                }
                if (obj1 != null)
                {
                    // The previous instance is destroyed first, so reopening the panel does not
                    // stack effects on the button.
                    if (this.effectGo != null)
                    {
                        UnityEngine.Object.Destroy(this.effectGo);
                        this.effectGo = null;
                    }
                    this.effectGo = UnityEngine.Object.Instantiate<GameObject>(obj1);
                    CommonEffectControler.DoGameObject(this.effectGo, url);
                    // The effect takes the Viewport layer when the button sits on the NGUI layer,
                    // and the TopUI layer otherwise.
                    switch (LayerMask.LayerToName(GO.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(this.effectGo, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(this.effectGo, LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    // The effect stays inactive while it is reparented and placed, then gets the
                    // state isShow asks for.
                    this.effectGo.SetActive(false);
                    this.effectGo.name = "30053";
                    // Setting the parent keeps the world transform, which alters localScale;
                    // saving and restoring it keeps the prefab's own scale under the button.
                    Vector3 localScale = this.effectGo.transform.localScale;
                    this.effectGo.transform.parent = GO.transform;
                    this.effectGo.transform.localPosition = Vector3.zero;
                    this.effectGo.transform.localScale = localScale;
                    this.effectGo.transform.localEulerAngles = Vector3.zero;
                    this.effectGo.SetActive(isShow);
                }
            }, null, true, true, false);
        }

        public override float GetPanelWidth()
        {
            // The panel's size is taken from its background sprite.
            return this.tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            return this.tipsbg.height;
        }
    }
}
