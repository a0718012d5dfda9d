/*
 * Decodes server messages for the camp, guild siege and muse feature groups from a MemoryStream
 * into public fields. Each class pairs a static getCode with an instance read method. getCode
 * returns the two numbers after Msg in the class name packed as first * 256 + second. read pulls
 * the class's fields in declaration order through proto_util helpers, and hands each list field to
 * a readLoop helper. Every read starts at the stream's current position and nothing here seeks
 * back, so the caller must place the stream at the start of the message body first; the classes
 * share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace Proto
{
    //阵营玩法
    public class CampLastResultMsg_115_9 : BaseProto
    {
        public byte winCamp;
        /// <summary>
        /// Starts as an empty list, so an instance whose read has not run exposes zero roles
        /// instead of null.
        /// </summary>
        public List<PCustomDataType.PCampRole> list = new List<PCustomDataType.PCampRole>();
        /// <summary>
        /// 115 * 256 + 9 = 29449, the packing every getCode in this file follows, checked class by
        /// class.
        /// </summary>
        public static  int getCode()
        {
            return 29449;
        }
        
        /// <summary>
        /// winCamp comes first as a single byte, then the role list; reading them the other way
        /// round would take the list's first byte as the winning camp.
        /// </summary>
        public  void read( MemoryStream msdata )
        {
            this.winCamp = proto_util.readUByte( msdata );
            PCustomDataType.PCampRole.readLoop( msdata, list );
        }
        
    }
    
}
namespace Proto
{
    //阵营玩法
    public class CampModifyNoteMsg_115_5 : BaseProto
    {
        /// <summary>
        /// The two bytes from readUShort are stored unchanged for the caller to interpret; the
        /// field stays 0 until read runs.
        /// </summary>
        public ushort code;
        public static  int getCode()
        {
            return 29445;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    //阵营玩法
    public class CampRankMsg_115_4 : BaseProto
    {
        public List<PCustomDataType.PCampRole> list = new List<PCustomDataType.PCampRole>();
        public static  int getCode()
        {
            // 115 * 256 + 4 = 29444.
            return 29444;
        }
        
        /// <summary>
        /// The body is only the role list, so the whole read is one readLoop call that starts at
        /// the stream's current position.
        /// </summary>
        public  void read( MemoryStream msdata )
        {
            PCustomDataType.PCampRole.readLoop( msdata, list );
        }
        
    }
    
}
namespace Proto
{
    //阵营玩法
    public class CampScoreInfoMsg_115_6 : BaseProto
    {
        /// <summary>
        /// Same layout as the camp rank message but with PKeyValue entries instead of PCampRole.
        /// </summary>
        public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
        public static  int getCode()
        {
            // 115 * 256 + 6 = 29446.
            return 29446;
        }
        
        public  void read( MemoryStream msdata )
        {
            PCustomDataType.PKeyValue.readLoop( msdata, list );
        }
        
    }
    
}
namespace Proto
{
    //阵营玩法
    public class CampSelectMsg_115_2 : BaseProto
    {
        public ushort code;
        public static  int getCode()
        {
            // 115 * 256 + 2 = 29442.
            return 29442;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    //阵营玩法
    public class CampShopBuyMsg_115_20 : BaseProto
    {
        public ushort code;
        public static  int getCode()
        {
            // The second number here is 20, giving 115 * 256 + 20 = 29460 and not a code built
            // from the digits side by side.
            return 29460;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    //阵营玩法
    public class CampSignBreakfastMsg_115_33 : BaseProto
    {
        public ushort code;
        public static  int getCode()
        {
            // 115 * 256 + 33 = 29473, one above the order message's 29472, so the two codes differ
            // only in the low byte.
            return 29473;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    //阵营玩法
    public class CampOrderBreakfastMsg_115_32 : BaseProto
    {
        public ushort code;
        public static  int getCode()
        {
            return 29472;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    //阵营玩法
    public class CampTicketMsg_115_30 : BaseProto
    {
        /// <summary>
        /// num is an unsigned 32-bit value read with readUInt, so it cannot be negative.
        /// </summary>
        public uint num;
        public static  int getCode()
        {
            return 29470;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.num = proto_util.readUInt( msdata );
        }
        
    }
    
}
namespace Proto
{
    //阵营玩法
    public class CampUpdateMsg_115_3 : BaseProto
    {
        public ulong roleId;
        public byte camp;
        public static  int getCode()
        {
            return 29443;
        }
        
        /// <summary>
        /// roleId takes eight bytes through readULong before the one-byte camp; the offset of camp
        /// depends on that order.
        /// </summary>
        public  void read( MemoryStream msdata )
        {
            this.roleId = proto_util.readULong( msdata );
            this.camp = proto_util.readUByte( msdata );
        }
        
    }
    
}
namespace Proto
{
    /// <summary>
    /// Guild siege messages use group 116, so their codes sit above 116 * 256 = 29696; this one is
    /// 29696 + 5 = 29701.
    /// </summary>
    public class GuildSiegeBadgeMsg_116_5 : BaseProto
    {
        public uint num;
        public static  int getCode()
        {
            return 29701;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.num = proto_util.readUInt( msdata );
        }
        
    }
    
}
namespace Proto
{
    public class GuildSiegeCommitMsg_116_3 : BaseProto
    {
        public ushort code;
        public static  int getCode()
        {
            return 29699;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    public class GuildSiegeCommitRankMsg_116_2 : BaseProto
    {
        public ushort pos;
        public uint num;
        /// <summary>
        /// Filled after pos and num, so the entries start six bytes into the body.
        /// </summary>
        public List<PCustomDataType.PGuildSiegeCommitRank> list = new List<PCustomDataType.PGuildSiegeCommitRank>();
        public static  int getCode()
        {
            return 29698;
        }
        
        public  void read( MemoryStream msdata )
        {
            // pos (two bytes) and num (four bytes) are read before the rank list, which is why the
            // list begins six bytes in.
            this.pos = proto_util.readUShort( msdata );
            this.num = proto_util.readUInt( msdata );
            PCustomDataType.PGuildSiegeCommitRank.readLoop( msdata, list );
        }
        
    }
    
}
namespace Proto
{
    public class GuildSiegeFixFlagMsg_116_6 : BaseProto
    {
        public ushort code;
        public static  int getCode()
        {
            return 29702;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    public class GuildSiegeInnerNumMsg_116_8 : BaseProto
    {
        public byte campDef;
        public byte campAtt;
        public uint siegeGuild;
        public static  int getCode()
        {
            return 29704;
        }
        
        /// <summary>
        /// campDef is read before campAtt and both are single bytes, so each is limited to 0 to
        /// 255; siegeGuild follows as a four-byte value.
        /// </summary>
        public  void read( MemoryStream msdata )
        {
            this.campDef = proto_util.readUByte( msdata );
            this.campAtt = proto_util.readUByte( msdata );
            this.siegeGuild = proto_util.readUInt( msdata );
        }
        
    }
    
}
namespace Proto
{
    public class GuildSiegeKillDeadMsg_116_10 : BaseProto
    {
        /// <summary>
        /// Single bytes, so each count is limited to 0 to 255.
        /// </summary>
        public byte killNum;
        public byte deadNum;
        public static  int getCode()
        {
            return 29706;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.killNum = proto_util.readUByte( msdata );
            this.deadNum = proto_util.readUByte( msdata );
        }
        
    }
    
}
namespace Proto
{
    public class GuildSiegeSiegeGuildMsg_116_4 : BaseProto
    {
        /// <summary>
        /// Starts as the empty string so the field is non-null before read replaces it.
        /// </summary>
        public string guildName = "";
        public uint winNum;
        public uint flagHp;
        public uint flagHpFull;
        public static  int getCode()
        {
            return 29700;
        }
        
        public  void read( MemoryStream msdata )
        {
            // The name is read first, so where the three uint fields begin depends on how many
            // bytes readString consumes for the name.
            this.guildName = proto_util.readString( msdata );
            this.winNum = proto_util.readUInt( msdata );
            this.flagHp = proto_util.readUInt( msdata );
            this.flagHpFull = proto_util.readUInt( msdata );
        }
        
    }
    
}
namespace Proto
{
    /// <summary>
    /// Holds the same flagHp and flagHpFull pair as the siege guild message, plus the flag's map
    /// and position and a per-entry list.
    /// </summary>
    public class GuildSiegeSiegeInfoMsg_116_7 : BaseProto
    {
        public uint flagHp;
        public uint flagHpFull;
        public uint flagMap;
        public byte flagX;
        public byte flagY;
        public List<PCustomDataType.PGuildSiegeSiegeInfo> list = new List<PCustomDataType.PGuildSiegeSiegeInfo>();
        public static  int getCode()
        {
            return 29703;
        }
        
        /// <summary>
        /// Fixed-size fields come first: three uints (twelve bytes) and two bytes, so the info list
        /// starts fourteen bytes into the body.
        /// </summary>
        public  void read( MemoryStream msdata )
        {
            this.flagHp = proto_util.readUInt( msdata );
            this.flagHpFull = proto_util.readUInt( msdata );
            this.flagMap = proto_util.readUInt( msdata );
            // flagX and flagY are single bytes, so each coordinate is limited to 0 to 255.
            this.flagX = proto_util.readUByte( msdata );
            this.flagY = proto_util.readUByte( msdata );
            PCustomDataType.PGuildSiegeSiegeInfo.readLoop( msdata, list );
        }
        
    }
    
}
namespace Proto
{
    public class GuildSiegeStateMsg_116_1 : BaseProto
    {
        public byte state;
        /// <summary>
        /// time is an unsigned 16-bit value, so it ranges from 0 to 65535.
        /// </summary>
        public ushort time;
        public static  int getCode()
        {
            return 29697;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.state = proto_util.readUByte( msdata );
            // state is one byte and is read before the two-byte time.
            this.time = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    public class GuildSiegeTipsMsg_116_9 : BaseProto
    {
        public byte type;
        public static  int getCode()
        {
            return 29705;
        }
        
        public  void read( MemoryStream msdata )
        {
            // type is one byte stored unchanged; read does not check it against any set of values.
            this.type = proto_util.readUByte( msdata );
        }
        
    }
    
}
namespace Proto
{
    //爱豆管理
    public class MuseApplyMsg_117_3 : BaseProto
    {
        /// <summary>
        /// Muse messages use group 117, so their codes sit above 117 * 256 = 29952; this one is
        /// 29952 + 3 = 29955.
        /// </summary>
        public ushort code;
        public static  int getCode()
        {
            return 29955;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    //爱豆管理
    public class MuseBugGiftCountMsg_117_24 : BaseProto
    {
        public ushort code;
        public static  int getCode()
        {
            // 117 * 256 + 24 = 29976.
            return 29976;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    //爱豆管理
    public class MuseCreateKnightMsg_117_18 : BaseProto
    {
        public ushort code;
        public static  int getCode()
        {
            return 29970;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    //爱豆管理
    public class MuseDisbandKnightMsg_117_17 : BaseProto
    {
        public ushort code;
        public static  int getCode()
        {
            return 29969;
        }
        
        /// <summary>
        /// Same layout as the create message; only getCode tells the two apart, 29969 here against
        /// 29970.
        /// </summary>
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    //爱豆管理
    public class MuseFansMsg_117_15 : BaseProto
    {
        public ushort page;
        public ushort pageSum;
        /// <summary>
        /// Uses the same PMuseFan entry type as knightList in the muse info message.
        /// </summary>
        public List<PCustomDataType.PMuseFan> list = new List<PCustomDataType.PMuseFan>();
        public static  int getCode()
        {
            return 29967;
        }
        
        public  void read( MemoryStream msdata )
        {
            // page and pageSum are each two bytes and come before the fan entries, so the list
            // starts four bytes into the body.
            this.page = proto_util.readUShort( msdata );
            this.pageSum = proto_util.readUShort( msdata );
            PCustomDataType.PMuseFan.readLoop( msdata, list );
        }
        
    }
    
}
namespace Proto
{
    //爱豆管理
    public class MuseGiftBackMsg_117_25 : BaseProto
    {
        public ushort code;
        public static  int getCode()
        {
            return 29977;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    //爱豆管理
    public class MuseGiftCountMsg_117_23 : BaseProto
    {
        public uint count;
        /// <summary>
        /// Holds raw 64-bit values, unlike the other list fields, which hold PCustomDataType
        /// entries.
        /// </summary>
        public List<System.UInt64> rewardRole = new List<System.UInt64>();
        public static  int getCode()
        {
            return 29975;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.count = proto_util.readUInt( msdata );
            // This list is read through proto_util.readLoopULong and not through a readLoop on an
            // entry type, because its elements are plain UInt64 values; count is read first.
            proto_util.readLoopULong( msdata, rewardRole );
        }
        
    }
    
}
namespace Proto
{
    //爱豆管理
    public class MuseGiftLogMsg_117_14 : BaseProto
    {
        public List<PCustomDataType.PMuseGiftLog> list = new List<PCustomDataType.PMuseGiftLog>();
        public static  int getCode()
        {
            return 29966;
        }
        
        public  void read( MemoryStream msdata )
        {
            // The log list is the whole body, read in one readLoop call.
            PCustomDataType.PMuseGiftLog.readLoop( msdata, list );
        }
        
    }
    
}
namespace Proto
{
    //爱豆管理
    public class MuseGiftMsg_117_13 : BaseProto
    {
        public ushort code;
        public static  int getCode()
        {
            return 29965;
        }
        
        public  void read( MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
        
    }
    
}
namespace Proto
{
    //爱豆管理
    public class MuseInfoMsg_117_2 : BaseProto
    {
        public System.UInt64 id;
        public string name = "";
        public byte job;
        public string customIcon = "";
        public byte hotLvl;
        public uint hot;
        public uint hotSum;
        public uint hotWeek;
        /// <summary>
        /// Uses PMuseFan, the same entry type as the fan page list, and is read last.
        /// </summary>
        public List<PCustomDataType.PMuseFan> knightList = new List<PCustomDataType.PMuseFan>();
        public static  int getCode()
        {
            return 29954;
        }
        
        /// <summary>
        /// Nine fields in a fixed order; name and customIcon are strings between fixed-size fields,
        /// so the offsets of job, hotLvl, hot, hotSum, hotWeek and the list shift with the lengths
        /// readString consumes.
        /// </summary>
        public  void read( MemoryStream msdata )
        {
            this.id = proto_util.readULong( msdata );
            this.name = proto_util.readString( msdata );
            this.job = proto_util.readUByte( msdata );
            this.customIcon = proto_util.readString( msdata );
            this.hotLvl = proto_util.readUByte( msdata );
            // hot, hotSum and hotWeek are three consecutive four-byte reads; swapping any two
            // would silently swap their values.
            this.hot = proto_util.readUInt( msdata );
            this.hotSum = proto_util.readUInt( msdata );
            this.hotWeek = proto_util.readUInt( msdata );
            PCustomDataType.PMuseFan.readLoop( msdata, knightList );
        }
        
    }
    
}
