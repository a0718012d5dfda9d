/*
 * Connects the boss features to the server. NetListener ties each command id to a handler that
 * reads its message from the stream and passes it to BossMode, BossRewardView or BossTipsView. The
 * public methods build outgoing messages with the Module_* writers and send them on
 * AppNet.gameNet. The handlers for the rank reply and the random boss reply close WaitingView
 * before reading. The reward and end-notice handlers either show their data at once or leave it on
 * BossMode for later use.
 */
using System.IO;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using PCustomDataType;
using Proto;
using com.game;
using com.net.interfaces;

namespace Com.Game.Module.Boss
{
    public class BossControl : BaseControl<BossControl>
    {
        protected override void NetListener()
        {

            // Each command id below is tied to the handler that parses its payload.
            AppNet.main.addCMD(5633u, this.Fun_22_1);// 推送副本活动信息
            AppNet.main.addCMD(5634u, this.Fun_22_2);// 广播Boss伤害前三排名情况
            AppNet.main.addCMD(5635u, this.Fun_22_3);// 返回Boss伤害玩家排行
            AppNet.main.addCMD(5636u, this.Fun_22_4);// 鼓舞结果返回
            AppNet.main.addCMD(5637u, this.Fun_22_5);// Boss战奖励
            AppNet.main.addCMD(5638u, this.Fun_22_6);// 快要结束时提示

            AppNet.main.addCMD(29185u, this.Fun_114_1);//返回随机boss信息

            AppNet.main.addCMD(2114u, this.Fun_8_66);// boss 记录（战报）
        }

        /// <summary>
        /// 请求日志
        /// </summary>
        public void GetBossLog(byte type)
        {
            // Sends the stored last time for this log type, or 0 when BossMode has none. For
            // example, a first request for type 2 sends 0.
            MemoryStream stream = Module_8.write_8_66(type, Singleton<BossMode>.Instance.lastTime.ContainsKey(type) ? Singleton<BossMode>.Instance.lastTime[type] : 0u);
            AppNet.gameNet.send(stream);
        }

        private void Fun_8_66(INetData data)
        {
            DungeonVipBossLogMsg_8_66 msg = new DungeonVipBossLogMsg_8_66();
            msg.read(data.GetMemoryStream());
            // BossMode decides how the new log entries are merged.
            Singleton<BossMode>.Instance.UpdateLog(msg);
        }


        // 快速退出到boss副本外
        public void QuitBossScene()
        {
            // A dead player is revived through RoleMode instead of leaving the dungeon.
            if (MeVo.instance.CurHp == 0)
            {
                // 自由复活
                Singleton<RoleMode>.Instance.ReLife();
            }
            else
            {
                // 主动申请离开复本
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
        }

        public void EnterBossScene()
        {
            Singleton<MapMode>.Instance.changeScene(40001u);
        }


        public void GuWu(byte type)
        {
        }

        private void Fun_22_1(INetData data)
        {
            // 推送副本活动信息
            WorldBossActivityInfoMsg_22_1 msg = new WorldBossActivityInfoMsg_22_1();
            msg.read(data.GetMemoryStream());
            Singleton<BossMode>.Instance.BossStart(msg);
        }

        private void Fun_22_2(INetData data)
        {
            // 广播Boss排名信息
            WorldBossBroadcastRankMsg_22_2 msg = new WorldBossBroadcastRankMsg_22_2();
            msg.read(data.GetMemoryStream());
            Singleton<BossMode>.Instance.BroadcastRank(msg);
        }

        private void Fun_22_3(INetData data)
        {
            // 返回Boss伤害玩家排行

            Singleton<WaitingView>.Instance.CloseView();

            // The waiting view is closed before parsing, so it goes away whatever the message
            // holds.
            WorldBossTopRankMsg_22_3 msg = new WorldBossTopRankMsg_22_3();
            msg.read(data.GetMemoryStream());
            Singleton<BossMode>.Instance.HurtRank(msg);
        }

        private void Fun_22_4(INetData data)
        {
            // 鼓舞结果返回;提示信息服务器已发，相关功能客户端自己做。
            WorldBossGuwuMsg_22_4 msg = new WorldBossGuwuMsg_22_4();
            msg.read(data.GetMemoryStream());

            // A code of 0 means success and passes the result to BossMode; any other code is shown
            // as an error.
            if (msg.code == 0)
            {
                Singleton<BossMode>.Instance.GuWuInfo(msg);
            }
            else
            {

                ErrorCodeManager.ShowError(msg.code);

            }
        }

        private void Fun_22_5(INetData data)
        {
            //Boss战奖励
            WorldBossRewardMsg_22_5 msg = new WorldBossRewardMsg_22_5();
            msg.read(data.GetMemoryStream());
            // With isQuit set, the reward view opens at once; otherwise the message is stored on
            // BossMode.rewardMsg to be shown later.
            if (msg.isQuit)
            {
                Singleton<BossRewardView>.Instance.OpenView(msg);
            }
            else
            {
                Singleton<BossMode>.Instance.rewardMsg = msg;
            }
        }

        public void RequestQuit()
        {
            // 申请退出boss战（世界boss）
            MemoryStream stream = Module_22.write_22_7();
            // The quit message takes no arguments.
            AppNet.gameNet.send(stream);
        }

        private void Fun_22_6(INetData data)
        {
            //结束时间提示
            WorldBossEndTypeMsg_22_6 msg = new WorldBossEndTypeMsg_22_6();
            msg.read(data.GetMemoryStream());
            // The end notice shows on the boss fight's panel (BattleView's); before that panel is open
            // the fight is only marked over.
            if (Singleton<BossTipsView>.Instance.IsOpened)
            {
                Singleton<BossTipsView>.Instance.Over(msg.type);
            }
            else
            {
                Singleton<BossMode>.Instance.IsOver = true;
            }
        }


        //请求随机魔王城信息
        public void Send114_1()
        {
            MemoryStream stream = Module_114.write_114_1();
            AppNet.gameNet.send(stream);
        }

        //返回随机魔王城信息
        private void Fun_114_1(INetData data)
        {
            // Closes the waiting view before handing the random boss info to BossMode.
            Singleton<WaitingView>.Instance.CloseView();
            RandEvilInfoMsg_114_1 msg = new RandEvilInfoMsg_114_1();
            msg.read(data.GetMemoryStream());
            Singleton<BossMode>.Instance.UpdateRandEvelInfo(msg);
        }

    }
}
