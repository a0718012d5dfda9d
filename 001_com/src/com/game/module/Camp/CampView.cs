/*
 * Shows a camp window with three tabbed sub-views (info, rank and action) held in its own
 * hierarchy, and switches between them with toggles. Init binds each singleton sub-view to a child
 * object and wires all three toggles to OnToggleChange. Opening the window refreshes the tips
 * marker, sends rank and camp requests, and then selects the info tab. OnToggleChange opens the
 * chosen sub-view and closes the other two when that panel is unlocked; otherwise it re-selects
 * the remembered toggle. Closing the window closes and clears every sub-view before closing
 * itself.
 */
using Proto;
using UnityEngine;
using Com.Game.Module.GemRefine;
using Com.Game.Utils;
using com.game.data;
using com.game.module.test;

namespace Com.Game.Module.Camp
{
    class CampView : BaseView<CampView>
    {
        private UIToggle tog_info;
        private UIToggle tog_rank;
        private UIToggle tog_action;
        private UILabel lab_title;
        private GameObject actionHHHd;
        /// <summary>
        /// This is the toggle restored when a locked tab is picked. Only the info branch stores it.
        /// </summary>
        private UIToggle m_OrgToggle;

        public override string url
        {
            get
            {
                return "UI/Camp/CampView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                return 293;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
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

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick =
            (GameObject o) =>
            {
                CloseView();
            };
            // The sub-views are singletons that take this window's child objects as their roots.
            // They must be bound before any tab opens them.
            CampInfoView.Instance.gameObject = FindChild("info");
            CampRankView.Instance.gameObject = FindChild("rank");
            CampActionView.Instance.gameObject = FindChild("action");

            tog_info = FindInChild<UIToggle>("function/info");
            tog_rank = FindInChild<UIToggle>("function/rank");
            tog_action = FindInChild<UIToggle>("function/action");
            // This tips marker sits under the action tab. It is shown when either ElfAdventureMode
            // tip flag is set.
            actionHHHd = FindChild("function/action/tips");
            lab_title = FindInChild<UILabel>("title/label");

            // All three toggles share one handler, which tells them apart through
            // UIToggle.current.
            tog_info.onStateChange = OnToggleChange;
            tog_rank.onStateChange = OnToggleChange;
            tog_action.onStateChange = OnToggleChange;
        }

        protected override void HandleAfterOpenView()
        {
            actionHHHd.SetActive(com.game.module.ElfAdventure.ElfAdventureMode.Instance.ShowRobTaskTips || com.game.module.ElfAdventure.ElfAdventureMode.Instance.ShowTaskTips);
            GemRefineMode.Instance.SendGameRankInfo(0);
            CampControl.Instance.Send115_9();
            base.HandleAfterOpenView();
            // Selects the info tab as the default each time the window opens. This runs after the
            // base open steps.
            tog_info.value = true;
        }

        /// <summary>
        /// Only a toggle turning on is acted on; a false state is ignored.
        /// </summary>
        private void OnToggleChange(bool t)
        {
            if (t)
            {
                if (UIToggle.current == tog_info)
                {
                    // The tab opens only if the sub-view's panel ID passes the level gate. Its
                    // title and the closing of the other two views depend on that check.
                    if (OpenLevelLimitManager.CheckOpenState(CampInfoView.Instance.panelID))
                    {
                        lab_title.text = LanguageManager.GetWord("CampView_100");
                        CampRankView.Instance.CloseView();
                        CampActionView.Instance.CloseView();
                        CampInfoView.Instance.OpenView();
                        m_OrgToggle = UIToggle.current;
                    }
                    else
                    {
                        // When the panel is locked, selection jumps back to the last accepted tab
                        // rather than leaving the locked tab selected.
                        m_OrgToggle.value = true;
                    }
                }
                else if (UIToggle.current == tog_rank)
                {
                    if (OpenLevelLimitManager.CheckOpenState(CampRankView.Instance.panelID))
                    {
                        lab_title.text = LanguageManager.GetWord("CampView_200");
                        CampInfoView.Instance.CloseView();
                        CampActionView.Instance.CloseView();
                        CampRankView.Instance.OpenView();
                    }
                    else
                    {
                        m_OrgToggle.value = true;
                    }
                }
                else if (UIToggle.current == tog_action)
                {
                    if (OpenLevelLimitManager.CheckOpenState(CampActionView.Instance.panelID))
                    {
                        lab_title.text = LanguageManager.GetWord("CampView_300");
                        CampInfoView.Instance.CloseView();
                        CampRankView.Instance.CloseView();
                        CampActionView.Instance.OpenView();
                    }
                    else
                    {
                        m_OrgToggle.value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Each sub-view is closed and then cleared before the window itself closes.
        /// </summary>
        public override void CloseView()
        {
            CampInfoView.Instance.CloseView();
            CampInfoView.Instance.Clear();
            CampRankView.Instance.CloseView();
            CampRankView.Instance.Clear();
            CampActionView.Instance.CloseView();
            CampActionView.Instance.Clear();
            base.CloseView();
        }
        
        /// <summary>
        /// The sender, code and param are not used. Any ElfAdventureMode update simply recomputes
        /// the tips marker.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            actionHHHd.SetActive(com.game.module.ElfAdventure.ElfAdventureMode.Instance.ShowRobTaskTips || com.game.module.ElfAdventure.ElfAdventureMode.Instance.ShowTaskTips);
        }

        /// <summary>
        /// This is paired with CancelUpdateHandler, which removes the same delegate so the window
        /// stops reacting after it is unregistered.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            com.game.module.ElfAdventure.ElfAdventureMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            com.game.module.ElfAdventure.ElfAdventureMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }
    }
}
