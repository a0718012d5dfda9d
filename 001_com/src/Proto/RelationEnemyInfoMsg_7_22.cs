/*
 * Reads the update flag first and then the enemy list, which PRelationEnemy.readLoop fills;
 * getCode's 1814 equals 7 × 256 + 22.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    // 获得仇人信息
public class RelationEnemyInfoMsg_7_22 : BaseProto {
	
	// 是否为更新消息
	public bool isUpdate;
	
	// 仇人列表
	public List<PRelationEnemy> list;
	
	public static int getCode() {
		return 1814;
	}
	
	public RelationEnemyInfoMsg_7_22() {
		// Allocated here because read passes this list to readLoop instead of assigning one.
		this.list= new List<PRelationEnemy>();
	}
	
	public void read(MemoryStream msdata) {
		this.isUpdate = proto_util.readBool(msdata);
		PRelationEnemy.readLoop(msdata, list);
	}
	
}
}
