/*
 * Declares message classes derived from BaseProto; each one turns a MemoryStream into public
 * fields through proto_util readers and reports a fixed integer through a static getCode. Every
 * constructor, getCode and read first checks a private static XLua.DelegateBridge field of its own
 * class. When that field is non-null, the bridge runs instead of the built-in body; otherwise the
 * class's own code runs. The built-in read takes fields from the stream strictly in declaration
 * order, and list fields are filled by a loop reader into the list the constructor created. The
 * only state shared between instances is the static bridge fields, one set per class.
 */
using System.Collections.Generic;

using System.IO;

namespace Proto
{
    /// <summary>
    /// Holds a ushort status code followed by a variable-length run of PZoneMoment entries.
    /// </summary>
    public class ZoneMomentsDetailMsg_76_36 : BaseProto
    {
        /// <summary>
        /// Read first from the stream, so a change in its width would shift where the moment list
        /// starts.
        /// </summary>
        public ushort code;

        /// <summary>
        /// Created empty in the constructor and filled by PZoneMoment.readLoop inside read, so it
        /// is not null after construction even when the message carries no moments.
        /// </summary>
        public List<PCustomDataType.PZoneMoment> list;
        /// <summary>
        /// Static, so assigning it once redirects the constructor of every instance of this class,
        /// not just one object.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        /// <summary>
        /// Allocates list before checking the bridge, so both the built-in path and a bridge-run
        /// constructor start from a non-null list; the bridge receives this as an object.
        /// </summary>
        public ZoneMomentsDetailMsg_76_36()
        {
            this.list = new List<PCustomDataType.PZoneMoment>();
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        /// <summary>
        /// The bridge here takes no arguments, and its int result is returned as is; without it the
        /// method returns 19492, which equals 76 * 256 + 36, the number pair the class name ends
        /// with.
        /// </summary>
        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            return 19492;
        }

