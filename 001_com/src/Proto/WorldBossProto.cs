/*
 * Six decoders for world boss messages. Each pairs a fixed number from getCode with a constructor
 * and a read that copies values off a MemoryStream into public fields, in stream order.
 * Reference-typed fields (one string and two lists) get non-null values in the constructor before
 * any XLua constructor bridge runs. When a static DelegateBridge is set for a member, the call is
 * redirected to it and the built-in code is skipped.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
	public class WorldBossActivityInfoMsg_22_1 : BaseProto
	{
		public uint countdownTime;
		public byte bossState;
		public ushort guwuTimes;
		public ushort restTimes;
		public uint bossHp;
		public uint guwuCost;
		public string activityTime;
		public WorldBossActivityInfoMsg_22_1()
		{
			// activityTime starts as an empty string so it is non-null before read; read later
			// replaces it with the decoded string.
			activityTime= string.Empty;
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			// 5633 is the fallback; a set bridge decides the number instead.
			return 5633;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// Seven values are read in this exact order. activityTime comes last, so the string is
			// decoded only after all the numeric fields.
			countdownTime = proto_util.readUInt(msdata);
			bossState = proto_util.readUByte(msdata);
			guwuTimes = proto_util.readUShort(msdata);
			restTimes = proto_util.readUShort(msdata);
			bossHp = proto_util.readUInt(msdata);
			guwuCost = proto_util.readUInt(msdata);
			activityTime = proto_util.readString(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class WorldBossBroadcastRankMsg_22_2 : BaseProto
	{
		public ushort myRank;
		public ulong myTotalDamge;
		public uint myReward;
		public List<PCustomDataType.PDamageRankRole> rankList;
		public WorldBossBroadcastRankMsg_22_2()
		{
			rankList= new List<PCustomDataType.PDamageRankRole>();
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		/// <summary>
		/// Static, so the number can be queried without building an instance.
		/// </summary>
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5634;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			myRank = proto_util.readUShort(msdata);
			// myTotalDamge uses the ulong reader, wider than the fields around it. Reading it at
			// another width would shift myReward and the whole list.
			myTotalDamge = proto_util.readULong(msdata);
			myReward = proto_util.readUInt(msdata);
			// The list is read last, and readLoop starts at the position left after myReward.
			PCustomDataType.PDamageRankRole.readLoop(msdata,rankList);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class WorldBossEndTypeMsg_22_6 : BaseProto
	{
		public byte type;
		public WorldBossEndTypeMsg_22_6()
		{
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5638;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// The whole body is one byte, so type holds a value from 0 to 255.
			type = proto_util.readUByte(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class WorldBossGuwuMsg_22_4 : BaseProto
	{
		public ushort code;
		public ushort count;
		public WorldBossGuwuMsg_22_4()
		{
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5636;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
			// Both fields are ushort, so count tops out at 65535.
			count = proto_util.readUShort(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class WorldBossRewardMsg_22_5 : BaseProto
	{
		public bool isQuit;
		public ushort myRank;
		public ulong myTotalDamge;
		public uint expReward;
		public WorldBossRewardMsg_22_5()
		{
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5637;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// isQuit is read first, ahead of the numbers. myRank and myTotalDamge then follow in
			// the same order as in WorldBossBroadcastRankMsg_22_2, but no list comes after them.
			isQuit = proto_util.readBool(msdata);
			myRank = proto_util.readUShort(msdata);
			myTotalDamge = proto_util.readULong(msdata);
			expReward = proto_util.readUInt(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class WorldBossTopRankMsg_22_3 : BaseProto
	{
		public ushort myRank;
		public ulong myTotalDamge;
		public List<PCustomDataType.PDamageRankRole> rankList;
		public WorldBossTopRankMsg_22_3()
		{
			// rankList is created before the bridge call, as in the other list messages here.
			rankList= new List<PCustomDataType.PDamageRankRole>();
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5635;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// Same leading pair as the broadcast message, myRank then myTotalDamge, but no
			// myReward sits between them and the list.
			myRank = proto_util.readUShort(msdata);
			myTotalDamge = proto_util.readULong(msdata);
			PCustomDataType.PDamageRankRole.readLoop(msdata,rankList);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
}
