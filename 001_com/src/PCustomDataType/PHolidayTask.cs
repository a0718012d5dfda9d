/*
 * Models one holiday task with id, time and point values plus two nested lists, one of
 * PHolidayTaskReward entries and one of PKeyValue entries. read and write handle the scalars
 * first, then delegate each list to its own type's loop helpers, so every nested list carries its
 * own count prefix.
 */
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PHolidayTask : BaseProto
	{
		public PHolidayTask()
		{
			// Both lists are created here because read fills them and write iterates them without
			// null checks.
			this.list = new List<PHolidayTaskReward>();
			this.taskList = new List<PKeyValue>();
		}

		public uint id;

		public uint time;

		public uint point;

		public List<PHolidayTaskReward> list;

		public List<PKeyValue> taskList;

		/// <summary>
		/// The nested readLoop calls append, so reading twice into one instance leaves both sets of
		/// entries in each list.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
			this.time = proto_util.readUInt(msdata);
			this.point = proto_util.readUInt(msdata);
			PHolidayTaskReward.readLoop(msdata, this.list);
			PKeyValue.readLoop(msdata, this.taskList);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, this.id);
			proto_util.writeUInt(msdata, this.time);
			proto_util.writeUInt(msdata, this.point);
			PHolidayTaskReward.writeLoop(msdata, this.list);
			PKeyValue.writeLoop(msdata, this.taskList);
		}

		public static void readLoop(MemoryStream msdata, List<PHolidayTask> p)
		{
			int num = (int)proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PHolidayTask pHolidayTask = new PHolidayTask();
				pHolidayTask.read(msdata);
				p.Add(pHolidayTask);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PHolidayTask> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PHolidayTask current in p)
			{
				current.write(msdata);
			}
		}

		/// <summary>
		/// The copy shares both list objects with the original, so adding to a list through either
		/// one shows up in the other; DeepCopy avoids this.
		/// </summary>
		public PHolidayTask ShallowCopy()
		{
			return (PHolidayTask)base.MemberwiseClone();
		}

		public PHolidayTask DeepCopy()
		{
			MemoryStream memoryStream = new MemoryStream();
			this.write(memoryStream);
			memoryStream.Position = 0L;
			PHolidayTask pHolidayTask = new PHolidayTask();
			pHolidayTask.read(memoryStream);
			return pHolidayTask;
		}
	}
}
