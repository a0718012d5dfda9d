/*
 * Three-field record with no methods; goods_reward is a single string that stays null until set.
 */
namespace com.game.data {
    public class SysChallengeGodReward {
        
        public uint unikey;
        
        public int id;

        public string goods_reward;
    }
}
