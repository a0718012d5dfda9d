/*
 * Serializes one chat record to and from a MemoryStream as a fixed sequence of fields through
 * proto_util, with PChatPushGoods entries nested as a counted list near the end. read and write
 * must visit the fields in the same order, because write emits only the values and no field
 * markers. readLoop and writeLoop carry lists of records, and DeepCopy clones a record by writing
 * it and reading it back.
 */
namespace PCustomDataType
{
	using System.IO;
	using System;
	using System.Collections.Generic;
	using Proto;
	using XLua;

	[System.Serializable]
	public class PChatCache : Proto.BaseProto
	{
		public byte chatType;
		public ulong senderId;
		public ushort serverId;
		public string senderName;
		public byte senderNation;
		public byte senderSex;
		public byte senderJob;
		public ushort senderLvl;
		public byte senderVip;
		public string senderCustomIcon;
		public byte senderCamp;
		public string content;
		public string soundId;
		public byte soundLen;
		public byte chatBeautify;
		public ushort photoFrame;
		public ushort chatBubble;
		public List<PChatPushGoods> goodsList;
		public byte isMuse;

		/// <summary>
		/// goodsList must be non-null before read, because PChatPushGoods.readLoop adds into it
		/// rather than replacing it.
		/// </summary>
		public PChatCache()
		{
			this.senderName = string.Empty;
			this.senderCustomIcon = string.Empty;
			this.content = string.Empty;
			this.soundId = string.Empty;
			this.goodsList = new List<PChatPushGoods>();
		}

		/// <summary>
		/// Reading into an instance that already holds goods appends the new goods after the old
		/// ones.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			{
				{
					chatType = proto_util.readUByte(msdata);
					senderId = proto_util.readULong(msdata);
					serverId = proto_util.readUShort(msdata);
					senderName = proto_util.readString(msdata);
					senderNation = proto_util.readUByte(msdata);
					senderSex = proto_util.readUByte(msdata);
					senderJob = proto_util.readUByte(msdata);
					senderLvl = proto_util.readUShort(msdata);
					senderVip = proto_util.readUByte(msdata);
					senderCustomIcon = proto_util.readString(msdata);
					senderCamp = proto_util.readUByte(msdata);
					content = proto_util.readString(msdata);
					soundId = proto_util.readString(msdata);
					soundLen = proto_util.readUByte(msdata);
					chatBeautify = proto_util.readUByte(msdata);
					photoFrame = proto_util.readUShort(msdata);
					chatBubble = proto_util.readUShort(msdata);
					// isMuse follows the goods, so it is read correctly only after every goods
					// record has been consumed.
					PChatPushGoods.readLoop(msdata, goodsList);
					isMuse = proto_util.readUByte(msdata);
				}
			}
		}

		public void write(MemoryStream msdata)
		{
			{
				{
					proto_util.writeUByte(msdata, chatType);
					proto_util.writeULong(msdata, senderId);
					proto_util.writeUShort(msdata, serverId);
					proto_util.writeString(msdata, senderName);
					proto_util.writeUByte(msdata, senderNation);
					proto_util.writeUByte(msdata, senderSex);
					proto_util.writeUByte(msdata, senderJob);
					proto_util.writeUShort(msdata, senderLvl);
					proto_util.writeUByte(msdata, senderVip);
					proto_util.writeString(msdata, senderCustomIcon);
					proto_util.writeUByte(msdata, senderCamp);
					proto_util.writeString(msdata, content);
					proto_util.writeString(msdata, soundId);
					proto_util.writeUByte(msdata, soundLen);
					proto_util.writeUByte(msdata, chatBeautify);
					proto_util.writeUShort(msdata, photoFrame);
					proto_util.writeUShort(msdata, chatBubble);
					PChatPushGoods.writeLoop(msdata, goodsList);
					proto_util.writeUByte(msdata, isMuse);
				}
			}
		}

		/// <summary>
		/// Reads a short count, then that many records, appending them to p without clearing it; a
		/// count of zero or below adds nothing.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PChatCache> p)
		{
			{
				{
					int len = proto_util.readShort(msdata);
					for (int i = 0; i < len; i++)
					{
						var val = new PChatCache();
						val.read(msdata);
						p.Add(val);
					}
				}
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PChatCache> p)
		{
			{
				{
					proto_util.writeShort(msdata, (short)p.Count);
					foreach (var i in p)
					{
						i.write(msdata);
					}
				}
			}
		}

		/// <summary>
		/// MemberwiseClone leaves the clone and the original sharing one goodsList.
		/// </summary>
		public PChatCache ShallowCopy()
		{
			{
				{
					return (PChatCache)this.MemberwiseClone();
				}
			}
		}

		public PChatCache DeepCopy()
		{
			{
				{
					var tmp = new MemoryStream();
					this.write(tmp);
					// write leaves the position at the end; rewinding lets read start at the first
					// field, which gives the copy its own goodsList.
					tmp.Position = 0;

					var copy = new PChatCache();
					copy.read(tmp);

					return copy;
				}
			}
		}
	}
}
