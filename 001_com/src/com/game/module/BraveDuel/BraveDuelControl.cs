/*
 * Handles the network side of brave duel. NetListener binds twelve command ids to handlers. Each
 * handler decodes its message from the stream and then shows a tip or an error, forwards the
 * message to BraveDuelMode, or drives the matching window and the start countdown. The public
 * methods build requests with Module_111 and send them through gameNet. In matching,
 * ApplyMatch(true) sends a start request; a successful reply opens MatchingView with a callback
 * that sends the stop request, and a match result closes MatchingView. GetRank opens WaitingView,
 * and the rank reply closes it.
 */
using UnityEngine;
using Proto;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.test;

using com.u3d.bases.display.character;
using com.game.module.effect;
using Com.Game.Module.Copy;
using com.game;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.Waiting;
using com.net.interfaces;

namespace com.game.module.BraveDuel
{
    class BraveDuelControl : BaseControl<BraveDuelControl>
    {

        protected override void NetListener()
        {
            AppNet.main.addCMD(28417u, this.Fun_111_1);
            AppNet.main.addCMD(28418u, this.Fun_111_2);
            AppNet.main.addCMD(28419u, this.Fun_111_3);
            AppNet.main.addCMD(28420u, this.Fun_111_4);
            AppNet.main.addCMD(28421u, this.Fun_111_5);
            AppNet.main.addCMD(28422u, this.Fun_111_6);
            AppNet.main.addCMD(28423u, this.Fun_111_7);
            AppNet.main.addCMD(28424u, this.Fun_111_8);
            AppNet.main.addCMD(28425u, this.Fun_111_9);
            AppNet.main.addCMD(28426u, this.Fun_111_10);
            AppNet.main.addCMD(28427u, this.Fun_111_11);
            AppNet.main.addCMD(28428u, this.Fun_111_12);
        }

        public GameObject StopTime;

        private void Fun_111_12(INetData data)
        {
            var msg = new BraveDuelTimeoutTipsMsg_111_12();
            msg.read(data.GetMemoryStream());
            MessageManager.Show(LanguageManager.GetWord("BraveDuelControl_100"));
        }

        private void Fun_111_11(INetData data)
        {
            var msg = new BraveDuelRobotMsg_111_11();
            msg.read(data.GetMemoryStream());
            Singleton<BraveDuelMode>.Instance.UpdateRobot(msg.list);
        }

        private void Fun_111_10(INetData data)
        {
            var msg = new BraveDuelUseGoodsMsg_111_10();
            msg.read(data.GetMemoryStream());
            // A nonzero code is shown as an error, and the success tip is skipped.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("BraveDuelControl_200"));
        }
        private void Fun_111_9(INetData data)
        {
            var msg = new BraveDuelResetMsg_111_9();
            msg.read(data.GetMemoryStream());
        }

        private void Fun_111_8(INetData data)
        {
            var msg = new BraveDuelBattleResultMsg_111_8();
            msg.read(data.GetMemoryStream());

            Singleton<BraveDuelMode>.Instance.UpdateResult(msg);
        }

        private void Fun_111_7(INetData data)
        {
            var msg = new BraveDuelStartFightMsg_111_7();
            msg.read(data.GetMemoryStream());

            uint time = msg.time;
            // The server time picks the case: 0 enables game control, 1 to 3 starts the countdown
            // with that value, and anything above 3 disables control. For example, time 5 disables
            // control and time 2 calls StartCountdown(2).
            if (time == 0)
            {
                PkStartCountdownControl.SetGameControl(true);
            }
            else if (time <= 3)
            {
                PkStartCountdownControl.StartCountdown(time);
            }
            else
            {
                PkStartCountdownControl.SetGameControl(false);
            }
        }
        private void Fun_111_6(INetData data)
        {
            // Closes the matching window before the result is decoded and handed to the mode.
            Singleton<MatchingView>.Instance.CloseView();

            var msg = new BraveDuelMatchResultMsg_111_6();
            msg.read(data.GetMemoryStream());
            Singleton<BraveDuelMode>.Instance.UpdateMathOk(msg);
        }
        private void Fun_111_5(INetData data)
        {
            var msg = new BraveDuelStopMatchMsg_111_5();
            msg.read(data.GetMemoryStream());
            // On failure the matching window stays open and only the error is shown.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MatchingView>.Instance.CloseView();
        }
        private void Fun_111_4(INetData data)
        {
            var msg = new BraveDuelStartMatchMsg_111_4();
            msg.read(data.GetMemoryStream());

            // The matching window opens only when the start request succeeded.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The callback handed to MatchingView sends the stop-match request through
            // CancelMatch.
            Singleton<MatchingView>.Instance.OpenView(() =>
            {
                CancelMatch();
            });
        }
        private void Fun_111_3(INetData data)
        {
            // Closes the WaitingView that GetRank opened before sending its request.
            Singleton<WaitingView>.Instance.CloseView();

            var msg3 = new BraveDuelRankMsg_111_3();
            msg3.read(data.GetMemoryStream());

            Singleton<BraveDuelMode>.Instance.UpdateRank(msg3);
        }
        private void Fun_111_2(INetData data)
        {
            var msg = new BraveDuelInfoMsg_111_2();
            msg.read(data.GetMemoryStream());

            Singleton<BraveDuelMode>.Instance.OnInfo(msg);
        }
        private void Fun_111_1(INetData data)
        {
            var msg = new BraveDuelStateMsg_111_1();
            msg.read(data.GetMemoryStream());

            Singleton<BraveDuelMode>.Instance.UpdateTime(msg.time);
        }

        public void GetBraveDuelInfo()
        {
            var data = Module_111.write_111_2();
            gameNet.send(data);
        }

        public void CancelMatch()
        {
            var data = Module_111.write_111_5();
            gameNet.send(data);
        }
        /// <summary>
        /// 申请匹配
        /// </summary>
        public void ApplyMatch(bool _isMatch)
        {
            // Passing false sends the same stop-match request as CancelMatch.
            if (_isMatch)
            {
                var data = Module_111.write_111_4();
                gameNet.send(data);
            }
            else
            {
                CancelMatch();
            }
        }

        /// <summary>
        /// 获取排行榜
        /// </summary>
        public void GetRank()
        {
            // The waiting view stays up until the rank reply reaches Fun_111_3.
            Singleton<WaitingView>.Instance.OpenView(true);
            var data = Module_111.write_111_3();
            gameNet.send(data);
        }
        /// <summary>
        /// 请求重置次数
        /// </summary>
        public void CallReset()
        {
            var data = Module_111.write_111_9();
            gameNet.send(data);
        }
        /// <summary>
        /// 请求使用物品
        /// </summary>
        public void CallUse(byte id)
        {
            var data = Module_111.write_111_10(id);
            gameNet.send(data);
        }

        public void FightEnd()
        {
            // A local player with HP left asks to quit the copy; a dead one goes back to the city
            // through the revive path. Both cases then close the fight and result views.
            if (MeVo.instance.CurHp > 0)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }

            Singleton<PVPFightView>.Instance.CloseView();
            Singleton<BraveDuelResultView>.Instance.CloseView();
        }
        public void PlayerDeath(PlayerDisplay playerDisplay)
        {
            // The id stays 1 unless the dead display is the local player, in which case it is 2.
            // The local player's current HP and MP are sent along in either case.
            byte id = 1;

            if (playerDisplay.GetVo().Id == MeVo.instance.Id)
            {
                id = 2;
            }
            var data = Module_111.write_111_8(id, MeVo.instance.CurHp, MeVo.instance.CurMp);
            gameNet.send(data);
        }
    }
}
