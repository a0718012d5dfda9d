/*
 * Runs a local practice version of the melee battle: it spawns computer-controlled opponents at
 * the player's position and counts the player's kills and deaths in a new PvpLdRealRecordMsg_59_5
 * held by the PVPLuanDouMode singleton. When the player reaches five kills, it hands off to the
 * copy result flow. Start must run first, since it builds the robots and the title list that
 * OnePlayerDeth reads. Most deaths schedule a timed revive, but the player's own death does not.
 * Changes are announced through PVPLuanDouMode.DataUpdate, with 1003 for the tally and 1004 for a
 * new title. Dispose removes the robots, drops the shared record and cancels pending revives.
 */
using Com.Game.Module.Copy;
using com.game.data;
using com.game.manager;
using com.game.module.copy;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.character;
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.game.module.PVPLd
{
    public class LuanDouMiniMode : BaseMode<LuanDouMiniMode>
    {
        /// <summary>
        /// 机器人数量
        /// </summary>
        public const int RobotNum = 5;

        /// <summary>
        /// 机器人属性占玩家属性比
        /// </summary>
        public const float RobotAttrRatio = 0.3f;

        /// <summary>
        /// 玩家死亡后复活的时间
        /// </summary>
        public const float ReliveTime = 5.0f;

        /// <summary>
        /// 成功条件击杀数量
        /// </summary>
        public const int SUCC_COND_KILL_NUM = 5;

        /// <summary>
        /// Key: 玩家 Value: 拿到玩家PlayerVo时的PlayerVo
        /// </summary>
        public Dictionary<PlayerVo, PlayerVo> playerVoMap = new Dictionary<PlayerVo, PlayerVo>();
        /// <summary>
        /// 机器人职业随机
        /// </summary>
        int[] jobArr = new int[] { 1, 2, 3 };
        /// <summary>
        /// 机器人唯一ID
        /// </summary>
        ulong RobotID = 1000;

        /// <summary>
        /// Titles of type 6 sorted by id; index k holds the title shown once the kill count reaches
        /// k.
        /// </summary>
        List<SysTitleVo> titleList = new List<SysTitleVo>();

        /// <summary>
        /// 开启乱斗小场景
        /// </summary>
        public void Start()
        {
            //初始化机器人数据
            CreateRobot();

            titleList = BaseDataMgr.instance.GetTitleListByType(6);
            titleList = titleList.OrderBy(p => p.id).ToList();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        void CreateRobot()
        {
            // The new record replaces any previous one on PVPLuanDouMode, and roleNum starts at 1
            // so the player is counted before any robots are added.
            PvpLdRealRecordMsg_59_5 battleInfo = new PvpLdRealRecordMsg_59_5();
            Singleton<PVPLuanDouMode>.Instance.battleInfo = battleInfo;
            battleInfo.roleNum = 1;
            playerVoMap.Clear();

            AddRobot(RobotNum);
        }

        /// <summary>
        /// 没有在场景中创建角色,战斗过程中动态添加(原则上一开始已经添加，保留方法已备其他业务使用)
        /// </summary>
        public void AddRobot(int roleNum)
        {
            // roleNum is raised before the loop, so the camps below are based on the new total.
            // Starting from 1 and adding 5 gives 6, so the robots get camps 16 to 20, one distinct
            // camp each.
            Singleton<PVPLuanDouMode>.Instance.battleInfo.roleNum += (byte)roleNum;

            //机器人
            for (int i = 0; i < roleNum; i++)
            {
                // Two identical copies are built for each robot. strPlayerVo is registered with
                // PlayerMgr and used as the map key, and playerVo is kept as the value.
                PlayerVo playerVo = new PlayerVo();
                PlayerVo strPlayerVo = new PlayerVo();
                strPlayerVo.fightCamp = playerVo.fightCamp = (byte)(Singleton<PVPLuanDouMode>.Instance.battleInfo.roleNum + i + 10);

                strPlayerVo.isMachine = playerVo.isMachine = true;

                byte Job = 0;
                // The first three robots take jobs 1, 2 and 3 in order. The rest pick one at
                // random, because the integer Range excludes its upper bound and so yields an
                // index from 0 to 2.
                if (i < jobArr.Length) Job = (byte)jobArr[i];
                else Job = (byte)jobArr[UnityEngine.Random.Range(0, jobArr.Length)];

                strPlayerVo.job = playerVo.job = Job;

                // Ids come from a pre-increment starting at 1000, so the first robot is 1001. The
                // counter is never reset, so later calls keep counting upward.
                strPlayerVo.Id = playerVo.Id = ++RobotID;

                var info = BaseDataMgr.instance.GetSysRoleBaseInfo(strPlayerVo.job);
                strPlayerVo.ModelID = playerVo.ModelID = info.Model;
                strPlayerVo.ClothUrl = playerVo.ClothUrl = "Model/Role/" + info.Model + "/Model/" + info.Model + ".assetbundle";
                strPlayerVo.WeaponId = playerVo.WeaponId = (uint)info.weapon;
                strPlayerVo.Level = playerVo.Level = MeVo.instance.Level;

                // Ration is drawn between 0.1 and 0.3 and passed as a divisor of the player's
                // attributes; for example, 0.25 gives a divisor of 4 and 0.1 gives 10.
                float Ration = UnityEngine.Random.Range(0.1f, RobotAttrRatio);
                strPlayerVo.setAttrWithDiv(MeVo.instance, 1 / Ration);
                playerVo.setAttrWithDiv(MeVo.instance, 1 / Ration);

                strPlayerVo.resetHpMp();
                playerVo.resetHpMp();

                strPlayerVo.mapId = playerVo.mapId = MapParser.Instance.MapId;

                strPlayerVo.X = playerVo.X = MeVo.instance.X;
                strPlayerVo.Y = playerVo.Y = MeVo.instance.Y;

                // The first three comma-separated skill ids are skipped and the rest are parsed as
                // uint, so a list a,b,c,d,e keeps only d and e.
                var arr = StringUtils.GetValueListFromString(playerVo.SysRoleBaseInfo.SkillList, ',');
                var list = new List<uint>();
                for (int j = 0; j < arr.Length; j++)
                {
                    if (j >= 3)
                        list.Add(uint.Parse(arr[j]));
                }
                playerVo.SetSkillList(list);
                strPlayerVo.SetSkillList(list);

                playerVoMap.Add(strPlayerVo, playerVo);
                PlayerMgr.instance.addPlayer(strPlayerVo);
            }
            // A single 1003 notification after the loop covers the whole batch.
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(1003);
        }

        /// <summary>
        /// 有玩家死亡
        /// </summary>
        public void OnePlayerDeth(PlayerDisplay player)
        {
            // Deaths are ignored outside the mini map, before Start has created a record, and when
            // the display has no controller.
            if (!MapParser.Instance.IsLuanDouMini)
            {
                return;
            }

            if (Singleton<PVPLuanDouMode>.Instance.battleInfo == null)
                return;

            if (player.Controller == null)
                return;

            PvpLdRealRecordMsg_59_5 battleInfo = Singleton<PVPLuanDouMode>.Instance.battleInfo;

            // The player's own death only adds to the dead count and schedules nothing.
            if (player == AppMap.Instance.me)
            {
                battleInfo.dead++;
            }
            else if (player.Controller.killer == AppMap.Instance.me)
            {
                battleInfo.kill++;

                // The test is equality, so Over runs only when the fifth kill lands, and the robot
                // killed at that moment is not revived.
                if (battleInfo.kill == SUCC_COND_KILL_NUM)
                {
                    Over();
                }
                else
                {
                    // The new kill count indexes the title list. When there are not more titles
                    // than kills, the title is left unchanged.
                    if (titleList.Count > battleInfo.kill)
                    {
                        Singleton<PVPLuanDouMode>.Instance.MyTitle = titleList[(int)battleInfo.kill].id;
                        Singleton<PVPLuanDouMode>.Instance.DataUpdate(1004);
                    }
                    //他人复杂处理, 自己显示界面点点复活
                    vp_Timer.In(ReliveTime, OnLuanDouMiniPlayerRelive, player);
                }
            }
            else
            {
                //他人复杂处理, 自己显示界面点点复活
                vp_Timer.In(ReliveTime, OnLuanDouMiniPlayerRelive, player);
            }
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(1003);
        }

        /// <summary>
        /// 复活死亡的玩家, 目前的情况为:机器人/玩家自身
        /// </summary>
        private void OnLuanDouMiniPlayerRelive(object parm)
        {
            // The timer hands the display over as an object, so a failed cast or a controller lost
            // during the 5 second wait ends the revive quietly.
            PlayerDisplay player = parm as PlayerDisplay;
            if (player == null)
                return;
            if (player.Controller == null)
                return;

            PlayerVo vo = player.GetMeVoByType<PlayerVo>();

            //满血
            vo.CurHp = vo.Hp;
            // HP is refilled before Pos and Relive, so the character comes back at full health.
            player.Pos(vo.X, vo.Y);
            player.Relive();
        }

        public void DisposeReliveTimer()
        {
            // Pending revives are cancelled by the handler's name as a string, which must stay
            // equal to OnLuanDouMiniPlayerRelive.
            vp_Timer.CancelAll("OnLuanDouMiniPlayerRelive");
        }

        public void Dispose()
        {
            // Only the registered copies, the map keys, are removed from PlayerMgr, and their
            // characters are disposed as well.
            foreach (PlayerVo playerVo in playerVoMap.Keys)
            {
                PlayerMgr.instance.removePlayer(playerVo.Id, false, disposeCharacter: true);
            }

            // The shared record is dropped only when robots exist, so calling Dispose without
            // Start leaves PVPLuanDouMode.battleInfo untouched.
            if (playerVoMap.Count > 0)
            {
                Singleton<PVPLuanDouMode>.Instance.battleInfo = null;
                playerVoMap.Clear();
            }

            DisposeReliveTimer();
        }

        void Over()
        {
            // Called from OnePlayerDeth on the fifth kill. It notifies CopyClearManager first and
            // then asks CopyMode for the result with 0.
            CopyClearManager.Instance.LuanDouMiniOver();
            Singleton<CopyMode>.Instance.RequestResult(0);
        }
    }
}
