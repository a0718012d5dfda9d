/*
 * Decodes the module 46 messages, covering questions, answers, settlement, ranking and countdowns.
 * Two countdown fields use different widths: the prepare message reads remainTime as a byte, while
 * the start message reads it as a ushort. QuizQuizEndMsg_46_12 has no fields at all.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class QuizQuizInfoMsg_46_1: BaseProto
    {
        //题目信息
        //send to client->46_1
        public byte index;
        public ushort id;
        public byte remainTime;
        
        public static int getCode()
        {
            // Worked value: 46*256 + 1 = 11777; the classes 46_10 to 46_12 map to 11786 to 11788
            // by the same rule.
            return 11777;
        }
        public void read(MemoryStream msdata)
        {
            // The layout is a one-byte index, then a ushort id, then a one-byte remainTime.
            index = proto_util.readUByte(msdata);
            id = proto_util.readUShort(msdata);
            remainTime = proto_util.readUByte(msdata);
        }
    }
    public class QuizQuizAnswerMsg_46_2: BaseProto
    {
        //作答
        //send to client->46_2
        public bool result;
        public uint gold;
        
        public static int getCode()
        {
            return 11778;
        }
        public void read(MemoryStream msdata)
        {
            // A bool result is read first, then the uint gold amount.
            result = proto_util.readBool(msdata);
            gold = proto_util.readUInt(msdata);
        }
    }
    public class QuizQuizResultMsg_46_3: BaseProto
    {
        //题目结算
        //send to client->46_3
        public byte bingoNum;
        public uint gold;
        
        public static int getCode()
        {
            return 11779;
        }
        public void read(MemoryStream msdata)
        {
            bingoNum = proto_util.readUByte(msdata);
            gold = proto_util.readUInt(msdata);
        }
    }
    public class QuizRankMsg_46_4: BaseProto
    {
        //排行信息
        //send to client->46_4
        public uint pos;
        public List<PCustomDataType.PQuizRank> list;
        
        public QuizRankMsg_46_4()
        {
            list = new List<PCustomDataType.PQuizRank>();
        }
        public static int getCode()
        {
            return 11780;
        }
        public void read(MemoryStream msdata)
        {
            // The uint pos is read before the PQuizRank list, which then fills the list created in
            // the constructor.
            pos = proto_util.readUInt(msdata);
            PCustomDataType.PQuizRank.readLoop(msdata, list);
        }
    }
    public class QuizFollowMsg_46_5: BaseProto
    {
        //关注
        //send to client->46_5
        public byte state;
        
        public static int getCode()
        {
            return 11781;
        }
        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
        }
    }
    public class QuizQuizPrepareMsg_46_10: BaseProto
    {
        //活动准备开始倒计时提醒
        //send to client->46_10
        public byte remainTime;
        
        public static int getCode()
        {
            return 11786;
        }
        public void read(MemoryStream msdata)
        {
            // This countdown is one byte, so it is capped at 255.
            remainTime = proto_util.readUByte(msdata);
        }
    }
    public class QuizQuizStartMsg_46_11: BaseProto
    {
        //活动开始倒计时提醒
        //send to client->46_11
        public ushort remainTime;
        
        public static int getCode()
        {
            return 11787;
        }
        public void read(MemoryStream msdata)
        {
            // This countdown is a ushort and can reach 65535, unlike the byte-sized countdown in
            // QuizQuizPrepareMsg_46_10.
            remainTime = proto_util.readUShort(msdata);
        }
    }
    public class QuizQuizEndMsg_46_12: BaseProto
    {
        //活动结束
        //send to client->46_12
        
        public static int getCode()
        {
            return 11788;
        }
        /// <summary>
        /// The body is empty: this message has no payload, so nothing is read from msdata and the
        /// stream position stays where it was.
        /// </summary>
        public void read(MemoryStream msdata)
        {
        }
    }
}
