/*
 * Plain data for one copy map node: ids, a next-id list kept as a single string, parent id,
 * position, display texts, level, vigour cost and up to three goods reward ids.
 */
using com.game;
using com.game.data;
using Com.Game.Utils;
using com.game.vo;
using com.game.manager;
using com.game.module.Task;

namespace Com.Game.Module.Copy
{
    public class CopyVo
    {
        public uint mapId;

        public uint unikey;
        //下个ID
        public string subIdlist;
        //父Id
        public int parentId;
        //左上角 地图名称
        public string name;
        public int x;
        public int y;
        public string icon;
        public string anim;
        public string remark;
        public int lvl;
        public int vigour;
        //物品奖励id
        public int goodsId1;
        public int goodsId2;
        public int goodsId3;
    }
}
