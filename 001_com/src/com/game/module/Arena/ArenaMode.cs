using System.Collections.Generic;
using com.game;
using com.game.module.login.rolecreate;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.character;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The arena (module 19): the player's rank and last challenge (myArenaVo), the rivals near the
    /// player's rank, and the rival of the running challenge. Update codes: UPDATE_INFO the rank or
    /// the rivals changed, UPDATE_RESULT a challenge ended.
    /// </summary>
    public class ArenaMode : BaseMode<ArenaMode>
    {
        public const int UPDATE_INFO = 1;
        public const int UPDATE_RESULT = 2;

        public ArenaVo myArenaVo = new ArenaVo();
        public List<PHeroes> nearList = new List<PHeroes>();
        /// <summary>The rival of the running challenge as the fight sees him (a copy the fight does not change).</summary>
        public PlayerVo baseVsPlayerAttr { get; set; }
        /// <summary>The last challenge raised the player above his best rank.</summary>
        public bool IsGetNewRank;

        /// <summary>Asks for the player's rank and the rivals near it.</summary>
        public void ApplyArenaInfo()
        {
            AppNet.gameNet.send(Module_19.write_19_9());
            AppNet.gameNet.send(Module_19.write_19_2());
        }

        public void UpdateMyRank(ushort pos)
        {
            myArenaVo.rank = pos;
            if (myArenaVo.bestRank == 0 || pos < myArenaVo.bestRank)
            {
                myArenaVo.bestRank = pos;
            }
            DataUpdate(UPDATE_INFO);
        }

        public void UpdateNearList(List<PHeroes> list)
        {
            nearList = list;
            DataUpdate(UPDATE_INFO);
        }

        /// <summary>A won challenge that moves the player above his best rank is a new rank; the best rank itself moves when the result view has shown it (UpdateMyBestRank).</summary>
        public void UpdateChallengeResult(HeroesChallengeMsg_19_5 msg)
        {
            IsGetNewRank = msg.result == (byte)ChallengeResult.Success && (myArenaVo.bestRank == 0 || msg.pos < myArenaVo.bestRank);
            myArenaVo.rank = msg.pos;
            myArenaVo.challengeResult = msg.result;
            myArenaVo.reward = msg.challengeReward;
            myArenaVo.awardArenaCoin = msg.diamReward;
            DataUpdate(UPDATE_RESULT);
        }

        public void UpdateMyBestRank(uint rank)
        {
            if (myArenaVo.bestRank == 0 || rank < myArenaVo.bestRank)
            {
                myArenaVo.bestRank = rank;
            }
            IsGetNewRank = false;
        }

        /// <summary>The rival of a challenge (19_10): a robot that comes onto the arena map with the hero (PlayerRobotMgr).</summary>
        public void SetVsInfo(PRobot robot)
        {
            baseVsPlayerAttr = VoUtils.ToPlayerVo(robot);
            PlayerRobotMgr.Instance.SetRobot(new List<PRobot> { robot }, SetRobotAi);
        }

        /// <summary>The rival fights the hero on his own (his AI), from the other fight camp, on a map the server does not sync.</summary>
        private void SetRobotAi(PlayerDisplay enemyDisplay)
        {
            if (enemyDisplay != null)
            {
                MapParser.Instance.NeedSyn = false;
                enemyDisplay.Controller.AiController.SetAi(true);
                enemyDisplay.GetMeVoByType<PlayerVo>().fightCamp = (byte)(MeVo.instance.fightCamp == 1 ? 2 : 1);
            }
        }

        /// <summary>A rival without a name (a robot) gets a random one of his sex.</summary>
        public static string GetChallengerName(byte sex, ulong nameValue, string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            return Singleton<RoleRandomNameMode>.Instance.getRandomName(sex, nameValue);
        }
    }
}
