/*
 * Decodes the module 43 messages, which all share one element type. LevelInfoMsg_43_1 reads a
 * ushort id followed by a repeated list of PLevelType. LevelInfoUpdateMsg_43_2 instead fills a
 * single PLevelType in place through that type's own read, and LevelGetRewardMsg_43_3 reads three
 * scalar fields.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class LevelInfoMsg_43_1: BaseProto
    {
        //客户端请求lv信息
        //send to client->43_1
        public ushort id;
        public List<PCustomDataType.PLevelType> typeInfo;
        
        public LevelInfoMsg_43_1()
        {
            typeInfo = new List<PCustomDataType.PLevelType>();
        }
        public static int getCode()
        {
            // Worked value: 43*256 + 1 = 11009; the codes 11010 and 11011 follow for 43_2 and
            // 43_3.
            return 11009;
        }
        public void read(MemoryStream msdata)
        {
            id = proto_util.readUShort(msdata);
            PCustomDataType.PLevelType.readLoop(msdata, typeInfo);
        }
    }
    public class LevelInfoUpdateMsg_43_2: BaseProto
    {
        //lv信息更新
        //send to client->43_2
        public PCustomDataType.PLevelType typeInfo;
        
        public LevelInfoUpdateMsg_43_2()
        {
            // typeInfo must already exist before read runs, because read calls typeInfo.read on
            // this object rather than assigning a new one.
            typeInfo = new PCustomDataType.PLevelType();
        }
        public static int getCode()
        {
            return 11010;
        }
        public void read(MemoryStream msdata)
        {
            typeInfo.read(msdata);
        }
    }
    public class LevelGetRewardMsg_43_3: BaseProto
    {
        //领取奖励
        //send to client->43_3
        public ushort code;
        public byte type;
        public byte state;
        
        public static int getCode()
        {
            return 11011;
        }
        public void read(MemoryStream msdata)
        {
            // The layout is a ushort code, then two single bytes, type and state, so each of those
            // two values can only be 0 to 255.
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
            state = proto_util.readUByte(msdata);
        }
    }
}
