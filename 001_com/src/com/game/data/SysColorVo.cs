/*
 * Five signed int fields plus an unsigned key, with no methods or validation.
 */
namespace com.game.data {
    public class SysColorVo {
        
        public uint unikey;
        
        public int item;
        
        public int number;
        
        public int need_lvl;
        
        public int effect;
    }
}
