/*
 * Runs the on-screen panel shown while the player is on a leveling-place map, where the battle
 * view opens it through TryOpen. The panel subscribes to LevelingPlaceMode and VIPModel updates.
 * When level data exists, it shows the reward amounts and a countdown driven by a repeating
 * vp_Timer. Once the countdown has dropped 60 seconds below the starting time, it may open the
 * recharge view, at most once per player on this device. SetActive slides the whole panel in or
 * out horizontally.
 */
using UnityEngine;
using Assets.Scripts.com.game.module.VIP;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.utils;
using com.game.vo;
using UnityEngine.Events;
using Com.Game.Module.RechangeAdd;

namespace Com.Game.Module.LevelingPlace
{
    /// <summary>
    /// 挂机大厅
    /// </summary>
    public class LevelingPlaceView : BaseView<LevelingPlaceView>, BattleViewNode, IView
    {
        private UILabel remainTimeLabel;
        private UILabel leftTimeLabel;
        private UILabel leftExpLabel;
        private UILabel leftBindDiamLabel;
        private UILabel labeldetails;
        private UILabel labelVipExp;

        private Button btnLeft;

        private GameObject container;
        private GameObject mainContainer;
        private int time;
        private bool isShow;

        private bool isOpen = true;

        private float lastUpdateDownCountTime = -1;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            get
            {
                return 319;
            }
        }

        public void SetObjects(UILabel label, Button stop)
        {
            this.remainTimeLabel = label;
            // The exit button stops the game through MainTopRightView, replacing any click handler
            // it already had.
            stop.onClick = Singleton<MainTopRightView>.Instance.StopGame;
        }

        protected override void Init()
        {
            mainContainer = FindChild("container");
            btnLeft = FindInChild<Button>("container/btnLeft");
            // The lambda reads the container field when clicked, so assigning container after this
            // line is fine; isOpen is passed by ref so the toggle state persists between clicks.
            btnLeft.onClick = (obj) =>
            {
                FunctionMenuSwitch(container, ref isOpen,btnLeft );
            };
            container = FindChild("container/container");
            leftTimeLabel = FindInChild<UILabel>("container/container/countdowntime");
            // All labels start empty and are filled only once level or VIP data is applied.
            leftTimeLabel.text = string.Empty;
            labelVipExp = FindInChild<UILabel>("container/container/vipExp");
            labelVipExp.text = string.Empty;
            leftExpLabel = FindInChild<UILabel>("container/container/get/Exp");
            leftExpLabel.text = string.Empty;
            leftBindDiamLabel = FindInChild<UILabel>("container/container/get/BindDiam");
            leftBindDiamLabel.text = string.Empty;
            labeldetails = FindInChild<UILabel>("container/container/rule/details");
            labeldetails.text = string.Empty;
        }

        public override void RegisterUpdateHandler()
        {
            // Must stay paired with CancelUpdateHandler; otherwise handlers pile up or keep firing
            // after close.
            Singleton<LevelingPlaceMode>.Instance.dataUpdated += UpdateLevelmsgHandler;
            Singleton<VIPModel>.Instance.dataUpdated += DataUpdatedHander;
        }

