/*
 * Hosts two sub-panels, a diamond one and a gold one, in a single window and switches between them
 * with a pair of toggles; it also shows a popup about extra draw times. Init binds the child
 * widgets and gives the "diam" and "gold" child objects to the two singleton sub-views. It closes
 * both, then turns on one toggle so that OnTogChange opens the matching sub-view and sets the
 * title. OpenView stores the requested sub-type in m_openType, which Init reads to pick the first
 * tab. Destroy tears down both sub-views before the base view.
 */
using UnityEngine;
using PCustomDataType;
using com.game.module.test;
using com.game.data;
using com.game.module.Mall;
using com.game.vo;

namespace com.game.module.Fortunecat
{
    public class Fortunecatview : BaseView<Fortunecatview>
    {
        /// <summary>
        /// Tab toggles. Both share OnTogChange as their state-change handler and tell themselves
        /// apart through UIToggle.current.
        /// </summary>
        private UIToggle tog_diam;
        private UIToggle tog_gold;
        public GameObject tips;
        public GameObject zhuanshi;
        private UILabel title;

        /// <summary>
        /// Root of the extra-times popup, which lives under the gold panel; the fields below are
        /// its parts, found relative to this object.
        /// </summary>
        GameObject AddTimeTipsGo;
        GameObject CurGo;
        UILabel CurGetCount;
        GameObject CurVipGo;
        GameObject NextGo;
        UILabel NextGetCount;
        GameObject NextVipGo;
        GameObject jiantou;
        Button closeTimeTips;
        Button btn_quxiao;
        Button btn_queding;

        Button AddTimeBtn;
        UILabel TimeValue;
        private UIToggle lasttog;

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
        
        public override string url
        {
            get
            {
                return "UI/Fortunecat/Fortunecatview.assetbundle";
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

        /// <summary>
        /// The sub-views are given their game objects before any toggle value is set, because
        /// OnTogChange opens and closes those sub-views.
        /// </summary>
        protected override void Init()
        {
            //主界面关闭逻辑实现
            //界面关闭按键函数实现
            FindInChild<Button>("btn_close").onClick = delegate (GameObject c)
            {
                CloseView();
            };
            title = FindInChild<UILabel>("title/txt");
            tips = FindChild("tips");

            zhuanshi = FindChild("fun/zhuangshi");
            tog_diam = FindInChild<UIToggle>("fun/ckb_diam");
            tog_gold = FindInChild<UIToggle>("fun/ckb_gold");

            // When diamond mode is not open, the diamond toggle is hidden and the decoration is
            // shifted to fill the gap.
            bool showDiam = Singleton<FortunecatMode>.Instance.IsOpenDiam;
            tog_diam.SetActive(showDiam);
            UpdatePosition(showDiam);
            tog_diam.onStateChange = tog_gold.onStateChange = OnTogChange;
            //添加玛丽钻石界面
            Singleton<FortunecatDiamView>.Instance.gameObject = FindChild("diam");
            Singleton<FortunecatDiamView>.Instance.CloseView();
            //添加玛丽金币界面
            Singleton<FortunecatGoldView>.Instance.gameObject = FindChild("gold");
            Singleton<FortunecatGoldView>.Instance.CloseView();

            // First tab: gold if the caller asked for gold and gold is open, otherwise diamond if
            // it is open. If neither holds, gold is chosen without checking whether it is open.
            if (m_openType == SubType.Gold && Singleton<FortunecatMode>.Instance.IsOpenGold)
            {
                tog_gold.value = true;
            }
            else if (Singleton<FortunecatMode>.Instance.IsOpenDiam)
            {
                tog_diam.value = true;
            }
            else
            {
                tog_gold.value = true;
            }

            AddTimeTipsGo = FindChild("gold/AddTimeTips");
            CurGo = NGUITools.FindChild(AddTimeTipsGo, "tanchuang1/Cur");
            CurGetCount = NGUITools.FindInChild<UILabel>(CurGo, "getCount");
            CurVipGo = NGUITools.FindChild(CurGo, "btn_vip");
            NextGo = NGUITools.FindChild(AddTimeTipsGo, "tanchuang1/Next");
            NextGetCount = NGUITools.FindInChild<UILabel>(NextGo, "getCount");
            NextVipGo = NGUITools.FindChild(NextGo, "btn_vip");
            jiantou = NGUITools.FindChild(AddTimeTipsGo, "tanchuang1/jiantou");
            closeTimeTips = NGUITools.FindInChild<Button>(AddTimeTipsGo, "tanchuang1/btn_close");
            btn_quxiao = NGUITools.FindInChild<Button>(AddTimeTipsGo, "tanchuang1/btn_quxiao");
            btn_queding = NGUITools.FindInChild<Button>(AddTimeTipsGo, "tanchuang1/btn_queding");

            closeTimeTips.onClick = delegate (GameObject e)
            {
                AddTimeTipsGo.SetActive(false);
            };
            btn_quxiao.onClick = delegate (GameObject e)
            {
                AddTimeTipsGo.SetActive(false);
            };
            // Confirm sends the player to the mall's Pay page and hides the popup. Cancel and
            // close only hide it.
            btn_queding.onClick = delegate (GameObject c)
            {
                Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                AddTimeTipsGo.SetActive(false);
            };

            AddTimeBtn = FindInChild<Button>("gold/choujiang/Times/btn_add_times");
            TimeValue = FindInChild<UILabel>("gold/choujiang/Times/Value");
            AddTimeBtn.onClick = delegate(GameObject o) {
                OpenAddTimeTips();
            };

            // Hidden last, so the popup starts closed every time the view is built.
            AddTimeTipsGo.SetActive(false);
        }

        /// <summary>
        /// Acts only when a toggle turns on. If the diamond panel fails the open-level check, gold
        /// is forced on instead, which runs this handler again for gold. If the gold check fails,
        /// nothing changes and whatever sub-view was open stays open.
        /// </summary>
        public void OnTogChange(bool s)
        {
            if (s)
            {
                if (UIToggle.current == tog_diam)
                {
                    if (OpenLevelLimitManager.CheckOpenState(Singleton<FortunecatDiamView>.Instance.panelID, false))
                    {
                        title.text = LanguageManager.GetWord("Fortunecatview_100");
                        Singleton<FortunecatDiamView>.Instance.OpenView();
                        Singleton<FortunecatGoldView>.Instance.CloseView();
                    }
                    else
                    {
                        tog_gold.value = true;
                    }                        
                }
                else if (UIToggle.current == tog_gold)
                {
                    if (OpenLevelLimitManager.CheckOpenState(Singleton<FortunecatGoldView>.Instance.panelID, false))
                    {
                        title.text = LanguageManager.GetWord("Fortunecatview_200");
                        Singleton<FortunecatGoldView>.Instance.OpenView();
                        Singleton<FortunecatDiamView>.Instance.CloseView();
                    }
                }
            }
        }

        /// <summary>
        /// The base height is -154. Without the diamond toggle, 78 is added, so the decoration sits
        /// at y = -76.
        /// </summary>
        private void UpdatePosition(bool showDiam)
        {
            int yPos = -154;
            if (!showDiam)
                yPos += 78;
            zhuanshi.transform.localPosition = new Vector3(1, (float)yPos, 0);
        }

        /// <summary>
        /// Clears the mode's first-open flag once the window has been shown.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<FortunecatMode>.Instance.isFirstOpen = false;
        }

        protected override void HandleBeforeCloseView()
        {
            
        }

        /// <summary>
        /// Subscribes to the mode's data events; CancelUpdateHandler removes the same handler, so
        /// the two must stay paired. DataUpdated itself does nothing.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<FortunecatMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FortunecatMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
        }

