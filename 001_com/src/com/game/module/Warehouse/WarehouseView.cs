/*
 * Top-level warehouse window, loaded from its asset bundle on the high layer with the money bar
 * shown and destroyed when closed. Init wires the close button, binds the "right" and "left" child
 * objects to the two panel singletons and opens the right panel before the left. Closing reopens
 * the bag views through GoodsView.OpenAll and closes both panels. After opening, a locally stored
 * flag makes the warehouse guide script start only the first time.
 */
namespace com.game.module.Warehouse
{
    using com.game.Public.LocalVar;
    using com.game.Public.Message;
    using UnityEngine;
    using com.game.module.test;

    class WarehouseView : BaseView<WarehouseView>
    {
        public override string url
        {
            get
            {
                return "UI/Warehouse/WarehouseView.assetbundle";
            }
        }

        public override bool IsShowMoney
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
                return ViewLayer.HighLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool waiting
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override int panelID
        {
            get
            {
                return 175;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject e) => CloseView();
            // The gameObject must be set before OpenView so each panel initializes against this
            // window's child object.
            Singleton<WarehouseRight>.Instance.gameObject = FindChild("right");
            Singleton<WarehouseRight>.Instance.OpenView();
            Singleton<WarehouseLeft>.Instance.gameObject = FindChild("left");
            Singleton<WarehouseLeft>.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            // Runs before the panels close so the bag views are restored as the warehouse goes
            // away.
            Singleton<Com.Game.Module.Role.GoodsView>.Instance.OpenAll();
            Singleton<WarehouseRight>.Instance.CloseView();
            Singleton<WarehouseLeft>.Instance.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            if (!LocalVarManager.GetBool("GUIDE_WAREHOUSE"))
            {
                // The flag is written before the script starts, so a guide that fails or is
                // interrupted does not run again.
                LocalVarManager.SetBool("GUIDE_WAREHOUSE", true);
                com.game.module.Guide.GuideScriptManager.Instance.BeginScript(123);
            }
         }
    }
}