        protected override void HandleAfterOpenView()
        {
            labeldetails.text = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(319).rules;
            // Turns the growth value into a percent bonus, e.g. a value of "12500" gives (12500 -
            // 10000) / 100 = 25, shown as "25%".
            labelVipExp.text = LanguageManager.GetWord("LevelingPlace_300") + ((float.Parse(BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 13).value)-10000) / 100f) + "%";
            // The panel starts hidden and UpdateLevelMsg shows it again only when level data
            // exists.
            gameObject.SetActive(false);
            UpdateLevelMsg();
            if (Singleton<LevelingPlaceMode>.Instance.Levelmsg != null)
                time = Singleton<LevelingPlaceMode>.Instance.Levelmsg.time;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LevelingPlaceMode>.Instance.dataUpdated -= UpdateLevelmsgHandler;
            Singleton<VIPModel>.Instance.dataUpdated -= DataUpdatedHander;
        }

        private void DataUpdatedHander(object sender, int code)
        {
            // Only VIP update code 1 refreshes the bonus text, using the same formula as on open.
            if (code == 1)
            {
                labelVipExp.text = LanguageManager.GetWord("LevelingPlace_300") + ((float.Parse(BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 13).value) - 10000) / 100f) + "%";
            }
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        private void UpdateLevelmsgHandler(object sender, int code)
        {
            if (code == Singleton<LevelingPlaceMode>.Instance.UPDATE_CODE_LEVEL)
            {
                UpdateLevelMsg();
            }
        }

        private void UpdateLevelMsg()
        {
            if (Singleton<LevelingPlaceMode>.Instance.Levelmsg == null)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            // List.Find returns null when no reward has the key, so "x0" is shown. Otherwise the
            // matching entry's val is shown, e.g. "x500".
            leftExpLabel.text = Singleton<LevelingPlaceMode>.Instance.Levelmsg.reward.Find(e => e.key == 900000) != null ? "x" + Singleton<LevelingPlaceMode>.Instance.Levelmsg.reward.Find(e => e.key == 900000).val : "x0";
            leftBindDiamLabel.text = Singleton<LevelingPlaceMode>.Instance.Levelmsg.reward.Find(e => e.key == 900002) != null ? "x" + Singleton<LevelingPlaceMode>.Instance.Levelmsg.reward.Find(e => e.key == 900002).val : "x0";
            SetLeftTimeValue();
            // Cancelling first keeps repeated data updates from stacking several ticking timers.
            vp_Timer.CancelAll("UpdatePvpduelFightViewLeftTime");
            // Starts after one second and ticks once per second, with the number of seconds still
            // remaining passed as the repeat count.
            vp_Timer.In(1, UpdatePvpduelFightViewLeftTime, LevelingPlaceMode.EndTimestamp - ServerTime.Instance.Timestamp, 1f);
        }

        private void UpdatePvpduelFightViewLeftTime()
        {
            SetLeftTimeValue();
        }

        private void SetLeftTimeValue()
        {
            int second = LevelingPlaceMode.EndTimestamp - ServerTime.Instance.Timestamp;
            // Clamping keeps the label at 00:00:00 once the end timestamp has passed.
            if (second < 0) second = 0;
            string _time = TimeUtil.GetTimeHhmmss(second);
            leftTimeLabel.text = string.Format(LanguageManager.GetWord("LevelingPlace_100"), "", _time);
            // The difference is the number of seconds counted down since the start, e.g. time 3600
            // and 3540 seconds left gives 60, which triggers once per view instance because of
            // isShow.
            if (time - second >= 60 && !isShow)
            {
                isShow = true;
                showPay();
            }
        }

        public override void Update()
        {
        }

        public void showPay()
        {
            // The PlayerPrefs key is prefixed with the player id, so each player on the device
            // sees the recharge view at most once, and only while recharge is open.
            if (PlayerPrefs.GetInt(MeVo.instance.Id + "ShowLevelingPlaceRechangeAdd", 0) == 0&&Singleton<RechangeAddMode>.Instance.isOpenRecharge)
            {
                Singleton<RechangeAddView>.Instance.OpenView();
                PlayerPrefs.SetInt(MeVo.instance.Id + "ShowLevelingPlaceRechangeAdd", 1);
                PlayerPrefs.Save();
            }
        }

        public override void Clear()
        {
        }

        public bool TryOpen(BattleView battle)
        {
            // Returns false to let the battle view try other nodes when the current map is not a
            // leveling place.
            if (MapParser.Instance.isLevelingPlace)
            {
                battle.CloseTopView(false);
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                SetObjects(battle._topTimeLabel2, Singleton<MainTopRightView>.Instance.btnExit);
                OpenView();
                return true;
            }
            return false;
        }

        public void SetActive(bool active)
        {
            if (active)
            {
                Vector3 start = mainContainer.transform.localPosition;
                // Slides the container in from x = -250 to 0 over 0.5 seconds, keeping y and z.
                TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(-250, start.y, start.z), new Vector3(0, start.y, start.z),0.5f,true);
            }
            else
            {
                Vector3 start = mainContainer.transform.localPosition;
                // Reverses the slide, moving the container out to x = -250.
                TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(0, start.y, start.z), new Vector3(-250, start.y, start.z),0.5f,true);
            }
        }
    }

}
