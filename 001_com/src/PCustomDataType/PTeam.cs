/*
 * Serializes six scalar fields followed by a nested list of PTeamMember entries, and hands the
 * list to PTeamMember's readLoop and writeLoop so it is framed by a short count. read and write
 * share one field order. ShallowCopy shares the member list with the original, while DeepCopy's
 * write-then-read round trip builds a separate list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType{
	[System.Serializable]
	public class PTeam:Proto.BaseProto
	{
		public uint teamId;
		public uint mapId;
		public ushort minLvl;
		public ushort maxLvl;
		public bool autoJoin;
		public byte state;
		public List<PTeamMember> list;

		public PTeam()
		{
			// Created here because read appends into list instead of assigning a new one.
			list = new List<PTeamMember>();
		}

		public void read(MemoryStream msdata)
		{
			teamId = proto_util.readUInt(msdata);
			mapId = proto_util.readUInt(msdata);
			minLvl = proto_util.readUShort(msdata);
			maxLvl = proto_util.readUShort(msdata);
			autoJoin = proto_util.readBool(msdata);
			state = proto_util.readUByte(msdata);
			PTeamMember.readLoop(msdata, list);

		}
		
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, teamId);
			proto_util.writeUInt(msdata, mapId);
			proto_util.writeUShort(msdata, minLvl);
			proto_util.writeUShort(msdata, maxLvl);
			proto_util.writeBool(msdata, autoJoin);
			proto_util.writeUByte(msdata, state);
			PTeamMember.writeLoop(msdata, list);

		}
		public static void readLoop(MemoryStream msdata, List<PTeam> p)
		{
			int len = proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PTeam v = new PTeam();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PTeam> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PTeam i in p)
			{
				i.write(msdata);
			}
		}
		
		public PTeam ShallowCopy()
		{
			// MemberwiseClone copies the list reference, so adding or removing members on the copy
			// also changes the original.
			return (PTeam)this.MemberwiseClone();
		}
		
		public PTeam DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			write(tmp);
			tmp.Position = 0;

			PTeam ret = new PTeam();
			ret.read(tmp);

			return ret;
		}
	}
}
