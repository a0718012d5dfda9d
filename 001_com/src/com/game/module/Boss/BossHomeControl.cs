/*
 * Fetches boss-home boss states. RequestBossStates sends a layer number to the server, and
 * Func_127_1 fills BossHomeMode.bossStateDic with the reply's bossId-to-state pairs, then raises
 * UPDATE_BOSS_STATE.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using com.net;

namespace Com.Game.Module.Boss
{
    class BossHomeControl : BaseControl<BossHomeControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(32513u, this.Func_127_1);
        }

        private void Func_127_1(INetData data)
        {
            Proto.BossHomeInfoMsg_127_1 msg = new Proto.BossHomeInfoMsg_127_1();
            msg.read(data.GetMemoryStream());
            // Clearing first means bosses absent from the reply lose their old state. Add throws
            // if the same bossId appears twice in one reply.
            Singleton<BossHomeMode>.Instance.bossStateDic.Clear();
            foreach (var item in msg.bossInfo)
            {
                Singleton<BossHomeMode>.Instance.bossStateDic.Add(item.bossId, (uint)item.state);
            }

            Singleton<BossHomeMode>.Instance.DataUpdate(BossHomeMode.UPDATE_BOSS_STATE);
        }

        public void RequestBossStates(byte layer)
        {
            MemoryStream stream = Proto.Module_127.write_127_1(layer);
            AppNet.gameNet.send(stream);
        }
    }
}
