/*
 * Record of ten public fields with no methods.
 */
namespace com.game.data {
    public class SysChapterVo {
        
        public uint unikey;
        
        public uint id;
        
        public string name;
        
        public uint type;
        
        public uint elf;
        
        public uint task_finish;
        
        public string condition_desc;
        
        public string title_desc;
        
        public string talk;
        
        /// <summary>
        /// This is the only signed numeric field here, so it alone can carry a negative value.
        /// </summary>
        public int skillicon;
    }
}
