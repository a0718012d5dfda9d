/*
 * Keeps the client-side state of the mount advancement feature: the latest info message from the
 * server, the result messages of each upgrade action, and the list of equipped mount gear. After
 * each change it calls DataUpdate with a numbered code so listeners can refresh. The red-dot tips
 * are worked out lazily: UpdateWinginfoMsg sets NeedReCheckTips, and the next read of ShowTips
 * recomputes the bubble flag and the tip flag, then clears it. The tip checks compare the current
 * level, talent and grow values with SysMountAdvance rows and with bag counts from GoodsMode. Most
 * members read m_CurMountInfo directly, so an info message must have been stored first.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XLua;

/// <summary>
/// XLua's Hotfix attribute marks this class for hotfix injection.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class MountAdvanceMode : BaseMode<MountAdvanceMode>
{
    /// <summary>
    /// Codes passed to DataUpdate: 1 info, 2 advance, 3 talent, 4 grow, 5 skill, 6 skill upgrade, 7
    /// to 9 from their update methods, 10 from UpdataWingEquip2, 12 from any change to
    /// WingEquipList.
    /// </summary>
    public readonly int UPDATE_CODE_1 = 1;

    public readonly int UPDATE_CODE_2 = 2;

    public readonly int UPDATE_CODE_3 = 3;

    public readonly int UPDATE_CODE_4 = 4;

    public readonly int UPDATE_CODE_5 = 5;

    public readonly int UPDATE_CODE_6 = 6;

    public readonly int UPDATE_CODE_7 = 7;

    public readonly int UPDATE_CODE_8 = 8;

    public readonly int UPDATE_CODE_9 = 9;

    public readonly int UPDATE_CODE_10 = 10;

    public readonly int UPDATE_CODE_12 = 12;

    /// <summary>
    /// Every SysMountAdvance row, keyed by uint id and loaded when the instance is built; values
    /// are stored as object and cast where used.
    /// </summary>
    public Dictionary<uint, object> m_SysMountAdList = BaseDataMgr.instance.GetDicByType<SysMountAdvance>();

    /// <summary>
    /// Replaced whole by UpdateWinginfoMsg and patched field by field by UpdateJinjieMsg and
    /// UpdateSkillUpMsg.
    /// </summary>
    public Proto.MountAdvanceInfoMsg_68_1 m_CurMountInfo;

    public Proto.MountAdvanceAdvanceMsg_68_2 jinjiemsg;

    public Proto.MountAdvanceTalentUpMsg_68_3 m_MountTalent;

    public Proto.MountAdvanceGrowUpMsg_68_4 m_MountGrow;

    public Proto.MountAdvanceSkillUpdateMsg_68_6 m_CurSkillInfo;

    /// <summary>
    /// Equipped gear, one entry per pos; CheckEquipTips looks only at pos 1 to 4.
    /// </summary>
    public List<PCustomDataType.PGoods> WingEquipList = new List<PCustomDataType.PGoods>();

    public Proto.WingBlessExpireMsg_51_7 zfvtime;

    private bool isShowTips;

    /// <summary>
    /// Dirty flag: once set, the next read of ShowTips recomputes both cached flags.
    /// </summary>
    private bool _needReCheckTips;

    private bool _isShowQiPao;

    public override bool ShowTips
    {
        get
        {
            if (NeedReCheckTips)
            {
                // The bubble flag is refreshed here as well, so ShowQiPao is only current after
                // ShowTips has been read.
                _isShowQiPao = checkAdvancedQiPqoTips();
                isShowTips = CheckShowTips();
                NeedReCheckTips = false;
            }
            return isShowTips;
        }
    }

    public bool NeedReCheckTips
    {
        get
        {
            return _needReCheckTips;
        }
        set
        {
            _needReCheckTips = value;
        }
    }

    public bool ShowQiPao
    {
        get
        {
            return _isShowQiPao;
        }
    }

    /// <summary>
    /// True when the level is below 6, rows exist for this level and the next one, and the bag
    /// holds at least goods[1] of item goods[0]; e.g. goods {X, 5} with 5 in the bag gives true,
    /// and with 4 gives false.
    /// </summary>
    public bool checkAdvancedQiPqoTips()
    {
        var info = m_CurMountInfo;

        if (info == null)
            return false;

        if (info.lvl >= 6)
            return false;

        SysMountAdvance msg = BaseDataMgr.instance.GetDataById<SysMountAdvance>((uint)info.lvl);

        if (msg == null)
            return false;

        // Without a row for the next level there is nothing to advance to, so the highest
        // configured level shows no bubble.
        SysMountAdvance next = BaseDataMgr.instance.GetDataById<SysMountAdvance>(info.lvl + 1u);

        if (next == null)
            return false;

        var goods = msg.goods;

        SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);

        var cnt = GoodsMode.Instance.getGoodsCountInBag((uint)vo.id);

        return goods[1] <= cnt;
    }

    /// <summary>
    /// At level 6 and above only the talent, grow and equip checks count. Below 6 the skill check
    /// and the advance-material check (the same test as checkAdvancedQiPqoTips) count as well.
    /// </summary>
    public bool CheckShowTips()
    {
        var info = m_CurMountInfo;

        if (info == null)
            return false;

        if (info.lvl >= 6)
        {
            return CheckAptitudeTips() || CheckGrowupTips() || CheckEquipTips();
        }
        else
        {
            SysMountAdvance msg = BaseDataMgr.instance.GetDataById<SysMountAdvance>((uint)info.lvl);

            if (msg == null)
                return false;

            // The row already loaded is passed in so the talent and grow checks do not look it up
            // again.
            if (CheckAptitudeTips(msg) || CheckGrowupTips(msg) || CheckEquipTips() || CheckSkillTips())
                return true;

            SysMountAdvance next = BaseDataMgr.instance.GetDataById<SysMountAdvance>(info.lvl + 1u);

            if (next == null)
                return false;

            var goods = msg.goods;

            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);

            var cnt = GoodsMode.Instance.getGoodsCountInBag((uint)vo.id);

            return goods[1] <= cnt;
        }
    }

    /// <summary>
    /// 检查资质培养Tips
    /// </summary>
    /// <param name="sysGrow"></param>
    /// <returns></returns>
    public bool CheckAptitudeTips(SysMountAdvance sysGrow = null)
    {
        // aptitude_max holds [item id, talent cap]; e.g. talent 40 with cap 50 and one item in the
        // bag gives true, while talent 50 gives false whatever the bag holds.
        if (sysGrow == null)
            sysGrow = BaseDataMgr.instance.GetDataById<SysMountAdvance>((uint)m_CurMountInfo.lvl);

        if (sysGrow != null)
        {
            if (m_CurMountInfo.talent < sysGrow.aptitude_max[1])
            {
                uint goodsId = (uint)sysGrow.aptitude_max[0];
                int count = GoodsMode.Instance.getGoodsCountInBag(goodsId);

                if (count > 0)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 检查成长值培养Tips
    /// </summary>
    /// <param name="sysGrow"></param>
    /// <returns></returns>
    public bool CheckGrowupTips(SysMountAdvance sysGrow = null)
    {
        // grow_max holds [item id, grow cap] and is checked the same way as the talent cap.
        if (sysGrow == null)
            sysGrow = BaseDataMgr.instance.GetDataById<SysMountAdvance>((uint)m_CurMountInfo.lvl);

        if (sysGrow != null)
        {
            if (m_CurMountInfo.grow < sysGrow.grow_max[1])
            {
                uint goodsId = (uint)sysGrow.grow_max[0];
                int count = GoodsMode.Instance.getGoodsCountInBag(goodsId);

                if (count > 0)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 检查装备Tips
    /// </summary>
    /// <returns></returns>
    public bool CheckEquipTips()
    {
        // For each slot, an empty slot gives true if any bag candidate's SysEquipVo level is at
        // most the mount level; a filled slot needs a candidate that also scores higher in getAtt.
        var equips = MountAdvanceMode.Instance.WingEquipList;

        for (int i = 0; i < 4; ++i)
        {
            PCustomDataType.PGoods pgoods = null;

            var equips2 = GoodsMode.Instance.GetEquipListByTypePos(GoodsConst.EquipType.MountEquip, (byte)(i + 1));

            // Finds the piece equipped at this slot, taking the first entry whose pos matches.
            for (int j = 0; j < equips.Count; ++j)
            {
                if ((i + 1) == equips[j].pos)
                {
                    pgoods = equips[j];
                    break;
                }
            }

            if (equips2.Count > 0)
            {
                if (pgoods != null)
                {
                    for (int k = 0; k < equips2.Count; ++k)
                    {
                        if (getAtt(equips2[k]) > getAtt(pgoods))
                        {
                            if (BaseDataMgr.instance.GetDataById<SysEquipVo>(equips2[k].goodsId).lvl <= MountAdvanceMode.Instance.m_CurMountInfo.lvl)
                            {
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    for (int m = 0; m < equips2.Count; ++m)
                    {
                        if (BaseDataMgr.instance.GetDataById<SysEquipVo>(equips2[m].goodsId).lvl <= MountAdvanceMode.Instance.m_CurMountInfo.lvl)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    public bool CheckSkillTips()
    {
        // goods_need holds [item id, count]; e.g. need {Y, 3} with 3 in the bag gives true.
        for (int i = 0; i < m_CurMountInfo.skillList.Count; ++i)
        {
            SysSkillBaseVo skillConf = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(m_CurMountInfo.skillList[i].val);

            if (skillConf != null && skillConf.goods_need.Length > 0)
            {
                int count = GoodsMode.Instance.getGoodsCountInBag((uint)skillConf.goods_need[0]);

                if (count >= skillConf.goods_need[1])
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Scores a piece by its first non-zero stat among hp, def_m and def_p, falling back to
    /// extra_attr[0][2]. Each star then adds 20%; e.g. hp 100 with 2 stars gives 100 + 100*0.2*2 =
    /// 140. An unknown goodsId scores 0.
    /// </summary>
    private double getAtt(PCustomDataType.PGoods goods)
    {
        double result = 0;
        SysEquipVo vo = BaseDataMgr.instance.getEquipVo(goods.goodsId);

        if (vo != null)
        {
            if (vo.hp != 0)
                result = vo.hp;
            else if (vo.def_m != 0)
                result = vo.def_m;
            else if (vo.def_p != 0)
                result = vo.def_p;
            else
                result = vo.extra_attr[0][2];
        }

        if (goods.star >= 1)
            result += result * 0.2 * goods.star;

        return result;
    }

    public List<uint> WingAdvancedIdList { get; private set; }


    /// <summary>
    /// Rebuilds the list from scratch on every call: it keeps the mount value of each row whose
    /// level is at most the current level + 1, so level 3 collects rows for levels 1 to 4.
    /// </summary>
    public void InitConfig()
    {
        //翅膀ID列表
        WingAdvancedIdList = new List<uint>();

        if (m_CurMountInfo == null)
            return;

        foreach (SysMountAdvance sys in m_SysMountAdList.Values)
        {
            // At level 0 nothing is added and the list stays empty. Order follows the dictionary's
            // enumeration.
            if (m_CurMountInfo.lvl != 0 && sys.level <= m_CurMountInfo.lvl + 1)
            {
                WingAdvancedIdList.Add((uint)sys.mount);
            }
        }
    }

    /// <summary>
    /// Matches on the row's level field instead of its key, returning the first match or null.
    /// </summary>
    public SysMountAdvance GetSysMountAdVo(int lvl)
    {
        foreach (KeyValuePair<uint, object> pair in m_SysMountAdList)
        {
            SysMountAdvance vo = pair.Value as SysMountAdvance;
            if (vo.level == lvl)
            {
                return vo;
            }
        }
        return null;
    }

    public void UpdateWinginfoMsg(Proto.MountAdvanceInfoMsg_68_1 msg)
    {
        // The tips view is opened before m_CurMountInfo is replaced, so it gets the previous info;
        // it opens only on a level change to a level above 1, and never for the first message.
        if (m_CurMountInfo != null && m_CurMountInfo.lvl != msg.lvl && msg.lvl > 1)
        {
            AdvancetipsView.Instance.OpenView(new MountAdvancetipsMode(m_CurMountInfo));
        }
        // The order matters: the new message, then the dirty flag and the rebuilt id list must be
        // in place before listeners react to code 1.
        m_CurMountInfo = msg;
        NeedReCheckTips = true;
        InitConfig();
        DataUpdate(UPDATE_CODE_1);
    }

    /// <summary>
    /// Loads the row by id lv (0 by default). Each att[i] is a group of [key, value] pairs that
    /// becomes one PKeyValue array in the result.
    /// </summary>
    public List<PCustomDataType.PKeyValue[]> GetWingGrowAttrs(uint lv = 0)
    {
        var sys = BaseDataMgr.instance.GetDataById<SysMountAdvance>(lv);
        var dictlist = new List<PCustomDataType.PKeyValue[]>();
        for (int i = 0; i < sys.att.Length; i++)
        {
            var attrlist = sys.att[i];
            var dict = new PCustomDataType.PKeyValue[attrlist.Length];
            for (int j = 0; j < attrlist.Length; j++)
            {
                PCustomDataType.PKeyValue kv = new PCustomDataType.PKeyValue();
                kv.key = attrlist[j][0];
                kv.val = attrlist[j][1];
                dict[j] = kv;
            }
            dictlist.Add(dict);
        }
        return dictlist;
    }

    public void UpdateJinjieMsg(Proto.MountAdvanceAdvanceMsg_68_2 msg)
    {
        // The first advance message only gets stored. After that, a change in lvl or star asks
        // MountAdvanceControl for fresh data with request1.
        if (jinjiemsg != null)
        {
            if (jinjiemsg.lvl != msg.lvl || jinjiemsg.star != msg.star)
            {
                MountAdvanceControl.Instance.request1();

            }
        }
        jinjiemsg = msg;
        // msg.bless is written to both bless and blessCount; this needs m_CurMountInfo to be set
        // already.
        m_CurMountInfo.bless = msg.bless;
        m_CurMountInfo.blessCount = msg.bless;
        m_CurMountInfo.blessExpire = msg.blessExpire;
        DataUpdate(UPDATE_CODE_2);
    }

    public void UpdateZiZhiMsg(Proto.MountAdvanceTalentUpMsg_68_3 msg)
    {
        m_MountTalent = msg;
        DataUpdate(UPDATE_CODE_3);
    }

    public void UpdateGrowUpMsg(Proto.MountAdvanceGrowUpMsg_68_4 msg)
    {
        m_MountGrow = msg;
        DataUpdate(UPDATE_CODE_4);
    }

    public void UpdateSkillMsg()
    {
        DataUpdate(UPDATE_CODE_5);
    }

    public void UpdateSkillUpMsg(Proto.MountAdvanceSkillUpdateMsg_68_6 msg)
    {
        m_CurSkillInfo = msg;
        // The info's skill list is replaced so that CheckSkillTips reads the upgraded skills.
        m_CurMountInfo.skillList = msg.skillList;
        DataUpdate(UPDATE_CODE_6);
    }
    /// <summary>
    /// These store nothing; they only raise their codes.
    /// </summary>
    public void UpdateZFvMsg()
    {
        DataUpdate(UPDATE_CODE_7);
    }
    public void UpdatelqjlMsg()
    {
        DataUpdate(UPDATE_CODE_8);
    }
    public void UpdateImage(){
           DataUpdate(UPDATE_CODE_9);
        }

    /// <summary>
    /// Collects rows whose skill array is non-empty and whose skill[1] is non-zero.
    /// </summary>
    public List<SysMountAdvance> Skillwing()
    {
        var list = new List<SysMountAdvance>();
        foreach (var item in m_SysMountAdList.Values)
        {
            var sys = (SysMountAdvance)item;
            if (sys.skill.Length > 0)
                if (sys.skill[1] != 0)
                {
                    list.Add(sys);
                }
        }
        return list;
    }

    public void UpdataWingEquip(List<PCustomDataType.PGoods> goodsInfo)
    {
        // The first call adopts the passed list itself. Later calls use only goodsInfo[0],
        // replacing any entry with the same pos.
        if (WingEquipList.Count == 0)
        {
            WingEquipList = goodsInfo;
        }
        else
        {
            bool isExist = true;
            for (int i = 0; i < WingEquipList.Count; i++)
            {
                if (goodsInfo[0].pos == WingEquipList[i].pos)
                {
                    WingEquipList[i] = goodsInfo[0];
                    isExist = false;
                }
            }
            // The flag is still true only when no pos matched, and then the piece is added as a
            // new entry.
            if (isExist)
            {
                WingEquipList.Add(goodsInfo[0]);
            }
        }
        DataUpdate(UPDATE_CODE_12);
    }

    public void RemoveEquipInfo(List<uint> goodsId)
    {
        // Removes the first entry whose id equals goodsId[0]. Code 12 is raised even when nothing
        // matched.
        PCustomDataType.PGoods goods = WingEquipList.Find(o => o.id == goodsId[0]);
        if (goods != null)
        {
            WingEquipList.Remove(goods);
        }
        DataUpdate(UPDATE_CODE_12);
    }

    /// <summary>
    /// Only raises code 10; no state changes.
    /// </summary>
    public void UpdataWingEquip2()
    {
        DataUpdate(UPDATE_CODE_10);
    }
}
