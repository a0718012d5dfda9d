/*
 * One dancer skill entry: an id, an open flag and its skill table row.
 */
using com.game.data;
using com.game.manager;

namespace com.game.vo
{
    public class DancerNormalSkillVo
    {
        public uint id;
        public bool isOpen;
        private SysSkillBaseVo _skillInfo;

        public SysSkillBaseVo skillInfo
        {
            get
            {
                // Loaded once and cached; unlike the convoy and elf rows, changing id later does
                // not reload it.
                if (_skillInfo == null)
                {
                    _skillInfo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
                }
                return _skillInfo;
            }
        }
    }
}
