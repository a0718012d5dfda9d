/*
 * Broadcasts UPDATE_FORGING to registered listeners when ForgingControl receives a successful
 * forge reply.
 */
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.game.module.fight;

namespace Assets.Scripts.com.game.module.Alchemy.Forging
{
    public class ForgingMode : BaseMode<ForgingMode>
    {
        public const int UPDATE_FORGING = 49;

        public void UpdateForging()
        {
            DataUpdate(UPDATE_FORGING);
        }
    }
}
