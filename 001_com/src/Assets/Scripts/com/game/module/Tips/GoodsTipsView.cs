/*
 * Shows a tip for one goods id: its coloured name, description, optional use tips, icon and an
 * optional action button. openViewByGoodsId stores the goods id, callback, label, popup rule and
 * click position, then opens the view. HandleAfterOpenView fills every widget from SysItemVo. The
 * tip's size comes from its background sprite.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using Com.Game.Utils;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Tips
{
	class GoodsTipsView : BaseView<GoodsTipsView>
	{
        private UILabel lblGoodsName;
		private UILabel lblRequiredLevel;
		private UILabel lblGoodsTip;
		private ItemContainer goodsIcon;
		private uint currentGoodsId;
		private Button btnClose;
        private Button btnFun;
        private UISprite tipsbg;
        /// <summary>
        /// Callback for the optional button; when it is null the button stays hidden.
        /// </summary>
        private UIWidgetContainer.VoidDelegate function;
        private string label;
        /// <summary>
        /// Bind flag for the icon, kept so it can be applied again after setGoods redraws the icon.
        /// </summary>
        private byte bind;
        private UILabel label_test;
        private UIPanel panel;
        private bool isShowUse_tips = false;

		public override string url
		{
			get
			{
				return "UI/Tips/GoodsTips/GoodsTipsView.assetbundle";
			}
		}

		public override bool IsAdaptive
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
                return ViewLayer.TopUILabyer;
            }
        }

		/// <summary>
		/// Both the close button and the backdrop widget close the tip. The action button calls
		/// function only when one is set.
		/// </summary>
		protected override void Init()
		{
            panel = gameObject.GetComponent<UIPanel>();
            tipsbg = FindInChild<UISprite>("background");
			lblGoodsName = FindInChild<UILabel>("background/label_goods_name_value");
			lblRequiredLevel = FindInChild<UILabel>("background/label_level_requried_value");
            NGUITools.SetActive(lblRequiredLevel, false);
			lblGoodsTip = FindInChild<UILabel>("background/label_goods_tip");
            goodsIcon = NGUITools.AddMissingComponent<ItemContainer>(FindChild("background/sprite_icon"));
            goodsIcon.initContainer();
			btnClose = FindInChild<Button>("background/btn_close");
			btnClose.onClick += CloseView;
            FindInChild<UIWidgetContainer>("background/background").onClick += CloseView;

            btnFun = FindInChild<Button>("background/btnFun");
            btnFun.onClick = (GameObject o) => {
                if (function != null) {
                    function(o);
                }
            };
            btnFun.SetActive(false);

            label_test = FindInChild<UILabel>("background/label_test");
            label_test.text = string.Empty;
		}

        /// <summary>
        /// Can be called before the view has loaded; the flag is stored and applied when the view
        /// next opens.
        /// </summary>
        public void SetBind(byte bind)
        {
            this.bind = bind;
            if (goodsIcon != null)
            {
                goodsIcon.SetBind(bind);
            }
        }

        protected override void HandleAfterOpenView(){
            // Raises the panel depth by 2000 on each open so that it draws above other panels.
            panel.depth += 2000;
            // Under the manual popup rule the close button shows fully. Otherwise its alpha is
            // 1/255, which leaves it nearly invisible but still present.
            btnClose.FindInChild<UISprite>("highlight").color = popupRule == PopupRule.B_ManualRule ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 0.003921569f);
            btnClose.FindInChild<UISprite>("background").color = popupRule == PopupRule.B_ManualRule   ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 0.003921569f);
			// A goods id of 0 leaves the name, description and icon unchanged.
			if (currentGoodsId != 0)
			{
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(currentGoodsId);
				if (itemVo != null)
				{
					lblGoodsName.text = string.Format(GoodsConst.ConvertColorFormat(itemVo.color, true), itemVo.name);
                    lblGoodsTip.text = itemVo.desc;
                    NGUITools.SetActive(label_test, true);
                    // The use-tips label is hidden when the item has no use_tips or the caller
                    // turned them off.
                    if (itemVo.use_tips == string.Empty || !isShowUse_tips)
                    {
                        NGUITools.SetActive(label_test, false);
                    }
                    label_test.text = itemVo.use_tips;

                    goodsIcon.setGoods(currentGoodsId, 0, true, 0);
                    goodsIcon.updateGoodsSprite();
                    goodsIcon.SetBind(bind);
                    goodsIcon.setGemEffect(currentGoodsId);
				}
			}
            btnFun.SetActive(function != null);
            btnFun.label.text = label;
		}
		
		private void CloseView(GameObject go)
		{
			CloseView();
		}

        /// <summary>
        /// Sets the fields that HandleAfterOpenView reads, so they must be set before OpenView. A
        /// null function hides the button.
        /// </summary>
        public void openViewByGoodsId(uint goodsId, PopupRule rule, float clickX = 0, float clickY = 0, UIWidgetContainer.VoidDelegate function = null, string label = "", bool isShowUse_tips = true)
		{
            this.isShowUse_tips = isShowUse_tips;
            this.function = function;
            this.label = label;
			popupRule = rule;
			currentGoodsId = goodsId;
			SetClickWorldPos(clickX,clickY);
			OpenView();
        }
        /// <summary>
        /// Width and height come from the background sprite, so they match the drawn tip.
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
