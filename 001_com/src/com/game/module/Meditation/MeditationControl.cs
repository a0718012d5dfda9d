/*
 * Connects the meditation screen to the game server. The public Call and Get methods build a
 * request stream with Module_83 and send it over AppNet.gameNet. The handlers registered in
 * NetListener decode each reply and pass the result to the MeditationMode singleton, which raises
 * the events the view listens to. Start, stop and reward replies act only when their code is zero;
 * any other code is shown through ErrorCodeManager instead. Info replies and server state pushes
 * are stored in the mode without such a check.
 */
using System.IO;
using Com.Game.Module.Role;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using UnityEngine;

namespace com.game.module.Meditation
{
    internal class MeditationControl : BaseControl<MeditationControl>
    {
        #region  net

        /// <summary>
        /// Each command id is bound to the handler that decodes its message type, and only the ids
        /// added here reach a handler.
        /// </summary>
        protected override void NetListener()
        {
            //协议监听
            AppNet.main.addCMD(21249u, Fun_83_1);
            AppNet.main.addCMD(21250u, Fun_83_2);
            AppNet.main.addCMD(21251u, Fun_83_3);
            AppNet.main.addCMD(21252u, Fun_83_4); 
            AppNet.main.addCMD(21253u, Fun_83_5);
        }

        private void Fun_83_5(com.net.interfaces.INetData data)
        {
            MeditationStateMsg_83_5 msg = new MeditationStateMsg_83_5();
            msg.read(data.GetMemoryStream());
            // Only a state value of 1 counts as meditating; any other value turns the state off.
            Singleton<MeditationMode>.Instance.UpDateState(msg.state == 1);
        }

        private void Fun_83_1(com.net.interfaces.INetData data)
        {
            MeditationInfoMsg_83_1 msg = new MeditationInfoMsg_83_1();
            msg.read(data.GetMemoryStream());
            Singleton<MeditationMode>.Instance.UpDateMeditationInfo(msg);
        }

        private void Fun_83_2(com.net.interfaces.INetData data)
        {
            MeditationStartMsg_83_2 msg = new MeditationStartMsg_83_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // A successful start reply sets the state directly, so the view's stop button label
            // changes without waiting for a separate state push.
            Singleton<MeditationMode>.Instance.UpDateState(true);
        }

        private void Fun_83_3(com.net.interfaces.INetData data)
        {
            MeditationStopMsg_83_3 msg = new MeditationStopMsg_83_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MeditationMode>.Instance.UpDateState(false);
        }

        private void Fun_83_4(com.net.interfaces.INetData data)
        {
            MeditationGetRewardMsg_83_4 msg = new MeditationGetRewardMsg_83_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The message shows the exp after RoleMode.GetWorldExpAdd adjusts it, along with the
            // spirit amount; the info stored in the mode is not changed here.
            MessageManager.Show(string.Format(LanguageManager.GetWord("MeditationControl_100"), Singleton<RoleMode>.Instance.GetWorldExpAdd(msg.exp), msg.spirit), MessageManager.ShowType.NORMAL);
        }

        #endregion net
        public void CallStartMeditation()
        {
            MemoryStream msMeditationStart = Module_83.write_83_2();
            AppNet.gameNet.send(msMeditationStart);
        }
        public void CallStopMeditation()
        {
            MemoryStream msMeditationStop = Module_83.write_83_3();
            AppNet.gameNet.send(msMeditationStop);
        }
        /// <summary>
        /// The type byte goes into the request unchanged; the view sends 1 for the free reward and
        /// 2 for the gold one.
        /// </summary>
        public void GetReward(byte type)
        {
            MemoryStream msMeditationGetReward = Module_83.write_83_4(type);
            AppNet.gameNet.send(msMeditationGetReward);
        }
        public void GetMeditationInfo()
        {
            MemoryStream msMeditationInfo = Module_83.write_83_1();
            AppNet.gameNet.send(msMeditationInfo);
        }
    }
}
