/*
 * Fetches leveling ground data. requestLevelingPlace sends the 8_62 request, and the reply arrives
 * as command 2110, is parsed and is handed to LevelingPlaceMode.
 */
using System.IO;
using Proto;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using com.net;

namespace Com.Game.Module.LevelingPlace
{
    public class LevelingPlaceControl : BaseControl<LevelingPlaceControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD((ushort)2110, Fun_8_62);
        }

        /// <summary> 练级场信息 </summary>
        public void requestLevelingPlace()
        {
            MemoryStream ms = Module_8.write_8_62();
            AppNet.gameNet.send(ms);
        }

        private void Fun_8_62(INetData data)
        {
            DungeonTrainDungeonMsg_8_62 msg = new DungeonTrainDungeonMsg_8_62();
            // The whole payload is read into msg before the mode stores it and notifies its
            // listeners.
            msg.read(data.GetMemoryStream());
            Singleton<LevelingPlaceMode>.Instance.UpdateLevelmsg(msg);
        }
    }
}
