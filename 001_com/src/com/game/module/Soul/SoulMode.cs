/*
 * Holds the client's soul state, which server messages fill in. Each change is announced through
 * DataUpdate codes, and views read the matching fields. Soul lists are kept per repository number
 * in m_AllSoulInfo. Key 0 is searched for combine partners, and lists for other keys refresh
 * fightPoint. Attribute totals come from each SysSoul's grow table through GetPSoulListAttrDic and
 * GetSoulAttrDic, and are fed to GoodsConst.CalcFightPoint. The red-tip properties cache their
 * result until a dirty flag asks for a recheck. InitConfig must run once before DicAllSoul is
 * used.
 */
using Assets.Scripts.com.game.consts;
using Com.Game.Utils;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;

namespace Com.Game.Module.Soul
{
    internal class SoulMode : BaseMode<SoulMode>
    {
        /// <summary>
        /// Notification codes: 1 follows soul list changes, 8 crystal, 9 chip, 10 lit monster, 13
        /// catch times, 16 soul upgrade, 17 bag list, 18 equip lists.
        /// </summary>
        public readonly int UPDATE_1 = 1;

        public readonly int UPDATE_8 = 8;

        public readonly int UPDATE_9 = 9;

        public readonly int UPDATE_10 = 10;

        public readonly int UPDATE_13 = 13;

        public readonly int UPDATE_16 = 16;

        public readonly int UPDATE_17 = 17;

        public readonly int UPDATE_18 = 18;

        /// <summary>
        /// Soul lists keyed by repository number, each re-sorted by soulId, highest first, after
        /// every change. FindSoulCombine and GetFightPoint index it directly and throw
        /// KeyNotFoundException if that repository has never been received.
        /// </summary>
        public Dictionary<int, List<PSoul>> m_AllSoulInfo = new Dictionary<int, List<PSoul>>();

        public SoulGameObject[] m_EquipSoulList = null;

        public SoulGameObject[] m_BagSoulList = null;

        public const int SoulExpType = 100;

        public const int SoulBagCapacity = 10;
        
        public const int SoulRoleCapacity = 8;
        
        public const int SoulLockCapacity = 5;
        
        public const int SoulMaxLvl = 10;

        public const int SoulInEquipLeft = 150;

        public const int SoulInEquipRight = 151;

        public const int SoulInEatViewLeft = 152;

        public const int SoulInEatViewRight = 153;

        public const int SoulHurtView = 154;

        public const int SoulInEatViewMain = 155;

        public uint m_SoulCrystal = 0U;

        public uint m_SoulChip = 0U;

        /// <summary>
        /// Filled by InitConfig with one empty list each for bag, locked, role and Eat.
        /// </summary>
        public Dictionary<SoulRepos, List<PSoul>> DicAllSoul = new Dictionary<SoulRepos, List<PSoul>>();
        
        /// <summary>
        /// Lists for repositories 1 to 10 from UpdateMainSoulInfo; an incoming list replaces the
        /// stored one whole.
        /// </summary>
        private Dictionary<byte, List<PSoul>> equipListInfo = new Dictionary<byte, List<PSoul>>();

        private bool _isShowTips = false;

        private bool _needReCheckTips = true;

        public byte m_curLightSoulMonster = 0;

        public int EatPos = 0;

        /// <summary>
        /// Souls picked to be eaten; AddEatExp sums their experience.
        /// </summary>
        public List<PSoul> EatList = new List<PSoul>();

        public List<PSoul> BagSoulList = new List<PSoul>();

        private uint MustCost = 0U;

        public uint fightPoint = 0U;

        public int m_CatchCost;

        public ushort m_CatchSize;

        public ushort m_CatchMax;

        private static bool isInit = false;

        /// <summary>
        /// Set to true to make ShowSoulTips compute its answer again on the next read.
        /// </summary>
        public bool NeedSoulCheckTips = true;

        private bool _ShowSoulTip = false;

        public static int i_bagSize = 200;
        
