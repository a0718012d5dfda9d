/*
 * Holds a flat record of 104 numeric values, made of three ulong values, one byte and one hundred
 * uint values, and converts it to and from a MemoryStream through proto_util. read first asks
 * proto_util.IsChecksumValid about the stream and reads the values only when it passes, always in
 * one fixed sequence. write emits that same sequence with no check of its own. readLoop and
 * writeLoop frame a list behind a short count. DeepCopy round-trips through write and read, so the
 * two sequences have to stay identical, line for line.
 */
namespace PCustomDataType
{
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    /// <summary>
    /// Every field is a value type, so an instance holds no references and copies of it never share
    /// state.
    /// </summary>
    [System.Serializable]
    public class PBaseAttr : BaseProto
    {
        /// <summary>
        /// Reads the values in wire order, which differs from the declaration order of the fields.
        /// Only this sequence, mirrored by write, fixes the layout, so a new value must be added at
        /// the same position both here and in write.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            // When IsChecksumValid returns false, nothing below runs and the object keeps the
            // values it held before, which for a new instance are the default zeros. read returns
            // void, so a caller cannot tell from it that the values were skipped.
            if (proto_util.IsChecksumValid(msdata))
            {
                // hpCur and hpFull are the first and second values and are read as ulong, as is
                // fightPoint near the end. All three are declared ulong, and reading any of them
                // with readUInt would shift every later value.
                this.hpCur = proto_util.readULong(msdata);
                this.hpFull = proto_util.readULong(msdata);
                this.mpCur = proto_util.readUInt(msdata);
                this.mpFull = proto_util.readUInt(msdata);
                // attType is the fifth value and the only one read with readUByte; its width
                // matters to everything after it, since each following value starts where this one
                // ends.
                this.attType = proto_util.readUByte(msdata);
                // From attPMin on, every value up to defPoison is read with readUInt. The sequence
                // itself is the contract, so swapping two neighbours such as attPMin and attPMax
                // silently swaps their contents rather than failing.
                this.attPMin = proto_util.readUInt(msdata);
                this.attPMax = proto_util.readUInt(msdata);
                this.attMMin = proto_util.readUInt(msdata);
                this.attMMax = proto_util.readUInt(msdata);
                this.luck = proto_util.readUInt(msdata);
                this.defP = proto_util.readUInt(msdata);
                this.defM = proto_util.readUInt(msdata);
                this.defRe = proto_util.readUInt(msdata);
                this.hit = proto_util.readUInt(msdata);
                this.dodge = proto_util.readUInt(msdata);
                this.crit = proto_util.readUInt(msdata);
                this.flex = proto_util.readUInt(msdata);
                this.hurtReP = proto_util.readUInt(msdata);
                this.hurtReM = proto_util.readUInt(msdata);
                this.hurtRe = proto_util.readUInt(msdata);
                this.hurtP = proto_util.readUInt(msdata);
                this.hurtM = proto_util.readUInt(msdata);
                this.hurt = proto_util.readUInt(msdata);
                this.hurtFinal = proto_util.readUInt(msdata);
                this.speed = proto_util.readUInt(msdata);
                this.attSpeed = proto_util.readUInt(msdata);
                this.ratioFireWall = proto_util.readUInt(msdata);
                this.ratioThunder = proto_util.readUInt(msdata);
                this.ratioIceFrost = proto_util.readUInt(msdata);
                this.hurtFireWall = proto_util.readUInt(msdata);
                this.hurtThunder = proto_util.readUInt(msdata);
                this.hurtIceFrost = proto_util.readUInt(msdata);
                // skill1CdRe through skill4CdRe are four consecutive uint values, the 33rd to the
                // 36th in the sequence.
                this.skill1CdRe = proto_util.readUInt(msdata);
                this.skill2CdRe = proto_util.readUInt(msdata);
                this.skill3CdRe = proto_util.readUInt(msdata);
                this.skill4CdRe = proto_util.readUInt(msdata);
                this.defIgnore = proto_util.readUInt(msdata);
                this.mpRecover = proto_util.readUInt(msdata);
                this.mpBurn = proto_util.readUInt(msdata);
                this.revenge = proto_util.readUInt(msdata);
                this.combo = proto_util.readUInt(msdata);
                this.skillHurtRate = proto_util.readUInt(msdata);
                this.critHurt = proto_util.readUInt(msdata);
                this.defVertigo = proto_util.readUInt(msdata);
                this.defFireWall = proto_util.readUInt(msdata);
                this.defThunder = proto_util.readUInt(msdata);
                this.defIceFrost = proto_util.readUInt(msdata);
                this.hurtAddP = proto_util.readUInt(msdata);
                this.hurtAddM = proto_util.readUInt(msdata);
                this.vertigo = proto_util.readUInt(msdata);
                this.silence = proto_util.readUInt(msdata);
                this.defSilence = proto_util.readUInt(msdata);
                this.charm = proto_util.readUInt(msdata);
                this.defCharm = proto_util.readUInt(msdata);
                this.freeze = proto_util.readUInt(msdata);
                this.defFreeze = proto_util.readUInt(msdata);
                this.hurtReFireWall = proto_util.readUInt(msdata);
                this.hurtReThunder = proto_util.readUInt(msdata);
                this.hurtReIceFrost = proto_util.readUInt(msdata);
                // slow through poison are the 60th to the 80th values. They are followed by
                // defSlow through defPoison, the 81st to the 101st, with matching names in the
                // same order.
                this.slow = proto_util.readUInt(msdata);
                this.weak = proto_util.readUInt(msdata);
                this.armorBreak = proto_util.readUInt(msdata);
                this.restrain = proto_util.readUInt(msdata);
                this.blind = proto_util.readUInt(msdata);
                this.chain = proto_util.readUInt(msdata);
                this.distube = proto_util.readUInt(msdata);
                this.pierce = proto_util.readUInt(msdata);
                this.paralyze = proto_util.readUInt(msdata);
                this.sleep = proto_util.readUInt(msdata);
                this.immobilize = proto_util.readUInt(msdata);
                this.disarm = proto_util.readUInt(msdata);
                this.suppress = proto_util.readUInt(msdata);
                this.curse = proto_util.readUInt(msdata);
                this.noHeal = proto_util.readUInt(msdata);
                this.wound = proto_util.readUInt(msdata);
                this.spellBreak = proto_util.readUInt(msdata);
                this.seal = proto_util.readUInt(msdata);
                this.cut = proto_util.readUInt(msdata);
                this.burn = proto_util.readUInt(msdata);
                this.poison = proto_util.readUInt(msdata);
                this.defSlow = proto_util.readUInt(msdata);
                this.defWeak = proto_util.readUInt(msdata);
                this.defArmorBreak = proto_util.readUInt(msdata);
                this.defRestrain = proto_util.readUInt(msdata);
                this.defBlind = proto_util.readUInt(msdata);
                this.defChain = proto_util.readUInt(msdata);
                this.defDistube = proto_util.readUInt(msdata);
                this.defPierce = proto_util.readUInt(msdata);
                this.defParalyze = proto_util.readUInt(msdata);
                this.defSleep = proto_util.readUInt(msdata);
                this.defImmobilize = proto_util.readUInt(msdata);
                this.defDisarm = proto_util.readUInt(msdata);
                this.defSuppress = proto_util.readUInt(msdata);
                this.defCurse = proto_util.readUInt(msdata);
                this.defNoHeal = proto_util.readUInt(msdata);
                this.defWound = proto_util.readUInt(msdata);
                this.defSpellBreak = proto_util.readUInt(msdata);
                this.defSeal = proto_util.readUInt(msdata);
                this.defCut = proto_util.readUInt(msdata);
                this.defBurn = proto_util.readUInt(msdata);
                this.defPoison = proto_util.readUInt(msdata);
                // fightPoint, the 102nd value, switches back to readULong. fatal and defFatal
                // close the record as the 103rd and 104th values, so anything appended would go
                // after defFatal, both here and in write.
                this.fightPoint = proto_util.readULong(msdata);
                this.fatal = proto_util.readUInt(msdata);
                this.defFatal = proto_util.readUInt(msdata);
            }
        }

