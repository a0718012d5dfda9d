/*
 * Keeps the client-side elf state: the team in m_elfList, the owned elves in m_ElfStoreList, the
 * skill pair list and the current skill id. Handlers that take the Msg_110 server messages fill
 * this state. Each handler then calls DataUpdate with one of the UPDATE_ codes so listeners can
 * redraw. Red-dot tip flags are computed lazily: handlers set NeedReCheckTips, and the next read
 * of any tip property recomputes all of them from the team, the store and GoodsMode bag counts.
 * Static helpers turn SysElfVo, SysEquipVo and SysSkillBaseVo rows into property dictionaries,
 * fight values, quality labels, colours and icons. Several handlers also update MeVo and the
 * hero's passive skill controller, or ask ElfControl to resend the team request so m_elfList is
 * reloaded from the server.
 */
using Com.Game.Module.Elf;
using com.game.data;
using com.game.manager;
using com.game.vo;
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Flower;
using com.game.module.Achievement;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Guild;
using Com.Game.Module.Camp;
using com.game.module.test;

namespace Com.Game.Module.Elf
{
    /// <summary>
    /// The module is reached through Singleton&lt;ElfMode&gt;.Instance, and every state change ends
    /// in DataUpdate with one of the codes below. The code values are not contiguous, so a new code
    /// must not reuse an existing number.
    /// </summary>
    class ElfMode : BaseMode<ElfMode>
    {
        ///更新精灵队伍信息
        public const int UPDATE_ELF_ELFLIST = 1;
        /// 更新精灵库
        public const int UPDATE_ELF_STORE = 2;
        /// 精灵升级
        public const int UPDATE_ELF_LVL = 3;
        /// 精灵进阶
        public const int UPDATE_ELF_ADVANCE = 4;
        /// 精灵升星
        public const int UPDATE_ELF_STAR = 5;
        /// 精灵激活
        public const int UPDATE_ELF_ACTICE = 7;
        /// 精灵制造
        public const int UPDATE_ELF_GENERATE = 8;
        /// 更新部分精灵库数据
        public const int UPDATE_ELF_STORE_PART = 9;
        /// 精灵销毁
        public const int UPDATE_ELF_DESTROY = 12;
        /// 精灵特性信息
        public const int UPDATE_ELF_EARN_LIST = 14;
        /// 精魄融合
        public const int UPDATE_ELF_EARN_FIGURE = 15;
        /// 精灵点魂
        public const int UPDATE_ELF_EARN_SOUL = 16;
        /// 精灵组合
        public const int UPDATE_ELF_EARN_COMBINE = 17;
        /// 精灵技能列表
        public const int UPDATE_ELF_EARN_SkillList = 18;
        /// 精灵技能设置
        public const int UPDATE_ELF_EARN_SkillOn = 19;

        /// 精灵等级最大值
        public const int ELF_LVL_MAX = 25;
        /// 精灵队伍数量值
        public const int ELF_GROUP_SIZE = 6; 
        /// 精灵
        public List<PElf> m_elfList = new List<PElf>();//as_0500 左侧队伍ElfGroupItem
        /// 是否显示聊天框气泡
        private bool _isShowQiPao = false;

        /// <summary>
        /// While this stays 0, the ID getter prefers the team member in slot 1. Any other value
        /// makes ID return the stored _id.
        /// </summary>
        public uint elfID = 0;
        private uint _id;
        /// <summary>
        /// Resolves the instance id of the elf the hero shows. Example: elfID is 0 and the team has
        /// elves in slots 1 and 3, so the slot-1 elf's id comes back. With no slot-1 elf, an empty
        /// team or a non-zero elfID, the setter's _id is returned, and it starts at 0.
        /// </summary>
        public uint ID
        {
            get
            {
                if (elfID == 0 && m_elfList != null && m_elfList.Count != 0)
                {
                    foreach (PElf elfvo in m_elfList)
                    {
                        if (elfvo.pos == 1)
                        {
                            return elfvo.id;
                        }
                    }
                    return _id;
                }
                return _id;
            }

            set { _id = value; }
        }

        /// <summary>
        /// True when the ID elf is found in the store list with star 6 or more. An ID of 0 or an
        /// elf missing from the store gives false, because only the store is searched, not the team
        /// list.
        /// </summary>
        public bool IsTrailing
        {
            get
            {
                if (ID != 0 && GetElfByID(ID)!=null && GetElfByID(ID).star >= 6)
                {
                    return true;
                }
                return false;
            }       
        }

        /// <summary>
        /// Reads the three flags through the singleton instance. When this runs inside a recheck,
        /// NeedReCheckTips is already false, so these property reads return the cached fields and
        /// do not start another recheck.
        /// </summary>
        public bool checkQiPqoTips()
        {
            return Singleton<ElfMode>.Instance.isUpLvlTips || Singleton<ElfMode>.Instance.IsUpStarTips ||Singleton<ElfMode>.Instance.IsUpFulinTips;
        }
        
        //是否显示气泡
        public bool ShowQiPao
        {
            // Returns the cached bubble flag without looking at NeedReCheckTips. It is only
            // current after one of the tip properties has run its recheck.
            get 
            {
                return _isShowQiPao;
            }
        }

        /// 携带精灵是否可提升;
        private bool _isUpStarTips = false;
        /// <summary>
        /// All five tip getters share the same lazy recheck. The first read after NeedReCheckTips
        /// is set recomputes every flag, and later reads return the cached values until a handler
        /// sets the flag again.
        /// </summary>
        public bool IsUpStarTips
        {
            get
            {
                if (this.NeedReCheckTips)
                {
                    // The flag must be cleared before the Elf...Tips calls. checkQiPqoTips reads
                    // these properties again and would otherwise re-enter this block.
                    this.NeedReCheckTips = false;
                    this._isUpLvlTips = this.ElfUpLvlTips();
                    this._isUpStarTips = this.ElfUpStarTips();
                    this._isEquipTips = this.ElfEquipTips();
                    this._isSoulips = this.ElfSoulTips();
                    this._isShowQiPao = checkQiPqoTips();
                    this._isUpFuLinTips = this.ElfFuLinTips();
                }
                return _isUpStarTips;
            }

            // A value set here is replaced at the next recheck once NeedReCheckTips becomes true.
            set { _isUpStarTips = value; }
        }

