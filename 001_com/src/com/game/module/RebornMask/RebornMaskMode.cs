/*
 * Keeps the client's list of rebirth mask records and raises numbered update codes when server
 * messages replace the list, merge into it, or flip which mask is worn. The full-list, feed and
 * partial-update handlers also mark the tip cache stale, so ShowTips re-runs UpdateTips only on
 * the next read after such a change and returns the cached answer otherwise. The tip checks
 * combine player state from MeVo, SysRoleRebirthVo config rows looked up by rebirth level or by
 * mask level, and bag counts from GoodsMode. RebornMaskId is recomputed from the list on every
 * read rather than stored by the message handlers.
 */
using System.Collections.Generic;
using XLua;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.data;

namespace com.game.module.RebornMask
{
    [Hotfix]
    [LuaCallCSharp]
    public class RebornMaskMode : BaseMode<RebornMaskMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which message changed the data: 1 for a
        /// full list, 3 for feeding, 4 for a partial update, 5 for putting a mask on or taking one
        /// off.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        /// <summary>
        /// Holds at most one record per lvl as long as updates go through the merge below, which
        /// replaces by lvl instead of appending duplicates.
        /// </summary>
        public List<PCustomDataType.PRebirthMask> RebirthMaskInfoList;

        /// <summary>
        /// Cached result of UpdateTips, valid only while _NeedReCheckTips is false.
        /// </summary>
        private bool _showTips;
        private bool _NeedReCheckTips;

        public RebornMaskMode()
        {
            RebirthMaskInfoList = new List<PCustomDataType.PRebirthMask>();
        }

