/*
 * Three-field record with no methods; goods_reward here is a jagged int array rather than a
 * string.
 */
namespace com.game.data {
    public class SysChallengeGodVo {
        
        public uint unikey;
        
        public int id;
        
        public int[][] goods_reward;
    }
}
