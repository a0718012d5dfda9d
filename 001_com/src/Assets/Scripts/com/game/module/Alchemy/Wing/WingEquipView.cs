/*
 * Shows a tooltip for one equippable item and routes its action buttons. OpenView stores the item
 * and whether the buttons are shown. HandleAfterOpenView then builds the star row, the colored
 * name, a requirement line chosen by the item's config type, the base attribute with one bonus
 * line per star, and the icon. OnUseClick sends the item's instance id to a different controller
 * for each of the same type values, then closes the view. A click handler, registered one frame
 * after opening and registered again after clicks inside the view or while a guide shows, closes
 * the view on clicks outside it.
 */
using System.Collections;
using UnityEngine;
using com.game.module.effect;
using com.game.vo;
using Proto;
using PCustomDataType;
using UnityEngine.Assertions;
using com.game.data;
using com.game.module.Guide;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Com.Game.Module.Chat;
using com.game.module.test;
using Com.Game.Module.Dancer;
using com.game.module.Spellbook;
using Com.Game.Module.Trump;
using com.game.module.ShenBing;
using Com.Game.Module.Equip;
using Com.Game.Module.Elf;
using System.Collections.Generic;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.main;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// Singleton view that must be opened through OpenView(PGoods, bool), because
    /// HandleAfterOpenView reads pgoods and IsButtonTrue.
    /// </summary>
    [XLua.HotfixAttribute(XLua.HotfixFlag.Stateless)]
    public class WingEquipView : BaseView<WingEquipView>
    {
        private Button btn_close;
        private Button btn_use;
        private Button btn_ronglian;
        private Button btn_show;
        private UILabel name;
        private UILabel claim;
        private UISprite touxiang;
        private UISprite star;
        private UIGrid refinestar;
        private UITable table;
        /// <summary>
        /// Item being shown; set only in OpenView and read by every handler.
        /// </summary>
        private PGoods pgoods;
        private UIGrid aattr;
        private UILabel baseattr;
        private UILabel addattr;
        private UILabel shuoming;
        /// <summary>
        /// When false, HandleAfterOpenView hides the use, decompose and show buttons, so the view
        /// only displays the item.
        /// </summary>
        private bool IsButtonTrue;


        public override bool isDestroy
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/Tips/WingTips/WingEquipView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

      

        /// <summary>
        /// b defaults to true, so callers that pass only the item get the buttons.
        /// </summary>
        public void OpenView(PGoods pgoods, bool b = true)
        {
            IsButtonTrue = b;
            this.pgoods = pgoods;
            base.OpenView();
        }

        protected override void Init()
        {
            this.btn_close = FindInChild<Button>("close");
            this.btn_close.onClick = this.OnCloseClick;
            this.name = FindInChild<UILabel>("touxiang/skillname");
            this.claim = FindInChild<UILabel>("touxiang/claim");
            this.touxiang = this.FindInChild<UISprite>("touxiang");
            this.btn_use = FindInChild<Button>("Grid/use");
            this.btn_use.onClick = this.OnUseClick;
            this.btn_ronglian = FindInChild<Button>("Grid/ronglian");
            this.btn_ronglian.onClick = OnRLClick;
            this.btn_show = FindInChild<Button>("Grid/show");
            this.btn_show.onClick = this.OnShowClick;
            this.refinestar = FindInChild<UIGrid>("touxiang/refineStar");
            // Template star, cloned five times into refinestar and then hidden.
            this.star = FindInChild<UISprite>("touxiang/refineStar/star");
            this.table = FindInChild<UITable>("panel/table");
            this.aattr = FindInChild<UIGrid>("panel/table/addattr/Grid");
            this.baseattr = FindInChild<UILabel>("panel/table/baseattr/lab_value");
            // Template bonus label, cloned once per star under aattr and then hidden.
            this.addattr = FindInChild<UILabel>("panel/table/addattr/Grid/lab_value");
            this.shuoming = FindInChild<UILabel>("panel/table/shuoming/lab_value");
        }

        protected override void HandleAfterOpenView()
        {
            // The coroutine waits one frame before it registers the outside-click handler.
            CoroutineManager.StartCoroutine(this.AddGlobalClick());
            if (!this.IsButtonTrue)
            {
                this.btn_use.SetActive(false);
                this.btn_ronglian.SetActive(false);
                this.btn_show.SetActive(false);
            }
            // There are always five star sprites, and star i+1 is lit when pgoods.star >= i+1. For
            // example, star 3 lights the first three and leaves two dim.
            for (int i = 0; i < 5; i++)
            {
                GameObject st = NGUITools.AddChild(this.refinestar.gameObject, this.star.gameObject);
                st.GetComponent<UISprite>().spriteName = pgoods.star >= (i + 1) ? "star02" : "star01";
            }
            // Hides the template so only the five clones show; Reposition then lays them out in
            // the grid.
            NGUITools.SetActive(this.star, false);
            refinestar.Reposition();
            SysEquipVo gs = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);
            // ConvertColorFormat returns a format string, and the item name is placed into it.
            string Value = GoodsConst.ConvertColorFormat(gs.color);
            this.name.text = string.Format(Value, gs.name);
            // Types 7, 8, 10, 11, 12 and 13 join a prefix word, the grade and a suffix word. Type
            // 9 clears the text. Any other type leaves the label as it was.
            if (gs.type == 7)
            {
                this.claim.text = LanguageManager.GetWord("WingEquipView_100") + gs.grade + LanguageManager.GetWord("WingEquipView_200");
            }
            else if (gs.type == 8)
            {
                this.claim.text = LanguageManager.GetWord("WingEquipView_300") + gs.grade + LanguageManager.GetWord("WingEquipView_400");
            }
            else if (gs.type == 9)
            {
                this.claim.text = string.Empty;
            }
            else if (gs.type == 10)
            {
                this.claim.text = LanguageManager.GetWord("WingEquipView_700") + gs.grade + LanguageManager.GetWord("WingEquipView_800");
            }
            else if (gs.type == 12)
            {
                this.claim.text = LanguageManager.GetWord("WingEquipView_1400") + gs.grade + LanguageManager.GetWord("WingEquipView_800");
            }
            else if (gs.type == 13)
            {
                this.claim.text = LanguageManager.GetWord("WingEquipView_1500") + gs.grade + LanguageManager.GetWord("WingEquipView_800");
            }
            else if (gs.type == 11)
            {
                this.claim.text = LanguageManager.GetWord("WingEquipView_1600") + gs.grade + LanguageManager.GetWord("WingEquipView_800");
            }
            // The loop keeps the last entry with a positive value, so only one property is shown
            // even when several are positive.
            Dictionary<PropertyConst, int> extraAttr = GoodsConst.GetEquipProperty(pgoods);
            string propertyName = null;
            uint propertyValue = 0;
            uint propertyType = 0;
            uint valueShowType = 0;

            foreach (var kvp in extraAttr)
            {
                if (kvp.Value > 0)
                {
                    propertyName = PlayerConst.getPropertyNameById(kvp.Key);
                    propertyValue = (uint)kvp.Value;
                    valueShowType = (uint)kvp.Key;
                }
            }
            // If the first config extra_attr row has a positive value at index 2, it overrides the
            // bag values. The row is read as [property id, value type, value]. propertyType stays
            // 0 unless this row applies.
            if (gs.extra_attr.Length > 0)
            {
                if (gs.extra_attr[0][2] > 0)
                {
                    propertyName = PlayerConst.getPropertyNameById((PropertyConst)gs.extra_attr[0][0]);
                    valueShowType = (uint)gs.extra_attr[0][0];
                    propertyType = (uint)gs.extra_attr[0][1];
                    propertyValue = (uint)gs.extra_attr[0][2];
                }
            }
            // If neither source matched, propertyName is null and all value arguments are 0.
            this.baseattr.text = "[9d7354]" + propertyName + "：[09c600]" + VoUtils.GetAttrValue(valueShowType, propertyType, propertyValue) + "[-]";
            // Adds one bonus line per refine star, each showing 20% of the base value truncated to
            // uint. For example, base 150 with 2 stars gives two lines of 30.
            for (int j = 0; j < pgoods.star; j++)
            {
                GameObject GridAttr = NGUITools.AddChild(this.aattr.gameObject, this.addattr.gameObject);
                GridAttr.GetComponent<UILabel>().text = "[9d7354]" + propertyName + "：[09c600]" + VoUtils.GetAttrValue(valueShowType, propertyType, (uint)(propertyValue * 0.2)) + "[-]";
            }
            this.addattr.gameObject.SetActive(false);
            this.shuoming.text = gs.desc;
            this.aattr.Reposition();
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(this.touxiang.gameObject).initContainer();
            ic.setGoods(pgoods.goodsId, 0, true);
            ic.SetBind(0);
            ic.setTipsActive(false);
            ic.updateGoodsSprite(true);
            // A zero-delay timer defers table.Reposition. The check skips it if the view object or
            // the table has been destroyed in the meantime.
            vp_Timer.In(0, () =>
            {
                if (gameObject && table)
                {
                    table.Reposition();
                }
            });
        }
        private void OnCloseClick(GameObject obj)
        {
            base.CloseView();
        }
        /// <summary>
        /// 使用按钮
        /// </summary>
        /// <param name="obj"></param>
        private void OnUseClick(GameObject obj)
        {
            // Each type sends the instance id pgoods.id, not goodsId, to its own controller. Type
            // 9 instead closes all views and opens ElfView.
            SysEquipVo gs = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);
            if (gs.type == 7)
            {
                Singleton<WingControl>.Instance.request10(pgoods.id);
            }
            else if (gs.type == 8)
            {
                Singleton<MountAdvanceControl>.Instance.request10(pgoods.id);
            }
            else if (gs.type == 12)
            {
                Singleton<DancerControl>.Instance.Send_124_8(pgoods.id);
            }
            else if (gs.type == 13)
            {
                Singleton<SpellbookControl>.Instance.PutonEquip(pgoods.id);
            }
            else if (gs.type == 9)
            {
                ViewManager.CloseAllView();
                Singleton<ElfView>.Instance.OpenView();
            }
            else if (gs.type == 10)
            {
                Singleton<ShenBingControl>.Instance.request10(pgoods.id);
            }
            else if (gs.type == 11)
            {
                Singleton<TrumpControl>.Instance.Send_55(pgoods.id);
            }
            // Runs for every type, including types no branch handles, so those only close the
            // tooltip.
            base.CloseView();
        }
        private void OnShowClick(GameObject obj)
        {
            // The confirm callbacks capture this local, so they use the id as it was at click
            // time.
            var goodsId = pgoods.id;
            // Players with guildId > 0 choose between world and guild chat; everyone else shares
            // to world chat directly.
            if (MeVo.instance.guildId > 0)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpInfoView_1700"), LanguageManager.GetWord("TrumpInfoView_1800"), delegate ()
                {
                    Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.World);
                }, LanguageManager.GetWord("TrumpInfoView_1900"), delegate ()
                {
                    Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.Guild);
                }, LanguageManager.GetWord("TrumpInfoView_1800"));
            }
            else
            {
                Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.World);
            }
        }

        //分解
        private void OnRLClick(GameObject obj)
        {
            // Closes the equipment choice view and this tooltip before opening the decompose view.
            Singleton<ChoiceequipView>.Instance.CloseView();
            base.CloseView();
            Singleton<EquipDestroyView>.Instance.OpenView(true);
        }

        IEnumerator AddGlobalClick()
        {
            // Waits one frame before registering.
            yield return null;
            UICamera.SetUIGlobalClickHandler(OnGlobalClickHandler, false);
        }

        private void OnGlobalClickHandler(GameObject e)
        {
            // Ignores clicks while the view is closed or when nothing was hit.
            if(!IsOpened || e == null)
            {
                return;
            }
            // A click outside the view closes it unless a guide is showing. Otherwise the
            // coroutine registers the handler again, so later clicks are still checked.
            if (!CommonMode.IsChild(gameObject, e) && !Singleton<GuideModel>.Instance.IsShowGuide)
            {
                CloseView();
            }
            else
            {
                CoroutineManager.StartCoroutine(AddGlobalClick());
            }
        }
    }
}
