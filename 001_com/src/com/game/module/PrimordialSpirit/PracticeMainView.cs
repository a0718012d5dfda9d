/*
 * Hosts three practice tabs (medicine, contract and magic loop) inside one window, and pairs each
 * tab's toggle with a singleton sub-view bound to a child node. OpenView records the requested
 * tab. After opening, a one-frame coroutine switches that tab's toggle on, and its onChange runs
 * TabViewOnClick and then onChangeView, which closes the previous sub-view, opens the new one and
 * sets the title. The ids 372, 373 and 374 serve both as function-open checks and as rules window
 * ids for the magic loop, contract and medicine tabs. While the window is open, Update refreshes
 * each tab's "hhhd" marker from its mode's ShowTips once a second.
 */
namespace com.game.module.PrimordialSpirit
{
    using com.game;
    using com.game.module.Alchemy.Medicine;
    using com.game.module.Contract;
    using com.game.module.test;
    using com.game.Public.Rules;
    using com.game.vo;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Assets.Scripts.com.game.module.MagicLoop;
    /// <summary>
    /// Bundles a tab's title, toggle, sub-view and function id; the toggle is shown only while
    /// GameConfig reports that function as open.
    /// </summary>
    public class TabItem
    {
        public string title;
        public UIToggle tabBtn;
        public IView view;
        public int panelId;
        public TabItem(string title, UIToggle tabBtn, IView view, int panelId)
        {
            this.title = title;
            this.tabBtn = tabBtn;
            this.panelId = panelId;
            this.view = view;
            // Runs during construction, so a tab whose function is closed starts out hidden.
            this.CheckIsOpen();
        }

        public void CheckIsOpen()
        {
            this.tabBtn.SetActive(GameConfig.isFuncOpen(this.panelId));
        }
    }

    internal class PracticeMainView : BaseView<PracticeMainView>
    {
        /// <summary>
        /// Keyed by tab type and filled once in initTabView; the indexer throws for any type that
        /// was never added.
        /// </summary>
        private Dictionary<PracticeViewType, TabItem> viewDic = new Dictionary<PracticeViewType, TabItem>(); 
        public Button btn_close;
        public PracticeViewType currentClickNavID;
        /// <summary>
        /// The tab whose sub-view is currently open; its view is closed before another tab's view
        /// is opened.
        /// </summary>
        public TabItem currViewItem;
        public UIToggle chkMedicine;
        public UIToggle ckb_contract;
        public UIToggle ckb_MagicLoop;
        private GameObject hhhd_medicine;
        private GameObject hhhd_contract;
        private GameObject hhhd_MagicLoop;
        private UILabel txtTitle;
        private UIWidgetContainer rules;
        /// <summary>
        /// Time after which Update next refreshes the markers; because it starts at zero, the first
        /// Update refreshes at once.
        /// </summary>
        private float nextShowTipsTime;
        public override string url
        {
            get
            {
                return "UI/PrimordialSpirit/PrimordialSpiritView.assetbundle";
            }
        }

