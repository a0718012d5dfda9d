/*
 * One category's table row with its maximum and current level sums.
 */
namespace Assets.Scripts.com.game.module.BossBook
{
    using global::com.game.data;

    public class BossBookVO
    {
        public SysBossCardTypeVo vo;
        public uint total;
        public uint cur;
    }
}
