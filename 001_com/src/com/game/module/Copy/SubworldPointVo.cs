/*
 * Plain data for one section point on a map: its id, x and y position, box and unlock flags, and
 * name.
 */
#region using

using com.game.module.test;
using Com.Game.Utils;
using com.game.vo;
using com.game.module.map;

#endregion

namespace Com.Game.Module.Copy
{
    public class SubworldPointVo
    {
        //subworldId
        public uint subworldId;
        public int x;
        public int y;

        //是否有宝箱
        public bool hasBox;
        //是否解锁
        public bool unLock;

        //名称
        public string name;
    }
}
