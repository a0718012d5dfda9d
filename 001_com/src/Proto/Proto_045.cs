/*
 * Decodes the module 45 messages, which cover payment setup, order numbers and results. Most
 * replies start with a ushort code and then carry strings. String fields default to string.Empty
 * in the constructors, so they are never null even before read runs. The codes run 11521 to 11527
 * for 45_1 to 45_7 and then jump to 11550 to 11552 for 45_30 to 45_32.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class PayIosVerifyMsg_45_1: BaseProto
    {
        //ios验证
        //send to client->45_1
        public ushort code;
        
        public static int getCode()
        {
            // Worked value: 45*256 + 1 = 11521.
            return 11521;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
    public class PayProductInfoMsg_45_2: BaseProto
    {
        //ios验证,商品库信息
        //send to client->45_2
        public List<string> productId;
        
        public PayProductInfoMsg_45_2()
        {
            productId = new List<string>();
        }
        public static int getCode()
        {
            return 11522;
        }
        public void read(MemoryStream msdata)
        {
            // Every element is a string and is read by readLoopString into the list created in the
            // constructor.
            proto_util.readLoopString(msdata,productId);
        }
    }
    public class PayPayGoodsInfoMsg_45_3: BaseProto
    {
        //钻石购买信息
        //send to client->45_3
        public List<uint> moneyList;
        public byte monthCardDays;
        
        public PayPayGoodsInfoMsg_45_3()
        {
            moneyList = new List<uint>();
        }
        public static int getCode()
        {
            return 11523;
        }
        public void read(MemoryStream msdata)
        {
            // The uint list comes first, and the single monthCardDays byte is read only after the
            // whole list has been consumed.
            proto_util.readLoopUInt(msdata,moneyList);
            monthCardDays = proto_util.readUByte(msdata);
        }
    }
    public class PayPayCodeMsg_45_5: BaseProto
    {
        //初始化充值等设置
        //send to client->45_5
        public List<PCustomDataType.PKeyString> info1;
        public List<PCustomDataType.PKeyString> info2;
        
        public PayPayCodeMsg_45_5()
        {
            info1 = new List<PCustomDataType.PKeyString>();
            info2 = new List<PCustomDataType.PKeyString>();
        }
        public static int getCode()
        {
            return 11525;
        }
        public void read(MemoryStream msdata)
        {
            // info1 and info2 have the same element type and are read one after the other, so only
            // their position in the stream tells them apart.
            PCustomDataType.PKeyString.readLoop(msdata, info1);
            PCustomDataType.PKeyString.readLoop(msdata, info2);
        }
    }
    public class PayGioneePayOrderMsg_45_6: BaseProto
    {
        //gioneepay订单号
        //send to client->45_6
        public ushort code;
        public string order;
        public string submitTime;
        
        public PayGioneePayOrderMsg_45_6()
        {
            // Defaulting both strings to string.Empty keeps order and submitTime non-null for any
            // code that reads them before read has run.
            order = string.Empty;
            submitTime = string.Empty;
        }
        public static int getCode()
        {
            return 11526;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // Both strings follow the ushort code, order first and then submitTime.
            order = proto_util.readString(msdata);
            submitTime = proto_util.readString(msdata);
        }
    }
    public class PayTwPayOrderMsg_45_7: BaseProto
    {
        //台湾充值订单号
        //send to client->45_7
        public string order;
        
        public PayTwPayOrderMsg_45_7()
        {
            order = string.Empty;
        }
        public static int getCode()
        {
            return 11527;
        }
        public void read(MemoryStream msdata)
        {
            order = proto_util.readString(msdata);
        }
    }
    public class PayTencentPay2Msg_45_30: BaseProto
    {
        //腾讯2获取订单号
        //send to client->45_30
        public ushort code;
        public string orderId;
        
        public PayTencentPay2Msg_45_30()
        {
            orderId = string.Empty;
        }
        public static int getCode()
        {
            // Worked value: 45*256 + 30 = 11550, so the code follows from the 45_30 suffix even
            // though it sits well past 11527.
            return 11550;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            orderId = proto_util.readString(msdata);
        }
    }
    public class PayGpPayMsg_45_31: BaseProto
    {
        //google play订单
        //send to client->45_31
        public ushort code;
        public string productId;
        
        public PayGpPayMsg_45_31()
        {
            productId = string.Empty;
        }
        public static int getCode()
        {
            return 11551;
        }
        public void read(MemoryStream msdata)
        {
            // The ushort result code comes before the productId string.
            code = proto_util.readUShort(msdata);
            productId = proto_util.readString(msdata);
        }
    }
    public class PayPayResultMsg_45_32: BaseProto
    {
        //充值成功
        //send to client->45_32
        public uint diam;
        
        public static int getCode()
        {
            return 11552;
        }
        public void read(MemoryStream msdata)
        {
            // diam is the only field in this message.
            diam = proto_util.readUInt(msdata);
        }
    }
}
