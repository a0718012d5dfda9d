/*
 * Hosts StateLevelView as a tab embedded in its own prefab. Init binds the StateLevelView
 * singleton to the child object, closes it, and registers it as the only entry in viewDic.
 * OpenViewStateLevel records the wanted tab in currType before opening, and HandleAfterOpenView
 * passes it to ChangeView. ChangeView closes the current tab view, opens the chosen one and turns
 * its toggle on. Toggle events from both checkboxes go through OnBtnChange.
 */
using Assets.Scripts.com.game.module.StateLevel;
using com.game.module.GuardSprite;
using com.game.module.PrimordialSpirit;
using com.game.module.test;
using System.Collections.Generic;

namespace com.game.module.StateLevel
{
    public class StateLevelMenuView : BaseView<StateLevelMenuView>
    {
        public UIToggle ckb_stateLevel;
        public UIToggle ckb_guard;
        /// <summary>
        /// ChangeView indexes this directly, so a type with no entry throws KeyNotFoundException;
        /// only StateLevelView is added.
        /// </summary>
        private Dictionary<ViewTypeMenu, TabItem> viewDic = new Dictionary<ViewTypeMenu, TabItem>();
        /// <summary>
        /// The tab that HandleAfterOpenView switches to; it is set by OpenViewStateLevel.
        /// </summary>
        private ViewTypeMenu currType;
        /// <summary>
        /// Last toggle turned on, used to ignore repeated on-events from the same toggle.
        /// </summary>
        private UIToggle curr;
        /// <summary>
        /// Null until the first ChangeView, which is why the close of the previous view is guarded.
        /// </summary>
        private TabItem currView;

        public override string url
        {
            get
            {
                return "UI/GuardSprite/StateLevelMenu.assetbundle";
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

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            ckb_stateLevel = FindInChild<UIToggle>("tab/ckb_stateLevel");
            ckb_guard = FindInChild<UIToggle>("tab/ckb_guard");

            // The singleton is bound to the embedded child and closed, so it stays hidden until
            // ChangeView opens it.
            Singleton<StateLevelView>.Instance.gameObject = FindChild("StateLevelView");
            Singleton<StateLevelView>.Instance.CloseView();
           

            viewDic.Add(ViewTypeMenu.StateLevelView, new TabItem(LanguageManager.GetWord("StateLevelMenuView_100"), ckb_stateLevel, Singleton<StateLevelView>.Instance, 5));
            
            ckb_stateLevel.onStateChange = OnBtnChange;
            ckb_guard.onStateChange = OnBtnChange;
             
        }

        protected override void HandleAfterOpenView()
        {
            ChangeView(currType);
        }

        protected override void HandleBeforeCloseView()
        {
        }

        private void OnBtnChange(bool state)
        {
            if (state)
            {
                // NGUI's UIToggle.current is the toggle that raised this event; the local name
                // shadows the curr field.
                UIToggle curr = UIToggle.current;
                if (this.curr == curr)
                {
                    return;
                }
                // ckb_guard has no entry in viewDic, so selecting it only records it as curr
                // without changing the view.
                if (curr == ckb_stateLevel)
                {
                    ChangeView(ViewTypeMenu.StateLevelView);
                }
                this.curr = curr;
            }
        }

        public void ChangeView(ViewTypeMenu type)
        {
            // Choosing the tab already shown does nothing, which also stops the re-entry from
            // setting tabBtn.value below.
            if (viewDic[type] == currView)
            {
                return;
            }
            if (currView != null)
            {
                currView.view.CloseView();
            }
            currView = viewDic[type];
            currView.view.OpenView();
            // Setting value to true can fire onStateChange. OnBtnChange then calls ChangeView with
            // the same type, which returns at the equality check.
            currView.tabBtn.value = true;
        }


        public void OpenViewStateLevel()
        {
            currType = ViewTypeMenu.StateLevelView;
            // When the view is already open, only currType is updated and ChangeView is not called
            // here.
            if (IsOpened)
            {
                return;
            }
            base.OpenView();
        }

        public override void Clear()
        {
            // The embedded view is closed before the base Clear runs.
            Singleton<StateLevelView>.Instance.CloseView();
            base.Clear();
        }
    }
}
