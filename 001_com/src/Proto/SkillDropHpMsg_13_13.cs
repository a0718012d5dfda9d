/*
 * Decodes a skill HP loss event: the target's roleId, type and petId, the ulong dropHp, then the
 * attacker's actorType, actorId and actorPet, and finally a missTimes byte.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 13-13 ] 技能掉血
	/// </summary>
    public class SkillDropHpMsg_13_13 : BaseProto
    {		
    	public ulong roleId;
    	public byte type;
    	public uint petId;
    	public ulong dropHp;
    	public byte actorType;
    	public ulong actorId;
    	public uint actorPet;
    	public byte missTimes;
    	
    	public SkillDropHpMsg_13_13()
    	{
        				}
    	
    	/// <summary>
    	/// 3341 is 13 × 256 + 13.
    	/// </summary>
    	public static new int getCode()
        {
            return 3341;
        }
		
        /// <summary>
        /// The fields come off the stream strictly in declaration order, so reordering these reads
        /// would misalign every value after the moved one.
        /// </summary>
        public void read(MemoryStream msdata)
        {
			roleId = proto_util.readULong(msdata);
						type = proto_util.readUByte(msdata);
						petId = proto_util.readUInt(msdata);
						dropHp = proto_util.readULong(msdata);
						actorType = proto_util.readUByte(msdata);
						actorId = proto_util.readULong(msdata);
						actorPet = proto_util.readUInt(msdata);
						missTimes = proto_util.readUByte(msdata);
						        }
		
    }
}
