/*
 * Plain record of six public fields with no behaviour; extra_reward is a string that stays null
 * until set.
 */
namespace com.game.data {
    public class SysAdventure {
        
        public uint unikey;
        
        public int map_id;
        
        public int gold_reward;
        
        public int expedition;
        
        public string extra_reward;

        public int level;
    }
}
