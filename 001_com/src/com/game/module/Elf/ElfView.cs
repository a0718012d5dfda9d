/*
 * Runs the elf window as four tabs (group, store, melting, map), and each tab is backed by a
 * singleton sub-view whose gameObject Init binds to a named child. OpenView or OpenElfStore stores
 * the wanted start tab in currentId before the base open. After the window opens, TabViewHelp
 * switches on the matching toggle, and OnTogStateChange then closes the other sub-views and opens
 * the chosen one. Every tab except the map is refused while the player owns no elves, so the
 * window falls back to the map. While handlers are registered, a marker under the store toggle is
 * refreshed whenever elf or goods data changes.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Role;

namespace Com.Game.Module.Elf
{
    class ElfView : BaseView<ElfView>
    {
        /// <summary>
        /// Start-tab codes kept in currentId: 1 picks the group tab and 2 picks the store tab when
        /// the window opens.
        /// </summary>
        private enum NAVTYPE
        {
            NAV_ELFGROUP = 1,
            NAV_ELFSTORE = 2
        }
      

        public EventDelegate.Callback UpdateCallback = null;

        UIToggle tog_group;
        UIToggle tog_store;
        UIToggle tog_Melting;
        UIToggle tog_map;

        /// <summary>
        /// Set by OpenView or OpenElfStore before the base open and read by TabViewHelp; clicking
        /// tabs never changes it.
        /// </summary>
        int currentId;

        /// <summary>
        /// Last tab whose switch was accepted; when a later switch is refused, this toggle is
        /// turned back on so the selection does not stay on the refused tab.
        /// </summary>
        UIToggle m_toggle;
   
        // url
        public override string url
        {
            get { return "UI/Elf/ElfView.assetbundle";}
        }

        // 弹窗ID
        public override int panelID
        {
            get { return 308; }
        }

        // 弹窗层级
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        // 等待资源加载成功打开
        public override bool waiting
        {
            get { return true; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
            {
                CloseView();
            };

            tog_group = FindInChild<UIToggle>("function/tog_group");
            tog_store = FindInChild<UIToggle>("function/tog_store");
            tog_Melting = FindInChild<UIToggle>("function/tog_Melting");
            tog_map = FindInChild<UIToggle>("function/tog_map");  

            // Sub-views take their GameObject from this window's children, so they must be bound
            // here before any tab handler opens or closes them.
            Singleton<ElfGroupView>.Instance.gameObject = FindChild("group");
            Singleton<ElfStoreView>.Instance.gameObject = FindChild("store");
            Singleton<ElfMapView>.Instance.gameObject = FindChild("map");
            Singleton<ElfMelting>.Instance.gameObject = FindChild("melting");

          

            // One handler serves all four toggles and tells them apart through UIToggle.current.
            tog_group.onStateChange = tog_store.onStateChange = tog_Melting.onStateChange = tog_map.onStateChange = OnTogStateChange;
            Singleton<ElfSkillTips>.Instance.gameObject = FindChild("elfskilltips");
            // The skill tips panel is bound and then closed straight away, so it starts hidden.
            Singleton<ElfSkillTips>.Instance.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            UpdateTips();
            TabViewHelp();
        }

        public void OpenElfStore()
        {
            // If the store panel is still level-locked, the window does not open at all and
            // currentId keeps its old value.
            if (OpenLevelLimitManager.CheckOpenState(Singleton<ElfStoreView>.Instance.panelID, true))
            {
                currentId = (int)NAVTYPE.NAV_ELFSTORE;
                // Calls base.OpenView and not this class's override, because the override would
                // reset currentId to the group tab.
                base.OpenView();
            }

        }

        public override void OpenView()
        {
            currentId = (int)NAVTYPE.NAV_ELFGROUP;
            base.OpenView();
        }

        void TabViewHelp()
        {
        

            //未拥有精灵
            if (Singleton<ElfMode>.Instance.GetElfStroeList(0).Count <= 0)
            {

                tog_map.value = true;
                return;
            }


            if (currentId == (int)NAVTYPE.NAV_ELFGROUP)
            {
                tog_group.value = true;
                return;
            }


            if (currentId == (int)NAVTYPE.NAV_ELFSTORE)
            {
                tog_store.value = true;
                return;
            }


        }

        public void OnTogStateChange(bool state)
        {
            // The handler also fires for the toggle being switched off; only the toggle being
            // switched on does any work.
            if (!state)
                return;
            if (UIToggle.current == tog_group)
            {
                if (Singleton<ElfMode>.Instance.GetElfStroeList(0).Count <= 0)
                {
                    // Example: on the map tab with no elves, clicking group shows the ElfView_100
                    // message and turns tog_map back on.
                    m_toggle.value = true;
                    MessageManager.Show(LanguageManager.GetWord("ElfView_100"));
                    return;
                }

                // Recorded only after the elf check passes, so a refused click never becomes the
                // fallback tab.
                m_toggle = tog_group;               
                // Of the four tabs, only group and map send an ElfControl request when they are
                // selected.
                Singleton<ElfControl>.Instance.Send_110_1();
                Singleton<ElfStoreView>.Instance.CloseView();
                Singleton<ElfMapView>.Instance.CloseView();
                Singleton<ElfMelting>.Instance.CloseView();
                Singleton<ElfGroupView>.Instance.OpenView();
                return;
            }
            
            if (UIToggle.current == tog_store)
            {
                if (Singleton<ElfMode>.Instance.GetElfStroeList(0).Count <= 0)
                {
                    m_toggle.value = true;
                    MessageManager.Show(LanguageManager.GetWord("ElfView_200"));
                    return;
                }
                
                m_toggle = tog_store;
                Singleton<ElfGroupView>.Instance.CloseView();               
                Singleton<ElfStoreView>.Instance.OpenView();
                Singleton<ElfMapView>.Instance.CloseView();
                Singleton<ElfMelting>.Instance.CloseView();
                return;
            }
            if (UIToggle.current == tog_Melting)
            {
                if (Singleton<ElfMode>.Instance.GetElfStroeList(0).Count <= 0)
                {
                    m_toggle.value = true;
                    MessageManager.Show(LanguageManager.GetWord("ElfView_300"));
                    return;
                }
               
                m_toggle = tog_Melting;
                Singleton<ElfGroupView>.Instance.CloseView();
                Singleton<ElfStoreView>.Instance.CloseView();
                Singleton<ElfMapView>.Instance.CloseView();              
                Singleton<ElfMelting>.Instance.OpenView();
                return;
            }
               
            // The map tab has no elf check, so it can always be reached and serves as the fallback
            // for refused tabs.
            if (UIToggle.current == tog_map)
            {                          
                m_toggle = tog_map;
                Singleton<ElfGroupView>.Instance.CloseView();
                Singleton<ElfStoreView>.Instance.CloseView();
                Singleton<ElfMapView>.Instance.OpenView();
                Singleton<ElfMelting>.Instance.CloseView();
                Singleton<ElfControl>.Instance.Send_110_18();
                return;
            }

        }



        protected override void HandleBeforeCloseView()
        {

            // All sub-views, including the elf list and skill list views, are closed before the
            // base close runs.
            Singleton<ElfGroupView>.Instance.CloseView();
            Singleton<ElfStoreView>.Instance.CloseView();
            Singleton<ElfMapView>.Instance.CloseView();
            Singleton<ElfElfListView>.Instance.CloseView();
            Singleton<ElfSkillListView>.Instance.CloseView();
            Singleton<ElfMelting>.Instance.CloseView();
            base.HandleBeforeCloseView();
        }


        public override void Destroy()
        {
            // Each sub-view is first destroyed and then cleared, and only after that does
            // base.Destroy tear down this window.
            Singleton<ElfGroupView>.Instance.Destroy();
            Singleton<ElfStoreView>.Instance.Destroy();
            Singleton<ElfElfListView>.Instance.Destroy();
            Singleton<ElfSkillListView>.Instance.Destroy();
            Singleton<ElfMapView>.Instance.Destroy();
            Singleton<ElfMelting>.Instance.Destroy();
          

            Singleton<ElfGroupView>.Instance.Clear();
            Singleton<ElfStoreView>.Instance.Clear();
            Singleton<ElfElfListView>.Instance.Clear();
            Singleton<ElfSkillListView>.Instance.Clear();
            Singleton<ElfMapView>.Instance.Clear();
            Singleton<ElfMelting>.Instance.Clear();
            base.Destroy();


        }

        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler must undo this; both models report to the same DataUpdated.
            Singleton<ElfMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ElfMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Any ElfMode notification refreshes the marker, while a GoodsMode notification counts
            // only when it carries the UPDATE_GOODS code.
            if (Singleton<ElfMode>.Instance == sender)
            {
                UpdateTips();
            }

            if (Singleton<GoodsMode>.Instance == sender && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateTips();
            }
        }

        public void UpdateTips()
        {
            // The "hhhd" child under the store toggle is shown when at least one of the three
            // ElfMode flags is set and hidden otherwise.
            GameObject tips = NGUITools.FindChild(tog_store.gameObject, "hhhd");
            tips.SetActive(Singleton<ElfMode>.Instance.isUpLvlTips || Singleton<ElfMode>.Instance.IsUpStarTips
                || Singleton<ElfMode>.Instance.IsUpFulinTips);
        }
    }
}
