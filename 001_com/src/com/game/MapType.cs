namespace com.game
{
    /// <summary>Map types (SysMapVo.type) and the fight-map subtypes the code names.</summary>
    public static class MapType
    {
        public const int FAIRY_LAND = 3;
        // Field maps (the wild).
        public const int SCENE = 4;
        public const int MAP_FIGHT_STATUS = 6;
        public const int MAP_HOUSE = 8;
        public const int MAP_NEW_HOTSPRING = 9;

        // Subtypes of MAP_FIGHT_STATUS.
        public const int MAP_WUSHUANG = 19;
        public const int MAP_WUSHI = 20;
    }
}
