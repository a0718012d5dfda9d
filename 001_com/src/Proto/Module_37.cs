/*
 * Builds module 37 request streams and declares numeric ids for module 37 messages in the other
 * direction. Each static writer first forwards to its private static XLua DelegateBridge when one
 * is set. Otherwise it writes the header values 37 and the message number into a new MemoryStream
 * and appends any arguments. The constants are fixed values that the writers never read. The
 * writer numbers (1, 2, 4, 10, 11) do not match the set of constant suffixes.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
    public class Module_37
    {
        // The server-to-client ids AchievementControl registers.
        public const uint STOC_37_1 = 9473;
        /// <summary>
        /// Each value equals 37 × 256 plus the last number in its name. For example, STOC_37_2 is
        /// 9472 + 2 = 9474 and STOC_37_10 is 9472 + 10 = 9482. The jump from 9476 to 9482 matches
        /// the names jumping from 4 to 10.
        /// </summary>
        public const uint STOC_37_2 = 9474;
        public const uint STOC_37_3 = 9475;
        public const uint STOC_37_4 = 9476;
        public const uint STOC_37_10 = 9482;
        public const uint STOC_37_11 = 9483;
        public const uint STOC_37_12 = 9484;

        /// <summary>
        /// The constructor sets nothing; all writers are static and need no instance.
        /// </summary>
        public Module_37()
        {
            XLua.DelegateBridge dlg = _c__Hotfix0_ctor;
            if (null != dlg)
            {
                dlg.__Gen_Delegate_Imp16(this);
                return;
            }

        }
        public static System.IO.MemoryStream write_37_1()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_37_1;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 37);
            proto_util.writeUByte(t_stream, 1);
            return t_stream;
        }

        public static System.IO.MemoryStream write_37_2(ushort id)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_37_2;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1572(id);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 37);
            proto_util.writeUByte(t_stream, 2);
            proto_util.writeUShort(t_stream, id);
            return t_stream;
        }

        /// <summary>
        /// The list is passed whole to proto_util.writeLoopUShort right after the header. This
        /// method adds no count and no checks of its own, so an empty or null list is handled
        /// however that helper handles it.
        /// </summary>
        public static System.IO.MemoryStream write_37_4(List<ushort> list)
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_37_4;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1563(list);
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 37);
            proto_util.writeUByte(t_stream, 4);
            proto_util.writeLoopUShort(t_stream, list);
            return t_stream;
        }

        public static System.IO.MemoryStream write_37_10()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_37_10;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 37);
            proto_util.writeUByte(t_stream, 10);
            return t_stream;
        }

        public static System.IO.MemoryStream write_37_11()
        {
            XLua.DelegateBridge dlg = __Hotfix0_write_37_11;
            if (null != dlg)
            {
                return dlg.__Gen_Delegate_Imp1567();
            }
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 37);
            proto_util.writeUByte(t_stream, 11);
            return t_stream;
        }

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_write_37_1;

        private static XLua.DelegateBridge __Hotfix0_write_37_2;

        private static XLua.DelegateBridge __Hotfix0_write_37_4;

        private static XLua.DelegateBridge __Hotfix0_write_37_10;

        private static XLua.DelegateBridge __Hotfix0_write_37_11;

    }
}