        /// 精灵可升级
        private bool _isUpLvlTips = false;
        /// <summary>
        /// Same lazy recheck as IsUpStarTips; the result is whether any team elf can still level
        /// up.
        /// </summary>
        public bool isUpLvlTips
        {
            get
            {
                if (this.NeedReCheckTips)
                {
                    this.NeedReCheckTips = false;
                    this._isUpLvlTips = this.ElfUpLvlTips();
                    this._isUpStarTips = this.ElfUpStarTips();
                    this._isEquipTips = this.ElfEquipTips();
                    this._isSoulips = this.ElfSoulTips();
                    this._isShowQiPao = checkQiPqoTips();
                    this._isUpFuLinTips = this.ElfFuLinTips();
                }
                return _isUpLvlTips;
            }
            set { _isUpLvlTips = value; }
        }

        /// 栏位可附灵
        private bool _isUpFuLinTips = false;
        /// <summary>
        /// Same lazy recheck; the result is whether a team elf has a free attach slot and a
        /// suitable store elf exists.
        /// </summary>
        public bool IsUpFulinTips
        {
            get
            {
                if (this.NeedReCheckTips)
                {
                    this.NeedReCheckTips = false;
                    this._isUpLvlTips = this.ElfUpLvlTips();
                    this._isUpStarTips = this.ElfUpStarTips();
                    this._isEquipTips = this.ElfEquipTips();
                    this._isSoulips = this.ElfSoulTips();
                    this._isShowQiPao = checkQiPqoTips();
                    this._isUpFuLinTips = this.ElfFuLinTips();
                }
                return _isUpFuLinTips;
            }

            set { _isUpFuLinTips = value; }
        }

        /// 依附精灵装备可提升
        private bool _isEquipTips = false;
        /// <summary>
        /// Same lazy recheck; the result is whether bag guard equipment could fill or beat a slot
        /// on a team elf.
        /// </summary>
        public bool isEquipTips
        {
            get
            {
                if (this.NeedReCheckTips)
                {
                    this.NeedReCheckTips = false;
                    this._isUpLvlTips = this.ElfUpLvlTips();
                    this._isUpStarTips = this.ElfUpStarTips();
                    this._isEquipTips = this.ElfEquipTips();
                    this._isSoulips = this.ElfSoulTips();
                    this._isShowQiPao = checkQiPqoTips();
                    this._isUpFuLinTips = this.ElfFuLinTips();
                }
                return _isEquipTips;
            }
            set { _isEquipTips = value; }
        }

        /// 背包精灵可合成
        private bool _isSoulips = false;
        /// <summary>
        /// Same lazy recheck; the result is whether the bag holds enough soul stones to compound
        /// any elf.
        /// </summary>
        public bool isSoulTips
        {
            get
            {
                if (this.NeedReCheckTips)
                {
                    this.NeedReCheckTips = false;
                    this._isUpLvlTips = this.ElfUpLvlTips();
                    this._isUpStarTips = this.ElfUpStarTips();
                    this._isEquipTips = this.ElfEquipTips();
                    this._isSoulips = this.ElfSoulTips();
                    this._isShowQiPao = checkQiPqoTips();
                    this._isUpFuLinTips = this.ElfFuLinTips();
                }
                return _isSoulips;
            }
            set { _isSoulips = value; }
        }

        /// <summary>
        /// Kept as data; ElfUpLvlTips checks the same goods id 100150 as a literal rather than
        /// reading this array.
        /// </summary>
        public uint[] m_goodslist = new uint[] { 100150 };

        /// 是否需要检查提升按钮
        public bool NeedReCheckTips = true;

