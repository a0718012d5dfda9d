/*
 * Binds four server commands to handlers and sends the accept-task request. Each handler reads its
 * message from the packet stream. Full task info and task-track updates go to
 * TeamDungeonModel.UpdateTaskInfo, and match state goes to UpdateMatchState. An accept-task reply
 * with a non-zero code shows the error and reopens TeamView.
 */
using com.game;
using com.game.module.Team;
using com.game.module.TeamDungeon;
using com.game.module.test;
using com.net.interfaces;
using Proto;
using System.IO;
using XLua;

namespace Com.Game.Module.TeamDungeon
{
    [Hotfix]
    public class TeamDungeonControl : BaseControl<TeamDungeonControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x3117, Fun_49_23);
            AppNet.main.addCMD(0x3118, Fun_49_24);
            AppNet.main.addCMD(0x3119, Fun_49_25);
            AppNet.main.addCMD(0x311A, Fun_49_26);
        }

        /// <summary>
        /// Builds the request with Module_49.write_49_24; the matching reply type is handled in
        /// Fun_49_24.
        /// </summary>
        public void SendAcceptTask()
        {
            MemoryStream stream = Module_49.write_49_24();
            AppNet.gameNet.send(stream);
        }
        private void Fun_49_24(INetData receiveData)
        {
            TeamDungeonAcceptTaskMsg_49_24 msg = new TeamDungeonAcceptTaskMsg_49_24();
            msg.read(receiveData.GetMemoryStream());
            // Only a non-zero code is acted on. It is shown through ErrorCodeManager, and TeamView
            // is opened again.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                Singleton<TeamView>.Instance.OpenView();
            }
        }
        private void Fun_49_23(INetData receiveData)
        {
            TeamDungeonTaskInfoMsg_49_23 msg = new TeamDungeonTaskInfoMsg_49_23();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TeamDungeonModel>.Instance.UpdateTaskInfo(msg);
        }
        private void Fun_49_25(INetData receiveData)
        {
            TeamDungeonUpdateTaskTrackMsg_49_25 msg = new TeamDungeonUpdateTaskTrackMsg_49_25();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TeamDungeonModel>.Instance.UpdateTaskInfo(msg);
        }
        private void Fun_49_26(INetData receiveData)
        {
            TeamDungeonSingleMatchStateMsg_49_26 msg = new TeamDungeonSingleMatchStateMsg_49_26();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TeamDungeonModel>.Instance.UpdateMatchState(msg.state);
        }
    }
}
