/*
 * Keeps the display objects of the current map in one shared instance, so other code can find them
 * by kind and id or walk one kind at a time. AddDisplay and AddMonster sort each incoming display
 * into a master list plus a per-kind list, and remove and dispose take them out again. The local
 * player is held apart from the master list, so it survives a map reset. It also shows or hides
 * other players differently on city and non-city maps, and it matches positions against the map's
 * transfer points.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.effect;
using com.game.consts;
using Assets.Scripts.com.game.utils.Tile;
using com.game.module.test;
using com.game.module.map;
using com.game.utils;
using com.game.data;
using com.game.manager;

using XLua;
using com.game.vo;
namespace com.game
{
    [Hotfix]
    public class AppMap
    {

        // teleport点
        public MapPointDisplay MapPointDisplay;

        /// <summary>
        /// Created when the class is first initialized; its constructor hands the new object to
        /// MapParser.
        /// </summary>
        public static AppMap Instance = new AppMap();
        /// <summary>
        /// Master list that GetDisplay searches and dispose empties; it holds every stored display
        /// except the local player, which AddDisplay keeps out of it.
        /// </summary>
        private IList<BaseDisplay> objectList;

        private IList<PlayerDisplay> _playerList;
        private IList<FollowDisplay> _followList;

        /// <summary>
        /// Ordinary monsters only, because AddMonster and remove send HER and TREASURE types to
        /// _collectionMonsterList instead; AddDisplay fills neither list.
        /// </summary>
        private List<MonsterDisplay> _monsterList;
        private List<MonsterDisplay> _collectionMonsterList;

        private List<ServerNpcDisplay> _serverNpcList;

        List<NpcDisplay> _npcList;
        List<PetDisplay> _petDisplayList;

        public MeDisplay me
        {
            get { return _me; }
            set { _me = value; }
        }
        // 妖精列表
        List<ElfDisplay> _elfList;
        public List<ElfDisplay> ElfList
        {
            get { return _elfList; }
        }
        // 圣物列表
        List<HolyDisplay> _holyList;
        public List<HolyDisplay> HolyList
        {
            get { return _holyList; }
        }
        // 碑
        public MonumentDisplay _MonumentDisplay;
        // 糖碑
        public MonumentDisplay _SugarMonumentDisplay;
        // 盐碑
        public MonumentDisplay _SaltMonumentDisplay;
        // 组队许愿碑
        public GuildTemperanceDisplay GuildTemperance;

        private List<TrapDisplay> _trapDisplayList;

        /// <summary>
        /// Registers this object with MapParser before creating the lists; each list starts empty
        /// and is cleared on dispose rather than replaced.
        /// </summary>
        public AppMap()
        {
            MapParser.Instance.SetAppMap(this);
            objectList = new List<BaseDisplay>();

            // 玩家列表
            _playerList = new List<PlayerDisplay>();
            _followList = new List<FollowDisplay>();
            _monsterList = new List<MonsterDisplay>();
            _serverNpcList = new List<ServerNpcDisplay>();
            _npcList = new List<NpcDisplay>();
            _petDisplayList = new List<PetDisplay>();

            _trapDisplayList = new List<TrapDisplay>();
            _collectionMonsterList = new List<MonsterDisplay>();

            _elfList = new List<ElfDisplay>();
            _holyList = new List<HolyDisplay>();
        }

        public IList<PlayerDisplay> playerList
        {
            get { return _playerList; }
        }

        public IList<FollowDisplay> followList
        {
            get { return _followList; }
        }

        public List<MonsterDisplay> monsterList
        {
            get { return _monsterList; }
        }

        public IList<ServerNpcDisplay> serverNpcList
        {
            get { return _serverNpcList; }
        }

        public IList<PetDisplay> petList
        {
            get { return _petDisplayList; }
        }

        public List<TrapDisplay> trapList
        {
            get { return _trapDisplayList; }
        }

        public IList<BaseDisplay> ObjectList
        {
            get { return objectList; }
        }

        public List<NpcDisplay> NpcDisplayList
        {
            get { return _npcList; }
        }

        /// <summary>
        /// Marks every display in objectList as not in use without removing it; the local player,
        /// absent from objectList, is left alone.
        /// </summary>
        internal void stopRender()
        {

            foreach (BaseDisplay vo in objectList)
            {
                vo.IsUsing = false;
            }
        }

        /// <summary>
        /// Linear scan of the trap list by vo Id, returning the first match or null.
        /// </summary>
        public TrapDisplay GetTrapDisplay(ulong id)
        {
            foreach (TrapDisplay display in trapList)
            {
                if (id == display.GetVo().Id)
                    return display;
            }
            return null;
        }

        /// <summary>
        /// Files a display by its Type: most kinds go into objectList and, where one exists, their
        /// own typed list. A type with no case, or with an empty case, is not stored. Monsters go
        /// only into objectList here, and their typed lists are filled through AddMonster.
        /// </summary>
        public void AddDisplay(BaseDisplay temp)
        {
            switch (temp.Type)
            {
                case EntityType.ET_PLAYER:
                    _playerList.Add(temp as PlayerDisplay);
                    // The local player is listed as a player but kept out of objectList, so
                    // GetDisplay cannot find it and dispose does not remove it.
                    if (temp != _me)
                        objectList.Add(temp);
                    break;
                case 101: // nothing
                    break;
                case EntityType.ET_NPC:
                    objectList.Add(temp);
                    NpcDisplayList.Add(temp as NpcDisplay);
                    break;
                case EntityType.ET_SERVER_NPC:
                    objectList.Add(temp);
                    serverNpcList.Add(temp as ServerNpcDisplay);
                    break;
                case EntityType.ET_MONSTER:
                case EntityType.ET_GATHER:
                    objectList.Add(temp);
                    break;
                case EntityType.ET_ESCORT:
                    objectList.Add(temp);
                    _followList.Add(temp as FollowDisplay);
                    break;
                case EntityType.ET_PET:
                    objectList.Add(temp);
                    _petDisplayList.Add(temp as PetDisplay);
                    break;
                case EntityType.ET_JI_EQUIPMENT: // nothing
                    break;
                case EntityType.ET_MONUMENT:
                    objectList.Add(temp);
                    break;
                case EntityType.ET_TRAP:
                    objectList.Add(temp);
                    _trapDisplayList.Add(temp as TrapDisplay);
                    break;
                case EntityType.ET_PANPAN1:
                case EntityType.ET_PANPAN2:
                    objectList.Add(temp);
                    break;
                case EntityType.ET_ELF:
                    objectList.Add(temp);
                    _elfList.Add(temp as ElfDisplay);
                    break;
                case EntityType.ET_HOLY:
                    objectList.Add(temp);
                    _holyList.Add(temp as HolyDisplay);
                    break;
                case EntityType.ET_NORMAL:// nothing

                    break;
                case EntityType.ET_COUNT:
                    break;
                case 698:
                case 699:
                case 700:
                case 1:
                case 2:
                    objectList.Add(temp);
                    break;
                // 碑
                case EntityType.ET_SACRIFICE:
                    {
                        objectList.Add(temp);
                        // The title decides which of three fields receives the monument; any title
                        // other than the two checked goes to the sugar field, and a later arrival
                        // for the same field replaces the earlier one.
                        var MonumentTemp = (temp as MonumentDisplay);
                        if (MonumentTemp.title == 20301)
                        {
                            _MonumentDisplay = MonumentTemp;
                        }
                        else if (MonumentTemp.title == 20420)
                        {
                            _SaltMonumentDisplay = MonumentTemp;
                        }
                        else
                        {
                            _SugarMonumentDisplay = MonumentTemp;
                        }
                    }
                    break;
                // 组队许愿碑
                case EntityType.ET_GUILD_TEMPERANCE:
                    {
                        objectList.Add(temp);
                        // Only the most recently added one is kept in this field.
                        GuildTemperance = temp as GuildTemperanceDisplay;
                    }
                    break;
            }
        }

        /// <summary>
        /// 怪物addDisplay
        /// </summary>
        public void AddMonster(MonsterDisplay display)
        {
            // HER and TREASURE monsters are kept apart, so MonsterNumber, GetMonster() and
            // GetLiveMonsterNum count only the rest.
            if (display.MonsterVo.type == (int)CPT.HER || display.MonsterVo.type == (int)CPT.TREASURE)
            {
                _collectionMonsterList.Add(display);
            }
            else
            {
                _monsterList.Add(display);
            }
        }


        /// <summary>
        /// Checks the local player first because it is never in objectList; every other player is
        /// found through GetDisplay.
        /// </summary>
        public PlayerDisplay GetPlayer(string id)
        {
            // guid的处理如果不转化为string处理会丢失精度,返回null导致npc空指针  该方法调用处统一不传unit64,直接用string
            if (me != null && StringUtils.isEqualsExcFree(me.GetVo().Id.ToString(System.Globalization.CultureInfo.InvariantCulture), id))
                return me;

            return GetDisplay(id, EntityType.ET_PLAYER) as PlayerDisplay;
        }

        public FollowDisplay GetFollow(string id)
        {
            return GetDisplay(id, EntityType.ET_ESCORT) as FollowDisplay;
        }

        public NpcDisplay GetNpc(string id)
        {
            return GetDisplay(id, EntityType.ET_NPC) as NpcDisplay;
        }

        /// <summary>
        /// Searches from newest to oldest by vo Id, so if two NPCs share an id, the one added last
        /// is returned.
        /// </summary>
        public NpcDisplay GetNpcDisplay(uint npcId)
        {
            for (var i = NpcDisplayList.Count - 1; i >= 0; i--)
            {
                if (NpcDisplayList[i].GetVo().Id == npcId)
                {
                    return NpcDisplayList[i];
                }
            }
            return null;
        }

        public CopyPointDisplay GetCopyPoint(string id)
        {
            return GetDisplay(id, EntityType.ET_COPYPOINT) as CopyPointDisplay;
        }

        /// <summary>
        /// Returns the first transfer in the current map data whose target map equals mapId, or
        /// null when the array is null, empty or has no match.
        /// </summary>
        public MapTransferVo GetMapPointByMapid(uint mapId)
        {
            MapTransferVo[] MapTransferVoList = MapParser.Instance.mapDataVo.transfers;
            if (MapTransferVoList != null && MapTransferVoList.Length > 0)
            {
                foreach (MapTransferVo vo in MapTransferVoList)
                {
                    if (vo.tar_Map == mapId)
                    {
                        return vo;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// teleport点
        /// </summary>
        public MapPointDisplay GetMapPoint(string id)
        {
            return GetDisplay(id, 500) as MapPointDisplay;
        }

        public MonsterDisplay GetMonster(string id)
        {
            return GetDisplay(id, EntityType.ET_MONSTER) as MonsterDisplay;
        }

        public ServerNpcDisplay GetServerNpc(string id)
        {
            return GetDisplay(id, EntityType.ET_SERVER_NPC) as ServerNpcDisplay;
        }

        public PetDisplay GetPet(string id)
        {
            return GetDisplay(id, EntityType.ET_PET) as PetDisplay;
        }

        /// <summary>
        /// Looks the player up by the id's string form and returns only the first pet in its list,
        /// or null when the player or its pets are missing.
        /// </summary>
        public PetDisplay GetPetByPlayID(ulong id)
        {
            PlayerDisplay player = GetPlayer(id.ToString());
            if (player != null && player.PetList != null && player.PetList.Count > 0)
            {
                return player.PetList[0];
            }
            return null;
        }

        /// <summary>
        /// Returns the list object itself, so a caller that changes it changes the map's list.
        /// </summary>
        public List<MonsterDisplay> GetMonster()
        {
            return _monsterList;
        }
        public int MonsterNumber
        {
            get { return _monsterList.Count; }
        }

        MeDisplay _me;

        /// <summary>
        /// Builds the key from the type number, an underscore and the id; for type 3 and id "42"
        /// the key is "3_42". An empty id returns null before any search.
        /// </summary>
        public BaseDisplay GetDisplay(string id, int type)
        {
            if (StringUtils.isEmpty(id))
                return null;

            return GetDisplay(type + "_" + id);
        }

        /// <summary>
        /// Scans from the end, so the most recently added display whose Key matches is returned.
        /// </summary>
        internal BaseDisplay GetDisplay(string key)
        {
            if (StringUtils.isEmpty(key))
                return null;
            for (var i = objectList.Count - 1; i >= 0; i--)
            {
                if (objectList[i].Key.Equals(key))
                {
                    return objectList[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Detaches a display from the lists it belongs to and reports whether it was in
        /// objectList. A monster leaves whichever list the same type test in AddMonster chose, and
        /// when dispose is true it goes to MonsterMgr's cache instead of being disposed. Every
        /// other kind leaves each typed list whose type it matches and is disposed when dispose is
        /// true.
        /// </summary>
        public bool remove(BaseDisplay display, bool dispose = true)
        {
            if (display == null)
            {
                return false;
            }
            // Set first, so the display is marked unused even when no list holds it.
            display.IsUsing = false;

            if (display is PlayerDisplay)
            {
                // Checked outside the monster branch, so a player is dropped from _playerList and
                // then also goes through the non-monster branch below.
                _playerList.Remove((PlayerDisplay)display);
            }

            if (display is MonsterDisplay)
            {
                var monsterDisplay = (MonsterDisplay)display;
                if (monsterDisplay.MonsterVo.type == (int)CPT.HER
                    || monsterDisplay.MonsterVo.type == (int)CPT.TREASURE) //宝藏
                {
                    _collectionMonsterList.Remove(monsterDisplay);
                }
                else
                {
                    _monsterList.Remove(monsterDisplay);
                }

                if (dispose)
                {
                    Singleton<MonsterMgr>.Instance.AddMonCache(monsterDisplay);
                }
            }
            else
            {
                if (display is TrapDisplay)
                {
                    _trapDisplayList.Remove((TrapDisplay)display);
                }

                if (display is FollowDisplay)
                {
                    _followList.Remove((FollowDisplay)display);
                }

                if (display is PetDisplay)
                {
                    _petDisplayList.Remove((PetDisplay)display);
                }

                if (display is ServerNpcDisplay)
                {
                    _serverNpcList.Remove((ServerNpcDisplay)display);
                }

                if (display is NpcDisplay)
                {
                    _npcList.Remove((NpcDisplay)display);
                }

                if (display is ElfDisplay)
                {
                    _elfList.Remove((ElfDisplay)display);
                }

                if (display is HolyDisplay)
                {
                    _holyList.Remove((HolyDisplay)display);
                }

                if (dispose)
                {
                    display.Dispose();
                }
            }

            // The return value depends only on objectList; a display found only in a typed list is
            // removed there but still yields false, which includes the local player.
            if (objectList.IndexOf(display) != -1)
            {
                objectList.Remove(display);
                return true;
            }


            return false;
        }

        /// <summary>
        /// Resets the map: drops the single-display fields, clears every typed list, then empties
        /// objectList through remove so each entry is disposed or cached.
        /// </summary>
        public virtual void dispose()
        {
            // teleport点
            MapPointDisplay = null;

            _MonumentDisplay = null;
            _SugarMonumentDisplay = null;
            _SaltMonumentDisplay = null;
            GuildTemperance = null;
            _playerList.Clear();
            _followList.Clear();

            _monsterList.Clear();
            _collectionMonsterList.Clear();

            _elfList.Clear();
            _holyList.Clear();

            _npcList.Clear();
            _petDisplayList.Clear();
            _serverNpcList.Clear();


            BaseDisplay temp = null;
            // Each remove call takes out objectList[0], so the list shrinks by one per pass; the
            // typed lists are already empty, so removals from them inside remove find nothing.
            while (objectList.Count > 0)
            {
                temp = objectList[0];
                remove(temp, true);
            }

            // The local player was cleared from _playerList above but was never in objectList, so
            // it is added back as the only player and survives the reset.
            if (_me != null)
            {
                _playerList.Add(_me);
            }
        }

        public void HideOtherPlayer()
        {
            ShowOtherPlayer(false);
        }
        /// <summary>
        /// Toggles the visible parts of every other player, skipping the local player and arena
        /// mirrors. Outside city maps it toggles clothing, pets' clothing, guard and mount, and
        /// always hides the title. In city maps it toggles the base object, name, title, strength
        /// effects, pets' base objects and names, guard and mount.
        /// </summary>
        public void ShowOtherPlayer(bool isShow = true)
        {
            foreach (var player in _playerList)
            {
                if (player == me)
                {
                    continue;
                }
                else if (player.GetMeVoByType<PlayerVo>().isMachine) //竞技场镜像，不隐藏
                {
                    continue;
                }
                else
                {
                    if (!com.game.module.map.MapControl.isCityMap)
                    {
                        if (player.GoCloth != null)
                        {
                            player.GoCloth.SetActive(isShow);
                        }

                        //隐藏所有宠物
                        var petCount = player.PetList.Count;
                        // Counts down from the last pet: with three pets the indexes are 2, 1, 0,
                        // and then the test -1 > -1 ends the loop.
                        while (--petCount > -1)
                        {
                            var petp = player.PetList[petCount];
                            if (petp != null && petp.GoCloth != null)
                                petp.GoCloth.SetActive(isShow);
                        }

                        if (player.guardDisplay != null && player.guardDisplay.GoCloth != null)
                        {
                            player.guardDisplay.GoCloth.SetActive(isShow);
                        }

                        if (player.GoMount != null)
                        {
                            player.GoMount.SetActive(isShow);
                        }

                        // Passed false rather than isShow, so outside cities titles stay hidden
                        // even when players are being shown.
                        player.SetTitleVisible(false);
                        player.SetMeditationEffect();
                    }
                    else
                    {
                        if (player.GoBase != null)
                        {
                            player.GoBase.SetActive(isShow);
                        }

                        if (player.Controller != null && player.Controller.GoName != null)
                        {
                            player.Controller.SetGoNameVisible(isShow);
                        }

                        player.SetTitleVisible(isShow);
                        player.SetMeditationEffect();

                        if (player.GoFashionStrenEffect != null)
                        {
                            player.GoFashionStrenEffect.SetActive(isShow);
                        }

                        if (player.GoWeaponStrenEffect != null)
                        {
                            player.GoWeaponStrenEffect.SetActive(isShow);
                        }

                        var petCount = player.PetList.Count;
                        while (--petCount > -1)
                        {
                            var petp = player.PetList[petCount];
                            if (petp != null)
                            {
                                if (petp.GoBase != null)
                                {
                                    petp.GoBase.SetActive(isShow);
                                }

                                if (petp.Controller != null && petp.Controller.GoName != null)
                                {
                                    petp.Controller.SetGoNameVisible(isShow);
                                }
                            }
                        }

                        if (player.guardDisplay != null && player.guardDisplay.GoCloth != null)
                        {
                            player.guardDisplay.GoCloth.SetActive(isShow);
                        }

                        if (player.GoMount != null)
                        {
                            player.GoMount.SetActive(isShow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first transfer point of the current map within reach of pos. Reach is 0.7,
        /// or 1.26 when the transfer's SysTransPosVo has type 1. The point is taken at height 0, so
        /// pos.y adds to the distance. Example: pos (1,0,1) and a point at x 1.5, z 1 are 0.5
        /// apart, inside 0.7, so that point is returned.
        /// </summary>
        public MapTransferVo CheckTransformPos(Vector3 pos)
        {
            MapTransferVo[] mapTransferVoList = MapParser.Instance.mapDataVo.transfers;
            if (mapTransferVoList != null && mapTransferVoList.Length > 0)
            {
                foreach (var vo in mapTransferVoList)
                {
                    var positionVo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)vo.id);

                    float distance = 0.7f;

                    if (positionVo != null && positionVo.type == 1)
                    {
                        distance = 1.26f;
                    }

                    if (UnityEngine.Vector3.Distance(pos, new UnityEngine.Vector3(vo.x, 0, vo.z)) <= distance)
                    {
                        return vo;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// 用于查询关系
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public MapTransferVo CheckTransformPos(Vector3 pos, uint mapId)
        {
            // Loads the data of the given map rather than the current one, and measures against
            // each transfer's tx and ty as x and z, with a fixed reach of 2.1.
            MapTransferVo[] mapTransferVoList = MapParser.GetMapDataVo(mapId, 1).transfers;
            if (mapTransferVoList != null && mapTransferVoList.Length > 0)
            {
                foreach (var vo in mapTransferVoList)
                {
                    //这个距离不能太大
                    if (UnityEngine.Vector3.Distance(pos, new UnityEngine.Vector3(vo.tx, 0, vo.ty)) <= 2.1f)
                    {
                        return vo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Counts only entries of _monsterList whose Monster exists and has CurHp above zero;
        /// collection monsters and null entries are skipped.
        /// </summary>
        public int GetLiveMonsterNum()
        {

            int count = 0;
            foreach (var monster in monsterList)
            {
                if (monster != null)
                {
                    if (monster.Monster != null)
                    {
                        if (monster.Monster.CurHp > 0)
                        {
                            count++;
                        }
                    }
                }
            }
            return count;
        }
    }
}
