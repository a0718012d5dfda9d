/*
 * Queues server-announced NPCs per map and spawns them into the scene one at a time on a
 * 0.1-second timer, while CreateNpc builds local NPCs at once. addServerNpc fills a queue keyed by
 * map id, and execute drains only the queue whose key matches the current map id. RemoveNpc takes
 * an NPC out of both the scene and that queue. start must run before execute does anything, and
 * stop empties every queue. Both kinds of NPC are turned to their configured heading by
 * NpcLoadCallback once the model loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.debug;
using UnityEngine;
using com.game;
using com.game.autoroad;
using com.game.utils;
using com.game.data;
using com.game.module.test;
using com.game.manager;

namespace com.game.module.map
{
    public class NpcMgr : BaseMode<NpcMgr>
    {
        private float _beginTime;
        private bool _isRuning;
        /// <summary>
        /// Keys are map ids as strings, so they must match the text that uint.ToString produces for
        /// MapParser.Instance.MapId, or execute never finds the queue.
        /// </summary>
        private IDictionary<string, IList<DisplayVo>> _serverNpcVoList;
        public NpcMgr()
        {
            _serverNpcVoList = new Dictionary<string, IList<DisplayVo>>();
        }
        private float delay
        {
            get
            {
                return 0.1f;
            }
        }

        public void addServerNpc(string mapId, uint id, uint npcId, float x, float y, uint enterNum)
        {
            NpcVo vo = new NpcVo
            {
                Id = id,
                X = x,
                Y = y,
                Type = 201,
                ModelLoadCallBack = NpcLoadCallback
            };
            // An empty map id queues nothing.
            if (StringUtils.isEmpty(mapId))
            {
                return;
            }
            IList<DisplayVo> list = null;
            if (_serverNpcVoList.ContainsKey(mapId))
            {
                list = _serverNpcVoList[mapId];
            }
            else
            {
                list = new List<DisplayVo>();
                _serverNpcVoList.Add(mapId, list);
            }
            SysNpcVo npcVo = BaseDataMgr.instance.GetDataById<SysNpcVo>(npcId);
            vo.NpcId = npcId;
            vo.currEnterNum = enterNum;
            // Stores the configured maximum beside the server's current count so the two can be
            // compared later.
            vo.enterNumMax = (uint)npcVo.enter_num;
            list.Add(vo);
        }

        public void RemoveNpc(string id)
        {
            if (StringUtils.isEmpty(id))
            {
                return;
            }
            uint mapId = MapParser.Instance.MapId;
            string key = mapId.ToString();
            ServerNpcDisplay display = AppMap.Instance.GetServerNpc(id);
            if (display != null)
            {
                AppMap.Instance.remove(display, true);
            }
            IList<DisplayVo> voList = _serverNpcVoList.ContainsKey(key) ? _serverNpcVoList[key] : null;
            if (voList == null)
            {
                return;
            }
            // The loop breaks right after Remove, because going on with a List enumerator after
            // changing the list would throw InvalidOperationException. Only the first match is
            // removed.
            foreach (var item in voList)
            {
                if (item.Id.ToString().Equals(id))
                {
                    voList.Remove(item);
                    break;
                }
            }
        }


        public void CreateNpc(uint id, float x, float y)
        {
            NpcVo vo = new NpcVo
            {
                Id = id,
                X = x,
                Y = y,
                Type = 200,
                ModelLoadCallBack = NpcLoadCallback
            };
            DisplayCreater.CreateNpc(vo);
        }

        /// <summary>
        /// Clears the queues for every map, not only the current one.
        /// </summary>
        public void stop()
        {
            _isRuning = false;
            _serverNpcVoList.Clear();
        }

        /// <summary>
        /// A second call while running keeps the earlier start time.
        /// </summary>
        public void start()
        {
            if (_isRuning)
            {
                return;
            }
            _isRuning = true;
            _beginTime = Time.time;
        }

        public void execute()
        {
            if (!_isRuning)
            {
                return;
            }
            float tim = Time.time;
            // With _beginTime at 5.00, a tick at 5.05 returns early and a tick at 5.12 goes on and
            // sets _beginTime to 5.12. This means ten queued NPCs take about a second to appear.
            if (tim - _beginTime < delay)
            {
                return;
            }

            try
            {
                // The time is reset before any work, so a tick that throws still waits the full
                // delay before the next try.
                _beginTime = tim;
                uint mapId = MapParser.Instance.MapId;
                string key = mapId.ToString();
                IList<DisplayVo> voList = _serverNpcVoList.ContainsKey(key) ? _serverNpcVoList[key] : null;
                if (voList == null || voList.Count < 1)
                {
                    return;
                }
                NpcVo vo = voList[0] as NpcVo;
                ServerNpcDisplay npcDis = AppMap.Instance.GetServerNpc(vo.Id.ToString());
                // If a display with this id is already in the scene, the entry is dropped and
                // nothing is created.
                if (npcDis != null)
                {
                    voList.Remove(vo);
                    return;
                }
                // The entry leaves the queue before creation, so if creation throws, that entry is
                // not tried again.
                voList.Remove(vo);
                ServerNpcDisplay disPlay = DisplayCreater.CreateServerNpc(vo);
                AutoRoad.intance.CheckMoveToServerNPC(disPlay);
            } catch (Exception e)
            {
                Log.error(this, "-execute() 添加怪物到场景出错,reason:"+ e.StackTrace);
            }
        }

        private void NpcLoadCallback(BaseDisplay npcDisplay)
        {
            SysNpcVo vo = BaseDataMgr.instance.GetNpcVoById(npcDisplay.GetVo().Id); //自动创建的NPC id;
            // The display's own Id is the config id only for NPCs created locally. For NpcPerson
            // displays the config id comes from the NpcId field.
            if (npcDisplay.Type == DisplayType.NpcPerson)
            { //服务端出现的NPC
                vo = BaseDataMgr.instance.GetNpcVoById(npcDisplay.GetMeVoByType<NpcVo>().NpcId); //服务端传过来的 动态的NPC数据结构；
            }
            // If no config is found, the model keeps its loaded rotation. Otherwise towards is
            // read as degrees around the vertical axis.
            if (vo != null)
            {
                npcDisplay.GoBase.transform.rotation = Quaternion.AngleAxis(vo.towards, Vector3.up);
            }
        }
    }
}
