/*
 * Holds the battle roles under code 9224. PBattleRole.readLoop fills them into the list made in
 * the constructor.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	//战斗信息
	public class PvpDuelBattleInfoMsg_36_8
	{
		public List<PCustomDataType.PBattleRole> role;
		public PvpDuelBattleInfoMsg_36_8 () 
		{
			role = new List<PCustomDataType.PBattleRole> ();
		}

		public static int getCode(){
			return 9224;
		}

		public void read(MemoryStream msdata){
			PCustomDataType.PBattleRole.readLoop(msdata, role);
		}
	}
}
