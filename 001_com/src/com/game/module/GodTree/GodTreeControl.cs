/*
 * Sends the four god-tree requests (data, info, water, level reward) and handles their replies.
 * Each reply is read into its message type and passed to GodTreeMode. For the water and
 * level-reward replies, a nonzero code shows an error and the mode is not updated.
 */
using Proto;
using System.IO;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;

namespace com.game.module.GodTree
{
    class GodTreeControl : BaseControl<GodTreeControl>
    {
        /// <summary>
        /// Maps each incoming command id to the handler that parses its reply.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(31233, Fun_122_1);
            AppNet.main.addCMD(31234, Fun_122_2);
            AppNet.main.addCMD(31235, Fun_122_3);
            AppNet.main.addCMD(31236, Fun_122_4);
        }

        /// <summary>
        /// Requests the tree data; the reply is handled by Fun_122_1.
        /// </summary>
        public void requestPGodtreeData()
        {
            MemoryStream memoryStream = Module_122.write_122_1();
            AppNet.gameNet.send(memoryStream);
        }
        private void Fun_122_1(INetData data)
        {
            GodtreeDataMsg_122_1 msg = new GodtreeDataMsg_122_1();
            msg.read(data.GetMemoryStream());
            Singleton<GodTreeMode>.Instance.UpdateGodTreeData(msg);
        }
        /// <summary>
        /// Requests the tree info; the reply is handled by Fun_122_2.
        /// </summary>
        public void requestPGodtreeInfo()
        {
            MemoryStream memoryStream = Module_122.write_122_2();
            AppNet.gameNet.send(memoryStream);
        }
        private void Fun_122_2(INetData data)
        {
            GodtreeInfoMsg_122_2 msg = new GodtreeInfoMsg_122_2();
            msg.read(data.GetMemoryStream());
            Singleton<GodTreeMode>.Instance.UpdateGodTreeInfo(msg);
        }

        /// <summary>
        /// Sends a watering request with the given id and type; Fun_122_3 handles the reply.
        /// </summary>
        public void requestPGodtreeWater(ushort id,byte type)
        {
            MemoryStream memoryStream = Module_122.write_122_3(id,type);
            AppNet.gameNet.send(memoryStream);
        }
        private void Fun_122_3(INetData data)
        {
            GodtreeWaterMsg_122_3 msg = new GodtreeWaterMsg_122_3();
            msg.read(data.GetMemoryStream());
            // On a nonzero code the error is shown and GodTreeMode is left unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError((ushort)msg.code);
                return;
            }
            Singleton<GodTreeMode>.Instance.UpdateGodTreeWater(msg);
        }

        /// <summary>
        /// Requests the reward for the given level; Fun_122_4 handles the reply.
        /// </summary>
        public void requestPGodtreeLvlReWard(ushort id, byte lvl)
        {
            MemoryStream memoryStream = Module_122.write_122_4(id,lvl);
            AppNet.gameNet.send(memoryStream);
        }
        private void Fun_122_4(INetData data)
        {
            GodtreeLvlRewardMsg_122_4 msg = new GodtreeLvlRewardMsg_122_4();
            msg.read(data.GetMemoryStream());
            // As with watering, a failure code stops the mode update.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError((ushort)msg.code);
                return;
            }
            Singleton<GodTreeMode>.Instance.UpdateGodTreeLvlReWard(msg);
        }
    }
}
