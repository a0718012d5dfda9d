/*
 * Drives the in-battle PVP duel panel: a remaining-time countdown plus the opponent's HP and MP
 * bars, level and head icon. TryOpen is the entry from BattleView on PVP or brave-duel maps; it
 * hands over the time label and hides the stop button before opening. The view opens hidden and
 * fills the opponent's info only once the opponent record from PlayerMgr is known, either after
 * the fight request or through a MapMode event. From then on, Update shows the panel and refreshes
 * both bars every frame. Closing stops the countdown timer, restores game control and flags
 * PVPDuelView to refresh its info.
 */
using UnityEngine;
using com.game;
using com.game.Public.Message;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public;
using com.game.module.Role;
using com.game.ui;
using com.game.module.map;
using com.game.module.main;
using com.game.vo;
using com.game.module.battle;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Proto;

namespace Com.Game.Module.PvpDuel
{
	/// <summary>
	/// pvp竞技决斗界面
	/// </summary>
	public class PVPFightView : BaseView<PVPFightView>, BattleViewNode
	{
		public override ViewLayer layerType
		{
            get { return ViewLayer.NoneLayer; }
		}
		private UILabel remainTimeLabel;
		/// <summary>
		/// Must run before OpenView, because UpdateLeftTime and SetLeftTimeValue write to
		/// remainTimeLabel and need it to be set.
		/// </summary>
		public void SetObjects(UILabel label, Button stop)
		{
			remainTimeLabel = label;
			stop.SetActive(false);
		}
        private UILabel vserHealthLabel;//辅助玩家面板上的生命值
        private UILabel vserMagicLabel;//辅助玩家面板上的魔法值
        private UISlider vserSldHp;//辅助玩家面板上的血条
        private UISlider vserSldMagic;//辅助玩家面板上的魔法条
        private UISprite vserHeadSprite;//头像
        private UILabel vserName;//辅助玩家名字
        private int pvHash;//转生等级和等级哈希值

        private PlayerVo vsPlayerAttr = null;//对方玩家属性

        private GameObject reborn;//转生
        private GameObject noReborn;//非转生
        private uint remainTime;
        bool isSend = false;//是否发送了协议
        /// <summary>
        /// The head sprite size is fixed here at 75x77, so any head icon set later is drawn at that
        /// size.
        /// </summary>
        protected override void Init()
        {
            pvHash = 0;
            vserHealthLabel = FindInChild<UILabel>("sld_hp/hp");
            vserMagicLabel = FindInChild<UILabel>("sld_mp/hp");
            vserSldHp = FindInChild<UISlider>("sld_hp");
            vserSldMagic = FindInChild<UISlider>("sld_mp");
            vserHeadSprite = FindInChild<UISprite>("icon_touxiang");
            reborn = FindChild("reborn");
            noReborn = FindChild("noReborn");

            vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            vserHeadSprite.SetDimensions(75, 77);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated += UpdateLeftTimeHandler;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
     
            // The view stays hidden until UpdatePlayersInfo finds an opponent record and activates
            // it.
            gameObject.SetActive(false);//先关闭界面

            UpdateLeftTime();
            // On a fresh open vsPlayerAttr is normally null, since close and Clear reset it, so
            // this returns early unless an earlier 40004 event already set the opponent.
            InitPlayerInfo();

            if (Singleton<PVPDuelMode>.Instance.NeedWaiting)
            {
                //如果是等待阶段，则屏蔽操作
                PkStartCountdownControl.SetGameControl(false);  
            }

            //申请参战
            Singleton<PVPDuelMode>.Instance.ApplyFight();

            // This is the point where the opponent is normally picked up; the next Update call
            // then activates and fills the panel.
            vsPlayerAttr = com.game.module.map.PlayerMgr.instance.getOnePlayer(); 
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= UpdateLeftTimeHandler;
        }

		protected override void HandleBeforeCloseView ()
		{
            base.HandleBeforeCloseView();
            // This runs before the IsOpened check, so the repeating countdown stops even when the
            // rest of the close handling is skipped.
            vp_Timer.CancelAll("UpdatePvpduelFightViewLeftTime");
			
			//关闭界面时数据将不会自动刷新进行界面更新
            //此处将 needUpdateInfo 设置为 true 

            if (!IsOpened)
            {
                return;
            }
            pvHash = 0;
            PkStartCountdownControl.SetGameControl(true);
            Singleton<PVPDuelMode>.Instance.NeedWaiting = false;

            Singleton<PVPDuelView>.Instance.needUpdateInfo = true;

            vsPlayerAttr = null; 
		}

        /// <summary>
        /// 初始化玩家信息
        /// </summary>
        private void InitPlayerInfo()
        {
            UpdateOtherInfo();
            UpdatePlayersInfo();
        }

        private void UpdatePlayersInfo()
        {
            if (null == vsPlayerAttr)
	        {
                return; 
	        }

            gameObject.SetActive(true);
           
            vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The head icon is chosen by the opponent's job, not by the opponent's identity.
            vserHeadSprite.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(vsPlayerAttr.job);

            // Element 1 of the returned array goes to the "lv" label and element 0 to the "reborn"
            // label, and both live under the noReborn node.
            string[] name = VoUtils.GetLevelString((uint)vsPlayerAttr.Level);
            noReborn.gameObject.FindInChild<UILabel>("lv").text = name[1];//等级
            noReborn.gameObject.FindInChild<UILabel>("reborn").text = name[0];//转生等级
        }

