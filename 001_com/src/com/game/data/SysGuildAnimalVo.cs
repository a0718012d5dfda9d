using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildAnimalVo
	{
        public uint unikey;
        public uint lvl;  // 等级
        /// <summary>
        /// bless, contribut and exp_add are flat arrays, while cost is two-level.
        /// </summary>
        public uint[] bless;  // 需求繁荣度
        public uint[] contribut;  // 升级所需繁荣度
        public uint[] exp_add;  // 经验加成
        public uint[][] cost;  // 成本
        public uint exp;  // 经验
        public uint mount_id;  // 坐骑id
        public uint mount_stage;  // 坐骑品阶
        public uint model_radio;  // 模型缩放比列
	}
}
