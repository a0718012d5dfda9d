/*
 * Holds a spellbook's level and its owner's display, and looks up the spellbook config row and its
 * talent skill from BaseDataMgr when they are read.
 */
using com.game.manager;
using com.u3d.bases.display.character;
using System;
using UnityEngine;

namespace com.game.vo
{
    [Serializable]
    public class SpellbookVo : BaseRoleVo
    {
        private com.game.data.SysSpellbook _spellbookVo;
        public uint m_Lvl;
        public PlayerDisplay m_MasterDisplay; //拥有精灵

        public SpellbookVo()
        {
        }

        public com.game.data.SysSpellbook SpellbookInfo
        {
            get
            {
                // The level itself is the lookup id, so the row is fetched again when nothing is
                // cached or when m_Lvl no longer matches the cached row's level.
                if (this._spellbookVo == null || ((long) this.m_Lvl) != this._spellbookVo.level)
                {
                    this._spellbookVo = BaseDataMgr.instance.GetDataById<com.game.data.SysSpellbook>(this.m_Lvl);
                }
                return this._spellbookVo;
            }
        }

        public com.game.data.SysSkillBaseVo TalentSkill
        {
            get
            {
                // Not cached, so every read does a fresh lookup by the current row's talent_skill.
                return (com.game.data.SysSkillBaseVo) BaseDataMgr.instance.GetDataById<com.game.data.SysSkillBaseVo>(
                    this.SpellbookInfo.talent_skill);
            }
        }
    }
}