        /// <summary>
        /// 更新其他玩家信息
        /// </summary>
        private void UpdateOtherInfo()
        {
            UpdateVserInfo();
        }

        /// <summary>
        /// Code 2 restarts the countdown. Code 40004 fetches the opponent only if none is held, so
        /// a repeated 40004 event does not replace the current opponent. All other codes are
        /// ignored.
        /// </summary>
        private void UpdateLeftTimeHandler(object sender, int code)
        {
            if (code == 2)
            {
                UpdateLeftTime();
            }
            else if (code == 40004)
            {
                if (vsPlayerAttr == null)
                {
                    vsPlayerAttr = com.game.module.map.PlayerMgr.instance.getOnePlayer();
                }
            }
        }

		public void UpdateLeftTime()
		{
            if (MapMode.expire == 999999u)//如果是无限时副本关闭倒计时显示
            {
                remainTimeLabel.gameObject.SetActive(false);
            }
            else
            {
                remainTimeLabel.gameObject.SetActive(true);
                SetLeftTimeValue();
            }

            // Cancelling by method name first keeps a repeated call from stacking several
            // one-second timers on the label.
            vp_Timer.CancelAll("UpdatePvpduelFightViewLeftTime");
            int leftTimestamp = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            // The timer starts after 1 second, repeats once per second and runs for as many ticks
            // as there are seconds left. For example, 90 seconds left gives 90 ticks.
            vp_Timer.In(1, UpdatePvpduelFightViewLeftTime, leftTimestamp, 1);
		}

        private void UpdatePvpduelFightViewLeftTime()
        {
            SetLeftTimeValue();
        }

        private void SetLeftTimeValue()
        { 
            // Worked example: 125 seconds left gives min 2 and sec 5, which shows "02:05". A
            // negative value is clamped to "00:00", and 6000 seconds shows "100:00" because the
            // minutes are not capped.
            int leftTimestamp = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            if (leftTimestamp < 0)
            {
                leftTimestamp = 0;
            }
            int min = leftTimestamp / 60;
            string minStr = min < 10 ? ("0" + min) : min + "";
            int sec = leftTimestamp % 60;
            string secStr = sec < 10 ? ("0" + sec) : sec + "";
            remainTimeLabel.text = minStr + ":" + secStr;

            // isSend is true exactly when the countdown has reached zero, and it is recomputed on
            // every tick.
            if (leftTimestamp <= 0)
            {
                isSend = true;
            }
            else
            {
                isSend = false;
            }
        }

        /// <summary>
        /// 更新对手信息
        /// </summary>
        public void UpdateVserInfo()
        {
            if (null == vsPlayerAttr)
	        {
                return; 
	        }
            UpdateVserHealth(vsPlayerAttr.CurHp,vsPlayerAttr.Hp);
            // The MP values are cast to int before display. HP keeps its full ulong range.
            UpdateVserMagic((int)vsPlayerAttr.CurMp, (int)vsPlayerAttr.Mp);
        }

        /// <summary>
        /// 更新对手的血量
        /// </summary>
        public void UpdateVserHealth(ulong curHp, ulong hp)
        {
            if (curHp < 0)
            {
                curHp = 0;
            }
            // The label shows the current and maximum HP through VoUtils formatting, and the bar
            // tweens over 0.5 seconds to their ratio. For example, 300 of 1200 gives 0.25.
            vserHealthLabel.text = VoUtils.GetHpStringValue(curHp) + "/" + VoUtils.GetHpStringValue(hp);
            TweenSlider.Begin(vserSldHp.gameObject, 0.5f, ((float)curHp / (float)hp), UITweener.Style.Once);
        }

        /// <summary>
        /// 更新对手魔法值
        /// </summary>
        public void UpdateVserMagic(int curMp, int mp)
        {
            if (curMp < 0)
            {
                curMp = 0;
            }
            vserMagicLabel.text = curMp + "/" + mp;
            TweenSlider.Begin(vserSldMagic.gameObject, 0.5f, ((float)curMp / (float)mp), UITweener.Style.Once);
        }

        public override void Update()
        {
            base.Update();
            // While the view is still hidden, each frame retries UpdatePlayersInfo, which
            // activates the view once an opponent exists.
            if (false == gameObject.activeInHierarchy)
            {
                UpdatePlayersInfo();
            }
            UpdateVserInfo();
        }

        public override void Clear()
        {
            vsPlayerAttr = null; 
        }

        public bool TryOpen(BattleView battle)
        {
            // On any other map this returns false, leaving BattleView to try its other nodes.
            if (MapParser.Instance.IsPVPMap || MapParser.Instance.isBraveDuel)
            {
                battle.CloseTopView();
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                this.SetObjects(battle._topTimeLabel2, Singleton<MainTopRightView>.Instance.btnExit);
             
                OpenView();
                return true;
            }
            return false;
        }
	}
}
