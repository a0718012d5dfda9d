/*
 * Shows a tip panel for one monster. openViewByMonsterVo stores the monster id, popup rule, click
 * position and layer, then opens the view. Once the view is open, HandleAfterOpenView reads the
 * monster's record from the data manager and fills in the name, level, element type, description
 * and head icon. Init wires the child widgets and points the icon sprite at the monster head
 * atlas. The background sprite's size is reported as the panel size for adaptive placement.
 */
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Tips
{
	[XLua.HotfixAttribute]
    /// <summary>
    /// 怪物Tipsview
    /// </summary>
    class MonsterTipsView : BaseView<MonsterTipsView>
    {

        /// <summary>
        /// Starts as the top UI layer, and each openViewByMonsterVo call overwrites it before
        /// OpenView, so layerType reports the latest caller's choice.
        /// </summary>
        private ViewLayer _layerType = ViewLayer.TopUILabyer;
        public override string url
        {
            get
            {
                return "UI/Tips/MonsterTips/MonsterTipsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return _layerType;
            }
        }

        /// <summary>
        /// This overrides the base property, so the base view places the tip adaptively.
        /// </summary>
        public override bool IsAdaptive
        {
            get
            {
                return true;
            }
        }

        private UILabel lblMosterName;
        private UILabel lblMosterLevel;
        private UILabel lblMosterProperty;
        private UILabel lblMosterDescription;

        private MonsterContainer monsterContainer;

        private Button btnClose;

        private UISprite spriteType;

        /// <summary>
        /// Zero means no monster was given, and HandleAfterOpenView then returns without touching
        /// the labels.
        /// </summary>
        private uint currentMonsterId;

        private UISprite tipsbg;

        protected override void Init()
        {
            tipsbg = FindInChild<UISprite>("background");
            lblMosterName = FindInChild<UILabel>("background/label_monster_name_value");
            lblMosterLevel = FindInChild<UILabel>("background/label_level_value");
            lblMosterProperty = FindInChild<UILabel>("background/label_monster_type_value");
            lblMosterDescription = FindInChild<UILabel>("background/label_monster_tip_value");
            btnClose = FindInChild<Button>("background/btn_close");
            spriteType = FindInChild<UISprite>("background/sprite_type");
            btnClose.onClick += delegate { CloseView(); };

            GameObject mContainer = FindInChild<Transform>("background/sprite_icon").gameObject;
            monsterContainer = NGUITools.AddMissingComponent<MonsterContainer>(mContainer);
            monsterContainer.Init(true);
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            UISprite spriteIcon = monsterContainer.FindInChild<UISprite>("icon");
            spriteIcon.atlas = atlas;
        }

        protected override void HandleAfterOpenView()
        {
            // The close button is visible only under the manual popup rule and hidden under every
            // other rule.
            btnClose.SetActive(popupRule == PopupRule.B_ManualRule);

            if (currentMonsterId == 0)
                return;

            // A missing record also returns early, so the labels keep whatever text they already
            // had.
            SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(currentMonsterId);
            if (vo == null)
                return;

            // The name is wrapped in an NGUI colour tag: "Wolf" becomes "[FF6600]Wolf[-]", where
            // [-] ends the colour.
            lblMosterName.text = string.Format("[FF6600]{0}[-]", vo.name);
            lblMosterLevel.text = "Lv." + vo.lvl;
            lblMosterProperty.text = MonsterConst.GetTypeName(vo.element);
            lblMosterDescription.text = vo.desc;
            // The head icon is always placed on the top UI layer, whatever layer the panel itself
            // was opened on.
            monsterContainer.setMonster(currentMonsterId, ViewLayer.TopUILabyer, false, true);
        }

        public void openViewByMonsterVo(uint monsterId, PopupRule rule, float clickX = 0, float clickY = 0, ViewLayer layerType = ViewLayer.TopUILabyer)
        {
            _layerType = layerType;
            popupRule = rule;
            currentMonsterId = monsterId;
            // Every field is set before OpenView because HandleAfterOpenView reads them once the
            // view has opened.
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        /// <summary>
        /// Width and height both come from the background sprite, so its size decides where the
        /// adaptive tip is placed.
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