        /// <summary>
        /// 精灵是否有魂石可合成
        /// </summary>
        /// <returns></returns>
        public bool ElfSoulTips()
        {
            // Scans every SysElfVo row, not only owned elves, and stops at the first row whose
            // soul_id stock in the bag reaches compound_soul. Example: compound_soul 30 with 30
            // stones in the bag gives true. An empty config list gives false.
            List<SysElfVo> sysElfList = BaseDataMgr.instance.GetDataListByType<SysElfVo>();
            foreach (SysElfVo sysElf in sysElfList)
            {
                int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysElf.soul_id);
                if (num >= sysElf.compound_soul)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 精灵可升星Tips
        /// </summary>
        /// <returns></returns>
        public bool ElfUpStarTips()
        {
            SysElfVo sysElfVo;
            // Checks team elves only. For a star s below 6 the cost row is add_star[s - 1], with
            // the goods id at [0] and the needed count at [1]. Example: a 2-star elf reads
            // add_star[1]. Elves at star 6 or above skip the lookup because of short-circuit
            // evaluation.
            foreach (PElf elf in m_elfList)
            {
                sysElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(elf.elfId);
                if (elf.star < 6 && sysElfVo!=null && Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysElfVo.add_star[elf.star - 1][0]) >= sysElfVo.add_star[elf.star - 1][1])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 精灵可升星Tips
        /// </summary>
        /// <param name="elf"></param>
        /// <returns></returns>
        public bool ElfUpStarTips(PElf elf)
        {
            // Single-elf form. It expects elf.elfId to exist in the SysElfVo data, because the row
            // is dereferenced directly; the cost row is chosen as in the list form.
            SysElfVo sysElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(elf.elfId);
            if (elf.star < 6 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysElfVo.add_star[elf.star - 1][0]) >= sysElfVo.add_star[elf.star - 1][1])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 精灵可升级Tips
        /// </summary>
        /// <returns></returns>
        public bool ElfUpLvlTips()
        {
            bool hasItem = false;
            bool hasLvl = false;

            // The bag count of goods 100150 is read once. With none in the bag, the team scan is
            // skipped entirely.
            int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100150);
            if (itemCount > 0)
            {
                hasItem = true;
            }

            if (hasItem && m_elfList != null)
            {
                foreach (PElf elf in m_elfList)
                {
                    // The level cap grows with star: ELF_LVL_MAX (25) times star. Example: a
                    // 2-star elf at level 49 is under the cap of 50 and counts; at level 50 it
                    // does not. A star of 0 gives a cap of 0, so such an elf never counts.
                    if (elf.lvl < ELF_LVL_MAX * elf.star) //满级判断
                    {
                        hasLvl = true;
                        break;
                    }
                }
            }

            if (itemCount > 0 && hasLvl == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 精灵可升级Tips
        /// </summary>
        /// <param name="elf"></param>
        /// <returns></returns>
        public bool ElfUpLvlTips(PElf elf)
        {
            // A null elf gives false. The bag is only queried for elves still below their cap of
            // 25 per star.
            if (elf== null)
            {
                return false;
            }
            if (elf.lvl < ELF_LVL_MAX * elf.star) //满级判断
            {
                int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100150);
                if (itemCount > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 精灵可装备提升
        /// </summary>
        /// <returns></returns>
        public bool ElfEquipTips()
        {
            if (m_elfList == null)
            {
                return false;
            }
            // Bag equipment for slots 1 to 4 is fetched once, so the nested loops below do not
            // query GoodsMode for every elf.
            Dictionary<int, List<PGoods>> equipGoods = new Dictionary<int, List<PGoods>>();
            for (byte i = 1; i <= 4; i++)
            {
                equipGoods[i] = Singleton<ElfMode>.Instance.GetEquip(i);
            }

            foreach (PElf elf in m_elfList)
            {
                for (byte i = 1; i <= 4; i++)
                {
                    PElfEquip elfEquip = null;
                    // Finds what the elf wears in slot i; if a slot appears twice, the first match
                    // wins.
                    foreach (PElfEquip e in elf.equipList)
                    {
                        if (e.pos == i)
                        {
                            elfEquip = e;
                            break;
                        }
                    }
                    // A slot counts as improvable when the bag has any item for it and either the
                    // slot is empty or some bag item's getAtt score beats the equipped one.
                    // Example: equipped score 100 and a bag item at 120 gives true; an equal score
                    // does not.
                    if (equipGoods[i].Count > 0)
                    {
                         if (elfEquip == null )
                         {
                             return true;
                         }
                         else
                         {
                            double e = ElfMode.getAtt(elfEquip.id, elfEquip.star);
                            // equipGoods is indexed by elfEquip.pos, which equals i here because
                            // of the match above.
                            foreach (PGoods g in equipGoods[elfEquip.pos])
                            {
                                if(ElfMode.getAtt(g.goodsId, g.star)>e)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 精灵是否可以附灵
        /// </summary>
        /// <param name="elf"></param>
        /// <returns></returns>
        public bool ElfFuLinTips(PElf elf)
        {
            // soulNum greater than the number of entries in elf.list is read as a free slot. The
            // store must then hold an elf with state 0 whose config qlty is 2. Example: soulNum 3
            // with two entries in list leaves one free slot.
            if (elf.soulNum > elf.list.Count)
            {
                foreach (PElf foreachElf in m_ElfStoreList)
                {
                    if (foreachElf.state == 0)
                    {
                        SysElfVo sysElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(foreachElf.elfId);
                        if (sysElfVo.qlty == 2)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;        
        }

        /// <summary>
        /// 精灵列表是否可以附灵
        /// </summary>
        /// <returns></returns>
        public bool ElfFuLinTips()
        {
            // Applies the single-elf test to each team elf and returns at the first hit. The store
            // scan is repeated for every elf that has a free slot.
            foreach (PElf elf in m_elfList)
            {
                if (elf.soulNum > elf.list.Count)
                {
                    foreach (PElf foreachElf in m_ElfStoreList)
                    {
                        if (foreachElf.state == 0)
                        {
                            SysElfVo sysElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(foreachElf.elfId);
                            if (sysElfVo.qlty == 2)
                            {
                                return true;
                            }
                        }
                    }
                }    
            }
            return false;
        }

        /// <summary>
        /// 精灵是否有装备可装备
        /// </summary>
        /// <returns></returns>
        public bool ElfEquipTips(PElf elf)
        {
            if (elf == null)
            {
                return false;
            }
            // Works like the team-wide ElfEquipTips for one elf, but fetches the bag list once per
            // slot. Slot numbers are i + 1, so 1 to 4.
            for (int i = 0; i < 4; i++)
            {
                List<PGoods> guardEquips = Singleton<ElfMode>.Instance.GetEquip((byte)(i + 1));
                PElfEquip elfEquip = null;
                foreach (PElfEquip e in elf.equipList)
                {
                    if (e.pos == i + 1)
                    {
                        elfEquip = e;
                        break;
                    }
                }
                if (guardEquips.Count > 0)
                {
                    if (elfEquip == null)
                    {
                        return true;
                    }
                    else
                    {
                        double e = ElfMode.getAtt(elfEquip.id, elfEquip.star);
                        foreach (PGoods g in guardEquips)
                        {
                            double att = ElfMode.getAtt(g.goodsId, g.star);
                            if (att > e)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reduces an equipment to one comparable number: the first non-zero of hp, def_m and
        /// def_p, otherwise the third field of its first extra_attr entry. It is 0 when no config
        /// exists. Star then adds 20 percent of that value per star. Example: hp 100 at star 2
        /// gives 100 + 100 * 0.2 * 2 = 140; star 0 leaves 100.
        /// </summary>
        public static double getAtt(uint goodsId, int star)
        {
            double att = 0;
            SysEquipVo equip = BaseDataMgr.instance.getEquipVo(goodsId);
            if (equip != null)
            {
                if (equip.hp != 0)
                {
                    att = equip.hp;
                }
                else if (equip.def_m != 0)
                {
                    att = equip.def_m;
                }
                else if (equip.def_p != 0)
                {
                    att = equip.def_p;
                }
                else 
                {
                    // Reached only when hp, def_m and def_p are all zero. It expects extra_attr to
                    // hold at least one entry with three fields.
                    att = equip.extra_attr[0][2];
                }
            }
            if (star >= 1)
            {
                att = att + att * 0.2 * star;
            }
            return att;
        }

        /// <summary>
        ///  更新精灵队伍信息
        /// </summary>
        public void UpdateElfGroup(ElfTeamInfoMsg_110_1 msg)
        {
            // The team list must be replaced before anything below, because ID, GetElfSkill and
            // the lookups all read m_elfList.
            m_elfList = msg.elfList;
            NeedReCheckTips = true;
            DataUpdate(UPDATE_ELF_ELFLIST);
            // The elf the hero shows (ID's: his team's first, or the one he chose) goes with him on the map (50003: PlayerDisplay.ResetElfNDisplay).
            PElf shown = m_elfList.Find(e => e.id == ID) ?? GetElfByID(ID);
            MeVo.instance.m_ElfVo = shown == null ? null : new ElfNVo { m_ElfId = shown.elfId };
            MeVo.instance.DataUpdate(50003);
            // Skill ids are rebuilt from scratch. The old list is cleared, then each combo skill
            // whose whole elf_team is now on the team is added by unikey.
            com.game.vo.MeVo.instance.m_ElfNSkillList.Clear();
            List<com.game.data.SysElfSkillVo> skillList = ElfMode.GetElfSkill();
            foreach (com.game.data.SysElfSkillVo sys in skillList)
            {
                com.game.vo.MeVo.instance.m_ElfNSkillList.Add(sys.unikey);
            }
            // The passive skill controller is re-initialised only when the hero, its Controller
            // and its passiveSkillController all exist. Otherwise the step is skipped.
            if (com.game.AppMap.Instance.me != null && com.game.AppMap.Instance.me.Controller != null && com.game.AppMap.Instance.me.Controller.passiveSkillController != null)
            {
                com.game.AppMap.Instance.me.Controller.passiveSkillController.Init();
            }
        }

        /// <summary>
        /// 精灵是否激活
        /// </summary>
        /// <param name="id"></param>
        public bool IsElfGroupByElfid(int id)
        {
            // Matches on the config elfId, so any team member of that kind counts. GetElfSkill
            // calls this once per entry in a skill's elf_team.
            if (m_elfList == null || m_elfList.Count <= 0)
            {
                return false;
            }
            foreach (PElf elfvo in m_elfList)
            {
                if (elfvo.elfId == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <param name="id"></param>
        public bool IsElfGroupById(int id)
        {
            // Matches on the instance id rather than the config elfId.
            if ( m_elfList == null || m_elfList.Count<=0)
            {
                return false;
            }
            foreach (PElf elfvo in m_elfList)
            {
                if (elfvo.id == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 通过位置索引精灵组数据
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public PElf GetElfGroupByPos(uint pos)
        {
            // Returns the team member at a slot, or null for an empty slot or an empty team.
            // AutoActiveElf relies on the null to find free slots.
            if (m_elfList == null || m_elfList.Count <= 0)
            {
                return null;
            }
            foreach (PElf elfvo in m_elfList)
            {
                if (elfvo.pos == pos)
                {
                    return elfvo;
                }
            }
            return null;
        }

        /// <summary>
        /// 通过ID索引精灵组数据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public PElf GetElfGroupByID(uint ID)
        {
            // Searches the team list by instance id; GetElfByID is the store-list counterpart.
            if (m_elfList == null || m_elfList.Count <= 0)
            {
                return null;
            }
            foreach (PElf elfvo in m_elfList)
            {
                if (elfvo.id == ID)
                {
                    return elfvo;
                }
            }
            return null;
        }

        /// <summary>
        /// 更新精灵库
        /// </summary>
        public void UpdateElfStoreList(ElfStoreInfoMsg_110_2 msg)
        {
            // Replaces the store with the message's list object and broadcasts UPDATE_ELF_STORE.
            // Tips are not flagged stale here.
            m_ElfStoreList = msg.list;
            DataUpdate(UPDATE_ELF_STORE);
        }

        /// 更新部分精灵库数据
        public void UpdateElfStoreList(ElfUpdateMsg_110_9 msg)
        {
            // If any updated elf is on the team, one team request is sent to the server. The break
            // keeps it to a single request however many team members changed.
            foreach (PElf e in msg.elfList)
            {
                PElf e1 = GetElfGroupByID(e.id);
                if (e1 != null)
                {
                    ///主要是精灵备进阶 影响队伍使用的精灵
                    ///上阵的精灵被移除或进阶
                    Singleton<ElfControl>.Instance.Send_110_1();
                    break;
                }
            }
            // Replace-or-append. An existing store entry with the same id is removed and the new
            // object is added at the end, so updated elves move to the end of the store list.
            // Unknown ids are simply appended.
            foreach (PElf e in msg.elfList)
            {
                PElf p = GetElfByID(e.id);
                if (p != null)
                {
                    m_ElfStoreList.Remove(p);
                }
                m_ElfStoreList.Add(e);
            }
            // Tips are flagged stale because the level, star or state of a store elf may have
            // changed.
            NeedReCheckTips = true;
            DataUpdate(UPDATE_ELF_STORE_PART);
        }

        /// <summary>
        /// 更新部分精灵库数据
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateElfStoreList(ElfDeleteMsg_110_6 msg)
        {
            // Removes each listed id from the store and ignores ids that are not present. The
            // broadcast uses the full-store code UPDATE_ELF_STORE, and NeedReCheckTips is left
            // unchanged.
            PElf tmp;
            foreach (uint e in msg.ids)
            {
                tmp = GetElfByID(e);
                if (tmp != null)
                {
                    m_ElfStoreList.Remove(tmp);
                }    
            }
            DataUpdate(UPDATE_ELF_STORE);
        }

        /// <summary>
        /// 精灵升级
        /// </summary>
        public void UpdateElfLvl(ElfLvlUpMsg_110_3 msg)
        {
            // Expects msg.id to be in the store, since the entry is dereferenced directly. Only
            // the store entry's exp and lvl are written, and tips are not flagged stale.
            PElf elf = GetElfByID(msg.id);
            elf.exp = msg.exp;
            elf.lvl = msg.lvl;
            DataUpdate(UPDATE_ELF_LVL);
        }

        /// <summary>
        /// 精灵进阶
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateElfAdvance(ElfAdvanceMsg_110_4 msg)
        {
            // Only soulNum changes. That widens the free attach slots that ElfFuLinTips compares
            // against elf.list.Count.
            PElf elf = GetElfByID(msg.id);
            elf.soulNum = msg.soulNum;
            DataUpdate(UPDATE_ELF_ADVANCE);
        }
        /// <summary>
        /// 精灵升星
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateElfStar(ElfUpgradeStarMsg_110_5 msg)
        {
            // The star is written only if the elf is in the store, but the ElfMode_100 text and
            // the broadcast happen in every case.
            PElf elf = GetElfByID(msg.id);
            if (elf != null)
            {
                elf.star = msg.star;
            }
            MessageManager.Show(LanguageManager.GetWord("ElfMode_100"));
            DataUpdate(UPDATE_ELF_STAR);
        }
        /// <summary>
        /// 精灵销毁
        /// </summary>
        public void UpdateElfDestory()
        {
            DataUpdate(UPDATE_ELF_DESTROY);
        }

        /// <summary>
        ///精灵库列表
        /// </summary>
        public List<PElf> m_ElfStoreList = new List<PElf>();
        /// <summary>
        /// Returns the live list object, so a caller that edits it changes the module's state
        /// directly.
        /// </summary>
        public List<PElf> GetElfStroeList(uint qlty = 0)
        {
            return m_ElfStoreList;
        }

        /// <summary>
        /// 背包模块拥有的精灵魂石列表 只取背包中有数量的魂石
        /// 0所有  1白  2绿 3蓝 4紫
        /// </summary>
        public List<KeyValuePair<SysElfVo, int>> GetElfSoulList(byte q = 0)
        {
            // q 0 returns every config elf that has stones in the bag; any other value keeps only
            // that qlty. Each entry pairs the config row with its bag count, and rows with a count
            // of 0 are left out.
            List<SysElfVo> allTestElfList = BaseDataMgr.instance.GetDataListByType<SysElfVo>();
            List<KeyValuePair<SysElfVo, int>> elfSoulList = new List<KeyValuePair<SysElfVo, int>>();
            foreach (SysElfVo sysElfSoulVo in allTestElfList)
            {
                if (q != 0 && sysElfSoulVo.qlty != q)
                {
                    continue;
                }
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysElfSoulVo.soul_id);
                if (count > 0)
                {
                    elfSoulList.Add(new KeyValuePair<SysElfVo, int>(sysElfSoulVo, count));
                }
            }
            return elfSoulList;
        }

        /// <summary>
        /// 精灵激活
        /// </summary>
        public void UpdateElfActive(ElfActiveMsg_110_7 msg)
        {
            // A state of 0 sets the slot to 0; any other state puts the elf at msg.pos. A full
            // team request is then sent, so m_elfList is reloaded from the server rather than
            // edited here.
            PElf elf = GetElfByID(msg.id);
            if (elf != null)
            {
                elf.pos = msg.state == 0 ? 0: (uint)msg.pos;
            }
            DataUpdate(UPDATE_ELF_ACTICE);
            Singleton<ElfControl>.Instance.Send_110_1();
        }

        /// <summary>
        /// Parameterless form: nothing changes locally; only the broadcast and the team request are
        /// sent.
        /// </summary>
        public void UpdateElfActive()
        {
            DataUpdate(UPDATE_ELF_ACTICE);
            Singleton<ElfControl>.Instance.Send_110_1();
        }

        /// <summary>
        /// 精灵制造
        /// </summary>
        public void UpdateElfGenerate()
        {
            DataUpdate(UPDATE_ELF_GENERATE);
        }

        /// <summary>
        /// 精灵装备
        /// </summary>
        public List<PGoods> GetEquip(byte pos)
        {
            // Returns bag equipment of type GuardEquip for one slot; the tip checks call it with
            // slots 1 to 4.
            return Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.GuardEquip, pos);
        }

        /// <summary>
        /// 自动激活精灵,要按队列自动激活pos 为当前pos最大值
        /// </summary>
        public uint AutoActiveElf(PElf vo, uint pos = 0)
        {
            // Sends an activation request for vo into the first empty slot after pos and returns
            // that slot. It returns pos unchanged when the team already has 6 members or no later
            // slot is free. m_elfList only changes when the server answers, so a caller activating
            // several elves passes the returned slot back in as pos to aim each request at a new
            // slot. Example: slots 1 and 2 are taken, so pos 0 sends a request for slot 3 and
            // returns 3; the next call with pos 3 starts at 4.
            if (m_elfList == null || m_elfList.Count >= 6)
            {
                return pos;
            }
            for (uint i = pos + 1; i <= 6; i++)
            {
                if (GetElfGroupByPos(i) == null)
                {
                    Singleton<ElfControl>.Instance.Send_110_7(vo.id, (byte)1, (byte)i);
                    return i;
                }
            }
            return pos;
        }
        /// <summary>
        /// 通过ID查询背包精灵里面的东
        /// </summary>
        public PElf GetElfByID(uint id)
        {
            // Store lookup by instance id, returning the first match or null. The level, advance,
            // star and active handlers all write to the entry found here.
            foreach (PElf elfvo in m_ElfStoreList)
            {
                if (elfvo.id == id)
                {
                    return elfvo;
                }
            }
            return null;
        }

        /// <summary>
        /// 通过elfid查询背包精灵里面的东
        /// </summary>
        public PElf GetElfByElfID(uint id)
        {
            // Store lookup by config elfId, returning the first owned elf of that kind.
            foreach (PElf elfvo in m_ElfStoreList)
            {
                if (elfvo.elfId == id)
                {
                    return elfvo;
                }
            }
            return null;
        }

        /// <summary>
        /// 精灵类型
        /// </summary>
        public static string ElfTypeIconByType(uint type)
        {
            // Maps elf types 1 to 5 to an icon sprite name; any other value gives an empty string.
            switch(type)
            {
                case 1:
                    return "sx_bing";
                case 2:
                    return "sx_huo";
                case 3:
                    return "sx_lei";
                case 4:
                    return "sx_guang";
                case 5:
                    return "sx_an";
                default:
                    return string.Empty;
            } 
        }
        public static uint ElfTypeIDByType(uint type)
        {
            // Maps the same type codes 1 to 5 to a goods id; any other value gives 0.
            switch (type)
            {
                case 1:
                    return 100151;
                case 2:
                    return 100152;
                case 3:
                    return 100153;
                case 4:
                    return 100154;
                case 5:
                    return 100155;
                default:
                    return 0;
            }
        }


        ///<summary>
        /// 精魄融合
        /// </summary>
        public void UpdateElfFIGURE( )
        {
            // Broadcast only; no result is stored for this step.
            DataUpdate(UPDATE_ELF_EARN_FIGURE);
        }

        /// <summary>
        ///  精灵点魂
        /// </summary>
        public void UpdateElfSOUL( )
        {
            DataUpdate(UPDATE_ELF_EARN_SOUL);
        }


        /// <summary>
        ///  精灵组合
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateElfCOMBINE(ElfCombineMsg_110_17 msg)
        {
            // Broadcasts first, then shows the ElfMode_400 text when isSuccess is 1 and
            // ElfMode_500 for any other value.
            DataUpdate(UPDATE_ELF_EARN_COMBINE);
	        if (msg.isSuccess == 1)
	        {
		        MessageManager.Show(LanguageManager.GetWord("ElfMode_400"));
	        }
	        else
	        {
		        MessageManager.Show(LanguageManager.GetWord("ElfMode_500"));
	        }
        }

        //获取筛选列表
        public static Dictionary<string, uint> _filters = null;
        public static Dictionary<string, uint> m_filters
        {
            get
            {
                // Built once, on first read. The first entry's key is a localized label mapped to
                // 0, which GetElfSoulList treats as no quality filter. The label is read only at
                // build time, so it stays in the language active then.
                if (_filters == null)
                {
                    _filters = new Dictionary<string, uint>();
                    _filters[LanguageManager.GetWord("ElfMode_200")] = 0;
                    _filters["SSR"] = 4;
                    _filters["SR"] = 3;
                    _filters["R"] = 2;
                    _filters["N"] = 1;
                }
                return _filters;
            }
        }

        public static string GetElfQlty(uint qult)
        {
            // Quality 1 to 4 becomes N, R, SR or SSR; anything else gets the ElfMode_300 text.
            // GetElfQult is the inverse.
            switch (qult)
            {
                case 1:
                    return "N";
                case 2:
                    return "R";
                case 3:
                    return "SR";
                case 4:
                    return "SSR";
                default:
                    return LanguageManager.GetWord("ElfMode_300");
            }
        }

        //turnIntQult
        public static int GetElfQult(string qult)
        {
            // Inverse of GetElfQlty; any other string gives 0.
            switch (qult)
            {
                case "N":
                    return 1;
                case "R":
                    return 2;
                case "SR":
                    return 3;
                case "SSR":
                    return 4;
                default:
                    return 0;
            }
        }


        /// <summary>
        /// 精灵品质
        /// </summary>
        /// <param name="qult">1白  2绿 3蓝 4紫</param>
        /// <returns></returns>
        public static string GetElfQultColor(uint qult)
        {
            // Returns a colour tag in square brackets for quality 1 to 4 and a default tag for
            // anything else, to be placed in front of label text.
            switch (qult)
            {
                case 1:
                    return "[09C600]";
                case 2:
                    return "[009CED]";
                case 3:
                    return "[dc36ff]";
                case 4:
                    return "[FF6600]";
                default:
                    return "[5b3818]";
            }
        }

        /// <summary>
        /// 精灵属性等级
        /// </summary>
        public static string GetElfAttrLvl(uint l)
        {
            // Attribute grade 1 to 4 becomes S, A, B or C, each wrapped in its own ColorConst
            // colour. Any other value gives an empty string.
            switch (l)
            {
                case 1:
                    return ColorConst.OrangeText("S");
                case 2:
                    return ColorConst.PurpleText("A");
                case 3:
                    return ColorConst.BlueText("B");
                case 4:
                    return ColorConst.GreenText("C");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 精灵技能
        /// </summary>
        /// <returns></returns>
        public static List<SysElfSkillVo> _ElfSkills=null;

        public static List<SysElfSkillVo> m_ElfSkills
        {
            get
            {
                // Loaded on first use and kept in a static field, so later reads skip BaseDataMgr.
                if (_ElfSkills == null)
                {
                    _ElfSkills = BaseDataMgr.instance.GetDataListByType<SysElfSkillVo>();
                }
                return _ElfSkills;
            }
        }

        /// <summary>
        /// Collects every skill whose elf_team lists this config elfId. The break stops a skill
        /// being added twice when the id appears more than once in its team.
        /// </summary>
        public static List<SysElfSkillVo> GetElfSkillByElfID(uint id)
        {
            List<SysElfSkillVo> list = new List<SysElfSkillVo>();
            foreach (SysElfSkillVo sys in m_ElfSkills)
            {
                foreach (int elfid in sys.elf_team)
                {
                    if (elfid == id)
                    {
                        list.Add(sys);
                        break;
                    }
                }
            }
            return list;//返回精灵技能
        }


        /// <summary>
        /// 激活的精灵技能
        /// </summary>
        /// <returns></returns>
        public static List<SysElfSkillVo> GetElfSkill()
        {
            // A skill is active when every elfId in its elf_team has a team member of that kind,
            // checked through IsElfGroupByElfid. Example: elf_team {3, 7} needs both kinds on the
            // team. A skill with an empty elf_team also passes, because isTrue starts as true.
            List<SysElfSkillVo> list = new List<SysElfSkillVo>();
           
                if (Singleton<ElfMode>.Instance.m_elfList != null)
                {
                    foreach (SysElfSkillVo sys in m_ElfSkills)
                    {
                        bool isTrue = true;
                        foreach (int elfid in sys.elf_team)
                        {
                            if (!Singleton<ElfMode>.Instance.IsElfGroupByElfid(elfid))
                            {
                                isTrue = false;
                                break; 
                            }
                        }
                        if (isTrue)
                        {
                            list.Add(sys);
                        }
                    }
                }
            return list;//返回精灵技能
        }

        /// <summary>
        /// 获取等级属性
        /// </summary>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> ClaceElfLvlProperty(PElf pElfvo)
        {
            // Each att row gives the property id at arr[0] and a value of arr[1] plus (lvl - 1)
            // times arr[2]. Example: base 100, growth 10 and level 5 give 100 + 4 * 10 = 140.
            Dictionary<PropertyConst, int> resultDic = new Dictionary<PropertyConst, int>();
            if (pElfvo == null)
            {
                return resultDic;
            }

            SysElfVo elfvo = BaseDataMgr.instance.GetDataById<SysElfVo>(pElfvo.elfId);
            if (elfvo == null)
            {
                return resultDic;
            }
            //基础属性
            foreach (uint[] arr in elfvo.att)
            {
                AddProperty(resultDic, arr[0], arr[1] + (pElfvo.lvl - 1) * arr[2]);
            }
            return resultDic;
        }

        /// <summary>
        /// 获取星级属性
        /// </summary>
        /// <param name="pElfvo"></param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> ClaceElfStarProperty(PElf pElfvo)
        {
            // The star bonus uses the first row of star[star - 2], so star 1 adds nothing and star
            // 3 reads star[1][0]. That row gives the property id at [0] and the amount at [1].
            Dictionary<PropertyConst, int> resultDic = new Dictionary<PropertyConst, int>();
            if (pElfvo == null)
            {
                return resultDic;
            }

            SysElfVo elfvo = BaseDataMgr.instance.GetDataById<SysElfVo>(pElfvo.elfId);
            if (elfvo == null)
            {
                return resultDic;
            }

            //星级属性
            if (pElfvo.star >= 2)
            {
                uint[] arr = elfvo.star[pElfvo.star - 2][0];
                AddProperty(resultDic, arr[0], arr[1]);
            }
            return resultDic;
        }

        /// <summary>
        /// Adds the level part and the star part into one dictionary; amounts for the same property
        /// are summed through AddProperty.
        /// </summary>
        public static Dictionary<PropertyConst, int> ClaceElfProperty(PElf pElfvo)
        {
            Dictionary<PropertyConst, int> resultDic = new Dictionary<PropertyConst, int>();
            if (pElfvo == null)
            {
                return resultDic;
            }

            SysElfVo elfvo = BaseDataMgr.instance.GetDataById<SysElfVo>(pElfvo.elfId);
            if (elfvo == null)
            {
                return resultDic;
            }
            //基础属性
            foreach (uint[] arr in elfvo.att)
            {
                AddProperty(resultDic, arr[0], arr[1] + (pElfvo.lvl - 1) * arr[2]);
            }

            //星级属性
            if (pElfvo.star >= 2)
            {
                uint[] arr = elfvo.star[pElfvo.star - 2][0];
                AddProperty(resultDic, arr[0], arr[1]);
            }
            return resultDic;
        }

        /// <summary>
        /// 获取基础属性
        /// </summary>
        public static Dictionary<PropertyConst, int> ClaceElfBaseProperty(SysElfVo sysElfvo)
        {
            // Config-only preview with no owned instance. Each att row contributes arr[1] +
            // arr[2], one growth step above the base value. Example: 100 and 10 give 110.
            Dictionary<PropertyConst, int> resultDic = new Dictionary<PropertyConst, int>();
            if (sysElfvo == null)
            {
                return resultDic;
            }
            //基础属性
            foreach (uint[] arr in sysElfvo.att)
            {
                AddProperty(resultDic, arr[0], arr[1] + arr[2]);
            }
            return resultDic;
        }

        /// <summary>
        /// For an owned elf this gives the same result as ClaceElfProperty: level part plus star
        /// part.
        /// </summary>
        public static Dictionary<PropertyConst, int> ClaceElfBaseProperty(PElf pElfvo)
        {
            Dictionary<PropertyConst, int> resultDic = new Dictionary<PropertyConst, int>();
            if (pElfvo == null)
            {
                return resultDic;
            }

            SysElfVo elfvo = BaseDataMgr.instance.GetDataById<SysElfVo>(pElfvo.elfId);
            if (elfvo == null)
            {
                return resultDic;
            }
            //基础属性
            foreach (uint[] arr in elfvo.att)
            {
                AddProperty(resultDic, arr[0], arr[1] + (pElfvo.lvl - 1) * arr[2]);
            }

            //星级属性
            if (pElfvo.star >= 2)
            {
                uint[] arr = elfvo.star[pElfvo.star - 2][0];
                AddProperty(resultDic, arr[0], arr[1]);
            }
            return resultDic;
        }

        /// <summary>
        /// 计算精灵装备属性
        /// </summary>
        /// <param name="pElfvo"></param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> ClaceElfEquipProperty(PElf pElfvo)
        {
            // Sums the config properties of each equipped item through
            // GoodsConst.GetSysEquipProperty. Equipment star is not applied here, whereas the
            // second FightValueCC overload passes it.
            Dictionary<PropertyConst, int> equipDic = new Dictionary<PropertyConst, int>();
            if (pElfvo == null)
            {
                return equipDic;
            }
            foreach (PElfEquip pElfEquip in pElfvo.equipList)
            {
                SysEquipVo sysEquipvo = BaseDataMgr.instance.getEquipVo(pElfEquip.id);
				Dictionary<PropertyConst, int> tmpDic = GoodsConst.GetSysEquipProperty(sysEquipvo);
                foreach (KeyValuePair<PropertyConst, int> kv in tmpDic)
                {
                    AddProperty(equipDic, (uint)kv.Key, kv.Value);
                }
            }
            return equipDic;
        }

        /// <summary>
        /// 加属性
        /// </summary>
        public static void AddProperty(Dictionary<PropertyConst, int> dic, uint p, float v)
        {
            // Zero values are skipped, so no zero-valued keys appear. The float is truncated to
            // int, e.g. 12.7 adds 12 and -3.9 adds -3, and repeated property ids accumulate.
            if (v == 0)
            {
                return;
            }
            if (dic.ContainsKey((PropertyConst)p))
            {
                dic[(PropertyConst)p] += (int)v;
            }
            else
            {
                dic[(PropertyConst)p] = (int)v;
            }
        }

        /// <summary>
        /// 精灵列表信息
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateEarnList(ElfEarnListMsg_110_14 msg)
        {
            // Stores the whole message; m_Earn stays null until the first one arrives.
            m_Earn = msg;
            DataUpdate(UPDATE_ELF_EARN_LIST);
        }

        public ElfEarnListMsg_110_14 m_Earn = null;

        /// <summary>
        /// 精灵技能列表
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateSkillList(ElfSkillListMsg_110_18 msg)
        {
            // list holds key/value skill id pairs read by ChangeId and MapSkills; it is null until
            // this handler first runs.
            list = msg.list;
            skillId = msg.skillId;
            DataUpdate(UPDATE_ELF_EARN_SkillList);
            if (com.game.AppMap.Instance.me != null && com.game.AppMap.Instance.me.Controller != null && com.game.AppMap.Instance.me.Controller.passiveSkillController != null)
            {
                com.game.AppMap.Instance.me.Controller.passiveSkillController.Init();
            }
        }

        public List<PKeyValue> list;
        /// <summary>
        /// Returns the val paired with the first key equal to id, or 0 when none matches.
        /// UpdateSkillList must have run first so list is set.
        /// </summary>
        public uint ChangeId(uint id)
        {
            foreach (PKeyValue p in list)
            {
                if (p.key == id)
                {
                    return p.val;
                }
            }
            return 0;
        }
        //1 普通 2技能
        public List<uint> MapSkills(int n)
        {
            // n of 1 returns all keys and any other n returns all vals, both in list order.
            List<uint> l = new List<uint>();
            foreach (PKeyValue p in list)
            {
                if (n == 1)
                {
                    l.Add(p.key);
                }
                else
                {
                    l.Add(p.val);
                }
            }
            return l;
        }
        /// <summary>
        /// 当前技能ID
        /// </summary>
        private uint skillId;
        public uint SkillId { get { return skillId; } }

        /// <summary>
        /// 精灵技能设置
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateSkillOn(ElfSkillOnMsg_110_19 msg)
        {
            // Only the current skill id changes; list keeps its earlier pairs.
            skillId = msg.skillId;
            DataUpdate(UPDATE_ELF_EARN_SkillOn);
            MessageManager.Show(LanguageManager.GetWord("ElfMode_600"));
            if (com.game.AppMap.Instance.me != null && com.game.AppMap.Instance.me.Controller != null && com.game.AppMap.Instance.me.Controller.passiveSkillController != null)
            {
                com.game.AppMap.Instance.me.Controller.passiveSkillController.Init();
            }
        }

        /// <summary>
        /// 计算精灵战力
        /// attrDicValue为精灵属性
        /// </summary>
        public string FightValueCC(Dictionary<PropertyConst, int> attrDicValue, SysElfVo m_CurSelectPElfVo)
        {
            // Adds the elf skill's effect to attrDicValue in place, changing the caller's
            // dictionary, then returns the fight point as text. spcArg is read in triples. spcID
            // 39 to 43 each take a counter from another module, and 44 has no counter.
            uint skillId = (uint)m_CurSelectPElfVo.skill;
            SysSkillBaseVo curSkillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            if (curSkillBaseVo != null)
            {
                uint count = 0;
                switch (curSkillBaseVo.spcID)
                {
                    case 39:
                        count = Singleton<FlowerMode>.Instance.MyCharm;
                        break;
                    case 40:
                        count = Singleton<ClimbTowerMode>.Instance.LastMapId;
                        break;
                    case 41:
                        count = Singleton<GuildMode>.Instance.Devotion;
                        break;
                    case 42:
                        count = Singleton<CampMode>.Instance.m_CampInfo != null ? Singleton<CampMode>.Instance.m_CampInfo.credit : 0;
                        break;
                    case 43:
                        count = Singleton<AchievementMode>.Instance.MyPoint;
                        break;

                    case 44://精灵技能属性加成
                        count = 0;
                        break;
                }
                // For spcID 44 each triple is property id, mode, amount. Mode 1 adds a percentage
                // of the current value, with the product computed in long before the division so
                // it cannot overflow int; any other mode adds the amount as is. Example: value 200
                // with amount 15 at mode 1 gives 200 + 30 = 230.
                if (curSkillBaseVo.spcID == 44)//精灵技能属性加成
                {
                    for (int i = 0; i < curSkillBaseVo.spcArg.Length; i += 3)
                    {
                        PropertyConst key = (PropertyConst)curSkillBaseVo.spcArg[i]; //属性ID
                        int value = 0;
                        if (attrDicValue.ContainsKey(key))
                        {
                            value = attrDicValue[key]; //属性的原值
                        }
                        int add = curSkillBaseVo.spcArg[i + 2];
                        if (curSkillBaseVo.spcArg[i + 1] == 1)
                        {
                            add = (int)(((long)value * add) / 100); //需要加成的值
                        }
                        attrDicValue[key] = value + add;  //属性的新值
                    }
                }
                else
                {
                    // For the other ids each triple is threshold, property id, amount, and the
                    // amount is added when the counter reaches the threshold. Example: counter 500
                    // with triples [300, p, 50] and [600, p, 80] adds only 50. For a spcID outside
                    // 39 to 44 the counter stays 0, so only thresholds not above 0 apply.
                    for (int i = 0; i < curSkillBaseVo.spcArg.Length; i += 3)
                    {
                        string tips = VoUtils.GetRoleAttr(curSkillBaseVo.spcArg[i + 1]);
                        if (count >= curSkillBaseVo.spcArg[i])
                        {
                            if (attrDicValue.ContainsKey((PropertyConst)curSkillBaseVo.spcArg[i + 1]))
                            {
                                attrDicValue[(PropertyConst)curSkillBaseVo.spcArg[i + 1]] += curSkillBaseVo.spcArg[i + 2];
                            }
                            else
                            {
                                attrDicValue[(PropertyConst)curSkillBaseVo.spcArg[i + 1]] = curSkillBaseVo.spcArg[i + 2];
                            }
                        }
                    }
                }
            }
            // The score uses the hero's job attack type and level, so the same attributes can
            // score differently for different characters.
            uint vvalue = GoodsConst.CalcFightPoint(attrDicValue, VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level);
            return vvalue.ToString();
        }

        /// <summary>
        /// 计算精灵战力  精卫精灵战力
        /// </summary>
        public string FightValueCC(Dictionary<PropertyConst, int> attrDicValue, PElf m_CurSelectPElfVo)
        {
            // Owned-elf form. It expects elfId to exist in the config and applies the same skill
            // rules as the other overload. It also adds each equipped item's properties at that
            // item's star before scoring.
            SysElfVo elfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(m_CurSelectPElfVo.elfId);
            uint skillId = (uint)elfVo.skill;
            SysSkillBaseVo curSkillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            if (curSkillBaseVo != null)
            {
                uint count = 0;
                switch (curSkillBaseVo.spcID)
                {
                    case 39:
                        count = Singleton<FlowerMode>.Instance.MyCharm;
                        break;
                    case 40:
                        count = Singleton<ClimbTowerMode>.Instance.LastMapId;
                        break;
                    case 41:
                        count = Singleton<GuildMode>.Instance.Devotion;
                        break;
                    case 42:
                        count = Singleton<CampMode>.Instance.m_CampInfo != null ? Singleton<CampMode>.Instance.m_CampInfo.credit : 0;
                        break;
                    case 43:
                        count = Singleton<AchievementMode>.Instance.MyPoint;
                        break;
                    case 44:
                        count = 0;
                        break;
                }
                if (curSkillBaseVo.spcID == 44)//精灵技能属性加成
                {
                    for (int i = 0; i < curSkillBaseVo.spcArg.Length; i += 3)
                    {
                        PropertyConst key = (PropertyConst)curSkillBaseVo.spcArg[i]; //属性ID
                        int value = 0;
                        if (attrDicValue.ContainsKey(key))
                        {
                            value = attrDicValue[key]; //属性的原值
                        }
                        int add = curSkillBaseVo.spcArg[i + 2];
                        if (curSkillBaseVo.spcArg[i + 1] == 1)
                        {
                            add = (int)(((long)value * add) / 100); //需要加成的值
                        }
                        attrDicValue[key] = value + add;  //属性的新值
                    }
                }
                else
                {
                    for (int i = 0; i < curSkillBaseVo.spcArg.Length; i += 3)
                    {
                        string tips = VoUtils.GetRoleAttr(curSkillBaseVo.spcArg[i + 1]);
                        if (count >= curSkillBaseVo.spcArg[i])
                        {
                            if (attrDicValue.ContainsKey((PropertyConst)curSkillBaseVo.spcArg[i + 1]))
                            {
                                attrDicValue[(PropertyConst)curSkillBaseVo.spcArg[i + 1]] += curSkillBaseVo.spcArg[i + 2];
                            }
                            else
                            {
                                attrDicValue[(PropertyConst)curSkillBaseVo.spcArg[i + 1]] = curSkillBaseVo.spcArg[i + 2];
                            }
                        }
                    }
                }
            }
            //计算战力包括这个精灵的装备战力
            for (int i = 0; i < m_CurSelectPElfVo.equipList.Count; i++)
            {
                // Equipment is added after the skill effect, so spcID 44 percentage bonuses are
                // computed on values that do not yet include equipment.
                Dictionary<PropertyConst, int> attrEquipDicValue = GoodsConst.GetAdvanceEquipProperty(m_CurSelectPElfVo.equipList[i].id, m_CurSelectPElfVo.equipList[i].star);
                foreach (KeyValuePair<PropertyConst, int> kvp in attrEquipDicValue)
                {
                    if (attrDicValue.ContainsKey(kvp.Key))
                    {
                        attrDicValue[kvp.Key] += kvp.Value;
                    }
                    else
                    {
                        attrDicValue[kvp.Key] = kvp.Value;
                    }
                }
            }
            uint vvalue = GoodsConst.CalcFightPoint(attrDicValue, VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level);
            return vvalue.ToString();
        }
    }
}
