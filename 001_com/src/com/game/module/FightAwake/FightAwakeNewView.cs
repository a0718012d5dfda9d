/*
 * Acts as a two-tab container whose tabs switch between the FightAwakeView and MainImpressView
 * singletons, both bound to child objects of this view's own prefab. OpenViewbyid stores an id,
 * and after opening, HandleAfterOpenView uses it to select a tab. That tab's change handler then
 * opens one child panel and closes the other, and reuses the id to pick the MainImpressView page.
 * Red-dot markers on both toggles are refreshed on open and when GoodsMode or ImpressMode report
 * updates. Closing or destroying this view cascades to both child panels.
 */
namespace com.game.module.FightAwake
{
    using com.game.Public.Message;
    using com.game.module.test;
    using Com.Game.Module.Role;
    using UnityEngine;

    internal class FightAwakeNewView : BaseView<FightAwakeNewView>
    {     
        private UIToggle chb_Fight;
        private UIToggle chb_Impress;

        private GameObject chb_Fight_HHHd;
        private GameObject chb_Impress_HHHd;

        /// <summary>
        /// Written only by OpenViewbyid and never reset, so opening through a plain OpenView reuses
        /// whatever id was stored last (0 before any call).
        /// </summary>
        private int Openid;

        public override string url
        {
            get
            {
                return "UI/FightAwake/FightAwakeNewView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }


        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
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
                return 0xea;
            }
        }

        public override bool waiting
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            // 关闭回调
            gameObject.FindInChild<Button>("btn_close").onClick = (UIWidgetContainer.VoidDelegate)delegate (GameObject o)
            {
               this.CloseView();
            };
            // The child panels take their game objects from inside this view, so these assignments
            // must happen before either child is opened.
            Singleton<FightAwakeView>.Instance.gameObject = this.FindChild("FightAwakeView");
            Singleton<MainImpressView>.Instance.gameObject = this.FindChild("MainImpressView");
            chb_Fight = this.FindInChild<UIToggle>("function/chb_Fight");
            chb_Impress = this.FindInChild<UIToggle>("function/chb_Impress");

            chb_Fight_HHHd = FindChild("function/chb_Fight/hhhd");
            chb_Impress_HHHd = FindChild("function/chb_Impress/hhhd");
            chb_Impress.SetActive(OpenLevelLimitManager.CheckOpenState(393)); // 冲刺入口

            // One handler serves both toggles and tells them apart through UIToggle.current.
            chb_Fight.onStateChange = chb_Impress.onStateChange = onStateChange;
        }


        private void onStateChange(bool state)
        {
            // Calls with state false are ignored, so only the toggle being switched on drives the
            // panels.
            if (state)
            {
                if (UIToggle.current == chb_Fight)
                {
                    Singleton<FightAwakeView>.Instance.OpenView();
                    Singleton<MainImpressView>.Instance.CloseView();
                }
                else if (UIToggle.current == chb_Impress)
                {
                    // 如果冲刺系统未开放 提示开放条件
                    if(!OpenLevelLimitManager.CheckOpenState(393))
                    {
                        MessageManager.Show(LanguageManager.GetWord("FightAwakeNewView_100"), MessageManager.ShowType.NORMAL);
                        return;
                    }

                    Singleton<FightAwakeView>.Instance.CloseView();

                    // The stored id picks the page: 394 opens NAV_RESOLVE, while 393 and any other
                    // id open NAV_IMPRESS. For example, after OpenViewbyid(234), clicking this tab
                    // opens NAV_IMPRESS.
                    if (Openid == 393)
                    {
                        Singleton<MainImpressView>.Instance.openViewByType(MainImpressView.MainImpressType.NAV_IMPRESS);
                    }
                    else if (Openid == 394)
                    {
                        Singleton<MainImpressView>.Instance.openViewByType(MainImpressView.MainImpressType.NAV_RESOLVE);
                    }
                    else
                        Singleton<MainImpressView>.Instance.openViewByType(MainImpressView.MainImpressType.NAV_IMPRESS);

                }
            }
        }

