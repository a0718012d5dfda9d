/*
 * Sends the gem inlay, removal, upgrade and one-key requests for a piece of equipment and handles
 * their four replies. Each request method packs its arguments with Module_14 and hands the stream
 * to the game connection. Each reply handler bound in NetListener decodes its message and passes
 * only the result code to Done. All four replies therefore share one outcome path, which either
 * shows an error or tells RuneMode the gems changed.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;
using com.game;
using com.game.cmd;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    /// <summary>Gem inlay, removal, upgrade and the one-key forms of them (14_21 to 14_24).</summary>
    public class RuneControl : BaseControl<RuneControl>
    {
        /// <summary>
        /// Binds each of the four reply commands to its decoder; the requests below get their
        /// outcome only through these bindings.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(CMD.CMD_14_21, Fun_14_21);
            AppNet.main.addCMD(CMD.CMD_14_22, Fun_14_22);
            AppNet.main.addCMD(CMD.CMD_14_23, Fun_14_23);
            AppNet.main.addCMD(CMD.CMD_14_24, Fun_14_24);
        }

        public void request14_21(uint equipId, uint gemId)
        {
            Send(Module_14.write_14_21(equipId, gemId));
        }

        public void request14_22(uint equipId, uint gemGoodsId)
        {
            Send(Module_14.write_14_22(equipId, gemGoodsId));
        }

        public void request14_23(uint equipId, uint gemGoodsId, uint upgradeId)
        {
            Send(Module_14.write_14_23(equipId, gemGoodsId, upgradeId));
        }

        /// <summary>opt 1 inlays all, 2 removes all, 3 upgrades by the list.</summary>
        public void OnOneKey(uint equipId, byte opt, List<POneKeyGemUpgrade> list)
        {
            Send(Module_14.write_14_24(equipId, opt, list));
        }

        private void Send(MemoryStream ms)
        {
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// A nonzero code shows the error and returns before GemChanged, so RuneMode is told to
        /// refresh only when the reply carries code 0.
        /// </summary>
        private void Done(ushort code)
        {
            if (code != 0)
            {
                ErrorCodeManager.ShowError(code);
                return;
            }
            Singleton<RuneMode>.Instance.GemChanged();
        }

        private void Fun_14_21(INetData data)
        {
            SmeltInlayMsg_14_21 msg = new SmeltInlayMsg_14_21();
            msg.read(data.GetMemoryStream());
            Done(msg.code);
        }

        private void Fun_14_22(INetData data)
        {
            SmeltRemoveMsg_14_22 msg = new SmeltRemoveMsg_14_22();
            msg.read(data.GetMemoryStream());
            Done(msg.code);
        }

        private void Fun_14_23(INetData data)
        {
            SmeltGemUpgradeMsg_14_23 msg = new SmeltGemUpgradeMsg_14_23();
            msg.read(data.GetMemoryStream());
            Done(msg.code);
        }

        private void Fun_14_24(INetData data)
        {
            SmeltOneKeyGemMsg_14_24 msg = new SmeltOneKeyGemMsg_14_24();
            msg.read(data.GetMemoryStream());
            Done(msg.code);
        }
    }
}
