/*
 * Keeps the client-side state of the weapon feature and tells listeners when it changes. Each
 * Update method stores a server message (or just signals), then calls DataUpdate with a code so
 * views know what to refresh. Costs and caps come from SysWeaponAadvance rows, which this class
 * looks up by ShenBinginfo.lvl, and are compared with item counts in the bag to decide whether
 * tips should show. ActiveShenBing and ShowTips cache their answers and recompute them only while
 * NeedReCheckActive or NeedReCheckTips is set. Most checks read ShenBinginfo without a null guard,
 * so UpdateShenBinginfoMsg must run before them.
 */
namespace com.game.module.ShenBing
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using Com.Game.Module.Dancer;
    using Com.Game.Module.Role;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Several members read state through Singleton&lt;ShenBingMode&gt;.Instance instead of this,
    /// so their results reflect this object's fields only when this is the singleton.
    /// </summary>
    internal class ShenBingMode : BaseMode<ShenBingMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which part changed; the UpdateWingEquip
        /// constant shares the value 12 with UPDATE_CODE_12.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_10 = 10;
        public readonly int UPDATE_CODE_12 = 12;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        public readonly int UPDATE_CODE_7 = 7;
        public readonly int UPDATE_CODE_8 = 8;
        public readonly int UPDATE_CODE_9 = 9;
        public readonly int UPDATE_ACTIVE_TIME_13 = 13;
        /// <summary>
        /// Filled once, when the object is built; values are cast to SysWeaponAadvance and keyed in
        /// this class by weapon level.
        /// </summary>
        public Dictionary<uint, object> ShenBingDic = BaseDataMgr.instance.GetDicByType<SysWeaponAadvance>();
        /// <summary>
        /// Null until the first UpdateShenBinginfoMsg; later messages modify this object in place
        /// (bless, skillList).
        /// </summary>
        public WeaponInfoMsg_69_1 ShenBinginfo;
        public WeaponAdvanceMsg_69_2 jinjiemsg;
        public WeaponBlessExpireMsg_69_7 zfvtime;
        /// <summary>
        /// Cached results behind ActiveShenBing, ShowTips and ShowQiPao.
        /// </summary>
        private  bool isShowActive, isShowTips, _isShowQiPao;  // auto-init to false
        private List<uint> ShenBingAdvancedIdListField;
        public WeaponTalentUpMsg_69_3 zizhi;
        public WeaponGrowUpMsg_69_4 grow;
        public WeaponSkillUpdateMsg_69_6 skillupdata;
        /// <summary>
        /// Equipped items, at most one per pos, kept by UpdataWingEquip and RemoveEquipInfo;
        /// CheckEquipTips scans slots 1 to 4.
        /// </summary>
        public List<PGoods> ShenBingEquipList = new List<PGoods>();
        public const int UpdateWingEquip = 12;
        /// <summary>
        /// Set only by UpdateWeaponActiveTime, which raises no DataUpdate.
        /// </summary>
        public bool isFree;
        public uint Activetime;


        /// <summary>
        /// Set by UpdateShenBinginfoMsg and cleared once ActiveShenBing recomputes.
        /// </summary>
        public bool NeedReCheckActive { get; set; }

        public bool ActiveShenBing
        {
            get
            {
                // While the flag is clear the cached value is returned, even if the player or
                // dancer level has changed since.
                if (NeedReCheckActive)
                {
                    isShowActive = false;
                    // The activation prompt needs level 0 here, a player level at least the lvl of
                    // guide-limit record 0xe7, and a dancer advance level above 0; for example
                    // limit 30, player 32, dancer lvl 1 gives true.
                    if (Singleton<ShenBingMode>.Instance.ShenBinginfo.lvl == 0)
                    {
                        SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(0xe7);
                        if ((MeVo.instance.Level >= vo.lvl) && ((Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo != null) && (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl > 0)))
                        {
                            isShowActive = true;
                        }
                    }
                    NeedReCheckActive = false;
                }
                return isShowActive;
            }
        }
        public override bool ShowTips
        {
            get
            {
                // Both caches refresh together, so ShowQiPao stays stale until this getter runs
                // after NeedReCheckTips is set.
                if (NeedReCheckTips)
                {
                    _isShowQiPao = checkAdvancedQiPqoTips();
                    isShowTips = CheckShowTips();
                    NeedReCheckTips = false;
                }
                return isShowTips;
            }
        }
        public bool NeedReCheckTips { get; set; }

        public bool ShowQiPao { get { return _isShowQiPao; } }
        /// <summary>
        /// True when the next advancement is affordable: the level is below 6, rows exist for the
        /// current and next level, and the bag holds at least goods[1] of item goods[0]; with goods
        /// {X, 5}, five in the bag gives true and four gives false.
        /// </summary>
        public bool checkAdvancedQiPqoTips()
        {
            WeaponInfoMsg_69_1 shenBinginfo = this.ShenBinginfo;
            if (shenBinginfo == null)
            {
                return false;
            }
            // Level 6 acts as the cap, so no advancement bubble shows at or above it.
            if (shenBinginfo.lvl >= 6)
            {
                return false;
            }
            SysWeaponAadvance dataById = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>((uint)shenBinginfo.lvl);
            if (dataById == null)
            {
                return false;
            }
            SysWeaponAadvance advance2 = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>((uint)(shenBinginfo.lvl + 1));
            if (advance2 == null)
            {
                return false;
            }
            int[] goods = dataById.goods;
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
            int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)vo.id, -1);
            return (goods[1] <= goodsCountInBag);
        }

        public bool CheckShowTips()
        {
            WeaponInfoMsg_69_1 shenBinginfo = this.ShenBinginfo;
            if (shenBinginfo == null)
            {
                return false;
            }
            // At the cap only aptitude, growth and equipment count; skill tips and advancement
            // cost are skipped.
            if (shenBinginfo.lvl >= 6)
            {
                return ((this.CheckAptitudeTips() || this.CheckGrowupTips()) || this.CheckEquipTips());
            }
            SysWeaponAadvance dataById = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>((uint)shenBinginfo.lvl);
            if (dataById == null)
            {
                return false;
            }
            // Short-circuits on the first true check; below the cap the current-level row must
            // exist before any of these run.
            if (((this.CheckAptitudeTips() || this.CheckGrowupTips()) || this.CheckEquipTips()) || this.CheckSkillTips())
            {
                return true;
            }
            // Falls through to the same advancement cost test as checkAdvancedQiPqoTips.
            SysWeaponAadvance advance2 = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>((uint)(shenBinginfo.lvl + 1));
            if (advance2 == null)
            {
                return false;
            }
            int[] goods = dataById.goods;
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)vo.id, -1);
            return (goods[1] <= count);
        }

        /// <summary>
        /// True when talent is below aptitude_max[1] and at least one item aptitude_max[0] is in
        /// the bag; the amount needed is not compared.
        /// </summary>
        public bool CheckAptitudeTips()
        {
            if ((this.ShenBinginfo == null) ||
                !Singleton<ShenBingMode>.Instance.ShenBingDic.ContainsKey((uint)this.ShenBinginfo.lvl))
            {
                return false;
            }

            SysWeaponAadvance advance = (SysWeaponAadvance)Singleton<ShenBingMode>.Instance.ShenBingDic[(uint)this.ShenBinginfo.lvl];
            if ((advance != null) && (this.ShenBinginfo.talent < advance.aptitude_max[1]))
            {
                uint goodsId = (uint)advance.aptitude_max[0];
                int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
                if (goodsCountInBag > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same rule as CheckAptitudeTips for grow and grow_max, but the dictionary is indexed
        /// directly, so the current level must be a key and ShenBinginfo must be set.
        /// </summary>
        public bool CheckGrowupTips()
        {
            SysWeaponAadvance advance = (SysWeaponAadvance) Singleton<ShenBingMode>.Instance.ShenBingDic[(uint) this.ShenBinginfo.lvl];
            if ((advance != null) && (this.ShenBinginfo.grow < advance.grow_max[1]))
            {
                uint goodsId = (uint) advance.grow_max[0];
                int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
                if (goodsCountInBag > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For each slot 1 to 4, finds the equipped item at that pos and the bag candidates for the
        /// same pos; a candidate counts only if its SysEquipVo lvl is at most the weapon level.
        /// </summary>
        public bool CheckEquipTips()
        {
            List<PGoods> shenBingEquipList = Singleton<ShenBingMode>.Instance.ShenBingEquipList;
            for (int i = 0; i < 4; i++)
            {
                PGoods goods2 = null;
                List<PGoods> equipListByTypePos = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.ShenBingEquip, (byte) (i + 1));
                for (int j = 0; j < shenBingEquipList.Count; j++)
                {
                    if ((i + 1) == shenBingEquipList[j].pos)
                    {
                        goods2 = shenBingEquipList[j];
                        break;
                    }
                }
                if (equipListByTypePos.Count > 0)
                {
                    // With a filled slot a candidate must also beat the equipped item by getAtt
                    // score; continue skips the empty-slot loop below.
                    if (goods2 != null)
                    {
                        for (int k = 0; k < equipListByTypePos.Count; k++)
                        {
                            if ((this.getAtt(equipListByTypePos[k]) > this.getAtt(goods2)) && (BaseDataMgr.instance.GetDataById<SysEquipVo>(equipListByTypePos[k].goodsId).lvl <= Singleton<ShenBingMode>.Instance.ShenBinginfo.lvl))
                            {
                                return true;
                            }
                        }
                        continue;
                    }
                    // With an empty slot any usable candidate is enough.
                    for (int m = 0; m < equipListByTypePos.Count; m++)
                    {
                        if (BaseDataMgr.instance.GetDataById<SysEquipVo>(equipListByTypePos[m].goodsId).lvl <= Singleton<ShenBingMode>.Instance.ShenBinginfo.lvl)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when any skill in skillList, looked up by its val, has goods_need and the bag holds
        /// at least goods_need[1] of item goods_need[0].
        /// </summary>
        public bool CheckSkillTips()
        {
            for (int i = 0; i < this.ShenBinginfo.skillList.Count; i++)
            {
                SysSkillBaseVo dataById = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(this.ShenBinginfo.skillList[i].val);
                if (((dataById != null) && (dataById.goods_need.Length > 0)) && (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint) dataById.goods_need[0], -1) >= dataById.goods_need[1]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scores an item by the first nonzero of hp, def_m and def_p, else extra_attr[0][2]; each
        /// star adds 20% of that base, so base 100 with 2 stars gives 100 + 100*0.2*2 = 140; a
        /// missing equip row scores 0.
        /// </summary>
        private double getAtt(PGoods goods)
        {
            double num = 0.0;
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
            if (equipVo != null)
            {
                if (equipVo.hp != 0)
                {
                    num = equipVo.hp;
                }
                else if (equipVo.def_m != 0)
                {
                    num = equipVo.def_m;
                }
                else if (equipVo.def_p != 0)
                {
                    num = equipVo.def_p;
                }
                else
                {
                    num = equipVo.extra_attr[0][2];
                }
            }
            if (goods.star >= 1)
            {
                num += (num * 0.2) * goods.star;
            }
            return num;
        }
        public List<uint> ShenBingAdvancedIdList
        {
            get
            {
                return ShenBingAdvancedIdListField;
            }
            private set
            {
                ShenBingAdvancedIdListField = value;
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch with the job's resource id (resource_id is indexed by job
        /// - 1) from every row whose level is at most lvl + 1; at level 0 the list stays empty, and
        /// at level 3 rows up to level 4 are included.
        /// </summary>
        public void InitConfig()
        {
            ShenBingAdvancedIdList = new List<uint>();
            int job = MeVo.instance.job;
            foreach (SysWeaponAadvance advance in ShenBingDic.Values)
            {
                if ((ShenBinginfo.lvl != 0) && (advance.level <= (ShenBinginfo.lvl + 1)))
                {
                    ShenBingAdvancedIdList.Add((uint)advance.resource_id[job - 1]);
                }
            }
        }

        public void UpdateShenBinginfoMsg(WeaponInfoMsg_69_1 msg)
        {
            // The tips view gets the previous message, so it must be built before ShenBinginfo is
            // replaced; nothing opens on the first message or when the new level is 1 or less.
            if (((ShenBinginfo != null) && (ShenBinginfo.lvl != msg.lvl)) && (msg.lvl > 1))
            {
                Singleton<AdvancetipsView>.Instance.OpenView(new ShenBingAdvancetipsMode(ShenBinginfo));
            }
            // Only the activation cache is marked stale here; tips are marked stale separately by
            // UpdateShenBinginfoMsg12.
            NeedReCheckActive = true;
            ShenBinginfo = msg;
            // InitConfig reads the new ShenBinginfo, so it must follow the assignment.
            InitConfig();
            DataUpdate(UPDATE_CODE_1);
        }

        /// <summary>
        /// Marks the tips stale and reuses code 1 so the same listeners refresh.
        /// </summary>
        public void UpdateShenBinginfoMsg12()
        {
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_1);
        }

        /// <summary>
        /// Turns the att table of the row for lv into one PKeyValue array per group, each pair
        /// mapping element 0 to key and element 1 to val; the row for lv must exist.
        /// </summary>
        public List<PKeyValue[]> GetShenBingGrowAttrs(uint lv = 0)
        {
            SysWeaponAadvance dataById = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>(lv);
            List<PKeyValue[]> list = new List<PKeyValue[]>();
            for (int i = 0; i < dataById.att.Length; i++)
            {
                uint[][] numArray = dataById.att[i];
                PKeyValue[] item = new PKeyValue[numArray.Length];
                for (int j = 0; j < numArray.Length; j++)
                {
                    PKeyValue value2 = new PKeyValue
                    {
                        key = numArray[j][0],
                        val = numArray[j][1]
                    };
                    item[j] = value2;
                }
                list.Add(item);
            }
            return list;
        }

        public void UpdateJinjieMsg(WeaponAdvanceMsg_69_2 msg)
        {
            // A change in lvl or star from the previous advance message triggers request1; the
            // first message never does.
            if (((jinjiemsg != null) && ((jinjiemsg.lvl != msg.lvl) || (jinjiemsg.star != msg.star))))
            {
                Singleton<ShenBingControl>.Instance.request1();
            }
            jinjiemsg = msg;
            // Copies bless data onto ShenBinginfo, which must already be set.
            ShenBinginfo.bless = msg.bless;
            ShenBinginfo.blessCount = msg.bless;
            ShenBinginfo.blessExpire = msg.blessExpire;
            DataUpdate(UPDATE_CODE_2);
        }

        public void UpdateZiZhiMsg(WeaponTalentUpMsg_69_3 zz)
        {
            zizhi = zz;
            DataUpdate(UPDATE_CODE_3);
        }

        public void UpdateGrowUpMsg(WeaponGrowUpMsg_69_4 g)
        {
            grow = g;
            DataUpdate(UPDATE_CODE_4);
        }

        public void UpdateSkillMsg()
        {
            DataUpdate(UPDATE_CODE_5);
        }

        public void UpdateSkillUpMsg(WeaponSkillUpdateMsg_69_6 msg)
        {
            skillupdata = msg;
            // Replacing skillList here is what lets CheckSkillTips see the new skills.
            ShenBinginfo.skillList = msg.skillList;
            DataUpdate(UPDATE_CODE_6);
        }

        public void UpdateZFvMsg()
        {
            DataUpdate(UPDATE_CODE_7);
        }

        public void UpdatelqjlMsg()
        {
            DataUpdate(UPDATE_CODE_8);
        }

        public void UpdateImage()
        {
            DataUpdate(UPDATE_CODE_9);
        }

        /// <summary>
        /// Collects rows whose skill array has a nonzero value at index 1.
        /// </summary>
        public List<SysWeaponAadvance> Skillwing()
        {
            List<SysWeaponAadvance> list = new List<SysWeaponAadvance>();
            foreach (object obj2 in ShenBingDic.Values)
            {
                SysWeaponAadvance item = (SysWeaponAadvance) obj2;
                if ((item.skill.Length > 0) && (item.skill[1] != 0))
                {
                    list.Add(item);
                }
            }
            return list;
        }

        public void UpdataWingEquip(List<PGoods> goodsInfo)
        {
            // When the list is empty the passed list object itself is adopted; otherwise only
            // goodsInfo[0] is used, replacing every entry with the same pos or being appended if
            // none matches.
            if (ShenBingEquipList.Count == 0)
            {
                ShenBingEquipList = goodsInfo;
            }
            else
            {
                bool flag = true;
                for (int i = 0; i < ShenBingEquipList.Count; i++)
                {
                    if (goodsInfo[0].pos == ShenBingEquipList[i].pos)
                    {
                        ShenBingEquipList[i] = goodsInfo[0];
                        flag = false;
                    }
                }
                if (flag)
                {
                    ShenBingEquipList.Add(goodsInfo[0]);
                }
            }
            DataUpdate(UpdateWingEquip);
        }

        public void RemoveEquipInfo(List<uint> goodsId)
        {
            // Matches on the item's id, not goodsId, and removes only the first match; listeners
            // are notified even when nothing was removed.
            PGoods info = ShenBingEquipList.Find(o => o.id == goodsId[0]);
            if (info != null)
            {
                ShenBingEquipList.Remove(info);
            }
            DataUpdate(UpdateWingEquip);
        }
        public void UpdataShenBingEquip2()
        {
            DataUpdate(UPDATE_CODE_10);
        }

        public void UpdateWeaponActiveTime(uint time)
        {
            DateTime time1 = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            DateTime time2 = TimeUtil.GetTime(time);
            Activetime = time;
            // Free when the server's current time and the given timestamp fall on different days
            // of the same year and the dancer advance level is above 0; for example day 100 now
            // and day 99 stored gives true, but dates in different years give false.
            isFree = ((time1.DayOfYear != time2.DayOfYear) && (time1.Year == time2.Year) && ((Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo != null) && (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl > 0)));
        }
    }
}
