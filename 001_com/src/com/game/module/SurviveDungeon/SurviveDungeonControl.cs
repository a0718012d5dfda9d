/*
 * Sends the survival dungeon info and rank requests to the game server and passes the parsed
 * replies to the SurviveDungeonMode singleton. NetListener registers the reply handlers for module
 * 8 commands 56 and 57. GetRank opens the waiting view before it sends, and Fun_8_57 closes that
 * view when the rank reply arrives, so the two stay paired.
 */
using System.IO;
using com.game.module.test;
using com.net.interfaces;

namespace com.game.module.SurviveDungeon
{
    class SurviveDungeonControl : BaseControl<SurviveDungeonControl>
    {
        protected override void NetListener()
        {
            base.NetListener();
            AppNet.main.addCMD(Proto.Module_8.__8_56, Fun_8_56);
            AppNet.main.addCMD(Proto.Module_8.__8_57, Fun_8_57);
        }
        private void Fun_8_56(INetData receiveData)
        {
            Proto.DungeonLiveInfoMsg_8_56 msg = new Proto.DungeonLiveInfoMsg_8_56();
            msg.read(receiveData.GetMemoryStream());
            Singleton<SurviveDungeonMode>.Instance.UpdateInfo(msg.record, msg.enterCount);
        }
        private void Fun_8_57(INetData receiveData)
        {
            // The waiting view is closed before the message is parsed, so it is closed even if
            // reading the rank list goes wrong.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            Proto.DungeonLiveRankMsg_8_57 msg = new Proto.DungeonLiveRankMsg_8_57();
            msg.read(receiveData.GetMemoryStream());
            Singleton<SurviveDungeonMode>.Instance.UpdateRank(msg.list);
        }
        internal void GetInfo()
        {
            MemoryStream stream = Proto.Module_8.write_8_56();
            AppNet.gameNet.send(stream);
        }
        internal void GetRank()
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
            MemoryStream stream = Proto.Module_8.write_8_57();
            AppNet.gameNet.send(stream);
        }
    }
}
