/*
 * Holds the places of one trump group as rows of LingBaoGroupItemVO and turns them into flat
 * lists. The constructor builds a single open row of PLACES empty places. GetLingBaoVOList
 * flattens all rows in order, and GetZiFuLingBaoList resolves each filled place to its TrumpVo
 * through TrumpChoiceMode.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Trump
{
    /// <summary>A trump group laid out in rows of places, as the group panel shows it.</summary>
    public class LingBaoGroupVO
    {
        public const int PLACES = 4;
        public TRUMP_GROUP_TYPE groupType;
        public List<List<LingBaoGroupItemVO>> group = new List<List<LingBaoGroupItemVO>>();

        public LingBaoGroupVO(TRUMP_GROUP_TYPE groupType)
        {
            this.groupType = groupType;
            List<LingBaoGroupItemVO> row = new List<LingBaoGroupItemVO>();
            for (int i = 0; i < PLACES; i++)
            {
                // Each place starts with id 0 and an empty name, already open.
                LingBaoGroupConfigVO config = new LingBaoGroupConfigVO(0, string.Empty);
                config.isOpen = true;
                row.Add(new LingBaoGroupItemVO(groupType, config));
            }
            group.Add(row);
        }

        public List<LingBaoGroupItemVO> GetLingBaoVOList()
        {
            List<LingBaoGroupItemVO> list = new List<LingBaoGroupItemVO>();
            foreach (List<LingBaoGroupItemVO> row in group)
            {
                list.AddRange(row);
            }
            return list;
        }

        public List<TrumpVo> GetZiFuLingBaoList()
        {
            List<TrumpVo> list = new List<TrumpVo>();
            foreach (LingBaoGroupItemVO item in GetLingBaoVOList())
            {
                // lingbaoID 0 marks an empty place and is skipped without a lookup; an id the mode
                // does not resolve is skipped as well.
                TrumpVo vo = item.lingbaoID == 0 ? null : Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(item.lingbaoID, groupType);
                if (vo != null) list.Add(vo);
            }
            return list;
        }
    }
}
