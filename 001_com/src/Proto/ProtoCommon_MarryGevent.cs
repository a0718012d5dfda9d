/*
 * Decodes one group of incoming messages whose codes all share the high byte 0x3d (61), matching
 * the _61_ in every class name. Each class keeps decoded values in public fields, reports its code
 * through a static getCode, and fills itself in read. It pulls values from a MemoryStream in a
 * fixed order via proto_util, and uses readLoop or read on PCustomDataType types for lists and
 * nested records. Constructors set string fields to string.Empty and create lists and nested
 * objects before any hotfix runs. Each constructor, getCode and read first checks its static XLua
 * DelegateBridge; when one is set, the call goes to Lua, and getCode and read skip the C# body.
 */
namespace Proto {
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using XLua;

    public class MarryProposeMsg_61_1 : BaseProto {
        public ushort code; // C->S  请求/回复 [错误码]
        public ulong roleId; // S->C  玩家ID
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryProposeMsg_61_1()
        {
            // The constructor does nothing beyond this check, so an unpatched instance keeps
            // default field values until read fills them.
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x3d01 = 61 * 256 + 1 = 15617, matching the _61_1 suffix.
            return 0x3d01;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                // A patched read replaces the decode entirely, and the two C# reads below then
                // never run.
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // Both reads are unconditional, so the payload holds roleId after code whatever
                // value code carries.
                this.code = proto_util.readUShort(msdata);
                this.roleId = proto_util.readULong(msdata);
            }
        }
    }

    public class MarryPushRequestMsg_61_4 : BaseProto {
        public byte type; // S->C  1:求婚; 2:结婚
        public ulong roleId; // S->C  求婚者或"被求婚"者ID
        public string name; // S->C  求婚者或"被求婚"者名字
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryPushRequestMsg_61_4()
        {
            // Starts as string.Empty so name is never null before read runs.
            name = string.Empty;
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x3d04 = 61 * 256 + 4, matching the _61_4 suffix.
            return 0x3d04;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // type is read but does not steer the decode: roleId and name follow for type 1
                // and type 2 alike.
                this.type = proto_util.readUByte(msdata);
                this.roleId = proto_util.readULong(msdata);
                this.name = proto_util.readString(msdata);
            }
        }
    }

    public class MarryPushAnwserMsg_61_5 : BaseProto {
        public byte type; // C->S  1:求婚; 2:结婚
        public bool isAgree; // C->S  true:同意; false:拒绝
        public bool isActor; // S->C  主动or被动 true:主动(你发起个请求)
        public PCustomDataType.PMapRole role; // S->C  玩家详细信息
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryPushAnwserMsg_61_5()
        {
            // read calls role.read on this instance instead of creating one, so the PMapRole must
            // exist before read runs.
            role = new PCustomDataType.PMapRole();
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x3d05 = 61 * 256 + 5, matching the _61_5 suffix.
            return 0x3d05;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // All three scalars, including type and isAgree, which are marked C->S, are read
                // from the incoming payload before the nested record.
                this.type = proto_util.readUByte(msdata);
                this.isAgree = proto_util.readBool(msdata);
                this.isActor = proto_util.readBool(msdata);
                // The nested PMapRole reads its own fields from msdata, continuing at the position
                // the isActor read left.
                this.role.read(msdata);
            }
        }
    }

    public class MarryRoomInfoMsg_61_6 : BaseProto {
        public List<PCustomDataType.PMarryRoom> list; // 剩余婚宴厅列表
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryRoomInfoMsg_61_6()
        {
            // Allocated here so read can pass it straight to readLoop.
            list = new List<PCustomDataType.PMarryRoom>();
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x3d06 = 61 * 256 + 6, matching the _61_6 suffix.
            return 0x3d06;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // The list is the whole payload; nothing is read before or after it.
                PCustomDataType.PMarryRoom.readLoop(msdata, list);
            }
        }
    }

    public class MarryOrderRoomMsg_61_7 : BaseProto {
        public ushort code;
        public ushort roomId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryOrderRoomMsg_61_7()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x3d07 = 61 * 256 + 7, matching the _61_7 suffix.
            return 0x3d07;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
                // code and roomId are both ushort and read back to back, so only their order tells
                // them apart.
                this.roomId = proto_util.readUShort(msdata);
            }
        }
    }

    public class MarryPushRitualReadyMsg_61_30 : BaseProto {
        public ulong loveId; // S->C  另一半ID
        public string loveName; // S->C  另一半名字
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryPushRitualReadyMsg_61_30()
        {
            loveName = string.Empty;
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x3d1e = 61 * 256 + 30 = 15646; the low byte 0x1e is 30, matching the _61_30 suffix.
            return 0x3d1e;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // The id comes before the name, and the string read is the last step, so the
                // name's length cannot move any other field of this message.
                this.loveId = proto_util.readULong(msdata);
                this.loveName = proto_util.readString(msdata);
            }
        }
    }

    public class MarryRecvCruiseMsg_61_42 : BaseProto {
        public ushort code; // 错误码
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryRecvCruiseMsg_61_42()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x2a is 42, so 0x3d2a matches the _61_42 suffix.
            return 0x3d2a;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // The payload is this single code.
                this.code = proto_util.readUShort(msdata);
            }
        }
    }

    public class MarryUpdateGuestMsg_61_20 : BaseProto 
    {
        /// <summary>
        /// A single byte, as are the other three counters, so each count ranges from 0 to 255.
        /// </summary>
        public byte inviteNum; // S->C  已邀请人数
        public byte enterNum; // S->C  已到场人数
        public byte loveInviteNum; // S->C  另一半的已邀请人数
        public byte loveEnterNum; // S->C  另一半的已到场人数

        public List<PCustomDataType.PMarryGuest> updateList; // S->C  更新的宾客
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryUpdateGuestMsg_61_20()
        {
            // Allocated here because read passes it directly to PMarryGuest.readLoop.
            updateList = new List<PCustomDataType.PMarryGuest>();
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x14 is 20, so 0x3d14 matches the _61_20 suffix.
            return 0x3d14;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // The order is own invited, own entered, partner invited, partner entered, then
                // the guest list. The four counters share one type, so a swapped line would not
                // fail but would mix up the counts.
                this.inviteNum = proto_util.readUByte(msdata);
                this.enterNum = proto_util.readUByte(msdata);
                this.loveInviteNum = proto_util.readUByte(msdata);
                this.loveEnterNum = proto_util.readUByte(msdata);
                PCustomDataType.PMarryGuest.readLoop(msdata, updateList);
            }
        }
    }

    public class MarryUpdateLoveInfoMsg_61_12 : BaseProto {
        public ulong roleId; // S->C  自己的玩家ID
        public byte loveState; // S->C  情侣系统状态标记 0:未婚; 1:求婚中;  2:已结婚
        public ulong loveId; // S->C  另一半
        public string loveName; // S->C  另一半
        public uint loveTime; // S->C  结为情侣的时间戳
        public ushort loveFaithLvl; // S->C  结为情侣的爱情信物等级
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryUpdateLoveInfoMsg_61_12()
        {
            // Starts as string.Empty so loveName is non-null before read.
            loveName = string.Empty;
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x0c is 12, so 0x3d0c matches the _61_12 suffix.
            return 0x3d0c;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // Six reads of mixed types. loveName sits in the middle, so loveTime and
                // loveFaithLvl are reached only after readString has consumed the whole name.
                this.roleId = proto_util.readULong(msdata);
                this.loveState = proto_util.readUByte(msdata);
                this.loveId = proto_util.readULong(msdata);
                this.loveName = proto_util.readString(msdata);
                this.loveTime = proto_util.readUInt(msdata);
                this.loveFaithLvl = proto_util.readUShort(msdata);
            }
        }
    }

    public class MarryPrayInfoMsg_61_9 : BaseProto {
        public bool isPray; // S->C  true:已祈祷
        public List<PCustomDataType.PMarryPray> list; // S->C  奖励列表
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryPrayInfoMsg_61_9()
        {
            // Allocated before the bridge check, so both a Lua constructor patch and read see an
            // existing list.
            this.list = new List<PCustomDataType.PMarryPray>();
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x3d09 = 61 * 256 + 9, matching the _61_9 suffix.
            return 0x3d09;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // isPray comes first, and the reward list is read whether it is true or false.
                this.isPray = proto_util.readBool(msdata);
                PCustomDataType.PMarryPray.readLoop(msdata, list);
            }
        }
    }

    public class MarryPrayMsg_61_10 : BaseProto {
        public ushort code; // C->S  请求/回复 [错误码]
        public byte type; // C->S  请求payload 祈祷类型: 1:免费, 2:钻石
        public List<PCustomDataType.PGoodsSimple> list; // S->C  奖励列表
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryPrayMsg_61_10()
        {
            list = new List<PCustomDataType.PGoodsSimple>();
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x0a is 10, so 0x3d0a matches the _61_10 suffix.
            return 0x3d0a;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
                // type is read unconditionally between code and the list, so the payload carries
                // it there even though the field is marked as request payload.
                this.type = proto_util.readUByte(msdata);
                // Uses the same PGoodsSimple entry type as the goods and other lists of
                // CollectEndMsg_62_2.
                PCustomDataType.PGoodsSimple.readLoop(msdata, list);
            }
        }
    }

    public class MarryShowLogAndCurrentWeddingsMsg_61_11 : BaseProto {
        public List<PCustomDataType.PMarryLog> logList; // 婚宴日志
        public List<PCustomDataType.PCurrentWedding> currentList; // 当前开始的婚礼信息
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryShowLogAndCurrentWeddingsMsg_61_11()
        {
            // Both lists exist before read, which passes each to its own readLoop call.
            logList = new List<PCustomDataType.PMarryLog>();
            currentList = new List<PCustomDataType.PCurrentWedding>();
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x0b is 11, so 0x3d0b matches the _61_11 suffix.
            return 0x3d0b;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // The log list is read to its end before the current-wedding list starts, so the
                // second list begins right after the last log entry.
                PCustomDataType.PMarryLog.readLoop(msdata, this.logList);
                PCustomDataType.PCurrentWedding.readLoop(msdata, this.currentList);
            }
        }
    }

    public class MarryThrowBallMsg_61_46 : BaseProto {
        public ushort code; // 错误码
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryThrowBallMsg_61_46()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x2e is 46, so 0x3d2e matches the _61_46 suffix.
            return 0x3d2e;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // The payload is the error code alone, as in the other code-only messages in this
                // group.
                this.code = proto_util.readUShort(msdata);
            }
        }
    }

    public class MarrySprinkleCandyMsg_61_36 : BaseProto {
        public ushort code; // 错误码
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarrySprinkleCandyMsg_61_36()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x24 is 36, so 0x3d24 matches the _61_36 suffix.
            return 0x3d24;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
            }
        }
    }

    public class MarryStartWeddingRitualMsg_61_31 : BaseProto {
        public ushort code; // 成功或错误码
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryStartWeddingRitualMsg_61_31()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x1f is 31, so 0x3d1f matches the _61_31 suffix.
            return 0x3d1f;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
            }
        }
    }

    /// <summary>
    /// Has no fields at all; only its hotfix bridges can give it behaviour.
    /// </summary>
    public class MarryThrowBallEffectMsg_61_49 : BaseProto {
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryThrowBallEffectMsg_61_49()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x31 is 49, so 0x3d31 matches the _61_49 suffix.
            return 0x3d31;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                // Without a patch, read consumes nothing from msdata.
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
        }
    }

    public class MarryThrowCruiseCandyMsg_61_45 : BaseProto {
        public ushort code; // 错误码
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryThrowCruiseCandyMsg_61_45()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x2d is 45, so 0x3d2d matches the _61_45 suffix.
            return 0x3d2d;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
            }
        }
    }

    public class MarryUseFireworksMsg_61_32 : BaseProto {
        public ushort code; // C->S  请求/回复 [错误码]
        public byte type; // C->S  请求payload 烟花类型 1:玫瑰花 2:蛋糕 3:巧克力
        /// <summary>
        /// A byte, so one message reports at most 255 items.
        /// </summary>
        public byte count; // C->S  请求payload 使用数量
        public ushort price; // S->C  魅力值奖励
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryUseFireworksMsg_61_32()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x20 is 32, so 0x3d20 matches the _61_32 suffix.
            return 0x3d20;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // All four values are read, the request fields type and count included, so price
                // is reached only after both of them.
                this.code = proto_util.readUShort(msdata);
                this.type = proto_util.readUByte(msdata);
                this.count = proto_util.readUByte(msdata);
                this.price = proto_util.readUShort(msdata);
            }
        }
    }

    public class MarryWeddingStartMsg_61_30 {
        public ushort roomId;
        public ulong aId;
        public string aName;
        public ulong bId;
        public string bName;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryWeddingStartMsg_61_30()
        {
            // Both names start as string.Empty so neither is null before read.
            aName = string.Empty;
            bName = string.Empty;
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x3d1e = 15646; its low byte 0x1e is 30, matching the _61_30 suffix.
            return 0x3d1e;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // roomId comes first, then each side as an id followed by its name, so aName must
                // be consumed fully before bId is read.
                this.roomId = proto_util.readUShort(msdata);
                this.aId = proto_util.readULong(msdata);
                this.aName = proto_util.readString(msdata);
                this.bId = proto_util.readULong(msdata);
                this.bName = proto_util.readString(msdata);
            }
        }
    }

    public class MarryWeddingStartNotifyMsg_61_34 : BaseProto {
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryWeddingStartNotifyMsg_61_34()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x22 is 34, so 0x3d22 matches the _61_34 suffix.
            return 0x3d22;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                // The message has no fields, so this bridge call is the only work read can do.
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
        }
    }

    /// <summary>
    /// Holds two participants, a and b, with identical field sets, framed by state and roomId
    /// before them and four trailing values after.
    /// </summary>
    public class MarryWeddingStateMsg_61_29 : BaseProto {
        public byte state;
        public ushort roomId;
        public ulong aId;
        public byte aJob;
        public ushort aLvl;
        public string aName;
        public string aCustomIcon;
        public ulong bId;
        public byte bJob;
        public ushort bLvl;
        public string bName;
        public string bCustomIcon;
        public uint countdown;
        public bool haveInvited;
        public uint marrySeq;
        public byte orderType;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MarryWeddingStateMsg_61_29()
        {
            // All four strings start as string.Empty so none is null before read.
            aName = string.Empty;
            aCustomIcon = string.Empty;
            bName = string.Empty;
            bCustomIcon = string.Empty;
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x1d is 29, so 0x3d1d matches the _61_29 suffix.
            return 0x3d1d;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // Sixteen reads in a fixed order. The a block and the b block use the same call
                // sequence: readULong, readUByte, readUShort, readString, readString.
                this.state = proto_util.readUByte(msdata);
                this.roomId = proto_util.readUShort(msdata);
                this.aId = proto_util.readULong(msdata);
                this.aJob = proto_util.readUByte(msdata);
                this.aLvl = proto_util.readUShort(msdata);
                this.aName = proto_util.readString(msdata);
                this.aCustomIcon = proto_util.readString(msdata);
                this.bId = proto_util.readULong(msdata);
                this.bJob = proto_util.readUByte(msdata);
                this.bLvl = proto_util.readUShort(msdata);
                this.bName = proto_util.readString(msdata);
                this.bCustomIcon = proto_util.readString(msdata);
                // The four trailing values follow bCustomIcon, so they are reached only after both
                // strings of side b have been consumed.
                this.countdown = proto_util.readUInt(msdata);
                this.haveInvited = proto_util.readBool(msdata);
                this.marrySeq = proto_util.readUInt(msdata);
                this.orderType = proto_util.readUByte(msdata);
            }
        }
    }
}
