using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using PCustomDataType;

namespace com.game.vo
{
    /// <summary>
    /// A player of the scene (the hero is MeVo): besides the role's attributes, its social side
    /// (guild, camp, love, titles), the fight spirit it wears and the trumps (lingBaoList) and
    /// companions (guard, dancer, spellbook) that follow it.
    /// </summary>
    public class PlayerVo : BaseRoleVo
    {
        public static readonly int DATA_TITLE_UPDATE = 2;

        /// <summary>A follower (fight spirit and the like) rather than a player of its own.</summary>
        public bool IsFollow()
        {
            return this.followMasterId != 0;
        }

        public byte vip;
        public int sex;
        public byte campGroup;
        public byte fightCamp;
        public ulong fightPoint;
        public bool isMachine;
        public string custom_icon = string.Empty;
        // PK evil; 200 and more names the player red.
        public ushort Evil;

        public bool IsRedName
        {
            get { return this.Evil >= 200; }
        }

        public ulong followMasterId;
        /// <summary>Shown with the partner it follows (FollowLovePlayer).</summary>
        public bool IsFollowLove;
        /// <summary>Told once PlayerMgr has made the player's display (robots).</summary>
        public System.Action<com.u3d.bases.display.character.PlayerDisplay> CreateCallBack;
        /// <summary>The elf that goes with the player.</summary>
        public ElfNVo m_ElfVo;
        /// <summary>The row of the player's job (his model and skills).</summary>
        public SysRoleBaseInfoVo SysRoleBaseInfo
        {
            get { return BaseDataMgr.instance.GetSysRoleBaseInfo(this.job); }
        }
        public string guildName = string.Empty;
        public byte guildPosition;
        public ulong loveId;
        public string loveName = string.Empty;
        public LoveState loveState;
        public byte nameColorChange;
        public int stageLevel;
        public uint medalID;
        public byte FameTitleId;
        public byte AchieveLvl;
        public List<uint> titleList = new List<uint>();
        public PWorkFightSpirit FightSpirit;
        public PWorkFightSpirit NeedCreateFightSpirit;
        public bool isHaveFightSpirit;
        public GuardVo guardVO;
        public DancerVo dancerVo;
        public SpellbookVo spellbookVo;
        public List<TrumpVo> lingBaoList = new List<TrumpVo>();
        public List<List<TrumpVo>> groupTrumpList = new List<List<TrumpVo>>();
        /// <summary>The formation in use, counted from 1.</summary>
        public int currTrumpGroup;

        public bool HasLingBao
        {
            get { return this.lingBaoList.Count > 0; }
        }

        public TrumpVo GetLingBaoVO(uint id)
        {
            return this.lingBaoList.Find(trump => trump.Id == id);
        }

        /// <summary>A pet of the player: its master is he.</summary>
        public void AddLingBaoVO(TrumpVo trump)
        {
            trump.MasterVo = this;
            this.lingBaoList.Add(trump);
        }

        public void ClearLingBaoList()
        {
            this.lingBaoList.Clear();
        }

        /// <summary>The achievement or fame level changed: the title over the head follows.</summary>
        public void UpdateTitleInfo()
        {
            this.DataUpdate(DATA_TITLE_UPDATE);
        }
    }
}
