using System.Collections.Generic;
using com.game;
using com.game.Public.Message;
using com.game.module.Experience;
using com.game.module.login.rolecreate;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.PvpDuel
{
	using System;
	using Object = UnityEngine.Object;

	public class PVPDuelMode : BaseMode<PVPDuelMode>
	{
		public const int UPDATE_MY_PVP = 1;
		public const int UPDATE_MATCH = 2;
		public const int UPDATE_MATCH_CANCEL = 3;
		public const int UPDATE_MATCH_OK = 4;
		public const int UPDATE_DRAGONCARD = 5;
		public const int UPDATE_RANK = 6;
		public const int UPDATE_START = 7;
		public const int UPDATE_ISOPEN = 8;

		public const int UPDATE_RANK_CROSS = 9;

		private bool _isMatching;

        public bool IsActivityStart
        {
            get;
            set;
        }

        public string EnemyName
        {
            get;
            private set;
        }

        public byte EnemyJob
        {
            get;
            private set;
        }

        public PvpDuelPanelInfoMsg_36_1 MyInfo
        {
            get;
            private set;
        }

        public PvpDuelBattleResultMsg_36_9 Result
        {
            get;
            private set;
        }

        public List<PPvpDuelRank> Rank
        {
            get;
            private set;
        }

		public PvpDuelCrossRankMsg_36_13 RankCross
		{
			get;
			private set;
		}

        public PBattleRole PBattleRole
        {
            get;
            private set;
        }

        public uint DragonCard
        {
            get;
            private set;
        }

        public bool NeedWaiting
        {
            get;
            set;
        }
        
        public bool AutoMatchNext;

        private string robotName;

		//临时存储匹配后服务器回传的机器人信息
        public PlayerVo Enemy
        {
            get;
            private set;
        }

        private PlayerDisplay enemyDisplay;

		public PVPDuelMode ()
		{
#if (UNITY_IPHONE || UNITY_IOS) && !UNITY_EDITOR
			if (ApplicationConfig.LanguageId == 4)
			{
				Singleton<LanguageManager>.Instance.LoadLocaleMap(AssetManager.GetPathByLocaleLang(false, string.Concat(new object[]
				{
					"LanguageTextDatabase_",
					34,
					"_ios"
				})), false, string.Format("LanguageTextDatabase_{0}_ios", 34));
			} else if (ApplicationConfig.LanguageId == 3)
			{
				Singleton<LanguageManager>.Instance.LoadLocaleMap(AssetManager.GetPathByLocaleLang(false, string.Concat(new object[]
				{
					"LanguageTextDatabase_",
					34,
					"_ios_hk"
				})), false, string.Format("LanguageTextDatabase_{0}_ios_hk", 34));
			}
        #endif

            robotName = string.Empty;
        }

		//请求我的信息
        public void ApplyMyPVPInfo()
        {
            var ms = Module_36.write_36_1();
            AppNet.gameNet.send(ms);
        }

		//请求匹配
        public void ApplyMatch(bool _isMatch)
        {
			NeedWaiting = _isMatch;
			if (!_isMatch)
			{
				var stream = Module_36.write_36_6();
				AppNet.gameNet.send(stream);
				return;
			}

            IsActivityStart = true;
            if (IsActivityStart)
            {
                var ms = Module_36.write_36_5();
                AppNet.gameNet.send(ms);
                return;
            }

            MessageManager.Show(LanguageManager.GetWord("PVPDuelMode_100"), MessageManager.ShowType.NORMAL);
        }
		
		//申请开始战斗
        public void ApplyFight()
        {
			var ms = Module_36.write_36_10();
			AppNet.gameNet.send(ms);
        }

		//请求排行榜
        public void GetTopRank()
        {
			var stream = Module_36.write_36_4();
			AppNet.gameNet.send(stream);
        }

		//请求跨服排行榜
		public void GetCrossRank(byte page = (byte)1)
		{
			var stream = Module_36.write_36_13(page);
			AppNet.gameNet.send(stream);
		}

        internal void Mopup(MopUpOpr mopUpOpr)
        {
            var stream = Module_36.write_36_14((byte)mopUpOpr);
            AppNet.gameNet.send(stream);
        }

        internal void SendResult(PkResult pkResult)
        {
            var stream = Module_36.write_36_16((byte)pkResult);
            AppNet.gameNet.send(stream);
        }

		//************************ 服务器回应数据 *************************
        public void UpdateRank(PvpDuelRankListMsg_36_4 msg)
		{
			Rank = msg.list;
			DataUpdate(UPDATE_RANK);
		}
		/// <summary>
		/// 		跨服排行榜
		/// </summary>
		/// <param name="msg"></param>
		public void UpdateRankCross(PvpDuelCrossRankMsg_36_13 msg)
		{
			RankCross = msg;
			DataUpdate(UPDATE_RANK_CROSS);
		}

        public void UpdateMyPVPInfo(PvpDuelPanelInfoMsg_36_1 msg)
        {
			MyInfo = msg;
			DataUpdate(UPDATE_MY_PVP);
        }

        public void UpdateMatch()
        {
            NeedWaiting = true;
            DataUpdate(UPDATE_MATCH);
        }

		//取消匹配
        public void UpdateMatchCancel()
        {
			NeedWaiting = false;
			DataUpdate(UPDATE_MATCH_CANCEL);
        }
        
		//匹配成功
        public void UpdateMathOk(byte job, string name)
        {
            EnemyJob = job;

            if (string.IsNullOrEmpty(name))
            {
                name = Singleton<RoleRandomNameMode>.Instance.getRandomName(1, 0);
            }

            robotName = EnemyName = name;

			DataUpdate(UPDATE_MATCH_OK);
        }

		//战斗结束
        public void UpdateResult(PvpDuelBattleResultMsg_36_9 msg)
        {
            PkStartCountdownControl.ClearTimeEffect();
            Singleton<PVPDuelMode>.Instance.NeedWaiting = false;
            Result = msg;

            foreach (PlayerDisplay player in AppMap.Instance.playerList)
            {
                if (player == null || player.Controller == null || player.Controller.AiController == null) continue;
				player.Controller.AiController.SetAi(false);
                player.SetPetAIEnabled(false);
            }

            Singleton<PvPDuelResultView>.Instance.OpenView();

            AutoMatchNext = true;
        }

		public void UpdateDragoncard(uint num)
		{
			DragonCard = num;
			DataUpdate(UPDATE_DRAGONCARD);
		}

		public void UpdateOpen(bool isOpen)
		{
			ShowTips = isOpen;

            if(isOpen)
                Singleton<ExperienceMode>.Instance.OpenActivityOpenHintView(61);

            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(61, ShowTips));
			DataUpdate(UPDATE_ISOPEN);
		}

		public enum MopUpOpr
		{
			Confirm = 1,
			Cancel = 2,
		}

		private bool _ShowTips;

        //红点显示
        public override bool ShowTips
        {
            get { return _ShowTips && OpenLevelLimitManager.CheckOpenState(61, false); }
            set { _ShowTips = value; }
        }

        public MopUpState mopUpState;

		public enum MopUpState
		{
			No = 0,
			Ing = 1,
			Over = 2
		}

		internal void UpdateMopUpState(byte state)
		{
			mopUpState = (MopUpState)state;
			DataUpdate(UPDATE_MOPUP_STATE);
		}

        public const byte UPDATE_MOPUP_STATE = 10;

        //接收服务器发来的机器人数据
        internal void UpdateRobot(List<PRobot> list)
        {
            if (list.Count <= 0)
            {
                Enemy = null;
            }
            else
            {
				Enemy = VoUtils.ToPlayerVo(list[0]);
				Enemy.Name = string.IsNullOrEmpty(Enemy.Name) ? (robotName ?? Singleton<RoleRandomNameMode>.Instance.getRandomName(1, 0)) : Enemy.Name;
			}
			
        }

        public bool StartAi;

        internal void SetEnemy(PlayerDisplay playerDisplay)
        {
            enemyDisplay = playerDisplay;
            // The robot fights from the camp opposite the hero's, as the other duels' robots do.
            if (playerDisplay != null)
            {
                playerDisplay.GetMeVoByType<PlayerVo>().fightCamp = (byte)(MeVo.instance.fightCamp == 1 ? 2 : 1);
            }
            SetRobotAi();
        }


        public bool IsVSRobot()
        {
            return Enemy != null;
        }

        public void SetRobotAi()
        {
            if (StartAi && enemyDisplay != null && IsVSRobot() && enemyDisplay.Controller != null
                && enemyDisplay.Controller.AiController != null)
            {
                MapParser.Instance.NeedSyn = false;
                enemyDisplay.Controller.AiController.SetAi(true);
                ClearRobotInfo();
            }
        }
        
        //进城主界面
        public void OnEnterCity()
        {
            if (AutoMatchNext)
            {
                vp_Timer.In(1f, () => 
                {
                    if (Singleton<PVPDuelView>.Instance.IsOpened)
                    {
                        ApplyMatch(true);
                        AutoMatchNext = false;
                    }
                });
            }
        }

        internal void ClearRobotInfo()
        {
            enemyDisplay = null;
            StartAi = false;
        }
	}
}
