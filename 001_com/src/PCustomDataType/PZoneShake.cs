/*
 * Holds one role's summary: id, name, job, level, vip and fight points. It is stored as a binary
 * record with a fixed field order shared by read and write. readLoop and writeLoop move a
 * short-count-prefixed list of records. ShallowCopy clones the fields with MemberwiseClone, while
 * DeepCopy rebuilds the record by writing it to a MemoryStream and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{

[Serializable]
public class PZoneShake: BaseProto
{
    public ulong roleId;
    public string name;
    public byte job;
    public ushort lvl;
    public byte vip;
    public ulong fightPoint;

    public PZoneShake()
    {
	    name = string.Empty;    
    }

    /// <summary>
    /// Widths must match write exactly: ulong, string, byte, ushort, byte, ulong.
    /// </summary>
    public void read(MemoryStream msdata)
    {
        roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
		fightPoint = proto_util.readULong(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		proto_util.writeULong(msdata, roleId);
        proto_util.writeString(msdata, name);
		proto_util.writeUByte(msdata, job);
		proto_util.writeUShort(msdata, lvl);
		proto_util.writeUByte(msdata, vip);
		proto_util.writeULong(msdata, fightPoint);
	}
	
	public static void readLoop(MemoryStream msdata, List<PZoneShake> p)
	{
        // A negative count makes the loop run zero times.
        int cnt = proto_util.readShort(msdata);
        for (int i = 0; i < cnt; ++i)
        {
            PZoneShake n = new PZoneShake();
            n.read(msdata);
            p.Add(n);
        }
	}
	
	public static void writeLoop(MemoryStream msdata, List<PZoneShake> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
        foreach (PZoneShake d in p)
        {
            d.write(msdata);
        }
	}
    public PZoneShake ShallowCopy()
    {
        return (PZoneShake)this.MemberwiseClone();
    }

    /// <summary>
    /// ms1 is rewound to 0 before reading, since write leaves the position at the end.
    /// </summary>
    public PZoneShake DeepCopy()
    {
        MemoryStream ms1 = new MemoryStream();
        this.write(ms1);
        ms1.Position = 0;
        PZoneShake copy = new PZoneShake();
        copy.read(ms1);
        return copy;
    }

}

}