        public static void readLoop(MemoryStream msdata, List<PBaseAttr> p)
        {
            // The count prefix is a short. Each item is read into a fresh PBaseAttr and appended
            // to p even when its checksum check failed, in which case that item is still added but
            // holds zeros.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PBaseAttr item = new PBaseAttr();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PBaseAttr ShallowCopy()
        {
            // Because every field is a value type, MemberwiseClone already yields a fully
            // independent copy, and unlike DeepCopy it never goes through IsChecksumValid.
            return (PBaseAttr) base.MemberwiseClone();
        }

        public PBaseAttr DeepCopy()
        {
            // The result matches this object only if IsChecksumValid accepts the bytes that write
            // produced; otherwise every field of the copy stays zero.
            MemoryStream msdata = new MemoryStream();
            this.write(msdata);
            // Rewinding matters here: after write the position sits at the end of the stream, and
            // read would find no data there.
            msdata.Position = 0L;
            PBaseAttr attr = new PBaseAttr();
            attr.read(msdata);
            return attr;
        }

        /// <summary>
        /// Writes the same 104 values in the same order as read, with no checksum or length of its
        /// own. This method must be edited together with read whenever a field is added, removed,
        /// retyped or moved.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            // The first two values go out with writeULong, to match readULong in read.
            proto_util.writeULong(msdata, this.hpCur);
            proto_util.writeULong(msdata, this.hpFull);
            proto_util.writeUInt(msdata, this.mpCur);
            proto_util.writeUInt(msdata, this.mpFull);
            // writeUByte here pairs with readUByte in read; changing one without the other
            // misaligns every later value.
            proto_util.writeUByte(msdata, this.attType);
            proto_util.writeUInt(msdata, this.attPMin);
            proto_util.writeUInt(msdata, this.attPMax);
            proto_util.writeUInt(msdata, this.attMMin);
            proto_util.writeUInt(msdata, this.attMMax);
            proto_util.writeUInt(msdata, this.luck);
            proto_util.writeUInt(msdata, this.defP);
            proto_util.writeUInt(msdata, this.defM);
            proto_util.writeUInt(msdata, this.defRe);
            proto_util.writeUInt(msdata, this.hit);
            proto_util.writeUInt(msdata, this.dodge);
            proto_util.writeUInt(msdata, this.crit);
            proto_util.writeUInt(msdata, this.flex);
            proto_util.writeUInt(msdata, this.hurtReP);
            proto_util.writeUInt(msdata, this.hurtReM);
            proto_util.writeUInt(msdata, this.hurtRe);
            proto_util.writeUInt(msdata, this.hurtP);
            proto_util.writeUInt(msdata, this.hurtM);
            proto_util.writeUInt(msdata, this.hurt);
            proto_util.writeUInt(msdata, this.hurtFinal);
            proto_util.writeUInt(msdata, this.speed);
            proto_util.writeUInt(msdata, this.attSpeed);
            proto_util.writeUInt(msdata, this.ratioFireWall);
            proto_util.writeUInt(msdata, this.ratioThunder);
            proto_util.writeUInt(msdata, this.ratioIceFrost);
            proto_util.writeUInt(msdata, this.hurtFireWall);
            proto_util.writeUInt(msdata, this.hurtThunder);
            proto_util.writeUInt(msdata, this.hurtIceFrost);
            // skill1CdRe to skill4CdRe sit at positions 33 to 36, the same positions they have in
            // read.
            proto_util.writeUInt(msdata, this.skill1CdRe);
            proto_util.writeUInt(msdata, this.skill2CdRe);
            proto_util.writeUInt(msdata, this.skill3CdRe);
            proto_util.writeUInt(msdata, this.skill4CdRe);
            proto_util.writeUInt(msdata, this.defIgnore);
            proto_util.writeUInt(msdata, this.mpRecover);
            proto_util.writeUInt(msdata, this.mpBurn);
            proto_util.writeUInt(msdata, this.revenge);
            proto_util.writeUInt(msdata, this.combo);
            proto_util.writeUInt(msdata, this.skillHurtRate);
            proto_util.writeUInt(msdata, this.critHurt);
            proto_util.writeUInt(msdata, this.defVertigo);
            proto_util.writeUInt(msdata, this.defFireWall);
            proto_util.writeUInt(msdata, this.defThunder);
            proto_util.writeUInt(msdata, this.defIceFrost);
            proto_util.writeUInt(msdata, this.hurtAddP);
            proto_util.writeUInt(msdata, this.hurtAddM);
            proto_util.writeUInt(msdata, this.vertigo);
            proto_util.writeUInt(msdata, this.silence);
            proto_util.writeUInt(msdata, this.defSilence);
            proto_util.writeUInt(msdata, this.charm);
            proto_util.writeUInt(msdata, this.defCharm);
            proto_util.writeUInt(msdata, this.freeze);
            proto_util.writeUInt(msdata, this.defFreeze);
            proto_util.writeUInt(msdata, this.hurtReFireWall);
            proto_util.writeUInt(msdata, this.hurtReThunder);
            proto_util.writeUInt(msdata, this.hurtReIceFrost);
            proto_util.writeUInt(msdata, this.slow);
            proto_util.writeUInt(msdata, this.weak);
            proto_util.writeUInt(msdata, this.armorBreak);
            proto_util.writeUInt(msdata, this.restrain);
            proto_util.writeUInt(msdata, this.blind);
            proto_util.writeUInt(msdata, this.chain);
            proto_util.writeUInt(msdata, this.distube);
            proto_util.writeUInt(msdata, this.pierce);
            proto_util.writeUInt(msdata, this.paralyze);
            proto_util.writeUInt(msdata, this.sleep);
            proto_util.writeUInt(msdata, this.immobilize);
            proto_util.writeUInt(msdata, this.disarm);
            proto_util.writeUInt(msdata, this.suppress);
            proto_util.writeUInt(msdata, this.curse);
            proto_util.writeUInt(msdata, this.noHeal);
            proto_util.writeUInt(msdata, this.wound);
            proto_util.writeUInt(msdata, this.spellBreak);
            proto_util.writeUInt(msdata, this.seal);
            proto_util.writeUInt(msdata, this.cut);
            proto_util.writeUInt(msdata, this.burn);
            proto_util.writeUInt(msdata, this.poison);
            // defSlow through defPoison follow slow through poison in the same name order, as they
            // do in read.
            proto_util.writeUInt(msdata, this.defSlow);
            proto_util.writeUInt(msdata, this.defWeak);
            proto_util.writeUInt(msdata, this.defArmorBreak);
            proto_util.writeUInt(msdata, this.defRestrain);
            proto_util.writeUInt(msdata, this.defBlind);
            proto_util.writeUInt(msdata, this.defChain);
            proto_util.writeUInt(msdata, this.defDistube);
            proto_util.writeUInt(msdata, this.defPierce);
            proto_util.writeUInt(msdata, this.defParalyze);
            proto_util.writeUInt(msdata, this.defSleep);
            proto_util.writeUInt(msdata, this.defImmobilize);
            proto_util.writeUInt(msdata, this.defDisarm);
            proto_util.writeUInt(msdata, this.defSuppress);
            proto_util.writeUInt(msdata, this.defCurse);
            proto_util.writeUInt(msdata, this.defNoHeal);
            proto_util.writeUInt(msdata, this.defWound);
            proto_util.writeUInt(msdata, this.defSpellBreak);
            proto_util.writeUInt(msdata, this.defSeal);
            proto_util.writeUInt(msdata, this.defCut);
            proto_util.writeUInt(msdata, this.defBurn);
            proto_util.writeUInt(msdata, this.defPoison);
            // fightPoint is the third and last writeULong call, before the two closing uint
            // values.
            proto_util.writeULong(msdata, this.fightPoint);
            proto_util.writeUInt(msdata, this.fatal);
            proto_util.writeUInt(msdata, this.defFatal);
        }

