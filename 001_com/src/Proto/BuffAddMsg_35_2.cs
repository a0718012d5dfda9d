/*
 * Bodyless buff-add notice with code 8962 (35 × 256 + 2), and read consumes nothing from the
 * stream.
 */
using System.IO;

namespace Proto
{
	//布阵buff增加通知
	public class BuffAddMsg_35_2 : BaseProto
	{
		public BuffAddMsg_35_2 () {}

		public static int getCode(){
			return 8962;
		}

		public void read(MemoryStream msdata){
		}
	}
}
