/*
 * Decodes message 20484 into state, a list of item state entries read by the entry type's loop
 * reader.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto{
public class ResourceRobItemStateMsg_80_4: BaseProto{
	public List<PCustomDataType.PResourceRobItemState> state;
	public ResourceRobItemStateMsg_80_4(){
		state = new List<PCustomDataType.PResourceRobItemState>();
		}
	public static int getCode(){
		return 20484;
	}
	public void read(MemoryStream msdata){ 
		// @obj
		PCustomDataType.PResourceRobItemState.readLoop(msdata, this.state);
		}
	}
}
