/*
 * Turns protocol descriptions supplied by Lua into field tables, then uses them to move messages
 * between MemoryStreams and Lua tables. InitProtoDescride must run first: it fills the static
 * dictionaries once, giving custom types codes from 100 and each command ordered send and receive
 * field lists plus a checksum flag. ReadReceiveMsg and ReadObject decode fields in list order,
 * recursing through lists and custom types into new Lua tables. WriteSendMsg writes a two-byte
 * command header, then the fields pulled by name from a Lua table through WriteObject. All state
 * is static and shared by every caller.
 */
namespace com.game.module.Hotfix
{
    using com.game.module.test;
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class DataUtil
    {
        /// <summary>
        /// Separator for command strings in WriteSendMsg, as in "12_3".
        /// </summary>
        public static char[] split2 = new char[] { '_' };
        /// <summary>
        /// Set before initialization starts, so later calls to InitProtoDescride do nothing, even
        /// if the first one threw.
        /// </summary>
        private static bool isInitedProto = false;
        /// <summary>
        /// Maps a custom type name to its code, from 100 upward in the order InitPType enumerates
        /// the names.
        /// </summary>
        private static Dictionary<string, int> pTypeDic = new Dictionary<string, int>();
        /// <summary>
        /// Maps a command to its receive fields; every described command gets an entry, possibly
        /// empty.
        /// </summary>
        public static Dictionary<string, Describe[]> receiveDesc = new Dictionary<string, Describe[]>();
        /// <summary>
        /// Maps a command to its send fields; commands with no send fields have no entry.
        /// </summary>
        private static Dictionary<string, Describe[]> sendDesc = new Dictionary<string, Describe[]>();
        /// <summary>
        /// Maps a custom type code to its fields, in wire order.
        /// </summary>
        private static Dictionary<int, Describe[]> pTypeDesc = new Dictionary<int, Describe[]>();
        /// <summary>
        /// Commands whose receive list began with "true"; only key presence is tested, and the
        /// value is always true.
        /// </summary>
        private static Dictionary<string, bool> cryptoDic = new Dictionary<string, bool>();
        /// <summary>
        /// Custom type codes whose field list began with "true"; only key presence is tested.
        /// </summary>
        private static Dictionary<int, bool> ptypeCryptoDic = new Dictionary<int, bool>();

        /// <summary>
        /// Returns the code of a built-in type name, a list code for "List&lt;...&gt;", or -1 for
        /// anything else, leaving custom names to GetPType; built-in codes end at 0x17, well below
        /// the custom range.
        /// </summary>
        private static int GetBasicType(string type)
        {
            string str2;
            switch (type)
            {
                case "sbyte":
                    return 0;
                case "byte":
                    return 1;
                case "short":
                    return 2;
                case "ushort":
                    return 3;
                case "int":
                    return 4;
                case "uint":
                    return 5;
                case "UInt64":
                case "ulong":
                    return 6;
                case "string":
                    return 7;
                case "bool":
                    return 8;
                case "bool[]":
                    return 9;
                case "string[]":
                    return 10;
                case "byte[]":
                    return 11;
                case "short[]":
                    return 12;
                case "int[]":
                    return 13;
                case "ushort[]":
                    return 14;
                case "uint[]":
                    return 15;
                case "bool[][]":
                    return 0x10;
                case "string[][]":
                    return 0x11;
                case "byte[][]":
                    return 0x12;
                case "short[][]":
                    return 0x13;
                case "int[][]":
                    return 20;
                case "ushort[][]":
                    return 0x15;
                case "uint[][]":
                    return 0x16;
                case "uint[][][]":
                    return 0x17;
            }
            // A "List<T>" type is encoded as 0x1000000 plus the code of T, so "List<int>" becomes
            // 0x1000004; nesting adds the offset again ("List<List<int>>" is 0x2000004), which
            // stays a positive int for up to 127 levels.
            if (type.StartsWith("List<"))
            {
                // Drops the 5-character "List<" and the closing '>': "List<uint[]>" (12
                // characters) gives Substring(5, 6) = "uint[]". The inner name goes back through
                // GetDataType, so it may be a custom type or another list.
                str2 = type.Substring(5, type.Length - 6);
                return (0x1000000 + GetDataType(str2));
            }
            return -1;
        }

        /// <summary>
        /// Resolves built-in names before custom ones, so a custom type registered under a built-in
        /// name is never reached; when neither knows the name, it logs and still returns -1.
        /// </summary>
        public static int GetDataType(string type)
        {
            int num = GetBasicType(type);
            if (num == -1)
            {
                num = GetPType(type);
            }
            if (num == -1)
            {
                Debug.LogError("receive协议异常");
            }
            return num;
        }

        /// <summary>
        /// Throws KeyNotFoundException for any name that is not a registered custom type, including
        /// built-in names and unknown ones (code -1).
        /// </summary>
        public static Describe[] GetPTypeDesc(string typeStr)
        {
            return pTypeDesc[GetDataType(typeStr)];
        }

        /// <summary>
        /// Finds only names registered by InitPType; before initialization every name misses.
        /// </summary>
        private static int GetPType(string type)
        {
            int num = -1;
            if (!pTypeDic.TryGetValue(type, out num))
            {
                // TryGetValue sets the out value to 0 on a miss, and 0 is the code for "sbyte", so
                // the miss is turned back into -1.
                num = -1;
            }
            return num;
        }

        /// <summary>
        /// Runs at most once. Custom types are registered before any command fields are parsed,
        /// because those fields may name them and would otherwise resolve to -1.
        /// </summary>
        public static void InitProtoDescride()
        {
            Dictionary<int, Dictionary<string, List<List<string>>>> dictionary;
            Dictionary<string, List<string>> dictionary2;
            if (!isInitedProto)
            {
                isInitedProto = true;
                // Only the inner maps of the first dictionary are used; each maps a command to two
                // lists, send fields at index 0 and receive fields at index 1. The second
                // dictionary maps custom type names to their field lists.
                MyXLua.GetLuaProtoDescribe(out dictionary, out dictionary2);
                InitPType(dictionary2);
                foreach (Dictionary<string, List<List<string>>> dictionary3 in dictionary.Values)
                {
                    foreach (string str in dictionary3.Keys)
                    {
                        List<List<string>> list2 = dictionary3[str];
                        List<string> list = list2[0];
                        List<string> list3 = list2[1];
                        // A leading "true" in the receive list flags the command for the checksum
                        // test. It is removed from the Lua-provided list before the array is
                        // sized, so it is never parsed as a field.
                        if ((list3.Count > 0) && (list3[0] == "true"))
                        {
                            cryptoDic[str] = true;
                            list3.RemoveAt(0);
                        }
                        // Send fields are stored only when there are some, which makes
                        // WriteSendMsg write just the header for such commands.
                        if (list.Count > 0)
                        {
                            Describe[] descArr = new Describe[list.Count];
                            sendDesc[str] = descArr;
                            InitDescribe(descArr, list);
                        }
                        // Receive arrays are stored even when empty, so ReadReceiveMsg finds every
                        // described command; a command repeated in another inner map overwrites
                        // the earlier entry.
                        Describe[] describeArray2 = new Describe[list3.Count];
                        receiveDesc[str] = describeArray2;
                        InitDescribe(describeArray2, list3);
                    }
                }
            }
        }

        /// <summary>
        /// Each entry is "name:type", so "level:uint" becomes Describe("level", 5); an entry
        /// without a type part throws IndexOutOfRangeException.
        /// </summary>
        private static void InitDescribe(Describe[] descArr, List<string> list2)
        {
            char[] separator = new char[] { ':' };
            for (int i = 0; i < list2.Count; i++)
            {
                string[] strArray2 = list2[i].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                descArr[i] = new Describe(strArray2[0], GetDataType(strArray2[1]));
            }
        }

        /// <summary>
        /// Works in two passes. Every name gets a code first, so fields parsed in the second pass
        /// can refer to any custom type, including one listed later or the type itself; with names
        /// A and B, A gets 100 and B 101.
        /// </summary>
        private static void InitPType(Dictionary<string, List<string>> pType)
        {
            int num = 0;
            foreach (string str in pType.Keys)
            {
                int type = 100 + num;
                pTypeDic[str] = type;
                num++;
            }
            foreach (string str2 in pType.Keys)
            {
                int num3 = GetPType(str2);
                List<string> list = pType[str2];
                // The same leading "true" flag as for commands, keyed here by type code and
                // removed before the fields are parsed.
                if ((list.Count > 0) && (list[0] == "true"))
                {
                    ptypeCryptoDic[num3] = true;
                    list.RemoveAt(0);
                }
                Describe[] descArr = new Describe[list.Count];
                pTypeDesc[num3] = descArr;
                InitDescribe(descArr, list);
            }
        }

        private static bool IsCrypto(string cmd)
        {
            return cryptoDic.ContainsKey(cmd);
        }

        private static bool IsPtypeCrypto(int type)
        {
            return ptypeCryptoDic.ContainsKey(type);
        }

        /// <summary>
        /// Codes below 100 are basic, from 0x1000000 up are lists, and the range between is custom
        /// types.
        /// </summary>
        public static object ReadObject(DataType type, MemoryStream stream)
        {
            // An unresolved field type (-1) falls in this branch and so goes to ReadBasicObject.
            if ((int) type < 100)
            {
                return ReadBasicObject(type, stream);
            }
            if ((int) type >= 0x1000000)
            {
                return ReadListObject(type, stream);
            }
            return ReadPtypeObject(type, stream);
        }

        /// <summary>
        /// Each case boxes the value it reads; a code matched by no case reads nothing and returns
        /// null.
        /// </summary>
        private static object ReadBasicObject(DataType type, MemoryStream stream)
        {
            object obj2 = null;
            switch (type)
            {
                case DataType.SBYTE:
                    obj2 = proto_util.readByte(stream);
                    break;

                case DataType.BYTE:
                    obj2 = proto_util.readUByte(stream);
                    break;

                case DataType.SHORT:
                    obj2 = proto_util.readShort(stream);
                    break;

                case DataType.USHORT:
                    obj2 = proto_util.readUShort(stream);
                    break;

                case DataType.INT:
                    obj2 = proto_util.readInt(stream);
                    break;

                case DataType.UINT:
                    obj2 = proto_util.readUInt(stream);
                    break;

                case DataType.UINT64:
                    obj2 = proto_util.readULong(stream);
                    break;

                case DataType.STRING:
                    obj2 = proto_util.readString(stream);
                    break;

                case DataType.BOOL:
                    obj2 = proto_util.readBool(stream);
                    break;

                case DataType.BYTE_ARRAY:
                    obj2 = proto_util.readBinary(stream);
                    break;

                case DataType.BOOL_ARRAY:
                    obj2 = DataRead_Ex.readLoopBool(stream);
                    break;

                case DataType.STRING_ARRAY:
                    obj2 = DataRead_Ex.readLoopString(stream);
                    break;

                case DataType.SHORT_ARRAY:
                    obj2 = DataRead_Ex.readLoopShort(stream);
                    break;

                case DataType.INT_ARRAY:
                    obj2 = DataRead_Ex.readLoopInt(stream);
                    break;

                case DataType.USHORT_ARRAY:
                    obj2 = DataRead_Ex.readLoopUShort(stream);
                    break;

                case DataType.UINT_ARRAY:
                    obj2 = DataRead_Ex.readLoopUInt(stream);
                    break;

                case DataType.BOOL_A_A:
                    obj2 = DataRead_Ex.readLoopBool2(stream);
                    break;

                case DataType.STRING_A_A:
                    obj2 = DataRead_Ex.readLoopString2(stream);
                    break;

                case DataType.BYTE_A_A:
                    obj2 = DataRead_Ex.readLoopByte2(stream);
                    break;

                case DataType.SHORT_A_A:
                    obj2 = DataRead_Ex.readLoopShort2(stream);
                    break;

                case DataType.INT_A_A:
                    obj2 = DataRead_Ex.readLoopInt2(stream);
                    break;

                case DataType.USHORT_A_A:
                    obj2 = DataRead_Ex.readLoopUShort2(stream);
                    break;

                case DataType.UINT_A_A:
                    obj2 = DataRead_Ex.readLoopUInt2(stream);
                    break;

                case DataType.UINT_A_A_A:
                    obj2 = DataRead_Ex.readLoopUInt3(stream);
                    break;
            }
            return obj2;
        }

        private static object ReadListObject(DataType type, MemoryStream stream)
        {
            LuaTable table;
            // The element code is the list code minus the offset: 0x1000004 gives 4 (int
            // elements), and 0x2000004 gives 0x1000004, a nested list.
            int num = ((int) type) - 0x1000000;
            // The count is a signed short, so zero or a negative value yields an empty table.
            short num2 = proto_util.readShort(stream);
            table = MyXLua.luaenv.NewTable();
            // Lua arrays start at 1, so elements are stored at 1 to count, in stream order.
            for (int i = 1; i <= num2; i++)
            {
                table.Set<int, object>(i, ReadObject((DataType) num, stream));
            }
            return table;
        }

        private static object ReadPtypeObject(DataType type, MemoryStream stream)
        {
            // For a flagged type, a false IsChecksumValid returns null and none of the type's
            // fields are read.
            if (IsPtypeCrypto((int) type) && !proto_util.IsChecksumValid(stream))
            {
                return null;
            }
            // Fields are read in description order, which must match the order in which the sender
            // wrote them.
            Describe[] describeArray = pTypeDesc[(int) type];
            LuaTable table = MyXLua.luaenv.NewTable();
            foreach (Describe describe in describeArray)
            {
                table.Set<string, object>(describe.name, ReadObject(describe.type, stream));
            }
            return table;
        }

        public static void ReadReceiveMsg(string cmd, LuaTable msg, MemoryStream stream)
        {
            // Looked up before the checksum test, so an undescribed command throws
            // KeyNotFoundException whether or not it is flagged.
            Describe[] describeArray = receiveDesc[cmd];
            if (IsCrypto(cmd) && !proto_util.IsChecksumValid(stream))
            {
                // On a failed check, msg is left as the caller passed it.
                return;
            }
            else
            {
                // Fills the caller's table in place, one key per field name.
                foreach (Describe describe in describeArray)
                {
                    msg.Set<string, object>(describe.name, ReadObject(describe.type, stream));
                }
            }
        }

        /// <summary>
        /// Writes one value. With a LuaTable, the value is fetched from it under name, as for
        /// message fields. Otherwise obj itself is the value, as for list elements passed with a
        /// null name. Each handled code returns from its case.
        /// </summary>
        private static void WriteObject(string name, DataType type, object obj, MemoryStream stream)
        {
            LuaTable table = null;
            if (obj is LuaTable)
            {
                table = (LuaTable) obj;
            }
            switch (type)
            {
                case DataType.SBYTE:
                {
                    sbyte num;
                    if (table != null)
                    {
                        table.Get<string, sbyte>(name, out num);
                    }
                    else
                    {
                        // Convert accepts the boxed numbers that come from Lua but throws
                        // OverflowException when the value is out of range, for example 200 for
                        // sbyte.
                        num = Convert.ToSByte(obj);
                    }
                    proto_util.writeByte(stream, num);
                    return;
                }
                case DataType.BYTE:
                {
                    byte num2;
                    if (table != null)
                    {
                        table.Get<string, byte>(name, out num2);
                    }
                    else
                    {
                        num2 = Convert.ToByte(obj);
                    }
                    proto_util.writeUByte(stream, num2);
                    return;
                }
                case DataType.SHORT:
                {
                    short num3;
                    if (table != null)
                    {
                        table.Get<string, short>(name, out num3);
                    }
                    else
                    {
                        num3 = Convert.ToInt16(obj);
                    }
                    proto_util.writeShort(stream, num3);
                    return;
                }
                case DataType.USHORT:
                {
                    ushort num4;
                    if (table != null)
                    {
                        table.Get<string, ushort>(name, out num4);
                    }
                    else
                    {
                        num4 = Convert.ToUInt16(obj);
                    }
                    proto_util.writeUShort(stream, num4);
                    return;
                }
                case DataType.INT:
                {
                    int num5;
                    if (table != null)
                    {
                        table.Get<string, int>(name, out num5);
                    }
                    else
                    {
                        num5 = Convert.ToInt32(obj);
                    }
                    proto_util.writeInt(stream, num5);
                    return;
                }
                case DataType.UINT:
                {
                    uint num6;
                    if (table != null)
                    {
                        table.Get<string, uint>(name, out num6);
                    }
                    else
                    {
                        num6 = Convert.ToUInt32(obj);
                    }
                    proto_util.writeUInt(stream, num6);
                    return;
                }
                case DataType.UINT64:
                {
                    ulong num7;
                    if (table != null)
                    {
                        table.Get<string, ulong>(name, out num7);
                    }
                    else
                    {
                        num7 = Convert.ToUInt64(obj);
                    }
                    proto_util.writeULong(stream, num7);
                    return;
                }
                case DataType.STRING:
                {
                    string text;
                    if (table != null)
                    {
                        table.Get<string, string>(name, out text);
                    }
                    else
                    {
                        // String and bool values are cast directly, so a boxed value of another
                        // type throws InvalidCastException.
                        text = (string) obj;
                    }
                    proto_util.writeString(stream, text);
                    return;
                }
                case DataType.BOOL:
                {
                    bool flag;
                    if (table != null)
                    {
                        table.Get<string, bool>(name, out flag);
                    }
                    else
                    {
                        flag = (bool) obj;
                    }
                    proto_util.writeBool(stream, flag);
                    return;
                }
                case DataType.BOOL_ARRAY:
                {
                    List<bool> list;
                    if (table != null)
                    {
                        table.Get<string, List<bool>>(name, out list);
                    }
                    else
                    {
                        // Array values must already be a List of the exact element type; other
                        // collections fail the cast.
                        list = (List<bool>) obj;
                    }
                    proto_util.writeLoopBool(stream, list);
                    return;
                }
                case DataType.STRING_ARRAY:
                {
                    List<string> list2;
                    if (table != null)
                    {
                        table.Get<string, List<string>>(name, out list2);
                    }
                    else
                    {
                        list2 = (List<string>) obj;
                    }
                    proto_util.writeLoopString(stream, list2);
                    return;
                }
                case DataType.BYTE_ARRAY:
                {
                    List<byte> list3;
                    if (table != null)
                    {
                        table.Get<string, List<byte>>(name, out list3);
                    }
                    else
                    {
                        list3 = (List<byte>) obj;
                    }
                    proto_util.writeLoopUByte(stream, list3);
                    return;
                }
                case DataType.SHORT_ARRAY:
                {
                    List<short> list4;
                    if (table != null)
                    {
                        table.Get<string, List<short>>(name, out list4);
                    }
                    else
                    {
                        list4 = (List<short>) obj;
                    }
                    proto_util.writeLoopShort(stream, list4);
                    return;
                }
                case DataType.INT_ARRAY:
                {
                    List<int> list5;
                    if (table != null)
                    {
                        table.Get<string, List<int>>(name, out list5);
                    }
                    else
                    {
                        list5 = (List<int>) obj;
                    }
                    proto_util.writeLoopInt(stream, list5);
                    return;
                }
                case DataType.USHORT_ARRAY:
                {
                    List<ushort> list6;
                    if (table != null)
                    {
                        table.Get<string, List<ushort>>(name, out list6);
                    }
                    else
                    {
                        list6 = (List<ushort>) obj;
                    }
                    proto_util.writeLoopUShort(stream, list6);
                    return;
                }
                case DataType.UINT_ARRAY:
                {
                    List<uint> list7;
                    if (table != null)
                    {
                        table.Get<string, List<uint>>(name, out list7);
                    }
                    else
                    {
                        list7 = (List<uint>) obj;
                    }
                    proto_util.writeLoopUInt(stream, list7);
                    return;
                }
            }
            // Codes that reach this point without a case and lie below the list offset are logged,
            // and nothing is written for the field.
            if ((int) type < 0x1000000)
            {
                Debug.LogError("send协议异常");
                return;
            }
            // The element code is derived as in ReadListObject; each element goes back through
            // WriteObject with a null name, so the element itself is written.
            int num8 = (int) type - 0x1000000;
            List<object> list8 = null;
            // A list field is read from the table by name, or is the value itself when it is an
            // element of an outer list; the count is written as a short, so more than 32767
            // elements would wrap.
            if (table != null)
            {
                table.Get<string, List<object>>(name, out list8);
            }
            else
            {
                list8 = (List<object>) obj;
            }
            proto_util.writeShort(stream, (short) list8.Count);
            foreach (object obj2 in list8)
            {
                WriteObject(null, (DataType) num8, obj2, stream);
            }
        }

        public static MemoryStream WriteSendMsg(string cmd, object sendObj)
        {
            // The command "12_3" splits into "12" and "3", which are written as two header bytes.
            // A part that is not a number from 0 to 255 makes byte.Parse throw, and fewer than two
            // parts throws IndexOutOfRangeException.
            string[] strArray = cmd.Split(split2, StringSplitOptions.RemoveEmptyEntries);
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, byte.Parse(strArray[0]));
            proto_util.writeUByte(stream, byte.Parse(strArray[1]));
            // Without send fields, only the header is written and sendObj is not used.
            if (sendDesc.ContainsKey(cmd))
            {
                Describe[] descArray = sendDesc[cmd];
                // sendObj must be a LuaTable here; the whole table is passed for every field, and
                // each field is fetched by name inside WriteObject.
                LuaTable table = (LuaTable) sendObj;
                foreach (Describe describe in descArray)
                {
                    WriteObject(describe.name, describe.type, table, stream);
                }
            }
            // The stream is handed to the caller without its position being reset or the stream
            // being closed.
            return stream;
        }
    }
}
