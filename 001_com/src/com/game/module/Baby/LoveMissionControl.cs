/*
 * Connects the love-task network messages to LoveMissionMode. NetListener registers three
 * handlers. Task lists and claimed-progress lists are decoded and handed to the mode, which raises
 * its own update events. A reward claim is a round trip: ReqGetReward sends the request and shows
 * the waiting view. Fun_77_21 then closes that view and shows the error for a non-zero code.
 * Otherwise it shows the items won and records the claim in the mode.
 */
using Proto;
using com.game.module.test;
using com.net.interfaces;
using PCustomDataType;

namespace com.game.module.Baby
{
    class LoveMissionControl : BaseControl<LoveMissionControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(19723u, Fun_77_11);
            AppNet.main.addCMD(19732u, Fun_77_20);
            AppNet.main.addCMD(19733u, Fun_77_21);
        }

        void Fun_77_11(INetData data)
        {
            LoveLoveTaskMsg_77_11 msg = new LoveLoveTaskMsg_77_11();
            msg.read(data.GetMemoryStream());
            Singleton<LoveMissionMode>.Instance.UpdateTask(msg);
        }

        public void GetLoveTaskInfo()
        {
            // The reply comes back through Fun_77_11, which replaces or merges the mode's task
            // list.
            System.IO.MemoryStream stream = Module_77.write_77_11();
            AppNet.gameNet.send(stream);
        }

        void Fun_77_20(INetData data)
        {
            LoveTaskProgressRewardInfoMsg_77_20 msg = new LoveTaskProgressRewardInfoMsg_77_20();
            msg.read(data.GetMemoryStream());
            Singleton<LoveMissionMode>.Instance.UpdatePropressReward(msg.list);
        }

        public void ReqGetReward(byte id)
        {
            System.IO.MemoryStream stream = Module_77.write_77_21(id);
            AppNet.gameNet.send(stream);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
        }

        /// <summary>
        /// LOVE : 领取任务进度奖励
        /// </summary>
        void Fun_77_21(INetData data)
        {
            // The waiting view is closed before the result is checked, so it also goes away on an
            // error reply.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            LoveGetTaskProgressRewardMsg_77_21 msg = new LoveGetTaskProgressRewardMsg_77_21();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            uint[][] list = Singleton<LoveMissionMode>.Instance.GetLoveMissionReward();
            // Each reward row is {progress id, item id, item count}. Every row whose first value
            // equals the claimed id adds its item to the popup. For example, row {3, 1001, 2} on
            // progress 3 adds two of item 1001.
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i][0] == msg.progressId)
                {
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(list[i][1], list[i][2]);
                }
            }
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete((int)Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView.TipType.GOODTIP);
            // Adding the id raises UPDATE_MISSION_REWARD, which switches the matching view marker
            // to claimed.
            Singleton<LoveMissionMode>.Instance.AddProgressReward(msg.progressId);
        }
    }

}
