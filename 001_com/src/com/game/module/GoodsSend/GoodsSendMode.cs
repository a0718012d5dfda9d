/*
 * Caches goods-delivery claim states per delivery type and the material-recovery list, and answers
 * UI queries about what can be claimed. The list handlers replace the cached data, and the claim
 * handlers mark an entry as claimed. Each change then raises one of the UPDATE_* codes through
 * DataUpdate so that views can refresh. The claim handlers expect the matching list to have been
 * received first.
 */
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.GoodsSend
{
    class GoodsSendMode : BaseMode<GoodsSendMode>
    {
        /// <summary>
        /// Event codes raised by DataUpdate: 1 and 2 for delivery list and claim, 20 and 21 for
        /// recovery list and claim.
        /// </summary>
        public const int UPDATE_1 = 1;
        public const int UPDATE_2 = 2;
        public const int UPDATE_3 = 20;
        public const int UPDATE_4 = 21;
        /// <summary>
        /// Maps each delivery type to an inner map from item id to its SendGoodsState, which is
        /// stored as a uint.
        /// </summary>
        private Dictionary<GoodsSendType, Dictionary<uint, uint>> dic;

        public GoodsSendMode()
        {
            dic = new Dictionary<GoodsSendType, Dictionary<uint, uint>>();
        }

        /// <summary>
        /// 更新派发信息
        /// </summary>
        public void UpdateSendInfo(GoodsSendInfoMsg_78_1 msg)
        {
            // A new inner map is built for each reply, so ids missing from the new list disappear,
            // and a duplicate key keeps its last value.
            Dictionary<uint, uint> _dic = new Dictionary<uint, uint>();
            foreach (var item in msg.list)
            {
                _dic[item.key] = item.val;
            }
            dic[(GoodsSendType)msg.type] = _dic;
            DataUpdate(UPDATE_1);
        }

        public void GetGoodsSendSucced(GoodsSendGetMsg_78_2 msg)
        {
            // The indexer needs the type's list to have been received first, because no entry is
            // created here.
            Dictionary<uint, uint> _dic = dic[(GoodsSendType)msg.type];
            _dic[(uint)msg.id] = (uint)SendGoodsState.Had;
            DataUpdate(UPDATE_2);
        }

        public bool CheckSendGoodsCanGet(GoodsSendType type, uint id)
        {
            if (dic.ContainsKey(type))
            {
                if (dic[type].ContainsKey(id))
                {
                    return dic[type][id] == (uint)SendGoodsState.Can;
                }   
            }
            return false;
        }


        /// <summary>
        /// 获取当前可以领取的秘宝（返回id）
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public int getCanGetGoods(GoodsSendType type)
        {
            if (!dic.ContainsKey(type)) return -1;
            if (dic[type] == null) return -1;
            // Returns the first id met whose state is anything other than Had, so both None and
            // Can count as not yet taken.
            foreach (uint id in dic[type].Keys)
            {
                uint _state = dic[type][id];
                if (_state != (uint)SendGoodsState.Had)
                {
                    return (int)id;
                }
            }
            return -1;
        }
        /// <summary>
        /// 当前坐骑的奖励是否领取
        /// </summary>
        /// <returns></returns>
        public bool hadGetMountAward()
        {
            if (!dic.ContainsKey(GoodsSendType.mount)) return false;
            return (dic[GoodsSendType.mount][1] == (uint)SendGoodsState.Had);
        }
        /// <summary>
        /// 是否有可以领取的物资派送
        /// </summary>
        /// <returns></returns>
        public bool GetGoodsSendRed(GoodsSendType type)
        {
            if (!dic.ContainsKey(type)) return false;
            if (dic[type] == null) return false;
            // The scan stops at the first None entry and returns false, even when a later entry is
            // Can, so the result depends on enumeration order.
            foreach (uint id in dic[type].Keys)
            {
                uint _state = dic[type][id];
                if (_state == (uint)SendGoodsState.None)
                {
                    return false;
                }
                else if (_state == (uint)SendGoodsState.Can)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each row is a pair of condition type and threshold, and the rows are joined by OR, so
        /// one row that passes is enough. For example, {{1,30},{4,2}} with level 25 and wing level
        /// 3 fails the first row, passes the second and returns true.
        /// </summary>
        public bool MeetSendWingCondition(int[][] condition)
        {
            for (int i = 0; i < condition.Length; i++)
            {
                int type = condition[i][0];
                int value = condition[i][1];
                switch (type)
                {
                    case 1://等级不低于{0}级
                        if (MeVo.instance.Level >= value) return true;
                        break;
                    case 2://非今天注册
                        {
                            System.DateTime curDate = TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp);
                            System.DateTime registerDate = TimeUtil.GetTime(MeVo.instance.regTime);
                            // Both year and day-of-year are compared, so the same day-of-year in a
                            // different year still counts as another day.
                            bool isOtherDay = curDate.DayOfYear != registerDate.DayOfYear || curDate.Year != registerDate.Year;
                            if (isOtherDay) return true;
                        }
                        break;
                    case 3:
                        // This case ignores the row's value and takes the VIP threshold from
                        // DifferentManager.
                        if (MeVo.instance.vip >= DifferentManager.instance.WingGetLevel()) return true;
                        break;
                    case 4://翅膀等阶不低于{0}阶
                        if (Singleton<WingMode>.Instance.wingInfo.level >= value) return true;
                        break;
                    default: break;
                }
            }
            return false;
        }

        private List<PMaterialBack> BackInfoList = new List<PMaterialBack>();
        public void UpdateBackInfo(List<PMaterialBack> _backInfoList)
        {
            // The reply's list replaces the old reference as a whole rather than being merged into
            // it.
            BackInfoList = _backInfoList;
            DataUpdate(UPDATE_3);
        }

        public void GetBackAwardSucced(byte type)
        {
            var backInfo = GetBackInfoByType((BackMaterialsType)type);
            if(backInfo != null)
            {
                // The state changes in place on the shared list object, so any holder of the same
                // PMaterialBack sees the change.
                backInfo.state = (byte)SendGoodsState.Had;
                // The claim event is raised twice, once carrying the claimed type and once without
                // it, for listeners of either kind.
                DataUpdateWithParam(UPDATE_4, type);
                DataUpdate(UPDATE_4);
            }
        }

        public PMaterialBack GetBackInfoByType(BackMaterialsType type)
        {
            // A linear scan returns the first entry with the matching type, or null when the list
            // has no such type.
            foreach (var item in BackInfoList)
            {
                if(item.type == (byte)type)
                {
                    return item;
                }
            }
            return null;
        }

        public bool IsShowMainViewBackMaterailsBtn()
        {
            return false;
        }

        public bool IsShowBackTips()
        {
            // Claimable entries count only when the main-view button check passes.
            if (IsShowMainViewBackMaterailsBtn())
            {
                foreach (var item in BackInfoList)
                {
                    if(item.state == (byte)BackMaterialsState.can)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
