/*
 * Decodes incoming messages into plain objects: each class derives from BaseProto, offers a static
 * getCode that returns its message number, and fills its public fields from a MemoryStream in
 * read. A caller creates an instance and then calls read with the stream at the start of that
 * message's fields. read consumes the fields strictly in the order its lines are written. Scalar
 * values come from proto_util, and nested records and lists come from the PCustomDataType readers.
 * Each constructor, getCode and read first checks its own static XLua DelegateBridge field; when
 * that field is set, the call goes to the bridge and the built-in body is skipped.
 */
using System.Collections.Generic;
using System.IO;
using XLua;
namespace Proto
{
    #region Protocol

    /// <summary>
    /// Its read takes a ushort code and then a ulong roleId, in that order; reading them the other
    /// way round would decode each value from the other's bytes.
    /// </summary>
    public class LoveExpressMsg_77_1 : BaseProto
    {
        // 类型

        public ushort code;
        public ulong roleId;
        /// <summary>
        /// Static bridges are shared by every instance of this class, and each one stays null
        /// unless an XLua hotfix assigns it. While a bridge is null, the body written below it
        /// runs. Every class here has its own three bridge fields, so patching one message type
        /// leaves the others as written.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        /// <summary>
        /// The BaseProto constructor runs first. If the constructor bridge is set, it receives this
        /// instance and the method returns at once, so any statement placed after the check would
        /// be skipped whenever a patch is active.
        /// </summary>
        public LoveExpressMsg_77_1():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        /// <summary>
        /// It is static so a number can be matched to this class without creating an instance.
        /// Every fallback constant in this file equals the first name number times 256 plus the
        /// second: 77 * 256 + 1 = 19713.
        /// </summary>
        public static int getCode()
        {
            // A set bridge supplies the number in place of the constant below.
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19713;
        }

