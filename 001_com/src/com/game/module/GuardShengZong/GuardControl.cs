/*
 * Registers handlers for server commands 2081 to 2084. Each handler decodes its message from the
 * packet stream and passes the fields to GuardMode, or to FiveRefineMode for wave updates off the
 * guard map. A non-zero result code is shown through ErrorCodeManager instead of updating state.
 * No handler receives data until NetListener has registered it.
 */
using com.game.module.test;
using com.net.interfaces;
using Proto;
using Com.Game.Module.FiveRefine;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardControl : BaseControl<GuardControl>
    {
        protected override void NetListener()
        {
            // The command ids 2081 to 2084 map in order to the handlers for messages 8_33 to 8_36.
            com.game.AppNet.main.addCMD(2081u, Fun_8_33);
            com.game.AppNet.main.addCMD(2082u, Fun_8_34);
            com.game.AppNet.main.addCMD(2083u, Fun_8_35);
            com.game.AppNet.main.addCMD(2084u, Fun_8_36);
        }

        //发送副本次数
        void Fun_8_33(INetData data)
        {
            DungeonDefendGuildInfoMsg_8_33 msg = new DungeonDefendGuildInfoMsg_8_33();
            msg.read(data.GetMemoryStream());
            GuardMode.Instance.UpdateGuardCopyInfo(msg.totalTimes, msg.useTimes);
        }

        //守卫副本队友列表
        void Fun_8_34(INetData data)
        {
            DungeonDefendGuildTeammateListMsg_8_34 msg = new DungeonDefendGuildTeammateListMsg_8_34();
            msg.read(data.GetMemoryStream());
            // A code of 0 means success; any other value is treated as an error code to display.
            if (msg.code == 0)
            {
                GuardMode.Instance.UpdateGuardTeammateInfo(msg.page, msg.pageSum, msg.list);
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }

            // The flag is cleared on both success and error replies, so it does not stay set after
            // a failed request.
            GuardMode.Instance.bApplying = false;
        }

        //进入副本
        void Fun_8_35(INetData data)
        {
            DungeonDefendGuildEnterMsg_8_35 msg = new DungeonDefendGuildEnterMsg_8_35();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                GuardMode.Instance.UpdateTeammateAttr(msg.list);
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }

        //副本第几波
        void Fun_8_36(INetData data)
        {
            DungeonWaveMsg_8_36 msg = new DungeonWaveMsg_8_36();
            msg.read(data.GetMemoryStream());
            // The wave message is shared, and the current map decides whether guard mode or
            // five-refine mode receives it.
            if(com.game.MapParser.Instance.IsGuardMap)
                GuardMode.Instance.UpdateWaveInfo(msg.wave, msg.waveSum);
            else
                FiveRefineMode.Instance.UpdateWaveInfo(msg.wave, msg.waveSum);
        }
    }
}
