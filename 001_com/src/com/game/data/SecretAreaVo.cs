namespace com.game.data
{
    /// <summary>
    /// Config row; several fields are marked abandoned in their own summaries, and the derived
    /// getters below read raw buffer values instead.
    /// </summary>
    public class SecretAreaVo : IData
    {
        public uint id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 位置1
        /// </summary>
        public uint locate1 { get; set; }

        /// <summary>
        /// 坐标x
        /// </summary>
        public int x { get; set; }

        /// <summary>
        /// 坐标y
        /// </summary>
        public int y { get; set; }

        /// <summary>
        /// 位置2
        /// </summary>
        public uint locate2 { get; set; }

        /// <summary>
        /// 坐标x
        /// </summary>
        public int x1 { get; set; }

        /// <summary>
        /// 坐标y
        /// </summary>
        public int y1 { get; set; }

        /// <summary>
        /// 位置3
        /// </summary>
        public uint locate3 { get; set; }

        /// <summary>
        /// 坐标x
        /// </summary>
        public int x2 { get; set; }

        /// <summary>
        /// 坐标y
        /// </summary>
        public int y2 { get; set; }

        /// <summary>
        /// 适合等级
        /// </summary>
        public int suitLv { get; set; }

        /// <summary>
        /// npc服务器ID（废弃）
        /// </summary>
        public int npcId { get; set; }

        /// <summary>
        /// Read from the raw "npc_id" buffer value each time, unlike the abandoned npcId property.
        /// </summary>
        public int npc_id { get { return GetFromBuffValueInt("npc_id"); } }

        /// <summary>
        /// 进入需要的道具(data_goods表的goodsId)
        /// </summary>
        public int propId { get; set; }

        /// <summary>
        /// 密境使用次数
        /// </summary>
        public int areaTime { get; set; }

        /// <summary>
        /// （废弃）
        /// </summary>
        public string cellPos { get; set; }


        /// <summary>
        /// Cache for getCellPos; GetArray fills it through the ref on first use.
        /// </summary>
        public int[] _cellPos;

        /// <summary>
        /// Parsed from "cell_pos" rather than the abandoned cellPos string.
        /// </summary>
        public int[] getCellPos { get { return GetArray("cell_pos", ref _cellPos); } }

        /// <summary>
        /// 膜拜获得密境币
        /// </summary>
        public int num { get; set; }

        /// <summary>
        /// 登场时间1分钟
        /// </summary>
        public int show { get; set; }

        /// <summary>
        /// 1 1开始 2 2开始 达到3时，开启 3小时
        /// </summary>
        public int time1 { get; set; }

        /// <summary>
        /// Paired with time1.
        /// </summary>
        public int time2 { get; set; }

        /// <summary>
        /// （废弃）
        /// </summary>
        public int model { get; set; }

        /// <summary>
        /// 地图表ID
        /// </summary>
        public uint scene { get; set; }

        /// <summary>
        /// 是否向全服广播
        /// </summary>
        public int msg { get; set; }
    }
}
