/*
 * Registers a handler for the 8_65 message that parses it and passes it to
 * HellBossMode.UpdateTimes; Send_8_65 writes the matching request and sends it on the game
 * connection.
 */
using com.net.interfaces;
using Proto;
using System.IO;
using com.game.module.test;
using com.game;

namespace Com.Game.Module.Boss
{
    public class HellBossControl : BaseControl<HellBossControl>
    {

        protected override void NetListener()
        {
            AppNet.main.addCMD((int)opcodes.DUNGEON_VIP_BOSS_INFO_8_65, Fun_8_65);
        }

        private void Fun_8_65(INetData data)
        {
            DungeonVipBossInfoMsg_8_65 msg = new DungeonVipBossInfoMsg_8_65();
            msg.read(data.GetMemoryStream());
            Singleton<HellBossMode>.Instance.UpdateTimes(msg);
        }

        public void Send_8_65()
        {
            MemoryStream steam = Module_8.write_8_65();
            AppNet.gameNet.send(steam);
        }
    }
}