        /// <summary>
        /// When the read bridge is set, it alone consumes msdata (it receives both this and the
        /// stream), and the built-in field reads below are skipped rather than run as well.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                // Must come before the list: the stream is read sequentially, so any other order
                // would feed list data into code.
                this.code = proto_util.readUShort(msdata);
                PCustomDataType.PZoneMoment.readLoop(msdata, this.list);
            }
        }
    }
    /// <summary>
    /// A paged reply: the owner's roleId and servId, the page position, and the moments on that
    /// page.
    /// </summary>
    public class ZoneMomentsGotoMsg_76_28 : BaseProto
    {
        public ulong roleId;

        public uint servId;

        public ushort page;

        public ushort pageSum;

        public List<PCustomDataType.PZoneMoment> list;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        /// <summary>
        /// As in the other classes, the moment list exists before the bridge can run.
        /// </summary>
        public ZoneMomentsGotoMsg_76_28()
        {
            this.list = new List<PCustomDataType.PZoneMoment>();
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19484 = 76 * 256 + 28, following the same pattern as the class-name pair.
            return 19484;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                // The order ulong, uint, ushort, ushort, then the moment list has to match the
                // sender's layout exactly; otherwise page and pageSum would hold pieces of
                // neighbouring fields.
                this.roleId = proto_util.readULong(msdata);
                this.servId = proto_util.readUInt(msdata);
                this.page = proto_util.readUShort(msdata);
                this.pageSum = proto_util.readUShort(msdata);
                // Fills the list made in the constructor, after the four fixed-width header values
                // have been consumed.
                PCustomDataType.PZoneMoment.readLoop(msdata, this.list);
            }
        }
    }
    /// <summary>
    /// Holds only two scalar fields, so the constructor allocates nothing and only checks its
    /// bridge.
    /// </summary>
    public class ZoneMomentsInfoMsg_76_20 : BaseProto
    {
        public ushort cd;

        public byte pictureNum;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZoneMomentsInfoMsg_76_20()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19476 = 76 * 256 + 20.
            return 19476;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                // cd is a ushort, so it ranges from 0 to 65535.
                this.cd = proto_util.readUShort(msdata);
                // pictureNum is a byte, so it holds 0 to 255.
                this.pictureNum = proto_util.readUByte(msdata);
            }
        }
    }
    /// <summary>
    /// Has the same page, pageSum and moment-list tail as ZoneMomentsGotoMsg_76_28, but begins with
    /// a single byte tag instead of roleId and servId.
    /// </summary>
    public class ZoneMomentsMsg_76_21 : BaseProto
    {
        public byte tag;

        public ushort page;

        public ushort pageSum;

        public List<PCustomDataType.PZoneMoment> list;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZoneMomentsMsg_76_21()
        {
            this.list = new List<PCustomDataType.PZoneMoment>();
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19477 = 76 * 256 + 21.
            return 19477;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                // tag is one byte wide, so page starts right after it; reading a wider type here
                // would misalign everything that follows.
                this.tag = proto_util.readUByte(msdata);
                this.page = proto_util.readUShort(msdata);
                this.pageSum = proto_util.readUShort(msdata);
                PCustomDataType.PZoneMoment.readLoop(msdata, this.list);
            }
        }
    }
    /// <summary>
    /// Has no payload fields at all.
    /// </summary>
    public class ZoneMomentsReadMsg_76_29 : BaseProto
    {
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZoneMomentsReadMsg_76_29()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19485 = 76 * 256 + 29.
            return 19485;
        }

        /// <summary>
        /// Without a read bridge, this method does not touch msdata, so the stream position stays
        /// where the caller left it.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
        }
    }
    /// <summary>
    /// Holds only a ushort code.
    /// </summary>
    public class ZoneMomentsReportMsg_76_30 : BaseProto
    {
        public ushort code;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZoneMomentsReportMsg_76_30()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19486 = 76 * 256 + 30.
            return 19486;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
            }
        }
    }
    /// <summary>
    /// A fourteen-field record of a player's display data. Its layout matches ZoneShowMsg_76_11
    /// except for the tenth slot, which here is the uint momentId.
    /// </summary>
    public class ZoneMomentsShowMsg_76_37 : BaseProto
    {
        public ushort code;

        public byte chatType;

        public ulong roleId;

        public string name;

        public ulong fightPoint;

        public byte sex;

        public byte job;

        public ushort lvl;

        public byte vip;

        public uint momentId;

        public string customIcon;

        public byte chatBeautify;

        public ushort photoFrame;

        public ushort chatBubble;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        /// <summary>
        /// Sets both string fields to string.Empty before the bridge runs, so a fresh instance
        /// never exposes null for name or customIcon.
        /// </summary>
        public ZoneMomentsShowMsg_76_37()
        {
            this.name = string.Empty;
            this.customIcon = string.Empty;
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19493 = 76 * 256 + 37.
            return 19493;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
                this.chatType = proto_util.readUByte(msdata);
                this.roleId = proto_util.readULong(msdata);
                // name is variable-length, so the number of bytes proto_util.readString takes
                // decides where fightPoint begins.
                this.name = proto_util.readString(msdata);
                this.fightPoint = proto_util.readULong(msdata);
                this.sex = proto_util.readUByte(msdata);
                this.job = proto_util.readUByte(msdata);
                this.lvl = proto_util.readUShort(msdata);
                this.vip = proto_util.readUByte(msdata);
                // A uint in the slot where ZoneShowMsg_76_11 reads a one-byte showType; using one
                // class's reader for the other's data would garble every field after vip.
                this.momentId = proto_util.readUInt(msdata);
                // The second variable-length field; the three fixed-width fields after it depend
                // on this read ending in the right place.
                this.customIcon = proto_util.readString(msdata);
                this.chatBeautify = proto_util.readUByte(msdata);
                this.photoFrame = proto_util.readUShort(msdata);
                this.chatBubble = proto_util.readUShort(msdata);
            }
        }
    }
    /// <summary>
    /// A ushort code followed by a string info.
    /// </summary>
    public class ZoneNoteMsg_76_4 : BaseProto
    {
        public ushort code;

        public string info;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZoneNoteMsg_76_4()
        {
            // Gives info a non-null default until read replaces it.
            this.info = string.Empty;
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19460 = 76 * 256 + 4.
            return 19460;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
                // The last field, so the string reader's length handling is the only thing
                // deciding how much of msdata this message uses.
                this.info = proto_util.readString(msdata);
            }
        }
    }
    /// <summary>
    /// A ushort code followed by a uint num.
    /// </summary>
    public class ZonePlaceGiftMsg_76_7 : BaseProto
    {
        public ushort code;

        public uint num;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZonePlaceGiftMsg_76_7()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19463 = 76 * 256 + 7.
            return 19463;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
                this.num = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// A status code, the uint momentId, and a list whose elements are PZoneMomentComment rather
    /// than PZoneMoment.
    /// </summary>
    public class ZoneReplyCommentMsg_76_26 : BaseProto
    {
        public ushort code;

        public uint momentId;

        public List<PCustomDataType.PZoneMomentComment> comment;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZoneReplyCommentMsg_76_26()
        {
            // The comment list exists before the bridge runs, so the list passed to readLoop in
            // read is never null.
            this.comment = new List<PCustomDataType.PZoneMomentComment>();
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19482 = 76 * 256 + 26.
            return 19482;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
                this.momentId = proto_util.readUInt(msdata);
                // Uses PZoneMomentComment's own loop reader; the element type decides how each
                // entry is parsed, so it has to match the list's type.
                PCustomDataType.PZoneMomentComment.readLoop(msdata, this.comment);
            }
        }
    }
    /// <summary>
    /// Has no status code; the whole payload is one PZoneMoment list.
    /// </summary>
    public class ZoneReplyCommentTipsMsg_76_27 : BaseProto
    {
        public List<PCustomDataType.PZoneMoment> tips;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZoneReplyCommentTipsMsg_76_27()
        {
            this.tips = new List<PCustomDataType.PZoneMoment>();
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19483 = 76 * 256 + 27.
            return 19483;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                // The first and only read, so the loop reader starts at the very beginning of
                // msdata.
                PCustomDataType.PZoneMoment.readLoop(msdata, this.tips);
            }
        }
    }
    /// <summary>
    /// Carries one uint birthday and no status code.
    /// </summary>
    public class ZoneSetBirthdayMsg_76_16 : BaseProto
    {
        public uint birthday;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZoneSetBirthdayMsg_76_16()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19472 = 76 * 256 + 16.
            return 19472;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.birthday = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// Carries one uint city and no status code.
    /// </summary>
    public class ZoneSetCityMsg_76_14 : BaseProto
    {
        public uint city;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZoneSetCityMsg_76_14()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19470 = 76 * 256 + 14.
            return 19470;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.city = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// Carries one byte sex and no status code.
    /// </summary>
    public class ZoneSetSexMsg_76_13 : BaseProto
    {
        public byte sex;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZoneSetSexMsg_76_13()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19469 = 76 * 256 + 13.
            return 19469;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.sex = proto_util.readUByte(msdata);
            }
        }
    }
    /// <summary>
    /// The whole payload is a list of PZoneShake entries.
    /// </summary>
    public class ZoneShakeMsg_76_8 : BaseProto
    {
        public List<PCustomDataType.PZoneShake> info;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZoneShakeMsg_76_8()
        {
            // Allocated before the bridge check, as in the other list-bearing classes.
            this.info = new List<PCustomDataType.PZoneShake>();
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19464 = 76 * 256 + 8.
            return 19464;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                PCustomDataType.PZoneShake.readLoop(msdata, this.info);
            }
        }
    }
    /// <summary>
    /// The same fourteen-field layout as ZoneMomentsShowMsg_76_37, except that slot ten is a byte
    /// showType.
    /// </summary>
    public class ZoneShowMsg_76_11 : BaseProto
    {
        public ushort code;

        public byte chatType;

        public ulong roleId;

        public string name;

        public ulong fightPoint;

        public byte sex;

        public byte job;

        public ushort lvl;

        public byte vip;

        public byte showType;

        public string customIcon;

        public byte chatBeautify;

        public ushort photoFrame;

        public ushort chatBubble;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public ZoneShowMsg_76_11()
        {
            // Both strings start as string.Empty, so they are non-null before read.
            this.name = string.Empty;
            this.customIcon = string.Empty;
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19467 = 76 * 256 + 11.
            return 19467;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
                this.chatType = proto_util.readUByte(msdata);
                this.roleId = proto_util.readULong(msdata);
                // A variable-length string between two fixed-width fields; fightPoint starts
                // wherever readString stops.
                this.name = proto_util.readString(msdata);
                this.fightPoint = proto_util.readULong(msdata);
                this.sex = proto_util.readUByte(msdata);
                this.job = proto_util.readUByte(msdata);
                this.lvl = proto_util.readUShort(msdata);
                this.vip = proto_util.readUByte(msdata);
                // One byte here, where the 76_37 message has a uint; the two layouts differ in
                // length from this field on.
                this.showType = proto_util.readUByte(msdata);
                this.customIcon = proto_util.readString(msdata);
                this.chatBeautify = proto_util.readUByte(msdata);
                this.photoFrame = proto_util.readUShort(msdata);
                this.chatBubble = proto_util.readUShort(msdata);
            }
        }
    }
    /// <summary>
    /// A uint code followed by a byte answer.
    /// </summary>
    public class LoveAnswerCallMsg_77_15 : BaseProto
    {
        public uint code;

        public byte answer;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public LoveAnswerCallMsg_77_15()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19727 = 77 * 256 + 15, the first of the 77 group in this file following the same
            // pattern.
            return 19727;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                // code is read as a uint, not the ushort most classes here use, so it occupies a
                // wider slot before answer; changing the reader would shift answer.
                this.code = proto_util.readUInt(msdata);
                this.answer = proto_util.readUByte(msdata);
            }
        }
    }
    /// <summary>
    /// A ushort code followed by a ulong roleId.
    /// </summary>
    public class LoveAnwserRequestMsg_77_3 : BaseProto
    {
        public ushort code;

        public ulong roleId;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public LoveAnwserRequestMsg_77_3()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19715 = 77 * 256 + 3.
            return 19715;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
                this.roleId = proto_util.readULong(msdata);
            }
        }
    }
    /// <summary>
    /// Four scalar values followed by a list of bytes.
    /// </summary>
    public class LoveBabyInfoMsg_77_6 : BaseProto
    {
        public byte level;

        public uint exp;

        public byte feedTimes;

        public byte maxFeedTimes;

        /// <summary>
        /// Filled by proto_util.readLoopUByte, a shared helper, rather than by a loop reader on an
        /// element type.
        /// </summary>
        public List<byte> awardLevels;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public LoveBabyInfoMsg_77_6()
        {
            // Allocated before the bridge check, so the list passed to readLoopUByte is non-null.
            this.awardLevels = new List<byte>();
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19718 = 77 * 256 + 6.
            return 19718;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.level = proto_util.readUByte(msdata);
                this.exp = proto_util.readUInt(msdata);
                // feedTimes and maxFeedTimes are separate bytes (0 to 255 each); read takes both
                // as sent and checks no relation between them.
                this.feedTimes = proto_util.readUByte(msdata);
                this.maxFeedTimes = proto_util.readUByte(msdata);
                // Comes last, after the four scalars; any change to the scalar widths above would
                // make this loop start in the wrong place.
                proto_util.readLoopUByte(msdata, this.awardLevels);
            }
        }
    }
    /// <summary>
    /// A ushort code followed by a byte level.
    /// </summary>
    public class LoveBabyLevelRewardMsg_77_9 : BaseProto
    {
        public ushort code;

        public byte level;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public LoveBabyLevelRewardMsg_77_9()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19721 = 77 * 256 + 9.
            return 19721;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
                this.level = proto_util.readUByte(msdata);
            }
        }
    }
    /// <summary>
    /// A ushort code followed by a byte flag.
    /// </summary>
    public class LoveBreakUpMsg_77_2 : BaseProto
    {
        public ushort code;

        public byte flag;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public LoveBreakUpMsg_77_2()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19714 = 77 * 256 + 2.
            return 19714;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
                this.flag = proto_util.readUByte(msdata);
            }
        }
    }
    /// <summary>
    /// Starts with a byte show and carries no status code, followed by a ulong loveId and a string
    /// loveName.
    /// </summary>
    public class LoveBreakUpTipsMsg_77_22 : BaseProto
    {
        public byte show;

        public ulong loveId;

        public string loveName;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public LoveBreakUpTipsMsg_77_22()
        {
            // loveName starts as string.Empty, so a fresh instance holds no null string.
            this.loveName = string.Empty;
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19734 = 77 * 256 + 22.
            return 19734;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.show = proto_util.readUByte(msdata);
                this.loveId = proto_util.readULong(msdata);
                // The final, variable-length field; nothing after it depends on its length.
                this.loveName = proto_util.readString(msdata);
            }
        }
    }
    /// <summary>
    /// A ushort code followed by two uint values, id and expire.
    /// </summary>
    public class LoveBuyMountMsg_77_19 : BaseProto
    {
        public ushort code;

        public uint id;

        public uint expire;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public LoveBuyMountMsg_77_19()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19731 = 77 * 256 + 19.
            return 19731;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
                // id and expire are both uint and read back to back, so swapping these two lines
                // would still run, but each value would end up in the other field.
                this.id = proto_util.readUInt(msdata);
                this.expire = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// A uint code, a ulong id, a string name and a uint mapid.
    /// </summary>
    public class LoveCallMsg_77_14 : BaseProto
    {
        public uint code;

        public ulong id;

        public string name;

        public uint mapid;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public LoveCallMsg_77_14()
        {
            // name is given a non-null default until read runs.
            this.name = string.Empty;
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19726 = 77 * 256 + 14.
            return 19726;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                // Like LoveAnswerCallMsg_77_15, this reads code as a uint rather than a ushort.
                this.code = proto_util.readUInt(msdata);
                this.id = proto_util.readULong(msdata);
                this.name = proto_util.readString(msdata);
                // Read after the variable-length name, so its position in the stream depends on
                // how many bytes readString consumed.
                this.mapid = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// Carries a single byte time and no status code.
    /// </summary>
    public class LoveCallTimeMsg_77_17 : BaseProto
    {
        public byte time;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public LoveCallTimeMsg_77_17()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19729 = 77 * 256 + 17.
            return 19729;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.time = proto_util.readUByte(msdata);
            }
        }
    }
    /// <summary>
    /// A ushort code, a ushort myLvl, a uint myFaith and a ushort loveLvl.
    /// </summary>
    public class LoveDonateMsg_77_31 : BaseProto
    {
        public ushort code;

        public ushort myLvl;

        public uint myFaith;

        public ushort loveLvl;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public LoveDonateMsg_77_31()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19743 = 77 * 256 + 31.
            return 19743;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
                this.myLvl = proto_util.readUShort(msdata);
                // The one uint in a run of ushorts; reading it with a narrower reader would put
                // its remaining part into loveLvl.
                this.myFaith = proto_util.readUInt(msdata);
                this.loveLvl = proto_util.readUShort(msdata);
            }
        }
    }
    /// <summary>
    /// Carries a single byte isPass and no status code.
    /// </summary>
    public class LoveDungeonInfoMsg_77_23 : BaseProto
    {
        public byte isPass;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public LoveDungeonInfoMsg_77_23()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19735 = 77 * 256 + 23.
            return 19735;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.isPass = proto_util.readUByte(msdata);
            }
        }
    }
    /// <summary>
    /// Carries only a ushort code.
    /// </summary>
    public class LoveEnterLoveDungeonMsg_77_32 : BaseProto
    {
        public ushort code;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public LoveEnterLoveDungeonMsg_77_32()
        {
            XLua.DelegateBridge fromPool = _c__Hotfix0_ctor;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp16((object)this);
            }
        }

        public static int getCode()
        {
            XLua.DelegateBridge fromPool = __Hotfix0_getCode;
            if (fromPool != null)
            {
                return fromPool.__Gen_Delegate_Imp18();
            }
            // 19744 = 77 * 256 + 32.
            return 19744;
        }

        public void read(MemoryStream msdata)
        {
            XLua.DelegateBridge fromPool = __Hotfix0_read;
            if (fromPool != null)
            {
                fromPool.__Gen_Delegate_Imp29((object)this, (object)msdata);
            }
            else
            {
                this.code = proto_util.readUShort(msdata);
            }
        }
    }
}
