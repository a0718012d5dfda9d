/*
 * Serializable record of four public fields; value is kept as a string, and nothing here parses
 * it.
 */
namespace com.game.data {
    using System;
    
    
    [Serializable()]
    public class SysConfigVo {
        
        public uint unikey;
        
        public int num;
        
        public string name;
        
        public string value;
    }
}
