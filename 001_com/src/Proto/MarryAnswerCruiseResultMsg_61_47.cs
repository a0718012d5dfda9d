/*
 * Decodes one boolean, isAgree, from a stream in read; it stays false until read runs, since it
 * has no initializer.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryAnswerCruiseResultMsg_61_47 : BaseProto
	{
		public bool isAgree;

		public MarryAnswerCruiseResultMsg_61_47()
		{
		}

		public static int getCode()
                {
                    return 0x3D2F;
                }

		public void read(MemoryStream msdata)
		{
			
			isAgree = proto_util.readBool(msdata);
		}
	}
}
