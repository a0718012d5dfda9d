/*
 * Hosts the elf adventure screen by binding three tab views (explore, plunder, equipment) to child
 * objects of its own layout, opening them together and letting three toggles show or hide each
 * one. After opening it requests level, task, rob task and used elf data. On every update from the
 * adventure data source it refreshes the two tip markers. Closing it closes the three tab views
 * before closing itself.
 */
using UnityEngine;
using com.game.module.test;
using com.game;

namespace com.game.module.ElfAdventure
{
    class ElfAdventureView : BaseView<ElfAdventureView>
    {
        UIToggle ckb_tx;
        UIToggle ckb_get;
        UIToggle ckb_up;

        GameObject ckb_tx_hhhd;
        GameObject ckb_get_hhhd;

        public override string url
        {
            get
            {
                return "UI/ElfAdventure/ElfAdventureView.assetbundle";
            }
        }
        public override int panelID
        {
            get
            {
                return 354;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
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
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate
            {
                CloseView();
            };

       
            // Each tab view has its child object assigned before OpenView is called on it; all
            // three are opened here, and their visibility is then driven by the toggles.
            Singleton<ElfAdventureExplore>.Instance.gameObject = FindChild("explore");
            Singleton<ElfAdventureExplore>.Instance.OpenView();
            Singleton<ElfAdventurePlunder>.Instance.gameObject = FindChild("plunder");
            Singleton<ElfAdventurePlunder>.Instance.OpenView();
            Singleton<ElfAdventureEquipment>.Instance.gameObject = FindChild("equipment");
            Singleton<ElfAdventureEquipment>.Instance.OpenView();

            ckb_tx = FindInChild<UIToggle>("left/ckb_tx");
            // Each toggle passes its state straight to SetActive on its own tab's object; no
            // toggle touches another tab.
            ckb_tx.onStateChange = OnTx;
            ckb_get = FindInChild<UIToggle>("left/ckb_get");
            ckb_get.onStateChange = OnGet;
            ckb_up = FindInChild<UIToggle>("left/ckb_up");
            ckb_up.onStateChange = OnUp;

            // Tip markers exist only under the explore and plunder toggles; the equipment toggle
            // has none.
            ckb_tx_hhhd = FindChild("left/ckb_tx/tips");
            ckb_get_hhhd = FindChild("left/ckb_get/tips");
    
   
        }

        private void Updatehhhd()
        {
            // Markers follow the mode's ShowTaskTips and ShowRobTaskTips flags each time they are
            // refreshed.
            ckb_tx_hhhd.SetActive(Singleton<ElfAdventureMode>.Instance.ShowTaskTips);
            ckb_get_hhhd.SetActive(Singleton<ElfAdventureMode>.Instance.ShowRobTaskTips);
        }

        private void OnUp(bool state)
        {
            Singleton<ElfAdventureEquipment>.Instance.gameObject.SetActive(state);
        }

        private void OnGet(bool state)
        {
            Singleton<ElfAdventurePlunder>.Instance.gameObject.SetActive(state);
        }

        private void OnTx(bool state)
        {
            Singleton<ElfAdventureExplore>.Instance.gameObject.SetActive(state);
        }

        protected override void HandleAfterOpenView()
        {
            // Requests the data the tabs show; nothing here waits for the replies.
            Singleton<ElfAdventureControl>.Instance.GetAdventureLvl();
            Singleton<ElfAdventureControl>.Instance.GetAdventureTask();
           
            Singleton<ElfAdventureControl>.Instance.GetRobTask();
            Singleton<ElfAdventureControl>.Instance.UsedElf();
            
        }

        public override void CloseView()
        {
            // Closes the three tab views opened in Init before the base close runs.
            Singleton<ElfAdventureExplore>.Instance.CloseView();
            Singleton<ElfAdventurePlunder>.Instance.CloseView();
            Singleton<ElfAdventureEquipment>.Instance.CloseView();

            base.CloseView();
        }
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Ignores code and parameter: any update refreshes both tip markers.
            Updatehhhd();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ElfAdventureMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ElfAdventureMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            
        }
    }
}
