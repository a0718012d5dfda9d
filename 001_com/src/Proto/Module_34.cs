/*
 * Builds outgoing module 34 messages, each as a new MemoryStream holding the module number, then
 * the message number, then the method's arguments in parameter order. Each method first checks its
 * own static XLua DelegateBridge field. When that field is set, the method returns the bridge's
 * result and skips the C# body.
 */
using System.IO;
namespace Proto
{
    public class Module_34
    {
        public Module_34()
        {
            XLua.DelegateBridge dlg = _c__Hotfix0_ctor;
            if (null != dlg)
            {
                dlg.__Gen_Delegate_Imp16(this);
                return;
            }

        }
        public static System.IO.MemoryStream write_34_1()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_34_1;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 34);
            proto_util.writeUByte(t_stream, 1);
            return t_stream;
        }

        public static System.IO.MemoryStream write_34_2(ushort type, uint subtype)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_34_2;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1631(type, subtype);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 34);
            proto_util.writeUByte(t_stream, 2);
            // type is written before subtype, so write_34_2(5, 7) puts 34, 2, 5, 7 into the stream
            // in that order.
            proto_util.writeUShort(t_stream, type);
            proto_util.writeUInt(t_stream, subtype);
            return t_stream;
        }

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_write_34_1;

        private static XLua.DelegateBridge __Hotfix0_write_34_2;

    }
}
