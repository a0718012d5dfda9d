/*
 * Auto-pathing for the player. Within one map it runs A* over the grid and turns the result into a
 * move path for an ActionControler. Across maps it looks up a stored chain of map ids and walks to
 * each map's transfer point in turn. The one shared instance holds the route state: the target
 * RunPathVo, the map ids still to visit in rolePaths, the end callback and the isRoading flag.
 * Init must load the road links and InitAStar must load the current map's grid before routes are
 * requested. A cross-map move starts in moveTo(RunPathVo), takes its first map in MoveToNextMap,
 * and CheckCrossMove takes each later map until the list is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using com.game.manager;
using com.u3d.bases.debug;
using com.game.data;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.character;
using com.game.Public.Message;
using com.game.module.fight.vo;
using com.game.vo;
using com.net;
using com.net.debug;
using com.game.utils;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.module.main;
using Assets.Scripts.com.game.utils.Tile;
using com.game.consts;
using Com.Game.Module.Copy;

namespace com.game.autoroad
{
    //
    // 自动寻路类，用于跨场景移动时找最短路径
    //
    public class AutoRoad
    {
        /// <summary>
        /// Private, so the static intance below is the only instance; the lists and the A* solver
        /// are created here once and reused for every route.
        /// </summary>
        private AutoRoad()
        {
            curStep = -1;

            rolePaths = new List<uint>();
            pathList = new List<PathStepVo>();

            astar= new Astar();
            
        }

    	private short pathLen; //路径长度
        private short curStep; //当前走到的寻路步骤
        private IList<PathStepVo> pathList;
        private Astar astar;
        
        /// <summary>
        /// Shared instance used by outside callers and also by AstarMoveTo and MoveToNpc.
        /// </summary>
        public static AutoRoad intance = new AutoRoad();

        public const short TO_NPC = 1;
        private const short TO_STEP_NPC = 1;

        public const short TO_COPY = 2;
        private const short TO_STEP_COPY = 2;

        public const short TO_SCENE = 3;
        private const short TO_STEP_SCENE = 3;

        private const short TO_STEP_WORLDMAP = 4;

        /// <summary>
        /// Keyed "fromMapId_toMapId"; each value lists, in order, the map ids to pass through
        /// before the destination map.
        /// </summary>
        private Dictionary<string, List<uint>> roadLinks;

        /// <summary>
        /// Maps left on the current cross-map route; MoveToNextMap removes the head each time, and
        /// the destination map id is appended as the last entry.
        /// </summary>
        public List<uint> rolePaths; //每次寻路时计算出来的路径

        /// <summary>
        /// Target of the latest moveTo(RunPathVo) request; ClearRoadPath leaves it set.
        /// </summary>
        private RunPathVo targetPoint;

        private MoveEndCallback endCallback = null;

        public RunPathVo LastTargetPoint;

        /// <summary>
        /// Both are overwritten by every moveTo(ActionControler, ...) call and hold grid
        /// coordinates, not world ones.
        /// </summary>
        private Vector2 from;
        private Vector2 to;

        public Astar GetAstar()
        {
            return astar;
        }

		public bool isRoading {
			get;
			set;
		}

        /// <summary>
        /// 加载场景之间的寻路连接数据
        /// </summary>
        public void Init()
        {
            // Loads only once; later calls keep the existing table.
            if (roadLinks != null) return;

            roadLinks = RoadLinkData.GetRoadLinks();
        }

		/// <summary>
		/// Same conversion as the ActionControler moveTo below, but with cut 0, no callback, no
		/// move-ban or same-point check, and no change to isRoading.
		/// </summary>
		public void AstarMoveTo(ActionControler me, float x, float z, bool isTile = true)
		{
			Vector2 startPosVec2 = new Vector2(me.transform.position.x*1.6070609f,me.transform.position.z*1.6070609f);
			Vector2 endPosVec2;
			
			if(isTile)
			{
				endPosVec2 = new Vector2(x,z);
			}
			else
			{
				endPosVec2 = new Vector2(x*1.6070609f,z*1.6070609f);
			}
			
			List<Vector2> pathPoints = intance.GetAstar ().FindPath (startPosVec2,endPosVec2,0);
			
			if(pathPoints!=null&&pathPoints.Count>0)
			{
				List<PCustomDataType.PPath> moveToPointVec2s = new List<PCustomDataType.PPath>();
				PCustomDataType.PPath temppath;
				for(int i = 0;i<pathPoints.Count;i++)
				{
					temppath = new PCustomDataType.PPath();
					// Worked example: a grid x of 10 gives (10 + 0.5) * 100 * 0.62225395 ≈ 653.37,
					// which the ushort cast truncates to 653.
					temppath.x =(ushort)((pathPoints[i].x+0.5f) * 100f * 0.62225395f);
					temppath.y =(ushort)((pathPoints[i].y+0.5f) * 100f * 0.62225395f);
					moveToPointVec2s.Add(temppath);				
				}
				me.SetMovePath(moveToPointVec2s);
			}
		}


        public void InitAStar()
        {
            // Must run after MapParser has parsed the current map, because FindPath searches this
            // grid.
            astar.Init(MapParser.Instance.mapDataVo);
        }

        private string crosMapId;
        public string CrossMapId
        {
            get { return crosMapId; }
            set { crosMapId = value; }
        }

        /// <summary>
        /// Continues a cross-map route: while maps remain it takes the next one, otherwise it ends
        /// auto-pathing.
        /// </summary>
        public void CheckCrossMove()
        {
            if (rolePaths.Count>0)
            {
                MoveToNextMap();
                // With showFly set, the main bottom view is asked to show its option for the
                // target map.
                if (targetPoint!=null && targetPoint.showFly)
                {
                    Singleton<com.game.module.main.MainBottomView>.Instance.ShowAutoRoadUseOld(targetPoint.MapId);
                }
            }
            else
            {
                //如果该map上已无back_href配置则自动寻路结束
                isRoading = false;
            }
        }

        /// <summary>
        /// Returns false only for a null display or one without a GoBase; it still returns true
        /// when the player has no ActionControler and nothing moves.
        /// </summary>
        public bool moveTo(BaseDisplay display)
        {
            if (display ==null )
            {
                return false;
            }
            if (display.GoBase == null)
            {
                return false;
            }

            Transform _tran = display.GoBase.transform;
            ActionControler contrl = AppMap.Instance.me.Controller as ActionControler;
            
            if (contrl != null)
            {
                //开始自动寻路表示该display是目标display
                ClickEventHandler.SaveClicker(display);
                // Cut 1: if the target point is blocked, that point is used as the end point, as
                // the cut description below says.
                moveTo(contrl, _tran.position, 1);
            }
            return true;
        }


        /// <summary>
        /// 此方法根据cut值计算路径用于1.6以上版本
        /// </summary>
        /// <param name="ac"></param>
        /// <param name="_to">目标位置</param>
        /// <param name="cut"> 1若目标点是阻挡点则以该点为终点2.若目标点是阻挡点则目标点不包括该阻挡点 3.若目标点是阻挡点则目标点不包括该阻挡点初不包括距离目标点2步之内的所有点均设置为阻挡点</param>
        public void moveTo(ActionControler ac,Vector3 _to, int cut = 0, MoveEndCallback endCallback = null, bool isTile = false)
        {  
            // 为MevoVO中的角色寻路
            BaseRoleVo vo = ac != null ? ac.GetMeVo() : null;
            // Only the player's own role, and not an ElfVo, marks auto-pathing as running and logs
            // the move.
            if (vo != null && vo.Id == MeVo.instance.Id&&!(vo is ElfVo))
			{
                // 当前角色才引用这个逻辑
                isRoading = true;
                StatisLog.Move();
            }

            if (ac == null || vo.IsNoMove())
            {   
                // The callback runs at once, so callers waiting for arrival are not left pending
                // when movement is banned.
                if (endCallback != null)endCallback.Invoke(ac);//如果禁止移动了
                return;
            }
			
			//1.3.4版的地图坐标是以20(1.6.0版的32 = 20 * 1.6070609)为1个坐标点，而1.6.0的坐标是以1为1个点
            from.x = ac.transform.position.x * 1.6070609f;
            from.y = ac.transform.position.z * 1.6070609f;
            to.x = isTile ? _to.x : _to.x * 1.6070609f;
            to.y = isTile ? _to.z : _to.z * 1.6070609f;

            // Start and end fall on the same grid point, so no path is searched and the callback
            // fires at once.
            if (from == to)
            {   
                //起始点和终点相同
                if (endCallback != null) endCallback.Invoke(ac);

                return;
            }
            
            List<Vector2> pathPoints = astar.FindPath(from, to, cut);
            
            // If A* finds no path, no move is set and the callback is never invoked.
            if (pathPoints != null && pathPoints.Count > 0)
            {
                List<PCustomDataType.PPath> moveToPointVec2s = new List<PCustomDataType.PPath>();
                PCustomDataType.PPath temppath;
                for (int i = 0; i < pathPoints.Count; i++)
                {
                    temppath = new PCustomDataType.PPath();
                    // Same grid-to-path conversion as AstarMoveTo; for example a y of 4 gives 4.5
                    // * 100 * 0.62225395 ≈ 280.01, stored as 280.
                    temppath.x = (ushort) ((pathPoints[i].x + 0.5f) * 100f *
                                              0.62225395f);
                    temppath.y = (ushort) ((pathPoints[i].y + 0.5f) * 100f *
                                              0.62225395f);
                    moveToPointVec2s.Add(temppath);
                }
                ac.SetMovePath(moveToPointVec2s, endCallback);
            }
        }

        /// <summary>
        /// 创建寻路信息，从当前场景跳转到其他场景
        /// </summary>
        /// <param name="runVo"></param>
        public void moveTo(RunPathVo runVo, MoveEndCallback endCallback = null, bool isTask = false)
        {   
            // targetPoint is set and rolePaths cleared before any early return, so every branch
            // below works with the new target.
            targetPoint = runVo;
            rolePaths.Clear();
            if (MeVo.instance.mapId == runVo.MapId)
            {
                MoveToPoint(runVo, endCallback);
                return;
            }
            
			// In a copy whose exit asks for confirmation, and not during a siege, a quit is
			// requested instead of a move, and a copy of the target is kept in LastTargetPoint.
			if (MapParser.Instance.IsShowQuitTips && !MapParser.Instance.IsSiege) 
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
                LastTargetPoint = GetNewLastPath(targetPoint);
                return;
            }

            // For example, going from map 1001 to map 1003 gives the key "1001_1003"; if there is
            // no entry the request is dropped silently.
            string idKey = MeVo.instance.mapId + "_" + runVo.MapId;  //从A到B的path Key
            if (!roadLinks.ContainsKey(idKey))
                return;

            this.endCallback = endCallback;
            rolePaths.Clear();
            for (int i = 0; i < roadLinks[idKey].Count; i++)
            {
                rolePaths.Add(roadLinks[idKey][i]);
            }

            // The destination goes after the links, so links [1002] make rolePaths [1002, 1003].
            rolePaths.Add(runVo.MapId);
            MoveToNextMap();
        }

        /// <summary>
        /// Needs at least one entry in rolePaths; CheckCrossMove checks the count and
        /// moveTo(RunPathVo) always appends one.
        /// </summary>
        private void MoveToNextMap()
        {
            uint mapId = rolePaths[0];
            rolePaths.RemoveAt(0);
            // Already on the map just taken, so the target is walked to directly with the saved
            // callback.
            if (MeVo.instance.mapId == mapId)
            {
                MoveToPoint(targetPoint, endCallback);
                return;
            }

            MapTransferVo mapVo = AppMap.Instance.GetMapPointByMapid(mapId);
            if (mapVo != null)
            {
                // Walks to the transfer point for that map on the current map, with cut 0 and no
                // callback.
                moveTo(AppMap.Instance.me.Controller as ActionControler,
                    new Vector3(mapVo.x, 0, mapVo.z), 0);
            }
            else
            {
				// No transfer point leads to that map, so the whole route is dropped.
				ClearRoadPath ();
            }
        }

        /// <summary>
        /// 如果不是node的话则说明已到达目的地
        /// </summary>
        /// <param name="point">Point.</param>
        private void MoveToPoint(RunPathVo point, MoveEndCallback callback = null)
        {
            if (point == null)
            {
                return;
            }
            // A live display of the target comes first: the walk goes to its position and the
            // callback is not passed on. Otherwise x and y are used as grid coordinates if that
            // tile is walkable; if it isn't, nothing moves.
            BaseDisplay display = point.GetDisplay();
            if (display != null)
            {
                moveTo(display);
            }
            else if (MapParser.Instance.isCanMoveByTile((int)point.x, (int)point.y))
            {
                moveTo(AppMap.Instance.me.Controller as ActionControler,
                    new Vector3(point.x, 0, point.y), point.cut, callback, true);
            }
        }

        /// <summary>
        /// Ends auto-pathing without touching targetPoint or LastTargetPoint.
        /// </summary>
        public void ClearRoadPath()
        {
            this.isRoading = false;
            rolePaths.Clear();
            endCallback = null;
        }
        
        /// <summary>
        /// 自动寻路到NPC
        /// </summary>
        /// <param name="npcID"></param>
        public void MoveToNpc(uint npcID,bool isTask=false)
        {
            // The map comes from the NPC config; the coordinates stay 0 because GetDisplay finds
            // the NPC by its id with type "n".
            SysNpcVo npcvo = BaseDataMgr.instance.GetDataById<SysNpcVo>(npcID);
            intance.moveTo(new RunPathVo(npcvo.mapid, 0, 0, npcID.ToString(), RunPathVo.TYPE_NPC), null, isTask);
        }

        public void CheckMoveToServerNPC(BaseDisplay display)
        {
            if (targetPoint != null && targetPoint.IsTZNpc())
            {
                // Ids are compared as strings, so a display id of 12 matches a targetID of "12".
                if(targetPoint.targetID == display.GetVo().Id + string.Empty)
                {
                    // Saves the clicker only when none is saved yet, so an existing one is kept.
                    if(ClickEventHandler.GetClicker() == null)
                    {
                        ClickEventHandler.SaveClicker(display);
                    }
                }
            }
        }

        public RunPathVo GetNewLastPath(RunPathVo vo)
        {
            // A new object with all seven fields copied, so later changes to the source don't
            // alter the saved path.
            return new RunPathVo(vo.MapId, vo.x, vo.y, vo.targetID, vo.type, vo.cut, vo.showFly);
        }

    }

    public class PathStepVo
    {
        public int stepType;
        public String targetId;

        internal String stepDesc()
        {
          // Step types 1 to 5 map to language keys; any other value returns an empty string.
          if(stepType == 1) return LanguageManager.GetWord("PathStepVo_100");
          else if(stepType == 2) return LanguageManager.GetWord("PathStepVo_200");
          else if(stepType == 3) return LanguageManager.GetWord("PathStepVo_300");
		  else if(stepType == 4) return LanguageManager.GetWord("PathStepVo_400");
          else if(stepType == 5) return LanguageManager.GetWord("PathStepVo_500");  //消耗物品传送
          return string.Empty;
        }
    }
}
