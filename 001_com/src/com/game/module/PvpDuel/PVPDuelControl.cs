/*
 * Binds server PvP-duel messages to handlers and sends the match and cancel requests. Each handler
 * reads its message from the packet stream and forwards the result to the PVPDuelMode singleton.
 * Where a message carries a code, a nonzero value is shown through ErrorCodeManager instead.
 * StartMatchingTos and CancelMatchTos send requests whose replies arrive in Fun_36_5 and Fun_36_6.
 * A match result in Fun_36_7 closes the waiting view, and Fun_36_11 either runs a countdown or, at
 * time zero, starts the fight. FightEnd and PlayerDeath close out a fight from the client side.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;
using Com.Game.Module.Copy;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelControl : BaseControl<PVPDuelControl>
    {
        /// <summary>
        /// Each command number is registered on AppNet.main with its handler. A command with no
        /// entry here is not handled by this class.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(9217, Fun_36_1);
            AppNet.main.addCMD(9218, Fun_36_2);
            AppNet.main.addCMD(9220, Fun_36_4);
            AppNet.main.addCMD(9221, Fun_36_5);
            AppNet.main.addCMD(9222, Fun_36_6);
            AppNet.main.addCMD(9223, Fun_36_7);
            AppNet.main.addCMD(9225, Fun_36_9);
            AppNet.main.addCMD(9227, Fun_36_11);
            AppNet.main.addCMD(9228, Fun_36_12);
            AppNet.main.addCMD(9229, Fun_36_13);
            //扫荡  
            AppNet.main.addCMD(9230, Fun_36_14);
            //匹配类型
            AppNet.main.addCMD(9231, Fun_36_15);
            //匹配机器人
            AppNet.main.addCMD(9232, Fun_36_16);
        }
#region 匹配机器人

        private void Fun_36_14(INetData receiveData)
        {
            // Code 0 counts as success, as in the other handlers that test it. Only then is the
            // new mop-up state stored.
            PvpDuelMopUpMsg_36_14 dataMopUp = new PvpDuelMopUpMsg_36_14();
            dataMopUp.read(receiveData.GetMemoryStream());
            if (dataMopUp.code == 0)
            {
                Singleton<PVPDuelMode>.Instance.UpdateMopUpState(dataMopUp.mopUpState);
            }
            else
            {
                ErrorCodeManager.ShowError(dataMopUp.code);
            }
        }

        private void Fun_36_15(INetData receiveData)
        {
            PvpDuelPkTypeMsg_36_15 dataPkType = new PvpDuelPkTypeMsg_36_15();
            dataPkType.read(receiveData.GetMemoryStream());
            // There is no code check here: the robot field goes to the mode whatever the message
            // holds.
            Singleton<PVPDuelMode>.Instance.UpdateRobot(dataPkType.robot);
        }

        private void Fun_36_16(INetData receiveData)
        {
            PvpDuelPkRobotResultMsg_36_16 dataRebotResult = new PvpDuelPkRobotResultMsg_36_16();
            dataRebotResult.read(receiveData.GetMemoryStream());
        }

        #endregion


        private void Fun_36_1(INetData data)
        {
            var msg = new PvpDuelPanelInfoMsg_36_1();
            msg.read(data.GetMemoryStream());

            Singleton<PVPDuelMode>.Instance.UpdateMyPVPInfo(msg);
        }

        private void Fun_36_2(INetData data)
        {
            var msg = new PvpDuelActivityStateMsg_36_2();
            msg.read(data.GetMemoryStream());

            // Only state 1 counts as open; any other value, e.g. 0 or 2, marks the activity
            // closed.
            bool isOpen = msg.state == 1;
            Singleton<PVPDuelMode>.Instance.UpdateOpen(isOpen);
        }

        private void Fun_36_4(INetData data)
        {
            var msg = new PvpDuelRankListMsg_36_4();
            msg.read(data.GetMemoryStream());

            Singleton<PVPDuelMode>.Instance.UpdateRank(msg);

        }
        
        public void StartMatchingTos()
        {
            // Module_36 builds the request stream. Its reply comes back through Fun_36_5,
            // registered in NetListener.
            MemoryStream stream = Module_36.write_36_5();
            AppNet.gameNet.send(stream);
        }
        public void CancelMatchTos()
        {
            // The reply to this request is handled by Fun_36_6, which tells the mode the match was
            // cancelled when the code is 0.
            MemoryStream stream = Module_36.write_36_6();
            AppNet.gameNet.send(stream);
        }

        private void Fun_36_5(INetData data)
        {
            var msg = new PvpDuelClickMatchMsg_36_5();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<PVPDuelMode>.Instance.UpdateMatch();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_36_6(INetData data)
        {
            var msg = new PvpDuelCancelMatchMsg_36_6();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<PVPDuelMode>.Instance.UpdateMatchCancel();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_36_7(INetData data)
        {
            // The waiting view is closed before the message is read. The opponent's job and name
            // then go to the mode.
            Singleton<WaitingView>.Instance.CloseView();
            var msg = new PvpDuelMatchResultMsg_36_7();
            msg.read(data.GetMemoryStream());
            Singleton<PVPDuelMode>.Instance.UpdateMathOk(msg.job, msg.name);

        }

        private void Fun_36_9(INetData data)
        {
            var msg = new PvpDuelBattleResultMsg_36_9();
            msg.read(data.GetMemoryStream());

            Singleton<PVPDuelMode>.Instance.UpdateResult(msg);
        }

        private void Fun_36_11(INetData data)
        {
            var msg = new PvpDuelStartFightMsg_36_11();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // Time 0 starts the fight. Waiting is cleared, game control is enabled, and in a
                // robot match the AI is switched on. Any nonzero time is passed to StartCountdown
                // instead, and nothing else changes until a later message arrives with time 0.
                if(msg.time == 0)
                {
                    Singleton<PVPDuelMode>.Instance.NeedWaiting = false; // 开始时不再等待
                    PkStartCountdownControl.SetGameControl(true);
                    // 开始移动
                    if (Singleton<PVPDuelMode>.Instance.IsVSRobot())
                    {
                        // StartAi is set before SetRobotAi, so the flag is already on when the
                        // robot AI is set up.
                        Singleton<PVPDuelMode>.Instance.StartAi = true;
                        Singleton<PVPDuelMode>.Instance.SetRobotAi();
                    }
                }
                else
                {
                    PkStartCountdownControl.StartCountdown(msg.time, null);
                }
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }

        }

        private void Fun_36_12(INetData data)
        {
            var msg = new PvpDuelDragonCardMsg_36_12();
            msg.read(data.GetMemoryStream());

            Singleton<PVPDuelMode>.Instance.UpdateDragoncard(msg.dragonCard);
        }

        private void Fun_36_13(INetData data)
        {
            var msg = new PvpDuelCrossRankMsg_36_13();
            msg.read(data.GetMemoryStream());

            // The mode is updated before PVPDuelRankCrossView opens, so the cross ranking is
            // stored by the time the view is shown. The waiting view is closed in between.
            Singleton<PVPDuelMode>.Instance.UpdateRankCross(msg);

            Singleton<WaitingView>.Instance.CloseView();

            Singleton<PVPDuelRankCrossView>.Instance.OpenView();
        }

        /// <summary>
        /// A player with CurHp above 0 quits the copy through CopyMode. A player at 0 or below goes
        /// through ReviveReturnCity instead. In both cases the fight view and result view are
        /// closed afterward.
        /// </summary>
        public void FightEnd()
        {            
            if (MeVo.instance.CurHp > 0)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
            }
            else
            {
                Singleton<Com.Game.Module.Copy.CopyFailView>.Instance.ReviveReturnCity();
            }

            Singleton<PVPFightView>.Instance.CloseView();
            Singleton<PvPDuelResultView>.Instance.CloseView();
        }

        /// <summary>
        /// The outcome comes from comparing the dead display's Id with the local player's Id. If
        /// the local player died, a loss is sent; if any other player died, a win is sent.
        /// </summary>
        internal  void PlayerDeath(com.u3d.bases.display.character.PlayerDisplay playerDisplay)
        {
            if (playerDisplay.GetVo().Id == MeVo.instance.Id)
            {
                Singleton<PVPDuelMode>.Instance.SendResult(PkResult.IFail);
            }
            else
            {
                Singleton<PVPDuelMode>.Instance.SendResult(PkResult.Iwin);
            }

        }
    }
}
