/*
 * Turns monster table rows into display text and a collection filter flag. MonsterName prefixes
 * quality-3 monsters with a bracketed element label from GetTypeName, whose enum overload passes
 * into the int overload that indexes the typeNames array. IsFilteredMonster uses type, camp and
 * must_kill to decide whether a monster stays highlighted.
 */
using XLua;

namespace Assets.Scripts.com.game.consts
{
    internal class MonsterConst
    {
        public const int TypeMonster = 1;
        public const int TypeElite = 2;
        public const int TypeBoss = 3;
        public const int TypeFlash = 4;
        /// <summary>
        /// Index 0 is empty so that MonsterElementType values 1 through 7 index their labels
        /// directly; e.g. DefPhy (4) gives "高物防".
        /// </summary>
        private static string[] typeNames = { string.Empty, "物攻", "魔攻", "混攻", "高物防", "高魔防", "高闪避", "高暴击" };

        public const uint DIGGER_BOX = 980002;
        public const uint GoldTree = 980001;
        public static string GetTypeName(MonsterElementType type)
        {
            return GetTypeName((byte)type);
        }

        public static string GetTypeName(int type)
        {
            var tname = string.Empty;
            // Types at or beyond the array length (8 and up) give an empty string rather than
            // throwing.
            if (type < typeNames.Length)
                tname = typeNames[type];
            return tname;
        }

        public static string MonsterName(global::com.game.data.SysMonsterVo monster)
        {
            // Only quality 3 gets the label; an empty label falls back to the plain "Lv.N name"
            // form that other qualities use.
            if (monster.quality == 3)
            {
                var tname = GetTypeName(monster.element);
                if (tname == string.Empty)
                {
                    return "Lv." + monster.lvl + " " + monster.name;
                }
                return "[" + tname + "]" + "  Lv." + monster.lvl + "  " + monster.name;
            }
            return "Lv." + monster.lvl + " " + monster.name;
        }

        /// <summary>
        /// 用于采集显示，圈出关键怪物
        /// </summary>
        public static bool IsFilteredMonster(global::com.game.data.SysMonsterVo mon)
        {
            if (mon == null)
                return true;

            // False only for a non-boss with camp other than 1 and must_kill set; null and every
            // other case return true.
            bool isFilter = mon.type != MonsterConst.TypeBoss && mon.camp != 1 && mon.must_kill;

            return !isFilter;
        }


        public enum MonsterElementType : int
        {
            /// <summary>
            /// 物攻
            /// </summary>
            AttPhy = 1,
            /// <summary>
            /// 魔攻
            /// </summary>
            AttMag = 2,
            /// <summary>
            /// 混攻
            /// </summary>
            AttAll = 3,
            /// <summary>
            /// 高物防
            /// </summary>
            DefPhy = 4,
            /// <summary>
            /// 高魔防
            /// </summary>
            DefMag = 5,
            /// <summary>
            /// 高闪避
            /// </summary>
            Dodge = 6,
            /// <summary>
            /// 高暴击
            /// </summary>
            Crit = 7
        }
    }
}
