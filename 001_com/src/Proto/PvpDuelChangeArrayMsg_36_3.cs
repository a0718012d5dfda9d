/*
 * Bodyless change-array reply under code 9219 (36 × 256 + 3), and read consumes nothing.
 */
using System.IO;

namespace Proto
{
	//改变布阵
	public class PvpDuelChangeArrayMsg_36_3
	{
		public PvpDuelChangeArrayMsg_36_3 () {}

		public static int getCode(){
			return 9219;
		}

		public void read(MemoryStream msdata){
		}
	}
}
