/*
 * Serializable record of public fields with no methods.
 */
namespace com.game.data {
    using System;
    
    
    [Serializable()]
    public class SysDailyDescVo {
        
        public uint unikey;
        
        public int id;
        
        public int output;
        
        public int type;
        
        public int subtype;
        
        public string name;
        
        public int lvl;
        
        /// <summary>
        /// times_min and times_max are separate ints, and nothing here relates them to each other.
        /// </summary>
        public int times_min;
        
        public int times_max;
        
        public int count_down;
        
        public string npc;
        
        public string entrust;
        
        public string desc;
        
        public int exp_index;
        
        public int silver_index;
        
        /// <summary>
        /// A string, unlike the int exp_index and silver_index fields next to it.
        /// </summary>
        public string item_index;
        
        public int show_box;
        
        public int entrust_id;
    }
}
