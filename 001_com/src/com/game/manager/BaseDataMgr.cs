/*
 * Keeps every config table in one dictionary keyed by type name; each table maps a uint key to its
 * row object, and typed lookups are served from it. LoadData fills the dictionary from the table
 * file and replaces whatever was there, so LoadMapData must run afterwards or its MapDataVo table
 * is lost. Key lookups are direct dictionary hits. The Find-based getters instead build a list of
 * the whole table on every call and return the first match in that list's order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.utils.Tile;
using com.game.data;

namespace com.game.manager
{
    /// <summary>
    /// Holds the config tables that SysDataRead.Read parses from the table file, by table name (the Vo
    /// class name), each a dictionary of rows by unikey.
    /// </summary>
    public class BaseDataMgr
    {
        public static BaseDataMgr instance = new BaseDataMgr();

        /// <summary>
        /// Set only by LoadData; LoadMapData leaves it unchanged.
        /// </summary>
        public bool inited;
        private Dictionary<string, Dictionary<uint, object>> tables = new Dictionary<string, Dictionary<uint, object>>();

        /// <summary>Parses the table file's bytes; called once before AppFacde.Init.</summary>
        public void LoadData(byte[] bytes)
        {
            // Replaces the whole dictionary, dropping every earlier table, including MapDataVo.
            tables = SysDataRead.Read(bytes);
            inited = true;
        }

        public void LoadData(string path)
        {
            // Reads the whole file into memory before parsing. If the file is missing or
            // unreadable, File.ReadAllBytes throws and the tables and inited keep their old
            // values.
            LoadData(File.ReadAllBytes(path));
        }

        /// <summary>
        /// Parses the map file (MapRead.Read) and keeps its maps as the "MapDataVo" table by map
        /// id, each with the tile grid of its imageLinkId; called after the table file.
        /// </summary>
        public void LoadMapData(byte[] bytes)
        {
            Dictionary<string, object> read = MapRead.Read(bytes);
            // The casts need MapRead to return "tile" and "map" entries of exactly these types. A
            // missing key or a different type throws before anything is stored.
            Dictionary<uint, byte[,]> tiles = (Dictionary<uint, byte[,]>) read["tile"];
            Dictionary<uint, object> maps = new Dictionary<uint, object>();
            foreach (KeyValuePair<uint, MapDataVo> map in (Dictionary<uint, MapDataVo>) read["map"])
            {
                // On a miss, TryGetValue writes null into tiles, so a map whose imageLinkId has no
                // grid is still kept, with no tiles.
                tiles.TryGetValue(map.Value.imageLinkId, out map.Value.tiles);
                maps[map.Key] = map.Value;
            }
            // Stored under the name that GetDataById<MapDataVo> looks up, overwriting any earlier
            // map table.
            tables[typeof(MapDataVo).Name] = maps;
        }

        /// <summary>A table's rows by unikey, or null while the table is not loaded.</summary>
        public Dictionary<uint, object> GetDicByType(string type)
        {
            Dictionary<uint, object> dic;
            // Returns the live dictionary, not a copy, so a caller that edits it changes the table
            // for every later lookup.
            return tables.TryGetValue(type, out dic) ? dic : null;
        }

        public Dictionary<uint, object> GetDicByType<T>()
        {
            return GetDicByType(typeof(T).Name);
        }

        public object GetDataById(string type, uint id)
        {
            Dictionary<uint, object> dic = GetDicByType(type);
            object vo;
            return dic != null && dic.TryGetValue(id, out vo) ? vo : null;
        }

        public T GetDataByTypeAndId<T>(string type, uint id) where T : class
        {
            // The as cast yields null for a row of another type, so a wrong type parameter looks
            // the same as a missing row.
            return GetDataById(type, id) as T;
        }

        public T GetDataById<T>(uint id) where T : class
        {
            return GetDataByTypeAndId<T>(typeof(T).Name, id);
        }

        public T GetDataById<T>(int id) where T : class
        {
            // A negative id wraps to a large uint key; for example, -1 becomes 4294967295.
            return GetDataById<T>((uint) id);
        }

        public List<object> GetDataListByType(string type)
        {
            Dictionary<uint, object> dic = GetDicByType(type);
            // Always returns a new list, empty when the table is missing, so callers may change
            // it. Its order is the dictionary's enumeration order.
            return dic == null ? new List<object>() : new List<object>(dic.Values);
        }

        public List<T> GetDataListByType<T>(object unused = null)
        {
            // The direct cast throws if any row is not a T, whereas GetDataById returns null in
            // that case. The extra parameter has no effect.
            return GetDataListByType(typeof(T).Name).ConvertAll(vo => (T) vo);
        }

        private T Find<T>(Predicate<T> match)
        {
            // Builds the full list before searching, so every call walks the whole table. With no
            // match it returns default(T), which is null for these row classes.
            return GetDataListByType<T>().Find(match);
        }

        /// <summary>
        /// Each getter below casts its long id to uint and fetches by table key; the cast drops the
        /// high bits, so 4294967297 finds key 1.
        /// </summary>
        public SysMapVo GetMapVo(long id) { return GetDataById<SysMapVo>((uint) id); }
        public SysEquipVo getEquipVo(long id) { return GetDataById<SysEquipVo>((uint) id); }
        public SysItemVo getGoodsVo(long id) { return GetDataById<SysItemVo>((uint) id); }
        public SysSkillBaseVo GetSysSkillBaseVo(long id) { return GetDataById<SysSkillBaseVo>((uint) id); }
        public SysSkillActionVo GetSysSkillActionVo(long id) { return GetDataById<SysSkillActionVo>((uint) id); }
        public SysNpcVo GetNpcVoById(long id) { return GetDataById<SysNpcVo>((uint) id); }
        public SysNpcVo GetNpcVoById(ulong id) { return GetDataById<SysNpcVo>((uint) id); }
        public SysMonsterVo getSysMonsterVo(long id) { return GetDataById<SysMonsterVo>((uint) id); }
        public SysTask GetSysTaskVo(long id) { return GetDataById<SysTask>((uint) id); }
        public SysDungeonTreeVo GetSysDungeonTree(long id) { return GetDataById<SysDungeonTreeVo>((uint) id); }
        public SysPriceVo GetSysPriceVos(long id) { return GetDataById<SysPriceVo>((uint) id); }
        public SysTrumpVo GetSysTrump(long id) { return GetDataById<SysTrumpVo>((uint) id); }
        public SysTrumpAdvance GetSysTrumpAdvance(long id) { return GetDataById<SysTrumpAdvance>((uint) id); }
        public SysDancerAdvanceVo GetSysDancerAdvance(long id) { return GetDataById<SysDancerAdvanceVo>((uint) id); }
        public SysErrorCodeVo GetErrorCodeVo(long id) { return GetDataById<SysErrorCodeVo>((uint) id); }
        public SysMonsterAiVo getMonsterAiVo(long id) { return GetDataById<SysMonsterAiVo>((uint) id); }
        public SysColorVo getColorVo(long id) { return GetDataById<SysColorVo>((uint) id); }
        public SysAdventure GetAdventure(long id) { return GetDataById<SysAdventure>((uint) id); }
        public MapDataVo GetMapDataVo(long id) { return GetDataById<MapDataVo>((uint) id); }
        public Dictionary<uint, object> GetSysOpenFunction() { return GetDicByType<SysFunctionOpen>(); }
        public List<SysThroughVo> GetTowerList() { return GetDataListByType<SysThroughVo>(); }
        public List<SysGuideVo> GetGuideVoList() { return GetDataListByType<SysGuideVo>(); }
        public List<SysDailyGoalVo> GetDailyGoalVoList() { return GetDataListByType<SysDailyGoalVo>(); }

        /// <summary>The medicine row of a medicine type.</summary>
        public SysMedicineVo getMedicineVoList(long type) { return Find<SysMedicineVo>(o => o.type == type); }

        /// <summary>The first level of a buff when no level is given.</summary>
        public SysBuffVo GetSysBuffVo(long id) { return Find<SysBuffVo>(o => o.id == id); }
        /// <summary>
        /// Matching both id and lvl picks one exact row. The one-argument overload takes whichever
        /// row with that id comes first in list order.
        /// </summary>
        public SysBuffVo GetSysBuffVo(long id, long lvl) { return Find<SysBuffVo>(o => o.id == id && o.lvl == lvl); }

        /// <summary>The tower floor played on a map.</summary>
        public SysThroughVo GetTower(long mapId) { return Find<SysThroughVo>(o => o.map_id == mapId); }
        public SysThroughVo GetTowerID(long mapId) { return GetTower(mapId); }

        public SysVipDroitVo GetGrowFreeTime(long vip, long type) { return Find<SysVipDroitVo>(o => o.vip == vip && o.type == type); }
        public SysVipInfoVo GetVIPInfoVo(long vip) { return Find<SysVipInfoVo>(o => o.vip == vip); }

        /// <summary>The lowest VIP level whose privilege of this type has a value, or 0 when none has.</summary>
        public int GetVIPLowestGrade(int type)
        {
            // int.MaxValue means nothing has been found yet. A row counts only if its value is
            // neither empty nor the text "0". For example, rows vip 3 "0", vip 5 "10" and vip 7
            // "20" give 5, and if every row is "0" the result is 0.
            int lowest = int.MaxValue;
            foreach (SysVipDroitVo vo in GetDataListByType<SysVipDroitVo>())
                if (vo.type == type && !string.IsNullOrEmpty(vo.value) && vo.value != "0" && vo.vip < lowest)
                    lowest = vo.vip;
            return lowest == int.MaxValue ? 0 : lowest;
        }

        public SysPurify GetSysPurifyVoByStar(long star) { return Find<SysPurify>(o => o.star == star); }

        public int GetPurifyMaxLv()
        {
            // Starts at 0, so an empty table, or one with only negative stars, gives 0.
            int max = 0;
            foreach (SysPurify vo in GetDataListByType<SysPurify>())
                max = Math.Max(max, vo.star);
            return max;
        }

        public List<SysGiftVo> GetGiftListByID(long id, object unused = null)
        {
            // Unlike the Find-based getters, this returns every row with the id, in list order,
            // and an empty list when none match.
            return GetDataListByType<SysGiftVo>().FindAll(o => o.id == id);
        }

        public SysChouJiangReward GetSysChoujiangVo(int type, int lvl) { return Find<SysChouJiangReward>(o => o.type == type && o.lvl == lvl); }

        /// <summary>The levels of a draw type, lowest first.</summary>
        public uint[] GetSysChoujiangLevel(int type)
        {
            List<uint> levels = new List<uint>();
            foreach (SysChouJiangReward vo in GetDataListByType<SysChouJiangReward>())
                if (vo.type == type)
                    levels.Add((uint) vo.lvl);
            // Sorts ascending and keeps duplicates. A negative lvl wraps in the uint cast and
            // sorts last.
            levels.Sort();
            return levels.ToArray();
        }

        public SysRoleBaseInfoVo GetSysRoleBaseInfo(long job) { return Find<SysRoleBaseInfoVo>(o => o.JobId == job); }
        public SysMagicLoopVo GetSysMagicLoopVo(long loopId, long pointId) { return Find<SysMagicLoopVo>(o => o.id == loopId && o.node == pointId); }
        public SysContractVo GetContractVO(int type, int lvl) { return Find<SysContractVo>(o => o.type == type && o.lvl == lvl); }

        /// <summary>The contract rows by type, each list in table order.</summary>
        public Dictionary<ContractType, List<SysContractVo>> GetContractDic()
        {
            // Groups rows by their raw type cast to ContractType, so a number with no named member
            // still gets its own list.
            Dictionary<ContractType, List<SysContractVo>> dic = new Dictionary<ContractType, List<SysContractVo>>();
            foreach (SysContractVo vo in GetDataListByType<SysContractVo>())
            {
                if (!dic.ContainsKey((ContractType) vo.type))
                    dic[(ContractType) vo.type] = new List<SysContractVo>();
                dic[(ContractType) vo.type].Add(vo);
            }
            return dic;
        }

        public SysDungeonRewardVo GetSysDungeonReward(long mapId) { return Find<SysDungeonRewardVo>(o => o.map_id == mapId); }
        public SysStoresVo GetStoreVo(long type, long lvl) { return Find<SysStoresVo>(o => o.type == type && o.lvl == lvl); }
        public List<SysTitleVo> GetTitleListByType(int type) { return GetDataListByType<SysTitleVo>().FindAll(o => o.type == type); }

        /// <summary>
        /// Item id to the item its formula makes from it: the first id in each item's formula is the
        /// material, the item itself the product.
        /// </summary>
        public Dictionary<uint, uint> getCompositeRelations()
        {
            Dictionary<uint, uint> relations = new Dictionary<uint, uint>();
            foreach (SysItemVo vo in GetDataListByType<SysItemVo>())
            {
                uint material;
                // When two items share the same first formula number, the later one in list order
                // wins, so each material maps to only one product.
                if (FirstNumber(vo.formula, out material))
                    relations[material] = (uint) vo.id;
            }
            return relations;
        }

        /// <summary>The first number of a list string such as "[[10001,2]]".</summary>
        private static bool FirstNumber(string list, out uint number)
        {
            // Brackets and commas act as separators, so "[[10001,2]]" splits into "10001" and "2"
            // and gives 10001. Null or empty text returns false with number 0. A negative first
            // value fails uint.TryParse.
            string[] parts = (list ?? string.Empty).Split(new[] { '[', ']', ',' }, StringSplitOptions.RemoveEmptyEntries);
            number = 0;
            return parts.Length > 0 && uint.TryParse(parts[0], out number);
        }

        /// <summary>The monster ids placed in a map's data (ItemTypeConstant.MONSTER elements), each once when distinct.</summary>
        public uint[] GetMapMonList(long mapId, bool distinct)
        {
            List<uint> ids = new List<uint>();
            SysMapVo map = GetMapVo(mapId);
            uint resource;
            // An empty array results when there is no map row, when resource has no leading
            // number, or when no map data has that key.
            MapDataVo data = map != null && FirstNumber(map.resource, out resource) ? GetMapDataVo(resource) : null;
            if (data != null)
                foreach (MapElementVo vo in data.elements)
                    if (vo.itemType == ItemTypeConstant.MONSTER && !(distinct && ids.Contains((uint) vo.id)))
                        ids.Add((uint) vo.id);
            return ids.ToArray();
        }
    }
}
