/*
 * Builds outgoing request payloads for module 112, one static method per action numbered 1 to 5.
 * Each method first checks its own XLua DelegateBridge field and returns the bridged stream when
 * it is set. Otherwise it writes 112, the action number and, for actions 4 and 5, a stage byte
 * into a new MemoryStream. No state is shared beyond the hotfix fields.
 */
using System;
using System.IO;
using UnityEngine;
using StringBuilder = System.Text.StringBuilder;
namespace Proto
{
    public class Module_112
    {
        /// <summary>
        /// Each slot is null by default; setting one reroutes the matching method to the bridge.
        /// </summary>
        static XLua.DelegateBridge _c__Hotfix0_ctor = null;
        static XLua.DelegateBridge __Hotfix0_write_112_1 = null;
        static XLua.DelegateBridge __Hotfix0_write_112_2 = null;
        static XLua.DelegateBridge __Hotfix0_write_112_3 = null;
        static XLua.DelegateBridge __Hotfix0_write_112_4 = null;
        static XLua.DelegateBridge __Hotfix0_write_112_5 = null;
        /// <summary>
        /// Instances hold nothing; the constructor only runs an optional hotfix.
        /// </summary>
        public Module_112()
        {
            XLua.DelegateBridge _gen_hotfix = _c__Hotfix0_ctor;
            if (_gen_hotfix != null)
            {
                _gen_hotfix.__Gen_Delegate_Imp16(this);
            }
        }
        
        /*
         C#进入宠物挑战2H界面请求；
         参数mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_112_1()
        {
            // A local copy of the field keeps the test and the invocation on the same delegate.
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_112_1;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            // A separate stream per call keeps concurrent requests from sharing a buffer.
            MemoryStream ms = new System.IO.MemoryStream();
            // Header order is 112 then the action. Actions 1, 2 and 3 send only these two values.
            proto_util.writeUByte(ms, 112);
            proto_util.writeUByte(ms, 1);
            
            return ms;      
        }
        /*
         C#退出宠物挑战2H界面请求；
         参数mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_112_2()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_112_2;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 112);
            proto_util.writeUByte(ms, 2);
            
            return ms;      
        }
        /*
         C#兑换宠物挑战2H界面请求；
         参数mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_112_3()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_112_3;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 112);
            proto_util.writeUByte(ms, 3);
            
            return ms;      
        }
        /*
         C#第N关宠物挑战2H界面请求；
         参数taskId:关卡, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_112_4(System.Byte taskId)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_112_4;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1573(taskId);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 112);
            proto_util.writeUByte(ms, 4);
            // The stage number follows the header as one byte. For example, taskId = 3 gives 112,
            // 4, 3.
            proto_util.writeUByte(ms, taskId);
            
            return ms;      
        }
        /*
         C#领取第N关宠物挑战2H界面请求；
         参数taskId:关卡, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_112_5(System.Byte taskId)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_112_5;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1573(taskId);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 112);
            proto_util.writeUByte(ms, 5);
            // Same layout as action 4 with action number 5. The stage byte is written unchanged
            // and is not checked here.
            proto_util.writeUByte(ms, taskId);
            
            return ms;      
        }
        
    }
}