        public static void writeLoop(MemoryStream msdata, List<PBaseAttr> p)
        {
            // Count is cast to short, so readLoop reads the same count back only when the list
            // holds at most 32767 items; the items are written back to back with no separator.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PBaseAttr attr in p)
            {
                attr.write(msdata);
            }
        }

        /// <summary>
        /// The fields are declared in roughly alphabetical order, which has no bearing on the wire
        /// layout; read and write alone define the sequence.
        /// </summary>
        public uint armorBreak;
        public uint attMMax;
        public uint attMMin;
        public uint attPMax;
        public uint attPMin;
        public byte attType;
        public uint attSpeed;
        public uint blind;
        public uint burn;
        public uint chain;
        public uint charm;
        public uint combo;
        public uint crit;
        public uint critHurt;
        public uint curse;
        public uint cut;
        public uint defArmorBreak;
        public uint defBlind;
        public uint defBurn;
        public uint defChain;
        public uint defCharm;
        public uint defCurse;
        public uint defCut;
        public uint defDisarm;
        public uint defDistube;
        public uint defFatal;
        public uint defFireWall;
        public uint defFreeze;
        public uint defIceFrost;
        public uint defIgnore;
        public uint defImmobilize;
        public uint defM;
        public uint defNoHeal;
        public uint defP;
        public uint defParalyze;
        public uint defPierce;
        public uint defPoison;
        public uint defRe;
        public uint defRestrain;
        public uint defSeal;
        public uint defSilence;
        public uint defSlow;
        public uint defSleep;
        public uint defSpellBreak;
        public uint defSuppress;
        public uint defThunder;
        public uint defVertigo;
        public uint defWeak;
        public uint defWound;
        public uint disarm;
        public uint distube;
        public uint dodge;
        public uint fatal;
        /// <summary>
        /// fightPoint, hpCur and hpFull are the only ulong fields and attType is the only byte; all
        /// other fields are uint.
        /// </summary>
        public ulong fightPoint;
        public uint flex;
        public uint freeze;
        public ulong hpCur;
        public ulong hpFull;
        public uint hurt;
        public uint hurtAddM;
        public uint hurtAddP;
        public uint hurtFinal;
        public uint hurtFireWall;
        public uint hurtIceFrost;
        public uint hurtM;
        public uint hurtP;
        public uint hurtRe;
        public uint hurtReFireWall;
        public uint hurtReIceFrost;
        public uint hurtReM;
        public uint hurtReP;
        public uint hurtReThunder;
        public uint hurtThunder;
        public uint hit;
        public uint immobilize;
        public uint luck;
        public uint mpBurn;
        public uint mpCur;
        public uint mpFull;
        public uint mpRecover;
        public uint noHeal;
        public uint paralyze;
        public uint pierce;
        public uint poison;
        public uint ratioFireWall;
        public uint ratioIceFrost;
        public uint ratioThunder;
        public uint restrain;
        public uint revenge;
        public uint seal;
        public uint silence;
        /// <summary>
        /// skill1CdRe to skill4CdRe are read and written as separate consecutive values, not as a
        /// list, so a fifth one would need its own field and its own position in both sequences.
        /// </summary>
        public uint skill1CdRe;
        public uint skill2CdRe;
        public uint skill3CdRe;
        public uint skill4CdRe;
        public uint skillHurtRate;
        public uint slow;
        public uint sleep;
        public uint spellBreak;
        public uint speed;
        public uint suppress;
        public uint vertigo;
        public uint weak;
        public uint wound;
    }
}
