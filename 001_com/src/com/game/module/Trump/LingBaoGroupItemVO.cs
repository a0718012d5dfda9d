using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Trump
{
    /// <summary>One place of a trump group: the trump in it (lingbaoID, 0 when empty) and its helpers.</summary>
    public class LingBaoGroupItemVO
    {
        public uint lingbaoID;
        public TRUMP_GROUP_TYPE groupType;
        public List<uint> trumpIDList = new List<uint>();
        public LingBaoGroupConfigVO config;

        public LingBaoGroupItemVO(TRUMP_GROUP_TYPE groupType, LingBaoGroupConfigVO config)
        {
            this.groupType = groupType;
            this.config = config;
        }

        public ulong getFight()
        {
            TrumpVo vo = lingbaoID == 0 ? null : Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(lingbaoID, groupType);
            return vo == null ? 0 : vo.FightPoint;
        }
    }
}
