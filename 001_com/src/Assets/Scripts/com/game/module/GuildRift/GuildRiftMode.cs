/*
 * Holds the client-side state of the guild rift event and announces each change to listeners
 * through DataUpdate with one of the UPDATE_* codes. Network handlers push rift info, self and
 * guild rankings, score and remaining time through the Update* methods, and views such as
 * GuildRiftRankView redraw when their code arrives. It also manages the single rival robot:
 * UpdateVserAttr builds its PlayerVo and registers it with PlayerRobotMgr, SetRobotAi turns on its
 * AI when the display is created, and UpdateResult disposes it and opens GuildRiftResultView.
 * CountdownArena must run before robots are created directly in UpdateVserAttr.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using Proto;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.GuildRift
{
    class GuildRiftMode : BaseMode<GuildRiftMode>
    {
        public PlayerVo vsPlayerAttr
        {
            get { return _vsPlayerAttr; }
            set { _vsPlayerAttr = value; }
        }
        public PlayerVo baseVsPlayerAttr { get; set; }

        private bool _isBattleEnd;

        public bool IsBattleEnd
        {
            get { return _isBattleEnd; }
            set { _isBattleEnd = value; }
        }

        /// <summary>
        /// True only while the open-level check passes and some activity time remains;
        /// RemainActTime of 0 reports the event as not started.
        /// </summary>
        public bool IsStart
        {
            get { return OpenLevelLimitManager.CheckOpenState(375, false) && RemainActTime > 0; }
        }

        /// <summary>
        /// The display of the current rival; each new rival disposes the previous one before taking
        /// its place.
        /// </summary>
        PlayerDisplay challenger;


        // core info
        public const int UPDATE_RIFT_INFO = 1;
        public const int UPDATE_SELF_RANK = 2;
        public const int UPDATE_SCORE = 3;
        public const int UPDATE_GUILD_RANK = 4;
        public const int UPDATE_ACT_CHANGE = 5;


        public uint KillNum;
        public ushort RemainActTime;
        public GuildRiftInfoMsg_103_2 RiftInfo;
        public List<PGuildRiftRank> SelfRanks;
        public uint Score;

        public List<PGuildRiftRank> GuildRanks;

        public PlayerVo PlayerVo;

        /// <summary>
        /// Upper bound for KillNum; AddKillNum stops counting once it is reached.
        /// </summary>
        public const int MaxKillNum = 10;

        public GuildRiftMode()
        {
            _vsPlayerAttr = new PlayerVo();
        }

        public void UpdateRiftInfo(GuildRiftInfoMsg_103_2 msg)
        {
            RiftInfo = msg;
            DataUpdate(UPDATE_RIFT_INFO);
        }

        public void UpdateSelfRank(List<PGuildRiftRank> ranks)
        {
            SelfRanks = ranks;
            DataUpdate(UPDATE_SELF_RANK);
        }

        public void UpdateGuildRank(List<PGuildRiftRank> ranks)
        {
            GuildRanks = ranks;
            DataUpdate(UPDATE_GUILD_RANK);
        }

        public void UpdateScore(uint score)
        {
            Score = score;

            DataUpdate(UPDATE_SCORE);
        }

        public void UpdateActTime(ushort time)
        {
            RemainActTime = time;

            DataUpdate(UPDATE_ACT_CHANGE);
        }

        /// <summary>
        /// Marks the battle ended, drops the rival display so it cannot keep fighting behind the
        /// result screen, then shows the result.
        /// </summary>
        public void UpdateResult(GuildRiftResultMsg_103_7 msg)
        {
            GuildRiftMode.Instance.IsBattleEnd = true;

            if (challenger != null)
            {
                challenger.Dispose();
                challenger = null;
            }

            Singleton<GuildRiftResultView>.Instance.OpenView(msg);
        }

        public void AddKillNum()
        {
            if (KillNum < MaxKillNum)
            {
                KillNum++;
            }
        }

        private PlayerVo _vsPlayerAttr;

        /// <summary>
        /// Builds two separate PlayerVo copies from the robot: _vsPlayerAttr is the live one,
        /// baseVsPlayerAttr keeps the starting values. The robot is always registered with
        /// PlayerRobotMgr; it is created at once only when CountdownArena has already set
        /// IsStarted.
        /// </summary>
        public void UpdateVserAttr(PRobot robot)
        {
            if (challenger != null)
            {
                challenger.Dispose();
                challenger = null;
            }

            _vsPlayerAttr = VoUtils.ToPlayerVo(robot);
            baseVsPlayerAttr = VoUtils.ToPlayerVo(robot);

            vsPlayerAttr.Id = baseVsPlayerAttr.Id = 0xFFFFFFFF;
            vsPlayerAttr.FightPoint = baseVsPlayerAttr.FightPoint = robot.fightpoint;

            vsPlayerAttr.Name = baseVsPlayerAttr.Name = robot.name;
            // The camp is offset from the player's own, so with a player camp of 1 both copies get
            // 3.
            vsPlayerAttr.fightCamp = baseVsPlayerAttr.fightCamp = (byte) (MeVo.instance.fightCamp + 2);

            List<PRobot> l = new List<PRobot>();

            l.Add(robot);

            PlayerRobotMgr.Instance.SetRobot(l, SetRobotAi);

            if (IsStarted)
            {
                PlayerRobotMgr.Instance.SetRobot(l, SetRobotAi);
                PlayerRobotMgr.Instance.CreateRobot();
            }
        }

        /// <summary>
        /// Runs as the PlayerRobotMgr callback once the robot display exists; the display's camp is
        /// set to the opposite of the player's, so camp 1 gives 2 and any other camp gives 1.
        /// </summary>
        void SetRobotAi(PlayerDisplay enemyDisplay)
        {
            if (enemyDisplay != null)
            {
                MapParser.Instance.NeedSyn = false;
                // The rival of the fight: the last one (dead) goes, this one fights.
                setChallenger(enemyDisplay);
                enemyDisplay.GetMeVoByType<PlayerVo>().fightCamp = (byte)(MeVo.instance.fightCamp == 1 ? 2 : 1);
            }
        }

        public bool IsStarted;

        /// <summary>
        /// Starts a new round: the kill count restarts at 0 and the rival is forgotten without
        /// being disposed.
        /// </summary>
        public void CountdownArena()
        {
            IsStarted = true;
            challenger = null;
            KillNum = 0;
        }

        /// <summary>
        /// Disposes any previous rival, stores the new one and switches on its AI; passing null
        /// simply clears the rival.
        /// </summary>
        public void setChallenger(PlayerDisplay roleDisplay)
        {
            if (challenger != null)
            {
                challenger.Dispose();
            }
            challenger = roleDisplay;
            if (challenger == null)
            {
                return;
            }
            challenger.Controller.AiController.SetAi(true);
        }
    }
}
