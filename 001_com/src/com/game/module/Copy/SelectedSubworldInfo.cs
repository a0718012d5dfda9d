/*
 * Plain data for the selected section: its id, and whether it is the first section and already
 * passed.
 */
using com.game.vo;
using com.game.data;
using com.game.manager;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 当前选择的节
    /// </summary>
    public class SelectedSubworldInfo
    {
        public uint subworldId;
        //是否是第一节
        public bool isFirst;
        //是否已通关
        public bool isPassed;
    }
}
