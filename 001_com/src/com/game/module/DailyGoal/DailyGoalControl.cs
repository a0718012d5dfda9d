/*
 * Routes server replies for daily goals, growth tasks, experience find-back and a month-card
 * purchase into the DailyGoalMode singleton, which owns all of that state. NetListener binds each
 * command id to a handler. Every handler builds its message object and reads it from the packet's
 * memory stream. It then either hands the payload to the mode or shows the error code. Claim and
 * find-back replies also close the waiting overlay, so a finished request does not leave it up.
 * Send_29_114 is the one outgoing request kept here, and its reply comes back through Fun_29_114.
 */
namespace com.game.module.DailyGoal
{
	using System.IO;
	using Proto;
	using com.game.Public.Message;
	using com.game.vo;
	using com.net;
	using com.net.interfaces;
	using Com.Game.Module.Waiting;
	using com.game.Public.LevelUpEffect;
	using com.game.manager;
	using Com.Game.Module.CommonNewItemsAlert;
	using com.game.module.SystemData;
	using UnityEngine;
	using com.game.module.InvestPlan;
	using com.game.module.test;
	using com.game;

	public class DailyGoalControl : BaseControl<DailyGoalControl>
    {

        /// <summary>
        /// 网络监听
        /// </summary>
        protected override void NetListener()
        {
            // Each command id is bound to exactly one handler, and that handler decides which
            // message class parses its packet.
            AppNet.main.addCMD(11265, Fun_44_1);
            AppNet.main.addCMD(11266, Fun_44_2);
            AppNet.main.addCMD(11267, Fun_44_3);

            AppNet.main.addCMD(12289, Fun_48_1);
            AppNet.main.addCMD(12290, Fun_48_2);
            AppNet.main.addCMD(12291, Fun_48_3);
            AppNet.main.addCMD(11268, Fun_44_4);
            AppNet.main.addCMD(11269, Fun_44_5);
            AppNet.main.addCMD(7538, Fun_29_114);
        }

        /// <summary>
        /// 返回 日常目标信息
        /// </summary>
        void Fun_44_1(INetData data)
        {
            DailyGoalInfoMsg_44_1 msg = new DailyGoalInfoMsg_44_1();
            msg.read(data.GetMemoryStream());
            DailyGoalMode.Instance.UpdateInfo(msg.goalInfo);
        }

        /// <summary>
        /// 返回 日常目标
        /// </summary>
        void Fun_44_2(INetData data)
        {
            DailyGoalUpdateMsg_44_2 msg = new DailyGoalUpdateMsg_44_2();
            msg.read(data.GetMemoryStream());
            // A partial update only merges into a list that is already loaded. The list is null if
            // it was never fetched or was cleared by GetInfoFromSever while a fetch is pending. In
            // that case UpdateInfo would adopt the partial list as the whole list, so a full
            // refetch is requested instead.
            if (DailyGoalMode.Instance.dailyGoalList != null)
            {
                DailyGoalMode.Instance.UpdateInfo(msg.goalInfo);
            }
            else
            {
                DailyGoalMode.Instance.GetInfoFromSever();
            }
        }

        /// <summary>
        /// 返回 领取目标进度
        /// </summary>
        void Fun_44_3(INetData data)
        {
            DailyGoalGetRewardMsg_44_3 msg = new DailyGoalGetRewardMsg_44_3();
            msg.read(data.GetMemoryStream());
            // The overlay is closed before the code is checked, so it goes away on success and on
            // failure alike.
            WaitingView.Instance.CloseView();
            if (msg.code == 0)
            {
                DailyGoalMode.Instance.UpdateReward(msg.id);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// 新手目标
        /// </summary>
        /// <param name="data"></param>
        void Fun_48_1(INetData data)
        {
            GrowTaskInfoMsg_48_1 msg = new GrowTaskInfoMsg_48_1();
            msg.read(data.GetMemoryStream());
            DailyGoalMode.Instance.UpdateGrowInfo(msg.taskList);
        }
        void Fun_48_2(INetData data)
        {
            GrowTaskUpdateMsg_48_2 msg = new GrowTaskUpdateMsg_48_2();
            msg.read(data.GetMemoryStream());
            // This is the same guard as in Fun_44_2: a partial growth update with no loaded list
            // triggers a full refetch rather than becoming the whole list.
            if (DailyGoalMode.Instance.growTaskList != null)
            {
                DailyGoalMode.Instance.UpdateGrowInfo(msg.updateList);
            }
            else
            {
                DailyGoalMode.Instance.GetGrowInfoFromSever();
            }
        }

        void Fun_48_3(INetData data)
        {
            GrowTaskGetRewardMsg_48_3 msg = new GrowTaskGetRewardMsg_48_3();
            msg.read(data.GetMemoryStream());
            WaitingView.Instance.CloseView();
            if (msg.code == 0)
            {
                DailyGoalMode.Instance.UpdateGrowReward(msg.id);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// 返回 领取经验
        /// </summary>
        void Fun_44_4(INetData data)
        {
            DailyGoalFindBackInfoMsg_44_4 msg = new DailyGoalFindBackInfoMsg_44_4();
            msg.read(data.GetMemoryStream());
            DailyGoalMode.Instance.GetExp_Exp = msg.exp;
            DailyGoalMode.Instance.GetExp_Diam = msg.diam;
            DailyGoalMode.Instance.GetExp_Coin = msg.coin;
            // Only a non-zero exp raises the find-back tip; the coin and diamond amounts are
            // stored but do not affect it.
            DailyGoalMode.Instance.showExpTips = msg.exp != 0;
        }

        void Fun_44_5(INetData data)
        {
            DailyGoalDoFindBackMsg_44_5 msg = new DailyGoalDoFindBackMsg_44_5();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The flag is cleared before OnGetExp runs, so listeners notified by its
                // DataUpdate already see no pending find-back tip.
                DailyGoalMode.Instance.showExpTips = false;
                DailyGoalMode.Instance.OnGetExp(msg.type, msg.cost, msg.exp);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            // This runs after either branch and ends the overlay that GetExp opened for this
            // request.
            WaitingView.Instance.CloseView();
        }

        #region 月卡

        public void Send_29_114(uint id)
        {
            // The send does not wait; the outcome arrives later through Fun_29_114, which is
            // registered under command 7538.
            MemoryStream msms = Module_29.write_29_114(id);
            AppNet.gameNet.send(msms);
        }

        public void Fun_29_114(INetData data)
        {
            GiftRechargeBuyBuyMsg_29_114 msg = new GiftRechargeBuyBuyMsg_29_114();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // On success the mode only broadcasts UPDATE_MOUTHCARD and stores no purchase
                // data.
                DailyGoalMode.Instance.OnMouthCard();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion
    }
}
