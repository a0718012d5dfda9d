/*
 * Carries a list of PSysBuff entries under code 8961. read hands the stream and that list to
 * PSysBuff.readLoop.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	//布阵buff同步
	public class BuffSysBuffMsg_35_1 : BaseProto
	{
		public List<PCustomDataType.PSysBuff> list;
		public BuffSysBuffMsg_35_1 () 
		{
			// Created here so that read always has a non-null list to pass to readLoop.
			list = new List<PCustomDataType.PSysBuff> ();
		}

		public static int getCode(){
			return 8961;
		}

		public void read(MemoryStream msdata){
			PCustomDataType.PSysBuff.readLoop(msdata, list);
		}
	}
}
