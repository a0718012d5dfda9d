/*
 * Builds outgoing request payloads for module 110, one static method per action number: 1 to 5, 7,
 * 8, 10 to 23 and 30 to 40. Every method first checks its own static XLua DelegateBridge field
 * and, if it is set, returns whatever stream the bridge produces. Otherwise it allocates a new
 * MemoryStream, writes 110 and the action number through proto_util, and then writes its
 * parameters in declaration order. Scalars use byte, ushort, uint or ulong writers chosen by
 * parameter type. Lists go through writeLoopUInt or PKeyValue.writeLoop. No state is shared
 * between calls besides the hotfix fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using StringBuilder = System.Text.StringBuilder;
namespace Proto
{
    public class Module_110
    {
        /// <summary>
        /// One hotfix slot per method, named after its action number. Each slot stays null until
        /// assigned, which leaves the C# body in charge.
        /// </summary>
        static XLua.DelegateBridge _c__Hotfix0_ctor = null;
        static XLua.DelegateBridge __Hotfix0_write_110_1 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_2 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_3 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_4 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_5 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_7 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_8 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_10 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_11 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_12 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_13 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_14 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_15 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_16 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_17 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_18 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_19 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_20 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_21 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_22 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_23 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_30 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_31 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_32 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_33 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_34 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_35 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_36 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_37 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_38 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_39 = null;
        static XLua.DelegateBridge __Hotfix0_write_110_40 = null;
        /// <summary>
        /// The class holds no instance data; the constructor's only work is the optional hotfix
        /// call.
        /// </summary>
        public Module_110()
        {
            XLua.DelegateBridge _gen_hotfix = _c__Hotfix0_ctor;
            if (_gen_hotfix != null)
            {
                _gen_hotfix.__Gen_Delegate_Imp16(this);
            }
        }
        
        /*
         C#调用进入精灵界面请求；
         参数mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_1()
        {
            // The local copy keeps the check and the call on the same delegate reference.
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_1;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            // Each request gets its own stream, so a returned stream can be handed off without
            // affecting later calls.
            MemoryStream ms = new System.IO.MemoryStream();
            // The first two values are module 110 and the action number. Every method in this
            // class writes them in this order before any argument.
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 1);
            
            return ms;      
        }
        /*
         C#调用按品质筛选请求；
         参数qlty:品质, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_2(System.Byte qlty)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_2;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1573(qlty);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 2);
            // A header-plus-one-byte payload: qlty = 4 gives 110, 2, 4.
            proto_util.writeUByte(ms, qlty);
            
            return ms;      
        }
        /*
         C#精灵强化界面进入吸收begin；
         参数id:唯一id, 
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_3(System.UInt32 id, System.Collections.Generic.List<PCustomDataType.PKeyValue> list)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_3;
            if (_gen_hotfix != null)
            {
                // The hotfix takes both the id and the list, matching what the body writes.
                return _gen_hotfix.__Gen_Delegate_Imp1591(id, list);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 3);
            proto_util.writeUInt(ms, id);
            // The key/value list follows the uint id. Its layout is whatever PKeyValue.writeLoop
            // produces for the list.
            PCustomDataType.PKeyValue.writeLoop(ms, list);
            
            return ms;      
        }
        /*
         C#精灵强化界面进入吸收end；
         参数id:唯一id, 
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_4(System.UInt32 id, System.Collections.Generic.List<System.UInt32> eatList)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_4;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1591(id, eatList);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 4);
            proto_util.writeUInt(ms, id);
            // Same shape as action 3, but the list holds plain uints written by writeLoopUInt
            // instead of key/value pairs.
            proto_util.writeLoopUInt(ms, eatList);
            
            return ms;      
        }
        /*
         C#精灵强化界面进入精灵属性请求；
         参数id:唯一id, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_5(System.UInt32 id)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_5;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1581(id);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 5);
            // The only argument is the uint id after the header. Action 15 and action 19 share
            // this layout with different action numbers.
            proto_util.writeUInt(ms, id);
            
            return ms;      
        }
        /*
         C#精灵强化界面使用物品卡片进入精灵吸收协议；
         参数id:唯一id, opt, pos, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_7(System.UInt32 id, System.Byte opt, System.Byte pos)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_7;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1592(id, opt, pos);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 7);
            // Three values follow the header in order: the uint id, then opt, then pos. For
            // example, id = 5, opt = 1, pos = 2 gives 110, 7, 5, 1, 2.
            proto_util.writeUInt(ms, id);
            proto_util.writeUByte(ms, opt);
            proto_util.writeUByte(ms, pos);
            
            return ms;      
        }
        /*
         C#精灵养成界面查看详情请求；
         参数elfId:唯一id, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_8(System.UInt16 elfId)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_8;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1572(elfId);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 8);
            // This elfId is a UInt16 written with writeUShort, a narrower width than the uint ids
            // used by the other actions.
            proto_util.writeUShort(ms, elfId);
            
            return ms;      
        }
        /*
         C#使用精灵激活碎片请求 回包：分别是激活后刷新图鉴界面和激活成功面板，协议文档；
         参数elfId:精灵唯一ID, goodsId:物品ID, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_10(System.UInt32 elfId, System.UInt32 goodsId)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_10;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1590(elfId, goodsId);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 10);
            // elfId is written before goodsId; both are uints and are passed unchanged.
            proto_util.writeUInt(ms, elfId);
            proto_util.writeUInt(ms, goodsId);
            
            return ms;      
        }
        /*
         C#精灵强化界面装备基因芯片请求；
         参数elfId:精灵唯一ID, pos:口位置, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_11(System.UInt32 elfId, System.Byte pos)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_11;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1576(elfId, pos);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 11);
            // A uint elfId followed by a single-byte pos.
            proto_util.writeUInt(ms, elfId);
            proto_util.writeUByte(ms, pos);
            
            return ms;      
        }
        /*
         C#精灵强化界面选定3个精灵进入战斗预警；
         参数elfList:阵型, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_12(System.Collections.Generic.List<System.UInt32> elfList)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_12;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1563(elfList);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 12);
            // Only the list follows the header. Its entries are not checked here for count or
            // duplicates, so a list of three or of any other size is written as given.
            proto_util.writeLoopUInt(ms, elfList);
            
            return ms;      
        }
        /*
         C#请求其他玩家精灵属性加成请求；
         参数elfList:<<UID,精灵id>...>, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_13(System.Collections.Generic.List<PCustomDataType.PKeyValue> elfList)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_13;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1563(elfList);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 13);
            // The list of PKeyValue pairs is the whole body after the header, with no leading id.
            PCustomDataType.PKeyValue.writeLoop(ms, elfList);
            
            return ms;      
        }
        /*
         C#取消预编队伍请求；
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_14()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_14;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            // An action with no arguments: the payload is just 110, 14. Actions 18, 20, 21, 23,
            // 30, 31, 33, 36, 38 and 40 have the same form with their own numbers.
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 14);
            
            return ms;      
        }
        /*
         C#精灵图鉴界面进入精灵属性请求；
         参数elfId:精灵唯一ID, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_15(System.UInt32 elfId)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_15;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1581(elfId);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 15);
            // Same layout as action 5 (header plus one uint); only the action number, 15, differs.
            proto_util.writeUInt(ms, elfId);
            
            return ms;      
        }
        /*
         C#精灵养成界面一键强化请求；
         参数id:唯一id, 
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_16(System.UInt32 id, System.Collections.Generic.List<PCustomDataType.PKeyValue> list)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_16;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1591(id, list);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 16);
            proto_util.writeUInt(ms, id);
            // Same layout as action 3: a uint id, then a PKeyValue list. Only the action number,
            // 16, tells them apart.
            PCustomDataType.PKeyValue.writeLoop(ms, list);
            
            return ms;      
        }
        /*
         C#预览出战阵型所有精灵BUF；
         参数list:精灵id数组, mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_17(System.Collections.Generic.List<System.UInt32> list)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_17;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1563(list);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 17);
            // The header is followed only by the uint list, as in actions 12 and 22.
            proto_util.writeLoopUInt(ms, list);
            
            return ms;      
        }
        /*
         C#获取技能书广播生成信息请求
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_18()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_18;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 18);
            
            return ms;      
        }
        /*
         C#进入技能书删除技能界面
         参数skillId://技能ID
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_19(System.UInt32 skillId)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_19;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1581(skillId);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 19);
            // skillId is written as a uint after the 110, 19 header.
            proto_util.writeUInt(ms, skillId);
            
            return ms;      
        }
        /*
         C#点击确认删除技能按钮
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_20()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_20;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 20);
            
            return ms;      
        }
        /*
         C#开始删除精灵技能
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_21()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_21;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 21);
            
            return ms;      
        }
        /*
         C#批量分解精灵
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_22(System.Collections.Generic.List<System.UInt32> list)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_22;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1563(list);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 22);
            // The uint list is written as given. This is the same layout as actions 12 and 17.
            proto_util.writeLoopUInt(ms, list);
            
            return ms;      
        }
        /*
         C#查询该玩家支持多少开启潜能槽位
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_23()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_23;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 23);
            
            return ms;      
        }
        /*
         C#消除等级检查
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_30()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_30;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 30);
            
            return ms;      
        }
        /*
         C#消除精灵等级的时候单个检查低等级精灵是否有技能
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_31()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_31;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 31);
            
            return ms;      
        }
        /*
         C#一键消除精灵
         参数id:0表示都勾了 1表示精灵技能返回 2表示碎片返回, 
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_32(System.Byte id, System.Collections.Generic.List<System.UInt32> elfList)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_32;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1593(id, elfList);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 32);
            // The selector byte goes before the list. Per the header comment, 0, 1 and 2 pick
            // different return options, for example id = 1 gives 110, 32, 1 followed by the list.
            // The value is not range-checked here.
            proto_util.writeUByte(ms, id);
            proto_util.writeLoopUInt(ms, elfList);
            
            return ms;      
        }
        /*
         C#点赞消除结果按钮
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_33()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_33;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 33);
            
            return ms;      
        }
        /*
         C#低级精灵消除成功后剩余0级精灵是否返回碎片 不返回碎片也需要调取
         参数id:0表示不返回碎片 1表示返回碎片
        */
        public static System.IO.MemoryStream write_110_34(System.Byte id)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_34;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1573(id);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 34);
            // Per the header comment, 0 means no fragments and 1 means fragments, and it is sent
            // either way. The byte is written unchanged after 110, 34.
            proto_util.writeUByte(ms, id);
            
            return ms;      
        }
        /*
         C#低级的精灵消除完之后，执行该函数使得操作设置置灰
         参数id:0
        */
        public static System.IO.MemoryStream write_110_35(System.Byte id)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_35;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1573(id);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 35);
            // The byte is written as passed; the header comment documents only 0 for it.
            proto_util.writeUByte(ms, id);
            
            return ms;      
        }
        /*
         C#精灵强化界面隐藏其他扩展卡片；
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_36()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_36;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 36);
            
            return ms;      
        }
        /*
         C#查看他人精灵属性异步请求；
         参数roleId:角色ID, elfList:"精灵id, 精灵id, 精灵id", mod:模块, act:行为
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_37(System.UInt64 roleId, System.Byte id, System.Collections.Generic.List<System.UInt32> elfList)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_37;
            if (_gen_hotfix != null)
            {
                // The hotfix gets roleId, id and elfList in the same order the body writes them.
                return _gen_hotfix.__Gen_Delegate_Imp1594(roleId, id, elfList);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 37);
            // roleId is the one 64-bit value in this class, written with writeULong. The id byte
            // and the uint list follow it.
            proto_util.writeULong(ms, roleId);
            proto_util.writeUByte(ms, id);
            proto_util.writeLoopUInt(ms, elfList);
            
            return ms;      
        }
        /*
         C#设置自动续吸；
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_38()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_38;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            // Bare header 110, 38. Action 40 below has the same header comment but sends 40
            // instead.
            proto_util.writeUByte(ms, 38);
            
            return ms;      
        }
        /*
         C#获取精灵详细信息；
         参数id:精灵ID, 
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_39(System.Byte id)
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_39;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1573(id);
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 39);
            // The argument is a single Byte, so only values 0 to 255 can be sent.
            proto_util.writeUByte(ms, id);
            
            return ms;      
        }
        /*
         C#设置自动续吸；
         参数
         返回值:MemoryStream
        */
        public static System.IO.MemoryStream write_110_40()
        {
            XLua.DelegateBridge _gen_hotfix = __Hotfix0_write_110_40;
            if (_gen_hotfix != null)
            {
                return _gen_hotfix.__Gen_Delegate_Imp1567();
            }          
            
            MemoryStream ms = new System.IO.MemoryStream();
            proto_util.writeUByte(ms, 110);
            // Bare header 110, 40, with no arguments.
            proto_util.writeUByte(ms, 40);
            
            return ms;      
        }
        
    }
}
