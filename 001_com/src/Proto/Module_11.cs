/*
 * Builds outgoing request payloads for module 11, one static method per action (1, 2 and 4). Each
 * method first defers to its XLua DelegateBridge hotfix field if that field is set. Otherwise it
 * writes the module number 11, the action number and then its arguments in parameter order into a
 * new MemoryStream and returns it. The methods share no state apart from these hotfix fields.
 */
using System;
using System.IO;
using UnityEngine;
using StringBuilder = System.Text.StringBuilder;
namespace Proto
{
    public class Module_11
    {
        /// <summary>
        /// Null by default; assigning one of these replaces the matching method's body with the
        /// bridged call.
        /// </summary>
        static XLua.DelegateBridge _c__Hotfix0_ctor = null;
        static XLua.DelegateBridge __Hotfix0_write_11_1 = null;
        static XLua.DelegateBridge __Hotfix0_write_11_2 = null;
        static XLua.DelegateBridge __Hotfix0_write_11_4 = null;
        public Module_11()
        {
            XLua.DelegateBridge _gen_hotfix = _c__Hotfix0_ctor;
            if (_gen_hotfix != null)
            {
                _gen_hotfix.__Gen_Delegate_Imp16(this);
            }
        }
        
        /*
         C#调用请求小羊商店协议；
         参数mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_11_1()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_11_1;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 11);
            proto_util.writeUByte(ms, 1);
            
            return ms;      
        }
        /*
         C#调用购买请求协议；
         参数key:拼接的key, value:购买数量, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_11_2(System.UInt32 key, System.UInt32 value)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_11_2;
            if (_gen_hotfix != null)
            {
                // The hotfix receives key and value in the same order the C# body would write
                // them.
                return _gen_hotfix.__Gen_Delegate_Imp1590(key, value);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 11);
            proto_util.writeUByte(ms, 2);
            // Key is written before value. For example, key = 7 and value = 3 give 11, 2, 7, 3, so
            // swapping these two lines changes the payload layout.
            proto_util.writeUInt(ms, key);
            proto_util.writeUInt(ms, value);
            
            return ms;      
        }
        /*
         C#调用小羊商店小红点协议；
         参数icon:<<模块ID,活动ID>...>, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_11_4(System.String icon)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_11_4;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1563(icon);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 11);
            proto_util.writeUByte(ms, 4);
            // The icon text is passed to writeString unchanged; this method does no parsing or
            // validation of it.
            proto_util.writeString(ms, icon);
            
            return ms;      
        }
        
    }
}
