/*
 * Shows another player's role details in a window that reuses the role view's asset bundle, with
 * only the property page visible. OpenView(playerId) sends a request and subscribes to RoleMode's
 * dataUpdated event; the window itself opens only when the reply arrives with UPDATE_OTHER_INFO.
 * Opening fills the OtherPropertyView and OtherEquipList sub-panels and hides the team-copy match
 * model. Closing reverses those steps and clears the other player's attributes held in RoleMode.
 */
using Com.Game.Module.Copy;
using com.game.consts;
using com.game.data;
using com.game.module.fight.vo;
using com.game.module.map;
using com.game.module.test;
using com.game.sound;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.TeamCopy;

namespace Com.Game.Module.Role
{
    class OtherInfoView:BaseView<OtherInfoView>
    {
        public override string url
        {
            get { return "UI/Role/RoleView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.NormalView;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override void Destroy()
        {
            base.Destroy();

            // OtherPropertyView was handed this view's Property node in Init, so both sub-panel
            // singletons are cleared when this window is destroyed.
            Singleton<OtherPropertyView>.Instance.Clear();
            Singleton<OtherEquipList>.Instance.Clear();
        }

        public UIToggle ckb_shuxing;
        public UIToggle ckb_wing;

        public Button btn_close;
        private int currentId;



        private Button btn_reborn;
        private GameObject rebornTips;
        private  UILabel txtRebornProName;
        private UILabel txtRebornAttrTotal;
        private UILabel txtRebornAttrList;

        private GameObject property;
        /// <summary>
        /// Of the role view's tabs and pages, only the Property page stays visible; even its own
        /// toggle is hidden, so there is nothing to switch to.
        /// </summary>
        protected override void Init()
        {
            btn_reborn = FindInChild<Button>("Property/reborn");
            rebornTips = FindChild("Property/rebornTips");
            txtRebornAttrList = FindInChild<UILabel>("Property/rebornTips/txt/attrList");
            txtRebornAttrTotal = FindInChild<UILabel>("Property/rebornTips/txt/totalAttr");
            txtRebornAttrTotal.color = ColorConst.YELLOW_COLOR;
            txtRebornProName = FindInChild<UILabel>("Property/rebornTips/txt/curCharm");
            rebornTips.SetActive(false);
            FindChild("Closet").SetActive(false);

            btn_close = FindInChild<Button>("btn_close");
            btn_close.clickDelegate += go => CloseView();

            ckb_shuxing = FindInChild<UIToggle>("left/ckb_shuxing");
            ckb_wing = FindInChild<UIToggle>("left/ckb_wing");

            property = FindChild("Property");
            // This must be set before HandleAfterOpenView calls OtherPropertyView.OpenView,
            // because that panel draws into this node.
            Singleton<OtherPropertyView>.Instance.gameObject = property;
            ckb_shuxing.value = true;

            ckb_wing.SetActive(false);
            ckb_shuxing.SetActive(false);

            FindChild("left/ckb_sprite").SetActive(false);
            FindChild("left/ckb_soul").SetActive(false);
            FindChild("left/ckb_shenbing").SetActive(false);
            FindChild("left/ckb_DragonSpirit").SetActive(false);
            FindChild("left/ckb_Halidom").SetActive(false);
            FindChild("left/ckb_RebornMask").SetActive(false);
            FindChild("GuardSpriteView").SetActive(false);
            FindChild("Wing").SetActive(false);
            FindChild("Soul").SetActive(false);
            FindChild("Shenbing").SetActive(false);
            FindChild("DragonSpirit").SetActive(false);

            // Only x is forced to -15; y and z keep their current values.
            gameObject.transform.localPosition = new Vector3(-15, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        }

        private ulong playerId;
        public void OpenView(ulong playerId)
        {
            // Asking for your own id opens the normal role property view instead; no request is
            // sent and playerId is not stored.
            if (MeVo.instance.Id == playerId)
            {
                Singleton<RoleView>.Instance.OpenProView();

                return;
            }


            this.playerId = playerId;

            // The view is not opened here; it opens only when UpdatePlayerInfo runs after the
            // other player's data arrives, so the handler is subscribed here (once).
            Singleton<RoleMode>.Instance.dataUpdated -= UpdatePlayerInfoHandler;
            Singleton<RoleMode>.Instance.dataUpdated += UpdatePlayerInfoHandler;
            // The reply raises dataUpdated with UPDATE_OTHER_INFO, which reaches
            // UpdatePlayerInfoHandler and opens the window.
            Singleton<RoleControl>.Instance.RequestOtherInfo(playerId);
        }

        protected override void HandleAfterOpenView()
        {
            // The property panel opens first, then the equipment list, which is given the same
            // Property node to draw into.
            Singleton<OtherPropertyView>.Instance.OpenView();
            Singleton<OtherEquipList>.Instance.OpenView(property);

            //组队匹配中= = ！！！
            Singleton<TeamCopyMatchView>.Instance.ShowModel(false);

        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<OtherEquipList>.Instance.CloseView();
            Singleton<OtherPropertyView>.Instance.CloseView();

            // This restores the match-view model that HandleAfterOpenView hid.
            Singleton<TeamCopyMatchView>.Instance.ShowModel(true, 2);

            // Chat is closed only when it and the match view are both open.
            if (Singleton<TeamCopyMatchView>.Instance.IsOpened && Singleton<Chat.ChatView>.Instance.IsOpened)
            { 
                Singleton<Chat.ChatView>.Instance.CloseView();
            }

            // The stored attributes of the other player are emptied, so the next player shown does
            // not start with this one's values.
            Singleton<RoleMode>.Instance.otherAttr.Clear();
        }

        public override void CloseView()
        {
            base.CloseView();
        }
     
        /// <summary>
        /// These are left empty: the view opens on the answer, whose handler OpenView(playerId)
        /// subscribes.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
        }

        public override void CancelUpdateHandler()
        {
        }
        /// <summary>
        /// The handler refreshes the equipment list only for the UPDATE_OTHER_EQUIP code and
        /// ignores every other code.
        /// </summary>
        private void UpdateEquipHandler(object sender,int code)
        {
                if (code == Singleton<RoleMode>.Instance.UPDATE_OTHER_EQUIP)
                {
                    UpdateEquipInfo();
                }
        }

        /// <summary>
        /// dataUpdated carries many codes; only UPDATE_OTHER_INFO is acted on here.
        /// </summary>
        private void UpdatePlayerInfoHandler(object sender, int code)
        {
                if (code == Singleton<RoleMode>.Instance.UPDATE_OTHER_INFO)
                {
                    UpdatePlayerInfo();
                }
        }

        private void UpdateEquipInfo()
        {
            Singleton<OtherEquipList>.Instance.updatePanel();
        }
        private void UpdatePlayerInfo()
        {
            // The first reply opens the window, which runs HandleAfterOpenView. Later replies that
            // arrive while it is open only refresh the property panel.
            if (!this.IsOpened)
            {
                this.OpenView();
            }
            Singleton<OtherPropertyView>.Instance.updatePanel();
        }
    }

}
