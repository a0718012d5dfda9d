/*
 * Holds the client's view of the player's mounts as a singleton mode: the mount list pushed by the
 * server, the selected mount with its unsaved training talents, and its level and experience.
 * Server handlers patch entries in MountList matched by mountId, then broadcast an update code
 * through DataUpdate or DataUpdateWithParam so open views refresh. Red-dot flags are rebuilt by
 * checkCanAcitveMountTips from the list, the static SysMount and SysMountStar tables and bag item
 * counts. Fight-point helpers merge owned and configured mounts into MountData rows. MountDown and
 * MountReset dismount and later remount the remembered mount through MountControl, guarded by a
 * two-second timer.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Love;
using Com.Game.Module.Role;
using com.game;
using UnityEngine;
using XLua;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using com.u3d.bases.display.vo;
using Com.Game.Module.Activity;

/// <summary>
/// Marks the class for XLua hotfix injection in stateless mode, so Lua patches can replace its
/// methods.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class MountMode : BaseMode<MountMode>
{
    /// <summary>
    /// IsEvolveCan reports an evolve as possible only while the mount's star is below this value.
    /// </summary>
    private const int MOUNT_STAR_MAX = 12;

    /// <summary>
    /// Event codes sent with DataUpdate or DataUpdateWithParam; listeners tell updates apart by
    /// these byte values, so each code must stay distinct.
    /// </summary>
    public const byte UPDATE_MOUNTLIST = 1;

    public const byte UPDATE_MOUNT = 2;

    public const byte UPDATE_STAR = 3;

    public const byte UPDATE_REBORN = 4;

    public const byte UPDATE_TRAIN = 11;

    public const byte UPDATE_TRAINSAVE = 12;

    public const byte UPDATE_MOUNTFEED = 13;

    /// <summary>
    /// Level and experience of the selected mount, written by OnFeed and reloaded by getPMount when
    /// a mount is selected.
    /// </summary>
    public ushort MountLvl = 1;

    public uint MountExp = 1;

    public PMount CurrentMountInfo;

    private bool showCanAcitveMountTips;

    /// <summary>
    /// True when an unowned mount can be activated from fragments, or when an owned mount can
    /// train, evolve or be reborn; both flags are set by checkCanAcitveMountTips.
    /// </summary>
    public override bool ShowTips
    {
        get
        {
            return showCanAcitveMountTips || m_MountTips;
        }
    }

    public List<PMount> MountList { get; private set; }

    private List<PKeyValue> _listTrain;

    public List<PKeyValue> listTrain
    {
        get
        {
            return _listTrain;
        }
        // Assigning also stores the same list object on the current mount's talentTmp, so a
        // pending training result stays with that mount and getPMount can restore it later.
        set
        {
            _listTrain = value;
            if (CurrentMountInfo != null)
            {
                CurrentMountInfo.talentTmp = value;
            }
        }
    }
    /// <summary>
    /// Set only through UpdateAddRate, which keeps the caller's list object.
    /// </summary>
    public List<PKeyValue> ListAddRate;
    /// <summary>
    /// Talents from the last confirmed training, set by OnTrainSave.
    /// </summary>
    public List<PKeyValue> listTrainSave { get; private set; }

    public bool SingleMountDataReps = false;
    public bool DoubleMountDataReps = false;

    /// <summary>
    /// Sets vo.MountRatio from the mount id: 60 for 10007, 50 for 10008 and 0 otherwise, so
    /// switching to any other mount clears a ratio left by an earlier one.
    /// </summary>
    public void DoMountRadio(uint mountId, DisplayVo vo)
    {
        if (mountId == 10007)
        {
            vo.MountRatio = 60;
        }
        else if (mountId == 10008)
        {
            vo.MountRatio = 50;
        }
        else
        {
            vo.MountRatio = 0;
        }
    }
    /// <summary>
    /// 坐骑列表刷新
    /// </summary>
    /// <param name="list"></param>
    public void OnMountList( List<PMount> list )
    {
        // The list is kept by reference, so the later handlers change the same object the caller
        // passed. The red-dot check runs before the broadcast so listeners that read ShowTips get
        // the updated value.
        MountList = list;
        checkCanAcitveMountTips();
        DataUpdateWithParam(UPDATE_MOUNTLIST, list);
    }

    /// <summary>
    /// 增加或更新坐骑
    /// </summary>
    /// <param name="mount"></param>
    public void OnGetMount( PMount mount )
    {
        // A single mount arriving before the full list is dropped, since there is no list to merge
        // it into.
        if (MountList == null)
            return;

        //更新列表
        int index = MountList.FindIndex(pm => pm.mountId == mount.mountId);
        // Upsert by mountId: an existing entry is replaced whole, otherwise the mount is appended,
        // so a mount id never appears twice through this path.
        if (index >= 0)
        {
            MountList[index] = mount;
        }
        else
        { 
            MountList.Add(mount);
        }

        checkCanAcitveMountTips();

        // The list-wide event comes first, then a per-mount event carrying the mount id.
        DataUpdateWithParam(UPDATE_MOUNTLIST, MountList);

        DataUpdateWithParam(UPDATE_MOUNT, mount.mountId);
    }

    /// <summary>
    /// 训练保存
    /// </summary>
    public void OnTrainSave( uint mountId, List<PKeyValue> talent )
    {
        // Clear empties the pending list object in place; because the listTrain setter shares that
        // object with a mount's talentTmp, that mount's pending talents are emptied too. Both
        // _listTrain and MountList must be non-null here.
        listTrainSave = talent;
        _listTrain.Clear();
        var pm = MountList.Find(pm => pm.mountId == mountId);
        if( pm != null )
        {
            pm.talent = talent;
        }
        Singleton<MountMode>.Instance.DataUpdate(UPDATE_TRAINSAVE);
    }

    /// <summary>
    /// 改变坐骑grade
    /// </summary>
    /// <param name="mountId"></param>
    /// <param name="grade"></param>
    public void OnRide( uint mountId, byte grade, uint oldId )
    {
        // The new mount takes the given grade and the previous one is set to 0. If mountId equals
        // oldId, the second lookup hits the same entry, so it ends at 0.
        if (MountList == null)
            return;
        var pm = MountList.Find(pm => pm.mountId == mountId);
        if( pm != null )
        {
            pm.grade = grade;
        }

        pm = MountList.Find(pm => pm.mountId == oldId);
        if (pm != null)
        {
            pm.grade = 0;
        }

        DataUpdateWithParam(UPDATE_MOUNTLIST, MountList);
        DataUpdateWithParam(UPDATE_MOUNT, mountId);
    }

    /// <summary>
    /// 喂养
    /// </summary>
    /// <param name="mountId"></param>
    /// <param name="lvl"></param>
    /// <param name="exp"></param>
    public void OnFeed( uint mountId, ushort lvl, uint exp )
    {
        // The module-wide level and experience, and the feed event, are updated before the list
        // entry is patched. b is true only when the stored level differs from the new one.
        MountLvl = lvl;
        MountExp = exp;
        DataUpdate(UPDATE_MOUNTFEED);
        bool b = false;
        var pm = MountList.Find(pm => pm.mountId == mountId);
        if( pm != null )
        {
            b = !(pm.lvl == lvl);
            pm.lvl = lvl;
            pm.exp = exp;
        }
        // The list and mount events go out only when the level did not change or the mount was not
        // found; for example, feeding at level 5 that stays 5 sends both, while going from 5 to 6
        // sends only the feed event.
        if( !b )
        {
            DataUpdateWithParam(UPDATE_MOUNTLIST, MountList);
            DataUpdateWithParam(UPDATE_MOUNT, mountId);
        }
        
    }

    /// <summary>
    /// 坐骑进阶
    /// </summary>
    /// <param name="mountId"></param>
    /// <param name="star"></param>
    public void OnMountEvolve( uint mountId, byte star )
    {
        if (MountList == null)
            return;
        var pm = MountList.Find(pm => pm.mountId == mountId);
        if (pm != null)
        {
            pm.star = star;
        }
        checkCanAcitveMountTips();
        // Unlike the other handlers, this event carries the new star value rather than the mount
        // id.
        DataUpdateWithParam(UPDATE_STAR, star);
    }

    /// <summary>
    /// 属性更新
    /// </summary>
    /// <param name="mountId"></param>
    /// <param name="fightPoint"></param>
    /// <param name="attr"></param>
    public void OnAttrUpdate( uint mountId, ulong fightPoint, PBaseAttr attr )
    {
        if (MountList == null)
            return;
        var pm = MountList.Find(pm => pm.mountId == mountId);
        if (pm != null)
        {
            pm.fightPoint = fightPoint;
            pm.attr = attr;
        }
        // Fight point and attributes are replaced as a whole, then the same list and mount events
        // as OnGetMount go out.
        DataUpdateWithParam(UPDATE_MOUNTLIST, MountList);
        DataUpdateWithParam(UPDATE_MOUNT, mountId);
    }

    /// <summary>
    /// Star rows are keyed by mountId × 100 + star, so mount 10003 at star 5 reads row 1000305. A
    /// missing row gives grade 1.
    /// </summary>
    public static byte GetGradeFromStar( uint mountId, byte star = 0 )
    {
        SysMountStar data = BaseDataMgr.instance.GetDataById<SysMountStar>(mountId * 100 + star);
        if (data != null)
        {
            return (byte)data.grade;
        }
        return 1;
    }

    /// <summary>
    /// 默认计算战斗力点数 - 策划使用
    /// 服务器真正计算的为：战力=基础属性×首次时坐骑阶级加成×当前阶级加成+卡点删除值
    /// </summary>
    /// <param name="mountId"></param>
    /// <returns></returns>
    public static uint DefFightPoint( uint mountId )
    {
        // Adds column 1 of every configured attribute row; rows {a,200,…} and {b,50,…} give 250.
        // The SysMount row must exist.
        SysMount sysMount = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
        uint fightPoint = 0;
        foreach (uint[] att in sysMount.att)
        {
            fightPoint += att[1];
        }
        return fightPoint;
    }
    /// <summary>
    /// 根据战马的阶级返回名称
    /// 0-凡马，1-龙驹，2-神驹
    /// </summary>
    public static string GetMountGradeName(int index)
    {
        if (index == 0)
        {
            return LanguageManager.GetWord("SingleMountView_400");
        }
        else if (index == 1)
        {
            return LanguageManager.GetWord("SingleMountView_500");
        }
        else
        {
            return LanguageManager.GetWord("SingleMountView_600");
        }
    }

    /// <summary>
    /// 根据战马的阶级返回颜色
    /// 0-凡马，1-龙驹，2-神驹
    /// </summary>
    public static UnityEngine.Color GetMountGradeColor(int index)
    {
        if (index == 0)
        {
            return ColorConst.GREEN_COLOR;
        }
        else if (index == 1)
        {
            return ColorConst.PURPLE_COLOR;
        }
        else
        {
            return ColorConst.ORANGE_COLOR;
        }
    }
    /// <summary>
    /// 战马的星级+1000,与马自身的星级都会影响战力
    /// 战马的战力的公式,实际战力=基础战力计算+资质战力+强化战力+进阶战力
    /// </summary>
    public static uint GetMountFightPoint(MountData data)
    {
        // Uses the same mountId × 100 + star key as GetGradeFromStar, and that row must exist.
        SysMountStar mountStar = BaseDataMgr.instance.GetDataById<SysMountStar>((data.mountId * 100) + data.star);
        // Integer division: plus 1000 becomes 10, and plus 150 becomes 1 because the remainder is
        // dropped.
        int plus = mountStar.plus / 100;//比如1000转换后为10
        Dictionary<PropertyConst, int> dictionary = new Dictionary<PropertyConst, int>();
  
        uint fightPoint = 0;
        for (int j = 0; j < data.attrs.Length; j++)
        {
            fightPoint += data.attrs[j][1];
        }
        // Column 1 totals are scaled by 1 + plus / 100 and truncated; a total of 500 with plus
        // 1000 gives 500 × 1.10 = 550.
        fightPoint = (uint)(fightPoint * (1 + (plus/100.00f)));
        return fightPoint;
    }

    public uint GetMountFightPoint()
    {
        // Builds one MountData per owned mount, marked hav, then fills attribute rows from the
        // configured non-double mounts; only owned entries add to the total.
        List<MountData> mountList = new List<MountData>();
        uint fightPoint = 0;
        if (smList == null)
        {
            // Lazy cache of non-double SysMount rows, shared with checkCanAcitveMountTips so the
            // table is filtered at most once.
            smList = BaseDataMgr.instance.GetDataListByType<SysMount>();
            smList = smList.FindAll(o => !o.isDouble);
        }
        
        foreach (PMount mount in MountList)
        {
            // Mounts closed for display are skipped in both passes, so they neither add rows nor
            // count toward the total.
            if (GameConfig.IsDisplayClose(mount.mountId, DisplayCloseType.Mount))
            {
                continue;
            }
            MountData mountData = new MountData();
            mountData.hav = true;
            mountData.mountId = mount.mountId;
            mountData.star = mount.star;
            mountData.grade = mount.grade;
            mountData.lvl = mount.lvl;
            mountData.exp = mount.exp;
            mountList.Add(mountData);
        }
        foreach (SysMount sm in smList)
        {
            if (GameConfig.IsDisplayClose(sm.id, DisplayCloseType.Mount))
            {
                continue;
            }
            MountData md = mountList.Find(mu => mu.mountId == sm.id);
            if (md == null)
            {
                md = new MountData();
                mountList.Add(md);
                md.mountId = sm.id;
                md.fightPoint = 0;
            }
            // Each row gets four slots: the configured row is copied into the first slots, so it
            // must have at most four entries, and slot 3 then gets the talentToAttr value.
            md.attrs = new uint[sm.att.Length][];
            for (int i = 0; i < md.attrs.Length; i++)
            {
                md.attrs[i] = new uint[4];
                sm.att[i].CopyTo(md.attrs[i], 0);
                md.attrs[i][3] = (uint)MountMode.talentToAttr(md.attrs[i][0], md.attrs[i][1]);
            }
            // For owned mounts, slot 3 takes the server attribute value; when GetAttr returns 0,
            // it falls back to talent × level, reading talents by position i, so the talent list
            // must have at least as many entries as the configured rows.
            if (md.hav)
            {
                PMount mount = MountList.Find(tmd => tmd.mountId == sm.id);
                for (int i = 0; i < md.attrs.Length; i++)
                {
                    uint temp = GetAttr(md.attrs[i][0], mount.attr);
                    if (temp == 0)
                    {
                        md.attrs[i][3] = (uint)MountMode.GetMountAttrToTalentAndLvl(md.attrs[i][0], mount.talent[i].val, mount.lvl);
                    }
                    else
                    {
                        md.attrs[i][3] = GetAttr(md.attrs[i][0], mount.attr);
                    }
                }
                // Column 1 is then replaced with the owned talent value matched by property key,
                // so the per-mount point uses current talents rather than configured ones.
                for (int i = 0; i < md.attrs.Length; i++)
                {
                    PKeyValue pk = mount.talent.Find(tpk => tpk.key == md.attrs[i][0]);
                    if (pk != null)
                    {
                        md.attrs[i][1] = pk.val;
                    }
                }
            }
        }
        // Sums the static per-mount fight point over owned entries only; configured mounts the
        // player lacks add nothing.
        foreach (MountData itemvo in mountList)
        {
            if (itemvo.hav)
            {
                fightPoint += MountMode.GetMountFightPoint(itemvo);
            }
        }
        return fightPoint;
    }

    /// <summary>
    /// Maps a property id to the matching PBaseAttr field. Unknown ids return 0, which
    /// GetMountFightPoint treats as no server value. The hp fields are cast to uint.
    /// </summary>
    public uint GetAttr( uint type, PBaseAttr att )
    {
        switch (type)
        {
            case (uint)PropertyConst.hp:
                return (uint)att.hpFull;

            case (uint)PropertyConst.mp:
                return att.mpFull;

            case (uint)PropertyConst.att_p_min:
                return att.attPMin;

            case (uint)PropertyConst.att_p_max:
                return att.attPMax;

            case (uint)PropertyConst.att_m_min:
                return att.attMMin;

            case (uint)PropertyConst.att_m_max:
                return att.attMMax;

            case (uint)PropertyConst.luck:
                return att.luck;

            case (uint)PropertyConst.def_p:
                return att.defP;

            case (uint)PropertyConst.def_m:
                return att.defM;

            case (uint)PropertyConst.def_re:
                return att.defRe;

            case (uint)PropertyConst.hit:
                return att.hit;

            case (uint)PropertyConst.dodge:
                return att.dodge;

            case (uint)PropertyConst.crit:
                return att.crit;

            case (uint)PropertyConst.flex:
                return att.flex;

            case (uint)PropertyConst.hurt_re_p:
                return att.hurtReP;

            case (uint)PropertyConst.hurt_re_m:
                return att.hurtReM;

            case (uint)PropertyConst.hurt_re:
                return att.hurtRe;

            case (uint)PropertyConst.hurt_p:
                return att.hurtP;

            case (uint)PropertyConst.hurt_m:
                return att.hurtM;

            case (uint)PropertyConst.hurt:
                return att.hurt;

            case (uint)PropertyConst.hurt_final:
                return att.hurtFinal;

            case (uint)PropertyConst.speed:
                return att.speed;

            case (uint)PropertyConst.att_speed:
                return att.attSpeed;

            case (uint)PropertyConst.hp_cur:
                return (uint)att.hpCur;

            case (uint)PropertyConst.mp_cur:
                return att.mpCur;

            case (uint)PropertyConst.hurt_fire_wall:
                return att.hurtFireWall;

            case (uint)PropertyConst.hurt_thunder:
                return att.hurtThunder;

            case (uint)PropertyConst.hurt_ice_frost:
                return att.hurtIceFrost;

            case (uint)PropertyConst.fatal:
                return att.fatal;

            case (uint)PropertyConst.defFatal:
                return att.defFatal;

            default:
                return 0;
        }
    }

    /// <summary>
    /// Converts a talent into an attribute amount: hp gives five per point, so 40 hp talent gives
    /// 200; every other property is one to one.
    /// </summary>
    public static int talentToAttr(uint property, uint talent)
    {
        switch (property)
        {
            case (uint)PropertyConst.hp:
                return (int)talent * 5;

            case (uint)PropertyConst.hurt_final:
                return (int)talent;

            case (uint)PropertyConst.att_p_min:
            case (uint)PropertyConst.att_p_max:
            case (uint)PropertyConst.att_m_min:
            case (uint)PropertyConst.att_m_max:
            case (uint)PropertyConst.def_p:
            case (uint)PropertyConst.def_m:
            case (uint)PropertyConst.hurt_fire_wall:
            case (uint)PropertyConst.hurt_thunder:
            case (uint)PropertyConst.hurt_ice_frost:
            case (uint)PropertyConst.att_min:
            case (uint)PropertyConst.att_max:
                return (int)talent;

            default:
                return (int)talent;
        }
    }

    /// <summary>
    /// Scales the converted talent by mount level; hp talent 40 at level 3 gives 40 × 5 × 3 = 600.
    /// The int result is not range-checked.
    /// </summary>
    public static int GetMountAttrToTalentAndLvl(uint property, uint talent, uint lvl)
    {
        return talentToAttr(property, talent) * (int)lvl;
    }
    /// <summary>
    /// Linear search by id; when no entry matches it returns null and leaves the current mount and
    /// level fields unchanged. MountList must be non-null.
    /// </summary>
    public PMount getPMount( uint id )
    {
        for (int i = 0; i < MountList.Count; i++)
        {
            if (MountList[i].mountId == id)
            {
                // Besides returning the mount, this makes it the current mount and reloads
                // listTrain, MountLvl and MountExp from it, so it is called for the selected mount
                // only; the red-dot checks and the mount list find theirs in MountList.
                CurrentMountInfo = MountList[i];
                listTrain = CurrentMountInfo.talentTmp;
                MountLvl = CurrentMountInfo.lvl;
                MountExp = CurrentMountInfo.exp;
                return MountList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Same search as getPMount without touching the selected-mount state, so it is the one to use
    /// for ownership checks.
    /// </summary>
    public bool IsOwn( uint id )
    {
        for (int i = 0; i < MountList.Count; i++)
        {
            if (MountList[i].mountId == id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns cloned configured rows so callers can edit them without changing the table. Reborn 0
    /// keeps the base caps in column 2; reborn n replaces column 2 with rebirth_limit[n − 1][i].
    /// Past the end of that table the result is null; with three limit rows, reborn 4 gives null.
    /// </summary>
    public uint[][] GetAtt( uint mountId, byte reborn )
    {
        SysMount mount = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
        if (mount == null)
        {
            return null;
        }
        uint[][] radio = new uint[mount.att.Length][];
        for (int i = 0; i < radio.Length; i++)
        {
            radio[i] = (uint[])mount.att[i].Clone();
        }
        
        if (reborn == 0)
        {
            return radio;
        }
        if (reborn - 1 >= mount.rebirth_limit.Length)
        {
            return null;
        }
        uint[] limit = mount.rebirth_limit[reborn - 1];
        for (int i = 0; i < radio.Length; i++)
        {
            radio[i][2] = limit[i];
        }
        return radio;
    }

    /// <summary>
    /// Prefixes the count to a localized word. Only values 1 to 5 get a color tag; any other value
    /// keeps the empty color string when withColor is set.
    /// </summary>
    public string GetRebornString(byte reborn,bool withColor = true)
    {
        string cstr = reborn + LanguageManager.GetWord("MountMode_100");

        string color = string.Empty;
        if (withColor)
        {
            switch (reborn)
            {
                case 1:
                    color = "[09C600]";
                    break;
                case 2:
                    color = "[009CED]";
                    break;
                case 3:
                    color = "[dc36ff]";
                    break;
                case 4:
                    color = "[FF6600]";
                    break;
                case 5:
                    color = "[FF0001]";
                    break;
            }
        }
        return withColor ? ColorUtils.GetColorText(color, cstr) : cstr;
    } 

    /// <summary>
    /// True while the player's current mount id is non-zero.
    /// </summary>
    public bool HasMountAdd()
    {
        return MeVo.instance.MountId != 0;
    }

    /// <summary>
    /// The timer is reset first, even when nothing is ridden or the map hides mounts, so MountReset
    /// stays blocked for two seconds after any dismount attempt.
    /// </summary>
    public void MountDown()
    {
        MountResetTime();
        //是否显示骑乘状态
        if (!HasMountAdd() || !MapParser.Instance.IsShowMount)
        {
            return;
        }
        // Sends the current mount with grade 0 through MountControl, then clears the mount on the
        // local avatar right away.
        Singleton<MountControl>.Instance.MountRide(MeVo.instance.MountId, 0);
		AppMap.Instance.me.ChangeMount( 0, 0, 0, 0, false );
    }

    /// <summary>
    /// Starts at −1, so before any dismount the two-second guard only blocks during the first
    /// second of play.
    /// </summary>
    float m_MountTime = -1f;

    public void MountResetTime()
    {
        m_MountTime = Time.time;
    }

    /// <summary>
    /// These fields record the last value passed to the setters below, but the getters read local
    /// storage, not these fields.
    /// </summary>
    public uint orgMountID;
    public int orgMountGrade = 1;


    public bool isUpdateMountList = false;

    /// <summary>
    /// The storage key is this prefix plus the player id, so each character keeps its own value; a
    /// missing key reads as 0.
    /// </summary>
    public string strOrgMountID = "strOrgMountID";
    public uint OrgMountID
    {
        get
        {
            return (uint)LocalVarManager.GetInt(strOrgMountID + MeVo.instance.Id, 0, false); ;
        }
        set
        {
            orgMountID = value;
            LocalVarManager.SetInt(strOrgMountID + MeVo.instance.Id, (int)orgMountID, false);
        }
    }
    public string strOrgMountGrade = "strOrgMountGrade";
    public int OrgMountGrade
    {
        get
        {
            return (int)LocalVarManager.GetInt(strOrgMountGrade + MeVo.instance.Id, 0, false); ;
        }
        set
        {
            orgMountGrade = value;
            LocalVarManager.SetInt(strOrgMountGrade + MeVo.instance.Id, orgMountGrade, false);
        }
    }

    /// <summary>
    /// Remounts the stored mount unless a fight spirit is active, less than two seconds have passed
    /// since MountDown, a mount is already ridden, or the stored mount is unavailable.
    /// </summary>
    public void MountReset()
    {
        if (MeVo.instance.FightSpirit != null)
        {
            return;
        }
        if (Time.time - m_MountTime < 2f)
        {
            return;
        }
        if (HasMountAdd()) { 
            return; 
        }
        // This skip needs every part to hold; if the advance info, MountList or LoveMode's
        // mountInfo is null, the check fails and the stored mount is ridden anyway.
        if (Singleton<MountAdvanceMode>.Instance.m_CurMountInfo != null && Singleton<MountAdvanceMode>.Instance.m_CurMountInfo.lvl <= 0 && MountList != null && MountList.FindIndex(m => m.mountId == OrgMountID) < 0
           && Singleton<LoveMode>.Instance.mountInfo != null && !Singleton<LoveMode>.Instance.mountInfo.Contains(OrgMountID))
        {
            return;
        }
        Singleton<MountControl>.Instance.MountRide(OrgMountID, (byte)OrgMountGrade);
    }

    #region 坐骑数据红点逻辑方法*******2017年6月27日10:53:29
    List<SysMount> smList;

    public bool m_MountPoint = false;
    public bool m_MountTips = false;

    /// <summary>
    /// 红点-检查
    /// </summary>
    public void checkCanAcitveMountTips()
    {
        // Both owned-mount flags are recomputed before the null check; they reset themselves when
        // there is no list.
        showCanAcitveMountTips = false;
        CheckMountTips();
        CheckMountPoint();
        if (MountList == null)
        {
            return;
        }

        if (smList == null)
        {
            smList = BaseDataMgr.instance.GetDataListByType<SysMount>();
            smList = smList.FindAll(o => !o.isDouble);
        }
        // For each configured mount not yet owned, compares fragments in the bag with
        // compound_soul; the first one that is affordable sets the flag and ends the scan.
        foreach (var item in smList)
        {
            if (MountList.Find(j => j.mountId == item.id) != null)
            {
                continue;
            }
            else
            {
                int hascount = GoodsMode.Instance.getGoodsCountInBag(item.soul_id, -1);
                if (hascount >= item.compound_soul)
                {
                    showCanAcitveMountTips = true;
                    break;
                }
            }
        }       
    }

    /// <summary>
    /// 红点-主界面显示
    /// </summary>
    public void CheckMountPoint()
    {
        m_MountPoint = false;
        if (MountList == null)
        {
            return;
        }
        foreach (PMount itemvo in MountList)
        {
            // Stops at the first mount that can train or evolve. Rebirth is not counted here,
            // unlike CheckMountTips.
            m_MountPoint = IsTrainCan(itemvo.mountId) || IsEvolveCan(itemvo.mountId);
            if (m_MountPoint)
            {
                break;
            }
        }
    }
    /// <summary>
    /// 主界面坐骑进阶
    /// </summary>
    /// <returns></returns>
    public bool CanEvolvePoint()
    {
        // Needs a non-null MountList; it has no guard of its own.
        foreach (PMount itemvo in MountList)
        {
            if (IsEvolveCan(itemvo.mountId))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 红点-坐骑系统弹出界面
    /// </summary>
    public void CheckMountTips()
    {
        m_MountTips = false;
        if (MountList == null)
        {
            return;
        }
        foreach (PMount itemvo in MountList)
        {
            // Adds rebirth readiness to the train and evolve checks used by the main-screen point.
            m_MountTips = IsTrainCan(itemvo.mountId) || IsEvolveCan(itemvo.mountId) || IsReborn(itemvo.mountId);
            if (m_MountTips)
            {
                break;
            }
        }
    }
    #endregion

    internal void UpdateAddRate(List<PKeyValue> list)
    {
        ListAddRate = list;
    }

    /// <summary>
    /// Rebirth replaces the talents and rebirth level, then UPDATE_REBORN is sent twice, once with
    /// the mount id and once without. Unknown mounts or a missing list are ignored.
    /// </summary>
    internal void UpdateReborn(uint mountId,byte reborn, List<PKeyValue> talent)
    {
        if (MountList != null)
        {
            PMount mount = MountList.Find(o => o.mountId == mountId);
            if (mount != null)
            {
                mount.talent = talent;
                mount.transLvl = reborn;
                DataUpdateWithParam(UPDATE_REBORN, mountId);
                DataUpdate(UPDATE_REBORN);
            }
        }
    }

    /// <summary>
    /// True only when every talent has reached its cap in column 2 of GetAtt at the current rebirth
    /// level; for example, cap 100 with talent 100 is full and 99 is not. Unowned mounts give
    /// false. Each configured key must be present in the talent list.
    /// </summary>
    internal bool IsTalentFull(uint mountId)
    {
        bool result = true;
        SysMount sysmount = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
        PMount mydata = MountList.Find(o => o.mountId == mountId);
        if (mydata != null)
        {
            byte reborn = mydata.transLvl;
            uint[][] radio = GetAtt(mountId,reborn);
            foreach (uint[] item in radio)
            {
                if (item[2] > mydata.talent.Find(o => o.key == item[0]).val)
                {
                    result = false;
                }
            }
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Returns true as soon as one talent's value differs from its cap; it returns false when all
    /// match or the mount is not owned. For example, caps {100, 80} with talents {100, 70} give
    /// true.
    /// </summary>
    public bool chaeckTrainIsMax( uint mountId )
    {
        bool res = false;
        PMount data = MountMode.Instance.MountList.Find(o => o.mountId == mountId);
        if (data != null)
        {
            SysMount sysMount = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
            List<PKeyValue> talentTmp = data.talent;
            for (int i = 0; i < talentTmp.Count; i++)
            {
                if (data.transLvl > 0)
                {
                    uint[] mountLimit = sysMount.rebirth_limit[data.transLvl - 1];
                    // Talent i is compared with its own cap, rebirth_limit[transLvl - 1][i], as
                    // GetAtt and the train page read it; the break ends the loop after that one.
                    for (int j = i; j < mountLimit.Length; j++)
                    {
                        uint limit = mountLimit[j];
                        res = limit != talentTmp[i].val ? true : false;
                        break;
                    }
                    if (res)
                    {
                        break;
                    }
                }
                else
                {
                    // With no rebirth, the base cap in column 2 is found by matching the property
                    // key, not by position.
                    foreach (uint[] att in sysMount.att)
                    {
                        if (att[0] == talentTmp[i].key)
                        {
                            res = att[2] != talentTmp[i].val ? true : false;
                            break;
                        }
                    }
                    if (res)
                    {
                        break;
                    }
                }
            }
        }
        return res;
    }

    /// <summary>
    /// An evolve needs an owned mount below grade 3 and star 12, with feature 345 open. The cost
    /// row uses the mountId × 100 + star key, where goods[0] is the item id and goods[1] the
    /// required count.
    /// </summary>
    public bool IsEvolveCan(uint mountId)
    {
        var data = MountList.Find(o => o.mountId == mountId);
        if (data != null && 
            GetGradeFromStar(mountId, data.star) < 3 && 
            data.star < MOUNT_STAR_MAX &&
            OpenLevelLimitManager.CheckOpenState(345)
            )
        {
            //是否能进阶
            SysMountStar sms = BaseDataMgr.instance.GetDataById<SysMountStar>(data.mountId * 100 + data.star);
            if (sms != null)
            {
                uint goodsId = (uint)sms.goods[0];
                int count = GoodsMode.Instance.getGoodsCountInBag(goodsId, -1);
                if (count >= (uint)sms.goods[1])
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Training needs feature 346 open, at least one of the mount's fragment items in the bag, and
    /// at least one talent not at its cap.
    /// </summary>
    public bool IsTrainCan(uint mountId)
    {
        var data = MountList.Find(o => o.mountId == mountId);
        if (data != null && OpenLevelLimitManager.CheckOpenState(346))
        {
            SysMount sm = BaseDataMgr.instance.GetDataById<SysMount>(data.mountId);
            int count = GoodsMode.Instance.getGoodsCountInBag(sm.soul_id, -1);
            if (count >= 1)
            {
                return chaeckTrainIsMax(mountId);
            }
        }
        return false;
    }

    /// <summary>
    /// A further rebirth exists when GetAtt finds a row for level + 1, and it costs
    /// rebirth_cost[level] fragments. An unowned mount counts as level 0. This is reported only
    /// when training is not possible; for example, transLvl 1 with three limit rows checks
    /// rebirth_cost[1].
    /// </summary>
    public bool IsReborn(uint mountId)
    {
        SysMount mount = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
        List<PMount> mounts = MountMode.Instance.MountList;
        if (mount == null || mounts == null)
            return false;

        PMount mountData = mounts.Find(o => o.mountId == mountId);
        byte level = mountData == null ? (byte)0 : mountData.transLvl;

        var limit = MountMode.Instance.GetAtt(mountId, (byte)(level + 1));
        int havGoodsCount = GoodsMode.Instance.getGoodsCountInBag(mount.soul_id, -1);
        uint costNum = limit != null ? mount.rebirth_cost[level] : 0;
        return (!IsTrainCan(mountId) && limit != null && havGoodsCount >= costNum);
    }

    /// <summary>
    /// Same fragment comparison as the activation check in checkCanAcitveMountTips, for one given
    /// mount.
    /// </summary>
    public bool IsFragmentCan(SysMount sysMount)
    {
        int hascount = GoodsMode.Instance.getGoodsCountInBag(sysMount.soul_id,-1);
        int needcount = sysMount.compound_soul;
        if (hascount >= needcount)
        {         
            return true;
        }
        return false;
    }
}
