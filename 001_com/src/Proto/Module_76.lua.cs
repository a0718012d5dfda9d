/*
 * Builds outgoing binary messages as MemoryStreams, with one static method per message. Every
 * method writes the byte 76, then its own sub-number (the number in its name), then its arguments
 * in parameter order through proto_util. Before building anything, each method checks its own
 * static XLua DelegateBridge field. When that field is set, the whole call goes to the bridge and
 * the bridge's stream is returned as is, so none of the local writes run. The methods share no
 * state apart from those bridge fields and can be called in any order.
 */
using XLua;
using UnityEngine;
using System.Collections.Generic;
namespace Proto
{
    public class Module_76 
    {
        /// <summary>
        /// Hook for the constructor. When it is non-null it is invoked with the new instance, and
        /// the constructor returns at once.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        /// <summary>
        /// There is one static bridge per write method, named after it. A null field means the C#
        /// body of that method runs. A non-null one replaces that body entirely for every call made
        /// while it stays set.
        /// </summary>
        private static XLua.DelegateBridge __Hotfix0_write_76_1;
        private static XLua.DelegateBridge __Hotfix0_write_76_2;
        private static XLua.DelegateBridge __Hotfix0_write_76_3;
        private static XLua.DelegateBridge __Hotfix0_write_76_4;
        private static XLua.DelegateBridge __Hotfix0_write_76_5;
        private static XLua.DelegateBridge __Hotfix0_write_76_6;
        private static XLua.DelegateBridge __Hotfix0_write_76_7;
        private static XLua.DelegateBridge __Hotfix0_write_76_8;
        private static XLua.DelegateBridge __Hotfix0_write_76_9;
        private static XLua.DelegateBridge __Hotfix0_write_76_10;
        private static XLua.DelegateBridge __Hotfix0_write_76_11;
        private static XLua.DelegateBridge __Hotfix0_write_76_12;
        private static XLua.DelegateBridge __Hotfix0_write_76_13;
        private static XLua.DelegateBridge __Hotfix0_write_76_14;
        private static XLua.DelegateBridge __Hotfix0_write_76_16;
        private static XLua.DelegateBridge __Hotfix0_write_76_20;
        private static XLua.DelegateBridge __Hotfix0_write_76_21;
        private static XLua.DelegateBridge __Hotfix0_write_76_22;
        private static XLua.DelegateBridge __Hotfix0_write_76_23;
        private static XLua.DelegateBridge __Hotfix0_write_76_24;
        private static XLua.DelegateBridge __Hotfix0_write_76_25;
        private static XLua.DelegateBridge __Hotfix0_write_76_26;
        private static XLua.DelegateBridge __Hotfix0_write_76_27;
        private static XLua.DelegateBridge __Hotfix0_write_76_28;
        private static XLua.DelegateBridge __Hotfix0_write_76_29;
        private static XLua.DelegateBridge __Hotfix0_write_76_30;
        private static XLua.DelegateBridge __Hotfix0_write_76_31;
        private static XLua.DelegateBridge __Hotfix0_write_76_32;
        private static XLua.DelegateBridge __Hotfix0_write_76_33;
        private static XLua.DelegateBridge __Hotfix0_write_76_34;
        private static XLua.DelegateBridge __Hotfix0_write_76_35;
        private static XLua.DelegateBridge __Hotfix0_write_76_36;
        private static XLua.DelegateBridge __Hotfix0_write_76_37;

        /// <summary>
        /// The class has no instance fields and all its message builders are static. Creating an
        /// instance does nothing except run the constructor bridge when one is set.
        /// </summary>
        public Module_76()
        {
            XLua.DelegateBridge _gen_ret;
            {
                // The field is assigned to _gen_ret inside the test, so the bridge that passed the
                // null check is the same reference that gets invoked.
                if (null != (_gen_ret = _c__Hotfix0_ctor)) { _gen_ret.__Gen_Delegate_Imp16(this); return; }
            }

        }

