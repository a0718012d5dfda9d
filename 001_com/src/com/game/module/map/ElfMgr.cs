/*
 * Queues map elf records and creates their displays one at a time. AddDisplay puts each new record
 * into both a pending queue and the full list. While running, repeated calls to execute take the
 * front of the pending queue and create its display, at most once per DELAY seconds.
 * RemoveDisplay, SetData and GetElfVo find records by Id across both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.game.module.test;
using com.game.vo;
using com.game.module.map;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.game;

namespace com.game.module.map
{
    internal class ElfMgr : Singleton<ElfMgr>
    {
        /// <summary>
        /// Records still waiting for execute to create their display, taken from the front in the
        /// order they were added.
        /// </summary>
        private List<ElfVo> listWaitCreate = new List<ElfVo>();
        /// <summary>
        /// Every accepted record, kept after its display is created until RemoveDisplay drops it.
        /// </summary>
        private List<ElfVo> listElf = new List<ElfVo>();
        
        /// <summary>
        /// Starts true, so execute works without a Start call; Start only has an effect after Stop.
        /// </summary>
        private bool isRunning = true;
        
        private float beginTime;
        private const float DELAY = 0.5f;

        /// <summary>
        /// 添加小精灵到场景
        /// </summary>
        internal void AddDisplay(ElfVo vo)
        {
            // An Id that is already pending or already known is ignored, so repeated adds never
            // queue a second display.
            var tmp = listWaitCreate.Find(v => v.Id == vo.Id);
            tmp = tmp ?? listElf.Find(v => v.Id == vo.Id);
            if(tmp != null)
            {
                return;
            }
            
            listWaitCreate.Add(vo);
            listElf.Add(vo);
        }
        
        public void RemoveDisplay(List<ulong> ids)
        {
            foreach (var id in ids)
            {
                var display = AppMap.Instance.GetDisplay(id.ToString(), DisplayGroup.DISPLAY_GROUP_NPC);
                AppMap.Instance.remove(display);
                
                // Find returns null for an unknown Id, and removing null leaves the list
                // unchanged.
                listElf.Remove(listElf.Find(o => o.Id == id));
                listWaitCreate.Remove(listWaitCreate.Find(o => o.Id == id));
                
            }
        }
        
        public void Start()
        {
            if(isRunning)
            {
                return;
            }
            
            // Resetting the timer makes the first creation after a restart wait a full DELAY.
            beginTime = Time.time;
            isRunning = true;
        }
        
        public void Stop()
        {
            isRunning = false;
        }
        
        public void Clear()
        {
            listWaitCreate.Clear();
            listElf.Clear();
        }
        
        public void execute()
        {
            if(!isRunning)
            {
                return;
            }
            
            float curTime = Time.time;
            if(curTime - beginTime < DELAY)
            {
                return;
            }
            
            // The timer resets even when nothing is pending. For example, with beginTime 1.0 a
            // call at 1.2 returns early, a call at 1.5 passes, and the next one can pass no sooner
            // than 2.0.
            beginTime = curTime;
            if(listWaitCreate.Count <= 0)
            {
                return;
            }
            
            // The record leaves the queue before CreateElf runs, so it is not retried if creation
            // throws.
            ElfVo vo = listWaitCreate[0];
            listWaitCreate.RemoveAt(0);
            
            DisplayCreater.CreateElf(vo, true);
        }
        
        internal void SetData(ulong Id, List<ulong> robRoles, byte times)
        {
            // Unknown Ids are ignored without any error.
            var vo = GetElfVo(Id);
            if (vo != null)
            {
                vo.robRoles = robRoles;
                vo.RobbedTimes = times;
            }
            
        }

        public ElfVo GetElfVo(ulong id)
        {
            var vo = listWaitCreate.Find(o => o.Id == id);
            vo = vo ?? listElf.Find(o => o.Id == id);
            return vo;
        }
    }
}
