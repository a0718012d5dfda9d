/*
 * Container settings view whose two tab toggles switch between an on-hook settings panel and a
 * window settings panel. Each panel is a singleton view. Init hands each panel a child object of
 * this view, wires the tabs to open or close them, and loads stored settings. Closing the
 * container saves the settings and closes both panels.
 */
using System;
using com.game.module.test;

namespace Com.Game.Module.SystemSetting
{
    public class SystemSettingNewView : BaseView<SystemSettingNewView>
    {
        private UIToggle tog_Onhook;
        private UIToggle tog_Window;
     

        public override string url
        {
            get
            {
                return "UI/SystemSetting/SystemSettingNewView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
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
            this.FindInChild<Button>("btn_close").onClick = (go) => CloseView();

            tog_Onhook = this.FindInChild<UIToggle>("tab/tog_onhook");
            tog_Window = this.FindInChild<UIToggle>("tab/tog_window");
            // Gives each singleton panel a child object of this view as its gameObject. This must
            // happen before the tab handlers can fire, because those handlers call OpenView and
            // CloseView on these singletons.
            Com.Game.Module.SystemSetting.OnhookSettingView.Instance.gameObject = this.FindChild("onhook");
            Com.Game.Module.SystemSetting.SystemSettingView.Instance.gameObject = this.FindChild("window");
            

            tog_Onhook.onStateChange = onTogOnhook;
            tog_Window.onStateChange = onTogWindow;
           
            // Any exception while reading stored settings is swallowed, so Init still completes
            // and the tabs stay wired.
            try
            {
                Com.Game.Module.SystemSetting.SystemSettingMode.Instance.ReadSystemSettingFromLocal();
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// The tab's state drives its panel: turning on opens the window panel, turning off closes
        /// it.
        /// </summary>
        private void onTogWindow(bool state)
        {
            if (state)
            {
                Com.Game.Module.SystemSetting.SystemSettingView.Instance.OpenView();
            }
            else
            {
                Com.Game.Module.SystemSetting.SystemSettingView.Instance.CloseView();
            }
        }

        private void onTogOnhook(bool state)
        {
            if (state)
            {
                Com.Game.Module.SystemSetting.OnhookSettingView.Instance.OpenView();
            }
            else
            {
                Com.Game.Module.SystemSetting.OnhookSettingView.Instance.CloseView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            
        }

        /// <summary>
        /// Settings are saved before the panels close, and both panels are closed so neither stays
        /// open once the container is gone.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            SystemSettingMode.Instance.SaveSystemSettingToLocal();
            Com.Game.Module.SystemSetting.SystemSettingView.Instance.CloseView();
            Com.Game.Module.SystemSetting.OnhookSettingView.Instance.CloseView();
        }
    }
}
