/*
 * Builds outgoing request payloads for module 108 as fresh MemoryStreams, one static method per
 * action. Each method first checks its own static XLua DelegateBridge field; when that field has
 * been assigned, the call is handed to it and its stream is returned, skipping the C# body.
 * Otherwise the method writes the module number 108, then the action number, then any argument,
 * through proto_util. The calls need no order and share no state besides the hotfix fields.
 */
using System;
using System.IO;
using UnityEngine;
using StringBuilder = System.Text.StringBuilder;
namespace Proto
{
    public class Module_108
    {
        /// <summary>
        /// Static hotfix slots, one per method, all null unless assigned from outside; a null slot
        /// means the C# body below runs.
        /// </summary>
        static XLua.DelegateBridge _c__Hotfix0_ctor = null;
        static XLua.DelegateBridge __Hotfix0_write_108_1 = null;
        static XLua.DelegateBridge __Hotfix0_write_108_3 = null;
        static XLua.DelegateBridge __Hotfix0_write_108_4 = null;
        static XLua.DelegateBridge __Hotfix0_write_108_5 = null;
        static XLua.DelegateBridge __Hotfix0_write_108_6 = null;
        /// <summary>
        /// Instances carry no state, since every writer is static; the constructor only forwards to
        /// its hotfix when one is set.
        /// </summary>
        public Module_108()
        {
            XLua.DelegateBridge _gen_hotfix = _c__Hotfix0_ctor;
            if (_gen_hotfix != null)
            {
                _gen_hotfix.__Gen_Delegate_Imp16(this);
            }
        }
        
        /*
         C#调用点击药星商店协议；
         参数mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_108_1()
        {
            // Reading the field into a local once means the null check and the call use the same
            // delegate, even if the field is reassigned in between.
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_108_1;
            if (_gen_hotfix != null)
            {
                // The hotfix result is returned as is; nothing below runs, so none of the header
                // bytes are added on top of it.
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            // A new stream per call, so two requests never share a buffer.
            MemoryStream ms = new System.IO.MemoryStream();
            // Header order is module then action: 108 and 1 here. The matching action numbers in
            // the other methods are 3, 4, 5 and 6.
            proto_util.writeUByte(ms, 108);
            proto_util.writeUByte(ms, 1);
            
            return ms;      
        }
        /*
         C#调用点击药星商店可选项兑换协议；
         参数opt:可选项, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_108_3(Byte opt)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_108_3;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1573(opt);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 108);
            proto_util.writeUByte(ms, 3);
            // The argument follows the two header values. For example, opt = 2 gives 108, 3, 2 in
            // that order.
            proto_util.writeUByte(ms, opt);
            
            return ms;      
        }
        /*
         C#调用点击药星商店固定项兑换协议；
         参数lvl:等级, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_108_4(Byte lvl)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_108_4;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1573(lvl);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 108);
            proto_util.writeUByte(ms, 4);
            // The level is written unchanged as the single value after the 108, 4 header; it gets
            // no range check here.
            proto_util.writeUByte(ms, lvl);
            
            return ms;      
        }
        /*
         C#调用点击药星商店自动补货勾选协议；
         参数 , act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_108_5()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_108_5;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 108);
            proto_util.writeUByte(ms, 5);
            
            return ms;      
        }
        /*
         C#调用点击药星商店开启背包自动购买协议；
         参数isAutoBuy:是否开启自动购买, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_108_6(System.Boolean isAutoBuy)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_108_6;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1589(isAutoBuy);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 108);
            proto_util.writeUByte(ms, 6);
            // Unlike the other actions, the flag is written with writeBool rather than as a byte
            // value.
            proto_util.writeBool(ms, isAutoBuy);
            
            return ms;      
        }
        
    }
}
