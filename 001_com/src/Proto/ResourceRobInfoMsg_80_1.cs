/*
 * Decodes message 20481, whose body is only a repeated list of resource rob entries read into
 * list.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto{
public class ResourceRobInfoMsg_80_1: BaseProto{
	public List<PCustomDataType.PResourceRob> list;
	public ResourceRobInfoMsg_80_1(){
		list = new List<PCustomDataType.PResourceRob>();
		}
	public static int getCode(){
		return 20481;
	}
	public void read(MemoryStream msdata){ 
		// @obj
		PCustomDataType.PResourceRob.readLoop(msdata, this.list);
		}
	}
}