        /// <summary>
        /// Calls checkRedTips only when NeedReCheckTips is set, then clears the flag, so later
        /// reads return the cached answer. As shown, checkRedTips returns false.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    this._needReCheckTips = false;
                    this._isShowTips = this.checkRedTips();
                }
                return this._isShowTips;
            }
        }

        public bool NeedReCheckTips
        {
            get
            {
                return this._needReCheckTips;
            }
            set
            {
                this._needReCheckTips = value;
            }
        }

        public SoulItem obj;
        
        public void ClearEatList()
        {
            this.EatList.Clear();
        }

        /// <summary>
        /// Repositories 1 to 10 go into equipListInfo, and the whole dictionary is sent with
        /// UPDATE_18. Repository 0 replaces BagSoulList, which is sorted and sent with UPDATE_17.
        /// Any other value is dropped with no notification.
        /// </summary>
        public void UpdateMainSoulInfo(SoulInfoMsg_81_1 msg)
        {
            if (msg.repos >= 1 && msg.repos <= 10)
            {
                if (this.equipListInfo.ContainsKey(msg.repos))
                {
                    this.equipListInfo[msg.repos] = msg.list;
                }
                else
                {
                    this.equipListInfo.Add(msg.repos, msg.list);
                }
                base.DataUpdateWithParam(this.UPDATE_18, this.equipListInfo);
            }
            else if (msg.repos == 0)
            {
                this.BagSoulList = msg.list;
                // The soulId difference is cast to int, so o2.soulId 5 and o1.soulId 3 give 2,
                // which puts the higher id first.
                this.BagSoulList.Sort((PSoul o1, PSoul o2) =>
                {
                    return (int) (o2.soulId - o1.soulId);
                });
                base.DataUpdateWithParam(this.UPDATE_17, this.BagSoulList);
            }
        }
        
        /// <summary>
        /// Worked out again on every read from EatList's current contents.
        /// </summary>
        public float AddEatExp
        {
            get
            {
                return this.GetAddExp();
            }
        }

        /// <summary>
        /// Adds each eaten soul's configured swallow_exp to its own exp. For example, two souls
        /// with swallow_exp 50 each and exp 10 and 20 give 130. An empty list gives 0.
        /// </summary>
        private float GetAddExp()
        {
            float num = 0f;
            if (this.EatList.Count > 0)
            {
                foreach (PSoul ps in this.EatList)
                {
                    SysSoul dataById = BaseDataMgr.instance.GetDataById<SysSoul>(ps.soulId);
                    num += (float)(dataById.swallow_exp + ps.exp);
                }
            }
            else
            {
                return 0f;
            }
            return num;
        }
        
        /// <summary>
        /// Reads the catch cost from the first diam value of price entry 4714. A second call throws
        /// ArgumentException, because DicAllSoul already holds those keys.
        /// </summary>
        public void InitConfig()
        {
            this.m_CatchCost = (int)BaseDataMgr.instance.GetDataById<SysPriceVo>(4714U).diam[0];
            this.DicAllSoul.Add(SoulRepos.bag, new List<PSoul>());
            this.DicAllSoul.Add(SoulRepos.locked, new List<PSoul>());
            this.DicAllSoul.Add(SoulRepos.role, new List<PSoul>());
            this.DicAllSoul.Add(SoulRepos.Eat, new List<PSoul>());
        }

        public bool IsSoulCombine(PSoul soul)
        {
            return this.FindSoulCombine(soul) != null;
        }
        
        /// <summary>
        /// Only souls of level 10 or more can combine. It returns the first soul in repository 0
        /// with the same soulId and level but a different id, or null.
        /// </summary>
        public PSoul FindSoulCombine(PSoul soul)
        {
            if (soul.lvl < 10)
            {
                return null;
            }
            List<PSoul> list = this.m_AllSoulInfo[0];
            foreach (PSoul ps in list)
            {
                if (ps.soulId == soul.soulId && ps.lvl == soul.lvl && ps.id != soul.id)
                {
                    return ps;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Null input gives an empty string. Level 10 formats SoulMode_100 with the name, and
        /// levels above 10 format SoulMode_200 with the name and level minus 10, so level 12 passes
        /// 2. Lower levels show the plain name.
        /// </summary>
        public static string GetSoulName(PSoul pSoul, SysSoul sysSoul)
        {
            string result = string.Empty;
            if (pSoul == null || sysSoul == null)
            {
                return result;
            }
            if (pSoul.lvl == 10)
            {
                result = string.Format(LanguageManager.GetWord("SoulMode_100"), sysSoul.name);
            }
            else if (pSoul.lvl > 10)
            {
                result = string.Format(LanguageManager.GetWord("SoulMode_200"), sysSoul.name, pSoul.lvl - 10);
            }
            else
            {
                result =
                    $"{sysSoul.name}";
            }
            return result;
        }

        /// <summary>
        /// Merges the message into a known repository. An incoming soul whose id is already there
        /// replaces that entry, and any other is appended. For a repository not yet seen, msg.list
        /// itself becomes the stored list.
        /// </summary>
        internal void UpdateSoulList(SoulInfoMsg_81_1 msg)
        {
            if (this.m_AllSoulInfo.ContainsKey((int)msg.repos))
            {
                List<PSoul> list = this.m_AllSoulInfo[(int)msg.repos];
                bool flag = false;
                foreach (PSoul item in msg.list)
                {
                    flag = false;
                    foreach (PSoul ps in list)
                    {
                        if (ps.id == item.id)
                        {
                            // The break right after the Remove stops the inner foreach, so its
                            // enumerator is not moved on after the list changes.
                            list.Remove(ps);
                            list.Add(item);
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        list.Add(item);
                    }
                }
            }
            else
            {
                this.m_AllSoulInfo[(int)msg.repos] = msg.list;
            }
            m_AllSoulInfo[(int)msg.repos].Sort(
            (o1, o2) =>
                {
                    return (int) (o2.soulId - o1.soulId);
                });
            // For repositories other than 0, fightPoint is worked out from the souls in this
            // message, msg.list, not from the merged list.
            if (msg.repos != 0)
                this.fightPoint = GoodsConst.CalcFightPoint(this.GetPSoulListAttrDic(msg.list),
                    VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level, true);
            base.DataUpdateWithParam(this.UPDATE_1, msg.repos);
        }
        
        /// <summary>
        /// Fight point of the whole stored list for index, using the player's job attack type and
        /// level.
        /// </summary>
        public uint GetFightPoint(int index)
        {
            return GoodsConst.CalcFightPoint(this.GetPSoulListAttrDic(this.m_AllSoulInfo[index]),
                VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level, true);
        }
        
        /// <summary>
        /// Each id is looked up with Find. An id that is not present gives null, and removing null
        /// from a list of souls changes nothing. fightPoint is recomputed only for repository 1.
        /// </summary>
        internal void RemoveSoul(SoulDeleteMsg_81_2 msg)
        {
            List<PSoul> list = this.m_AllSoulInfo[(int)msg.repos];
            foreach (uint id in msg.list)
            {
                list.Remove(list.Find((PSoul item) => item.id == id));
            }
            list.Sort(
            (o1, o2) =>
            {
                return (int)(o2.soulId - o1.soulId);
            });
            if (msg.repos == 1)
                this.fightPoint = GoodsConst.CalcFightPoint(this.GetPSoulListAttrDic(list),
                    VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level, true);
            base.DataUpdateWithParam(this.UPDATE_1, msg.repos);
        }
        
        /// <summary>
        /// Each of these setters stores the server value first and only then raises its code, so
        /// listeners read the new value.
        /// </summary>
        internal void UpdateSoulCrystal(uint num)
        {
            this.m_SoulCrystal = num;
            base.DataUpdate(this.UPDATE_8);
        }
        
        internal void UpdateSoulChip(uint num)
        {
            this.m_SoulChip = num;
            base.DataUpdate(this.UPDATE_9);
        }
        
        internal void UpdateSoulMonsterId(byte id)
        {
            this.m_curLightSoulMonster = id;
            base.DataUpdate(this.UPDATE_10);
        }
        
        internal void UpdateCatchTimes(SoulCatchTimesMsg_81_13 msg)
        {
            this.m_CatchSize = msg.times;
            this.m_CatchMax = msg.maxTimes;
            base.DataUpdate(this.UPDATE_13);
        }
        
        /// <summary>
        /// The config id is 206 + index, so index 1 reads entry 207 and the default 0 reads entry
        /// 206.
        /// </summary>
        public int GetRoleSoulHoleOpenLv(int index = 0)
        {
            SysGuideLimitVo sysGuideLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) (207 + index - 1));
            return sysGuideLimitVo.lvl;
        }
        
        /// <summary>
        /// Returns 1 whatever souls are passed; its arguments are not read.
        /// </summary>
        public uint calcExpAdd(PSoul mainSoul, PSoul eatSoul)
        {
            return 1U;
        }
        
        /// <summary>
        /// Returns 0 for any soul.
        /// </summary>
        public uint GetSoulExp(PSoul p)
        {
            return 0U;
        }
        
        /// <summary>
        /// Adds up every soul's attributes at its own level into one dictionary keyed by property.
        /// </summary>
        public Dictionary<PropertyConst, int> GetPSoulListAttrDic(List<PSoul> list)
        {
            Dictionary<PropertyConst, int> dictionary = new Dictionary<PropertyConst, int>();
            foreach (PSoul p in list)
            {
                SysSoul dataById = BaseDataMgr.instance.GetDataById<SysSoul>(p.soulId);
                this.GetSoulAttrDic(dataById, p.lvl, ref dictionary);
            }
            return dictionary;
        }
        
        /// <summary>
        /// Only the first row of each grow entry is used. Element 0 is the property key and element
        /// lv is the value at that level. A row {3, 10, 20, 30} with lv 2 adds 20 to property 3. An
        /// lv past the end of the row throws IndexOutOfRangeException.
        /// </summary>
        public void GetSoulAttrDic(SysSoul s, int lv, ref Dictionary<PropertyConst, int> dic)
        {
            foreach (uint[][] array in s.grow)
            {
                PropertyConst key = (PropertyConst) array[0][0];
                int num = (int)array[0][lv];
                if (dic.ContainsKey(key))
                {
                    dic[key] += num;
                }
                else
                {
                    dic[key] = num;
                }
            }
        }
        
        public bool checkRedTips()
        {
            return false;
        }

        /// <summary>
        /// Builds a soul of level 1 with only soulId set; every other field keeps its default.
        /// </summary>
        public PSoul BuildPSoul(SysSoul sysSoul)
        {
            return new PSoul
            {
                soulId = sysSoul.id,
                lvl = 1
            };
        }
        
        /// <summary>
        /// Raises UPDATE_16 with no payload.
        /// </summary>
        public void UpdateSoulUpMsg()
        {
            DataUpdateWithParam(UPDATE_16, null);
        }
        
        /// <summary>
        /// False until the SoulHole function is open. After that, the answer is cached until
        /// NeedSoulCheckTips is set again. Equip positions are checked only when magicCrystal is
        /// above 10000000, and the first position that qualifies ends the loop.
        /// </summary>
        public bool ShowSoulTips
        {
            get
            {
                if (!OpenLevelLimitManager.CheckOpenState(SysModuleFunction.SoulHole, false))
                {
                    return false;
                }
                if (this.NeedSoulCheckTips)
                {
                    this.NeedSoulCheckTips = false;
                    this._ShowSoulTip = false;
                    if ((MeVo.instance.magicCrystal > 10000000ul))
                    {
                        foreach (PEquipPos equipPos in Singleton<RoleMode>.Instance.equipPos)
                        {
                            if (this.CheckSoulShowTip(equipPos))
                            {
                                this._ShowSoulTip = true;
                                break;
                            }
                        }
                    }
                }
                return this._ShowSoulTip;
            }
        }

        /// <summary>
        /// Reads the shared instance's list for this equip position, not this object's. It returns
        /// true as soon as one soul's cost for its current level fits within magicCrystal.
        /// </summary>
        public bool CheckSoulShowTip(PEquipPos equipPos)
        {
            List<PSoul> list = Singleton<SoulMode>.Instance.m_AllSoulInfo.ContainsKey((int) equipPos.pos) ? Singleton<SoulMode>.Instance.m_AllSoulInfo[
                    (int) equipPos.pos] : null;
            if (list == null)
            {
                return false;
            }
            foreach (PSoul p in list)
            {
                SysSoul sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(p.soulId);
                // Only levels within the cost table are checked. Level 3 reads cost[2][1], the
                // value compared with the player's magic crystal.
                if ((int)p.lvl <= sysSoul.cost.Length)
                {
                    uint num = sysSoul.cost[p.lvl - 1][1];
                    if (num <= MeVo.instance.magicCrystal)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