        // 直接打开入口界面
        public void OpenViewbyid(int id)
        {
            // Stored before opening so that HandleAfterOpenView can read it.
            Openid = id;
            base.OpenView();
        }

        #region 红点检测

        public void UpdateHHHd()
        {
            // Each marker mirrors a flag held by its model; nothing is computed here.
            chb_Fight_HHHd.SetActive(Singleton<FightAwakeMode>.Instance.ShowTips);
            chb_Impress_HHHd.SetActive(Singleton<ImpressMode>.Instance.isShowHHHD);
        }

        #endregion

        #region 重写父类方法

        /// <summary>
        /// 处理打开界面
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            //检测红点
            UpdateHHHd();
            // Id 234 selects the fight tab, and 393 or 394 select the second tab; any other id
            // selects nothing. The selection is deferred 0.2 seconds through vp_Timer, so
            // onStateChange runs after that delay rather than inside the open call.
            switch (Openid)
            {
                case 234:
                    vp_Timer.In(0.2f, delegate ()
                    {
                        chb_Fight.value = true;
                    }, null);
                    break;

                case 393:
                    vp_Timer.In(0.2f, delegate ()
                    {
                        chb_Impress.value = true;
                    }, null);
                    break;
                case 394:
                    vp_Timer.In(0.2f, delegate ()
                    {
                        chb_Impress.value = true;
                    }, null);
                    break;
            }
        }

        /// <summary>
        /// 注册数据更新监听
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            // Pairs with CancelUpdateHandler, which must remove the same DataUpdated method from
            // the same two events.
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ImpressMode>.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// 取消数据更新监听
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ImpressMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// 数据更新
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance)
            {

                // ImpressMode.GetShowHHHD is called before UpdateHHHd reads
                // ImpressMode.isShowHHHD, so this order must be kept.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    Singleton<ImpressMode>.Instance.GetShowHHHD();
                    UpdateHHHd();
                }

            }
            else if (sender == Singleton<ImpressMode>.Instance)
            {
                // Every ImpressMode code listed here leads to the same red-dot refresh, guarded by
                // a null gameObject check, and unlisted codes are ignored.
                if (code == ImpressMode.UPDATE_EQUIP_IMPRESS)
                {
                    if (gameObject != null)
                        UpdateHHHd();
                }
                else if (code == ImpressMode.UPDATE_RESOLVE)
                {
                    if (gameObject != null)
                        UpdateHHHd();
                }
                else if (code == ImpressMode.UPDATE_CHIP)
                {
                    if (gameObject != null)
                        UpdateHHHd();
                }
                else if (code == ImpressMode.UPDATE_BUY)
                {
                    if (gameObject != null)
                        UpdateHHHd();
                }
                else if (code == ImpressMode.UPDATE_BAG_IMPRESS)
                {
                    if (gameObject != null)
                        UpdateHHHd();
                }
                else if (code == 7)
                {
                    if (gameObject != null)
                        UpdateHHHd();
                }
            }
        }

        /// <summary>
        /// 关闭界面前的处理
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // Both child panels are closed before the base close runs.
            Singleton<FightAwakeView>.Instance.CloseView();
            Singleton<MainImpressView>.Instance.CloseView();
            base.HandleBeforeCloseView();
        }

        /// <summary>
        /// 销毁界面
        /// </summary>
        public override void Destroy()
        {
            // Each child panel is destroyed and then cleared before the base destroy runs.
            Singleton<FightAwakeView>.Instance.Destroy();
            Singleton<MainImpressView>.Instance.Destroy();
            Singleton<FightAwakeView>.Instance.Clear();
            Singleton<MainImpressView>.Instance.Clear();
            base.Destroy();
        }
        #endregion
    }
}
