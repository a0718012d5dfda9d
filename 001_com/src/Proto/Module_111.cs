/*
 * Builds outgoing request payloads for module 111, one static method per action: 1 to 5, 8, 9 and
 * 10. Each method defers to its XLua DelegateBridge field when that field is set. Otherwise it
 * writes 111 and the action number into a new MemoryStream, followed by any arguments in
 * declaration order. Most actions have no arguments, so their payload is the two header values
 * alone. The only shared state is the set of static hotfix fields.
 */
using System;
using System.IO;
using UnityEngine;
using StringBuilder = System.Text.StringBuilder;
namespace Proto
{
    public class Module_111
    {
        /// <summary>
        /// Static slots, null until assigned. A non-null slot takes over its method completely,
        /// including the choice of bytes written.
        /// </summary>
        static XLua.DelegateBridge _c__Hotfix0_ctor = null;
        static XLua.DelegateBridge __Hotfix0_write_111_1 = null;
        static XLua.DelegateBridge __Hotfix0_write_111_2 = null;
        static XLua.DelegateBridge __Hotfix0_write_111_3 = null;
        static XLua.DelegateBridge __Hotfix0_write_111_4 = null;
        static XLua.DelegateBridge __Hotfix0_write_111_5 = null;
        static XLua.DelegateBridge __Hotfix0_write_111_8 = null;
        static XLua.DelegateBridge __Hotfix0_write_111_9 = null;
        static XLua.DelegateBridge __Hotfix0_write_111_10 = null;
        /// <summary>
        /// The instance constructor does nothing unless its hotfix slot is set; all the writers are
        /// static and need no instance.
        /// </summary>
        public Module_111()
        {
            XLua.DelegateBridge _gen_hotfix = _c__Hotfix0_ctor;
            if (_gen_hotfix != null)
            {
                _gen_hotfix.__Gen_Delegate_Imp16(this);
            }
        }
        
        /*
         C#风火船进入请求；
         参数mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_111_1()
        {
            // Copying the field to a local first means a concurrent reassignment cannot slip in
            // between the null check and the call.
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_111_1;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            // A new stream for each request; nothing is reused across calls.
            MemoryStream ms = new System.IO.MemoryStream();
            // Module 111 comes first, then the action number. Actions 2 to 5 and 9 differ only in
            // this second value.
            proto_util.writeUByte(ms, 111);
            proto_util.writeUByte(ms, 1);
            
            return ms;      
        }
        /*
         C#邀请其他玩家一起返回；
         参数mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_111_2()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_111_2;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 111);
            proto_util.writeUByte(ms, 2);
            
            return ms;      
        }
        /*
         C#获取世界频道信息；
         参数mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_111_3()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_111_3;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 111);
            proto_util.writeUByte(ms, 3);
            
            return ms;      
        }
        /*
         C#世界返回领取奖励请求；
         参数mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_111_4()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_111_4;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 111);
            proto_util.writeUByte(ms, 4);
            
            return ms;      
        }
        /*
         C#风火船中大奖计数器；
         参数mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_111_5()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_111_5;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 111);
            proto_util.writeUByte(ms, 5);
            
            return ms;      
        }
        /*
         C#风火船中大奖战斗返回请求；
         参数result:战斗结果, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_111_8(System.Byte result, System.UInt64 hp, System.UInt32 mp)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_111_8;
            if (_gen_hotfix != null)
            {
                // The bridged delegate takes the byte, ulong and uint arguments in the same order
                // as the body.
                return _gen_hotfix.__Gen_Delegate_Imp1595(result, hp, mp);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 111);
            proto_util.writeUByte(ms, 8);
            // The field order is result (byte), hp (ulong), mp (uint). For example, result = 1, hp
            // = 500, mp = 20 gives 111, 8, 1, 500, 20, each value at its own width.
            proto_util.writeUByte(ms, result);
            // hp uses the 64-bit writer while mp uses the 32-bit one, so the two are not
            // interchangeable in the layout.
            proto_util.writeULong(ms, hp);
            proto_util.writeUInt(ms, mp);
            
            return ms;      
        }
        /*
         C#精灵能力销毁倒数计时结束请求；
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_111_9()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_111_9;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 111);
            proto_util.writeUByte(ms, 9);
            
            return ms;      
        }
        /*
         C#精灵能力清除请求；
         参数id:销毁适应性能力槽位 1 or 2, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_111_10(System.Byte id)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_111_10;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1573(id);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 111);
            proto_util.writeUByte(ms, 10);
            // The header comment lists slot 1 or 2. The byte is written as passed with no check,
            // so other values reach the stream unchanged.
            proto_util.writeUByte(ms, id);
            
            return ms;      
        }
        
    }
}
