/*
 * Serializable record of public fields with no methods; numbers default to zero and strings to
 * null.
 */
namespace com.game.data {
    using System;
    
    
    [Serializable()]
    public class SysAchieveVo {
        
        public uint unikey;
        
        public int id;

        public int type;

        public string describe;

        public string condition;

        public string reward;
    }
}
