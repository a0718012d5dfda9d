/*
 * Serializable record whose two list fields are plain strings; nothing here splits or parses them.
 */
namespace com.game.data {
    using System;
    
    
    [Serializable()]
    public class SysCopyPointVo {
        
        public uint unikey;
        
        public string typeList;
        
        public string posList;
    }
}
