/*
 * Handles the red tower's server messages: NetListener binds each command code to a Fun_88_
 * handler, and each handler decodes its message from the packet stream. Status and score are
 * stored on the RedTowerMode singleton, and anything a view shows is pushed through
 * DataUpdateWithParam with one of the mode's UPDATE_ codes and a payload. The reward message opens
 * a dialog whose buttons call back into the mode to send the claim, and the claim reply and
 * first-clear notice only show messages.
 */
using UnityEngine;
using com.net;
using com.net.interfaces;
using Proto;
using com.game;
using com.game.module.battle;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.FiveRefine;

namespace Assets.Scripts.com.game.module.RedTower
{
    public class RedTowerControl : BaseControl<RedTowerControl>
    {
        /// <summary>
        /// Reused buffer of monster id, current count and target count; the same array instance
        /// goes out with every UPDATE_TASK, so a listener that keeps it sees later messages
        /// overwrite it.
        /// </summary>
        private uint[] monsterInfo;
        protected override void NetListener()
        {
            // 活动状态
            AppNet.main.addCMD(0x5801, Fun_88_1);
            // 地图玩家数量
            AppNet.main.addCMD(0x5802, Fun_88_2);
            // 红名塔采集信息
            AppNet.main.addCMD(0x5803, Fun_88_3);
            // 红名塔积分信息
            AppNet.main.addCMD(0x5804, Fun_88_4);
            // 红名塔奖励
            AppNet.main.addCMD(0x5805, Fun_88_5);
            // 领奖
            AppNet.main.addCMD(0x5806, Fun_88_6);
            // 第一个纪录关卡
            AppNet.main.addCMD(0x5807, Fun_88_7);
        }

        // 活动状态
        void Fun_88_1(INetData data)
        {
            CastleStateMsg_88_1 msg = new CastleStateMsg_88_1();
            msg.read(data.GetMemoryStream());
            // Time and state are stored before the broadcast so listeners reading the mode see the
            // new values; the payload is ordered state then time, which the fight view reads as
            // t[0] and t[1].
            Singleton<RedTowerMode>.Instance.time = msg.time;
            Singleton<RedTowerMode>.Instance.TowerState = msg.state;
            Singleton<RedTowerMode>.Instance.DataUpdateWithParam(Singleton<RedTowerMode>.Instance.UPDATE_INFO,new uint[]{msg.state,msg.time});
        }

        // 活动地图人数
        void Fun_88_2(INetData data)
        {
            CastleRoleNumMsg_88_2 msg = new CastleRoleNumMsg_88_2();
            msg.read(data.GetMemoryStream());
            Singleton<RedTowerMode>.Instance.DataUpdateWithParam(Singleton<RedTowerMode>.Instance.UPDATE_MAPPlayerCount, msg.num);
        }

        // 采集信息
        void Fun_88_3(INetData data)
        {
            CastleTaskMsg_88_3 msg = new CastleTaskMsg_88_3();
            msg.read(data.GetMemoryStream());
            if (monsterInfo == null)
            {
                monsterInfo = new uint[3];
            }
            monsterInfo[0] = msg.monId;
            monsterInfo[1] = msg.cur;
            monsterInfo[2] = msg.num;

            // 按已完成阶段移除障碍
            for (byte i = 0; i < msg.phase; i++)
            {
                // Barriers are cleared from index 0 up to phase minus one on every message, so
                // phase 3 clears barriers 0, 1 and 2 again even if earlier messages already did.
                MapParser.Instance.DoTileDataByBarrier(i, false, true);
            }
            Singleton<RedTowerMode>.Instance.DataUpdateWithParam(Singleton<RedTowerMode>.Instance.UPDATE_TASK, monsterInfo);
        }

        // 红名积分通知
        void Fun_88_4(INetData data)
        {
            CastleScoreMsg_88_4 msg = new CastleScoreMsg_88_4();
            msg.read(data.GetMemoryStream());
            Singleton<RedTowerMode>.Instance.score = msg.score;
            Singleton<RedTowerMode>.Instance.DataUpdateWithParam(Singleton<RedTowerMode>.Instance.UPDATE_score, msg.score);
        }

        // 红名塔奖励
        void Fun_88_5(INetData data)
        {
            CastleRewardMsg_88_5 msg = new CastleRewardMsg_88_5();
            msg.read(data.GetMemoryStream());
            string text = LanguageManager.GetWord("RedTowerControl_100")+"[09C600]" + Singleton<RedTowerMode>.Instance.score+"[-]";

            // The two callbacks differ only in the number passed to requesGetReward: 1 for the
            // left button and 2 for the right. The server's reply is handled in Fun_88_6.
            System.Action left_call = delegate()
            {
                Singleton<RedTowerMode>.Instance.requesGetReward(1);
            };
            System.Action right_call = delegate()
            {
                Singleton<RedTowerMode>.Instance.requesGetReward(2);
            };
            // Stays 0 when fewer than two reward entries arrive; otherwise the first two entries'
            // counts are priced as the exp and gold arguments.
            ulong costDiamond = 0;
            if (msg.reward.Count > 1)
            {
                costDiamond = Singleton<RedTowerMode>.Instance.GetDoubleRewardPirce(msg.reward[0].count, msg.reward[1].count);
            }
            Singleton<FiveRefineRewardView>.Instance.OpenView(msg.reward, text, string.Empty, costDiamond, left_call, right_call, false);
        }
        // 领取奖励
        void Fun_88_6(INetData data)
        {
            CastleGetRewardMsg_88_6 msg = new CastleGetRewardMsg_88_6();
            msg.read(data.GetMemoryStream());
            // A nonzero code is shown as an error and the success message is skipped.
            if (msg.code != 0)
            {
                 ErrorCodeManager.ShowError(msg.code);
                 return;
            }

            MessageManager.Show(LanguageManager.GetWord("RedTowerControl_200"), MessageManager.ShowType.NORMAL);
        }
        // 第一个纪录关卡
        void Fun_88_7(INetData data)
        {
            CastleFirstFinishHookMsg_88_7 msg = new CastleFirstFinishHookMsg_88_7();
            msg.read(data.GetMemoryStream());
            // The wording depends on whether the recorded role is the local player. The own-player
            // text is formatted with hook and score, and the other-player text with name and hook.
            if (msg.roleId == global::com.game.vo.MeVo.instance.Id)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedTowerControl_300"),msg.hook,msg.score), MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedTowerControl_400"), msg.name,msg.hook),
                    MessageManager.ShowType.NORMAL);
            }
        }
    }
}
