/*
 * Role data for a dancer, keyed by dancerId. Its advance table row and name fall back to table
 * lookups, and its skill list is built from the advance row. The master's player data and display
 * are kept alongside it.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;

namespace com.game.vo
{
    [Serializable]
    public class DancerVo : BaseRoleVo
    {
        private SysDancerAdvanceVo _sysAdvance;
        public PlayerVo MasterVo;
        public PlayerDisplay MasterDisplay;
        private List<DancerNormalSkillVo> _normalskillList;
        private UInt32 _dancerid;
        private string _name = string.Empty;
        public byte group;
        public byte set;

        public UInt32 dancerId
        {
            get { return _dancerid; }
            set { _dancerid = value; }
        }

        public List<DancerNormalSkillVo> normalSkillList
        {
            // Builds a new list on every read, so changes made to a returned list are lost on the
            // next access.
            get { return CreateDancerNormalSkillList(dancerId); }
        }

        public string Name
        {
            get
            {
                // Any non-empty name that was set overrides the table name; setting it back to
                // empty restores the table name.
                if (_name != string.Empty)
                {
                    return _name;
                }
                return SysAdvance.name;
            }
            set { _name = value; }
        }

        public SysDancerAdvanceVo SysAdvance
        {
            get
            {
                // Cached on first read and not reloaded if dancerId changes afterwards.
                if (_sysAdvance == null)
                {
                    _sysAdvance = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>(dancerId);
                }
                return _sysAdvance;
            }
        }

        /// <summary>
        /// The returned list always holds exactly one entry, the advance row's talent skill,
        /// already marked open.
        /// </summary>
        public static List<DancerNormalSkillVo> CreateDancerNormalSkillList(UInt32 dancerId)
        {
            SysDancerAdvanceVo vo = BaseDataMgr.instance.GetSysDancerAdvance(dancerId);
            List<DancerNormalSkillVo> list = new List<DancerNormalSkillVo>();
            DancerNormalSkillVo skillvo = new DancerNormalSkillVo();
            skillvo.id = vo.talent_skill;
            skillvo.isOpen = true;
            list.Add(skillvo);
            return list;
        }
    }
}
