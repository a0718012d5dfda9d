/*
 * Record of public fields with no behaviour; the arrays and strings start null.
 */
namespace com.game.data {
    public class SysChouJiangReward {
        
        public uint unikey;
        
        public int type;
        
        public int lvl;
        
        public int item;
        
        public string special;
        
        public uint model_type;
        
        public uint[] model;
        
        public int model_ratio;
        
        public int[] show_angle;
        
        public int model_hight;
        
        /// <summary>
        /// Jagged uint array; the inner arrays may differ in length and any of them may be null.
        /// </summary>
        public uint[][] show_reward;
    }
}
