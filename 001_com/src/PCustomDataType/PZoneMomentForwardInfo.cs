/*
 * Describes one forwarded moment as a binary record that proto_util reads and writes field by
 * field. read and write must keep the same field order and widths, or every later field in the
 * stream shifts. readLoop and writeLoop handle a list prefixed by a 16-bit count. DeepCopy makes
 * an independent copy by writing this object to a stream and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{

[Serializable]
public class PZoneMomentForwardInfo: BaseProto
{
    public uint id;
    public ulong roleId;
    public string name;
    public byte sex;
    public byte job;
    public ushort servId;
    public string customIcon;
    public uint birthday;
    public string content;
    public uint time;
    public List<string> pictures;

    /// <summary>
    /// Strings and the picture list start non-null, so a fresh object can be written right away and
    /// read has a list to fill.
    /// </summary>
    public PZoneMomentForwardInfo()
    {
	    name = string.Empty;    
	    customIcon = string.Empty;    
	    content = string.Empty;    
	    pictures = new List<string>();    
    }

    public void read(MemoryStream msdata)
    {
        id = proto_util.readUInt(msdata);
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		sex = proto_util.readUByte(msdata);
		job = proto_util.readUByte(msdata);
		servId = proto_util.readUShort(msdata);
		customIcon = proto_util.readString(msdata);
		birthday = proto_util.readUInt(msdata);
		content = proto_util.readString(msdata);
		time = proto_util.readUInt(msdata);
		// The existing list is passed to be filled, not replaced.
		proto_util.readLoopString(msdata, pictures);
	}
	
	public void write(MemoryStream msdata)
	{
		proto_util.writeUInt(msdata, id);
		proto_util.writeULong(msdata, roleId);
        proto_util.writeString(msdata, name);
		proto_util.writeUByte(msdata, sex);
		proto_util.writeUByte(msdata, job);
		proto_util.writeUShort(msdata, servId);
        proto_util.writeString(msdata, customIcon);
		proto_util.writeUInt(msdata, birthday);
        proto_util.writeString(msdata, content);
		proto_util.writeUInt(msdata, time);
		proto_util.writeLoopString(msdata, pictures);
	}
	
	public static void readLoop(MemoryStream msdata, List<PZoneMomentForwardInfo> p)
	{
        // A negative count makes the loop run zero times.
        int cnt = proto_util.readShort(msdata);
        for (int i = 0; i < cnt; ++i)
        {
            PZoneMomentForwardInfo n = new PZoneMomentForwardInfo();
            n.read(msdata);
            p.Add(n);
        }
	}
	
	public static void writeLoop(MemoryStream msdata, List<PZoneMomentForwardInfo> p)
	{
		// The count is cast to short, so only lists of up to 32767 entries round-trip; 32768 is
		// written as -32768 and readLoop reads none back.
		proto_util.writeShort(msdata, (short)p.Count);
        foreach (PZoneMomentForwardInfo d in p)
        {
            d.write(msdata);
        }
	}
    /// <summary>
    /// The copy shares the same pictures list, so changing one object's list changes the other's.
    /// </summary>
    public PZoneMomentForwardInfo ShallowCopy()
    {
        return (PZoneMomentForwardInfo)this.MemberwiseClone();
    }

    /// <summary>
    /// The copy's own constructor makes a new pictures list, so it shares no list with this object.
    /// </summary>
    public PZoneMomentForwardInfo DeepCopy()
    {
        MemoryStream ms1 = new MemoryStream();
        this.write(ms1);
        ms1.Position = 0;
        PZoneMomentForwardInfo copy = new PZoneMomentForwardInfo();
        copy.read(ms1);
        return copy;
    }

}

}
