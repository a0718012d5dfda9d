/*
 * Serializable record of thirteen public fields; apart from the uint key, each one is an int or a
 * string, and there are no methods.
 */
namespace com.game.data {
    using System;
    
    
    [Serializable()]
    public class SysDaemonislandVo {
        
        public uint unikey;
        
        public int id;
        
        public int type;
        
        public int parentId;
        
        public string list;
        
        public string name;
        
        public string icon;
        
        public string monster_icon;

        public string boss_icon;

        /// <summary>
        /// The three award fields are separate strings rather than an array, so code must read each
        /// one by name.
        /// </summary>
        public string award1;
        
        public string award2;
        
        public string award3;

        public string remark;
    }
}
