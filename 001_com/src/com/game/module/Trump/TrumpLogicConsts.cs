namespace Com.Game.Module.Trump
{
    /// <summary>Kinds of trump (SysTrumpVo type): divine beast and pet.</summary>
    public enum PetTypeConst : byte
    {
        Ke = 1,
        Yao = 2,
    }

    /// <summary>Function-open ids (SysGuideLimitVo) the trump code checks.</summary>
    public class OpenLevelLimitEnums
    {
        public enum OpenLevelLimit : ushort
        {
            Trump = 38,
        }
    }

    /// <summary>SysMapVo.type: 5 is a multi-player copy.</summary>
    public enum MapTypeConst : byte
    {
        MultiCopy = 5,
    }

    /// <summary>SysMapVo.subtype of copies.</summary>
    public class DungeonConst
    {
        public enum SubType : byte
        {
            FengYunBang = 10,
        }
    }
}