        /// <summary>
        /// Reads from the stream's current position and leaves that position just past roleId. Any
        /// bytes after that point are left for the caller.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // When the read bridge is set, it receives both this instance and the stream, and the
            // assignments below are not made here. The fields keep whatever the bridge or the
            // constructor gave them.
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.code = proto_util.readUShort(msdata);
            this.roleId = proto_util.readULong(msdata);
        }
    }

    /// <summary>
    /// Reads three values in order: myLvl as a ushort, myFaith as a uint, then loveLvl as a ushort.
    /// myFaith is the only one of them that can exceed 65535.
    /// </summary>
    public class LoveFaithInfoMsg_77_30 : BaseProto
    {
        // 好感度  类型

        public ushort myLvl;
        public uint myFaith;
        public ushort loveLvl;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveFaithInfoMsg_77_30():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            // 77 * 256 + 30 = 19742.
            return 19742;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.myLvl = proto_util.readUShort(msdata);
            this.myFaith = proto_util.readUInt(msdata);
            this.loveLvl = proto_util.readUShort(msdata);
        }
    }

    /// <summary>
    /// Reads a ushort code followed by a one-byte type, so type ranges from 0 to 255.
    /// </summary>
    public class LoveFeedBabyMsg_77_8 : BaseProto
    {
        // 宝宝  喂养

        public ushort code;
        public byte type;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveFeedBabyMsg_77_8():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19720;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.code = proto_util.readUShort(msdata);
            this.type = proto_util.readUByte(msdata);
        }
    }

    /// <summary>
    /// Unlike the other messages here that carry a code, this one declares code as a uint and reads
    /// it with readUInt. id is read straight after it, so the call used for code decides where id
    /// starts.
    /// </summary>
    public class LoveGetLoveIntimateMsg_77_13 : BaseProto
    {
        // 亲密  领取

        public uint code;
        public byte id;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveGetLoveIntimateMsg_77_13():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19725;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.code = proto_util.readUInt(msdata);
            this.id = proto_util.readUByte(msdata);
        }
    }

    /// <summary>
    /// Reads a ushort code, then progressId as a single byte from 0 to 255.
    /// </summary>
    public class LoveGetTaskProgressRewardMsg_77_21 : BaseProto
    {
        // 亲密  完成领奖

        public ushort code;
        public byte progressId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveGetTaskProgressRewardMsg_77_21():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19733;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.code = proto_util.readUShort(msdata);
            this.progressId = proto_util.readUByte(msdata);
        }
    }

    /// <summary>
    /// Its body is a single field: read assigns only code.
    /// </summary>
    public class LoveLoveDungeonCallMsg_77_37 : BaseProto
    {
        // 彩蛋间  呼叫

        public ushort code;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveLoveDungeonCallMsg_77_37():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            // 77 * 256 + 37 = 19749; the next two classes follow with 19750 and 19751.
            return 19749;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.code = proto_util.readUShort(msdata);
        }
    }

    /// <summary>
    /// Has no payload fields, so for this type the message number alone is the whole content.
    /// </summary>
    public class LoveLoveDungeonCallReceiveMsg_77_38 : BaseProto
    {
        // 彩蛋间  收到呼叫

        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveLoveDungeonCallReceiveMsg_77_38():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19750;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // With no bridge set, this returns without touching msdata, and the stream position
            // stays where it was.
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
        }
    }

    /// <summary>
    /// Reads a single-byte reply with readUByte; this class does not interpret its values.
    /// </summary>
    public class LoveLoveDungeonCallReplyMsg_77_39 : BaseProto
    {
        // 彩蛋间  呼叫回复

        public byte reply;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveLoveDungeonCallReplyMsg_77_39():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19751;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.reply = proto_util.readUByte(msdata);
        }
    }

    /// <summary>
    /// Reads five fields in the order time, state, score, wave, waveMax. Here time is a ushort read
    /// first, whereas the score message below stores time as a byte read last, so the two layouts
    /// are not interchangeable.
    /// </summary>
    public class LoveLoveDungeonInfoMsg_77_33 : BaseProto
    {
        // 彩蛋间  信息

        public ushort time;
        public byte state;
        public uint score;
        public ushort wave;
        public ushort waveMax;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveLoveDungeonInfoMsg_77_33():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19745;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            // These five reads follow the order of the fields in the stream. Moving one line would
            // change which bytes every later field receives.
            this.time = proto_util.readUShort(msdata);
            this.state = proto_util.readUByte(msdata);
            this.score = proto_util.readUInt(msdata);
            this.wave = proto_util.readUShort(msdata);
            this.waveMax = proto_util.readUShort(msdata);
        }
    }

    /// <summary>
    /// Its only content is a list of PLoveDungeonRank records, which PLoveDungeonRank.readLoop
    /// reads from the stream.
    /// </summary>
    public class LoveLoveDungeonRankMsg_77_34 : BaseProto
    {
        // 彩蛋间  积分排行同步

        public List<PCustomDataType.PLoveDungeonRank> list;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveLoveDungeonRankMsg_77_34():base()
        {
            // The list is created before the bridge check, so it exists even when the constructor
            // bridge takes over and returns early. read passes this list to readLoop and never
            // assigns a new one, so a null list would reach readLoop.
            this.list = new List<PCustomDataType.PLoveDungeonRank>();
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19746;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            // read never assigns list itself, so its contents come only from readLoop.
            PCustomDataType.PLoveDungeonRank.readLoop(msdata, this.list);
        }
    }

    /// <summary>
    /// Reads score as a uint, wave and waveMax as ushorts, and last time as a byte from 0 to 255.
    /// </summary>
    public class LoveLoveDungeonScoreMsg_77_36 : BaseProto
    {
        // 彩蛋间  积分数据同步

        public uint score;
        public ushort wave;
        public ushort waveMax;
        public byte time;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveLoveDungeonScoreMsg_77_36():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            // 77 * 256 + 36 = 19748; note that it is numbered after the time message below (19747)
            // even though it appears first.
            return 19748;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.score = proto_util.readUInt(msdata);
            this.wave = proto_util.readUShort(msdata);
            this.waveMax = proto_util.readUShort(msdata);
            this.time = proto_util.readUByte(msdata);
        }
    }

    /// <summary>
    /// Carries one ushort time, from 0 to 65535.
    /// </summary>
    public class LoveLoveDungeonTimeMsg_77_35 : BaseProto
    {
        // 彩蛋间  时间到

        public ushort time;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveLoveDungeonTimeMsg_77_35():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19747;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.time = proto_util.readUShort(msdata);
        }
    }

    /// <summary>
    /// Its byte list comes from proto_util.readLoopUByte rather than a record reader, so each entry
    /// is a raw value from 0 to 255.
    /// </summary>
    public class LoveLoveIntimateMsg_77_12 : BaseProto
    {
        // 亲密  信息

        public List<byte> list;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveLoveIntimateMsg_77_12():base()
        {
            // The list is created ahead of the bridge check for the same reason as in the rank
            // message: read hands it to readLoopUByte and never creates one.
            this.list = new List<byte>();
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19724;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            proto_util.readLoopUByte(msdata, this.list);
        }
    }

    /// <summary>
    /// Its only content is a list of PLoveLog records read by PLoveLog.readLoop.
    /// </summary>
    public class LoveLoveLogMsg_77_10 : BaseProto
    {
        // 亲密  日志信息

        public List<PCustomDataType.PLoveLog> list;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveLoveLogMsg_77_10():base()
        {
            this.list = new List<PCustomDataType.PLoveLog>();
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19722;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            PCustomDataType.PLoveLog.readLoop(msdata, this.list);
        }
    }

    /// <summary>
    /// Reads a bool flag and then the PLoveTask list.
    /// </summary>
    public class LoveLoveTaskMsg_77_11 : BaseProto
    {
        // 亲密  任务信息

        public bool isUpdate;
        public List<PCustomDataType.PLoveTask> list;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveLoveTaskMsg_77_11():base()
        {
            this.list = new List<PCustomDataType.PLoveTask>();
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19723;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            // isUpdate must be consumed before readLoop starts; otherwise the list reader would
            // begin one field early and misread every task.
            this.isUpdate = proto_util.readBool(msdata);
            PCustomDataType.PLoveTask.readLoop(msdata, this.list);
        }
    }

    /// <summary>
    /// Its list is named ids. The entries are PKeyValue records read by PKeyValue.readLoop, the
    /// same reader used by GoodsSendInfoMsg_78_1.
    /// </summary>
    public class LoveMountInfoMsg_77_18 : BaseProto
    {
        // 亲密  坐骑信息

        public List<PCustomDataType.PKeyValue> ids;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveMountInfoMsg_77_18():base()
        {
            this.ids = new List<PCustomDataType.PKeyValue>();
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19730;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            PCustomDataType.PKeyValue.readLoop(msdata, this.ids);
        }
    }

    /// <summary>
    /// Mixes scalars with a nested record: type, isAgree and isActor are read first, then role
    /// reads its own fields from the same stream.
    /// </summary>
    public class LovePushAnwserMsg_77_5 : BaseProto
    {
        // 亲密  推送回复  

        public byte type;
        public bool isAgree;
        public bool isActor;
        public PCustomDataType.PMapRole role;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LovePushAnwserMsg_77_5():base()
        {
            // role is created here, before the bridge check, because read calls role.read on the
            // existing object instead of assigning one. With a null role, that call would throw a
            // NullReferenceException.
            this.role = new PCustomDataType.PMapRole();
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19717;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.type = proto_util.readUByte(msdata);
            this.isAgree = proto_util.readBool(msdata);
            this.isActor = proto_util.readBool(msdata);
            // role.read continues from where isActor ended, so the nested record's fields follow
            // the three scalars directly in the stream.
            this.role.read(msdata);
        }
    }

    /// <summary>
    /// Reads type as a byte, roleId as a ulong, and then a string name.
    /// </summary>
    public class LovePushRequestMsg_77_4 : BaseProto
    {
        // 亲密  推送请求

        public byte type;
        public ulong roleId;
        public string name;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LovePushRequestMsg_77_4():base()
        {
            // name starts as an empty string rather than null. Code that reads it before read has
            // run, or after a constructor bridge returned early, still gets a string.
            this.name = string.Empty;
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19716;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.type = proto_util.readUByte(msdata);
            this.roleId = proto_util.readULong(msdata);
            // name is the last field, so the read ends where readString stops.
            this.name = proto_util.readString(msdata);
        }
    }

    /// <summary>
    /// Reads a ulong id followed by a name; as in the push request, name defaults to an empty
    /// string in the constructor.
    /// </summary>
    public class LoveRecommendMsg_77_16 : BaseProto
    {
        // 亲密  推荐

        public ulong id;
        public string name;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveRecommendMsg_77_16():base()
        {
            this.name = string.Empty;
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19728;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.id = proto_util.readULong(msdata);
            this.name = proto_util.readString(msdata);
        }
    }

    /// <summary>
    /// Reads a ushort code, a one-byte id and a uint sum, in that order.
    /// </summary>
    public class LoveSkillFeedMsg_77_25 : BaseProto
    {
        // 技能  喂食

        public ushort code;
        public byte id;
        public uint sum;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveSkillFeedMsg_77_25():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19737;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUByte(msdata);
            this.sum = proto_util.readUInt(msdata);
        }
    }

    /// <summary>
    /// Its only content is a PLoveSkill list read by PLoveSkill.readLoop.
    /// </summary>
    public class LoveSkillInfoMsg_77_24 : BaseProto
    {
        // 技能  信息

        public List<PCustomDataType.PLoveSkill> list;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveSkillInfoMsg_77_24():base()
        {
            this.list = new List<PCustomDataType.PLoveSkill>();
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19736;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            PCustomDataType.PLoveSkill.readLoop(msdata, this.list);
        }
    }

    /// <summary>
    /// Skill ids arrive as a list of uint filled by proto_util.readLoopUInt, a proto_util helper
    /// rather than a PCustomDataType record reader.
    /// </summary>
    public class LoveSkillShowMsg_77_27 : BaseProto
    {
        // 技能  是否展示

        public List<uint> skillids;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveSkillShowMsg_77_27():base()
        {
            this.skillids = new List<uint>();
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19739;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            proto_util.readLoopUInt(msdata, this.skillids);
        }
    }

    /// <summary>
    /// Uses the same PLoveSkill list reader as the skill info message but reads a ushort code in
    /// front of it. The code must be consumed first so the list starts at the right place.
    /// </summary>
    public class LoveSkillUpgradeMsg_77_26 : BaseProto
    {
        // 技能  升级

        public ushort code;
        public List<PCustomDataType.PLoveSkill> list;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveSkillUpgradeMsg_77_26():base()
        {
            this.list = new List<PCustomDataType.PLoveSkill>();
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19738;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.code = proto_util.readUShort(msdata);
            PCustomDataType.PLoveSkill.readLoop(msdata, this.list);
        }
    }

    /// <summary>
    /// Same layout as the intimate info message: a lone byte list read with readLoopUByte, created
    /// in the constructor before the bridge check.
    /// </summary>
    public class LoveTaskProgressRewardInfoMsg_77_20 : BaseProto
    {
        // 亲密  奖励进度领取信息

        public List<byte> list;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveTaskProgressRewardInfoMsg_77_20():base()
        {
            this.list = new List<byte>();
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19732;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            proto_util.readLoopUByte(msdata, this.list);
        }
    }

    /// <summary>
    /// level is one byte from 0 to 255 and exp is a uint, read in that order.
    /// </summary>
    public class LoveUpdateBabyLevelMsg_77_7 : BaseProto
    {
        // 宝宝  等级

        public byte level;
        public uint exp;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public LoveUpdateBabyLevelMsg_77_7():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19719;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.level = proto_util.readUByte(msdata);
            this.exp = proto_util.readUInt(msdata);
        }
    }

    /// <summary>
    /// Reads a ushort code, then type and id as single bytes.
    /// </summary>
    public class GoodsSendGetMsg_78_2 : BaseProto
    {
        // 赠送道具  获取

        public ushort code;
        public byte type;
        public byte id;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public GoodsSendGetMsg_78_2():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            // 78 * 256 + 2 = 19970.
            return 19970;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.code = proto_util.readUShort(msdata);
            this.type = proto_util.readUByte(msdata);
            this.id = proto_util.readUByte(msdata);
        }
    }

    /// <summary>
    /// A one-byte type is read before the PKeyValue list, so the list reader starts right after
    /// that byte.
    /// </summary>
    public class GoodsSendInfoMsg_78_1 : BaseProto
    {
        // 赠送道具  信息

        public byte type;
        public List<PCustomDataType.PKeyValue> list;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public GoodsSendInfoMsg_78_1():base()
        {
            this.list = new List<PCustomDataType.PKeyValue>();
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 19969;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.type = proto_util.readUByte(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, this.list);
        }
    }

    /// <summary>
    /// Same code-then-type layout as the baby feeding message, under a different number.
    /// </summary>
    public class GoodsSendMaterialGetMsg_78_4 : BaseProto
    {
        // 赠送道具  补偿领取

        public ushort code;
        public byte type;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public GoodsSendMaterialGetMsg_78_4():base()
        {
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            // 78 * 256 + 4 = 19972.
            return 19972;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            this.code = proto_util.readUShort(msdata);
            this.type = proto_util.readUByte(msdata);
        }
    }

    /// <summary>
    /// The list field here is named info. PMaterialBack.readLoop is given this list by read, and
    /// the constructor creates it before the bridge check so it is never null there.
    /// </summary>
    public class GoodsSendMaterialInfoMsg_78_3 : BaseProto
    {
        // 赠送道具  补偿信息

        public List<PCustomDataType.PMaterialBack> info;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public GoodsSendMaterialInfoMsg_78_3():base()
        {
            this.info = new List<PCustomDataType.PMaterialBack>();
            if (null != _c__Hotfix0_ctor) { _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this); return; }
        }

        public static int getCode()
        {
            if (null != __Hotfix0_getCode) return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            // 78 * 256 + 3 = 19971; this number lies between the get message (19970) and the
            // material get message (19972).
            return 19971;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            if (null != __Hotfix0_read) { __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata); return; }
            PCustomDataType.PMaterialBack.readLoop(msdata, this.info);
        }
    }

    #endregion
}
