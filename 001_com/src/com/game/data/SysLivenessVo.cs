/*
 * Field-only class: an icon number and jagged reward rows.
 */
namespace com.game.data
{
    public class SysLivenessVo
    {
        public uint unikey;
        public uint icon;
        public uint[][] reward;
    }
}