        public void UpdateRebirthMaskInfoMsg(List<PCustomDataType.PRebirthMask> list)
        {
            // Stores the incoming list reference itself, so later merges and isOn edits change
            // that same list object.
            RebirthMaskInfoList = list;
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_1);
        }

        public void UpdateRebirthMaskFeedMsg()
        {
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_3);
        }

        public void UpdateRebirthMaskUpdateMsg(List<PCustomDataType.PRebirthMask> list)
        {
            // Merges by lvl and keeps existing order: with records at lvls [1, 2] and incoming [2,
            // 3], the list becomes [1, incoming 2, 3].
            for (int i = 0; i < list.Count; i++)
            {
                // Find only decides between replacing and appending; the inner loop then locates
                // the index to overwrite.
                PCustomDataType.PRebirthMask mask = RebirthMaskInfoList.Find(o => o.lvl == list[i].lvl);
                if (mask != null)
                {
                    for (int j = 0; j < RebirthMaskInfoList.Count; j++)
                    {
                        if (RebirthMaskInfoList[j].lvl == list[i].lvl)
                        {
                            RebirthMaskInfoList[j] = list[i];
                            break;
                        }
                    }
                }
                else
                {
                    RebirthMaskInfoList.Add(list[i]);
                }
            }
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_4);
        }

        public void UpdateRebirthMaskPutOnMsg(byte putonLvl, byte takeoffLvl)
        {
            // One pass sets isOn 1 on the record matching putonLvl and 0 on the one matching
            // takeoffLvl; a level with no matching record leaves the list unchanged on that side.
            for (int j = 0; j < RebirthMaskInfoList.Count; j++)
            {
                if(RebirthMaskInfoList[j].lvl == putonLvl)
                {
                    RebirthMaskInfoList[j].isOn = 1;
                }
                else if(RebirthMaskInfoList[j].lvl == takeoffLvl)
                {
                    RebirthMaskInfoList[j].isOn = 0;
                }
            }
            DataUpdate(UPDATE_CODE_5);
        }

        /// <summary>
        /// Lazy evaluation: the three-part check runs only after a handler set NeedReCheckTips; the
        /// flag is then cleared.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    this._showTips = UpdateTips();
                    NeedReCheckTips = false;
                }
                return this._showTips;
            }
        }

        public bool NeedReCheckTips
        {
            get
            {
                return _NeedReCheckTips;
            }
            set
            {
                _NeedReCheckTips = value;
            }
        }

        /// <summary>
        /// Returns true as soon as any one of three checks passes, in order: rebirth is affordable,
        /// some mask can be activated, some active mask can be advanced.
        /// </summary>
        private bool UpdateTips()
        {
            //是否可以转生
            if (MeVo.instance.Level >= (MeVo.instance.RebirthLevel + 1) * 150)
            {
                // The row for the current rebirth level supplies the gold and power thresholds;
                // the level threshold is (RebirthLevel + 1) * 150, so rebirth level 1 needs player
                // level 300.
                var sysRole = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>((uint)MeVo.instance.RebirthLevel);
                if (MeVo.instance.gold >= sysRole.gold && MeVo.instance.FightPoint >= sysRole.power)
                {
                    return true;
                }
            }

            //是否可以激活魂
            List<PCustomDataType.PRebirthMask> RefreshList = RebirthMaskInfoList.FindAll(o => o.state == 0 && o.chipList.Count == 9);
            foreach (PCustomDataType.PRebirthMask item in RebirthMaskInfoList)
            {
                // An inactive mask (state 0) qualifies once its collected chip count equals the
                // number of entries in its level's need array.
                SysRoleRebirthVo sysRole = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>((uint)item.lvl);
                if (item.state == 0 && item.chipList.Count == sysRole.need.Length)
                {
                    return true;
                }
            }
            
            //是否可以进阶
            foreach (PCustomDataType.PRebirthMask item in RebirthMaskInfoList)
            {
                SysRoleRebirthVo sysRole = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>((uint)item.lvl);
                // An active mask qualifies when any attribute is below its max and the bag holds
                // at least cost[1] of the item whose id is cost[0].
                if (item.state != 0)
                {
                    for (int j = 0; j < item.attr.Count; j++)
                    {
                        if (item.attr[j].value != item.attr[j].max)
                        {
                            int itemCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(sysRole.cost[0]);
                            if (itemCount >= sysRole.cost[1])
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
        /// true:可以重构 false:不可重构
        /// </summary>
        public bool UpdateRebornTips()
        {
            //是否可以转生
            if (MeVo.instance.Level >= (MeVo.instance.RebirthLevel + 1) * 150)
            {
                // The rebirth check of UpdateTips on its own; it neither reads nor updates the
                // ShowTips cache.
                var sysRole = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>((uint)MeVo.instance.RebirthLevel);
                if (MeVo.instance.gold >= sysRole.gold && MeVo.instance.FightPoint >= sysRole.power)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The activation and advancement checks of UpdateTips without the rebirth check,
        /// recomputed on each call and not cached.
        /// </summary>
        public bool UpdateSoulTips()
        {
            //是否可以激活魂
            List<PCustomDataType.PRebirthMask> RefreshList = RebirthMaskInfoList.FindAll(o => o.state == 0 && o.chipList.Count == 9);
            foreach (PCustomDataType.PRebirthMask item in RebirthMaskInfoList)
            {
                SysRoleRebirthVo sysRole = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>((uint)item.lvl);
                if (item.state == 0 && item.chipList.Count == sysRole.need.Length)
                {
                    return true;
                }
            }

            //是否可以进阶
            foreach (PCustomDataType.PRebirthMask item in RebirthMaskInfoList)
            {
                SysRoleRebirthVo sysRole = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>((uint)item.lvl);
                if (item.state != 0)
                {
                    for (int j = 0; j < item.attr.Count; j++)
                    {
                        if (item.attr[j].value != item.attr[j].max)
                        {
                            int itemCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(sysRole.cost[0]);
                            if (itemCount >= sysRole.cost[1])
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        private int rebornMaskId;
        /// <summary>
        /// Each read rescans the list through isPutOnRebornMask, so the value follows the latest
        /// isOn changes.
        /// </summary>
        public int RebornMaskId
        {
            get
            {
                isPutOnRebornMask();
                return rebornMaskId;
            }
        }

        /// <summary>
        /// Ends with the lvl of the last record that is active, worn and not above the player's
        /// rebirth level, or 0 if none; with rebirth level 2, a worn active mask at lvl 3 gives 0.
        /// </summary>
        private void isPutOnRebornMask()
        {
            int rebirthLevel = MeVo.instance.RebirthLevel;
            rebornMaskId = 0;
            foreach (PCustomDataType.PRebirthMask item in RebirthMaskInfoList)
            {
                if (rebirthLevel >= item.lvl && item.state != 0 && item.isOn == 1)
                {
                    rebornMaskId = item.lvl;
                }
            }
        }
    }
}
