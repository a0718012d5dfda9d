/*
 * Record of five public fields; icon is a string here and boss_card is a uint array.
 */
namespace com.game.data {
    public class SysBossCardTypeVo {
        
        public uint unikey;
        
        public uint id;
        
        public string icon;
        
        public string name;
        
        public uint[] boss_card;
    }
}
