/*
 * Decodes message 2090: one trial info object, then repeated simple goods.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto{
public class DungeonTrialRewardMsg_8_42: BaseProto{
	public PCustomDataType.PTrialInfo info;
	public List<PCustomDataType.PGoodsSimple> goods;
	public DungeonTrialRewardMsg_8_42(){
		// info is constructed here because read fills the existing object instead of replacing it.
		info = new PCustomDataType.PTrialInfo();
		goods = new List<PCustomDataType.PGoodsSimple>();
		}
	public static int getCode(){
		return 2090;
	}
	public void read(MemoryStream msdata){ 
		// @obj
		info.read(msdata);
		PCustomDataType.PGoodsSimple.readLoop(msdata, this.goods);
		}
	}
}
