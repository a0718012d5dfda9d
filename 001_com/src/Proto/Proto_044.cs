/*
 * Decodes the module 44 messages. The info message and the update message have an identical
 * layout, a single PDailyGoal list, and differ only in their getCode value. The remaining three
 * classes read fixed scalar fields, each led by a ushort code where one is present.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class DailyGoalInfoMsg_44_1: BaseProto
    {
        //每日目标信息
        //send to client->44_1
        public List<PCustomDataType.PDailyGoal> goalInfo;
        
        public DailyGoalInfoMsg_44_1()
        {
            goalInfo = new List<PCustomDataType.PDailyGoal>();
        }
        public static int getCode()
        {
            // Worked value: 44*256 + 1 = 11265; the sibling classes count up from it, giving 11266
            // to 11269 for 44_2 to 44_5.
            return 11265;
        }
        public void read(MemoryStream msdata)
        {
            PCustomDataType.PDailyGoal.readLoop(msdata, goalInfo);
        }
    }
    public class DailyGoalUpdateMsg_44_2: BaseProto
    {
        //每日目标信息更新
        //send to client->44_2
        public List<PCustomDataType.PDailyGoal> goalInfo;
        
        public DailyGoalUpdateMsg_44_2()
        {
            goalInfo = new List<PCustomDataType.PDailyGoal>();
        }
        public static int getCode()
        {
            return 11266;
        }
        public void read(MemoryStream msdata)
        {
            // This read is the same call as in DailyGoalInfoMsg_44_1, so both messages parse
            // identically and only their codes tell them apart.
            PCustomDataType.PDailyGoal.readLoop(msdata, goalInfo);
        }
    }
    public class DailyGoalGetRewardMsg_44_3: BaseProto
    {
        //请求领取奖励
        //send to client->44_3
        public ushort code;
        public byte id;
        
        public static int getCode()
        {
            return 11267;
        }
        public void read(MemoryStream msdata)
        {
            // id is a single unsigned byte, so only ids from 0 to 255 can be carried.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUByte(msdata);
        }
    }
    public class DailyGoalFindBackInfoMsg_44_4: BaseProto
    {
        //返回找回信息
        //send to client->44_4
        public uint exp;
        public uint coin;
        public uint diam;
        
        public static int getCode()
        {
            return 11268;
        }
        public void read(MemoryStream msdata)
        {
            // The three uint fields must be read exactly in the order exp, coin, diam, or the
            // values would swap.
            exp = proto_util.readUInt(msdata);
            coin = proto_util.readUInt(msdata);
            diam = proto_util.readUInt(msdata);
        }
    }
    public class DailyGoalDoFindBackMsg_44_5: BaseProto
    {
        //进行找回
        //send to client->44_5
        public ushort code;
        public byte type;
        public uint cost;
        public uint exp;
        
        public static int getCode()
        {
            return 11269;
        }
        public void read(MemoryStream msdata)
        {
            // The layout is a ushort code, one byte type, then two uints, cost and exp; the reader
            // must follow this exact sequence.
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
            cost = proto_util.readUInt(msdata);
            exp = proto_util.readUInt(msdata);
        }
    }
}
