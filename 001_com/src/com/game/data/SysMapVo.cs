/*
 * One row of the map table. BaseDataMgr.GetMapVo fetches it by table key after narrowing a long id
 * to uint. The nested enums give names to some type and subtype numbers.
 */
namespace com.game.data
{
    public class SysMapVo
    {
        /// <summary>Map types and sub-types the code names; the values are those of this project's tables.</summary>
        public enum EType { Instance = 2 }
        public enum ESubType { DailyDungeon = 5, ExpCopy = 6 }

        public uint unikey;
        public int id;
        /// <summary>
        /// GetMapMonList reads the first number in this string as the key of the MapDataVo whose
        /// elements list the map's monsters. A string whose first part is not a number leaves the
        /// map with no monsters.
        /// </summary>
        public string resource;
        public string name;
        public string desc;
        public int fight_capacity;
        public int formula;
        public int elements_formula;
        public int monster_ai;
        public string bgMusic;
        public string bg_sound_effect;
        public int zoom;
        public string npcList;
        public string trapList;
        /// <summary>
        /// Stored as plain ints, so EType and ESubType values must be cast before comparing, and a
        /// number with no enum member is still kept.
        /// </summary>
        public int type;
        public int subtype;
        public uint mirror_mapid;
        public int durability;
        public int lvl;
        public string pre_mapid;
        public int pre_taskid;
        public int team_num_min;
        public int group;
        public bool need_synchronization;
        public bool skill_limited;
        public bool adapt;
        public string ai;
        public int withhold_vigour;
        public int vigour;
        public int enter_count;
        public string open_condition;
        public int duration;
        public int through_con;
        public string through_data;
        public string through_desc;
        public string evaluation;
        public string enter_condition;
        public int icon_id;
        public string scene_pos;
        public int can_revive;
        public uint[] revive_cost;
        public int revive;
        public int pet_revive;
        public uint[][] embrave;
        public string trans_pos;
        public string world_trans_pos;
        public string monster_words;
        public bool with_trump;
        public bool with_dancer;
        public string add_hp;
        public bool can_ride;
        public bool talk_button;
        public uint[] transfer;
        public uint[] money;
        public string memo;
        public uint[] choice_pk;
        public uint is_blood;
        public uint is_full;
        public uint is_display;
        public uint min_map;
        public uint[] map_scale;
        public uint model_ratio;
        public uint chapter_target;
    }
}
