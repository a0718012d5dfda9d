/*
 * Holds the player's worn dragon-spirit equipment, keyed by slot through each item's equip data,
 * and the cached red-dot state for it. Server updates reach UpdataDragonSpiritEquip,
 * RemoveEquipInfo and UpdateDemountOrDress, which edit DragonSpiritEquipList and raise DataUpdate
 * with UPDATE_CODE_1 or UPDATE_CODE_2. ShowTips runs CheckHHHd only while NeedReCheckTips is set,
 * caches the result and clears the flag; UpdataDragonSpiritEquip sets the flag again. CheckHHHd
 * also refills poss with slots that hold a qualifying role item but no dragon-spirit piece.
 */
using Assets.Scripts.com.game.module.Identify;
using Proto;
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Mail;
using Com.Game.Module.Role;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class DragonSpiritMode : BaseMode<DragonSpiritMode>
{
    
    /// <summary>
    /// Passed to DataUpdate for equip list updates and removals, while UPDATE_CODE_2 is raised for
    /// demount or dress replies.
    /// </summary>
    public readonly int UPDATE_CODE_1 = 1;
    public readonly int UPDATE_CODE_2 = 2;
    /// <summary>
    /// Set only by UpdateTips from a grade comparison.
    /// </summary>
    public bool isUp;

    public int OpenId = 1;

    /// <summary>
    /// Entries are matched by the slot of their equip data, so a slot is expected to hold at most
    /// one entry.
    /// </summary>
    public List<PCustomDataType.PGoods> DragonSpiritEquipList = new List<PCustomDataType.PGoods>();

    /// <summary>
    /// 单个装备脱下 或者装备
    /// </summary>
    public GoodsDragonSpiritActionMsg_5_34 msgDemountOrDress;

    /// <summary>
    /// 当前可穿戴武魂技能的孔位
    /// </summary>
    public List<byte> poss = new List<byte>();

    /// <summary>
    /// 是否已经在主界面显示武魂小红点
    /// </summary>
    private bool _isShowTips = false;

    /// <summary>
    /// 创建武魂小红点是否需要重新检查
    /// </summary>
    private bool _needReCheckTips = true;

    /// <summary>
    /// 更新已穿戴的武魂装备
    /// </summary>
    /// <param name="goodsInfo"></param>
    public void UpdataDragonSpiritEquip(List<PCustomDataType.PGoods> goodsInfo)
    {
        // The first update adopts the passed list object as it is; later updates look only at
        // goodsInfo[0].
        if (DragonSpiritEquipList.Count == 0)
        {
            DragonSpiritEquipList = goodsInfo;
        }
        else
        {
            // A zero or negative count means the item at that slot was taken off; the method
            // refreshes and returns early.
            if (goodsInfo[0].count <= 0)
            {
                // Removes the first entry sharing the slot, refreshes the compose tip, flags a
                // red-dot recheck and raises code 1.
                for (int i = 0; i < DragonSpiritEquipList.Count; i++)
                {
                    var dragonSpiritEquipList = DragonSpiritEquipList[i];

                    if (VoUtils.GetEquiptVo(goodsInfo[0]).pos == VoUtils.GetEquiptVo(dragonSpiritEquipList).pos)
                    {
                        DragonSpiritEquipList.RemoveAt(i);
                        Singleton<IdentifyMode>.Instance.ShowComposeTip();
                        NeedReCheckTips = true;
                        DataUpdate(UPDATE_CODE_1);
                        return;
                    }
                }
            }

            // Overwrites every entry in the same slot and appends the item only when no slot
            // matched.
            bool isSetPGoods = true;
            for (int i = 0; i < DragonSpiritEquipList.Count; i++)
            {               
                if (VoUtils.GetEquiptVo(goodsInfo[0]).pos == VoUtils.GetEquiptVo(DragonSpiritEquipList[i]).pos)
                {
                    DragonSpiritEquipList[i] = goodsInfo[0];
                    isSetPGoods = false;
                }
            }

            if (isSetPGoods)
                DragonSpiritEquipList.Add(goodsInfo[0]);
        }


        Singleton<IdentifyMode>.Instance.ShowComposeTip();
        NeedReCheckTips = true;
        DataUpdate(UPDATE_CODE_1);
    }

    /// <summary>
    /// 清楚指定装备
    /// </summary>
    /// <param name="goodsId"></param>
    public void RemoveEquipInfo(List<uint> goodsId)
    {
        // Only the first id is used, and code 1 is raised even when no entry has that id;
        // NeedReCheckTips is left as it was.
        var data = DragonSpiritEquipList.Find(o => o.id == goodsId[0]);
        if (data != null) DragonSpiritEquipList.Remove(data);
        DataUpdate(UPDATE_CODE_1);
    }

    public void UpdateTips(PCustomDataType.PGoods goods)
    {
        // isUp changes only for an identified item sharing a slot with a worn entry; if several
        // match, the last one decides.
        for (int i = 0; i < DragonSpiritEquipList.Count; i++)
        {
            if (IdentifyPGoods.IsIdentify(goods) && VoUtils.GetEquiptVo(goods).pos == VoUtils.GetEquiptVo(DragonSpiritEquipList[i]).pos)
            {
                isUp = VoUtils.GetEquiptVo(goods).grade > VoUtils.GetEquiptVo(DragonSpiritEquipList[i]).grade;
            }
        }
        

    }

    /// <summary>
    /// 卸装
    /// </summary>
    /// <param name="msgDemountOrDress"></param>
    public void UpdateDemountOrDress(GoodsDragonSpiritActionMsg_5_34 msgDemountOrDress)
    {
        // Stored before the list edit so listeners reacting to code 2 can read the reply; code 2
        // is raised for every action type, but only type 2 removes an entry.
        this.msgDemountOrDress = msgDemountOrDress;
        if (msgDemountOrDress.actionType == 2)
        {
            for (int i = 0; i < DragonSpiritEquipList.Count; i++)
            {
                if (msgDemountOrDress.pos == VoUtils.GetEquiptVo(DragonSpiritEquipList[i]).pos)
                {
                    DragonSpiritEquipList.Remove(DragonSpiritEquipList[i]);
                    break;
                }
            }
        }
        DataUpdate(UPDATE_CODE_2);
    }


    /// <summary>
    /// 是否需要重新检查武魂小红点，只要武魂孔位中的装备发生变化，得到更优装备，将孔位装备放回背包，孔位装备属性发生变化
    /// </summary>
    public bool NeedReCheckTips
    {
        get { return _needReCheckTips; }
        set { _needReCheckTips = value; }
    }

    public override bool ShowTips
    {
        get
        {
            // The check runs at most once per raised flag; later reads return the cached result
            // until NeedReCheckTips is set again.
            if (NeedReCheckTips)
            {
                _isShowTips = CheckHHHd();
                NeedReCheckTips = false;
            }

            return _isShowTips;
        }
    }
    
    private bool CheckHHHd()
    {
        // Returns false without touching poss while the dragon-spirit panel is not open for the
        // player.
        if (!OpenLevelLimitManager.CheckOpenState(DragonSpiritView.Instance.panelID, false))
        {
            return false;
        }

        poss.Clear();
        byte equipCount = 0;
        byte posListCount = 0;
        //检查背包装备

        var curEquipList = RoleMode.Instance.GetCurEquipSetList(0);
        for (int i = 0; i < curEquipList.Count; i++)
        {
            var equipinfo = curEquipList[i];
            var vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipinfo.goodsId);

            // Only role items with color above 4 in slots up to 10 count; those whose slot has no
            // dragon-spirit piece are collected in poss.
            if (vo != null && vo.color > 4 && vo.pos <= 10)
            {
                equipCount++;
                bool isEmptyPos = true;
                for (int k = 0; k < DragonSpiritEquipList.Count; k++)
                {
                    var spiritVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(DragonSpiritEquipList[k].goodsId);
                    if (spiritVo.pos == vo.pos)
                    {
                        isEmptyPos = false;
                        break;
                    }
                }
                if (isEmptyPos)
                    poss.Add((byte)vo.pos);
            }
        }

        posListCount = (byte)DragonSpiritEquipList.Count;

        bool flg = false;

        for (int i = 0; i < poss.Count; i++)
        {
            // Any GetEquip candidate for an empty qualifying slot, matched to the role item's
            // color and grade, is enough to show the red dot.
            var goods = curEquipList.Find(p => p.pos == poss[i]);
            if (goods != null)
            {
                var env = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                List<PCustomDataType.PGoods> gList = DragonSpiritView.Instance.GetEquip(poss[i], (byte)env.color,
                    VoUtils.GetEquiptVo(goods).grade);
                if (gList.Count > 0)
                {
                    return true;//Tips为true
                }               

            }
        }

        //检查装备武魂技能
        for (int i = 0; i < DragonSpiritEquipList.Count; i++)
        {
            var goods = DragonSpiritEquipList[i];
            SysEquipVo _equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            PCustomDataType.PGoods equipt = curEquipList.Find(p => p.pos == _equipVo.pos);
            SysEquipVo vo = equipt != null ? VoUtils.GetEquiptVo(equipt) : null;
            if (vo != null && vo.color > 4)
            {
                // For a worn piece whose slot has a role item of color above 4, the dot is shown
                // when GetEquip offers an identified candidate in that slot whose FightValueCC is
                // higher than the worn piece's.
                flg = equipt != null && DragonSpiritView.Instance.GetEquip((byte)goods.pos, (byte)VoUtils.GetEquiptVo(equipt).color,
                        VoUtils.GetEquiptVo(equipt).grade).Where(
                            j =>
                                VoUtils.GetEquiptVo(j).pos == vo.pos && IdentifyPGoods.IsIdentify(j) &&
                                DragonSpiritView.FightValueCC(j) > DragonSpiritView.FightValueCC(goods)).ToList().Count > 0;
                if (flg)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
