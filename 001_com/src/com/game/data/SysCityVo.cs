/*
 * Record with no methods; lvl is a byte, so it holds only 0 to 255.
 */
namespace com.game.data {
    public class SysCityVo {
        
        public uint unikey;
        
        public uint id;
        
        public byte lvl;
        
        public string name;
        
        public uint[] sub;
    }
}
