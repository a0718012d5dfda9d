using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Trump
{
    /// <summary>Finds a trump of the player by its instance id for the group panels.</summary>
    public class TrumpChoiceMode : BaseMode<TrumpChoiceMode>
    {
        public TrumpVo getTrumpVoById(uint id, TRUMP_GROUP_TYPE groupType)
        {
            return Singleton<TrumpMode>.Instance.GetTrumpById(id);
        }
    }
}
