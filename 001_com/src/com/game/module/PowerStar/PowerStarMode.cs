/*
 * Holds the star feature state for listeners. info is the latest info reply, patched by later
 * replies in PowerStarControl, and the constants name the update codes 1-4. GetBagAllItemCount
 * returns the number of entries in PowerMode's bag, or 0 when the bag is null.
 */
namespace com.game.module.PowerStar
{
    using Assets.Scripts.com.game.module.Power;
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.net;
    using Proto;
    using System.Collections.Generic;

    public class PowerStarMode : BaseMode<PowerStarMode>
    {
        public const int UPDATE_INFO = 1;
        public const int UPDATE_HIT = 2;
        public const int UPDATE_REFRESH = 3;
        public const int UPDATE_BUY = 4;
        public PowerStarInfoMsg_57_1 info;

        public uint GetBagAllItemCount()
        {
            uint num = 0;
            List<PCustomDataType.PPower> bagList = Singleton<PowerMode>.Instance.bagList;
            if (bagList != null)
            {
                for (int i = 0; i < bagList.Count; i++)
                {
                    num += 1;
                }
            }
            return num;
        }
    }
}
