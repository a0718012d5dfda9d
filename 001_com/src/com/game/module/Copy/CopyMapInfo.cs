/*
 * Holds the current chapter, battle and section ids, plus a dictionary of uint lists keyed by uint
 * that is used for box display; the constructor makes the dictionary start empty rather than null.
 */
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Utils;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.vo;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 章地图信息
    /// </summary>
    public class CopyMapInfo
    {
        //当前章节
        public uint curGroupId;
        //当前战役
        public uint curWorldId;
        // 当前节
        public uint curSubworldId;
        //是否显示宝箱
        public Dictionary<uint, List<uint>> hasBoxDic;

        public CopyMapInfo()
        {
            hasBoxDic = new Dictionary<uint, List<uint>>();
        }
    }
}
