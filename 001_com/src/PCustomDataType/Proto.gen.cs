/*
 * Defines message records that move into and out of a MemoryStream through Proto.proto_util, one
 * field at a time. Each record's write emits its fields in a fixed sequence, and read consumes
 * them in the same sequence. The two methods must stay in lockstep, or every later field is
 * misread. A list travels as a short count followed by that many records, handled by each type's
 * static readLoop and writeLoop, which nested records such as the reward and goods lists call in
 * turn. DeepCopy reuses this path by writing to a scratch stream and reading it back into a new
 * instance, while ShallowCopy duplicates only the top-level field values.
 */
namespace PCustomDataType
{
    /// <summary>
    /// Activity record whose per-day rewards travel as a nested list placed after all of its scalar
    /// and string fields.
    /// </summary>
    [System.Serializable] public class PReturnLandingActivity : Proto.BaseProto
    {
        public uint id;
        public string title;
        public string desc;
        public uint startTime;
        public uint endTime;
        public uint leaveTime;
        public ushort leaveLvl;
        /// <summary>
        /// Filled by read through PReturnLandingActivityReward.readLoop, which appends rather than
        /// replaces, so calling read on an instance that already holds rewards leaves the old
        /// entries in front of the new ones.
        /// </summary>
        public System.Collections.Generic.List<PReturnLandingActivityReward> list;
        /// <summary>
        /// Starts the strings and the list as non-null values, so a freshly built instance has no
        /// null fields when it is written or filled by read.
        /// </summary>
        public PReturnLandingActivity()
        {
            title = string.Empty;
            desc = string.Empty;
            list = new System.Collections.Generic.List<PReturnLandingActivityReward>();
        }
        public void read(System.IO.MemoryStream msdata)
        {
            id = Proto.proto_util.readUInt(msdata);
            title = Proto.proto_util.readString(msdata);
            desc = Proto.proto_util.readString(msdata);
            startTime = Proto.proto_util.readUInt(msdata);
            endTime = Proto.proto_util.readUInt(msdata);
            leaveTime = Proto.proto_util.readUInt(msdata);
            leaveLvl = Proto.proto_util.readUShort(msdata);
            // The nested list comes last, so its count is read only after every scalar and string
            // has been consumed; moving this call in either read or write alone would shift every
            // field after it.
            PReturnLandingActivityReward.readLoop(msdata, list);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, id);
            Proto.proto_util.writeString(msdata, title);
            Proto.proto_util.writeString(msdata, desc);
            Proto.proto_util.writeUInt(msdata, startTime);
            Proto.proto_util.writeUInt(msdata, endTime);
            Proto.proto_util.writeUInt(msdata, leaveTime);
            Proto.proto_util.writeUShort(msdata, leaveLvl);
            PReturnLandingActivityReward.writeLoop(msdata, list);
        }
        /// <summary>
        /// Reads a count, then builds a fresh record per entry and appends it to p; for example, a
        /// count of 3 with p already holding 2 items leaves 5 items and the stream advanced past
        /// three records. A count of zero or below leaves p unchanged.
        /// </summary>
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PReturnLandingActivity> p)
        {
            // The count is read as a signed short and widened to int, matching writeLoop, which
            // writes p.Count cast to short.
            int count = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PReturnLandingActivity state = new PReturnLandingActivity();
                state.read(msdata);
                p.Add(state);
            }
        }
        /// <summary>
        /// Writes the count before any element so that readLoop knows how many records follow;
        /// p.Count is read first, so p must not be null.
        /// </summary>
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PReturnLandingActivity> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PReturnLandingActivity state in p)
            {
                state.write(msdata);
            }
        }
        /// <summary>
        /// MemberwiseClone copies field values only, so the copy shares the same list object as the
        /// original, and adding a reward to one shows in both.
        /// </summary>
        public PReturnLandingActivity ShallowCopy()
        {
            return (PReturnLandingActivity)MemberwiseClone();
        }
        /// <summary>
        /// Produces an independent copy by serializing this object and reading the bytes into a new
        /// instance, which builds new lists and new reward records along the way.
        /// </summary>
        public PReturnLandingActivity DeepCopy()
        {
            System.IO.MemoryStream tmpms = new System.IO.MemoryStream();
            this.write(tmpms);
            // Rewinds the scratch stream: after write the position sits at the end, and reading
            // from there would find no data.
            tmpms.Position = 0;
            PReturnLandingActivity instance = new PReturnLandingActivity();
            instance.read(tmpms);
            return instance;
        }
    }
    /// <summary>
    /// One day's entry in the activity, carrying two goods lists, each framed by its own count
    /// inside the parent's reward list.
    /// </summary>
    [System.Serializable] public class PReturnLandingActivityReward : Proto.BaseProto
    {
        public byte day;
        public byte landStatus;
        public System.Collections.Generic.List<PGoodsSimple> landingReward;
        public byte payStatus;
        public System.Collections.Generic.List<PGoodsSimple> payReward;
        public PReturnLandingActivityReward()
        {
            landingReward = new System.Collections.Generic.List<PGoodsSimple>();
            payReward = new System.Collections.Generic.List<PGoodsSimple>();
        }
        public void read(System.IO.MemoryStream msdata)
        {
            day = Proto.proto_util.readUByte(msdata);
            landStatus = Proto.proto_util.readUByte(msdata);
            // Each goods list sits right after its status byte, so landStatus, landingReward,
            // payStatus and payReward must be read in exactly this order to match write.
            PGoodsSimple.readLoop(msdata, landingReward);
            payStatus = Proto.proto_util.readUByte(msdata);
            PGoodsSimple.readLoop(msdata, payReward);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, day);
            Proto.proto_util.writeUByte(msdata, landStatus);
            PGoodsSimple.writeLoop(msdata, landingReward);
            Proto.proto_util.writeUByte(msdata, payStatus);
            PGoodsSimple.writeLoop(msdata, payReward);
        }
        /// <summary>
        /// Uses the same count-then-records framing as the other loops; PReturnLandingActivity.read
        /// calls it for its reward list.
        /// </summary>
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PReturnLandingActivityReward> p)
        {
            int count = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PReturnLandingActivityReward state = new PReturnLandingActivityReward();
                state.read(msdata);
                p.Add(state);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PReturnLandingActivityReward> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PReturnLandingActivityReward state in p)
            {
                state.write(msdata);
            }
        }
        /// <summary>
        /// The copy shares the landingReward and payReward lists with the original, so editing
        /// goods through either one affects both.
        /// </summary>
        public PReturnLandingActivityReward ShallowCopy()
        {
            return (PReturnLandingActivityReward)MemberwiseClone();
        }
        /// <summary>
        /// Round-trips through a stream, so both goods lists and their PGoodsSimple entries are
        /// rebuilt for the copy.
        /// </summary>
        public PReturnLandingActivityReward DeepCopy()
        {
            System.IO.MemoryStream tmpms = new System.IO.MemoryStream();
            this.write(tmpms);
            tmpms.Position = 0;
            PReturnLandingActivityReward instance = new PReturnLandingActivityReward();
            instance.read(tmpms);
            return instance;
        }
    }
    /// <summary>
    /// Holds only value-type fields, so it needs no constructor, and its ShallowCopy already yields
    /// a copy independent of the original.
    /// </summary>
    [System.Serializable] public class PReturnLandingActivityUpdate : Proto.BaseProto
    {
        public ushort id;
        public byte day;
        public byte landStatus;
        public byte payStatus;
        /// <summary>
        /// Reads id with readUShort, not readUInt as PReturnLandingActivity does, so the two
        /// records' id fields are not interchangeable on the wire.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = Proto.proto_util.readUShort(msdata);
            day = Proto.proto_util.readUByte(msdata);
            landStatus = Proto.proto_util.readUByte(msdata);
            payStatus = Proto.proto_util.readUByte(msdata);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            Proto.proto_util.writeUShort(msdata, id);
            Proto.proto_util.writeUByte(msdata, day);
            Proto.proto_util.writeUByte(msdata, landStatus);
            Proto.proto_util.writeUByte(msdata, payStatus);
        }
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PReturnLandingActivityUpdate> p)
        {
            int count = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PReturnLandingActivityUpdate state = new PReturnLandingActivityUpdate();
                state.read(msdata);
                p.Add(state);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PReturnLandingActivityUpdate> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PReturnLandingActivityUpdate state in p)
            {
                state.write(msdata);
            }
        }
        public PReturnLandingActivityUpdate ShallowCopy()
        {
            return (PReturnLandingActivityUpdate)MemberwiseClone();
        }
        /// <summary>
        /// Gives the same result as ShallowCopy for this type, since every field is a value type,
        /// but it goes through a scratch stream to get there.
        /// </summary>
        public PReturnLandingActivityUpdate DeepCopy()
        {
            System.IO.MemoryStream tmpms = new System.IO.MemoryStream();
            this.write(tmpms);
            tmpms.Position = 0;
            PReturnLandingActivityUpdate instance = new PReturnLandingActivityUpdate();
            instance.read(tmpms);
            return instance;
        }
    }
    /// <summary>
    /// Record holding two uint amounts and a goods list, serialized in the order read and write
    /// list them.
    /// </summary>
    [System.Serializable] public class PRewardFind : Proto.BaseProto
    {
        public byte id;
        public byte days;
        public uint diamBind;
        public uint diam;
        public System.Collections.Generic.List<PGoodsSimple> reward;
        public PRewardFind()
        {
            reward = new System.Collections.Generic.List<PGoodsSimple>();
        }
        public void read(System.IO.MemoryStream msdata)
        {
            id = Proto.proto_util.readUByte(msdata);
            days = Proto.proto_util.readUByte(msdata);
            diamBind = Proto.proto_util.readUInt(msdata);
            diam = Proto.proto_util.readUInt(msdata);
            // Appends into reward; a fresh instance from the constructor starts it empty, so
            // readLoop's new records hold only what the stream supplies.
            PGoodsSimple.readLoop(msdata, reward);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, id);
            Proto.proto_util.writeUByte(msdata, days);
            Proto.proto_util.writeUInt(msdata, diamBind);
            Proto.proto_util.writeUInt(msdata, diam);
            PGoodsSimple.writeLoop(msdata, reward);
        }
        /// <summary>
        /// Each entry's read consumes its own nested goods list before the next entry begins, so
        /// one malformed inner count misaligns every later record.
        /// </summary>
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PRewardFind> p)
        {
            int count = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PRewardFind state = new PRewardFind();
                state.read(msdata);
                p.Add(state);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PRewardFind> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PRewardFind state in p)
            {
                state.write(msdata);
            }
        }
        public PRewardFind ShallowCopy()
        {
            return (PRewardFind)MemberwiseClone();
        }
        public PRewardFind DeepCopy()
        {
            System.IO.MemoryStream tmpms = new System.IO.MemoryStream();
            this.write(tmpms);
            tmpms.Position = 0;
            PRewardFind instance = new PRewardFind();
            instance.read(tmpms);
            return instance;
        }
    }
    /// <summary>
    /// Does not inherit Proto.BaseProto, unlike the other records here, but follows the same read,
    /// write, loop and copy pattern.
    /// </summary>
    [System.Serializable] public class PRingAttr
    {
        public byte type;
        public uint percVal;
        public uint fixedVal;
        /// <summary>
        /// All fields are value types, so read needs no pre-built objects and works on a
        /// default-constructed instance.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            type = Proto.proto_util.readUByte(msdata);
            percVal = Proto.proto_util.readUInt(msdata);
            fixedVal = Proto.proto_util.readUInt(msdata);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, type);
            Proto.proto_util.writeUInt(msdata, percVal);
            Proto.proto_util.writeUInt(msdata, fixedVal);
        }
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PRingAttr> p)
        {
            int count = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PRingAttr state = new PRingAttr();
                state.read(msdata);
                p.Add(state);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PRingAttr> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PRingAttr state in p)
            {
                state.write(msdata);
            }
        }
        public PRingAttr ShallowCopy()
        {
            return (PRingAttr)MemberwiseClone();
        }
        public PRingAttr DeepCopy()
        {
            System.IO.MemoryStream tmpms = new System.IO.MemoryStream();
            this.write(tmpms);
            tmpms.Position = 0;
            PRingAttr instance = new PRingAttr();
            instance.read(tmpms);
            return instance;
        }
    }
    /// <summary>
    /// Robot record combining scalars, a nested attribute block and four lists, all serialized in
    /// one fixed order.
    /// </summary>
    [System.Serializable] public class PRobot : Proto.BaseProto
    {
        public ulong userid;
        public string name;
        public byte job;
        public ushort lvl;
        public byte vip;
        public byte sex;
        public ushort x;
        public ushort y;
        public ulong fightpoint;
        public uint weapon;
        public uint fashion;
        public uint wing;
        public byte weaponStar;
        public ushort suitRefine;
        /// <summary>
        /// Created in the constructor and filled in place by read, so it must stay non-null for
        /// read and write to work.
        /// </summary>
        public PBaseAttr attr;
        public System.Collections.Generic.List<uint> skills;
        public System.Collections.Generic.List<uint> skillRefine;
        public System.Collections.Generic.List<PTrumpActive> trumpList;
        public System.Collections.Generic.List<PWorkFightSpirit> fightSpirit;
        public PRobot()
        {
            this.name = string.Empty;
            this.attr = new PBaseAttr();
            this.skills = new System.Collections.Generic.List<uint>();
            this.skillRefine = new System.Collections.Generic.List<uint>();
            this.trumpList = new System.Collections.Generic.List<PTrumpActive>();
            this.fightSpirit = new System.Collections.Generic.List<PWorkFightSpirit>();
        }
        /// <summary>
        /// Reads the scalars, then the attribute block, then the four lists, mirroring write field
        /// for field. The lists append, so read is meant for a fresh instance, such as the ones
        /// readLoop and DeepCopy create.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            userid = Proto.proto_util.readULong(msdata);
            name = Proto.proto_util.readString(msdata);
            job = Proto.proto_util.readUByte(msdata);
            lvl = Proto.proto_util.readUShort(msdata);
            vip = Proto.proto_util.readUByte(msdata);
            sex = Proto.proto_util.readUByte(msdata);
            x = Proto.proto_util.readUShort(msdata);
            y = Proto.proto_util.readUShort(msdata);
            fightpoint = Proto.proto_util.readULong(msdata);
            weapon = Proto.proto_util.readUInt(msdata);
            fashion = Proto.proto_util.readUInt(msdata);
            wing = Proto.proto_util.readUInt(msdata);
            weaponStar = Proto.proto_util.readUByte(msdata);
            suitRefine = Proto.proto_util.readUShort(msdata);
            this.attr.read(msdata);
            // skills and skillRefine are separate lists of uint, each handled by readLoopUInt and
            // read back to back, so their lengths are independent of each other.
            Proto.proto_util.readLoopUInt(msdata, this.skills);
            Proto.proto_util.readLoopUInt(msdata, this.skillRefine);
            // trumpList precedes fightSpirit here and in write; swapping them in only one method
            // would read each list with the other's record layout.
            PTrumpActive.readLoop(msdata, this.trumpList);
            PWorkFightSpirit.readLoop(msdata, this.fightSpirit);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            Proto.proto_util.writeULong(msdata, userid);
            Proto.proto_util.writeString(msdata, name);
            Proto.proto_util.writeUByte(msdata, job);
            Proto.proto_util.writeUShort(msdata, lvl);
            Proto.proto_util.writeUByte(msdata, vip);
            Proto.proto_util.writeUByte(msdata, sex);
            Proto.proto_util.writeUShort(msdata, x);
            Proto.proto_util.writeUShort(msdata, y);
            Proto.proto_util.writeULong(msdata, fightpoint);
            Proto.proto_util.writeUInt(msdata, weapon);
            Proto.proto_util.writeUInt(msdata, fashion);
            Proto.proto_util.writeUInt(msdata, wing);
            Proto.proto_util.writeUByte(msdata, weaponStar);
            Proto.proto_util.writeUShort(msdata, suitRefine);
            this.attr.write(msdata);
            Proto.proto_util.writeLoopUInt(msdata, this.skills);
            Proto.proto_util.writeLoopUInt(msdata, this.skillRefine);
            PTrumpActive.writeLoop(msdata, this.trumpList);
            PWorkFightSpirit.writeLoop(msdata, this.fightSpirit);
        }
        /// <summary>
        /// Each PRobot entry consumes its nested attribute block and four lists before the next
        /// robot starts.
        /// </summary>
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PRobot> p)
        {
            int count = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PRobot state = new PRobot();
                state.read(msdata);
                p.Add(state);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PRobot> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PRobot state in p)
            {
                state.write(msdata);
            }
        }
        /// <summary>
        /// The copy shares attr and all four lists with the original, so changing attr fields
        /// through one copy is visible in the other.
        /// </summary>
        public PRobot ShallowCopy()
        {
            return (PRobot)MemberwiseClone();
        }
        /// <summary>
        /// Rebuilds attr, the lists and their nested records for the copy by round-tripping through
        /// a scratch stream rewound to position 0.
        /// </summary>
        public PRobot DeepCopy()
        {
            System.IO.MemoryStream tmpms = new System.IO.MemoryStream();
            this.write(tmpms);
            tmpms.Position = 0;
            PRobot instance = new PRobot();
            instance.read(tmpms);
            return instance;
        }
    }
}
