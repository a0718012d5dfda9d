using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display;

namespace com.game.vo
{
    /// <summary>
    /// A monster of the scene: its table row (MonsterVO), whether it plays by itself (NoAi), and
    /// whom it hates, first come first (HatredValues).
    /// </summary>
    public class MonsterVo : BaseRoleVo
    {
        public static readonly int MONSTER_DATA_HP_UPDATE = 201;

        /// <summary>The monster table's AI kinds (SysMonsterVo.type), as MonsterType numbers them.</summary>
        public enum Monster_Ai_Type
        {
            MONSTER_AI_TYPE_2 = 2,
            MONSTER_AI_TYPE_5 = 5,
            MONSTER_AI_TYPE_6 = 6,
            MONSTER_AI_TYPE_9 = 9
        }

        public enum MON_TYPE
        {
            BOSS = 11
        }

        public SysMonsterVo MonsterVO;
        private uint _monsterId;

        /// <summary>The monster's id; setting it takes its row of the monster table (MonsterVO).</summary>
        public uint monsterId
        {
            get { return this._monsterId; }
            set { this._monsterId = value; this.MonsterVO = BaseDataMgr.instance.getSysMonsterVo(value); }
        }
        public int lvl;
        public bool NoAi;
        public bool isProtectTaskNpc;
        public bool isRobot;
        // A robot's player (the mirror of a player that the monster fights as).
        public PCustomDataType.PRobot robot;
        // The monster's shield: what is left of it and its full size.
        public int CurSheldDef;
        public int MaxShielDef;

        /// <summary>The monster's head icon (its table row's).</summary>
        public int Icon
        {
            get { return this.MonsterVO == null ? 0 : this.MonsterVO.icon; }
        }
        public List<Hatred> HatredValues = new List<Hatred>();

        public bool isHaveHatred
        {
            get { return this.HatredValues.Count > 0; }
        }

        public static uint long2int(ulong id)
        {
            return (uint) id;
        }

        /// <summary>The one that hit the monster goes last in its hatred list, once.</summary>
        public void AddHatred(BaseDisplay enemy)
        {
            if (enemy == null || this.HatredValues.Exists(h => h.id == enemy.GetVo().Id))
            {
                return;
            }
            this.HatredValues.Add(new Hatred { type = enemy.Type, id = enemy.GetVo().Id });
        }

        /// <summary>A monster of the player's own guild (guild boss, guild events) is no enemy of his.</summary>
        public bool isMyGuildMonster(PlayerVo player)
        {
            return this.guildId != 0 && this.guildId == player.guildId;
        }
    }
}
