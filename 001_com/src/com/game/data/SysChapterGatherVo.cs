/*
 * Public-field record with no methods; att is a flat uint array, and the text fields default to
 * null.
 */
namespace com.game.data
{
    public class SysChapterGatherVo
    {
        public uint unikey;
        public uint id;
        public uint chapter;
        public string name;
        public uint icon;
        public uint task_id;
        public string condition_desc;
        public uint[] att;
    }
}
