/*
 * Serializable record of five public fields; name and desc default to null, and id and type to
 * zero.
 */
namespace com.game.data {
    using System;
    
    
    [Serializable()]
    public class SysDailyBuffVo {
        
        public uint unikey;
        
        public int id;
        
        public int type;

        public string name;

        public string desc;
    }
}
