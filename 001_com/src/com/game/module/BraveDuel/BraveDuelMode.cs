/*
 * Holds the client-side state of the brave duel activity and turns server messages into view
 * updates. Each handler stores what it receives and raises DataUpdateWithParam with one of the
 * UPDATE_ codes, which listening views switch on. UpdateResult opens the result view and copies
 * AutoFight into AutoMatchNext. The next OnEnterCity then waits two seconds, reopens the duel
 * view, may buy items through UseItem and requests a new match, so with AutoFight set each
 * finished duel leads to another match request.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;
using Proto;
using com.game.Public.Message;
using OpenLevelEnum = OpenLevelLimitManager.OpenLevelEnum;
using PCustomDataType;

namespace com.game.module.BraveDuel
{
    class BraveDuelMode : BaseMode<BraveDuelMode>
    {
        /// <summary>
        /// Codes passed as the first argument of DataUpdateWithParam; listeners compare against
        /// them to choose what to refresh.
        /// </summary>
        public const byte UPDATE_INFO = 1;
        public const byte UPDATE_TIME = 2;
        public const byte UPDATE_MATCH_OK = 3;
        public const byte UPDATE_RANK = 4;

        public BraveDuelInfoMsg_111_2 braveDuelInfo;
        /// <summary>
        /// Absolute deadline on the Time.realtimeSinceStartup clock, set by UpdateTime.
        /// </summary>
        public float endTime;
        public string EnemyName { get; private set; }
        public List<PBraveDuelRank> rankList;
        public bool AutoFight;
        public bool AutoMatchNext;

        /// <summary>
        /// True while the deadline is still ahead and the activity's level requirement is met; e.g.
        /// endTime 1300 gives true at realtime 1200 and false at 1301.
        /// </summary>
        public bool isStart
        {
            get { return endTime > Time.realtimeSinceStartup && OpenLevelLimitManager.CheckOpenState((int)OpenLevelEnum.BraveDuelLevelEnum); }
        }

        public BraveDuelMode()
        {
            rankList = new List<PBraveDuelRank>();
        }

        #region 1区域信息
        public void OnInfo(BraveDuelInfoMsg_111_2 msg)
        {
            braveDuelInfo = msg;
            DataUpdateWithParam(UPDATE_INFO, msg);
        }
        #endregion

        #region 2时间
        public void UpdateTime(ushort time)
        {
            // The server sends remaining seconds, and adding them to the current realtime gives
            // the deadline; e.g. 300 at realtime 1000 gives 1300.
            endTime = Time.realtimeSinceStartup + time;

            // The experience module gets the same isStart value as the local listeners, so its
            // activity button matches this mode.
            Singleton<Experience.ExperienceMode>.Instance.DataUpdateWithParam(1, new Experience.ExperienceActBtnUpdateEvent((int)OpenLevelEnum.BraveDuelLevelEnum, isStart));
            DataUpdateWithParam(UPDATE_TIME, endTime);
            if (isStart)
            {
                Singleton<Experience.ExperienceMode>.Instance.OpenActivityOpenHintView((int)OpenLevelEnum.BraveDuelLevelEnum);
            }
        }
        #endregion

        #region 3对手信息10秒
        public void UpdateMathOk(BraveDuelMatchResultMsg_111_6 msg)
        {
            // An empty opponent name is replaced by a random one, and EnemyName is reused by
            // UpdateRobot so the robot shows the same name.
            if (string.IsNullOrEmpty(msg.name))
                msg.name = Singleton<com.game.module.login.rolecreate.RoleRandomNameMode>.Instance.getRandomName(1, 0UL);
            EnemyName = msg.name;
            DataUpdateWithParam(UPDATE_MATCH_OK, msg);
        }
        #endregion

        #region 4排行数据
        public void UpdateRank(BraveDuelRankMsg_111_3 msg)
        {
            rankList = msg.list;
            DataUpdateWithParam(UPDATE_RANK, rankList);
        }
        #endregion

        #region 8战斗结束
        public void UpdateResult(BraveDuelBattleResultMsg_111_8 msg)
        {
            Singleton<BraveDuelResultView>.Instance.OpenView(msg);
            // Decides whether the next OnEnterCity starts another match on its own.
            AutoMatchNext = AutoFight;
        }
        #endregion

        public void OnEnterCity()
        {
            if (AutoMatchNext)
            {
                // Runs two seconds later, and the follow-up steps run only if the duel view
                // actually opened.
                vp_Timer.In(2, () =>
                {
                    Singleton<BraveDuelView>.Instance.OpenView();

                    if (Singleton<BraveDuelView>.Instance.IsOpened)
                    {
                        // Compares the duel's stored hp and mp with MeVo's Hp and Mp; e.g. hp 500
                        // against Hp 1000 gives 0.5, below 0.6, so item 1 is requested with cost
                        // checks.
                        if (braveDuelInfo.hp / (float)MeVo.instance.Hp < 0.6f)
                        {
                            UseItem(1, true);
                        }
                        if (braveDuelInfo.mp / (float)MeVo.instance.Mp < 0.2f)
                        {
                            UseItem(4, true);
                        }
                        Singleton<BraveDuelControl>.Instance.ApplyMatch(true);
                        AutoMatchNext = true;
                    }
                });
            }
        }

        #region 使用道具
        /// <summary>
        /// With check set, the request is sent only when the honor score and the combined diamonds
        /// cover the cost at the item's current level; without it the request goes straight to the
        /// control.
        /// </summary>
        public void UseItem(byte id, bool check)
        {
            if (check)
            {
                var cfg = BaseDataMgr.instance.GetDataById<SysBraveDuelItemVo>(id);
                // The goodsList entry with this key holds the level used to index the cost arrays;
                // no entry means index 0.
                var curlvinfo = braveDuelInfo.goodsList.Find(k => k.key == id);

                var needLv = 0U;
                if (curlvinfo != null)
                {
                    // A level at or past the end of the honor table sends nothing; e.g. with honor
                    // of length 3, val 3 returns and val 2 uses honor[2] and diam[2].
                    if (curlvinfo.val >= cfg.honor.Length)
                        return;
                    needLv = curlvinfo.val;
                }

                if (braveDuelInfo.score < cfg.honor[needLv])//荣誉
                    return;
                // Diamonds and bound diamonds are summed, so either can cover the cost.
                if (MeVo.instance.diamond + MeVo.instance.bindingDiamond < cfg.diam[needLv])//钻石
                    return;
            }
            Singleton<BraveDuelControl>.Instance.CallUse(id);
        }
        #endregion

        #region 生成机器人
        public void UpdateRobot(List<PRobot> list)
        {
            // Only the first robot's name is filled in, and only when it is empty.
            if (list.Count > 0 && string.IsNullOrEmpty(list[0].name))
                list[0].name = EnemyName == null ? Singleton<com.game.module.login.rolecreate.RoleRandomNameMode>.Instance.getRandomName(1, 0UL) : EnemyName;
            // SetRobotAi is passed as the callback that receives the robot's display.
            Singleton<PlayerRobotMgr>.Instance.SetRobot(list, SetRobotAi);
        }
        #endregion

        #region AI
        private void SetRobotAi(PlayerDisplay enemyDisplay)
        {
            if (enemyDisplay != null)
            {
                // Sync is switched off before the robot's AI is enabled, and its camp is set
                // against the player's: camp 1 maps to 2 and any other camp to 1.
                MapParser.Instance.NeedSyn = false;
                enemyDisplay.Controller.AiController.SetAi(true);
                enemyDisplay.GetMeVoByType<PlayerVo>().fightCamp = (byte)(MeVo.instance.fightCamp == 1 ? 2 : 1);
            }
        }
        #endregion
    }
}
