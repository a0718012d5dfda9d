/*
 * Handles the dungeon-hang messages (commands 2100 to 2103) and sends the dungeon-create and enter
 * requests. Replies to create (8_52) and enter (8_54) only show a non-zero error code. An
 * invitation (8_53) is passed to MPAutomaticKillMode, and the owner message (8_55) sets that
 * mode's isMyCopyMap flag. SendEnter reads inviteId from the same mode singleton, so that value
 * must be set there before the call.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using Proto;

using com.game;
using System.IO;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
namespace Com.Game.Module.MPAutomaticKill
{
    class MPAutomaticKillControl : BaseControl<MPAutomaticKillControl>
    {
        protected override void NetListener()
        {
            // The command numbers map in order to the handlers: 2100 to 8_52, 2101 to 8_53, 2102
            // to 8_54 and 2103 to 8_55.
            AppNet.main.addCMD(2100u, Fun_8_52);
            AppNet.main.addCMD(2101u, Fun_8_53);
            AppNet.main.addCMD(2102u, Fun_8_54);
            AppNet.main.addCMD(2103u, Fun_8_55);
        }

        private void Fun_8_55(INetData data)
        {
            DungeonHangOwnerMsg_8_55 msg = new DungeonHangOwnerMsg_8_55();
            msg.read(data.GetMemoryStream());

            // Only isSelf == 1 counts as the player's own map; any other value sets false.
            com.game.module.test.Singleton<MPAutomaticKillMode>.Instance.isMyCopyMap = (msg.isSelf==1);
        }

        private void Fun_8_54(INetData data)
        {
            DungeonHangEnterMsg_8_54 msg = new DungeonHangEnterMsg_8_54();
            msg.read(data.GetMemoryStream());

            // Any positive code shows an error. A code of 0 is treated as success and needs no
            // further handling here.
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void Fun_8_53(INetData data)
        {
            DungeonHangInviteMsg_8_53 msg = new DungeonHangInviteMsg_8_53();
            msg.read(data.GetMemoryStream());
            com.game.module.test.Singleton<MPAutomaticKillMode>.Instance.OnInvite(msg);
        }

        private void Fun_8_52(INetData data)
        {
            // The waiting view is closed before the reply is parsed, so it closes on success and
            // on error alike.
            com.game.module.test.Singleton<Waiting.WaitingView>.Instance.CloseView();
            DungeonHangDungeonMsg_8_52 msg = new DungeonHangDungeonMsg_8_52();
            msg.read(data.GetMemoryStream());

            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        public void SendDungeon(List<ulong> friendIds)
        {

            MemoryStream stream = Module_8.write_8_52(friendIds);
            AppNet.gameNet.send(stream);
            // The request is sent whatever the list holds, but the invite notice appears only when
            // at least one friend is listed.
            if(friendIds!=null && friendIds.Count>0)
                MessageManager.Show(LanguageManager.GetWord("MPAutomaticKillControl_100"), MessageManager.ShowType.NORMAL);
        }


        public void SendEnter()
        {
            MemoryStream stream = Module_8.write_8_54(com.game.module.test.Singleton<MPAutomaticKillMode>.Instance.inviteId);
            AppNet.gameNet.send(stream);
        }
    }
}
