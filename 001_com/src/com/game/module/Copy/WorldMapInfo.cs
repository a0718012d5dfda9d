/*
 * Holds the world map's battle nodes as CopyVo entries; the list starts empty, not null.
 */
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Utils;

namespace Com.Game.Module.Copy
{
    public class WorldMapInfo
    {
        /// <summary>
        /// 战役结点
        /// </summary>
        public List<CopyVo> WorldPointInfoList = new List<CopyVo>();
    }
}
