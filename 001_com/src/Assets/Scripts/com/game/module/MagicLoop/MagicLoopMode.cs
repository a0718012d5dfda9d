/*
 * Keeps the client-side state of magic loops and their points, merges server updates into it, and
 * answers queries about levels, awakening, attribute totals and unlock text. UpdateMagicLoopInfo
 * replaces or appends whole loops by id, and UpdateMagicLoopUpgrade does the same for points
 * inside one loop. Both mark the tip flag stale and raise DataUpdate events so listeners can
 * refresh. Reads go through GetMagicLoopInfo, which returns null until the first info update has
 * arrived. ShowTips recomputes its cached flag only after an update has marked it stale.
 */
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.RoleReborn;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using PCustomDataType;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.MagicLoop
{
    class MagicLoopMode : BaseMode<MagicLoopMode>
    {
        /// <summary>
        /// Event ids passed to DataUpdate; an upgrade raises both, so listeners of either one
        /// refresh.
        /// </summary>
        public const int UPDATE_MAGICLOOP_INFO = 1;
        public const int UPDATE_MAGICLOOP_UPGRADE = 2;
        /// <summary>
        /// A point counts as maxed at this level or above; CheckAllPointMax needs MAX_POINT_NUM
        /// such points.
        /// </summary>
        public const int MAX_POINT_LEVEL = 10;
        public const int MAX_POINT_NUM = 29;

        /// <summary>
        /// Null until the first UpdateMagicLoopInfo call, which adopts the passed list itself, so
        /// later merges add to and remove from that same list object.
        /// </summary>
        private List<PMagicLoop> _magicLoopInfo;
        /// <summary>
        /// Maps a config loop id to its point ids: point 1 plus every next value from all config
        /// rows with that id. Filled once by ParseConfig.
        /// </summary>
        public Dictionary<ushort, HashSet<byte>> dicLoopPoints;
        public bool[] AutoBuyItems = new bool[4];

        public void UpdateMagicLoopInfo(List<PMagicLoop> infos)
        {
            // The config map is built on the first info update, before any loop state exists.
            ParseConfig();
            if(_magicLoopInfo == null)
            {
                _magicLoopInfo = infos;
            }
            else
            {
                PMagicLoop info = null;
                for (int i = 0; i < infos.Count; i++)
                {
                    info = infos[i];
                    // Scans from the end and drops the first match, then appends the new entry, so
                    // an updated loop moves to the end of the list; for example, updating loop 2
                    // in [1,2,3] gives [1,3,2].
                    for (int j = _magicLoopInfo.Count - 1; j >= 0; j--)
                    {
                        if(_magicLoopInfo[j].id == info.id)
                        {
                            _magicLoopInfo.RemoveAt(j);
                            break;
                        }
                    }
                    _magicLoopInfo.Add(info);
                }
            }

            // The flag is set before notifying, so a listener that reads ShowTips gets a freshly
            // computed value.
            NeedReCheckTips = true;
            DataUpdate(UPDATE_MAGICLOOP_INFO);
        }

        public void UpdateMagicLoopUpgrade(ushort id, List<PMagicPoint> points)
        {
            // The loop must already be known from an earlier info update, since info is
            // dereferenced without a null check.
            var info = GetMagicLoopInfo(id);
            PMagicPoint point = null;
            for (int i = 0; i < points.Count; i++)
            {
                point = points[i];
                // Same replace-then-append merge as for loops, applied to this loop's point list.
                for (int j = info.pointList.Count - 1; j >= 0; j--)
                {
                    if (info.pointList[j].id == point.id)
                    {
                        info.pointList.RemoveAt(j);
                        break;
                    }
                }
                info.pointList.Add(point);
            }
            NeedReCheckTips = true;
            DataUpdate(UPDATE_MAGICLOOP_INFO);
            DataUpdate(UPDATE_MAGICLOOP_UPGRADE);
        }

        public void UpdateMagicLoopUnlock(ushort id)
        {
        }

        /// <summary>
        /// Does nothing once dicLoopPoints exists, so config is read once per instance.
        /// </summary>
        private void ParseConfig()
        {
            if (dicLoopPoints == null)
            {
                dicLoopPoints = new Dictionary<ushort, HashSet<byte>>();
                var dic = BaseDataMgr.instance.GetDicByType<SysMagicLoopVo>();
                foreach (SysMagicLoopVo item in dic.Values)
                {
                    HashSet<byte> set = null;
                    if (dicLoopPoints.ContainsKey((ushort)item.id))
                    {
                        set = dicLoopPoints[(ushort)item.id];
                    }
                    else
                    {
                        set = new HashSet<byte>();
                        dicLoopPoints.Add((ushort)item.id, set);
                        // Point 1 is seeded only when a loop's set is first created.
                        set.Add(1);
                    }
                    // Each next value is narrowed to byte; rows with id 3 and next [2,4] and [4,5]
                    // give the set {1,2,4,5}.
                    for (int i = 0; i < item.next.Length; i++)
                    {
                        if (!set.Contains((byte)item.next[i]))
                        {
                            set.Add((byte)item.next[i]);
                        }
                    }                    
                }
            }
        }

        /// <summary>
        /// Linear search by id; null before any update or for an unknown id.
        /// </summary>
        public PMagicLoop GetMagicLoopInfo(ushort id)
        {
            if (_magicLoopInfo == null) return null;
            for (int i = 0; i < _magicLoopInfo.Count; i++)
            {
                if(_magicLoopInfo[i].id == id)
                {
                    return _magicLoopInfo[i];
                }
            }
            return null;
        }

        public PMagicPoint GetMagicPointInfo(ushort id, byte pointId)
        {
            var loopInfo = GetMagicLoopInfo(id);
            if (loopInfo == null) return null;
            for (int i = 0; i < loopInfo.pointList.Count; i++)
            {
                if (loopInfo.pointList[i].id == pointId)
                {
                    return loopInfo.pointList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false both for an unknown loop and for a point not in its list.
        /// </summary>
        public bool isAwaken(ushort id, byte pointId)
        {
            var loopInfo = GetMagicLoopInfo(id);
            if (loopInfo == null) return false;
            for (int i = 0; i < loopInfo.pointList.Count; i++)
            {
                if (loopInfo.pointList[i].id == pointId)
                {
                    return loopInfo.pointList[i].isAwake;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts points at or above MAX_POINT_LEVEL; true only when at least MAX_POINT_NUM are
        /// maxed. Unknown loops give false.
        /// </summary>
        public bool CheckAllPointMax(ushort id)
        {
            var loopInfo = GetMagicLoopInfo(id);
            if (loopInfo == null) return false;
            int maxPoint = 0;
            for (int i = 0; i < loopInfo.pointList.Count; i++)
            {
                if(loopInfo.pointList[i].lvl >= MAX_POINT_LEVEL)
                {
                    maxPoint ++;
                }
            }
            return maxPoint >= MAX_POINT_NUM;
        }

        /// <summary>
        /// Sums attribute values per property: the loop list's unlock_attr rows, then attr[lvl-1]
        /// for each point with a level, then awake_attr for each awakened point. Each row is
        /// [propertyId, value]. Example: unlock_attr [5,100] and a level 2 point whose attr[1] is
        /// [5,30] give {5:130}. An unknown loop yields an empty dictionary.
        /// </summary>
        public Dictionary<PropertyConst, int> GetLoopTotalProperty(ushort loopId)
        {
            var loopInfo = GetMagicLoopInfo(loopId);
            var properties = new Dictionary<PropertyConst, int>();
            if(loopInfo != null)
            {
                SysMagicLoopListVo loopList = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>(loopId);
                if(loopList != null)
                {
                    for (int j = 0; j < loopList.unlock_attr.Length; j++)
                    {
                        if (properties.ContainsKey((PropertyConst)loopList.unlock_attr[j][0]))
                            properties[(PropertyConst)loopList.unlock_attr[j][0]] = properties[(PropertyConst)loopList.unlock_attr[j][0]] + (int)loopList.unlock_attr[j][1];
                        else
                            properties[(PropertyConst)loopList.unlock_attr[j][0]] = (int)loopList.unlock_attr[j][1];
                    }
                }
                // Point levels are 1-based, so level n reads attr row n-1; level 0 points add
                // nothing from attr.
                for (int i = 0; i < loopInfo.pointList.Count; i++)
                {
                    if(loopInfo.pointList[i].lvl > 0)
                    {
                        SysMagicLoopVo loopVo = BaseDataMgr.instance.GetSysMagicLoopVo(loopId, loopInfo.pointList[i].id);
                        if (properties.ContainsKey((PropertyConst)loopVo.attr[loopInfo.pointList[i].lvl - 1][0]))
                            properties[(PropertyConst)loopVo.attr[loopInfo.pointList[i].lvl - 1][0]] = properties[(PropertyConst)loopVo.attr[loopInfo.pointList[i].lvl - 1][0]] + (int)loopVo.attr[loopInfo.pointList[i].lvl - 1][1];
                        else
                            properties[(PropertyConst)loopVo.attr[loopInfo.pointList[i].lvl - 1][0]] = (int)loopVo.attr[loopInfo.pointList[i].lvl - 1][1];
                    }
                    if (loopInfo.pointList[i].isAwake)
                    {
                        SysMagicLoopVo loopVo = BaseDataMgr.instance.GetSysMagicLoopVo(loopId, loopInfo.pointList[i].id);
                        if (properties.ContainsKey((PropertyConst)loopVo.awake_attr[0]))
                            properties[(PropertyConst)loopVo.awake_attr[0]] = properties[(PropertyConst)loopVo.awake_attr[0]] + (int)loopVo.awake_attr[1];
                        else
                            properties[(PropertyConst)loopVo.awake_attr[0]] = (int)loopVo.awake_attr[1];
                    }
                }
            }
            return properties;
        }

        /// <summary>
        /// Same maxed-point count as CheckAllPointMax, returned as a number; 0 for an unknown loop.
        /// </summary>
        public int GetMaxLevelPointNum(ushort loopId)
        {
            int lv = 0;
            PMagicLoop loop = GetMagicLoopInfo(loopId);
            if (loop == null) return 0;
            for (int i = 0; i < loop.pointList.Count; i++)
            {
                if (loop.pointList[i].lvl >= MAX_POINT_LEVEL)
                {
                    lv ++;
                }
            }
            return lv;
        }

        /// <summary>
        /// unlock[0] selects the condition type: 1 formats unlock[1] through RoleRebornMode, 2
        /// looks up unlock[1] as an achievement id and shows its name and description. Any other
        /// type returns an empty string.
        /// </summary>
        public string GetUnlockCondition(uint[] unlock)
        {
            var txt = string.Empty;
            if(unlock[0] == 1)
            {
                txt = string.Format(LanguageManager.GetWord("MagicLoopMode_100"), RoleRebornMode.Instance.GetRebornAndLv((int)unlock[1]));
            }
            else if (unlock[0] == 2)
            {
                var vo2 = BaseDataMgr.instance.GetDataById<SysAchievementVo>(unlock[1]);
                txt = string.Format(LanguageManager.GetWord("MagicLoopMode_200"), vo2.name, vo2.dec);
            }
            return txt;
        }

        // --- new tips --- //

        private bool _needReCheckTips = false;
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

        private bool _isShowTips = false;
        /// <summary>
        /// Cached: CheckTips runs only when NeedReCheckTips is set, then the flag is cleared.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    _isShowTips = CheckTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
        }

        /// <summary>
        /// True when the feature's open check passes, the bag holds more than MAX_POINT_LEVEL of
        /// the item, and some point in any loop is not at MAX_POINT_LEVEL. Example: 11 items and
        /// one point at level 3 gives true; 10 items always gives false.
        /// </summary>
        private bool CheckTips()
        {
            if (!OpenLevelLimitManager.CheckOpenState(372, false))
                return false;

            if (_magicLoopInfo == null) return false;

            var num = GoodsMode.Instance.getGoodsCountInBag(100056u, -1);
            for (int i = 0; i < _magicLoopInfo.Count;i++)
            {
                var loop = _magicLoopInfo[i];

                for (int j = 0; j < loop.pointList.Count; j++)
                {
                    if (loop.pointList[j].lvl != MagicLoopMode.MAX_POINT_LEVEL && num> MagicLoopMode.MAX_POINT_LEVEL)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
