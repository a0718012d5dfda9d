/*
 * Encodes module 38 client requests, most carrying a trumpId or petId, into newly created
 * MemoryStream objects. Each static writer takes one path. It reads its own private static XLua
 * DelegateBridge and returns the bridge's stream if that field is set. Otherwise it writes 38 and
 * the message number, then the arguments in parameter order. Calls are independent: the only
 * shared state is the set of bridge fields, one per method plus one for the constructor. The
 * caller owns every returned stream.
 */
using System.IO;
namespace Proto
{
    public class Module_38
    {
        /// <summary>
        /// Creating an instance does nothing beyond the hotfix check; nothing in the class reads
        /// instance state.
        /// </summary>
        public Module_38()
        {
            XLua.DelegateBridge dlg = _c__Hotfix0_ctor;
            if (null != dlg)
            {
                dlg.__Gen_Delegate_Imp16(this);
                return;
            }

        }
        /// <summary>
        /// With no arguments, the stream ends right after the header 38, 1.
        /// </summary>
        public static System.IO.MemoryStream write_38_1()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_1;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 1);
            return t_stream;
        }

        /// <summary>
        /// Single-uint body: write_38_2(1001) writes 38, 2, then 1001 through writeUInt.
        /// write_38_6, write_38_7, write_38_19, write_38_55 and write_38_56 have this same shape
        /// and use the same bridge signature, Imp1581. They differ only in the message number.
        /// </summary>
        public static System.IO.MemoryStream write_38_2(uint trumpId)
        {
            // The field is copied into dlg before the null test, so the test and the call see the
            // same bridge value even if the field is reassigned in between.
            XLua.DelegateBridge dlg = __Hotfix0_write_38_2;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1581(trumpId);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 2);
            proto_util.writeUInt(t_stream, trumpId);
            return t_stream;
        }

        /// <summary>
        /// Two flag bytes follow trumpId, autoBuy before useReplace. They are bytes, not bools, so
        /// values other than 0 and 1 are written unchanged.
        /// </summary>
        public static System.IO.MemoryStream write_38_3(uint trumpId, byte autoBuy, byte useReplace)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_3;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1592(trumpId, autoBuy, useReplace);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 3);
            proto_util.writeUInt(t_stream, trumpId);
            proto_util.writeUByte(t_stream, autoBuy);
            proto_util.writeUByte(t_stream, useReplace);
            return t_stream;
        }

        /// <summary>
        /// Also header-only (38, then 4), using the same no-argument bridge signature, Imp1567, as
        /// write_38_1.
        /// </summary>
        public static System.IO.MemoryStream write_38_4()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_4;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 4);
            return t_stream;
        }

        /// <summary>
        /// Unlike write_38_3, the flag here is a C# bool written through writeBool, so the body is
        /// trumpId, then isAuto.
        /// </summary>
        public static System.IO.MemoryStream write_38_5(uint trumpId, bool isAuto)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_5;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1607(trumpId, isAuto);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 5);
            proto_util.writeUInt(t_stream, trumpId);
            proto_util.writeBool(t_stream, isAuto);
            return t_stream;
        }

        /// <summary>
        /// Same layout as write_38_2; only the second header value, 6, tells the two apart.
        /// </summary>
        public static System.IO.MemoryStream write_38_6(uint trumpId)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_6;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1581(trumpId);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 6);
            proto_util.writeUInt(t_stream, trumpId);
            return t_stream;
        }

        public static System.IO.MemoryStream write_38_7(uint trumpId)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_7;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1581(trumpId);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 7);
            proto_util.writeUInt(t_stream, trumpId);
            return t_stream;
        }

        /// <summary>
        /// grade is a byte written after trumpId. write_38_21 has the same uint-then-byte shape and
        /// uses the same bridge signature, Imp1576.
        /// </summary>
        public static System.IO.MemoryStream write_38_9(uint trumpId, byte grade)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_9;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1576(trumpId, grade);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 9);
            proto_util.writeUInt(t_stream, trumpId);
            proto_util.writeUByte(t_stream, grade);
            return t_stream;
        }

        /// <summary>
        /// petHp goes through writeULong after the uint petId, so the two body fields use different
        /// writers. Bridge signature Imp1635 is used only by this method in this file.
        /// </summary>
        public static System.IO.MemoryStream write_38_18(uint petId, ulong petHp)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_18;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1635(petId, petHp);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 18);
            proto_util.writeUInt(t_stream, petId);
            proto_util.writeULong(t_stream, petHp);
            return t_stream;
        }

        /// <summary>
        /// Writes only petId, under message number 19; it does not add the petHp that write_38_18
        /// carries.
        /// </summary>
        public static System.IO.MemoryStream write_38_19(uint petId)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_19;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1581(petId);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 19);
            proto_util.writeUInt(t_stream, petId);
            return t_stream;
        }

        /// <summary>
        /// chatType follows trumpId, so write_38_21(7, 2) yields 38, 21, 7, 2.
        /// </summary>
        public static System.IO.MemoryStream write_38_21(uint trumpId, byte chatType)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_21;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1576(trumpId, chatType);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 21);
            proto_util.writeUInt(t_stream, trumpId);
            proto_util.writeUByte(t_stream, chatType);
            return t_stream;
        }

        /// <summary>
        /// The body puts roleId before trumpId, the reverse of the other writers in this file,
        /// where trumpId comes first. Keep this order when editing.
        /// </summary>
        public static System.IO.MemoryStream write_38_22(ulong roleId, uint trumpId)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_22;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1579(roleId, trumpId);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 22);
            proto_util.writeULong(t_stream, roleId);
            proto_util.writeUInt(t_stream, trumpId);
            return t_stream;
        }

        /// <summary>
        /// Header-only request with message number 49, sharing the empty body of write_38_1 and
        /// write_38_4.
        /// </summary>
        public static System.IO.MemoryStream write_38_49()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_49;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 49);
            return t_stream;
        }

        /// <summary>
        /// The single bool body is written by writeBool; the bridge signature Imp1589 takes just
        /// that bool.
        /// </summary>
        public static System.IO.MemoryStream write_38_50(bool isAutoBuy)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_50;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1589(isAutoBuy);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 50);
            proto_util.writeBool(t_stream, isAutoBuy);
            return t_stream;
        }

        /// <summary>
        /// write_38_51 and write_38_52 differ only in the second header value.
        /// </summary>
        public static System.IO.MemoryStream write_38_51()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_51;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 51);
            return t_stream;
        }

        public static System.IO.MemoryStream write_38_52()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_52;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 52);
            return t_stream;
        }

        /// <summary>
        /// lvl is limited to 0 to 255 by its byte type; nothing here checks it further.
        /// </summary>
        public static System.IO.MemoryStream write_38_54(byte lvl)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_54;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1573(lvl);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 54);
            proto_util.writeUByte(t_stream, lvl);
            return t_stream;
        }

        /// <summary>
        /// write_38_55 and write_38_56 are identical except for the second header value, 55 versus
        /// 56, so that value alone tells the two requests apart.
        /// </summary>
        public static System.IO.MemoryStream write_38_55(uint id)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_55;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1581(id);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 55);
            proto_util.writeUInt(t_stream, id);
            return t_stream;
        }

        public static System.IO.MemoryStream write_38_56(uint id)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_38_56;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1581(id);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 38);
            proto_util.writeUByte(t_stream, 56);
            proto_util.writeUInt(t_stream, id);
            return t_stream;
        }

        /// <summary>
        /// Each bridge below is read only by the method whose name it carries, so setting one
        /// replaces that method alone.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_write_38_1;

        private static XLua.DelegateBridge __Hotfix0_write_38_2;

        private static XLua.DelegateBridge __Hotfix0_write_38_3;

        private static XLua.DelegateBridge __Hotfix0_write_38_4;

        private static XLua.DelegateBridge __Hotfix0_write_38_5;

        private static XLua.DelegateBridge __Hotfix0_write_38_6;

        private static XLua.DelegateBridge __Hotfix0_write_38_7;

        private static XLua.DelegateBridge __Hotfix0_write_38_9;

        private static XLua.DelegateBridge __Hotfix0_write_38_18;

        private static XLua.DelegateBridge __Hotfix0_write_38_19;

        private static XLua.DelegateBridge __Hotfix0_write_38_21;

        private static XLua.DelegateBridge __Hotfix0_write_38_22;

        private static XLua.DelegateBridge __Hotfix0_write_38_49;

        private static XLua.DelegateBridge __Hotfix0_write_38_50;

        private static XLua.DelegateBridge __Hotfix0_write_38_51;

        private static XLua.DelegateBridge __Hotfix0_write_38_52;

        private static XLua.DelegateBridge __Hotfix0_write_38_54;

        private static XLua.DelegateBridge __Hotfix0_write_38_55;

        private static XLua.DelegateBridge __Hotfix0_write_38_56;

    }
}
