/*
 * Reads only a list of PRelationApply entries, filled by PRelationApply.readLoop; getCode's 1812
 * equals 7 × 256 + 20.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    // 请求列表
public class RelationApplyListMsg_7_20 : BaseProto {
	
	public List<PRelationApply> list;
	
	public static int getCode() {
		return 1812;
	}
	
	/// <summary>
	/// Created here because read passes this list to readLoop.
	/// </summary>
	public RelationApplyListMsg_7_20() {
		this.list= new List<PRelationApply>();
	}
	
	public void read(MemoryStream msdata) {
		PRelationApply.readLoop(msdata, list);
	}
	
}
}
