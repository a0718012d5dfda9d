/*
 * Defines network message types in two numbered groups, 13 and 130, and decodes each one from a
 * MemoryStream into public fields. Every type follows one pattern. A static getCode returns a
 * fixed message number. The constructor allocates any list fields and then calls the ctor bridge.
 * read pulls values in a fixed order through proto_util, or through the readLoop helpers of
 * PCustomDataType entries. Each of these members first checks a static xLua DelegateBridge and, if
 * one is set, hands the work to it; for getCode and read the C# body is then skipped.
 */
using XLua;
using System.Collections.Generic;
using System.IO;



namespace Proto {
    //13_12_技能伤害反弹
	public class SkillHurtMsg_13_12:BaseProto{

		/// <summary>
		/// Because the field is static and declared in this class, the bridge belongs to this class
		/// alone, not to BaseProto or to sibling messages. Null means the C# body runs.
		/// </summary>
		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		/// <summary>
		/// A non-null value replaces the constant that getCode returns for every caller, not only
		/// for a single instance.
		/// </summary>
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		/// <summary>
		/// Being static, it is resolved from the type named at the call, not from an instance's
		/// runtime type. 3340 equals 13 * 256 + 12, the same pair as the class suffix, and every
		/// getCode below follows that sum.
		/// </summary>
		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			return 3340;
		}

		/// <summary>
		/// There are no fields to set, so a ctor bridge, if any, receives the instance in its
		/// default state.
		/// </summary>
		public SkillHurtMsg_13_12() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		/// <summary>
		/// Like the other two bridges, this is static: setting it reroutes read for every instance
		/// of this class at once.
		/// </summary>
		static DelegateBridge __Hotfix0_read = null;

