/*
 * Builds outgoing message buffers for 98. Each static write_98_N method allocates a fresh
 * MemoryStream and writes the byte 98 and then the byte N as a two-byte header. It then appends
 * any arguments and returns the stream, which the caller owns from then on. No state is shared
 * between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using System.IO;


namespace Proto
{
	/// <summary>
	/// Hotfix is the XLua attribute that lets Lua code replace these methods at runtime.
	/// </summary>
	[Hotfix]
	public class Module_98
	{
		
		public Module_98()
		{
            
		}
		
		public static System.IO.MemoryStream write_98_2()
		{
			System.IO.MemoryStream __data = new System.IO.MemoryStream();

            // The header order matters: 98 is written first, then the type byte.
            proto_util.writeUByte(__data, 98);
    
            proto_util.writeUByte(__data, 2);
    
			return __data;
			
		}
		
		
		public static System.IO.MemoryStream write_98_3()
		{
			System.IO.MemoryStream __data = new System.IO.MemoryStream();

            proto_util.writeUByte(__data, 98);
    
            proto_util.writeUByte(__data, 3);
    
			return __data;
			
		}
		
		
		public static System.IO.MemoryStream write_98_4()
		{
			System.IO.MemoryStream __data = new System.IO.MemoryStream();

            proto_util.writeUByte(__data, 98);
    
            proto_util.writeUByte(__data, 4);
    
			return __data;
			
		}
		
		
		public static System.IO.MemoryStream write_98_5()
		{
			System.IO.MemoryStream __data = new System.IO.MemoryStream();

            proto_util.writeUByte(__data, 98);
    
            proto_util.writeUByte(__data, 5);
    
			return __data;
			
		}
		
		
		public static System.IO.MemoryStream write_98_6()
		{
			System.IO.MemoryStream __data = new System.IO.MemoryStream();

            proto_util.writeUByte(__data, 98);
    
            proto_util.writeUByte(__data, 6);
    
			return __data;
			
		}
		
		
		public static System.IO.MemoryStream write_98_7(List<PCustomDataType.PKeyValue> list)
		{
			System.IO.MemoryStream __data = new System.IO.MemoryStream();

            proto_util.writeUByte(__data, 98);
    
            proto_util.writeUByte(__data, 7);
    
			// The list follows the two header bytes, and PKeyValue.writeLoop decides how it is
			// encoded.
			PCustomDataType.PKeyValue.writeLoop(__data, list);
			return __data;
			
		}
		
		
		public static System.IO.MemoryStream write_98_9(byte page)
		{
			System.IO.MemoryStream __data = new System.IO.MemoryStream();

            proto_util.writeUByte(__data, 98);
    
            proto_util.writeUByte(__data, 9);
    
            // page is a single byte, so only the values 0 to 255 can be sent.
            proto_util.writeUByte(__data, page);
    
			return __data;
			
		}
		
		
		public static System.IO.MemoryStream write_98_10()
		{
			System.IO.MemoryStream __data = new System.IO.MemoryStream();

            proto_util.writeUByte(__data, 98);
    
            proto_util.writeUByte(__data, 10);
    
			return __data;
			
		}
		
		
		public static System.IO.MemoryStream write_98_11()
		{
			System.IO.MemoryStream __data = new System.IO.MemoryStream();

            proto_util.writeUByte(__data, 98);
    
            proto_util.writeUByte(__data, 11);
    
			return __data;
			
		}
		
		
		public static System.IO.MemoryStream write_98_12(byte page)
		{
			System.IO.MemoryStream __data = new System.IO.MemoryStream();

            proto_util.writeUByte(__data, 98);
    
            // This method has the same layout as write_98_9 and differs only in its type byte, 12.
            proto_util.writeUByte(__data, 12);
    
            proto_util.writeUByte(__data, page);
    
			return __data;
			
		}
		
		
		public static System.IO.MemoryStream write_98_13()
		{
			System.IO.MemoryStream __data = new System.IO.MemoryStream();

            proto_util.writeUByte(__data, 98);
    
            proto_util.writeUByte(__data, 13);
    
			return __data;
			
		}
		
	}
}
