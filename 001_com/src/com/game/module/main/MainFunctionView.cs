/*
 * Drives a collapsible strip of function buttons (red packet, title, setting, flower) that the
 * view's own button opens and closes. Init wires the buttons and their red-dot sprites, hides
 * buttons by function mode and IS_BANSHU, then sizes the strip from how many buttons remain
 * active. Update relights the red dots once per second from FlowerMode and RedPacketMode. Opening
 * slides the nodes container to x=0 and registers a global click handler that collapses the menu
 * on any outside click; each view open starts collapsed.
 */
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.RedPacket;
using Com.Game.Module.SystemSetting;

namespace com.game.module.main
{
    internal class MainFunctionView : BaseView<MainFunctionView>
    {
        /// <summary>
        /// 功能按钮是否打开
        /// </summary>
        private bool gnIsOpen = false;

        //显示功能菜单的按钮
        private Button btnGongNeng;
        private Button btnHongBao;
        private Button btnTitle;
        private Button btnSetting;
        private Button btnFlower;

        //显示功能菜单的红点
        private UISprite hhd_gongneng;
        private UISprite hhhd_HongBao;
        private UISprite hhhd_flower;

        private GameObject gnObj;
        public UIGrid grid;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            gnIsOpen = false;
            gnObj = FindChild("nodes");
            grid = FindInChild<UIGrid>("nodes/grid");
            btnGongNeng = gameObject.GetComponent<Button>();
            btnHongBao = FindInChild<Button>("nodes/grid/btn_hongbao");
            btnTitle = FindInChild<Button>("nodes/grid/btn_title");
            btnSetting = FindInChild<Button>("nodes/grid/btn_setting");
            btnFlower = FindInChild<Button>("nodes/grid/btn_flower");

            hhd_gongneng = btnGongNeng.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_HongBao = btnHongBao.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_flower = btnFlower.gameObject.FindInChild<UISprite>("hhhd");
            hhd_gongneng.SetActive(false);
            hhhd_HongBao.SetActive(false);
            hhhd_flower.SetActive(false);
            btnGongNeng.onClick = delegate { ToggleMenuSwitch(); };
            btnHongBao.onPress = HongBaoOnClick;
            btnSetting.onPress = SettingOnClick;
            btnTitle.onPress = TitleOnClick;
            btnFlower.onPress = FlowerOnClick;

            // Registers the weikaiqi child of the title and flower buttons with
            // MainBottomRightView under ids 66 and 98; TitleOnClick checks the same id 66.
            MainBottomRightView.Instance.AddButton(66u, btnTitle.FindChild("weikaiqi"));
            MainBottomRightView.Instance.AddButton(98u, btnFlower.FindChild("weikaiqi"));

            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                btnTitle.SetActive(false);
            }
            // In TW_CHECK mode both the title and red packet buttons are hidden, and IS_BANSHU
            // hides the red packet button as well.
            btnTitle.SetActive(GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK);
            btnHongBao.SetActive(GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK);

            if (GameConfig.IS_BANSHU)
            {
                btnHongBao.SetActive(false);
            }

            // Must run after the SetActive calls above, since it sizes the strip from the active
            // buttons.
            ReSizeGrid();
        }
        /// <summary>
        /// Counts active grid children at 56 units each. With 3 active buttons, offsetX = 392 - 168
        /// = 224, the grid sits at x = -170 and the mask is 168 by 82; with 7 buttons offsetX is 0
        /// and x is -394.
        /// </summary>
        private void ReSizeGrid()
        {
            var allChild = grid.transform.childCount;
            var childNum = 0;
            for (int i = 0; i < allChild; i++)
            {
                if (grid.transform.GetChild(i).gameObject.activeSelf)
                {
                    childNum++;
                }
            }
            var offsetX = 392 - childNum * 56;
            grid.transform.localPosition = new Vector3(-394 + offsetX, 0, 0);
            var mask = this.FindInChild<UISprite>("nodes/Sprite");
            mask.SetDimensions(childNum * 56, 82);
            // Lays out the active children after the grid has moved.
            grid.Reposition();
        }

        private float nextShowTipsTime;

        public override void Update()
        {
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;

                // The toggle button's red dot lights if either the flower or red packet entry has
                // one.
                hhd_gongneng.SetActive(FlowerMode.Instance.isShowLogRed || RedPacketMode.Instance.ShowMainViewTips);
                hhhd_HongBao.SetActive(RedPacketMode.Instance.ShowMainViewTips);

                hhhd_flower.SetActive(FlowerMode.Instance.isShowLogRed);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Map type 7 hides the whole view; in every case the menu is collapsed on open.
            if (MapParser.Instance.MapVo.type == 7) //连续采集场景
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.SetActive(true);
            }
            FunctionMenuSwitch(false);
        }
        private void ToggleMenuSwitch()
        {
            FunctionMenuSwitch(!gnIsOpen);
        }
        /// <summary>
        /// Tweens gnObj to x=0 when opening or to the grid's x when closing; gnObj is deactivated
        /// at once when closing.
        /// </summary>
        private void FunctionMenuSwitch(bool open)
        {
            Vector3 pos = gnObj.transform.localPosition;
            if (open)
            {
                pos.x = 0;
            }
            else
            {

                pos.x = grid.transform.localPosition.x;
            }
            TweenPosition.Begin(gnObj, 0.2f, pos);
            gnIsOpen = open;
            gnObj.SetActive(open);
            //显示或隐藏背景遮罩
            MainTopRightView.Instance.mask.SetActive(gnIsOpen);

            // Only opening registers globalHandler, which itself ignores clicks while gnIsOpen is
            // false.
            if (gnIsOpen)
            {
                UICamera.SetUIGlobalClickHandler(globalHandler, false);
            }
        }

        private void globalHandler(GameObject target)
        {
            // Clicks on the toggle button are skipped so its own onClick does the toggling.
            if (gnIsOpen && target != btnGongNeng.gameObject)
                ToggleMenuSwitch();
        }

        /// <summary>
        /// state is not read here; each handler closes all views before opening its own.
        /// </summary>
        private void HongBaoOnClick(GameObject go, bool state)
        {
            ViewManager.CloseAllView(false, null);
            RedPacketView.Instance.OpenView();
        }

        private void SettingOnClick(GameObject go, bool state)
        {
            // Setting and title open only when CheckOpenState passes for ids 9 and 66; red packet
            // and flower open with no check.
            if (OpenLevelLimitManager.CheckOpenState(9, true))
            {
                ViewManager.CloseAllView(false, null);
                SystemSettingNewView.Instance.OpenView();
            }
        }

        private void TitleOnClick(GameObject go, bool state)
        {
            if (OpenLevelLimitManager.CheckOpenState(66, true))
            {
                ViewManager.CloseAllView(false, null);
                com.game.Module.Title.TitleView.Instance.OpenView();
            }
        }

        private void FlowerOnClick(GameObject go, bool state)
        {
            ViewManager.CloseAllView(false, null);
            Assets.Scripts.com.game.module.Flower.FlowerLogView.Instance.OpenView();
        }
    }
}
