/*
 * Writes module 39 requests into new MemoryStream objects: header values 39 and the message
 * number, plus one medicineType byte for write_39_2. Each method, and the constructor, first
 * forwards to its private static XLua DelegateBridge when that field is set. In that case it
 * returns the bridge's result in place of running the C# body.
 */
using System.IO;
namespace Proto
{
    public class Module_39
    {
        public Module_39()
        {
            XLua.DelegateBridge dlg = _c__Hotfix0_ctor;
            if (null != dlg)
            {
                dlg.__Gen_Delegate_Imp16(this);
                return;
            }

        }
        public static System.IO.MemoryStream write_39_1()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_39_1;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 39);
            proto_util.writeUByte(t_stream, 1);
            return t_stream;
        }

        /// <summary>
        /// The single body byte follows the header, so write_39_2(2) yields 39, 2, 2. The two 2s
        /// are the message number and the argument.
        /// </summary>
        public static System.IO.MemoryStream write_39_2(byte medicineType)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_39_2;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1573(medicineType);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 39);
            proto_util.writeUByte(t_stream, 2);
            proto_util.writeUByte(t_stream, medicineType);
            return t_stream;
        }

        /// <summary>
        /// Header-only like write_39_1; the stream holds just 39, then 3.
        /// </summary>
        public static System.IO.MemoryStream write_39_3()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_39_3;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 39);
            proto_util.writeUByte(t_stream, 3);
            return t_stream;
        }

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_write_39_1;

        private static XLua.DelegateBridge __Hotfix0_write_39_2;

        private static XLua.DelegateBridge __Hotfix0_write_39_3;

    }
}