        public override bool isDestroy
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
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 373;
            }
        }

        public void OpenView(PracticeViewType viewType = PracticeViewType.Medicine)
        {
            this.currentClickNavID = viewType;
            base.OpenView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            this.btn_close = base.FindInChild<Button>("btn_close");
            this.btn_close.onClick = delegate(GameObject go)
            {
                CloseView();
            };
            this.txtTitle = base.FindInChild<UILabel>("diban/title_bg/label");
            initTabView();
        }

        private void initTabView()
        {
            this.ckb_contract = base.FindInChild<UIToggle>("tab/ckb_contract");
            this.chkMedicine = base.FindInChild<UIToggle>("tab/ckb_medicine");
            this.ckb_MagicLoop = base.FindInChild<UIToggle>("tab/ckb_magicLoop");
            rules = base.FindInChild<UIWidgetContainer>("rule");
            rules.onClick = delegate(GameObject go)
            {
                // Each tab opens the rules window with the same id it uses for its open check.
                if (this.currentClickNavID == PracticeViewType.MagicLoop)
                {
                    RulesView.instance.ShowWindow(372);
                }
                else if (currentClickNavID == PracticeViewType.Contract)
                {
                    RulesView.instance.ShowWindow(373);
                }
                else if (currentClickNavID == PracticeViewType.Medicine)
                {
                    RulesView.instance.ShowWindow(374);
                }
            };
            // Stays hidden until onChangeView selects a tab that shows it.
            rules.SetActive(false);
            this.hhhd_medicine = NGUITools.FindChild(chkMedicine.gameObject, "hhhd");
            this.hhhd_medicine.SetActive(false);
            this.hhhd_contract = ckb_contract.FindChild("hhhd");
            this.hhhd_contract.SetActive(false);
            this.hhhd_MagicLoop = ckb_MagicLoop.FindChild("hhhd");
            this.hhhd_MagicLoop.SetActive(false);

            // Each sub-view singleton is bound to its child object here and kept hidden until its
            // tab is chosen.
            Singleton<MedicineView>.Instance.gameObject = this.FindChild("Medicine");
            Singleton<MedicineView>.Instance.gameObject.SetActive(false);
            Singleton<ContractView>.Instance.gameObject = this.FindChild("ContractView");
            Singleton<ContractView>.Instance.gameObject.SetActive(false);
            Singleton<MagicLoopView>.Instance.gameObject = this.FindChild("MagicLoopView");
            Singleton<MagicLoopView>.Instance.gameObject.SetActive(false);

            viewDic[PracticeViewType.Contract] = new TabItem(LanguageManager.GetWord("PracticeMainView_500"), ckb_contract, 
                Singleton<ContractView>.Instance, 373);
            viewDic[PracticeViewType.Medicine] = new TabItem(LanguageManager.GetWord("PracticeMainView_200"), chkMedicine, 
                Singleton<MedicineView>.Instance, 374);
            viewDic[PracticeViewType.MagicLoop] = new TabItem(LanguageManager.GetWord("PracticeMainView_600"), ckb_MagicLoop,
                 Singleton<MagicLoopView>.Instance, 372);
           
            // All three toggles share one handler, which tells them apart through
            // UIToggle.current.
            EventDelegate.Add(this.ckb_contract.onChange, new EventDelegate.Callback(this.TabViewOnClick));
            EventDelegate.Add(this.chkMedicine.onChange, new EventDelegate.Callback(this.TabViewOnClick));
            EventDelegate.Add(this.ckb_MagicLoop.onChange, new EventDelegate.Callback(this.TabViewOnClick));
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // Sets the medicine marker right away instead of waiting for the first Update refresh.
            this.hhhd_medicine.SetActive(Singleton<MedicineMode>.Instance.ShowTips);
            TabItem item = viewDic[currentClickNavID];
            if (item != null)
            {
                // The toggle is switched on from a coroutine, and its onChange does the actual
                // opening of the sub-view.
                CoroutineManager.StartCoroutine(delayToChangeToggle(item.tabBtn));
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Closes every sub-view, not only the current one.
            foreach (TabItem item in viewDic.Values)
            {
                item.view.CloseView();
            }
            base.HandleBeforeCloseView();
        }

        public override void Destroy()
        {
            foreach (TabItem vd in viewDic.Values)
            {
                vd.view.Clear();
            }
            viewDic.Clear();
        }

        private void TabViewOnClick()
        {
            // Set whenever a toggle turned on, whether or not its function is open.
            bool flag = false;
            if (UIToggle.current.Equals(this.chkMedicine))
            {
                // Change events also fire when a toggle turns off; only a change to true
                // continues.
                if (UIToggle.current.value)
                {
                    // If the check fails, currentClickNavID keeps the previous tab, so
                    // onChangeView reopens that tab and switches its toggle back on.
                    if (OpenLevelLimitManager.CheckOpenState(374, true))
                    {
                        this.currentClickNavID = PracticeViewType.Medicine;
                    }
                    flag = true;
                }
            }
            else if (UIToggle.current.Equals(this.ckb_contract))
            {
                if (this.ckb_contract.value)
                {
                    if (OpenLevelLimitManager.CheckOpenState(373, true))
                    {
                        this.currentClickNavID = PracticeViewType.Contract;
                    }
                    flag = true;
                }
            }
            else if (UIToggle.current.Equals(this.ckb_MagicLoop) && UIToggle.current.value)
            {
                if (OpenLevelLimitManager.CheckOpenState(372, true))
                {
                    this.currentClickNavID = PracticeViewType.MagicLoop;
                }
                flag = true;
            }
            if (flag)
            {
                this.onChangeView(this.currentClickNavID);
            }

            // Any pending updateCallback runs once after the tab change and is then cleared, so
            // later changes do not repeat it.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        private void onChangeView(PracticeViewType type)
        {
            TabItem item = viewDic[type];
            if (item != null)
            {
                if (currViewItem != null)
                {
                    currViewItem.view.CloseView();
                }
                currViewItem = item;
            }
            // The rules button shows for the contract and medicine tabs and is hidden for magic
            // loop.
            if (type == PracticeViewType.Contract || type == PracticeViewType.Medicine)
            {
                rules.SetActive(true);
            }
            else
            {
                rules.SetActive(false);
            }
            currViewItem.tabBtn.value = true;
            this.currViewItem.view.OpenView();
            this.txtTitle.text = currViewItem.title;
        }

        private System.Collections.IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            // Waits one frame before switching the toggle on.
            yield return 0;

            // Setting value raises the toggle's onChange, which leads to TabViewOnClick.
            toggle.startsActive = true;
            toggle.value = true;
        }


        public override void Update()
        {
            // For example, a refresh at Time.time 10.2 schedules the next one for 11.2.
            if (Time.time > nextShowTipsTime)
            {
                this.hhhd_medicine.SetActive(Singleton<MedicineMode>.Instance.ShowTips);
                this.hhhd_contract.SetActive(Singleton<ContractMode>.Instance.ShowTips);
                this.hhhd_MagicLoop.SetActive(Singleton<MagicLoopMode>.Instance.ShowTips);
                nextShowTipsTime = Time.time + 1;
            }
        }
    }
}