        /// <summary>
        /// Sub-number 1 carries one ulong, roleId. The resulting layout is 76, then 1, then roleId
        /// through writeULong.
        /// </summary>
        public static System.IO.MemoryStream write_76_1(ulong roleId)
        {
            {
                
                    // When the bridge is set it receives the same roleId and its stream is what
                    // the caller gets. On that path no MemoryStream is created here.
                    if (null != __Hotfix0_write_76_1)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_1;
                        return bridge.__Gen_Delegate_Imp1569(roleId);
                    }
                
                
                    
        // A new stream is made per call, so two messages never share a buffer. The stream is
        // handed back with no Seek or Position change done in this method.
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 1);
        proto_util.writeULong(ms, roleId);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 2 writes roleId and then page as a byte. For roleId 1000 and page 3 the
        /// writes are 76, 2, then 1000 through writeULong, then 3 through writeUByte.
        /// </summary>
        public static System.IO.MemoryStream write_76_2(ulong roleId, byte page)
        {
            {
                
                    if (null != __Hotfix0_write_76_2)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_2;
                        // Both arguments go to the bridge unchanged and in the same order as the
                        // parameters.
                        return bridge.__Gen_Delegate_Imp1597(roleId, page);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 2);
        proto_util.writeULong(ms, roleId);
        // Here page is a byte. The page arguments of sub-numbers 21, 28, 33, 34 and 35 are ushort
        // and go through writeUShort, so a caller moving between these methods must pass the
        // matching type.
        proto_util.writeUByte(ms, page);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 3 has the same roleId-only layout as 1, 5 and 32. Only the second header byte
        /// tells these messages apart.
        /// </summary>
        public static System.IO.MemoryStream write_76_3(ulong roleId)
        {
            {
                
                    if (null != __Hotfix0_write_76_3)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_3;
                        return bridge.__Gen_Delegate_Imp1569(roleId);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 3);
        proto_util.writeULong(ms, roleId);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 4 carries one string, info, written right after the two header bytes.
        /// </summary>
        public static System.IO.MemoryStream write_76_4(string info)
        {
            {
                // The local holds the same string reference and is used only for the bridge call.
                // The fallback path writes the parameter itself.
                string m_info_hotfix = info;
                    if (null != __Hotfix0_write_76_4)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_4;
                        return bridge.__Gen_Delegate_Imp1563(m_info_hotfix);
                    }
                
                
                    
        // Which path runs depends only on whether the bridge field was null at the moment of the
        // check above.
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 4);
        proto_util.writeString(ms, info);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Uses the roleId-only layout again, with sub-number 5.
        /// </summary>
        public static System.IO.MemoryStream write_76_5(ulong roleId)
        {
            {
                
                    if (null != __Hotfix0_write_76_5)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_5;
                        return bridge.__Gen_Delegate_Imp1569(roleId);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 5);
        proto_util.writeULong(ms, roleId);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 6 writes roleId as ulong, then id as uint, then message as string. The order
        /// of these three writes is the whole field layout of the message.
        /// </summary>
        public static System.IO.MemoryStream write_76_6(ulong roleId, uint id, string message)
        {
            {
                string m_message_hotfix = message;
                    if (null != __Hotfix0_write_76_6)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_6;
                        // The bridge receives all three arguments, with message passed through its
                        // local copy of the reference.
                        return bridge.__Gen_Delegate_Imp1655(roleId, id, m_message_hotfix);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 6);
        proto_util.writeULong(ms, roleId);
        proto_util.writeUInt(ms, id);
        proto_util.writeString(ms, message);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 7 carries one uint, num.
        /// </summary>
        public static System.IO.MemoryStream write_76_7(uint num)
        {
            {
                
                    if (null != __Hotfix0_write_76_7)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_7;
                        // The single-uint methods 7, 9, 14, 16, 23, 24, 29 and 36 all call their
                        // bridge through __Gen_Delegate_Imp1581. A bridge set for any of them must
                        // fit that one-uint shape.
                        return bridge.__Gen_Delegate_Imp1581(num);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 7);
        proto_util.writeUInt(ms, num);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 8 takes no arguments, so its message holds just the two header bytes 76 and
        /// 8.
        /// </summary>
        public static System.IO.MemoryStream write_76_8()
        {
            {
                
                    if (null != __Hotfix0_write_76_8)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_8;
                        // The argument-free methods 8, 12, 20 and 27 share the invoker
                        // __Gen_Delegate_Imp1567.
                        return bridge.__Gen_Delegate_Imp1567();
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 8);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 9 carries one uint, id, in the same layout as 7.
        /// </summary>
        public static System.IO.MemoryStream write_76_9(uint id)
        {
            {
                
                    if (null != __Hotfix0_write_76_9)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_9;
                        return bridge.__Gen_Delegate_Imp1581(id);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 9);
        proto_util.writeUInt(ms, id);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 10 writes messageSetting as one byte after the header, using the same
        /// writeUByte call as the header bytes.
        /// </summary>
        public static System.IO.MemoryStream write_76_10(byte messageSetting)
        {
            {
                
                    if (null != __Hotfix0_write_76_10)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_10;
                        // Methods 10 and 13 both take a single byte and share the invoker
                        // __Gen_Delegate_Imp1573.
                        return bridge.__Gen_Delegate_Imp1573(messageSetting);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 10);
        proto_util.writeUByte(ms, messageSetting);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 11 writes chatType and then showType, both as bytes. For chatType 2 and
        /// showType 1 the stream gets 76, 11, 2, 1 from four writeUByte calls.
        /// </summary>
        public static System.IO.MemoryStream write_76_11(byte chatType, byte showType)
        {
            {
                
                    if (null != __Hotfix0_write_76_11)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_11;
                        return bridge.__Gen_Delegate_Imp1583(chatType, showType);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 11);
        proto_util.writeUByte(ms, chatType);
        proto_util.writeUByte(ms, showType);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// This header-only message uses sub-number 12.
        /// </summary>
        public static System.IO.MemoryStream write_76_12()
        {
            {
                
                    if (null != __Hotfix0_write_76_12)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_12;
                        return bridge.__Gen_Delegate_Imp1567();
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 12);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 13 writes sex as one byte after the header.
        /// </summary>
        public static System.IO.MemoryStream write_76_13(byte sex)
        {
            {
                
                    if (null != __Hotfix0_write_76_13)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_13;
                        return bridge.__Gen_Delegate_Imp1573(sex);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 13);
        proto_util.writeUByte(ms, sex);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 14 writes city as a uint through writeUInt.
        /// </summary>
        public static System.IO.MemoryStream write_76_14(uint city)
        {
            {
                
                    if (null != __Hotfix0_write_76_14)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_14;
                        return bridge.__Gen_Delegate_Imp1581(city);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 14);
        proto_util.writeUInt(ms, city);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 16 writes birthday as a uint. The value is written as passed, with no
        /// conversion in this method.
        /// </summary>
        public static System.IO.MemoryStream write_76_16(uint birthday)
        {
            {
                
                    if (null != __Hotfix0_write_76_16)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_16;
                        return bridge.__Gen_Delegate_Imp1581(birthday);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 16);
        proto_util.writeUInt(ms, birthday);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// This header-only message uses sub-number 20.
        /// </summary>
        public static System.IO.MemoryStream write_76_20()
        {
            {
                
                    if (null != __Hotfix0_write_76_20)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_20;
                        return bridge.__Gen_Delegate_Imp1567();
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 20);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 21 writes tag as a byte and then page as a ushort. The invoker
        /// __Gen_Delegate_Imp1588 takes them in the same order.
        /// </summary>
        public static System.IO.MemoryStream write_76_21(byte tag, ushort page)
        {
            {
                
                    if (null != __Hotfix0_write_76_21)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_21;
                        return bridge.__Gen_Delegate_Imp1588(tag, page);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 21);
        proto_util.writeUByte(ms, tag);
        proto_util.writeUShort(ms, page);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 22 writes content as a string and then the pictures list through
        /// writeLoopString.
        /// </summary>
        public static System.IO.MemoryStream write_76_22(string content, System.Collections.Generic.List<string> pictures)
        {
            {
                string m_content_hotfix = content;
                // As with the string, the list reference goes to the bridge while the fallback
                // writes the parameter. This method does not iterate or count the list itself.
                System.Collections.Generic.List<string> m_pictures_hotfix = pictures;
                    if (null != __Hotfix0_write_76_22)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_22;
                        return bridge.__Gen_Delegate_Imp896(m_content_hotfix, m_pictures_hotfix);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 22);
        proto_util.writeString(ms, content);
        // Any count or per-element encoding of the list is decided inside writeLoopString. This
        // method adds nothing before or after it.
        proto_util.writeLoopString(ms, pictures);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 23 writes one uint, momentId.
        /// </summary>
        public static System.IO.MemoryStream write_76_23(uint momentId)
        {
            {
                
                    if (null != __Hotfix0_write_76_23)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_23;
                        return bridge.__Gen_Delegate_Imp1581(momentId);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 23);
        proto_util.writeUInt(ms, momentId);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 24 has the same momentId-only layout as 23, 29 and 36. Only the sub-number
        /// differs.
        /// </summary>
        public static System.IO.MemoryStream write_76_24(uint momentId)
        {
            {
                
                    if (null != __Hotfix0_write_76_24)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_24;
                        return bridge.__Gen_Delegate_Imp1581(momentId);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 24);
        proto_util.writeUInt(ms, momentId);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 25 writes momentId as a uint and then content as a string.
        /// </summary>
        public static System.IO.MemoryStream write_76_25(uint momentId, string content)
        {
            {
                string m_content_hotfix = content;
                    if (null != __Hotfix0_write_76_25)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_25;
                        // Methods 25, 26 and 31 take (uint, string) and share the invoker
                        // __Gen_Delegate_Imp1591.
                        return bridge.__Gen_Delegate_Imp1591(momentId, m_content_hotfix);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 25);
        proto_util.writeUInt(ms, momentId);
        proto_util.writeString(ms, content);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 26 has the same uint-then-string layout as 25, but its first value is
        /// commentId.
        /// </summary>
        public static System.IO.MemoryStream write_76_26(uint commentId, string content)
        {
            {
                string m_content_hotfix = content;
                    if (null != __Hotfix0_write_76_26)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_26;
                        return bridge.__Gen_Delegate_Imp1591(commentId, m_content_hotfix);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 26);
        proto_util.writeUInt(ms, commentId);
        proto_util.writeString(ms, content);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// This header-only message uses sub-number 27, so the returned stream holds only 76 and
        /// 27.
        /// </summary>
        public static System.IO.MemoryStream write_76_27()
        {
            {
                
                    if (null != __Hotfix0_write_76_27)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_27;
                        return bridge.__Gen_Delegate_Imp1567();
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 27);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 28 writes roleId as ulong and page as ushort, unlike sub-number 2, whose page
        /// is a byte. The invoker is __Gen_Delegate_Imp1598.
        /// </summary>
        public static System.IO.MemoryStream write_76_28(ulong roleId, ushort page)
        {
            {
                
                    if (null != __Hotfix0_write_76_28)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_28;
                        return bridge.__Gen_Delegate_Imp1598(roleId, page);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 28);
        proto_util.writeULong(ms, roleId);
        proto_util.writeUShort(ms, page);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 29 writes one uint, momentId.
        /// </summary>
        public static System.IO.MemoryStream write_76_29(uint momentId)
        {
            {
                
                    if (null != __Hotfix0_write_76_29)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_29;
                        return bridge.__Gen_Delegate_Imp1581(momentId);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 29);
        proto_util.writeUInt(ms, momentId);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 30 writes momentId, then reason as a byte, then content. For momentId 5,
        /// reason 2 and content "x" the writes are 76, 30, then 5 through writeUInt, 2 through
        /// writeUByte, and "x" through writeString.
        /// </summary>
        public static System.IO.MemoryStream write_76_30(uint momentId, byte reason, string content)
        {
            {
                string m_content_hotfix = content;
                    if (null != __Hotfix0_write_76_30)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_30;
                        // The invoker __Gen_Delegate_Imp1596 takes uint, byte and string in that
                        // order, matching the parameters.
                        return bridge.__Gen_Delegate_Imp1596(momentId, reason, m_content_hotfix);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 30);
        proto_util.writeUInt(ms, momentId);
        proto_util.writeUByte(ms, reason);
        proto_util.writeString(ms, content);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 31 repeats the momentId-then-content layout of 25 and 26.
        /// </summary>
        public static System.IO.MemoryStream write_76_31(uint momentId, string content)
        {
            {
                string m_content_hotfix = content;
                    if (null != __Hotfix0_write_76_31)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_31;
                        return bridge.__Gen_Delegate_Imp1591(momentId, m_content_hotfix);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 31);
        proto_util.writeUInt(ms, momentId);
        proto_util.writeString(ms, content);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 32 writes only roleId, like 1, 3 and 5, and uses the same invoker
        /// __Gen_Delegate_Imp1569.
        /// </summary>
        public static System.IO.MemoryStream write_76_32(ulong roleId)
        {
            {
                
                    if (null != __Hotfix0_write_76_32)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_32;
                        return bridge.__Gen_Delegate_Imp1569(roleId);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 32);
        proto_util.writeULong(ms, roleId);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 33 writes a single ushort, page, through the invoker __Gen_Delegate_Imp1572
        /// when bridged.
        /// </summary>
        public static System.IO.MemoryStream write_76_33(ushort page)
        {
            {
                
                    if (null != __Hotfix0_write_76_33)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_33;
                        return bridge.__Gen_Delegate_Imp1572(page);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 33);
        proto_util.writeUShort(ms, page);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 34 writes id as uint and then page as ushort.
        /// </summary>
        public static System.IO.MemoryStream write_76_34(uint id, ushort page)
        {
            {
                
                    if (null != __Hotfix0_write_76_34)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_34;
                        // Methods 34 and 35 share the (uint, ushort) invoker
                        // __Gen_Delegate_Imp1626.
                        return bridge.__Gen_Delegate_Imp1626(id, page);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 34);
        proto_util.writeUInt(ms, id);
        proto_util.writeUShort(ms, page);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Uses the same id-and-page layout as 34, with sub-number 35.
        /// </summary>
        public static System.IO.MemoryStream write_76_35(uint id, ushort page)
        {
            {
                
                    if (null != __Hotfix0_write_76_35)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_35;
                        return bridge.__Gen_Delegate_Imp1626(id, page);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 35);
        proto_util.writeUInt(ms, id);
        proto_util.writeUShort(ms, page);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 36 writes one uint, momentId.
        /// </summary>
        public static System.IO.MemoryStream write_76_36(uint momentId)
        {
            {
                
                    if (null != __Hotfix0_write_76_36)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_36;
                        return bridge.__Gen_Delegate_Imp1581(momentId);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 36);
        proto_util.writeUInt(ms, momentId);
        return ms;

                    
                
            }
        }
        
        /// <summary>
        /// Sub-number 37 writes chatType as a byte before momentId as a uint. The byte comes first
        /// here, the reverse of the uint-before-byte order in sub-number 30.
        /// </summary>
        public static System.IO.MemoryStream write_76_37(byte chatType, uint momentId)
        {
            {
                
                    if (null != __Hotfix0_write_76_37)
                
                    {
                        DelegateBridge bridge = __Hotfix0_write_76_37;
                        // The invoker __Gen_Delegate_Imp1599 takes (byte, uint) in that order,
                        // matching the parameters.
                        return bridge.__Gen_Delegate_Imp1599(chatType, momentId);
                    }
                
                
                    
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        proto_util.writeUByte(ms, 76);
        proto_util.writeUByte(ms, 37);
        proto_util.writeUByte(ms, chatType);
        proto_util.writeUInt(ms, momentId);
        return ms;

                    
                
            }
        }
    }
}
