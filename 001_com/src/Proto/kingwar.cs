/*
 * Decodes challenge-god and king-war messages from a MemoryStream, one class per message. Each
 * class pairs a static getCode with a read method that assigns public fields through proto_util in
 * stream order and puts list readers last. Every getCode equals the first number in the class name
 * times 256 plus the second (16385 = 64 × 256 + 1; 16657 = 65 × 256 + 17). Constructors create
 * every list, and the one string, so these fields are empty rather than null before read runs or
 * when decoding returns early.
 */
using System.IO;
namespace Proto
{
    using System.Collections.Generic;

    public class ChallengeGodBuyCountMsg_64_3 : BaseProto
	{
		public ushort code;
		public byte countMax;
		public ChallengeGodBuyCountMsg_64_3()
		{
		}
		public static int getCode()
		{
			// 64 × 256 + 3 = 16384 + 3 = 16387.
			return 16387;
		}
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.countMax = proto_util.readUByte(msdata);
		}
	}
	public class ChallengeGodInfoMsg_64_1 : BaseProto
	{
		public ushort code;
		public byte layer;
		public byte curLayer;
		public byte count;
		public byte countMax;
		public ushort buffAdd;
		public ushort passNum;
		public System.Collections.Generic.List<PCustomDataType.PChallengeGodRole> defendRole;
		public System.Collections.Generic.List<PCustomDataType.PFirstKiller> firstKiller;
		public ChallengeGodInfoMsg_64_1()
		{
            // Both lists exist before read, so they are still valid, empty lists if the checksum
            // check below makes read return without decoding.
            this.defendRole = new System.Collections.Generic.List<PCustomDataType.PChallengeGodRole>();
            this.firstKiller = new System.Collections.Generic.List<PCustomDataType.PFirstKiller>();
        }
		public static int getCode()
		{
			return 16385;
		}
		public void read(MemoryStream msdata)
		{
			// This message validates the stream before reading any field. On failure read returns
			// at once, so code, the byte counters and both lists keep whatever they held, which is
			// zero and empty for a fresh instance.
			if (!proto_util.IsChecksumValid(msdata))
			{
				return;
			}
			this.code = proto_util.readUShort(msdata);
			// After code come four single bytes (layer, curLayer, count, countMax) and then two
			// ushorts; each read moves the position, so the order here must match the stream
			// exactly.
			this.layer = proto_util.readUByte(msdata);
			this.curLayer = proto_util.readUByte(msdata);
			this.count = proto_util.readUByte(msdata);
			this.countMax = proto_util.readUByte(msdata);
			this.buffAdd = proto_util.readUShort(msdata);
			this.passNum = proto_util.readUShort(msdata);
			// The two list readers run back to back, so defendRole must consume exactly its own
			// entries for firstKiller to start at the right position.
			PCustomDataType.PChallengeGodRole.readLoop(msdata, this.defendRole);
			PCustomDataType.PFirstKiller.readLoop(msdata, this.firstKiller);
		}
	}
	public class ChallengeGodResultMsg_64_2 : BaseProto
	{
		public byte result;
		public System.Collections.Generic.List<PCustomDataType.PGoodsSimple> reward;
		public ChallengeGodResultMsg_64_2()
		{
            this.reward = new System.Collections.Generic.List<PCustomDataType.PGoodsSimple>();
        }
		public static int getCode()
		{
			return 16386;
		}
		public void read(MemoryStream msdata)
		{
			// result is read as one byte before the reward list, which makes up the rest of the
			// body.
			this.result = proto_util.readUByte(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}
	public class ChallengeGodSyncHpMsg_64_4 : BaseProto
	{
		public ChallengeGodSyncHpMsg_64_4()
		{
		}
		public static int getCode()
		{
			return 16388;
		}
		/// <summary>
		/// The message has no body: read consumes nothing and leaves the stream position unchanged.
		/// </summary>
		public void read(MemoryStream msdata)
		{
		}
	}
	public class KingWarCancelMatchMsg_65_6 : BaseProto
	{
		public ushort code;
		public KingWarCancelMatchMsg_65_6()
		{
		}
		public static int getCode()
		{
			return 16646;
		}
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
	public class KingWarCrossQualifyRankMsg_65_4 : BaseProto
	{
		public byte page;
		public byte pageSum;
		public ushort myRank;
		public System.Collections.Generic.List<PCustomDataType.PCrossKwQualifyRank> list;
		public KingWarCrossQualifyRankMsg_65_4()
		{
            this.list = new System.Collections.Generic.List<PCustomDataType.PCrossKwQualifyRank>();
        }
		public static int getCode()
		{
			return 16644;
		}
		public void read(MemoryStream msdata)
		{
			// The layout is a page header of page, pageSum and myRank, then the rank entries; the
			// list holds only the entries this message carried.
			this.page = proto_util.readUByte(msdata);
			this.pageSum = proto_util.readUByte(msdata);
			this.myRank = proto_util.readUShort(msdata);
			PCustomDataType.PCrossKwQualifyRank.readLoop(msdata, this.list);
		}
	}
	public class KingWarEncourageInfoMsg_65_17 : BaseProto
	{
		public System.Collections.Generic.List<PCustomDataType.PKwFinalActor> list;
		public KingWarEncourageInfoMsg_65_17()
		{
            this.list = new System.Collections.Generic.List<PCustomDataType.PKwFinalActor>();
        }
		public static int getCode()
		{
			return 16657;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKwFinalActor.readLoop(msdata, this.list);
		}
	}
	public class KingWarFightCountdownMsg_65_9 : BaseProto
	{
		public uint countdown;
		public KingWarFightCountdownMsg_65_9()
		{
		}
		public static int getCode()
		{
			return 16649;
		}
		public void read(MemoryStream msdata)
		{
			// The single field is a uint, so the whole body is one four-byte-wide read as
			// proto_util defines it.
			this.countdown = proto_util.readUInt(msdata);
		}
	}
	public class KingWarFinalInfoMsg_65_12 : BaseProto
	{
		public bool canMatch;
		public uint score;
		public uint kill;
		public KingWarFinalInfoMsg_65_12()
		{
		}
		public static int getCode()
		{
			return 16652;
		}
		public void read(MemoryStream msdata)
		{
			// canMatch is read as a bool before the two uint counters, score and kill.
			this.canMatch = proto_util.readBool(msdata);
			this.score = proto_util.readUInt(msdata);
			this.kill = proto_util.readUInt(msdata);
		}
	}
	public class KingWarFinalMatchMsg_65_16 : BaseProto
	{
		public ushort code;
		public KingWarFinalMatchMsg_65_16()
		{
		}
		public static int getCode()
		{
			return 16656;
		}
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
	public class KingWarFinalRankMsg_65_13 : BaseProto
	{
		public byte page;
		public byte pageSum;
		public ushort myRank;
		public System.Collections.Generic.List<PCustomDataType.PKwFinalRank> list;
		public KingWarFinalRankMsg_65_13()
		{
            this.list = new System.Collections.Generic.List<PCustomDataType.PKwFinalRank>();
        }
		public static int getCode()
		{
			return 16653;
		}
		public void read(MemoryStream msdata)
		{
			// This uses the same page header layout as KingWarCrossQualifyRankMsg_65_4, followed
			// by final-rank entries.
			this.page = proto_util.readUByte(msdata);
			this.pageSum = proto_util.readUByte(msdata);
			this.myRank = proto_util.readUShort(msdata);
			PCustomDataType.PKwFinalRank.readLoop(msdata, this.list);
		}
	}
	public class KingWarFinalResultMsg_65_19 : BaseProto
	{
		public System.Collections.Generic.List<ulong> serverRoles;
		public System.Collections.Generic.List<PCustomDataType.PKwWinner> list;
		public KingWarFinalResultMsg_65_19()
		{
            // Both lists are created here, so serverRoles and list are empty rather than null
            // until read fills them.
            this.serverRoles = new System.Collections.Generic.List<ulong>();
            this.list = new System.Collections.Generic.List<PCustomDataType.PKwWinner>();
        }
		public static int getCode()
		{
			return 16659;
		}
		public void read(MemoryStream msdata)
		{
			// serverRoles is read first with proto_util's ulong loop reader, and the winner list
			// follows it in the stream, so the two calls cannot be swapped.
			proto_util.readLoopULong(msdata, this.serverRoles);
			PCustomDataType.PKwWinner.readLoop(msdata, this.list);
		}
	}
	public class KingWarFinalTopMsg_65_20 : BaseProto
	{
		public System.Collections.Generic.List<PCustomDataType.PKwWinner> list;
		public KingWarFinalTopMsg_65_20()
		{
            this.list = new System.Collections.Generic.List<PCustomDataType.PKwWinner>();
        }
		public static int getCode()
		{
			return 16660;
		}
		public void read(MemoryStream msdata)
		{
			// The body is only a winner list of the same element type as the second list in
			// KingWarFinalResultMsg_65_19.
			PCustomDataType.PKwWinner.readLoop(msdata, this.list);
		}
	}
	public class KingWarPhaseChangeMsg_65_11 : BaseProto
	{
		public byte phase;
		public uint score;
		public KingWarPhaseChangeMsg_65_11()
		{
		}
		public static int getCode()
		{
			return 16651;
		}
		public void read(MemoryStream msdata)
		{
			// phase is read as a byte, then score as a uint.
			this.phase = proto_util.readUByte(msdata);
			this.score = proto_util.readUInt(msdata);
		}
	}
	public class KingWarQualifyBattleResultMsg_65_10 : BaseProto
	{
		public byte result;
		public ushort win;
		public ushort times;
		public bool isScoreInc;
		public uint score;
		public System.Collections.Generic.List<PCustomDataType.PGoodsSimple> itemReward;
		public KingWarQualifyBattleResultMsg_65_10()
		{
            this.itemReward = new System.Collections.Generic.List<PCustomDataType.PGoodsSimple>();
        }
		public static int getCode()
		{
			return 16650;
		}
		public void read(MemoryStream msdata)
		{
			// result is a byte and win and times are ushorts, followed by the isScoreInc bool and
			// the score uint. itemReward is read last and takes the rest of the body.
			this.result = proto_util.readUByte(msdata);
			this.win = proto_util.readUShort(msdata);
			this.times = proto_util.readUShort(msdata);
			this.isScoreInc = proto_util.readBool(msdata);
			this.score = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.itemReward);
		}
	}
	public class KingWarQualifyInfoMsg_65_2 : BaseProto
	{
		public byte phase;
		public uint score;
		public ushort win;
		public ushort lose;
		public ushort tie;
		public uint diff;
		public ushort crossRank;
		public KingWarQualifyInfoMsg_65_2()
		{
		}
		public static int getCode()
		{
			return 16642;
		}
		public void read(MemoryStream msdata)
		{
			// This message holds seven scalar fields and no list. The widths in order are byte,
			// uint, three ushorts, uint and ushort, and they must be read exactly in that
			// sequence.
			this.phase = proto_util.readUByte(msdata);
			this.score = proto_util.readUInt(msdata);
			this.win = proto_util.readUShort(msdata);
			this.lose = proto_util.readUShort(msdata);
			this.tie = proto_util.readUShort(msdata);
			this.diff = proto_util.readUInt(msdata);
			this.crossRank = proto_util.readUShort(msdata);
		}
	}
	public class KingWarQualifyMatchMsg_65_5 : BaseProto
	{
		public ushort code;
		public KingWarQualifyMatchMsg_65_5()
		{
		}
		public static int getCode()
		{
			return 16645;
		}
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
	public class KingWarQualifyMatchResultMsg_65_7
	{
		public ushort code;
		public byte group;
		public ulong otherId;
		public byte job;
		public string name;
		public KingWarQualifyMatchResultMsg_65_7()
		{
            // name starts as string.Empty so it is non-null until read assigns the decoded string.
            this.name = string.Empty;
        }
		public static int getCode()
		{
			return 16647;
		}
		public void read(MemoryStream msdata)
		{
			// The fixed-size fields code, group, otherId and job come first, and the string is
			// read last, after all the numbers.
			this.code = proto_util.readUShort(msdata);
			this.group = proto_util.readUByte(msdata);
			this.otherId = proto_util.readULong(msdata);
			this.job = proto_util.readUByte(msdata);
			this.name = proto_util.readString(msdata);
		}
	}
}
