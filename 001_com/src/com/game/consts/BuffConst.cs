/*
 * Shared integer constants for buffs: elemental mark ids, where a buff effect sits on a character,
 * the check interval, duration and clearing type codes, specific buff ids and buff type codes.
 */
namespace com.game.consts
{
    public class BuffConst
    {
        public const int BUFF_ID_ELEM_FIRE = 0; //火焰印记
        public const int BUFF_ID_ELEM_GOLD = 0; //金印
        public const int BUFF_ID_ELEM_WOOD = 0; //木印
        public const int BUFF_ID_ELEM_WATER = 0; //水印
        public const int BUFF_ID_ELEM_EARTH = 0; //土印

        /// <summary>
        /// Effect positions run 1 to 3, from head through body to foot.
        /// </summary>
        public const int BUFF_EFFECT_POS_HEAD = 1;//特效在角色头部
        public const int BUFF_EFFECT_POS_BODY = 2;//特效在角色身体
        public const int BUFF_EFFECT_POS_FOOT = 3;//特效在角色脚部

		public const int BUFF_CHECK_INTERVAL = 500;//BUFF 步长检查间隔

        /// <summary>
        /// Duration types run 1 to 4; the SWEEPTYPE codes below run 1 to 5 as a separate group, so
        /// the same number means different things in each group.
        /// </summary>
        public const int LASTTYPE_EXPIRE_TIME = 1; // 过期时间
        public const int LASTTYPE_ONLINE = 2; // 在线时间
        public const int LASTTYPE_CONSUME_VALUE = 3; //消耗值
        public const int LASTTYPE_EXPIRE_TIME_ALL = 4; // 全部人过期时间

        public const int SWEEPTYPE_REMAIN_COUNT = 1;
        public const int SWEEPTYPE_EXPIRE_TIME = 2;
        public const int SWEEPTYPE_ONLINE = 3;
        public const int SWEEPTYPE_VALUE = 4;
        public const int SWEEPTYPE_EXPIRE_TIME_ALL = 5;

        /// <summary>
        /// Specific buff ids, in the 100000 range, kept apart from the small type codes below.
        /// </summary>
        public const int SLEEP_BUFFID = 100007; //被封印的
        public const int HIDE_UFFID = 100010; //隐身

        public const int SHIELDDEF_BUFFID = 100024; //剩龙之力
        public const int ShuiJingDun = 100055; //水晶盾
        /// <summary>
        /// Buff type codes are not contiguous (1, 5, 6, 11 to 14, 31), so new codes must not reuse
        /// any of these values.
        /// </summary>
        public const int BUFF_TYPE_ATTR = 1;

        public const int BUFF_TYPE_STREN = 11; //强化BUFFID
        public const int BUFF_TYPE_REFINE = 12; //精炼BUFFID
        public const int BUFF_TYPE_MOUNT_STEP = 13; //进阶
        public const int BUFF_TYPE_STRENSTONE = 14; //宝石

        public const int BUFF_TYPE_OVERLAP = 5; //叠加
        public const int BUFF_TYPE_BEATTACK_SPREAD = 6; //被击散播

		/// <summary>
		/// A mixed group: one buff id and two BUFF_TYPE_ values, one of them small and the other as
		/// large as the buff ids.
		/// </summary>
		public const int BUFF_ID_WORLD_LVL_EXP = 999999;    //世界等级经验Buff
        public const int BUFF_TYPE_CHANGE_CARD = 31; //变身卡
        public const int BUFF_TYPE_EXP_MEDICINE = 400100; //多倍经验药丸

    }
}
