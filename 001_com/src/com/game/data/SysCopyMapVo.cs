/*
 * Serializable record of public fields with no behaviour.
 */
namespace com.game.data {
    using System;
    
    
    [Serializable()]
    public class SysCopyMapVo {
        
        public uint unikey;
        
        public int id;
        
        /// <summary>
        /// This field is a uint while id and parentId are ints, so moving a value between them
        /// needs an explicit cast.
        /// </summary>
        public uint mapId;
        
        public int queue;
        
        public int parentId;
        
        public string name;
        
        public string remark;
        
        public int x;
        
        public int y;
        
        public string icon;
        
        /// <summary>
        /// This id is a string, not a number, and it stays null until assigned.
        /// </summary>
        public string goodsId;
        
        public string animation;
        
        public int level;
        
        public int vigour;
    }
}
