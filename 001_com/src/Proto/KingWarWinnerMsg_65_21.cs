/*
 * Decodes one PKwWinner: read hands the stream entirely to role.read, so the constructor must
 * create role before read is called.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;

    public class KingWarWinnerMsg_65_21 : BaseProto
    {
        public PKwWinner role;

        public KingWarWinnerMsg_65_21()
        {
            this.role = new PKwWinner();
        }

        public static int getCode() => 
            0x4115;

        public void read(MemoryStream msdata)
        {
            this.role.read(msdata);
        }
    }
}
