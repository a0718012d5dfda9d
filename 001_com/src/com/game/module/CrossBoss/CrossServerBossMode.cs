/*
 * Holds the latest cross-server boss entries keyed by id and tells listeners after each update.
 */
using com.game.module.test;
using com.game.vo;
using com.game.utils;
using Proto;
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using UnityEngine;

namespace com.game.module.CrossBoss
{
    class CrossServerBossMode: BaseMode<CrossServerBossMode>
    {
        public readonly int UPDATE_CODE_CROSSBOSSINFO = 1; 
        /// <summary>
        /// Entries are only added or replaced and never removed, so an id missing from a later
        /// reply keeps its old entry.
        /// </summary>
        public Dictionary<uint, PCustomDataType.PCrossBoss> BossInfoList = new Dictionary<uint, PCustomDataType.PCrossBoss>();

        /// <summary>
        /// Sorts the caller's list in place by id, then upserts each entry, so a later duplicate id
        /// overwrites an earlier one. It fires UPDATE_CODE_CROSSBOSSINFO once per call, even for an
        /// empty list.
        /// </summary>
        public void UpdateBossInfo(List<PCustomDataType.PCrossBoss> list)
        {
            list.Sort((p1,p2)=>
            {
                return p1.id.CompareTo(p2.id);
            });
            for (int i = 0; i < list.Count; i++)
            {
                if (BossInfoList.ContainsKey(list[i].id))
                {
                    BossInfoList[list[i].id] = list[i];
                }
                else
                {
                    BossInfoList.Add(list[i].id,list[i]);
                }
            }
            DataUpdate(UPDATE_CODE_CROSSBOSSINFO);
        }
    }
}
