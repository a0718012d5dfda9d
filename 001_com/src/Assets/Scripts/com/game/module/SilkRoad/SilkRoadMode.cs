/*
 * Keeps the latest caravan record for each role, keyed by role id, plus the remaining help count
 * for the current player. UpdateInfo closes the waiting view and stores the incoming record. When
 * asked, it opens the caravan view for an in-progress record, or the start view for the player's
 * own record. It then raises UPDATE_INFO with the role id so open views can refresh. IsCD and
 * IsIng read only the player's own record, and GetLoadNum counts the filled boxes of a record.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Waiting;
using PCustomDataType;
using UnityEngine;
using XLua;

namespace Assets.Scripts.com.game.module.SilkRoad
{
    [Hotfix]
    [LuaCallCSharp]
    class SilkRoadMode : BaseMode<SilkRoadMode> //丝路商队数据
    {
        /// <summary>
        /// The isHelp byte of a box is compared against 1 for Yes elsewhere.
        /// </summary>
        public enum IsHelp : byte //是否接受了帮助
        {
            No = 0,
            Yes,
        }

        /// <summary>
        /// Compared against the record's status byte; numbering starts at 1, so a status of 0
        /// matches no member.
        /// </summary>
        public enum Status : byte //状态
        {
            Can = 1, //可接取
            Ing, //进行中
            Cd, //冷却中
        }

        public const int UPDATE_INFO = 0;

        /// <summary>
        /// One entry per role id; a later record for the same role replaces the earlier one.
        /// </summary>
        public Dictionary<ulong, PSilkRoads> dicInfo = new Dictionary<ulong, PSilkRoads>();

        /// <summary>
        /// Set only through UpdateHelpTimeLeft; zero means no help remains.
        /// </summary>
        byte helpTimeLeft;

        /// <summary>
        /// Returns false when no record exists for the player; IsIng below follows the same rule.
        /// </summary>
        public bool IsCD
        {
            get
            {
                if (GetInfo(MeVo.instance.Id) != null)
                {
                    return GetInfo(MeVo.instance.Id).status == (int) Status.Cd;
                }

                return false;
            }
        }

        public bool IsIng
        {
            get
            {
                if (GetInfo(MeVo.instance.Id) != null)
                {
                    return GetInfo(MeVo.instance.Id).status == (int) Status.Ing;
                }

                return false;
            }
        }

        public bool CanHelpAndTips(bool needTips = true)
        {
            // Help is allowed while the count is above zero; at zero, the localized tip is shown
            // unless needTips is false.
            var result = helpTimeLeft > 0;
            if (!result && needTips)
                MessageManager.Show(LanguageManager.GetWord("SilkRoadMode_100"), MessageManager.ShowType.NORMAL);
            return result;
        }

        public PSilkRoads GetInfo(ulong roleId)
        {
            if (dicInfo.ContainsKey(roleId))
            {
                return dicInfo[roleId];
            }

            return null;
        }

        /// <summary>
        /// Counts the boxes whose nowNum has reached num. For example, boxes (num 5, nowNum 5) and
        /// (num 3, nowNum 1) give 1.
        /// </summary>
        public byte GetLoadNum(PSilkRoads vo)
        {
            byte count = 0;
            for (var i = 0; i < vo.boxes.Count; i++)
            {
                var box = vo.boxes[i];
                if (box.num <= box.nowNum)
                {
                    count++;
                }
            }

            return count;
        }

        internal void UpdateInfo(PSilkRoads vo, byte isOpenView)
        {
            Singleton<WaitingView>.Instance.CloseView();

            dicInfo[vo.roleId] = vo;

            // An in-progress record opens the caravan view for any role when isOpenView is 1 and
            // the view is not already open. Other statuses matter only for the player's own
            // record: they may open the start view and also raise code 10.
            if (vo.status == (byte) Status.Ing)
            {
                if (isOpenView == 1 && !Singleton<SilkRoadView>.Instance.IsOpened)
                {
                    Singleton<SilkRoadView>.Instance.Open(vo.roleId);
                }
            }
            else
            {
                if (vo.roleId == MeVo.instance.Id)
                {
                    if (isOpenView == 1 && !Singleton<SilkRoadBeginView>.Instance.IsOpened)
                    {
                        Singleton<SilkRoadBeginView>.Instance.Open(vo.roleId);
                    }

                    DataUpdate(10);
                }
            }

            // Raised for every record; SilkRoadView compares the param with the role it is
            // showing.
            DataUpdateWithParam(UPDATE_INFO, vo.roleId);
        }

        internal void UpdateHelpTimeLeft(byte count)
        {
            helpTimeLeft = count;
        }
    }
}
