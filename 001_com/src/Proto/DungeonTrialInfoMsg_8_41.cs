/*
 * Decodes message 2089, whose body is only a repeated list of trial info entries read into info.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto{
public class DungeonTrialInfoMsg_8_41: BaseProto{
	public List<PCustomDataType.PTrialInfo> info;
	public DungeonTrialInfoMsg_8_41(){
		info = new List<PCustomDataType.PTrialInfo>();
		}
	public static int getCode(){
		return 2089;
	}
	public void read(MemoryStream msdata){ 
		// @obj
		PCustomDataType.PTrialInfo.readLoop(msdata, this.info);
		}
	}
}