        /// <summary>
        /// Each sub-view is closed, cleared and destroyed before base.Destroy, diamond after gold.
        /// </summary>
        public override void Destroy()
        {
            Singleton<FortunecatGoldView>.Instance.CloseView();
            Singleton<FortunecatGoldView>.Instance.Clear();
            Singleton<FortunecatGoldView>.Instance.Destroy();
            Singleton<FortunecatDiamView>.Instance.CloseView();
            Singleton<FortunecatDiamView>.Instance.Clear();
            Singleton<FortunecatDiamView>.Instance.Destroy();
            base.Destroy();
        }

        private SubType m_openType;
        /// <summary>
        /// With no argument the gold tab is requested; Init still falls back to another tab if gold
        /// is not open.
        /// </summary>
        public void OpenView(SubType type = SubType.Gold)
        {
            m_openType = type;
            base.OpenView();
        }

        /// <summary>
        /// Shows the popup first, then fills it. UpdateAddTimeTips may hide it again if there is no
        /// data.
        /// </summary>
        void OpenAddTimeTips() {
            AddTimeTipsGo.SetActive(true);
            UpdateAddTimeTips();
        }

        void UpdateAddTimeTips() {
            // Only the first entry of the mode's lucky-gold log list drives the popup; a null
            // entry closes it.
            var _timeTipsInfo = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0];
            if (_timeTipsInfo == null) {
                AddTimeTipsGo.SetActive(false);
                return;
            }

            if (_timeTipsInfo != null) {
                UpdateVipSpriteByVIPLevel(CurVipGo, false);

                // A nextMaxTimes of 0 means there is no next tier. Confirm is disabled, the
                // current block is moved to (94, -23) with the tier-maxed text, and the next block
                // and the arrow are hidden.
                if (_timeTipsInfo.nextMaxTimes == 0) {
                    btn_queding.isEnabled = false;

                    CurGo.transform.localPosition = new Vector3(94, -23, 0);
                    CurGetCount.text = LanguageManager.GetWord("Fortunecatview_300");

                    NextGo.SetActive(false);
                    jiantou.SetActive(false);
                }
                else {
                    UpdateVipSpriteByVIPLevel(NextVipGo, true);

                    // Example: with curMaxTimes 5 and nextMaxTimes 8, each number is formatted
                    // into its own localized text for the current and next blocks.
                    CurGetCount.text = string.Format(LanguageManager.GetWord("Fortunecatview_400"), _timeTipsInfo.curMaxTimes);
                    NextGetCount.text = string.Format(LanguageManager.GetWord("Fortunecatview_500"), _timeTipsInfo.nextMaxTimes);
                }
            }
        }

        /// <summary>
        /// Sets the background and highlight sprites of a VIP badge and writes the level into its
        /// label. The player's own VIP level is used, or that level plus one when isNext is true,
        /// so VIP 3 shows 3 in the current block and 4 in the next.
        /// </summary>
        private void UpdateVipSpriteByVIPLevel(GameObject go, bool isNext) {
            NGUITools.FindChild(go.gameObject, "background").GetComponent<UISprite>().spriteName = "VIP_background";
            NGUITools.FindChild(go.gameObject, "hightlight").GetComponent<UISprite>().spriteName = "VIP_hightlight";

            var _vipLabel = NGUITools.FindChild(go.gameObject, "Label").GetComponent<UILabel>();
            int _newVIP = isNext ? (MeVo.instance.vip + 1) : MeVo.instance.vip;
            _vipLabel.text = _newVIP.ToString();
        }
    }
}
