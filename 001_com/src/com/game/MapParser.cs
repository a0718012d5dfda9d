using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.copy;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game
{
    /// <summary>
    /// The map the player stands on (MeVo.instance.mapId, set by the map switch): its table row,
    /// the map data of its current phase (tiles, elements, transfers, barriers), and what kind of
    /// map it is. Everything is worked out again the first time it is read after the map changed.
    /// </summary>
    public class MapParser
    {
        public static MapParser Instance = new MapParser();

        private AppMap _appMap;
        private uint _mapId;
        private bool _refreshed;
        private SysMapVo _mapVo;
        private MapDataVo _mapDataVo;
        private bool _needSyn;
        private int _phase = 1;
        private List<MapElementVo> _npcs = new List<MapElementVo>();
        private List<CopyClearData> _clearData = new List<CopyClearData>();
        // Tiles closed by a barrier that is still locked ([x, y] in tile space).
        private bool[,] _blocked;
        // The locked state of each barrier as last saved; UnLockAllBarrier(false) returns to it.
        private bool[] _barrierLocked;

        /// <summary>The scene's map object, and its far layer: world points are turned into map
        /// points through the far layer's transform.</summary>
        public GameObject MapGameObject;
        private Transform _farLayer1;

        public void SetAppMap(AppMap appMap)
        {
            _appMap = appMap;
        }

        public uint MapId
        {
            get { Refresh(); return _mapId; }
        }

        public SysMapVo MapVo
        {
            get { Refresh(); return _mapVo; }
        }

        /// <summary>Whether moves and fights on this map are sent to the server (the map's
        /// need_synchronization); a local fight may turn it off until the next map.</summary>
        public bool NeedSyn
        {
            get { Refresh(); return _needSyn; }
            set { Refresh(); _needSyn = value; }
        }

        /// <summary>The phase of the map (1 on entering it); the phase picks the map data.</summary>
        public int Phase
        {
            get { Refresh(); return _phase; }
            set
            {
                Refresh();
                if (_phase != value)
                {
                    _phase = value;
                    LoadMapData();
                }
            }
        }

        public MapDataVo mapDataVo
        {
            get { Refresh(); return _mapDataVo; }
        }

        /// <summary>The map data (resource) id of the current phase.</summary>
        public int MapResouceId
        {
            get { Refresh(); return GetResourceId(_mapVo, _phase); }
        }

        /// <summary>The npcs placed in the map data.</summary>
        public List<MapElementVo> npcs
        {
            get { Refresh(); return _npcs; }
        }

        /// <summary>Width and height of the map data, in hundredths of a unit.</summary>
        public Vector2 MapWh
        {
            get { Refresh(); return _mapDataVo == null ? Vector2.zero : new Vector2(_mapDataVo.width, _mapDataVo.height); }
        }

        public Transform FarLayer1
        {
            get
            {
                Refresh();
                if (_farLayer1 == null)
                {
                    GameObject go = GameObject.Find("FarLayer1");
                    _farLayer1 = go == null ? null : go.transform;
                }
                return _farLayer1;
            }
            set { _farLayer1 = value; }
        }

        /// <summary>How the copy is cleared (the map's through_con): 1 and 3 all monsters,
        /// 2 the monsters of ClearData, 4 a streak.</summary>
        public int ClearType
        {
            get { Refresh(); return _mapVo == null ? 0 : _mapVo.through_con; }
        }

        /// <summary>The goals of the clear condition (the map's through_data, [[id,num],...]),
        /// counted from zero on each entry.</summary>
        public List<CopyClearData> ClearData
        {
            get { Refresh(); return _clearData; }
        }

        /// <summary>The monsters that must be killed in the map data.</summary>
        public int MonsterNum
        {
            get { Refresh(); return _mapDataVo == null ? 0 : _mapDataVo.getMonstersInMap(false); }
        }

        public string GetMapName(uint mapId)
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapId);
            return vo == null ? string.Empty : vo.name;
        }

        public bool IsShowChat(uint mapId)
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapId);
            return vo != null && vo.talk_button;
        }

        /// <summary>The map data of a map in the given phase (1 is the first).</summary>
        public static MapDataVo GetMapDataVo(uint mapId, int phase)
        {
            int resource = GetResourceId(BaseDataMgr.instance.GetMapVo(mapId), phase);
            return resource == 0 ? null : BaseDataMgr.instance.GetMapDataVo(resource);
        }

        private static int GetResourceId(SysMapVo vo, int phase)
        {
            if (vo == null || string.IsNullOrEmpty(vo.resource))
            {
                return 0;
            }
            int[][] resources = StringUtils.GetArrayStringToInt2(vo.resource);
            if (resources.Length == 0)
            {
                return 0;
            }
            int[] ids = resources[Mathf.Clamp(phase - 1, 0, resources.Length - 1)];
            return ids.Length == 0 ? 0 : ids[0];
        }

        private void Refresh()
        {
            uint mapId = MeVo.instance.mapId;
            if (mapId == _mapId && _refreshed)
            {
                return;
            }
            _refreshed = true;
            _mapId = mapId;
            _mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            _needSyn = _mapVo != null && _mapVo.need_synchronization;
            _phase = 1;
            _farLayer1 = null;
            _clearData = new List<CopyClearData>();
            if (_mapVo != null && !string.IsNullOrEmpty(_mapVo.through_data))
            {
                foreach (int[] goal in StringUtils.GetArrayStringToInt2(_mapVo.through_data))
                {
                    CopyClearData data = new CopyClearData();
                    data.id = goal.Length > 0 ? (uint)goal[0] : 0;
                    data.num = goal.Length > 1 ? (uint)goal[1] : 0;
                    _clearData.Add(data);
                }
            }
            LoadMapData();
        }

        private void LoadMapData()
        {
            int resource = GetResourceId(_mapVo, _phase);
            _mapDataVo = resource == 0 ? null : BaseDataMgr.instance.GetMapDataVo(resource);
            _npcs = new List<MapElementVo>();
            _blocked = null;
            _barrierLocked = null;
            if (_mapDataVo == null)
            {
                return;
            }
            if (_mapDataVo.elements != null)
            {
                foreach (MapElementVo vo in _mapDataVo.elements)
                {
                    if (vo.itemType == ItemTypeConstant.NPC)
                    {
                        _npcs.Add(vo);
                    }
                }
            }
            _blocked = new bool[_mapDataVo.tileCol, _mapDataVo.tileRow];
            if (_mapDataVo.barriers != null)
            {
                _barrierLocked = new bool[_mapDataVo.barriers.Length];
                for (int i = 0; i < _mapDataVo.barriers.Length; i++)
                {
                    SetBarrier(i, true);
                    _barrierLocked[i] = true;
                }
            }
        }

        private byte GetTile(int x, int y)
        {
            MapDataVo vo = mapDataVo;
            if (vo == null || vo.tiles == null || x < 0 || y < 0 || y >= vo.tiles.GetLength(0) || x >= vo.tiles.GetLength(1))
            {
                return 0;
            }
            return vo.tiles[y, x];
        }

        public bool isCanMoveByTile(int x, int y)
        {
            return (GetTile(x, y) & 1) == 1 && !_blocked[x, y];
        }

        public bool isCanMove(float x, float z)
        {
            return isCanMoveByTile((int)(x * TileConstant.TILE_SIZE3D), (int)(z * TileConstant.TILE_SIZE3D));
        }

        public bool isHalf_Safe(float x, float z)
        {
            return (GetTile((int)(x * TileConstant.TILE_SIZE3D), (int)(z * TileConstant.TILE_SIZE3D)) & TileConstant.safe) != 0;
        }

        public bool isHalf_Transparent(float x, float z)
        {
            return (GetTile((int)(x * TileConstant.TILE_SIZE3D), (int)(z * TileConstant.TILE_SIZE3D)) & TileConstant.alpha) != 0;
        }

        /// <summary>Closes (isLock) or opens the tiles of a barrier, for moves and for the path
        /// finder; save keeps the state as the barrier's own.</summary>
        public void DoTileDataByBarrier(int index, bool isLock, bool save)
        {
            Refresh();
            if (_barrierLocked == null || index < 0 || index >= _barrierLocked.Length)
            {
                return;
            }
            SetBarrier(index, isLock);
            if (save)
            {
                _barrierLocked[index] = isLock;
            }
        }

        /// <summary>Opens every barrier for a while (true), or puts each back as saved (false).</summary>
        public void UnLockAllBarrier(bool unlock)
        {
            Refresh();
            if (_barrierLocked == null)
            {
                return;
            }
            for (int i = 0; i < _barrierLocked.Length; i++)
            {
                SetBarrier(i, !unlock && _barrierLocked[i]);
            }
        }

        /// <summary>The barrier of the monster wave the player is on, once it is open.</summary>
        public MapElementVo GetCurrentOpenBarrier()
        {
            Refresh();
            if (_barrierLocked == null)
            {
                return null;
            }
            for (int i = 0; i < _barrierLocked.Length; i++)
            {
                if (!_barrierLocked[i] && _mapDataVo.barriers[i].monsterBarrierGroup == MeVo.instance.monWave)
                {
                    return _mapDataVo.barriers[i];
                }
            }
            return null;
        }

        private void SetBarrier(int index, bool isLock)
        {
            MapElementVo barrier = _mapDataVo.barriers[index];
            for (int i = 0; i < barrier.barriersX.Length; i++)
            {
                int x = barrier.barriersX[i];
                int y = barrier.barriersZ[i];
                if (x >= 0 && y >= 0 && x < _blocked.GetLength(0) && y < _blocked.GetLength(1))
                {
                    _blocked[x, y] = isLock;
                    if (AutoRoad.intance.GetAstar() != null)
                    {
                        AutoRoad.intance.GetAstar().setTileWalkable(x, y, !isLock);
                    }
                }
            }
        }

        private bool Is(int type, int subtype)
        {
            SysMapVo vo = MapVo;
            return vo != null && vo.type == type && vo.subtype == subtype;
        }

        private bool IsType(int type)
        {
            SysMapVo vo = MapVo;
            return vo != null && vo.type == type;
        }

        // Maps that a feature table names.
        public bool IsWildBoss
        {
            get { uint id = MapId; return BaseDataMgr.instance.GetDataListByType<SysWildBossVo>().Exists(o => o.map == id); }
        }

        public bool IsTwelveHolyWar
        {
            get { uint id = MapId; return BaseDataMgr.instance.GetDataListByType<SysHolyWarVo>().Exists(o => o.map == id); }
        }

        public bool isLimitTimeChallenge
        {
            get { uint id = MapId; return BaseDataMgr.instance.GetDataListByType<SysUnlimitedChallenge>().Exists(o => o.map == id); }
        }

        public bool IsMySticalFb
        {
            get { uint id = MapId; return BaseDataMgr.instance.GetDataListByType<SysmysteryVo>().Exists(o => o.map == id); }
        }

        public bool IsDeepBoss
        {
            get { uint id = MapId; return BaseDataMgr.instance.GetDataListByType<SysHellBoss>().Exists(o => o.map == id); }
        }

        public bool isClimbTower
        {
            get { uint id = MapId; return BaseDataMgr.instance.GetDataListByType<SysThroughVo>().Exists(o => o.map_id == id); }
        }

        // Maps the code names by id: the siege maps.
        public bool IsSiege
        {
            get { return MapId == 60008 || MapId == 60009; }
        }

        // Kinds of map by the table's type (MapType) and subtype.
        public bool IsCityMap { get { return IsType(1); } }
        public bool IsWildMap { get { return IsType(MapType.SCENE); } }
        public bool IsShowCallLove { get { return IsType(MapType.SCENE); } }
        public bool IsShowQuitTips { get { return MapVo != null && MapVo.type != 1 && MapVo.type != MapType.SCENE; } }
        public bool IsShowMount { get { return MapVo != null && MapVo.can_ride; } }
        public bool IsMirrorCopy { get { return MapVo != null && MapVo.mirror_mapid != 0; } }

        public bool isMainCopy { get { return Is(2, 1); } }
        public bool isMaterialCopy { get { return Is(2, 4); } }
        public bool IsExpCopy { get { return Is(2, (int)SysMapVo.ESubType.ExpCopy); } }
        public bool IsGoldCopy { get { return Is(2, 8); } }
        public bool IsGoldCopy2 { get { return Is(2, 9); } }
        public bool IsStarMaze { get { return Is(2, 11); } }
        public bool isLoveCopy { get { return Is(2, 12); } }
        public bool IsSoloMap { get { return Is(2, 13); } }
        public bool isRedTower { get { return Is(2, 14); } }
        public bool IsGuardMap { get { return Is(2, 16); } }

        public bool isTeamCopy { get { return Is(5, 2); } }
        public bool isDreamDemon { get { return Is(5, 3); } }
        public bool IsGuildRift { get { return Is(5, 5); } }
        public bool isTeamDungeon { get { return Is(5, 8); } }

        public bool IsCampWarMap { get { return Is(MapType.SCENE, 3); } }
        public bool IsConvoyMap { get { return Is(MapType.SCENE, 9); } }
        public bool isLevelingPlace { get { return Is(MapType.SCENE, SceneType.PRACTICE_PLACE); } }

        public bool IsMarryMap { get { return Is(1, 2); } }
        public bool IsZiFuSelf { get { return Is(1, 3); } }
        public bool IsGuildMap { get { return Is(1, 4); } }
        public bool IsPartyMap { get { return Is(1, 5); } }

        public bool IsPVPMap { get { return Is(MapType.MAP_FIGHT_STATUS, 1); } }
        public bool IsJueZhanYiJi { get { return Is(MapType.MAP_FIGHT_STATUS, 2); } }
        public bool IsKingWarRank { get { return Is(MapType.MAP_FIGHT_STATUS, 4); } }
        public bool IsKingWarFinals { get { return Is(MapType.MAP_FIGHT_STATUS, 5); } }
        public bool IsKingWar { get { return IsKingWarRank || IsKingWarFinals; } }
        public bool IsLuanDou { get { return Is(MapType.MAP_FIGHT_STATUS, 6); } }
        public bool IsLuanDouMini { get { return Is(MapType.MAP_FIGHT_STATUS, 8); } }
        public bool isBraveDuel { get { return Is(MapType.MAP_FIGHT_STATUS, 9); } }
        public bool IsJobDuel { get { return Is(MapType.MAP_FIGHT_STATUS, 10); } }
        public bool IsPkRoom { get { return Is(MapType.MAP_FIGHT_STATUS, 11); } }
        public bool IsCrossTeamDuel { get { return Is(MapType.MAP_FIGHT_STATUS, 12); } }
        public bool IsShenMoDian { get { return Is(MapType.MAP_FIGHT_STATUS, 13); } }
        public bool isStarWar { get { return Is(MapType.MAP_FIGHT_STATUS, 14); } }
        public bool IsCrystal { get { return Is(MapType.MAP_FIGHT_STATUS, 15); } }
        public bool IsGuildPreBattleMap { get { return Is(MapType.MAP_FIGHT_STATUS, 16); } }
        public bool IsGuildPromotionMap { get { return Is(MapType.MAP_FIGHT_STATUS, 17); } }
        public bool IsZiFuFight { get { return Is(MapType.MAP_FIGHT_STATUS, 18); } }
        public bool IsCrossBoss { get { return Is(MapType.MAP_FIGHT_STATUS, 21); } }
        public bool IsMPAKMap { get { return Is(MapType.MAP_FIGHT_STATUS, 22); } }

        public bool IsZiFu { get { return IsZiFuSelf || IsZiFuFight; } }
    }
}
