/*
 * Holds a role's id, name and server id as a binary record read and written in that fixed order
 * through proto_util. readLoop and writeLoop handle a list prefixed by a 16-bit count. DeepCopy
 * round-trips the record through a MemoryStream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{

[Serializable]
public class PZoneMomentRole: BaseProto
{
    public ulong id;
    public string name;
    public ushort servId;

    /// <summary>
    /// name starts empty so an unfilled object can still be written.
    /// </summary>
    public PZoneMomentRole()
    {
	    name = string.Empty;    
    }

    public void read(MemoryStream msdata)
    {
        id = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		servId = proto_util.readUShort(msdata);
	}
	
	public void write(MemoryStream msdata)
	{
		proto_util.writeULong(msdata, id);
        proto_util.writeString(msdata, name);
		proto_util.writeUShort(msdata, servId);
	}
	
	public static void readLoop(MemoryStream msdata, List<PZoneMomentRole> p)
	{
        int cnt = proto_util.readShort(msdata);
        for (int i = 0; i < cnt; ++i)
        {
            PZoneMomentRole n = new PZoneMomentRole();
            n.read(msdata);
            p.Add(n);
        }
	}
	
	public static void writeLoop(MemoryStream msdata, List<PZoneMomentRole> p)
	{
		// Lists longer than 32767 do not fit the short count and would read back wrongly.
		proto_util.writeShort(msdata, (short)p.Count);
        foreach (PZoneMomentRole d in p)
        {
            d.write(msdata);
        }
	}
    public PZoneMomentRole ShallowCopy()
    {
        return (PZoneMomentRole)this.MemberwiseClone();
    }

    /// <summary>
    /// Write, rewind to position 0, then read. Without the rewind, read would start at the end of
    /// the stream.
    /// </summary>
    public PZoneMomentRole DeepCopy()
    {
        MemoryStream ms1 = new MemoryStream();
        this.write(ms1);
        ms1.Position = 0;
        PZoneMomentRole copy = new PZoneMomentRole();
        copy.read(ms1);
        return copy;
    }

}

}
