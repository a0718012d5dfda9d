/*
 * Record of seven public fields that mixes unsigned ids with signed condition, reward and go
 * values; it has no behaviour.
 */
namespace com.game.data {
    public class SysChapterReward {
        
        public uint unikey;
        
        public uint id;
        
        public uint chapter;
        
        public int condition;

        public string name;

        public int reward;
        
        public int go;
    }
}
