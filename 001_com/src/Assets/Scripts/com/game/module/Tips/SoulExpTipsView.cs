/*
 * Shows a popup tip for a single soul item. openView stores the soul, looks up its SysSoul config
 * by soulId, records the popup rule and click position, then opens the view. Once the view is
 * open, HandleAfterOpenView fills in the name (coloured by the config's colour), the swallow
 * experience, and an item icon built by SoulItemBase from the same PSoul. The tip closes from the
 * mask or the close button. The panel size comes from the background sprite.
 */
using System.Collections.Generic;
using Com.Game.Module.Soul;
using Com.Game.Module.Tips;
using PCustomDataType;
using UnityEngine;
using com.game.data;
using com.game.Public.Message;
using com.game.module.test;
using com.game.manager;
using com.game.utils;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Tips
{
    class SoulExpTipsView : BaseView<SoulExpTipsView>
    {
        private GameObject soulItemGo;
        private UILabel txtName;
        private UILabel txtExp;
        private Button btnClose;
        private UISprite tipsbg;

        /// <summary>
        /// openView fills pSoul and sysSoul before OpenView runs. HandleAfterOpenView reads both,
        /// so the view has to be opened through openView.
        /// </summary>
        private PCustomDataType.PSoul pSoul;
        private SysSoul sysSoul;

        public override string url
        {

            get
            {
                return "UI/Tips/SoulTips/SoulExpTipsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {

            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsAdaptive
        {
            get
            {
                return true;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.ALPHA;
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
            // A click anywhere on the mask closes the tip. This is the only way to close it when
            // the close button is hidden.
            FindInChild<UIWidgetContainer>("mask").onClick = delegate
            {
                CloseView();
            };

            soulItemGo = NGUITools.FindChild(gameObject, "window/hole");
            txtName = FindInChild<UILabel>("window/title");
            txtExp = FindInChild<UILabel>("window/exp");
            btnClose = FindInChild<Button>("window/btn_close");
            tipsbg = FindInChild<UISprite>("window/bg/diban");

            btnClose.onClick = delegate(GameObject go)
            {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            // The close button is shown only for the B_ManualRule popup rule. Under any other rule
            // it is hidden and the mask is the way out.
            btnClose.SetActive(this.popupRule == PopupRule.B_ManualRule);
            txtName.text = ColorUtils.GetEquipColor((int)sysSoul.color, sysSoul.name);
            txtExp.text = string.Format(LanguageManager.GetWord("SoulExpTipsView_100"), sysSoul.swallow_exp);
            // AddMissingComponent reuses a SoulItemBase already on the hole object, so opening the
            // tip again does not stack components.
            SoulItemBase item = soulItemGo.AddMissingComponent<SoulItemBase>();
            item.Init(soulItemGo, pSoul);
        }

        /// <summary>
        /// Joins each property/value pair, formatted by RoleAttrFormat1, putting a newline before
        /// every entry after the first. An empty dictionary returns an empty string. The newline
        /// depends on the text built so far, so if the first formatted entry is empty, no newline
        /// precedes the second.
        /// </summary>
        private string GetAttrStr(Dictionary<PropertyConst, int> dic)
        {
            string text = string.Empty;
            foreach (KeyValuePair<PropertyConst, int> item in dic)
            {
                if (!string.IsNullOrEmpty(text))
                {
                    text += "\n";
                }

                text = text + VoUtils.RoleAttrFormat1((int)item.Key, item.Value.ToString());
            }

            return text;
        }

        public void openView(PCustomDataType.PSoul data, PopupRule rule, float clickX = 0, float clickY = 0)
        {
            pSoul = data;
            // The static config is found by the soul's soulId. Colour, name and swallow_exp all
            // come from this record.
            sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(pSoul.soulId);
            popupRule = rule;
            // The click coordinates default to 0,0 when the caller gives none, and are recorded
            // before OpenView.
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        /// <summary>
        /// Width and height are read from the diban background sprite, so resizing that sprite
        /// changes the panel size reported to the base view.
        /// </summary>
        public override float GetPanelWidth()
        {
            return tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
    }
}