		/// <summary>
		/// With a read bridge set, decoding is handed over and the method returns at once. Without
		/// one it consumes nothing from msdata, so the stream position stays where it was and the
		/// message carries no payload fields.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

        }
		

	}

	//13_4_向客户端下发我当前的技能列表(点加的技能id)
	public class SkillInfoMsg_13_4:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3332 = 13 * 256 + 4.
			return 3332;
		}

		public SkillInfoMsg_13_4() {
			// skillids is allocated before the ctor bridge runs. This way a bridge sees a non-null
			// list, and read can pass it to readLoopUInt without a null check.
			skillids = new List<uint>();
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // The looped uint list is read first and restPoint second. Swapping these calls would
            // take restPoint from bytes that belong to the list and misalign everything after it.
            proto_util.readLoopUInt(msdata, skillids);
            restPoint = proto_util.readUInt(msdata);
        }
		
		/// <summary>
		/// Whether a second read on the same instance appends to this list or replaces it is
		/// decided by readLoopUInt, so reusing an instance depends on that helper.
		/// </summary>
		public List<uint> skillids;
		public uint restPoint;
	}

	//13_28_技能-你被怪物伤害了
	public class SkillMonHurtToMeMsg_13_28:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3356 = 13 * 256 + 28.
			return 3356;
		}

		public SkillMonHurtToMeMsg_13_28() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		/// <summary>
		/// As in 13_12, this type decodes no fields without a bridge, and the read bridge is its
		/// only path that takes data from msdata.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

        }
		

	}

	//13_9_怪物-使用技能
	public class SkillMonUseMsg_13_9:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3337 = 13 * 256 + 9.
			return 3337;
		}

		public SkillMonUseMsg_13_9() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // Six values are read in a fixed sequence: two uints, then four ushorts for x, y,
            // targetX and targetY. The coordinates are ushorts, so each lies in 0..65535 and none
            // can be negative.
            id = proto_util.readUInt(msdata);
            skillId = proto_util.readUInt(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
            targetX = proto_util.readUShort(msdata);
            targetY = proto_util.readUShort(msdata);
        }
		
		public uint id;
		public uint skillId;
		public ushort x;
		public ushort y;
		public ushort targetX;
		public ushort targetY;
	}

	//13_10_怪物-技能工作
	public class SkillMonWorkMsg_13_10:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3338 = 13 * 256 + 10.
			return 3338;
		}

		public SkillMonWorkMsg_13_10() {
			// target is created before the bridge call, so both a ctor bridge and PTarget.readLoop
			// receive an existing list.
			target = new List<PCustomDataType.PTarget>();
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // seq and dir are read with readUByte into byte fields, so each ranges 0..255. The
            // PTarget loop is read last, after the three scalars, and moving it earlier would
            // shift them.
            seq = proto_util.readUByte(msdata);
            skillId = proto_util.readUInt(msdata);
            dir = proto_util.readUByte(msdata);
            PCustomDataType.PTarget.readLoop(msdata, target);
        }
		
		public byte seq;
		public uint skillId;
		public byte dir;
		public List<PCustomDataType.PTarget> target;
	}

	//13_25_
	public class SkillMpBottleInfoMsg_13_25:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3353 = 13 * 256 + 25.
			return 3353;
		}

		public SkillMpBottleInfoMsg_13_25() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // The whole payload is one uint.
            num = proto_util.readUInt(msdata);
        }
		
		public uint num;
	}

	public class SkillOneKeyStudyMsg_13_6:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3334 = 13 * 256 + 6.
			return 3334;
		}

		public SkillOneKeyStudyMsg_13_6() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // The ushort code comes first, then skillId and newId. 13_5 and 13_22 use the same
            // code-then-two-uints layout.
            code = proto_util.readUShort(msdata);
            skillId = proto_util.readUInt(msdata);
            newId = proto_util.readUInt(msdata);
        }
		
		public ushort code;
		public uint skillId;
		public uint newId;
	}

	//13_35_
	public class SkillOneKeyUpAllMsg_13_35:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3363 = 13 * 256 + 35.
			return 3363;
		}

		public SkillOneKeyUpAllMsg_13_35() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // Only a ushort code follows, and nothing else is read.
            code = proto_util.readUShort(msdata);
        }
		
		public ushort code;
	}

	//13_14
	public class SkillPetBuffMsg_13_14:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3342 = 13 * 256 + 14.
			return 3342;
		}

		public SkillPetBuffMsg_13_14() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // Values of mixed widths are read in sequence: ulong, uint, ushort, byte, ulong, byte.
            // Each reader must match its field's width. readUInt assigned to rid would still
            // compile through implicit widening, but it would take too few bytes and shift every
            // later value.
            rid = proto_util.readULong(msdata);
            buffId = proto_util.readUInt(msdata);
            level = proto_util.readUShort(msdata);
            actorType = proto_util.readUByte(msdata);
            actorId = proto_util.readULong(msdata);
            petStar = proto_util.readUByte(msdata);
        }
		
		public ulong rid;
		public uint buffId;
		public ushort level;
		public byte actorType;
		public ulong actorId;
		public byte petStar;
	}

	//13_3_技能-技能剩余点数
	public class SkillPointMsg_13_3:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3331 = 13 * 256 + 3.
			return 3331;
		}

		public SkillPointMsg_13_3() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // This is the same restPoint value that 13_4 sends after its skill list, here sent on
            // its own.
            restPoint = proto_util.readUInt(msdata);
        }
		
		public uint restPoint;
	}

	//13_29_拉我方过去
	public class SkillPullToMySideMsg_13_29:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3357 = 13 * 256 + 29.
			return 3357;
		}

		public SkillPullToMySideMsg_13_29() {
			// The list is allocated before the bridge so that PPullObject.readLoop always gets a
			// list to fill.
			list = new List<PCustomDataType.PPullObject>();
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // The entire payload is one PPullObject loop, and the layout of each entry is decided
            // by PPullObject.readLoop.
            PCustomDataType.PPullObject.readLoop(msdata, list);
        }
		
		public List<PCustomDataType.PPullObject> list;
	}

	//13_33_技能返回恢复药
	public class SkillRecoverDrugInfoMsg_13_33:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3361 = 13 * 256 + 33.
			return 3361;
		}

		public SkillRecoverDrugInfoMsg_13_33() {
			// The list is created up front for the same reason as in 13_29: read fills it without
			// allocating.
			list = new List<PCustomDataType.PRecoverDrug>();
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // The whole payload is a PRecoverDrug loop.
            PCustomDataType.PRecoverDrug.readLoop(msdata, list);
        }
		
		public List<PCustomDataType.PRecoverDrug> list;
	}

	//[13_21]
	public class SkillRefineInfoMsg_13_21:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3349 = 13 * 256 + 21.
			return 3349;
		}

		public SkillRefineInfoMsg_13_21() {
			list = new List<uint>();
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // Only a uint loop is read, with the same helper 13_4 uses for skillids.
            proto_util.readLoopUInt(msdata, list);
        }
		
		public List<uint> list;
	}


	/// <summary>
	/// Carries a bool flag and a uint point, read in that order. Its getCode gives 3351, which is
	/// 13 * 256 + 23.
	/// </summary>
	public class SkillRefinePointMsg_13_23:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			return 3351;
		}

		public SkillRefinePointMsg_13_23() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // readBool comes before readUInt. Reversing the two calls would misread both values.
            hint = proto_util.readBool(msdata);
            point = proto_util.readUInt(msdata);
        }
		
		public bool hint;
		public uint point;
	}

	//13_17_去除受击技能屏障
	public class SkillRemoveShieldMsg_13_17:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3345 = 13 * 256 + 17.
			return 3345;
		}

		public SkillRemoveShieldMsg_13_17() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		/// <summary>
		/// No fields are decoded here without a bridge. The stream is left untouched.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

        }
		

	}

	//13_7_技能重置
	public class SkillResetMsg_13_7{
		/// <summary>
		/// This class declares no base type, so its ctor bridge and getCode carry no new modifier.
		/// It cannot be passed where a BaseProto is required.
		/// </summary>
		static XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3335 = 13 * 256 + 7.
			return 3335;
		}

		public SkillResetMsg_13_7() {
			// The list is allocated before the ctor bridge, as in the BaseProto message types.
			skillids = new List<uint>();
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // The result code comes first, then the uint list. This is the opposite order from
            // 13_4, where the list leads.
            code = proto_util.readUShort(msdata);
            proto_util.readLoopUInt(msdata, skillids);
        }
		
		public ushort code;
		public List<uint> skillids;
	}

	//13_30_
	public class SkillSeqKillMsg_13_30:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3358 = 13 * 256 + 30.
			return 3358;
		}

		public SkillSeqKillMsg_13_30() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // Two ushorts, count then cd, each limited to 0..65535.
            count = proto_util.readUShort(msdata);
            cd = proto_util.readUShort(msdata);
        }
		
		public ushort count;
		public ushort cd;
	}

	//13_5_技能-学
	public class SkillStudyMsg_13_5:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3333 = 13 * 256 + 5.
			return 3333;
		}

		public SkillStudyMsg_13_5() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // Uses the same code, skillId, second-id layout as 13_6, with the second id named
            // nextId here.
            code = proto_util.readUShort(msdata);
            skillId = proto_util.readUInt(msdata);
            nextId = proto_util.readUInt(msdata);
        }
		
		public ushort code;
		public uint skillId;
		public uint nextId;
	}

	//13_18_技能同步
	public class SkillSyncMpMsg_13_18:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3346 = 13 * 256 + 18.
			return 3346;
		}

		public SkillSyncMpMsg_13_18() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // id is a ulong while mp is only a ushort, so mp cannot carry values above 65535.
            id = proto_util.readULong(msdata);
            mp = proto_util.readUShort(msdata);
        }
		
		public ulong id;
		public ushort mp;
	}

	//[13_22]
	public class SkillUpgradeRefineMsg_13_22:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3350 = 13 * 256 + 22.
			return 3350;
		}

		public SkillUpgradeRefineMsg_13_22() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // The code comes first, then the old and new refine ids as uints.
            code = proto_util.readUShort(msdata);
            refineId = proto_util.readUInt(msdata);
            newRefineId = proto_util.readUInt(msdata);
        }
		
		public ushort code;
		public uint refineId;
		public uint newRefineId;
	}

	//13_26_
	public class SkillUseMpBottleMsg_13_26:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3354 = 13 * 256 + 26.
			return 3354;
		}

		public SkillUseMpBottleMsg_13_26() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // The code comes first, then restNum as a uint. Compare 13_25, whose payload is only a
            // uint num.
            code = proto_util.readUShort(msdata);
            restNum = proto_util.readUInt(msdata);
        }
		
		public ushort code;
		public uint restNum;
	}
	
	//13_0_技能-使用技能
	public class SkillUseMsg_13_0{
		/// <summary>
		/// Also has no base type, like 13_7 and 13_1, so its bridges are plain statics without new.
		/// </summary>
		static XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3328 = 13 * 256 + 0, the lowest number in group 13.
			return 3328;
		}

		public SkillUseMsg_13_0() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // Only a ushort code is read.
            code = proto_util.readUShort(msdata);
        }
		
		public ushort code;
	}

	//13_31_
	public class SkillUseRecoverDrugMsg_13_31:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3359 = 13 * 256 + 31.
			return 3359;
		}

		public SkillUseRecoverDrugMsg_13_31() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // The code comes first, then goodsId, then isAuto read by readBool as the last value.
            code = proto_util.readUShort(msdata);
            goodsId = proto_util.readUInt(msdata);
            isAuto = proto_util.readBool(msdata);
        }
		
		public ushort code;
		public uint goodsId;
		public bool isAuto;
	}

	//13_11_使用技能的结果
	public class SkillUseSyncMsg_13_11:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3339 = 13 * 256 + 11.
			return 3339;
		}

		public SkillUseSyncMsg_13_11() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // Nine values are read: ulong id, byte type, uint petId and skillId, then five
            // ushorts. Unlike 13_9, where id is a uint and there is no angle, here id is a ulong
            // and angle sits between the position pair and the target pair.
            id = proto_util.readULong(msdata);
            type = proto_util.readUByte(msdata);
            petId = proto_util.readUInt(msdata);
            skillId = proto_util.readUInt(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
            angle = proto_util.readUShort(msdata);
            targetX = proto_util.readUShort(msdata);
            targetY = proto_util.readUShort(msdata);
        }
		
		public ulong id;
		public byte type;
		public uint petId;
		public uint skillId;
		public ushort x;
		public ushort y;
		public ushort angle;
		public ushort targetX;
		public ushort targetY;
	}

	//13_8_服务器推送该技能工作预警
	public class SkillWarnMsg_13_8:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3336 = 13 * 256 + 8.
			return 3336;
		}

		public SkillWarnMsg_13_8() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // The type byte comes first, then actId as a ulong, then skillId as a uint.
            type = proto_util.readUByte(msdata);
            actId = proto_util.readULong(msdata);
            skillId = proto_util.readUInt(msdata);
        }
		
		public byte type;
		public ulong actId;
		public uint skillId;
	}

	//13_1_技能-工作(404一下自动发送，404以上需要点击屏幕发送)
	public class SkillWorkMsg_13_1{
		/// <summary>
		/// No base type here either. Like 13_0 and 13_7, it declares its bridges without new.
		/// </summary>
		static XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 3329 = 13 * 256 + 1.
			return 3329;
		}

		public SkillWorkMsg_13_1() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // Only a ushort code is read.
            code = proto_util.readUShort(msdata);
        }
		
		public ushort code;
	}



	//130_8
	public class ImprintActivityMsg_130_8:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 33288 = 130 * 256 + 8. Group 130 follows the same sum as group 13, so its numbers in
			// this document lie just above 33280.
			return 33288;
		}

		public ImprintActivityMsg_130_8() {
			// The list is allocated before the ctor bridge so that PImprintFind.readLoop has
			// somewhere to put entries.
			list = new List<PCustomDataType.PImprintFind>();
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // The payload is a single PImprintFind loop.
            PCustomDataType.PImprintFind.readLoop(msdata, list);
        }
		
		public List<PCustomDataType.PImprintFind> list;
	}

	//130_2_碎片返回
	public class ImprintChipMsg_130_2:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 33282 = 130 * 256 + 2.
			return 33282;
		}

		public ImprintChipMsg_130_2() {
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // The payload is a single uint, val.
            val = proto_util.readUInt(msdata);
        }
		
		public uint val;
	}

	//130_9
	public class ImprintDrawMsg_130_9:BaseProto{

		static new XLua.DelegateBridge _c__Hotfix0_ctor = null;
		static XLua.DelegateBridge __Hotfix0_getCode = null;

		static public new int getCode() {
			XLua.DelegateBridge _fd13 = __Hotfix0_getCode;
			if (_fd13 != null) {
				return _fd13.__Gen_Delegate_Imp18();
			}

			// 33289 = 130 * 256 + 9.
			return 33289;
		}

		public ImprintDrawMsg_130_9() {
			// rewardList must exist before read, which fills it as its final step.
			rewardList = new List<PCustomDataType.PGoodsSimple>();
			XLua.DelegateBridge _fd17 = _c__Hotfix0_ctor;
			if (_fd17 != null) {
				_fd17.__Gen_Delegate_Imp16(this);
			}

		}

		static DelegateBridge __Hotfix0_read = null;

		public void read(System.IO.MemoryStream msdata) {
            DelegateBridge _fd5 = __Hotfix0_read;
            if (_fd5 != null) {
                _fd5.__Gen_Delegate_Imp29(this, msdata);
                return;
            }

            // Six scalars are read in order, a ushort code and then five uints, followed by the
            // PGoodsSimple loop. The loop must stay last because it follows nextFreeTime in the
            // layout.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            type = proto_util.readUInt(msdata);
            itemId = proto_util.readUInt(msdata);
            itemNum = proto_util.readUInt(msdata);
            nextFreeTime = proto_util.readUInt(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, rewardList);
        }
		
		public ushort code;
		public uint id;
		public uint type;
		public uint itemId;
		public uint itemNum;
		public uint nextFreeTime;
		public List<PCustomDataType.PGoodsSimple> rewardList;
	}
}
