/*
 * Shows the map window, which holds a current-map panel and a world-map panel switched by two
 * toggles, plus a level-gated button that opens the line-selection view. Init binds the toggles,
 * gives each sub-view singleton its child node and wires the buttons. From then on the panels open
 * and close only through toggle state. After opening, the window asks SystemSettingMode for the
 * player's current instance, and UpdateMyInstance writes the resulting count into the line
 * button's label. The window closes itself when MapMode reports code 40000.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.module.map;
using com.game.vo;
using com.game.Public.Message;
using Com.Game.Module.SystemSetting;
using com.game.Public.Confirm;
using com.u3d.bases.debug;
using UnityEngine;
using Assets.Scripts.com.game.module.SystemSetting;

namespace Assets.Scripts.com.game.module.Map
{
    class MapView : BaseView<MapView>
    {
 

        /// <summary>
        /// 标记之前打开的地图界面类型，true为世界地图，false为当前地图。
        /// </summary>
        private bool openWorldMap;

        /// <summary>
        /// 分线按钮。
        /// </summary>
        private Button btnFenXian;
      
        /// <summary>
        /// 分线视图。
        /// </summary>
        private GameObject fenXianView;
        /// <summary>
        /// 分线数量
        /// </summary>
        private UILabel lblFenXian;

        /// <summary>
        /// 关闭按钮。
        /// </summary>
        private Button btnClose;

        /// <summary>
        /// Starts with the world map flagged, and Clear restores the same value.
        /// </summary>
        public MapView()
        {
            this.openWorldMap = true;
        }

        public override string url
        {
            get
            {
                return "UI/Map/MapView.assetbundle";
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

        /// <summary>
        /// 初始化界面元素。
        /// </summary>
        protected override void Init()
        {
            this.FindInChild<UIToggle>("toggleCur").onStateChange = onToggleCur;
            this.FindInChild<UIToggle>("toggleWorld").onStateChange = onToggleWorld;

            // Each sub-view singleton is given its node under this window, so both panels live
            // inside this view's hierarchy.
            Singleton<SubCurMapView>.Instance.gameObject = this.FindChild("curMap");
            Singleton<SubWorldMapView>.Instance.gameObject = this.FindChild("worldMap");

            btnClose = FindInChild<Button>("btnClose");
            btnClose.onClick = go => CloseView();

            btnFenXian = FindInChild<Button>("curMap/fenxianButton");
            // Below level 40 only the MapView_100 message is shown and nothing opens.
            btnFenXian.onClick = go =>
            {
                //40级可以开启分线
                if (MeVo.instance.Level >= 40)
                {
                    Singleton<com.game.module.SystemSetting.FenXianView>.Instance.OpenView();
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("MapView_100"), MessageManager.ShowType.NORMAL);
                }
            };

            lblFenXian = FindInChild<UILabel>("curMap/fenxianButton/Label");
            lblFenXian.text = LanguageManager.GetWord("MapView_200");
        }

        /// <summary>
        /// 添加数据监听。
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler must remove this same method. Otherwise each reopen adds another
            // handler and DataUpdated runs several times per event.
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// 取消数据监听。
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// 监听数据更新。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        public override void DataUpdated(object sender, int code)
        {
            // Checking the sender stops code 40000 raised by any other source from closing the
            // window.
            if (sender == Singleton<MapMode>.Instance && code == 40000)
            {
                CloseView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<SystemSettingMode>.Instance.RequestMy_instance();
        }

        private void onToggleCur(bool state)
        {
            if (state == true) 
            {
                // Each tab puts the close button at its own spot: 453,220 for the current map and
                // 454,233 for the world map.
                btnClose.transform.localPosition = new Vector3(453, 220, 0);
                Singleton<SubCurMapView>.Instance.OpenView();
            }
            else
            {
                Singleton<SubCurMapView>.Instance.CloseView();
            }
        }

        private void onToggleWorld(bool state)
        {
            if (state == true)
            {
                btnClose.transform.localPosition = new Vector3(454, 233,0);
                Singleton<SubWorldMapView>.Instance.OpenView();
            }
            else
            {
                Singleton<SubWorldMapView>.Instance.CloseView();
            }
        }

        public override void Clear()
        {
            // Only the current-map panel is cleared here.
            Singleton<SubCurMapView>.Instance.Clear();
            this.openWorldMap = true;
        }

        public override void CloseView()
        {
            // The line view is closed first so it does not stay open after the map it was opened
            // from. Both panels close before the base view does.
            Singleton<com.game.module.SystemSetting.FenXianView>.Instance.CloseView();
            Singleton<SubCurMapView>.Instance.CloseView();
            Singleton<SubWorldMapView>.Instance.CloseView();
            base.CloseView();
        }

        public void UpdateMyInstance()
        {
            //更新实例
            uint myInstance = Singleton<SystemSettingMode>.Instance.My_instance;
            int maxNum = Singleton<SystemSettingMode>.Instance.getListNum(myInstance);

            // For example, if getListNum returns 5, the label reads 5 followed by the MapView_300
            // word.
            lblFenXian.text = maxNum.ToString()+ LanguageManager.GetWord("MapView_300");
        }

    }
}
