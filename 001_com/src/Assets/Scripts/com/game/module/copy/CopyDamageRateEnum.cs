/*
 * Copy damage rates with explicit values rising from C 1 to S 4.
 */
namespace Assets.Scripts.com.game.module.copy
{
    public enum CopyDamageRateEnum
    {
        C = 1,
        B = 2,
        A = 3,
        S = 4,
    }
}
