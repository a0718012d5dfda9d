/*
 * Encodes module 35 requests into new MemoryStream objects: two header values, 35 and the message
 * number, then each argument in declaration order through proto_util's typed writers. Each static
 * writer and the constructor first check a private static XLua DelegateBridge field. When that
 * bridge is non-null, it handles the call, its return value becomes the result, and the C# body
 * does not run. The methods share no state apart from those bridge fields. The caller owns the
 * returned stream and is responsible for reading and disposing it.
 */
using System.IO;
namespace Proto
{
    public class Module_35
    {
        /// <summary>
        /// The class holds no instance fields; the constructor only lets a hotfix bridge run
        /// against the new instance.
        /// </summary>
        public Module_35()
        {
            XLua.DelegateBridge dlg = _c__Hotfix0_ctor;
            if (null != dlg)
            {
                dlg.__Gen_Delegate_Imp16(this);
                return;
            }

        }
        public static System.IO.MemoryStream write_35_1()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_35_1;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 35);
            proto_util.writeUByte(t_stream, 1);
            return t_stream;
        }

        /// <summary>
        /// Seven fields follow the header in this exact order: type, objectId, buffId, lvl,
        /// skillId, actorType, actorId. type and actorType share a C# type, as do objectId and
        /// actorId, and buffId and skillId. Swapping either pair of writes therefore changes the
        /// layout without any compile error.
        /// </summary>
        public static System.IO.MemoryStream write_35_2(byte type, ulong objectId, uint buffId, ushort lvl, uint skillId, byte actorType, ulong actorId)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_35_2;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1632(type, objectId, buffId, lvl, skillId, actorType, actorId);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 35);
            proto_util.writeUByte(t_stream, 2);
            proto_util.writeUByte(t_stream, type);
            proto_util.writeULong(t_stream, objectId);
            proto_util.writeUInt(t_stream, buffId);
            proto_util.writeUShort(t_stream, lvl);
            proto_util.writeUInt(t_stream, skillId);
            proto_util.writeUByte(t_stream, actorType);
            proto_util.writeULong(t_stream, actorId);
            return t_stream;
        }

        /// <summary>
        /// Writes the first three body fields of write_35_2 in the same order, but with message
        /// number 4.
        /// </summary>
        public static System.IO.MemoryStream write_35_4(byte type, ulong objectId, uint buffId)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_35_4;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1595(type, objectId, buffId);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 35);
            proto_util.writeUByte(t_stream, 4);
            proto_util.writeUByte(t_stream, type);
            proto_util.writeULong(t_stream, objectId);
            proto_util.writeUInt(t_stream, buffId);
            return t_stream;
        }

        public static System.IO.MemoryStream write_35_6(uint buffId, ulong hp, uint mp)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_35_6;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1633(buffId, hp, mp);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 35);
            proto_util.writeUByte(t_stream, 6);
            proto_util.writeUInt(t_stream, buffId);
            proto_util.writeULong(t_stream, hp);
            proto_util.writeUInt(t_stream, mp);
            return t_stream;
        }

        /// <summary>
        /// opt is written between petId and diff, so its byte sits in the middle of the body, not
        /// next to type.
        /// </summary>
        public static System.IO.MemoryStream write_35_7(byte type, uint petId, byte opt, ulong diff)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_35_7;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1634(type, petId, opt, diff);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 35);
            proto_util.writeUByte(t_stream, 7);
            proto_util.writeUByte(t_stream, type);
            proto_util.writeUInt(t_stream, petId);
            proto_util.writeUByte(t_stream, opt);
            proto_util.writeULong(t_stream, diff);
            return t_stream;
        }

        /// <summary>
        /// Each bridge field below belongs to the method with the same suffix; while a field is
        /// null, that method runs its C# body.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_write_35_1;

        private static XLua.DelegateBridge __Hotfix0_write_35_2;

        private static XLua.DelegateBridge __Hotfix0_write_35_4;

        private static XLua.DelegateBridge __Hotfix0_write_35_6;

        private static XLua.DelegateBridge __Hotfix0_write_35_7;

    }
}
