/*
 * Message classes here decode server data from a MemoryStream into public fields, one class per
 * message id. Each class has a static getCode that returns its fixed id, and an instance read that
 * pulls values through proto_util helpers in declared order. List fields are filled by the element
 * type's static readLoop. Every constructor, getCode and read first reads its own static XLua
 * DelegateBridge. When that bridge is non-null, getCode and read return its result without running
 * their own bodies, and constructors call it after their field setup. read consumes values from
 * the stream's current position, so the order of reads is the order of the data.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Decodes one ushort, code, from the stream.
	/// </summary>
	public class ChainStartMsg_91_16 : BaseProto
	{
		/// <summary>
		/// Zero after construction; read overwrites it with the next ushort from the stream.
		/// </summary>
		public ushort code;
		/// <summary>
		/// Static hook for the constructor. When it is null, only the C# body runs; when it is
		/// non-null, the bridge is also called with the new instance.
		/// </summary>
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		/// <summary>
		/// Field initializers run first, then the hotfix bridge if one is set; with no bridge the
		/// instance keeps its default values.
		/// </summary>
		public ChainStartMsg_91_16()
		{
			// The static field is read once into a local, so the null test and the call use the
			// same bridge even if the field is reassigned between them.
			XLua.DelegateBridge tmp = Proto.ChainStartMsg_91_16._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		/// <summary>
		/// Hook that, when non-null, supplies the message id in place of the literal below.
		/// </summary>
		private static XLua.DelegateBridge __Hotfix0_getCode;

		/// <summary>
		/// Static, so the id is available without an instance. The literal 23312 equals 91 × 256 +
		/// 16, the two numbers in the class name.
		/// </summary>
		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.ChainStartMsg_91_16.__Hotfix0_getCode;
			if (tmp != null)
			{
				// When a bridge is set, its result is returned in place of the literal.
				return tmp.__Gen_Delegate_Imp18();
			}
			return ((int)(23312));
		}
		/// <summary>
		/// Hook that, when non-null, replaces the whole decoding step of read.
		/// </summary>
		private static XLua.DelegateBridge __Hotfix0_read;

		/// <summary>
		/// Consumes values from the stream's current position, so the stream must sit at this
		/// message's first field; nothing here checks how much data remains.
		/// </summary>
		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.ChainStartMsg_91_16.__Hotfix0_read;
			if (tmp != null)
			{
				// The bridge receives both the instance and the stream, so it can fill the fields
				// itself.
				tmp.__Gen_Delegate_Imp29(this,msdata);
				// The early return skips the C# decoding, so code keeps whatever the bridge left
				// in it.
				return;
			}
			// Exactly one readUShort call is made; any data after it stays unread in the stream.
			code = proto_util.readUShort(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Carries a single uint count, num. It declares no base class, so it cannot be passed where a
	/// BaseProto is required.
	/// </summary>
	public class ChainSilverCoinInfoMsg_91_2
	{
		public uint num;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public ChainSilverCoinInfoMsg_91_2()
		{
			XLua.DelegateBridge tmp = Proto.ChainSilverCoinInfoMsg_91_2._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.ChainSilverCoinInfoMsg_91_2.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23298 is 91 × 256 + 2.
			return ((int)(23298));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.ChainSilverCoinInfoMsg_91_2.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// A single readUInt call fills num.
			num = proto_util.readUInt(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a round number, a role id, a name and a silver amount, read in that order.
	/// </summary>
	public class ChainWaitPacketMsg_91_9 : BaseProto
	{
		public ushort round;
		public ulong roleId;
		public string name;
		public uint silver;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public ChainWaitPacketMsg_91_9()
		{
			// name starts as an empty string rather than null, so code that reads it before read,
			// including a hotfix constructor, sees a usable string.
			name = string.Empty;
			XLua.DelegateBridge tmp = Proto.ChainWaitPacketMsg_91_9._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.ChainWaitPacketMsg_91_9.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23305 is 91 × 256 + 9.
			return ((int)(23305));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.ChainWaitPacketMsg_91_9.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// The order ushort, ulong, string, uint is the data layout; swapping any two reads
			// would misalign every later field.
			round = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			// However much data readString consumes decides where the silver value starts.
			name = proto_util.readString(msdata);
			silver = proto_util.readUInt(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes only a ushort code from the stream.
	/// </summary>
	public class ChainSendRedPacketMsg_91_8 : BaseProto
	{
		public ushort code;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public ChainSendRedPacketMsg_91_8()
		{
			XLua.DelegateBridge tmp = Proto.ChainSendRedPacketMsg_91_8._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.ChainSendRedPacketMsg_91_8.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23304 is 91 × 256 + 8.
			return ((int)(23304));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.ChainSendRedPacketMsg_91_8.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a code, the roleId it concerns and a one-byte state.
	/// </summary>
	public class ChainUpdateStateMsg_91_6 : BaseProto
	{
		public ushort code;
		public ulong roleId;
		public byte state;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public ChainUpdateStateMsg_91_6()
		{
			XLua.DelegateBridge tmp = Proto.ChainUpdateStateMsg_91_6._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.ChainUpdateStateMsg_91_6.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23302 is 91 × 256 + 6.
			return ((int)(23302));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.ChainUpdateStateMsg_91_6.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			// state is stored in a byte, so it ranges from 0 to 255.
			state = proto_util.readUByte(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes one uint, num, into a BaseProto subclass.
	/// </summary>
	public class ChainSilverInfoMsg_91_2 : BaseProto
	{
		public uint num;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public ChainSilverInfoMsg_91_2()
		{
			XLua.DelegateBridge tmp = Proto.ChainSilverInfoMsg_91_2._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.ChainSilverInfoMsg_91_2.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23298 is 91 × 256 + 2.
			return ((int)(23298));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.ChainSilverInfoMsg_91_2.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			num = proto_util.readUInt(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a ushort code followed by a uint silver amount; declares no base class.
	/// </summary>
	public class ChainPacketMsg_91_12
	{
		public ushort code;
		public uint silver;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public ChainPacketMsg_91_12()
		{
			XLua.DelegateBridge tmp = Proto.ChainPacketMsg_91_12._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.ChainPacketMsg_91_12.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23308 is 91 × 256 + 12.
			return ((int)(23308));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.ChainPacketMsg_91_12.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// code comes before silver in the data, matching the field declarations.
			code = proto_util.readUShort(msdata);
			silver = proto_util.readUInt(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a code, a role id named rid, and a name.
	/// </summary>
	public class ChainQuitMsg_91_12 : BaseProto
	{
		public ushort code;
		public ulong rid;
		public string name;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public ChainQuitMsg_91_12()
		{
			// name is set to string.Empty before the hotfix bridge runs, so the bridge never
			// receives an instance with a null name.
			name = string.Empty;
			XLua.DelegateBridge tmp = Proto.ChainQuitMsg_91_12._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.ChainQuitMsg_91_12.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23308 is 91 × 256 + 12.
			return ((int)(23308));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.ChainQuitMsg_91_12.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
			rid = proto_util.readULong(msdata);
			// The name is the last value read, so any data after it is left in the stream.
			name = proto_util.readString(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes one round's outcome: fixed fields for round, sender, count, total and best id, then
	/// a variable-length list of PChainPlayer entries.
	/// </summary>
	public class ChainRoundResultMsg_91_13 : BaseProto
	{
	    /// <summary>
	    /// 第几轮；
	    /// </summary>
		public ushort round;
	    /// <summary>
	    /// 发红包的roleid
	    /// </summary>
		public ulong sendId;
	    /// <summary>
	    /// 发红包的name
	    /// </summary>
		public string sendName;
	    /// <summary>
	    /// 红包数量
	    /// </summary>
		public byte num;
	    /// <summary>
	    /// 红包总金额
	    /// </summary>
		public uint totalAmount;
	    /// <summary>
	    /// 手气最佳的roleId
	    /// </summary>
		public ulong bestId;
	    /// <summary>
	    /// 抢到红包的列表
	    /// </summary>
		public List<PCustomDataType.PChainPlayer> list;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public ChainRoundResultMsg_91_13()
		{
			// Both sendName and list are created before the hotfix runs, so read can hand list
			// straight to readLoop without a null check.
			sendName = string.Empty;
			list = new List<PCustomDataType.PChainPlayer>();
			XLua.DelegateBridge tmp = Proto.ChainRoundResultMsg_91_13._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.ChainRoundResultMsg_91_13.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23309 is 91 × 256 + 13.
			return ((int)(23309));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.ChainRoundResultMsg_91_13.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// The fixed fields come first, and the list is decoded last by readLoop, starting
			// right after bestId.
			round = proto_util.readUShort(msdata);
			sendId = proto_util.readULong(msdata);
			sendName = proto_util.readString(msdata);
			num = proto_util.readUByte(msdata);
			totalAmount = proto_util.readUInt(msdata);
			bestId = proto_util.readULong(msdata);
			// readLoop receives the stream and the list created in the constructor; calling read
			// twice on one instance passes that same list again.
			PCustomDataType.PChainPlayer.readLoop(msdata, list);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a player's statistics: round, counts of best luck and of own sends, then silver
	/// gained and lost.
	/// </summary>
	public class ChainStaticMsg_91_14 : BaseProto
	{
		public ushort round;
	    /// <summary>
	    /// 手气最佳的次数
	    /// </summary>
		public ushort bestLuck;
	    /// <summary>
	    /// 自己发红包的次数
	    /// </summary>
		public ushort sendTimes;
	    /// <summary>
	    /// 从别人那获得的银币数量
	    /// </summary>
		public uint gotSilver;
	    /// <summary>
	    /// 失掉的银币的数量
	    /// </summary>
		public uint lostSilver;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public ChainStaticMsg_91_14()
		{
			XLua.DelegateBridge tmp = Proto.ChainStaticMsg_91_14._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.ChainStaticMsg_91_14.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23310 is 91 × 256 + 14.
			return ((int)(23310));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.ChainStaticMsg_91_14.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// Three ushort reads come before two uint reads, in the order the fields are declared.
			round = proto_util.readUShort(msdata);
			bestLuck = proto_util.readUShort(msdata);
			sendTimes = proto_util.readUShort(msdata);
			gotSilver = proto_util.readUInt(msdata);
			lostSilver = proto_util.readUInt(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a single uint, silver.
	/// </summary>
	public class ChainSilverLackMsg_91_17 : BaseProto
	{
	    /// <summary>
	    /// 缺少的银币数量
	    /// </summary>
		public uint silver;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public ChainSilverLackMsg_91_17()
		{
			XLua.DelegateBridge tmp = Proto.ChainSilverLackMsg_91_17._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.ChainSilverLackMsg_91_17.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23313 is 91 × 256 + 17.
			return ((int)(23313));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.ChainSilverLackMsg_91_17.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			silver = proto_util.readUInt(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes only a list of PChainRoom entries.
	/// </summary>
	public class ChainRoomListMsg_91_3 : BaseProto
	{
		public List<PCustomDataType.PChainRoom> list;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public ChainRoomListMsg_91_3()
		{
			// The list exists from construction, so list is never null, even before read runs.
			list = new List<PCustomDataType.PChainRoom>();
			XLua.DelegateBridge tmp = Proto.ChainRoomListMsg_91_3._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.ChainRoomListMsg_91_3.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23299 is 91 × 256 + 3.
			return ((int)(23299));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.ChainRoomListMsg_91_3.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// All decoding is passed to PChainRoom.readLoop with this instance's list.
			PCustomDataType.PChainRoom.readLoop(msdata, list);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a list of PCrossBoss entries.
	/// </summary>
	public class CrossBossInfoMsg_92_1 : BaseProto
	{
		public List<PCustomDataType.PCrossBoss> list;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public CrossBossInfoMsg_92_1()
		{
			list = new List<PCustomDataType.PCrossBoss>();
			XLua.DelegateBridge tmp = Proto.CrossBossInfoMsg_92_1._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.CrossBossInfoMsg_92_1.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23553 is 92 × 256 + 1.
			return ((int)(23553));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.CrossBossInfoMsg_92_1.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			PCustomDataType.PCrossBoss.readLoop(msdata, list);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a state byte, a round byte and a uint countdown.
	/// </summary>
	public class BallStateMsg_94_1 : BaseProto
	{
	    /// <summary>
	    /// 状态
	    /// </summary>
		public byte state;
		public byte round;
		public uint countdown;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public BallStateMsg_94_1()
		{
			XLua.DelegateBridge tmp = Proto.BallStateMsg_94_1._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.BallStateMsg_94_1.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 24065 is 94 × 256 + 1.
			return ((int)(24065));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.BallStateMsg_94_1.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// Two single-byte reads come before the uint, so their order fixes where countdown
			// starts.
			state = proto_util.readUByte(msdata);
			round = proto_util.readUByte(msdata);
			countdown = proto_util.readUInt(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a round byte, a bool flag and a list of PKeyValue pairs.
	/// </summary>
	public class BallBestImageMsg_94_2 : BaseProto
	{
		public byte round;
	    /// <summary>
	    /// 是否最佳
	    /// </summary>
		public bool isBest;
		public List<PCustomDataType.PKeyValue> list;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public BallBestImageMsg_94_2()
		{
			list = new List<PCustomDataType.PKeyValue>();
			XLua.DelegateBridge tmp = Proto.BallBestImageMsg_94_2._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.BallBestImageMsg_94_2.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 24066 is 94 × 256 + 2.
			return ((int)(24066));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.BallBestImageMsg_94_2.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			round = proto_util.readUByte(msdata);
			// readBool sits between the round byte and the list, so the list data begins right
			// after the flag.
			isBest = proto_util.readBool(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, list);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes two bytes, useTimes then totalTimes.
	/// </summary>
	public class BallFireworksInfoMsg_94_3 : BaseProto
	{
	    /// <summary>
	    /// 使用了几次
	    /// </summary>
		public byte useTimes;
	    /// <summary>
	    /// 总共能用几次
	    /// </summary>
		public byte totalTimes;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public BallFireworksInfoMsg_94_3()
		{
			XLua.DelegateBridge tmp = Proto.BallFireworksInfoMsg_94_3._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.BallFireworksInfoMsg_94_3.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 24067 is 94 × 256 + 3.
			return ((int)(24067));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.BallFireworksInfoMsg_94_3.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// Both counts are bytes, so each is limited to 0 through 255.
			useTimes = proto_util.readUByte(msdata);
			totalTimes = proto_util.readUByte(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes an x and a y value as two ushorts.
	/// </summary>
	public class BallFireworksEffectMsg_94_5 : BaseProto
	{
		public ushort x;
		public ushort y;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public BallFireworksEffectMsg_94_5()
		{
			XLua.DelegateBridge tmp = Proto.BallFireworksEffectMsg_94_5._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.BallFireworksEffectMsg_94_5.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 24069 is 94 × 256 + 5.
			return ((int)(24069));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.BallFireworksEffectMsg_94_5.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// x is read before y.
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a single ushort code.
	/// </summary>
	public class BallUseFireworksMsg_94_4 : BaseProto
	{
		public ushort code;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public BallUseFireworksMsg_94_4()
		{
			XLua.DelegateBridge tmp = Proto.BallUseFireworksMsg_94_4._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.BallUseFireworksMsg_94_4.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 24068 is 94 × 256 + 4.
			return ((int)(24068));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.BallUseFireworksMsg_94_4.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes one byte, time.
	/// </summary>
	public class BallRoundBeginCountdownMsg_94_6 : BaseProto
	{
		public byte time;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public BallRoundBeginCountdownMsg_94_6()
		{
			XLua.DelegateBridge tmp = Proto.BallRoundBeginCountdownMsg_94_6._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.BallRoundBeginCountdownMsg_94_6.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 24070 is 94 × 256 + 6.
			return ((int)(24070));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.BallRoundBeginCountdownMsg_94_6.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// time is a byte, so values above 255 cannot be carried.
			time = proto_util.readUByte(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes two byte counters, tenTimes and maxTenTimes.
	/// </summary>
	public class MultiDuelInfoMsg_93_1 : BaseProto
	{
	    /// <summary>
	    /// 购买了多少次
	    /// </summary>
		public byte tenTimes;
	    /// <summary>
	    /// 最大次数
	    /// </summary>
		public byte maxTenTimes;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public MultiDuelInfoMsg_93_1()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelInfoMsg_93_1._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelInfoMsg_93_1.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23809 is 93 × 256 + 1.
			return ((int)(23809));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelInfoMsg_93_1.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// tenTimes is read before maxTenTimes.
			tenTimes = proto_util.readUByte(msdata);
			maxTenTimes = proto_util.readUByte(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a single uint, num.
	/// </summary>
	public class MultiDuelCrossCoinMsg_93_2 : BaseProto
	{
	    /// <summary>
	    /// 个数
	    /// </summary>
		public uint num;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public MultiDuelCrossCoinMsg_93_2()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelCrossCoinMsg_93_2._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelCrossCoinMsg_93_2.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23810 is 93 × 256 + 2.
			return ((int)(23810));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelCrossCoinMsg_93_2.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			num = proto_util.readUInt(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a state byte followed by a uint countdown.
	/// </summary>
	public class MultiDuelStateMsg_93_3 : BaseProto
	{
	    /// <summary>
	    /// 状态
	    /// </summary>
		public byte state;
	    /// <summary>
	    /// 倒计时
	    /// </summary>
		public uint countdown;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public MultiDuelStateMsg_93_3()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelStateMsg_93_3._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelStateMsg_93_3.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23811 is 93 × 256 + 3.
			return ((int)(23811));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelStateMsg_93_3.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			state = proto_util.readUByte(msdata);
			countdown = proto_util.readUInt(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a ushort code and a byte type; declares no base class.
	/// </summary>
	public class MultiDuelMatchMsg_93_4
	{
		public ushort code;
		public byte type;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public MultiDuelMatchMsg_93_4()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelMatchMsg_93_4._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelMatchMsg_93_4.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23812 is 93 × 256 + 4.
			return ((int)(23812));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelMatchMsg_93_4.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// code is read before type.
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a single ushort code; declares no base class.
	/// </summary>
	public class MultiDuelCancelMatchMsg_93_5
	{
		public ushort code;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public MultiDuelCancelMatchMsg_93_5()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelCancelMatchMsg_93_5._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelCancelMatchMsg_93_5.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23813 is 93 × 256 + 5.
			return ((int)(23813));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelCancelMatchMsg_93_5.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes two lists of PMdMatchPlayer entries, left then right.
	/// </summary>
	public class MultiDuelMatchResultMsg_93_6 : BaseProto
	{
		public List<PCustomDataType.PMdMatchPlayer> left;
		public List<PCustomDataType.PMdMatchPlayer> right;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public MultiDuelMatchResultMsg_93_6()
		{
			// Both lists are allocated here, so read can pass them to readLoop directly and a
			// hotfix constructor sees non-null lists.
			left = new List<PCustomDataType.PMdMatchPlayer>();
			right = new List<PCustomDataType.PMdMatchPlayer>();
			XLua.DelegateBridge tmp = Proto.MultiDuelMatchResultMsg_93_6._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelMatchResultMsg_93_6.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23814 is 93 × 256 + 6.
			return ((int)(23814));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelMatchResultMsg_93_6.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// left is decoded in full before right starts, so the two readLoop calls must stay in
			// this order.
			PCustomDataType.PMdMatchPlayer.readLoop(msdata, left);
			PCustomDataType.PMdMatchPlayer.readLoop(msdata, right);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a single uint, time.
	/// </summary>
	public class MultiDuelStartFightMsg_93_7 : BaseProto
	{
	    /// <summary>
	    /// 倒计时
	    /// </summary>
		public uint time;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public MultiDuelStartFightMsg_93_7()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelStartFightMsg_93_7._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelStartFightMsg_93_7.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23815 is 93 × 256 + 7.
			return ((int)(23815));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelStartFightMsg_93_7.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			time = proto_util.readUInt(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a result byte, then two lists of PMdResult entries, up then down.
	/// </summary>
	public class MultiDuelBattleResultMsg_93_8 : BaseProto
	{
		public byte result;
		public List<PCustomDataType.PMdResult> up;
		public List<PCustomDataType.PMdResult> down;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public MultiDuelBattleResultMsg_93_8()
		{
			// up and down are both allocated before the hotfix bridge runs, so neither is null
			// when read reaches its readLoop calls.
			up = new List<PCustomDataType.PMdResult>();
			down = new List<PCustomDataType.PMdResult>();
			XLua.DelegateBridge tmp = Proto.MultiDuelBattleResultMsg_93_8._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelBattleResultMsg_93_8.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23816 is 93 × 256 + 8.
			return ((int)(23816));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelBattleResultMsg_93_8.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// result comes before both lists, and up is decoded before down.
			result = proto_util.readUByte(msdata);
			PCustomDataType.PMdResult.readLoop(msdata, up);
			PCustomDataType.PMdResult.readLoop(msdata, down);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes match statistics: four ushort counters and a uint reward.
	/// </summary>
	public class MultiDuelStatResultMsg_93_9 : BaseProto
	{
	    /// <summary>
	    /// 总次数
	    /// </summary>
		public ushort totalTimes;
	    /// <summary>
	    /// 胜利次数
	    /// </summary>
		public ushort winTimes;
	    /// <summary>
	    /// 击杀次数
	    /// </summary>
		public ushort killTimes;
	    /// <summary>
	    /// 死亡次数
	    /// </summary>
		public ushort dieTimes;
	    /// <summary>
	    /// 奖励
	    /// </summary>
		public uint reward;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public MultiDuelStatResultMsg_93_9()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelStatResultMsg_93_9._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelStatResultMsg_93_9.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 23817 is 93 × 256 + 9.
			return ((int)(23817));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.MultiDuelStatResultMsg_93_9.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// Reads go total, win, kill, die, then reward, which is the layout of the data.
			totalTimes = proto_util.readUShort(msdata);
			winTimes = proto_util.readUShort(msdata);
			killTimes = proto_util.readUShort(msdata);
			dieTimes = proto_util.readUShort(msdata);
			reward = proto_util.readUInt(msdata);
		}
	}
}

namespace Proto
{
	/// <summary>
	/// Decodes a code, a type byte and a uint hurt value, in that order.
	/// </summary>
	public class GuildSlayAttackMsg_98_7 : BaseProto
	{
		public ushort code;
		public byte type;
	    /// <summary>
	    /// 伤害
	    /// </summary>
		public uint hurt;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		public GuildSlayAttackMsg_98_7()
		{
			XLua.DelegateBridge tmp = Proto.GuildSlayAttackMsg_98_7._c__Hotfix0_ctor;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp16(this);
			}
		}
		private static XLua.DelegateBridge __Hotfix0_getCode;

		public static int getCode()
		{
			XLua.DelegateBridge tmp = Proto.GuildSlayAttackMsg_98_7.__Hotfix0_getCode;
			if (tmp != null)
			{
				return tmp.__Gen_Delegate_Imp18();
			}
			// 25095 is 98 × 256 + 7.
			return ((int)(25095));
		}
		private static XLua.DelegateBridge __Hotfix0_read;

		public void read(System.IO.MemoryStream msdata)
		{
			XLua.DelegateBridge tmp = Proto.GuildSlayAttackMsg_98_7.__Hotfix0_read;
			if (tmp != null)
			{
				tmp.__Gen_Delegate_Imp29(this,msdata);
				return;
			}
			// code is read first, then the single-byte type, then hurt.
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			hurt = proto_util.readUInt(msdata);
		}
	}
}
