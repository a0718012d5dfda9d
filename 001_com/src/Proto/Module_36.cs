/*
 * Produces outgoing module 36 messages as new MemoryStream objects. Writers 1, 4, 5, 6 and 10
 * write only the two header values: 36 and the message number. Writers 13, 14 and 16 add one byte
 * argument after that header. Every entry point, including the constructor, first reads its
 * private static XLua DelegateBridge. When that bridge is set, the call goes to it and the C# body
 * is skipped. Calls share no state apart from these bridge fields.
 */
using System.IO;
namespace Proto
{
    public class Module_36
    {
        public Module_36()
        {
            XLua.DelegateBridge dlg = _c__Hotfix0_ctor;
            if (null != dlg)
            {
                dlg.__Gen_Delegate_Imp16(this);
                return;
            }

        }
        /// <summary>
        /// This is a header-only message: the returned stream holds just 36, then 1, with no body,
        /// so the message number alone identifies the request.
        /// </summary>
        public static System.IO.MemoryStream write_36_1()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_36_1;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 36);
            proto_util.writeUByte(t_stream, 1);
            return t_stream;
        }

        /// <summary>
        /// Same two-write shape as write_36_1; only the second header value, 4, differs, and it is
        /// the only thing that tells these requests apart in the stream.
        /// </summary>
        public static System.IO.MemoryStream write_36_4()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_36_4;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 36);
            proto_util.writeUByte(t_stream, 4);
            return t_stream;
        }

        public static System.IO.MemoryStream write_36_5()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_36_5;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 36);
            proto_util.writeUByte(t_stream, 5);
            return t_stream;
        }

        public static System.IO.MemoryStream write_36_6()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_36_6;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 36);
            proto_util.writeUByte(t_stream, 6);
            return t_stream;
        }

        /// <summary>
        /// The second header value here is 10; nothing in this class requires message numbers to be
        /// contiguous.
        /// </summary>
        public static System.IO.MemoryStream write_36_10()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_36_10;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 36);
            proto_util.writeUByte(t_stream, 10);
            return t_stream;
        }

        /// <summary>
        /// page follows the header unchanged, so write_36_13(3) yields 36, 13, 3. Any value from 0
        /// to 255 is accepted without a check.
        /// </summary>
        public static System.IO.MemoryStream write_36_13(byte page)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_36_13;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1573(page);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 36);
            proto_util.writeUByte(t_stream, 13);
            proto_util.writeUByte(t_stream, page);
            return t_stream;
        }

        /// <summary>
        /// Same one-byte body as write_36_13, and both forward through the same single-byte bridge
        /// signature, Imp1573. Only the message number, 14, differs.
        /// </summary>
        public static System.IO.MemoryStream write_36_14(byte opt)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_36_14;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1573(opt);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 36);
            proto_util.writeUByte(t_stream, 14);
            proto_util.writeUByte(t_stream, opt);
            return t_stream;
        }

        /// <summary>
        /// iWin is a byte, not a bool, so any value from 0 to 255 is written unchecked after the
        /// header 36, 16.
        /// </summary>
        public static System.IO.MemoryStream write_36_16(byte iWin)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_36_16;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1573(iWin);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 36);
            proto_util.writeUByte(t_stream, 16);
            proto_util.writeUByte(t_stream, iWin);
            return t_stream;
        }

        /// <summary>
        /// There is one bridge per entry point. The header-only writers all forward through the
        /// same no-argument signature, Imp1567.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_write_36_1;

        private static XLua.DelegateBridge __Hotfix0_write_36_4;

        private static XLua.DelegateBridge __Hotfix0_write_36_5;

        private static XLua.DelegateBridge __Hotfix0_write_36_6;

        private static XLua.DelegateBridge __Hotfix0_write_36_10;

        private static XLua.DelegateBridge __Hotfix0_write_36_13;

        private static XLua.DelegateBridge __Hotfix0_write_36_14;

        private static XLua.DelegateBridge __Hotfix0_write_36_16;

    }
}
