/*
 * Decodes one binary configuration blob into a lookup of named tables, each mapping a record key
 * to a filled-in value object. Read walks the bytes strictly in sequence. For each section it
 * reads a table name, then a ushort record count, then that many records. Each record's fields
 * come one after another through proto_util scalar readers and DataRead_Ex list readers, and the
 * first field is always the uint unikey that becomes the record's key. The stream has no markers
 * between fields or records, so the fixed section order and the read order inside each block must
 * match the writer exactly.
 */
using System.Collections.Generic;
using System.IO;
using Proto;
using XLua;
namespace com.game.data
{
    public partial class SysDataRead
    {
        /// <summary>
        /// Marks the method for XLua hotfix injection, so a Lua patch can replace its body at run
        /// time; a replacement has to return the same name-to-table dictionary shape.
        /// </summary>
        [XLua.Hotfix]
        public static Dictionary<string, Dictionary<uint, object>> Read(byte[] data)
        {
			// Copies the bytes into a growable stream that owns its own buffer, so parsing works
			// on a snapshot and later writes to the caller's array do not change what is read.
			var ms = new MemoryStream();
			// Write leaves Position at the end of the copied bytes, which is why the next step is
			// needed.
			ms.Write(data, 0, data.Length);
			// Rewinding is required: without it the first readString would start after the last
			// byte instead of at the first section header.
			ms.Position = 0;
			// Outer result, filled with one entry per section in stream order.
			Dictionary<string, Dictionary<uint, object>> resultMap = new Dictionary<string, Dictionary<uint, object>>();
			// cname, list and count are shared scratch variables. Every section overwrites all
			// three before using them, so no value carries over from one table to the next.
			string cname = null;
			Dictionary<uint, object> list = null;
			// A ushort count caps each table at 65535 records. Because the loop index is an int, i
			// < count cannot overflow.
			ushort count = 0;
            //1
			cname = proto_util.readString (ms);
			// A fresh dictionary is created per section; reusing the previous one would merge two
			// tables and register the merged object under both names.
			list = new Dictionary<uint, object> ();
			// The table is registered before its records are read. Because resultMap holds a
			// reference, records added later still show up. A name already present makes Add throw
			// ArgumentException and aborts the whole read.
			resultMap.Add (cname, list);
			// Record count for this table. A count of 0 skips the loop, but the empty table stays
			// in resultMap under its name.
			count = proto_util.readUShort (ms);
			// Exactly count records follow back to back with no per-record length, so one field
			// read with the wrong reader shifts every later field, record and section.
			for(int i = 0; i < count ; i++){
				// Layouts in these comments name each field by the reader that consumes it: uint
				// for readUInt, int for readInt, byte for readUByte, plus the DataRead_Ex list
				// helper used. Here, after unikey: uint id, string name, uint color, a
				// readLoopUInt cost list, seven uints from fame to hurt, and a readLoopUInt
				// born_pos list.
				ConvoyVo sysVo = new ConvoyVo();
				// unikey is read first in every record and is the only value used as the
				// dictionary key; id, where present, is stored as plain data.
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.color = proto_util.readUInt(ms);
				sysVo.cost = DataRead_Ex.readLoopUInt(ms);
				sysVo.fame = proto_util.readUInt(ms);
				sysVo.gold = proto_util.readUInt(ms);
				sysVo.model = proto_util.readUInt(ms);
				sysVo.print = proto_util.readUInt(ms);
				sysVo.model_radio = proto_util.readUInt(ms);
				sysVo.hp = proto_util.readUInt(ms);
				sysVo.hurt = proto_util.readUInt(ms);
				sysVo.born_pos = DataRead_Ex.readLoopUInt(ms);

                // Records are keyed by unikey. For example, with count 3 and keys 10, 11, 10, the
                // third Add throws ArgumentException and Read returns nothing.
                list.Add(sysVo.unikey , sysVo);
            }
            //2
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint lvl and achievement, string title_name, and a signed color
				// read with readInt, while section 1 reads color with readUInt. Then uint res_id
				// and an att list through readLoopUInt2. Each field's reader must match the
				// writer's type for that column.
				SysAchievementTitleVo sysVo = new SysAchievementTitleVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readUInt(ms);
				sysVo.achievement = proto_util.readUInt(ms);
				sysVo.title_name = proto_util.readString(ms);
				sysVo.color = proto_util.readInt(ms);
				sysVo.res_id = proto_util.readUInt(ms);
				sysVo.att = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //3
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Short layout: int type, string name and uint icon after unikey. type is signed
				// here, while several other tables read their type with readUInt.
				SysAchievementTypeVo sysVo = new SysAchievementTypeVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //4
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id, string name, four ints type, subtype, level and condition,
				// a readLoopUInt attr list, int reward and string dec. The only list sits between
				// the scalar condition and reward, so its helper decides where reward starts.
				SysAchievementVo sysVo = new SysAchievementVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.subtype = proto_util.readInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.condition = proto_util.readInt(ms);
				sysVo.attr = DataRead_Ex.readLoopUInt(ms);
				sysVo.reward = proto_util.readInt(ms);
				sysVo.dec = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //5
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints map_id, gold_reward and expedition, a string extra_reward,
				// and int level last. The string sits between two ints, so its length decides
				// where level starts.
				SysAdventure sysVo = new SysAdventure();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.map_id = proto_util.readInt(ms);
				sysVo.gold_reward = proto_util.readInt(ms);
				sysVo.expedition = proto_util.readInt(ms);
				sysVo.extra_reward = proto_util.readString(ms);
				sysVo.level = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //6
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint lvl and int exp, then two signed lists: function through
				// readLoopInt and function_all through readLoopInt2. They end the record, so the
				// next record's unikey begins right after the second list.
				SysAdventureBuildVo sysVo = new SysAdventureBuildVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readUInt(ms);
				sysVo.exp = proto_util.readInt(ms);
				sysVo.function = DataRead_Ex.readLoopInt(ms);
				sysVo.function_all = DataRead_Ex.readLoopInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //7
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string name, uint icon, a byte qlty through readUByte,
				// ints request, type and time, a readLoopInt2 reward list, and int exp.
				SysAdventureElfVo sysVo = new SysAdventureElfVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.qlty = proto_util.readUByte(ms);
				sysVo.request = proto_util.readInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.time = proto_util.readInt(ms);
				sysVo.reward = DataRead_Ex.readLoopInt2(ms);
				sysVo.exp = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //8
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, then request as a readLoopInt list and reward as a
				// readLoopInt2 list. Both are variable length, so they alone decide how far each
				// record extends.
				SysAdventureRobVo sysVo = new SysAdventureRobVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.request = DataRead_Ex.readLoopInt(ms);
				sysVo.reward = DataRead_Ex.readLoopInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //9
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string name and uint price, with no list fields, so each
				// record is two uints, a string and a uint.
				SysAttrPrice sysVo = new SysAttrPrice();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.price = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //10
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, two readLoopInt lists pos and angle, and int size. Both
				// lists come before the scalar, so size is read only after both helpers finish.
				SysBackyardElfVo sysVo = new SysBackyardElfVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.pos = DataRead_Ex.readLoopInt(ms);
				sysVo.angle = DataRead_Ex.readLoopInt(ms);
				sysVo.size = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //11
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and type, a readLoopUInt2 guild list, string name, uints
				// icon, color and fragment, a readLoopUInt number list, and a readLoopUInt3 att
				// list.
				SysBossCard sysVo = new SysBossCard();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.guild = DataRead_Ex.readLoopUInt2(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.color = proto_util.readUInt(ms);
				sysVo.fragment = proto_util.readUInt(ms);
				sysVo.number = DataRead_Ex.readLoopUInt(ms);
				sysVo.att = DataRead_Ex.readLoopUInt3(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //12
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, then icon read as a string rather than a number, string
				// name, and a readLoopUInt boss_card list. Code that treats icon as numeric
				// elsewhere cannot use this field as-is.
				SysBossCardTypeVo sysVo = new SysBossCardTypeVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.icon = proto_util.readString(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.boss_card = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //13
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, strings name and use, a readLoopUInt2 effect list, two
				// readLoopUInt lists honor and diam, and uint icon last.
				SysBraveDuelItemVo sysVo = new SysBraveDuelItemVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.use = proto_util.readString(ms);
				sysVo.effect = DataRead_Ex.readLoopUInt2(ms);
				sysVo.honor = DataRead_Ex.readLoopUInt(ms);
				sysVo.diam = DataRead_Ex.readLoopUInt(ms);
				sysVo.icon = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //14
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints section, figure and rank_id, a readLoopUInt rank list, a
				// readLoopUInt2 reward list, and uint title.
				SysBraveDuelRankVo sysVo = new SysBraveDuelRankVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.section = proto_util.readUInt(ms);
				sysVo.figure = proto_util.readUInt(ms);
				sysVo.rank_id = proto_util.readUInt(ms);
				sysVo.rank = DataRead_Ex.readLoopUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.title = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //15
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: an id and name pair for the buff attribute, then another for the
				// resist attribute, each a uint followed by a string, and a readLoopUInt buff
				// list.
				SysBuffAttrVo sysVo = new SysBuffAttrVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.buff_attr_id = proto_util.readUInt(ms);
				sysVo.buff_attr_name = proto_util.readString(ms);
				sysVo.resist_attr_id = proto_util.readUInt(ms);
				sysVo.resist_attr_name = proto_util.readString(ms);
				sysVo.buff = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //16
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Buff records after unikey: int id, strings name and desc, int lvl, bool
				// is_debuff, int type, a readLoopInt valueArray, int last_type, then last_val read
				// with readUInt between signed neighbours. After that come ints last_val_pet and
				// last_interval, bool dead_remove, int res, bool show, ints effect and
				// eff_position, bool can_turn, ints target and state_perform, and uint is_display.
				SysBuffVo sysVo = new SysBuffVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.is_debuff = proto_util.readBool(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.valueArray = DataRead_Ex.readLoopInt(ms);
				sysVo.last_type = proto_util.readInt(ms);
				sysVo.last_val = proto_util.readUInt(ms);
				sysVo.last_val_pet = proto_util.readInt(ms);
				sysVo.last_interval = proto_util.readInt(ms);
				sysVo.dead_remove = proto_util.readBool(ms);
				sysVo.res = proto_util.readInt(ms);
				sysVo.show = proto_util.readBool(ms);
				sysVo.effect = proto_util.readInt(ms);
				sysVo.eff_position = proto_util.readInt(ms);
				sysVo.can_turn = proto_util.readBool(ms);
				sysVo.target = proto_util.readInt(ms);
				sysVo.state_perform = proto_util.readInt(ms);
				sysVo.is_display = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //17
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id and a readLoopInt2 goods_reward list, so the signed pair
				// helper alone decides each record's length beyond the two scalars.
				SysChallengeGodVo sysVo = new SysChallengeGodVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.goods_reward = DataRead_Ex.readLoopInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //18
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and chapter, string name, uints icon and task_id, string
				// condition_desc, and a readLoopUInt att list.
				SysChapterGatherVo sysVo = new SysChapterGatherVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.chapter = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.task_id = proto_util.readUInt(ms);
				sysVo.condition_desc = proto_util.readString(ms);
				sysVo.att = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //19
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and chapter, then the reader switches to signed ints for
				// condition. string name, int reward and int go follow; go is the last field.
				SysChapterReward sysVo = new SysChapterReward();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.chapter = proto_util.readUInt(ms);
				sysVo.condition = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.reward = proto_util.readInt(ms);
				sysVo.go = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //20
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string name, uints type, elf and task_finish, three
				// strings condition_desc, title_desc and talk, and a signed int skillicon.
				SysChapterVo sysVo = new SysChapterVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.elf = proto_util.readUInt(ms);
				sysVo.task_finish = proto_util.readUInt(ms);
				sysVo.condition_desc = proto_util.readString(ms);
				sysVo.title_desc = proto_util.readString(ms);
				sysVo.talk = proto_util.readString(ms);
				sysVo.skillicon = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //21
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints type, lvl and item, string special, uint model_type, a
				// readLoopUInt model list, int model_ratio, a readLoopInt show_angle list, int
				// model_hight and a readLoopUInt2 show_reward list.
				SysChouJiangReward sysVo = new SysChouJiangReward();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.item = proto_util.readInt(ms);
				sysVo.special = proto_util.readString(ms);
				sysVo.model_type = proto_util.readUInt(ms);
				sysVo.model = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_ratio = proto_util.readInt(ms);
				sysVo.show_angle = DataRead_Ex.readLoopInt(ms);
				sysVo.model_hight = proto_util.readInt(ms);
				sysVo.show_reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //22
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, lvl as a single byte through readUByte, string name, and
				// a readLoopUInt sub list.
				SysCityVo sysVo = new SysCityVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readUByte(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.sub = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //23
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints type and type_icon, then string type_desc, with no lists.
				SysCombineTypeVo sysVo = new SysCombineTypeVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.type_icon = proto_util.readUInt(ms);
				sysVo.type_desc = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //24
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id, type and job, a readLoopUInt target list, uint
				// target_quality, string target_name, a readLoopUInt2 formula list, a readLoopUInt
				// cost list, and uint chance last.
				SysCombineVo sysVo = new SysCombineVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.job = proto_util.readUInt(ms);
				sysVo.target = DataRead_Ex.readLoopUInt(ms);
				sysVo.target_quality = proto_util.readUInt(ms);
				sysVo.target_name = proto_util.readString(ms);
				sysVo.formula = DataRead_Ex.readLoopUInt2(ms);
				sysVo.cost = DataRead_Ex.readLoopUInt(ms);
				sysVo.chance = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //25
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints type and lvl, two readLoopUInt lists att and goods, then
				// uints number, diam and vip_lvl.
				SysContractVo sysVo = new SysContractVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readUInt(ms);
				sysVo.att = DataRead_Ex.readLoopUInt(ms);
				sysVo.goods = DataRead_Ex.readLoopUInt(ms);
				sysVo.number = proto_util.readUInt(ms);
				sysVo.diam = proto_util.readUInt(ms);
				sysVo.vip_lvl = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //26
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: four uints id, type, num and task_num, then a readLoopUInt task_id
				// list.
				SysCornucopia sysVo = new SysCornucopia();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.num = proto_util.readUInt(ms);
				sysVo.task_num = proto_util.readUInt(ms);
				sysVo.task_id = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //27
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and type, string name, uints need and add.
				SysCornucopiaTask sysVo = new SysCornucopiaTask();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.need = proto_util.readUInt(ms);
				sysVo.add = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //28
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Apart from unikey, the record holds only two readLoopUInt lists, map_id and
				// need_lvl, so its size comes entirely from those helpers.
				SysDailyActivityDungeonVo sysVo = new SysDailyActivityDungeonVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.map_id = DataRead_Ex.readLoopUInt(ms);
				sysVo.need_lvl = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //29
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Daily activity records after unikey: ints id and order, string name, int type, a
				// readLoopUInt tab list, string times, ints limit, each, max and icon, and color
				// as a readUByte byte.
				SysDailyActivityVo sysVo = new SysDailyActivityVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.order = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.tab = DataRead_Ex.readLoopUInt(ms);
				sysVo.times = proto_util.readString(ms);
				sysVo.limit = proto_util.readInt(ms);
				sysVo.each = proto_util.readInt(ms);
				sysVo.max = proto_util.readInt(ms);
				sysVo.icon = proto_util.readInt(ms);
				// Then five strings rewards, rewards_bind, info, mode and des, uint ranks, a
				// readLoopUInt map list, uint is_limit, bools is_match and is_inter, uint level,
				// and a readLoopUInt max_reward list that closes the record.
				sysVo.color = proto_util.readUByte(ms);
				sysVo.rewards = proto_util.readString(ms);
				sysVo.rewards_bind = proto_util.readString(ms);
				sysVo.info = proto_util.readString(ms);
				sysVo.mode = proto_util.readString(ms);
				sysVo.des = proto_util.readString(ms);
				sysVo.ranks = proto_util.readUInt(ms);
				sysVo.map = DataRead_Ex.readLoopUInt(ms);
				sysVo.is_limit = proto_util.readUInt(ms);
				sysVo.is_match = proto_util.readBool(ms);
				sysVo.is_inter = proto_util.readBool(ms);
				sysVo.level = proto_util.readUInt(ms);
				sysVo.max_reward = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //30
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id, string name, icon as a readLoopInt list rather than a
				// scalar, strings desc and item_reward, ints need_times and need_lvl, strings
				// start_time and end_time, and ints res_id and direction.
				SysDailyGoalVo sysVo = new SysDailyGoalVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = DataRead_Ex.readLoopInt(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.item_reward = proto_util.readString(ms);
				sysVo.need_times = proto_util.readInt(ms);
				sysVo.need_lvl = proto_util.readInt(ms);
				sysVo.start_time = proto_util.readString(ms);
				sysVo.end_time = proto_util.readString(ms);
				sysVo.res_id = proto_util.readInt(ms);
				sysVo.direction = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //31
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// This record has no id: unikey is followed by string name, a byte loop_type, uint
				// number, string desc, bool finish, int order and a byte type.
				SysDailyTaskVo sysVo = new SysDailyTaskVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.loop_type = proto_util.readUByte(ms);
				sysVo.number = proto_util.readUInt(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.finish = proto_util.readBool(ms);
				sysVo.order = proto_util.readInt(ms);
				sysVo.type = proto_util.readUByte(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //32
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int level, string name, byte color, readLoopUInt3 att, readLoopInt
				// goods, ints dancer, dancer_res and head_pic, readLoopUInt normal_skill, uints
				// talent_skill and speed, bool clear, and readLoopInt bless_value. Then uint
				// level_2, readLoopInt aptitude_max and grow_max, readLoopInt2 rewards, and uints
				// show_angle and model_radio. Section 189 reads the same sequence of readers.
				SysDancerAdvanceVo sysVo = new SysDancerAdvanceVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.color = proto_util.readUByte(ms);
				sysVo.att = DataRead_Ex.readLoopUInt3(ms);
				sysVo.goods = DataRead_Ex.readLoopInt(ms);
				sysVo.dancer = proto_util.readInt(ms);
				sysVo.dancer_res = proto_util.readInt(ms);
				sysVo.head_pic = proto_util.readInt(ms);
				sysVo.normal_skill = DataRead_Ex.readLoopUInt(ms);
				sysVo.talent_skill = proto_util.readUInt(ms);
				sysVo.speed = proto_util.readUInt(ms);
				sysVo.clear = proto_util.readBool(ms);
				sysVo.bless_value = DataRead_Ex.readLoopInt(ms);
				sysVo.level_2 = proto_util.readUInt(ms);
				sysVo.aptitude_max = DataRead_Ex.readLoopInt(ms);
				sysVo.grow_max = DataRead_Ex.readLoopInt(ms);
				sysVo.rewards = DataRead_Ex.readLoopInt2(ms);
				sysVo.show_angle = proto_util.readUInt(ms);
				sysVo.model_radio = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //33
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints type and lvl, then a readLoopUInt show list.
				SysDigger sysVo = new SysDigger();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readUInt(ms);
				sysVo.show = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //34
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, ints position, rebirth and equip_type, then three
				// readLoopInt lists attr, cost and rebirth_cost that end the record.
				SysDragonVeinVo sysVo = new SysDragonVeinVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.position = proto_util.readInt(ms);
				sysVo.rebirth = proto_util.readInt(ms);
				sysVo.equip_type = proto_util.readInt(ms);
				sysVo.attr = DataRead_Ex.readLoopInt(ms);
				sysVo.cost = DataRead_Ex.readLoopInt(ms);
				sysVo.rebirth_cost = DataRead_Ex.readLoopInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //35
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints map, monster and type, and a readLoopInt2 show_reward list.
				SysDungeonBoss sysVo = new SysDungeonBoss();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.map = proto_util.readInt(ms);
				sysVo.monster = proto_util.readInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.show_reward = DataRead_Ex.readLoopInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //36
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int map_id and a string stored in the VO's own list member. That
				// member is not the local list dictionary this loop fills.
				SysDungeonMon sysVo = new SysDungeonMon();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.map_id = proto_util.readInt(ms);
				sysVo.list = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //37
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints map_id, role_exp, trump_exp and gold_reward, string
				// first_goods, a readLoopUInt3 reward_show list, ints first_soul and is_draw,
				// three readLoopUInt3 lists goods_reward1 to goods_reward3, and strings show,
				// mon_info and ext_goods.
				SysDungeonRewardVo sysVo = new SysDungeonRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.map_id = proto_util.readInt(ms);
				sysVo.role_exp = proto_util.readInt(ms);
				sysVo.trump_exp = proto_util.readInt(ms);
				sysVo.gold_reward = proto_util.readInt(ms);
				sysVo.first_goods = proto_util.readString(ms);
				sysVo.reward_show = DataRead_Ex.readLoopUInt3(ms);
				sysVo.first_soul = proto_util.readInt(ms);
				sysVo.is_draw = proto_util.readInt(ms);
				sysVo.goods_reward1 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.goods_reward2 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.goods_reward3 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.show = proto_util.readString(ms);
				sysVo.mon_info = proto_util.readString(ms);
				sysVo.ext_goods = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //38
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id, type and parentId, six strings list, name, icon, anim,
				// remark and allstars, and uint lvl last. Here too list is a VO field, not the
				// local dictionary.
				SysDungeonTreeVo sysVo = new SysDungeonTreeVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.parentId = proto_util.readInt(ms);
				sysVo.list = proto_util.readString(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = proto_util.readString(ms);
				sysVo.anim = proto_util.readString(ms);
				sysVo.remark = proto_util.readString(ms);
				sysVo.allstars = proto_util.readString(ms);
				sysVo.lvl = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //39
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// The smallest record shape: unikey followed by a single int exp.
				SysElfExpVo sysVo = new SysElfExpVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.exp = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //40
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: a readLoopInt elf_team list, then uint type. Because the list
				// comes first, type's position depends on that helper.
				SysElfSkillVo sysVo = new SysElfSkillVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.elf_team = DataRead_Ex.readLoopInt(ms);
				sysVo.type = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //41
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Elf records after unikey: uint id, string name, byte qlty, uints initial, max
				// and type, ints model, print, pic, compound_soul and soul_id, a readLoopUInt2 att
				// list, a readLoopUInt3 star list, ints model_show and height_show, a
				// readLoopUInt2 add_star list, int effect, string bone_path, and ints skill and
				// item_id.
				SysElfVo sysVo = new SysElfVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.qlty = proto_util.readUByte(ms);
				sysVo.initial = proto_util.readUInt(ms);
				sysVo.max = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.model = proto_util.readInt(ms);
				sysVo.print = proto_util.readInt(ms);
				sysVo.pic = proto_util.readInt(ms);
				sysVo.compound_soul = proto_util.readInt(ms);
				sysVo.soul_id = proto_util.readInt(ms);
				sysVo.att = DataRead_Ex.readLoopUInt2(ms);
				sysVo.star = DataRead_Ex.readLoopUInt3(ms);
				sysVo.model_show = proto_util.readInt(ms);
				sysVo.height_show = proto_util.readInt(ms);
				sysVo.add_star = DataRead_Ex.readLoopUInt2(ms);
				sysVo.effect = proto_util.readInt(ms);
				sysVo.bone_path = proto_util.readString(ms);
				sysVo.skill = proto_util.readInt(ms);
				sysVo.item_id = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //42
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Equipment records after unikey: int id, string name, ints icon, right_icon and
				// down_icon, string desc, ints type, subtype and shield_ratio, bools can_sell and
				// sell_prompt, int price, bools can_drop and destruct_prompt, string use_tips, and
				// ints max_stack, job, lvl and pos.
				SysEquipVo sysVo = new SysEquipVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = proto_util.readInt(ms);
				sysVo.right_icon = proto_util.readInt(ms);
				sysVo.down_icon = proto_util.readInt(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.subtype = proto_util.readInt(ms);
				sysVo.shield_ratio = proto_util.readInt(ms);
				sysVo.can_sell = proto_util.readBool(ms);
				sysVo.sell_prompt = proto_util.readBool(ms);
				sysVo.price = proto_util.readInt(ms);
				sysVo.can_drop = proto_util.readBool(ms);
				sysVo.destruct_prompt = proto_util.readBool(ms);
				sysVo.use_tips = proto_util.readString(ms);
				sysVo.max_stack = proto_util.readInt(ms);
				sysVo.job = proto_util.readInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.pos = proto_util.readInt(ms);
				// Between pos and the stat block: a readLoopInt gem_type list, ints grade and
				// star, strings refine_att and appraise, ints equip_skill and max_stren, and an
				// unsigned readLoopUInt stren_type list.
				sysVo.gem_type = DataRead_Ex.readLoopInt(ms);
				sysVo.grade = proto_util.readInt(ms);
				sysVo.star = proto_util.readInt(ms);
				sysVo.refine_att = proto_util.readString(ms);
				sysVo.appraise = proto_util.readString(ms);
				sysVo.equip_skill = proto_util.readInt(ms);
				sysVo.max_stren = proto_util.readInt(ms);
				sysVo.stren_type = DataRead_Ex.readLoopUInt(ms);
				// Seven stat fields switch to readUInt in a fixed order: hp, att_p_min, att_p_max,
				// att_m_min, att_m_max, def_p, def_m. The fields around them use readInt.
				sysVo.hp = proto_util.readUInt(ms);
				sysVo.att_p_min = proto_util.readUInt(ms);
				sysVo.att_p_max = proto_util.readUInt(ms);
				sysVo.att_m_min = proto_util.readUInt(ms);
				sysVo.att_m_max = proto_util.readUInt(ms);
				sysVo.def_p = proto_util.readUInt(ms);
				sysVo.def_m = proto_util.readUInt(ms);
				// Tail: int durability, readLoopUInt2 extra_attr, ints goods_price, resource_id
				// and print, string skin_effect, ints sex, suit_id and ava_book, string display,
				// bool can_market, int color, readLoopInt2 spend, int target, string source, int
				// sort, readLoopUInt2 destroy, readLoopInt auction_type, and uint min_price.
				sysVo.durability = proto_util.readInt(ms);
				sysVo.extra_attr = DataRead_Ex.readLoopUInt2(ms);
				sysVo.goods_price = proto_util.readInt(ms);
				sysVo.resource_id = proto_util.readInt(ms);
				sysVo.print = proto_util.readInt(ms);
				sysVo.skin_effect = proto_util.readString(ms);
				sysVo.sex = proto_util.readInt(ms);
				sysVo.suit_id = proto_util.readInt(ms);
				sysVo.ava_book = proto_util.readInt(ms);
				sysVo.display = proto_util.readString(ms);
				sysVo.can_market = proto_util.readBool(ms);
				sysVo.color = proto_util.readInt(ms);
				sysVo.spend = DataRead_Ex.readLoopInt2(ms);
				sysVo.target = proto_util.readInt(ms);
				sysVo.source = proto_util.readString(ms);
				sysVo.sort = proto_util.readInt(ms);
				sysVo.destroy = DataRead_Ex.readLoopUInt2(ms);
				sysVo.auction_type = DataRead_Ex.readLoopInt(ms);
				sysVo.min_price = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //43
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id and string desc, with nothing else.
				SysErrorCodeVo sysVo = new SysErrorCodeVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.desc = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //44
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint type, string name and uint icon. These are the same three
				// readers as section 3, except type is unsigned here.
				SysExchangeCrystalTypeVo sysVo = new SysExchangeCrystalTypeVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //45
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints lvl and fame, string title_name, uint res_id, a
				// readLoopUInt2 att list, and two signed ints star and star_height. The first five
				// readers match section 2 except for section 2's signed color.
				SysfameVo sysVo = new SysfameVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readUInt(ms);
				sysVo.fame = proto_util.readUInt(ms);
				sysVo.title_name = proto_util.readString(ms);
				sysVo.res_id = proto_util.readUInt(ms);
				sysVo.att = DataRead_Ex.readLoopUInt2(ms);
				sysVo.star = proto_util.readInt(ms);
				sysVo.star_height = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //46
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id, model, res and route, string name, uint icon, byte
				// color, readLoopUInt3 att, uint skill, readLoopInt2 passive_skill, string
				// add_desc, and uints speed, model_radio, show_angle and condition. Then string
				// condition_desc, readLoopUInt price, readLoopInt goods, bool clear, readLoopInt
				// bless_value, uint level_2, readLoopInt2 rewards and int show_effect.
				SysFightAwakeVo sysVo = new SysFightAwakeVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.model = proto_util.readUInt(ms);
				sysVo.res = proto_util.readUInt(ms);
				sysVo.route = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.color = proto_util.readUByte(ms);
				sysVo.att = DataRead_Ex.readLoopUInt3(ms);
				sysVo.skill = proto_util.readUInt(ms);
				sysVo.passive_skill = DataRead_Ex.readLoopInt2(ms);
				sysVo.add_desc = proto_util.readString(ms);
				sysVo.speed = proto_util.readUInt(ms);
				sysVo.model_radio = proto_util.readUInt(ms);
				sysVo.show_angle = proto_util.readUInt(ms);
				sysVo.condition = proto_util.readUInt(ms);
				sysVo.condition_desc = proto_util.readString(ms);
				sysVo.price = DataRead_Ex.readLoopUInt(ms);
				sysVo.goods = DataRead_Ex.readLoopInt(ms);
				sysVo.clear = proto_util.readBool(ms);
				sysVo.bless_value = DataRead_Ex.readLoopInt(ms);
				sysVo.level_2 = proto_util.readUInt(ms);
				sysVo.rewards = DataRead_Ex.readLoopInt2(ms);
				sysVo.show_effect = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //47
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: three ints diam_reward, gold_reward and arena_reward, then a
				// string goods_reward.
				SysFightReward sysVo = new SysFightReward();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.diam_reward = proto_util.readInt(ms);
				sysVo.gold_reward = proto_util.readInt(ms);
				sysVo.arena_reward = proto_util.readInt(ms);
				sysVo.goods_reward = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //48
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string name, a readLoopUInt2 reward list, and four uints
				// cost_diam_bind, cost_diam, lvl and times.
				SysFindBackVo sysVo = new SysFindBackVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.cost_diam_bind = proto_util.readUInt(ms);
				sysVo.cost_diam = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readUInt(ms);
				sysVo.times = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //49
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints flower_id, cost and give, and a signed int receive last.
				SysFlower sysVo = new SysFlower();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.flower_id = proto_util.readUInt(ms);
				sysVo.cost = proto_util.readUInt(ms);
				sysVo.give = proto_util.readUInt(ms);
				sysVo.receive = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //50
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id, strings att and att_sum, and int charm. Section 89 starts
				// with the same readers and adds intimate and relationship.
				SysFlowerTargetVo sysVo = new SysFlowerTargetVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.att = proto_util.readString(ms);
				sysVo.att_sum = proto_util.readString(ms);
				sysVo.charm = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //51
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id and level, string desc, and int hid.
				SysFunctionOpen sysVo = new SysFunctionOpen();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.hid = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //52
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, int lvl, uints condition and type, readLoopUInt reward,
				// strings title, explain and show_id, byte show_type, readLoopUInt model_ratio,
				// readLoopInt2 show_angle, and readLoopInt lists tips_id and model_height. The
				// record ends on four consecutive list helpers.
				SysFunctionTrailerVo sysVo = new SysFunctionTrailerVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.condition = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt(ms);
				sysVo.title = proto_util.readString(ms);
				sysVo.explain = proto_util.readString(ms);
				sysVo.show_id = proto_util.readString(ms);
				sysVo.show_type = proto_util.readUByte(ms);
				sysVo.model_ratio = DataRead_Ex.readLoopUInt(ms);
				sysVo.show_angle = DataRead_Ex.readLoopInt2(ms);
				sysVo.tips_id = DataRead_Ex.readLoopInt(ms);
				sysVo.model_height = DataRead_Ex.readLoopInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //53
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints type and value, a readLoopUInt reward list, and a
				// readLoopUInt2 look list.
				SysGemRewardVo sysVo = new SysGemRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.value = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt(ms);
				sysVo.look = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //54
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints lvl and attr, with no variable-length fields.
				SysGemTarget sysVo = new SysGemTarget();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readUInt(ms);
				sysVo.attr = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //55
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id and type, readLoopUInt3 goods, uint mode_type,
				// readLoopUInt model, words through readLoopString2, uint model_ratio,
				// readLoopUInt show_angle, int model_hight, string words_outside and uint
				// power_num. This table is where readLoopString2 appears.
				SysGiftVo sysVo = new SysGiftVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.goods = DataRead_Ex.readLoopUInt3(ms);
				sysVo.mode_type = proto_util.readUInt(ms);
				sysVo.model = DataRead_Ex.readLoopUInt(ms);
				sysVo.words = DataRead_Ex.readLoopString2(ms);
				sysVo.model_ratio = proto_util.readUInt(ms);
				sysVo.show_angle = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_hight = proto_util.readInt(ms);
				sysVo.words_outside = proto_util.readString(ms);
				sysVo.power_num = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //56
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string name, uints star, model and liveness, and two
				// readLoopUInt2 lists attr and bonus.
				SysGodStoneVo sysVo = new SysGodStoneVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.star = proto_util.readUInt(ms);
				sysVo.model = proto_util.readUInt(ms);
				sysVo.liveness = proto_util.readUInt(ms);
				sysVo.attr = DataRead_Ex.readLoopUInt2(ms);
				sysVo.bonus = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //57
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int level, string name, byte color, readLoopInt2 att, readLoopInt
				// goods, ints model, print and height, bool clear, and bless_value as a single
				// int. Sections 32 and 46 read bless_value as a readLoopInt list. Then readLoopInt
				// lists skill, aptitude_max and grow_max, and readLoopInt2 rewards.
				SysGuardAdvance sysVo = new SysGuardAdvance();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.color = proto_util.readUByte(ms);
				sysVo.att = DataRead_Ex.readLoopInt2(ms);
				sysVo.goods = DataRead_Ex.readLoopInt(ms);
				sysVo.model = proto_util.readInt(ms);
				sysVo.print = proto_util.readInt(ms);
				sysVo.height = proto_util.readInt(ms);
				sysVo.clear = proto_util.readBool(ms);
				sysVo.bless_value = proto_util.readInt(ms);
				sysVo.skill = DataRead_Ex.readLoopInt(ms);
				sysVo.aptitude_max = DataRead_Ex.readLoopInt(ms);
				sysVo.grow_max = DataRead_Ex.readLoopInt(ms);
				sysVo.rewards = DataRead_Ex.readLoopInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //58
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int ID and int lvl, uint start_npc, and strings name and rules.
				SysGuideLimitVo sysVo = new SysGuideLimitVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.ID = proto_util.readInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.start_npc = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.rules = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //59
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int guide_type and string guide_to. Section 193 reads guide_to as
				// a uint, so the two tables are not interchangeable.
				SysGuideProduct sysVo = new SysGuideProduct();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.guide_type = proto_util.readInt(ms);
				sysVo.guide_to = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //60
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints guideID and trigger_type, string condition, int guide_type,
				// and strings guide_describe and talk.
				SysGuideVo sysVo = new SysGuideVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.guideID = proto_util.readInt(ms);
				sysVo.trigger_type = proto_util.readInt(ms);
				sysVo.condition = proto_util.readString(ms);
				sysVo.guide_type = proto_util.readInt(ms);
				sysVo.guide_describe = proto_util.readString(ms);
				sysVo.talk = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //61
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id and a readLoopUInt2 goods list.
				SysGuildActivityRewardVo sysVo = new SysGuildActivityRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.goods = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //62
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id and a readLoopUInt reward list, the single-value variant of
				// the helper used in section 61.
				SysGuildGoalReward sysVo = new SysGuildGoalReward();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //63
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints level, need_fund and need_gold, then max_member and max_elite
				// read with readUShort, the same reader used for section counts, and uint
				// consume_fund.
				SysGuildLevelVo sysVo = new SysGuildLevelVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.need_fund = proto_util.readInt(ms);
				sysVo.need_gold = proto_util.readInt(ms);
				sysVo.max_member = proto_util.readUShort(ms);
				sysVo.max_elite = proto_util.readUShort(ms);
				sysVo.consume_fund = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //64
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id, type and reorder, string name, icon as a readLoopInt
				// list, int goods, and strings desc, lvl and time. lvl is text here, not a number.
				// int direction comes last.
				SysGuildListVo sysVo = new SysGuildListVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.reorder = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = DataRead_Ex.readLoopInt(ms);
				sysVo.goods = proto_util.readInt(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.lvl = proto_util.readString(ms);
				sysVo.time = proto_util.readString(ms);
				sysVo.direction = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //65
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id, strings goods_extra and goods, and int level.
				SysGuildRankRewardVo sysVo = new SysGuildRankRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.goods_extra = proto_util.readString(ms);
				sysVo.goods = proto_util.readString(ms);
				sysVo.level = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //66
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: four uints id, type, recharge_limit and red_limit.
				SysGuildRedPacketVo sysVo = new SysGuildRedPacketVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.recharge_limit = proto_util.readUInt(ms);
				sysVo.red_limit = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //67
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints point and multi, two fixed scalars.
				SysGuildRiftPointVo sysVo = new SysGuildRiftPointVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.point = proto_util.readUInt(ms);
				sysVo.multi = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //68
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint rank and a readLoopUInt2 reward list.
				SysGuildRiftRank sysVo = new SysGuildRiftRank();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.rank = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //69
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Same reader sequence as section 68, uint rank then readLoopUInt2 reward, but
				// stored as a separate VO type under its own table name.
				SysGuildRiftRewardVo sysVo = new SysGuildRiftRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.rank = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //70
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, strings name and desc, bytes type, authority and
				// cost_type, uint cost, byte target, limit through readLoopByte, readLoopUInt3
				// reward, readLoopUInt2 red_packet and buff, byte tag, uint icon, and byte color.
				SysGuildShopVo sysVo = new SysGuildShopVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.type = proto_util.readUByte(ms);
				sysVo.authority = proto_util.readUByte(ms);
				sysVo.cost_type = proto_util.readUByte(ms);
				sysVo.cost = proto_util.readUInt(ms);
				sysVo.target = proto_util.readUByte(ms);
				sysVo.limit = DataRead_Ex.readLoopByte(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt3(ms);
				sysVo.red_packet = DataRead_Ex.readLoopUInt2(ms);
				sysVo.buff = DataRead_Ex.readLoopUInt2(ms);
				sysVo.tag = proto_util.readUByte(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.color = proto_util.readUByte(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //71
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: two bytes elem and num, uint damage, and a readLoopUInt2 reward
				// list.
				SysGuildSlayDamageVo sysVo = new SysGuildSlayDamageVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.elem = proto_util.readUByte(ms);
				sysVo.num = proto_util.readUByte(ms);
				sysVo.damage = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //72
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id, icon and hurt, and a readLoopUInt number list.
				SysGuildSlayElemVo sysVo = new SysGuildSlayElemVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.hurt = proto_util.readUInt(ms);
				sysVo.number = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //73
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string name, a readLoopUInt rank list, and a
				// readLoopUInt2 goods list.
				SysGuildSlayRankRewardVo sysVo = new SysGuildSlayRankRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.rank = DataRead_Ex.readLoopUInt(ms);
				sysVo.goods = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //74
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, a readLoopUInt goods list, uint hurt, and a readLoopUInt2
				// reward list. The scalar hurt sits between the two lists.
				SysGuildSlayRewardVo sysVo = new SysGuildSlayRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.goods = DataRead_Ex.readLoopUInt(ms);
				sysVo.hurt = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //75
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: rank as a single byte and a readLoopUInt2 reward list. Section 68
				// reads rank as a uint instead.
				SysGuildVaultRankVo sysVo = new SysGuildVaultRankVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.rank = proto_util.readUByte(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //76
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: id as a byte, uints monster and hp_rate, unlock through
				// readLoopByte, readLoopUInt2 lists reward and reward_public, and uints guild_gold
				// and map.
				SysGuildVaultVo sysVo = new SysGuildVaultVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUByte(ms);
				sysVo.monster = proto_util.readUInt(ms);
				sysVo.hp_rate = proto_util.readUInt(ms);
				sysVo.unlock = DataRead_Ex.readLoopByte(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.reward_public = DataRead_Ex.readLoopUInt2(ms);
				sysVo.guild_gold = proto_util.readUInt(ms);
				sysVo.map = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //77
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id and a string goods.
				SysGuildWarRewardVo sysVo = new SysGuildWarRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.goods = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //78
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints map, cost and monster, then two readLoopUInt2 lists reward_1
				// and reward_2.
				SysHellBoss sysVo = new SysHellBoss();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.map = proto_util.readUInt(ms);
				sysVo.cost = proto_util.readUInt(ms);
				sysVo.monster = proto_util.readUInt(ms);
				sysVo.reward_1 = DataRead_Ex.readLoopUInt2(ms);
				sysVo.reward_2 = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //79
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: byte id, uint type_id, byte photo, string language, a readLoopInt2
				// time list, and strings desc and tab.
				SysHoliday sysVo = new SysHoliday();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUByte(ms);
				sysVo.type_id = proto_util.readUInt(ms);
				sysVo.photo = proto_util.readUByte(ms);
				sysVo.language = proto_util.readString(ms);
				sysVo.time = DataRead_Ex.readLoopInt2(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.tab = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //80
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: id as a byte and string name.
				SysHolidayTarget sysVo = new SysHolidayTarget();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUByte(ms);
				sysVo.name = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //81
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: byte id, uint type, string name, and uints icon, num and add.
				SysHolidayTask sysVo = new SysHolidayTask();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUByte(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.num = proto_util.readUInt(ms);
				sysVo.add = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //82
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id, castlvl and lvl, a readLoopInt goods list, and a
				// readLoopInt2 att list.
				SysHolyCastVo sysVo = new SysHolyCastVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.castlvl = proto_util.readInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.goods = DataRead_Ex.readLoopInt(ms);
				sysVo.att = DataRead_Ex.readLoopInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //83
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string name, uints model, print and pic, readLoopUInt2
				// att, readLoopUInt using_att, strings word and des, and qlty as a uint. Sections
				// 7 and 41 read qlty with readUByte.
				SysHolyVo sysVo = new SysHolyVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.model = proto_util.readUInt(ms);
				sysVo.print = proto_util.readUInt(ms);
				sysVo.pic = proto_util.readUInt(ms);
				sysVo.att = DataRead_Ex.readLoopUInt2(ms);
				sysVo.using_att = DataRead_Ex.readLoopUInt(ms);
				sysVo.word = proto_util.readString(ms);
				sysVo.des = proto_util.readString(ms);
				sysVo.qlty = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //84
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and map, and a readLoopUInt2 reward list.
				SysHolyWarVo sysVo = new SysHolyWarVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.map = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //85
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, a readLoopUInt2 grow list, and a readLoopUInt exp list.
				SysImprinting sysVo = new SysImprinting();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.grow = DataRead_Ex.readLoopUInt2(ms);
				sysVo.exp = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //86
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: three uints id, type and material.
				SysImprintingExchange sysVo = new SysImprintingExchange();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.material = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //87
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints lvl and pos.
				SysImprintingOpen sysVo = new SysImprintingOpen();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.pos = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //88
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id, type and title, and a readLoopUInt goods list. Model
				// groups one and two each read a uint type, a readLoopUInt id, a words string
				// (left, then right), readLoopUInt ratio, readLoopUInt show angle and a uint
				// height.
				SysInitialCharge sysVo = new SysInitialCharge();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.title = proto_util.readUInt(ms);
				sysVo.goods = DataRead_Ex.readLoopUInt(ms);
				sysVo.model1_type = proto_util.readUInt(ms);
				sysVo.model1_id = DataRead_Ex.readLoopUInt(ms);
				sysVo.words_left = proto_util.readString(ms);
				sysVo.model1_ratio = DataRead_Ex.readLoopUInt(ms);
				sysVo.show_angle1 = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_height1 = proto_util.readUInt(ms);
				sysVo.model2_type = proto_util.readUInt(ms);
				sysVo.model2_id = DataRead_Ex.readLoopUInt(ms);
				sysVo.words_right = proto_util.readString(ms);
				sysVo.model2_ratio = DataRead_Ex.readLoopUInt(ms);
				sysVo.show_angle2 = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_height2 = proto_util.readUInt(ms);
				// Group three is shorter: a uint type, a readLoopUInt id and a uint height, with
				// no words, ratio or angle. Ints model_little and model_size end the record.
				sysVo.model3_type = proto_util.readUInt(ms);
				sysVo.model3_id = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_height3 = proto_util.readUInt(ms);
				sysVo.model_little = proto_util.readInt(ms);
				sysVo.model_size = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //89
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id, strings att and att_sum, int intimate, and string
				// relationship.
				SysIntimateTargetVo sysVo = new SysIntimateTargetVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.att = proto_util.readString(ms);
				sysVo.att_sum = proto_util.readString(ms);
				sysVo.intimate = proto_util.readInt(ms);
				sysVo.relationship = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //90
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id, group and order, uint type, strings need and goods, int
				// vip_limit, a readLoopInt2 price list, and four strings title, remark, desc_a and
				// desc_b.
				SysInvestmentVo sysVo = new SysInvestmentVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.group = proto_util.readInt(ms);
				sysVo.order = proto_util.readInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.need = proto_util.readString(ms);
				sysVo.goods = proto_util.readString(ms);
				sysVo.vip_limit = proto_util.readInt(ms);
				sysVo.price = DataRead_Ex.readLoopInt2(ms);
				sysVo.title = proto_util.readString(ms);
				sysVo.remark = proto_util.readString(ms);
				sysVo.desc_a = proto_util.readString(ms);
				sysVo.desc_b = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //91
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and type, a readLoopUInt2 reward list, a readLoopUInt
				// condition list, and string desc.
				SysInviteCodeReward sysVo = new SysInviteCodeReward();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.condition = DataRead_Ex.readLoopUInt(ms);
				sysVo.desc = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //92
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Item records after unikey: int id, strings name and desc, four int icon ids
				// (icon, big_icon, right_icon, down_icon), strings use_tips and source, ints type,
				// subtype, color, lvl and vip, and string need_goods.
				SysItemVo sysVo = new SysItemVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.icon = proto_util.readInt(ms);
				sysVo.big_icon = proto_util.readInt(ms);
				sysVo.right_icon = proto_util.readInt(ms);
				sysVo.down_icon = proto_util.readInt(ms);
				sysVo.use_tips = proto_util.readString(ms);
				sysVo.source = proto_util.readString(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.subtype = proto_util.readInt(ms);
				sysVo.color = proto_util.readInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.vip = proto_util.readInt(ms);
				sysVo.need_goods = proto_util.readString(ms);
				// Next: bool can_use, int direction, string type_tips, ints job, max_stack and
				// price, and four bools can_sell, sell_prompt, can_drop and destruct_prompt.
				sysVo.can_use = proto_util.readBool(ms);
				sysVo.direction = proto_util.readInt(ms);
				sysVo.type_tips = proto_util.readString(ms);
				sysVo.job = proto_util.readInt(ms);
				sysVo.max_stack = proto_util.readInt(ms);
				sysVo.price = proto_util.readInt(ms);
				sysVo.can_sell = proto_util.readBool(ms);
				sysVo.sell_prompt = proto_util.readBool(ms);
				sysVo.can_drop = proto_util.readBool(ms);
				sysVo.destruct_prompt = proto_util.readBool(ms);
				// Then ints time_type and time, strings value and attr, ints goods_price and cost,
				// and four strings display, formula, other and show.
				sysVo.time_type = proto_util.readInt(ms);
				sysVo.time = proto_util.readInt(ms);
				sysVo.value = proto_util.readString(ms);
				sysVo.attr = proto_util.readString(ms);
				sysVo.goods_price = proto_util.readInt(ms);
				sysVo.cost = proto_util.readInt(ms);
				sysVo.display = proto_util.readString(ms);
				sysVo.formula = proto_util.readString(ms);
				sysVo.other = proto_util.readString(ms);
				sysVo.show = proto_util.readString(ms);
				// Tail: uint min_price, int feed_exp, bool can_market, a readLoopInt auction_type
				// list, uint max_use, and bools mind_use and filter. SysEquipVo also has
				// auction_type and min_price but reads them in the opposite order.
				sysVo.min_price = proto_util.readUInt(ms);
				sysVo.feed_exp = proto_util.readInt(ms);
				sysVo.can_market = proto_util.readBool(ms);
				sysVo.auction_type = DataRead_Ex.readLoopInt(ms);
				sysVo.max_use = proto_util.readUInt(ms);
				sysVo.mind_use = proto_util.readBool(ms);
				sysVo.filter = proto_util.readBool(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //93
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: a single int ratio.
				SysJobDamageRatioVo sysVo = new SysJobDamageRatioVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.ratio = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //94
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints section and pk_type, readLoopUInt2 lists reward and
				// final_reward, uints mail, final_mail and bet_win_mail, a readLoopUInt2
				// bet_lose_reward list, and uint bet_lose_mail.
				SysJobDuelFinalVo sysVo = new SysJobDuelFinalVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.section = proto_util.readUInt(ms);
				sysVo.pk_type = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.final_reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.mail = proto_util.readUInt(ms);
				sysVo.final_mail = proto_util.readUInt(ms);
				sysVo.bet_win_mail = proto_util.readUInt(ms);
				sysVo.bet_lose_reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.bet_lose_mail = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //95
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints section and rank, fight read with readULong, and a
				// readLoopUInt2 reward list. fight is the only field in this table read with
				// readULong.
				SysJobDuelRankVo sysVo = new SysJobDuelRankVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.section = proto_util.readUInt(ms);
				sysVo.rank = proto_util.readUInt(ms);
				sysVo.fight = proto_util.readULong(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //96
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, a readLoopUInt mon_id list, and string goods_name.
				SysKillerCollectionVo sysVo = new SysKillerCollectionVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.mon_id = DataRead_Ex.readLoopUInt(ms);
				sysVo.goods_name = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //97
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints type and rank, a readLoopUInt condition list, string name,
				// uints time and mode_type, readLoopUInt model, uint model_ratio, readLoopUInt
				// show_angle, and uint model_hight.
				SysListActivityVo sysVo = new SysListActivityVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.rank = proto_util.readInt(ms);
				sysVo.condition = DataRead_Ex.readLoopUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.time = proto_util.readUInt(ms);
				sysVo.mode_type = proto_util.readUInt(ms);
				sysVo.model = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_ratio = proto_util.readUInt(ms);
				sysVo.show_angle = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_hight = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //98
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint icon and a readLoopUInt2 reward list.
				SysLivenessVo sysVo = new SysLivenessVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //99
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, readLoopUInt2 reward, readLoopUInt model, and uint
				// model_type.
				SysLoginGiftVo sysVo = new SysLoginGiftVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.model = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_type = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //100
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int lvl, a readLoopInt goods list, int believe, and a readLoopInt2
				// add list.
				SysLoveBelief sysVo = new SysLoveBelief();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.goods = DataRead_Ex.readLoopInt(ms);
				sysVo.believe = proto_util.readInt(ms);
				sysVo.add = DataRead_Ex.readLoopInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //101
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints lvl and lvl_add.
				SysLoveBeliefLvl sysVo = new SysLoveBeliefLvl();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.lvl_add = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //102
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint way and a readLoopInt2 pos list.
				SysLoveCarVo sysVo = new SysLoveCarVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.way = proto_util.readUInt(ms);
				sysVo.pos = DataRead_Ex.readLoopInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //103
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id, monetype and diam, then reward through the signed
				// readLoopInt2 and first_reward through the unsigned readLoopUInt2. The two
				// helpers are different calls even though the fields sit side by side.
				SysLoveChoic sysVo = new SysLoveChoic();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.monetype = proto_util.readInt(ms);
				sysVo.diam = proto_util.readInt(ms);
				sysVo.reward = DataRead_Ex.readLoopInt2(ms);
				sysVo.first_reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //104
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: rank as a byte and a readLoopUInt2 reward list.
				SysLoveFightRankVo sysVo = new SysLoveFightRankVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.rank = proto_util.readUByte(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //105
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: byte id, uint point, and a readLoopUInt2 reward list.
				SysLoveFightRewardVo sysVo = new SysLoveFightRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUByte(ms);
				sysVo.point = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //106
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: three uints level, monster and point.
				SysLoveFightVo sysVo = new SysLoveFightVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.level = proto_util.readUInt(ms);
				sysVo.monster = proto_util.readUInt(ms);
				sysVo.point = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //107
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id and string desc.
				SysLoveFirstVo sysVo = new SysLoveFirstVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.desc = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //108
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string desc, byte type, a readLoopUInt2 reward list, and
				// uint intimate.
				SysLoveRewardVo sysVo = new SysLoveRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.type = proto_util.readUByte(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.intimate = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //109
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id, type and parameter, int reward, a readLoopInt2
				// goods_reward list, string desc, and a readLoopUInt2 add_reward list.
				SysLoveTaskVo sysVo = new SysLoveTaskVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.parameter = proto_util.readUInt(ms);
				sysVo.reward = proto_util.readInt(ms);
				sysVo.goods_reward = DataRead_Ex.readLoopInt2(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.add_reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //110
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: a single uint hot.
				SysLoveWedding sysVo = new SysLoveWedding();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.hot = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //111
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id and string reward.
				SysLuandouGoalRewardVo sysVo = new SysLuandouGoalRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.reward = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //112
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id, string desc and string goods_reward.
				SysLuandouRankRewardVo sysVo = new SysLuandouRankRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.goods_reward = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //113
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and exp.
				SysLuckyExpVo sysVo = new SysLuckyExpVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.exp = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //114
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, strings patern and name, readLoopUInt unlock,
				// readLoopUInt2 attr, readLoopUInt cost, and readLoopUInt2 unlock_attr.
				// Single-value and pair helpers alternate here.
				SysMagicLoopListVo sysVo = new SysMagicLoopListVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.patern = proto_util.readString(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.unlock = DataRead_Ex.readLoopUInt(ms);
				sysVo.attr = DataRead_Ex.readLoopUInt2(ms);
				sysVo.cost = DataRead_Ex.readLoopUInt(ms);
				sysVo.unlock_attr = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //115
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and node, readLoopUInt next, readLoopUInt2 attr,
				// readLoopUInt3 cost, readLoopUInt lists awake_attr and awake_cost, and uint
				// awake_possibility.
				SysMagicLoopVo sysVo = new SysMagicLoopVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.node = proto_util.readUInt(ms);
				sysVo.next = DataRead_Ex.readLoopUInt(ms);
				sysVo.attr = DataRead_Ex.readLoopUInt2(ms);
				sysVo.cost = DataRead_Ex.readLoopUInt3(ms);
				sysVo.awake_attr = DataRead_Ex.readLoopUInt(ms);
				sysVo.awake_cost = DataRead_Ex.readLoopUInt(ms);
				sysVo.awake_possibility = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //116
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints power_percentage and factor.
				SysMapPowerFactorVo sysVo = new SysMapPowerFactorVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.power_percentage = proto_util.readInt(ms);
				sysVo.factor = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //117
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Map records after unikey: int id, strings resource, name and desc, ints
				// fight_capacity, formula, elements_formula and monster_ai, strings bgMusic and
				// bg_sound_effect, int zoom, strings npcList and trapList, ints type and subtype,
				// uint mirror_mapid, ints durability and lvl, string pre_mapid, and ints
				// pre_taskid, team_num_min and group.
				SysMapVo sysVo = new SysMapVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.resource = proto_util.readString(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.fight_capacity = proto_util.readInt(ms);
				sysVo.formula = proto_util.readInt(ms);
				sysVo.elements_formula = proto_util.readInt(ms);
				sysVo.monster_ai = proto_util.readInt(ms);
				sysVo.bgMusic = proto_util.readString(ms);
				sysVo.bg_sound_effect = proto_util.readString(ms);
				sysVo.zoom = proto_util.readInt(ms);
				sysVo.npcList = proto_util.readString(ms);
				sysVo.trapList = proto_util.readString(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.subtype = proto_util.readInt(ms);
				sysVo.mirror_mapid = proto_util.readUInt(ms);
				sysVo.durability = proto_util.readInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.pre_mapid = proto_util.readString(ms);
				sysVo.pre_taskid = proto_util.readInt(ms);
				sysVo.team_num_min = proto_util.readInt(ms);
				sysVo.group = proto_util.readInt(ms);
				// Then bools need_synchronization, skill_limited and adapt, string ai, ints
				// withhold_vigour, vigour and enter_count, string open_condition, ints duration
				// and through_con, strings through_data, through_desc, evaluation and
				// enter_condition, int icon_id, string scene_pos, and int can_revive.
				sysVo.need_synchronization = proto_util.readBool(ms);
				sysVo.skill_limited = proto_util.readBool(ms);
				sysVo.adapt = proto_util.readBool(ms);
				sysVo.ai = proto_util.readString(ms);
				sysVo.withhold_vigour = proto_util.readInt(ms);
				sysVo.vigour = proto_util.readInt(ms);
				sysVo.enter_count = proto_util.readInt(ms);
				sysVo.open_condition = proto_util.readString(ms);
				sysVo.duration = proto_util.readInt(ms);
				sysVo.through_con = proto_util.readInt(ms);
				sysVo.through_data = proto_util.readString(ms);
				sysVo.through_desc = proto_util.readString(ms);
				sysVo.evaluation = proto_util.readString(ms);
				sysVo.enter_condition = proto_util.readString(ms);
				sysVo.icon_id = proto_util.readInt(ms);
				sysVo.scene_pos = proto_util.readString(ms);
				sysVo.can_revive = proto_util.readInt(ms);
				// revive_cost is a readLoopUInt list between the scalar ints can_revive and
				// revive. After it come int pet_revive, readLoopUInt2 embrave, strings trans_pos,
				// world_trans_pos and monster_words, bools with_trump and with_dancer, string
				// add_hp, and bools can_ride and talk_button.
				sysVo.revive_cost = DataRead_Ex.readLoopUInt(ms);
				sysVo.revive = proto_util.readInt(ms);
				sysVo.pet_revive = proto_util.readInt(ms);
				sysVo.embrave = DataRead_Ex.readLoopUInt2(ms);
				sysVo.trans_pos = proto_util.readString(ms);
				sysVo.world_trans_pos = proto_util.readString(ms);
				sysVo.monster_words = proto_util.readString(ms);
				sysVo.with_trump = proto_util.readBool(ms);
				sysVo.with_dancer = proto_util.readBool(ms);
				sysVo.add_hp = proto_util.readString(ms);
				sysVo.can_ride = proto_util.readBool(ms);
				sysVo.talk_button = proto_util.readBool(ms);
				// Tail: readLoopUInt lists transfer and money, string memo, readLoopUInt
				// choice_pk, uints is_blood, is_full, is_display and min_map, readLoopUInt
				// map_scale, and uints model_ratio and chapter_target.
				sysVo.transfer = DataRead_Ex.readLoopUInt(ms);
				sysVo.money = DataRead_Ex.readLoopUInt(ms);
				sysVo.memo = proto_util.readString(ms);
				sysVo.choice_pk = DataRead_Ex.readLoopUInt(ms);
				sysVo.is_blood = proto_util.readUInt(ms);
				sysVo.is_full = proto_util.readUInt(ms);
				sysVo.is_display = proto_util.readUInt(ms);
				sysVo.min_map = proto_util.readUInt(ms);
				sysVo.map_scale = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_ratio = proto_util.readUInt(ms);
				sysVo.chapter_target = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //118
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// No id here: unikey is followed by string name, ints star and next, a
				// readLoopUInt2 attr list, ints through, icon, color and level, and string
				// mini_icon.
				SysMedal sysVo = new SysMedal();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.star = proto_util.readInt(ms);
				sysVo.next = proto_util.readInt(ms);
				sysVo.attr = DataRead_Ex.readLoopUInt2(ms);
				sysVo.through = proto_util.readInt(ms);
				sysVo.icon = proto_util.readInt(ms);
				sysVo.color = proto_util.readInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.mini_icon = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //119
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints level and exp, then four readLoopUInt lists hurt, att_max,
				// def_p and def_m.
				SysMedicineGrowUpVo sysVo = new SysMedicineGrowUpVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.level = proto_util.readUInt(ms);
				sysVo.exp = proto_util.readUInt(ms);
				sysVo.hurt = DataRead_Ex.readLoopUInt(ms);
				sysVo.att_max = DataRead_Ex.readLoopUInt(ms);
				sysVo.def_p = DataRead_Ex.readLoopUInt(ms);
				sysVo.def_m = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //120
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint type, string name, and uints icon, silver and need_lvl.
				SysMedicineVo sysVo = new SysMedicineVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.silver = proto_util.readUInt(ms);
				sysVo.need_lvl = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //121
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: seventeen signed ints in fixed order, from lvl and fight_capacity
				// through hp, the attack and defence ranges, the hurt values, three element
				// defences, and exp and gold. hp here uses readInt, unlike SysMonsterVo.
				SysMonsterAdaptRuleVo sysVo = new SysMonsterAdaptRuleVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.fight_capacity = proto_util.readInt(ms);
				sysVo.hp = proto_util.readInt(ms);
				sysVo.att_p_min = proto_util.readInt(ms);
				sysVo.att_p_max = proto_util.readInt(ms);
				sysVo.att_m_min = proto_util.readInt(ms);
				sysVo.att_m_max = proto_util.readInt(ms);
				sysVo.def_p = proto_util.readInt(ms);
				sysVo.def_m = proto_util.readInt(ms);
				sysVo.hurt_p = proto_util.readInt(ms);
				sysVo.hurt_m = proto_util.readInt(ms);
				sysVo.hurt_final = proto_util.readInt(ms);
				sysVo.def_fire_wall = proto_util.readInt(ms);
				sysVo.def_thunder = proto_util.readInt(ms);
				sysVo.def_ice_frost = proto_util.readInt(ms);
				sysVo.exp = proto_util.readInt(ms);
				sysVo.gold = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //122
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: seven ints id, walk_time, stand_time, attack_interval,
				// fight_capacity_influence, move_speed_add and attack_speed_reduce.
				SysMonsterAiVo sysVo = new SysMonsterAiVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.walk_time = proto_util.readInt(ms);
				sysVo.stand_time = proto_util.readInt(ms);
				sysVo.attack_interval = proto_util.readInt(ms);
				sysVo.fight_capacity_influence = proto_util.readInt(ms);
				sysVo.move_speed_add = proto_util.readInt(ms);
				sysVo.attack_speed_reduce = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //123
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and map, a readLoopUInt pos list, and uint mon_lvl.
				SysMonsterPosVo sysVo = new SysMonsterPosVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.map = proto_util.readUInt(ms);
				sysVo.pos = DataRead_Ex.readLoopUInt(ms);
				sysVo.mon_lvl = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //124
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Monster records after unikey: ints id and res, byte model_url, ints print,
				// weapon, is_action_replace, icon and lvl, strings name and desc, ints element and
				// quality, bool must_kill, int type, byte special_type, bool attack_long, ints
				// damage_cal, camp and sex, and a readLoopUInt2 ai_list.
				SysMonsterVo sysVo = new SysMonsterVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.res = proto_util.readInt(ms);
				sysVo.model_url = proto_util.readUByte(ms);
				sysVo.print = proto_util.readInt(ms);
				sysVo.weapon = proto_util.readInt(ms);
				sysVo.is_action_replace = proto_util.readInt(ms);
				sysVo.icon = proto_util.readInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.element = proto_util.readInt(ms);
				sysVo.quality = proto_util.readInt(ms);
				sysVo.must_kill = proto_util.readBool(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.special_type = proto_util.readUByte(ms);
				sysVo.attack_long = proto_util.readBool(ms);
				sysVo.damage_cal = proto_util.readInt(ms);
				sysVo.camp = proto_util.readInt(ms);
				sysVo.sex = proto_util.readInt(ms);
				sysVo.ai_list = DataRead_Ex.readLoopUInt2(ms);
				// hp is read with readULong, while section 121 reads hp with readInt. The combat
				// stats that follow all use readInt: attack ranges, def_p, def_m, def_re, hit,
				// dodge, crit, flex, the hurt and resist values, three element defences,
				// hurt_add_p and hurt_add_m, three element hurt reductions, stiff_opp and
				// stiff_time.
				sysVo.hp = proto_util.readULong(ms);
				sysVo.att_p_min = proto_util.readInt(ms);
				sysVo.att_p_max = proto_util.readInt(ms);
				sysVo.att_m_min = proto_util.readInt(ms);
				sysVo.att_m_max = proto_util.readInt(ms);
				sysVo.def_p = proto_util.readInt(ms);
				sysVo.def_m = proto_util.readInt(ms);
				sysVo.def_re = proto_util.readInt(ms);
				sysVo.hit = proto_util.readInt(ms);
				sysVo.dodge = proto_util.readInt(ms);
				sysVo.crit = proto_util.readInt(ms);
				sysVo.flex = proto_util.readInt(ms);
				sysVo.hurt_re_p = proto_util.readInt(ms);
				sysVo.hurt_re_m = proto_util.readInt(ms);
				sysVo.hurt_p = proto_util.readInt(ms);
				sysVo.hurt_m = proto_util.readInt(ms);
				sysVo.hurt_final = proto_util.readInt(ms);
				sysVo.def_fire_wall = proto_util.readInt(ms);
				sysVo.def_thunder = proto_util.readInt(ms);
				sysVo.def_ice_frost = proto_util.readInt(ms);
				sysVo.hurt_add_p = proto_util.readInt(ms);
				sysVo.hurt_add_m = proto_util.readInt(ms);
				sysVo.hurt_re_fire_wall = proto_util.readInt(ms);
				sysVo.hurt_re_thunder = proto_util.readInt(ms);
				sysVo.hurt_re_ice_frost = proto_util.readInt(ms);
				sysVo.stiff_opp = proto_util.readInt(ms);
				sysVo.stiff_time = proto_util.readInt(ms);
				// speed is a readLoopInt list. Then ints angry_speed and angry_last, bool active,
				// and ints searchLength, searchStop, attackAccuracy, attackMovePro, cruise_range,
				// sight_range, track_range and ai.
				sysVo.speed = DataRead_Ex.readLoopInt(ms);
				sysVo.angry_speed = proto_util.readInt(ms);
				sysVo.angry_last = proto_util.readInt(ms);
				sysVo.active = proto_util.readBool(ms);
				sysVo.searchLength = proto_util.readInt(ms);
				sysVo.searchStop = proto_util.readInt(ms);
				sysVo.attackAccuracy = proto_util.readInt(ms);
				sysVo.attackMovePro = proto_util.readInt(ms);
				sysVo.cruise_range = proto_util.readInt(ms);
				sysVo.sight_range = proto_util.readInt(ms);
				sysVo.track_range = proto_util.readInt(ms);
				sysVo.ai = proto_util.readInt(ms);
				// Then string skill_ids, int unconvent_skill, strings drop, goods_normal and
				// goods_normal_unbind, int sound_dead, uint expire, ints born_effect and
				// born_show, string shake_screen, ints born_type, death_type, born_show_time,
				// hp_count and hurt_resist, and three speech strings.
				sysVo.skill_ids = proto_util.readString(ms);
				sysVo.unconvent_skill = proto_util.readInt(ms);
				sysVo.drop = proto_util.readString(ms);
				sysVo.goods_normal = proto_util.readString(ms);
				sysVo.goods_normal_unbind = proto_util.readString(ms);
				sysVo.sound_dead = proto_util.readInt(ms);
				sysVo.expire = proto_util.readUInt(ms);
				sysVo.born_effect = proto_util.readInt(ms);
				sysVo.born_show = proto_util.readInt(ms);
				sysVo.shake_screen = proto_util.readString(ms);
				sysVo.born_type = proto_util.readInt(ms);
				sysVo.death_type = proto_util.readInt(ms);
				sysVo.born_show_time = proto_util.readInt(ms);
				sysVo.hp_count = proto_util.readInt(ms);
				sysVo.hurt_resist = proto_util.readInt(ms);
				sysVo.idle_speak = proto_util.readString(ms);
				sysVo.fight_speak = proto_util.readString(ms);
				sysVo.death_speak = proto_util.readString(ms);
				// Tail: ints hurt_down_resist, Floating_Resist and move_ratio, string buff_resist,
				// a readLoopInt2 shield_def list, bool blood_effect, string boom, int model_radio,
				// and uints towards, fixed_injury and recover_after_battle.
				sysVo.hurt_down_resist = proto_util.readInt(ms);
				sysVo.Floating_Resist = proto_util.readInt(ms);
				sysVo.move_ratio = proto_util.readInt(ms);
				sysVo.buff_resist = proto_util.readString(ms);
				sysVo.shield_def = DataRead_Ex.readLoopInt2(ms);
				sysVo.blood_effect = proto_util.readBool(ms);
				sysVo.boom = proto_util.readString(ms);
				sysVo.model_radio = proto_util.readInt(ms);
				sysVo.towards = proto_util.readUInt(ms);
				sysVo.fixed_injury = proto_util.readUInt(ms);
				sysVo.recover_after_battle = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //125
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, readLoopUInt lists model, mount_res and head_pic,
				// readLoopInt model_ratio, uint model_show, byte type, string name, uint soul_id,
				// and bytes compound_soul and resolve_soul. Then readLoopUInt2 att, readLoopInt
				// speed, strings bone_path and bone_path1, readLoopUInt effect, bool isDouble,
				// uint price, bool is_wing, readLoopUInt2 fixed_att, readLoopUInt rebirth_cost,
				// readLoopUInt2 rebirth_limit, int image_size and byte qlty.
				SysMount sysVo = new SysMount();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.model = DataRead_Ex.readLoopUInt(ms);
				sysVo.mount_res = DataRead_Ex.readLoopUInt(ms);
				sysVo.head_pic = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_ratio = DataRead_Ex.readLoopInt(ms);
				sysVo.model_show = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUByte(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.soul_id = proto_util.readUInt(ms);
				sysVo.compound_soul = proto_util.readUByte(ms);
				sysVo.resolve_soul = proto_util.readUByte(ms);
				sysVo.att = DataRead_Ex.readLoopUInt2(ms);
				sysVo.speed = DataRead_Ex.readLoopInt(ms);
				sysVo.bone_path = proto_util.readString(ms);
				sysVo.bone_path1 = proto_util.readString(ms);
				sysVo.effect = DataRead_Ex.readLoopUInt(ms);
				sysVo.isDouble = proto_util.readBool(ms);
				sysVo.price = proto_util.readUInt(ms);
				sysVo.is_wing = proto_util.readBool(ms);
				sysVo.fixed_att = DataRead_Ex.readLoopUInt2(ms);
				sysVo.rebirth_cost = DataRead_Ex.readLoopUInt(ms);
				sysVo.rebirth_limit = DataRead_Ex.readLoopUInt2(ms);
				sysVo.image_size = proto_util.readInt(ms);
				sysVo.qlty = proto_util.readUByte(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //126
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int level, string name, byte color, readLoopUInt3 att, readLoopInt
				// goods, ints mount, mount_res and head_pic, byte type, string bone_path, scalar
				// int speed, bool clear, and readLoopInt bless_value. Then uint level_2,
				// readLoopInt lists skill, aptitude_max and grow_max, readLoopInt2 rewards, and
				// uints show_angle and model_radio.
				SysMountAdvance sysVo = new SysMountAdvance();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.color = proto_util.readUByte(ms);
				sysVo.att = DataRead_Ex.readLoopUInt3(ms);
				sysVo.goods = DataRead_Ex.readLoopInt(ms);
				sysVo.mount = proto_util.readInt(ms);
				sysVo.mount_res = proto_util.readInt(ms);
				sysVo.head_pic = proto_util.readInt(ms);
				sysVo.type = proto_util.readUByte(ms);
				sysVo.bone_path = proto_util.readString(ms);
				sysVo.speed = proto_util.readInt(ms);
				sysVo.clear = proto_util.readBool(ms);
				sysVo.bless_value = DataRead_Ex.readLoopInt(ms);
				sysVo.level_2 = proto_util.readUInt(ms);
				sysVo.skill = DataRead_Ex.readLoopInt(ms);
				sysVo.aptitude_max = DataRead_Ex.readLoopInt(ms);
				sysVo.grow_max = DataRead_Ex.readLoopInt(ms);
				sysVo.rewards = DataRead_Ex.readLoopInt2(ms);
				sysVo.show_angle = proto_util.readUInt(ms);
				sysVo.model_radio = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //127
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: id as a byte, string desc and int factor.
				SysMountFactorVo sysVo = new SysMountFactorVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUByte(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.factor = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //128
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id, lvl and pro, a readLoopInt goods list, and ints grade,
				// plus and plus_every. Section 190 uses the same readers.
				SysMountStar sysVo = new SysMountStar();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.pro = proto_util.readInt(ms);
				sysVo.goods = DataRead_Ex.readLoopInt(ms);
				sysVo.grade = proto_util.readInt(ms);
				sysVo.plus = proto_util.readInt(ms);
				sysVo.plus_every = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //129
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint lvl, int goods, uint nub, readLoopInt2 lists muse_power and
				// rich_power, a readLoopUInt3 rewark list, int gift_power and string words.
				SysMuse sysVo = new SysMuse();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readUInt(ms);
				sysVo.goods = proto_util.readInt(ms);
				sysVo.nub = proto_util.readUInt(ms);
				sysVo.muse_power = DataRead_Ex.readLoopInt2(ms);
				sysVo.rich_power = DataRead_Ex.readLoopInt2(ms);
				sysVo.rewark = DataRead_Ex.readLoopUInt3(ms);
				sysVo.gift_power = proto_util.readInt(ms);
				sysVo.words = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //130
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, three readLoopInt lists muse_rank, rich_reward and
				// rich_rank, and a readLoopUInt title list.
				SysMuseReward sysVo = new SysMuseReward();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.muse_rank = DataRead_Ex.readLoopInt(ms);
				sysVo.rich_reward = DataRead_Ex.readLoopInt(ms);
				sysVo.rich_rank = DataRead_Ex.readLoopInt(ms);
				sysVo.title = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //131
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: three uints map, num_max and boss_id.
				SysmysteryVo sysVo = new SysmysteryVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.map = proto_util.readUInt(ms);
				sysVo.num_max = proto_util.readUInt(ms);
				sysVo.boss_id = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //132
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// NPC records: string name comes directly after unikey, before int npcId. Then
				// uint mapid, int halfImgAtlas, string halfImgSprite, ints model and print, bool
				// is_job, byte model_url, readLoopInt change, int towards, bool function_show,
				// string function, ints enter_num and title, uint model_ratio, bool map_show, and
				// strings fixspeak and function_name.
				SysNpcVo sysVo = new SysNpcVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.npcId = proto_util.readInt(ms);
				sysVo.mapid = proto_util.readUInt(ms);
				sysVo.halfImgAtlas = proto_util.readInt(ms);
				sysVo.halfImgSprite = proto_util.readString(ms);
				sysVo.model = proto_util.readInt(ms);
				sysVo.print = proto_util.readInt(ms);
				sysVo.is_job = proto_util.readBool(ms);
				sysVo.model_url = proto_util.readUByte(ms);
				sysVo.change = DataRead_Ex.readLoopInt(ms);
				sysVo.towards = proto_util.readInt(ms);
				sysVo.function_show = proto_util.readBool(ms);
				sysVo.function = proto_util.readString(ms);
				sysVo.enter_num = proto_util.readInt(ms);
				sysVo.title = proto_util.readInt(ms);
				sysVo.model_ratio = proto_util.readUInt(ms);
				sysVo.map_show = proto_util.readBool(ms);
				sysVo.fixspeak = proto_util.readString(ms);
				sysVo.function_name = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //133
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint lvl, int exp, a readLoopUInt3 prize list, int map, and a
				// readLoopUInt2 display list.
				SysOffHookVo sysVo = new SysOffHookVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readUInt(ms);
				sysVo.exp = proto_util.readInt(ms);
				sysVo.prize = DataRead_Ex.readLoopUInt3(ms);
				sysVo.map = proto_util.readInt(ms);
				sysVo.display = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //134
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id, type, skill and qinmi, and a readLoopUInt2 goods list.
				SysPartnerSkillVo sysVo = new SysPartnerSkillVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.skill = proto_util.readInt(ms);
				sysVo.qinmi = proto_util.readInt(ms);
				sysVo.goods = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //135
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int type, string name, then seven ints money, diamond, icon, hot,
				// doublebonus, bonus and pay_mode.
				SysPay sysVo = new SysPay();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.money = proto_util.readInt(ms);
				sysVo.diamond = proto_util.readInt(ms);
				sysVo.icon = proto_util.readInt(ms);
				sysVo.hot = proto_util.readInt(ms);
				sysVo.doublebonus = proto_util.readInt(ms);
				sysVo.bonus = proto_util.readInt(ms);
				sysVo.pay_mode = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //136
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and lvl, a readLoopUInt2 goods list, and uint star.
				SysPolishControlVo sysVo = new SysPolishControlVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readUInt(ms);
				sysVo.goods = DataRead_Ex.readLoopUInt2(ms);
				sysVo.star = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //137
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: five uints id, attr, star, color and value, with no
				// variable-length fields.
				SysPolishVo sysVo = new SysPolishVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.attr = proto_util.readUInt(ms);
				sysVo.star = proto_util.readUInt(ms);
				sysVo.color = proto_util.readUInt(ms);
				sysVo.value = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //138
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id and string ui.
				SysPreLoadVo sysVo = new SysPreLoadVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.ui = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //139
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int money, then readLoopUInt lists diam and gold.
				SysPriceVo sysVo = new SysPriceVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.money = proto_util.readInt(ms);
				sysVo.diam = DataRead_Ex.readLoopUInt(ms);
				sysVo.gold = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //140
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints star and chance, readLoopUInt2 goods_re, readLoopUInt
				// goods_hold, readLoopUInt2 target, readLoopUInt effect, ints gold and level, and
				// readLoopUInt2 goods_tu.
				SysPurify sysVo = new SysPurify();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.star = proto_util.readInt(ms);
				sysVo.chance = proto_util.readInt(ms);
				sysVo.goods_re = DataRead_Ex.readLoopUInt2(ms);
				sysVo.goods_hold = DataRead_Ex.readLoopUInt(ms);
				sysVo.target = DataRead_Ex.readLoopUInt2(ms);
				sysVo.effect = DataRead_Ex.readLoopUInt(ms);
				sysVo.gold = proto_util.readInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.goods_tu = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //141
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id, strings question, answer_1 and answer_2, and int bingo.
				SysQuizVo sysVo = new SysQuizVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.question = proto_util.readString(ms);
				sysVo.answer_1 = proto_util.readString(ms);
				sysVo.answer_2 = proto_util.readString(ms);
				sysVo.bingo = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //142
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id, maintype and subtype, strings mainid and subid, and ints
				// priority and job.
				SysReadyLoadVo sysVo = new SysReadyLoadVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.maintype = proto_util.readInt(ms);
				sysVo.subtype = proto_util.readInt(ms);
				sysVo.mainid = proto_util.readString(ms);
				sysVo.subid = proto_util.readString(ms);
				sysVo.priority = proto_util.readInt(ms);
				sysVo.job = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //143
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, a readLoopUInt2 price list, uint type, a readLoopUInt
				// reward list, and string desc.
				SysRechargeBuyVo sysVo = new SysRechargeBuyVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.price = DataRead_Ex.readLoopUInt2(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt(ms);
				sysVo.desc = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //144
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string name, readLoopUInt icon, uint condition,
				// readLoopUInt3 reward, uint model_type, readLoopUInt model, uints zhanli and
				// model_ratio, a signed readLoopInt show_angle list, and int model_hight.
				SysRechargeVo sysVo = new SysRechargeVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = DataRead_Ex.readLoopUInt(ms);
				sysVo.condition = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt3(ms);
				sysVo.model_type = proto_util.readUInt(ms);
				sysVo.model = DataRead_Ex.readLoopUInt(ms);
				sysVo.zhanli = proto_util.readUInt(ms);
				sysVo.model_ratio = proto_util.readUInt(ms);
				sysVo.show_angle = DataRead_Ex.readLoopInt(ms);
				sysVo.model_hight = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //145
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: four uints id, attr, exp and item.
				SysRedCostVo sysVo = new SysRedCostVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.attr = proto_util.readUInt(ms);
				sysVo.exp = proto_util.readUInt(ms);
				sysVo.item = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //146
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, then five readLoopUInt lists base_attr, base_grow,
				// special_attr, special_grow and cost.
				SysRingVo sysVo = new SysRingVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.base_attr = DataRead_Ex.readLoopUInt(ms);
				sysVo.base_grow = DataRead_Ex.readLoopUInt(ms);
				sysVo.special_attr = DataRead_Ex.readLoopUInt(ms);
				sysVo.special_grow = DataRead_Ex.readLoopUInt(ms);
				sysVo.cost = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //147
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int JobId, strings Name and Model, int print, string SkillList,
				// and int weapon.
				SysRoleBaseInfoVo sysVo = new SysRoleBaseInfoVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.JobId = proto_util.readInt(ms);
				sysVo.Name = proto_util.readString(ms);
				sysVo.Model = proto_util.readString(ms);
				sysVo.print = proto_util.readInt(ms);
				sysVo.SkillList = proto_util.readString(ms);
				sysVo.weapon = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //148
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id, gold, level and power, readLoopUInt2 attr, readLoopUInt
				// need, string name, readLoopUInt2 base_attr, readLoopUInt cost, uints model and
				// model_ratio, readLoopUInt show_angle, and uint model_hight.
				SysRoleRebirthVo sysVo = new SysRoleRebirthVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.gold = proto_util.readUInt(ms);
				sysVo.level = proto_util.readUInt(ms);
				sysVo.power = proto_util.readUInt(ms);
				sysVo.attr = DataRead_Ex.readLoopUInt2(ms);
				sysVo.need = DataRead_Ex.readLoopUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.base_attr = DataRead_Ex.readLoopUInt2(ms);
				sysVo.cost = DataRead_Ex.readLoopUInt(ms);
				sysVo.model = proto_util.readUInt(ms);
				sysVo.model_ratio = proto_util.readUInt(ms);
				sysVo.show_angle = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_hight = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //149
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id and type, strings title, format and link, int beizhu, and
				// a readLoopUInt pos list.
				SysRumor sysVo = new SysRumor();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.title = proto_util.readString(ms);
				sysVo.format = proto_util.readString(ms);
				sysVo.link = proto_util.readString(ms);
				sysVo.beizhu = proto_util.readInt(ms);
				sysVo.pos = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //150
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint type, a readLoopUInt icon list, and a readLoopUInt3 reward
				// list.
				SysSevenDayRewardVo sysVo = new SysSevenDayRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.icon = DataRead_Ex.readLoopUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt3(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //151
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string name, uints type, subtype, level, tran and
				// condition, a readLoopUInt2 reward list, and string dec.
				SysSevenDayVo sysVo = new SysSevenDayVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.subtype = proto_util.readUInt(ms);
				sysVo.level = proto_util.readUInt(ms);
				sysVo.tran = proto_util.readUInt(ms);
				sysVo.condition = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.dec = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //152
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, byte order, name through readLoopString, strings icon and
				// time_desc, byte point, uint gift_bonus, and a readLoopUInt2 special_reward list.
				SysSideActivityVo sysVo = new SysSideActivityVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.order = proto_util.readUByte(ms);
				sysVo.name = DataRead_Ex.readLoopString(ms);
				sysVo.icon = proto_util.readString(ms);
				sysVo.time_desc = proto_util.readString(ms);
				sysVo.point = proto_util.readUByte(ms);
				sysVo.gift_bonus = proto_util.readUInt(ms);
				sysVo.special_reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //153
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, strings sugar_name and salt_name, and uints money,
				// base_reward, price and limit.
				SysSideBreakfastVo sysVo = new SysSideBreakfastVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.sugar_name = proto_util.readString(ms);
				sysVo.salt_name = proto_util.readString(ms);
				sysVo.money = proto_util.readUInt(ms);
				sysVo.base_reward = proto_util.readUInt(ms);
				sysVo.price = proto_util.readUInt(ms);
				sysVo.limit = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //154
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: bytes id and order, strings name and desc, uint icon, byte color,
				// readLoopUInt lists buff, buff_win and cost, and byte side.
				SysSideFoodVo sysVo = new SysSideFoodVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUByte(ms);
				sysVo.order = proto_util.readUByte(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.color = proto_util.readUByte(ms);
				sysVo.buff = DataRead_Ex.readLoopUInt(ms);
				sysVo.buff_win = DataRead_Ex.readLoopUInt(ms);
				sysVo.cost = DataRead_Ex.readLoopUInt(ms);
				sysVo.side = proto_util.readUByte(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //155
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: side as a byte and a readLoopUInt2 gift list.
				SysSideGiftVo sysVo = new SysSideGiftVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.side = proto_util.readUByte(ms);
				sysVo.gift = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //156
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: byte id, string name, byte rank, and uint reward.
				SysSideJobVo sysVo = new SysSideJobVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUByte(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.rank = proto_util.readUByte(ms);
				sysVo.reward = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //157
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: byte id and a readLoopUInt2 reward list.
				SysSideWeeklyVo sysVo = new SysSideWeeklyVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUByte(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //158
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: byte id, readLoopUInt2 lists daily and win, a readLoopUInt3 kill
				// list, and a readLoopUInt title list.
				SysSiegeRewardVo sysVo = new SysSiegeRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUByte(ms);
				sysVo.daily = DataRead_Ex.readLoopUInt2(ms);
				sysVo.win = DataRead_Ex.readLoopUInt2(ms);
				sysVo.kill = DataRead_Ex.readLoopUInt3(ms);
				sysVo.title = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //159
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints day, time and vip, and string goods.
				SysSignVo sysVo = new SysSignVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.day = proto_util.readInt(ms);
				sysVo.time = proto_util.readInt(ms);
				sysVo.vip = proto_util.readInt(ms);
				sysVo.goods = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //160
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Skill action records after unikey: int id, bools penetrate and immune_control,
				// string name, int action_id, readLoopInt movement, readLoopUInt use_eff, bools
				// use_eff_can_switch and use_eff_need_follow, int environ_eff, readLoopInt
				// warn_eff, readLoopInt2 lists process_eff and call_monster, readLoopUInt tar_eff,
				// and int buff_eff.
				SysSkillActionVo sysVo = new SysSkillActionVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.penetrate = proto_util.readBool(ms);
				sysVo.immune_control = proto_util.readBool(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.action_id = proto_util.readInt(ms);
				sysVo.movement = DataRead_Ex.readLoopInt(ms);
				sysVo.use_eff = DataRead_Ex.readLoopUInt(ms);
				sysVo.use_eff_can_switch = proto_util.readBool(ms);
				sysVo.use_eff_need_follow = proto_util.readBool(ms);
				sysVo.environ_eff = proto_util.readInt(ms);
				sysVo.warn_eff = DataRead_Ex.readLoopInt(ms);
				sysVo.process_eff = DataRead_Ex.readLoopInt2(ms);
				sysVo.call_monster = DataRead_Ex.readLoopInt2(ms);
				sysVo.tar_eff = DataRead_Ex.readLoopUInt(ms);
				sysVo.buff_eff = proto_util.readInt(ms);
				// Then ints bullet_x, bullet_y and impact_style, bool is_att, string shake, int
				// bullet_speed, bool IsBullet, and nine ints from BulletType through
				// BulletTravelDistance.
				sysVo.bullet_x = proto_util.readInt(ms);
				sysVo.bullet_y = proto_util.readInt(ms);
				sysVo.impact_style = proto_util.readInt(ms);
				sysVo.is_att = proto_util.readBool(ms);
				sysVo.shake = proto_util.readString(ms);
				sysVo.bullet_speed = proto_util.readInt(ms);
				sysVo.IsBullet = proto_util.readBool(ms);
				sysVo.BulletType = proto_util.readInt(ms);
				sysVo.check_delay = proto_util.readInt(ms);
				sysVo.check_time = proto_util.readInt(ms);
				sysVo.CheckInterval = proto_util.readInt(ms);
				sysVo.bullet_centre = proto_util.readInt(ms);
				sysVo.BulletWidth = proto_util.readInt(ms);
				sysVo.BulletHeight = proto_util.readInt(ms);
				sysVo.bullet_last = proto_util.readInt(ms);
				sysVo.BulletTravelDistance = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //161
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Skill base records after unikey: int id, strings name and desc, ints icon and
				// position, uint skill_group, int change_towards, bools can_follow and can_move,
				// uint continue_use_times, ints color, lvl and job, bool active, ints
				// reset_skillid, pre, next and evolve, string evo_relation, and ints point,
				// beiley, skill_lvl, type and subtype.
				SysSkillBaseVo sysVo = new SysSkillBaseVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.icon = proto_util.readInt(ms);
				sysVo.position = proto_util.readInt(ms);
				sysVo.skill_group = proto_util.readUInt(ms);
				sysVo.change_towards = proto_util.readInt(ms);
				sysVo.can_follow = proto_util.readBool(ms);
				sysVo.can_move = proto_util.readBool(ms);
				sysVo.continue_use_times = proto_util.readUInt(ms);
				sysVo.color = proto_util.readInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.job = proto_util.readInt(ms);
				sysVo.active = proto_util.readBool(ms);
				sysVo.reset_skillid = proto_util.readInt(ms);
				sysVo.pre = proto_util.readInt(ms);
				sysVo.next = proto_util.readInt(ms);
				sysVo.evolve = proto_util.readInt(ms);
				sysVo.evo_relation = proto_util.readString(ms);
				sysVo.point = proto_util.readInt(ms);
				sysVo.beiley = proto_util.readInt(ms);
				sysVo.skill_lvl = proto_util.readInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.subtype = proto_util.readInt(ms);
				// special_data uses readLoopUShort, a helper this method calls only here. Then
				// seventeen ints from damage_times through value, covering targeting, coverage,
				// float, stiffness, shield, knockback, spacing, need and key fields.
				sysVo.special_data = DataRead_Ex.readLoopUShort(ms);
				sysVo.damage_times = proto_util.readInt(ms);
				sysVo.target_type = proto_util.readInt(ms);
				sysVo.harm_ratio = proto_util.readInt(ms);
				sysVo.target_dir = proto_util.readInt(ms);
				sysVo.cover_width = proto_util.readInt(ms);
				sysVo.cover_height = proto_util.readInt(ms);
				sysVo.Floating_Value = proto_util.readInt(ms);
				sysVo.stiff_pro = proto_util.readInt(ms);
				sysVo.destroy_shield = proto_util.readInt(ms);
				sysVo.back_dis = proto_util.readInt(ms);
				sysVo.mon_spacing = proto_util.readInt(ms);
				sysVo.target_num = proto_util.readInt(ms);
				sysVo.need_type = proto_util.readInt(ms);
				sysVo.need_value = proto_util.readInt(ms);
				sysVo.att_type = proto_util.readInt(ms);
				sysVo.key = proto_util.readInt(ms);
				sysVo.value = proto_util.readInt(ms);
				// Next: readLoopUInt2 vs_special, ints data_per, blood_per and data_fixed,
				// readLoopUInt extra_fight_point, ints cd_public, cd and pet_reduce_cd, bool
				// need_slow_speed, int warn_time, bool can_break, and ints warn_prolong_time,
				// warn_eff, release_delay and spcID. warn_eff is a scalar here but a list in
				// SysSkillActionVo.
				sysVo.vs_special = DataRead_Ex.readLoopUInt2(ms);
				sysVo.data_per = proto_util.readInt(ms);
				sysVo.blood_per = proto_util.readInt(ms);
				sysVo.data_fixed = proto_util.readInt(ms);
				sysVo.extra_fight_point = DataRead_Ex.readLoopUInt(ms);
				sysVo.cd_public = proto_util.readInt(ms);
				sysVo.cd = proto_util.readInt(ms);
				sysVo.pet_reduce_cd = proto_util.readInt(ms);
				sysVo.need_slow_speed = proto_util.readBool(ms);
				sysVo.warn_time = proto_util.readInt(ms);
				sysVo.can_break = proto_util.readBool(ms);
				sysVo.warn_prolong_time = proto_util.readInt(ms);
				sysVo.warn_eff = proto_util.readInt(ms);
				sysVo.release_delay = proto_util.readInt(ms);
				sysVo.spcID = proto_util.readInt(ms);
				// Tail: readLoopInt spcArg, ints buff_condition and buff_target, readLoopInt
				// buff_id, readLoopUInt2 sound_id, readLoopUInt sound_hit, int hit_type, uint
				// shake (a string in SysSkillActionVo), bool need_keep, ints scale and
				// shield_ratio, bool is_normal_attack, and readLoopInt goods_need.
				sysVo.spcArg = DataRead_Ex.readLoopInt(ms);
				sysVo.buff_condition = proto_util.readInt(ms);
				sysVo.buff_target = proto_util.readInt(ms);
				sysVo.buff_id = DataRead_Ex.readLoopInt(ms);
				sysVo.sound_id = DataRead_Ex.readLoopUInt2(ms);
				sysVo.sound_hit = DataRead_Ex.readLoopUInt(ms);
				sysVo.hit_type = proto_util.readInt(ms);
				sysVo.shake = proto_util.readUInt(ms);
				sysVo.need_keep = proto_util.readBool(ms);
				sysVo.scale = proto_util.readInt(ms);
				sysVo.shield_ratio = proto_util.readInt(ms);
				sysVo.is_normal_attack = proto_util.readBool(ms);
				sysVo.goods_need = DataRead_Ex.readLoopInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //162
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, strings name and desc, uint icon, skill_group and lvl
				// through readUShort, byte job, uints next and refine_point, readUShort skill_lvl,
				// byte type, uints data_per and data_fixed, and readLoopUInt lists att and
				// extra_fight_point.
				SysSkillRefineVo sysVo = new SysSkillRefineVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.skill_group = proto_util.readUShort(ms);
				sysVo.lvl = proto_util.readUShort(ms);
				sysVo.job = proto_util.readUByte(ms);
				sysVo.next = proto_util.readUInt(ms);
				sysVo.refine_point = proto_util.readUInt(ms);
				sysVo.skill_lvl = proto_util.readUShort(ms);
				sysVo.type = proto_util.readUByte(ms);
				sysVo.data_per = proto_util.readUInt(ms);
				sysVo.data_fixed = proto_util.readUInt(ms);
				sysVo.att = DataRead_Ex.readLoopUInt(ms);
				sysVo.extra_fight_point = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //163
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string name, uint type, strings desc and upgrade_desc,
				// uints effect and color, a readLoopUInt3 grow list, uints swallow_exp, lvl_max
				// and next, and a readLoopUInt2 cost list.
				SysSoul sysVo = new SysSoul();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.upgrade_desc = proto_util.readString(ms);
				sysVo.effect = proto_util.readUInt(ms);
				sysVo.color = proto_util.readUInt(ms);
				sysVo.grow = DataRead_Ex.readLoopUInt3(ms);
				sysVo.swallow_exp = proto_util.readUInt(ms);
				sysVo.lvl_max = proto_util.readUInt(ms);
				sysVo.next = proto_util.readUInt(ms);
				sysVo.cost = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //164
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint equip and a readLoopUInt2 soul list.
				SysSoulEquipVo sysVo = new SysSoulEquipVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.equip = proto_util.readUInt(ms);
				sysVo.soul = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //165
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// No id field: unikey is followed by strings text and name, uint icon, string
				// action, uint effect, and a readLoopUInt2 target list.
				SysSpecialTaskVo sysVo = new SysSpecialTaskVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.text = proto_util.readString(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.action = proto_util.readString(ms);
				sysVo.effect = proto_util.readUInt(ms);
				sysVo.target = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //166
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int level, string name, byte color, readLoopUInt3 att, readLoopInt
				// goods, uints model, model_res and head_pic, readLoopUInt skill, uint
				// talent_skill, bool clear, readLoopInt bless_value, uint level_2, readLoopInt
				// lists aptitude_max and grow_max, readLoopInt2 rewards, and uints show_angle and
				// model_radio.
				SysSpellbook sysVo = new SysSpellbook();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.color = proto_util.readUByte(ms);
				sysVo.att = DataRead_Ex.readLoopUInt3(ms);
				sysVo.goods = DataRead_Ex.readLoopInt(ms);
				sysVo.model = proto_util.readUInt(ms);
				sysVo.model_res = proto_util.readUInt(ms);
				sysVo.head_pic = proto_util.readUInt(ms);
				sysVo.skill = DataRead_Ex.readLoopUInt(ms);
				sysVo.talent_skill = proto_util.readUInt(ms);
				sysVo.clear = proto_util.readBool(ms);
				sysVo.bless_value = DataRead_Ex.readLoopInt(ms);
				sysVo.level_2 = proto_util.readUInt(ms);
				sysVo.aptitude_max = DataRead_Ex.readLoopInt(ms);
				sysVo.grow_max = DataRead_Ex.readLoopInt(ms);
				sysVo.rewards = DataRead_Ex.readLoopInt2(ms);
				sysVo.show_angle = proto_util.readUInt(ms);
				sysVo.model_radio = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //167
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string quality_name, uints probability, attr_percent and
				// effect_id, and a readLoopUInt2 cost list.
				SysStarCarveVo sysVo = new SysStarCarveVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.quality_name = proto_util.readString(ms);
				sysVo.probability = proto_util.readUInt(ms);
				sysVo.attr_percent = proto_util.readUInt(ms);
				sysVo.effect_id = proto_util.readUInt(ms);
				sysVo.cost = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //168
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id, pro and pro_add, a readLoopUInt goods_re list, and uint
				// gold. Section 170 has the same fields but reads id, pro and pro_add as signed
				// ints.
				SysStarSoulChangeVo sysVo = new SysStarSoulChangeVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.pro = proto_util.readUInt(ms);
				sysVo.pro_add = proto_util.readUInt(ms);
				sysVo.goods_re = DataRead_Ex.readLoopUInt(ms);
				sysVo.gold = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //169
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int level, uint exp, and int percent, so sign changes from field
				// to field.
				SysStarSoulExpVo sysVo = new SysStarSoulExpVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.exp = proto_util.readUInt(ms);
				sysVo.percent = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //170
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id, lvl, pro and pro_add, a readLoopUInt goods_re list, and
				// uint gold.
				SysStarSoulRefineVo sysVo = new SysStarSoulRefineVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.pro = proto_util.readInt(ms);
				sysVo.pro_add = proto_util.readInt(ms);
				sysVo.goods_re = DataRead_Ex.readLoopUInt(ms);
				sysVo.gold = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //171
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: byte id, string name, int type, uint target, readLoopUInt2 lists
				// reward and path, and bool limit.
				SysStarWarVo sysVo = new SysStarWarVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUByte(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.target = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.path = DataRead_Ex.readLoopUInt2(ms);
				sysVo.limit = proto_util.readBool(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //172
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Apart from unikey, each record is one readLoopUInt2 item list.
				SysStoneHouseVo sysVo = new SysStoneHouseVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.item = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //173
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints type, lvl and cell_number, string talk, and twelve
				// readLoopUInt3 lists cell_1 to cell_12. All twelve are read whatever cell_number
				// holds, so every record in the stream must carry all twelve lists.
				SysStoresVo sysVo = new SysStoresVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.cell_number = proto_util.readInt(ms);
				sysVo.talk = proto_util.readString(ms);
				sysVo.cell_1 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.cell_2 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.cell_3 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.cell_4 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.cell_5 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.cell_6 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.cell_7 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.cell_8 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.cell_9 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.cell_10 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.cell_11 = DataRead_Ex.readLoopUInt3(ms);
				sysVo.cell_12 = DataRead_Ex.readLoopUInt3(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //174
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int strenlvl, strings silver and solid, int use_id, a readLoopInt
				// increment list, int success, and readLoopInt2 lists att and goods_tu.
				SysStrenthVo sysVo = new SysStrenthVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.strenlvl = proto_util.readInt(ms);
				sysVo.silver = proto_util.readString(ms);
				sysVo.solid = proto_util.readString(ms);
				sysVo.use_id = proto_util.readInt(ms);
				sysVo.increment = DataRead_Ex.readLoopInt(ms);
				sysVo.success = proto_util.readInt(ms);
				sysVo.att = DataRead_Ex.readLoopInt2(ms);
				sysVo.goods_tu = DataRead_Ex.readLoopInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //175
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, strings url and re_url, and uints priority and is_tan.
				SysSubcontractVo sysVo = new SysSubcontractVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.url = proto_util.readString(ms);
				sysVo.re_url = proto_util.readString(ms);
				sysVo.priority = proto_util.readUInt(ms);
				sysVo.is_tan = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //176
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string name, int color, uint star, a readLoopInt2 goods
				// list, int att, and a readLoopInt2 suit_att list.
				SysSuitVo sysVo = new SysSuitVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.color = proto_util.readInt(ms);
				sysVo.star = proto_util.readUInt(ms);
				sysVo.goods = DataRead_Ex.readLoopInt2(ms);
				sysVo.att = proto_util.readInt(ms);
				sysVo.suit_att = DataRead_Ex.readLoopInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //177
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Task records after unikey: int taskId, string name, uint npcStart, string
				// npcMid, uint npcEnd, int order, and seven strings change, trace_accept,
				// accept_text, trace_uncom, uncom_text, trace_com and com_text. npcMid is read as
				// text while npcStart and npcEnd are read as numbers.
				SysTask sysVo = new SysTask();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.taskId = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.npcStart = proto_util.readUInt(ms);
				sysVo.npcMid = proto_util.readString(ms);
				sysVo.npcEnd = proto_util.readUInt(ms);
				sysVo.order = proto_util.readInt(ms);
				sysVo.change = proto_util.readString(ms);
				sysVo.trace_accept = proto_util.readString(ms);
				sysVo.accept_text = proto_util.readString(ms);
				sysVo.trace_uncom = proto_util.readString(ms);
				sysVo.uncom_text = proto_util.readString(ms);
				sysVo.trace_com = proto_util.readString(ms);
				sysVo.com_text = proto_util.readString(ms);
				// Then ints type and subType, a readLoopUInt ins_req list, bools processShow and
				// auto_com, and seven talk strings: three for accept, three for completion, and
				// talk_mid.
				sysVo.type = proto_util.readInt(ms);
				sysVo.subType = proto_util.readInt(ms);
				sysVo.ins_req = DataRead_Ex.readLoopUInt(ms);
				sysVo.processShow = proto_util.readBool(ms);
				sysVo.auto_com = proto_util.readBool(ms);
				sysVo.talk_accept_1 = proto_util.readString(ms);
				sysVo.talk_accept_2 = proto_util.readString(ms);
				sysVo.talk_accept_3 = proto_util.readString(ms);
				sysVo.talk_com_1 = proto_util.readString(ms);
				sysVo.talk_com_2 = proto_util.readString(ms);
				sysVo.talk_com_3 = proto_util.readString(ms);
				sysVo.talk_mid = proto_util.readString(ms);
				// Then uints pre_task, next_task and give_goods, string talk_uncom, string level,
				// ints accept_icon, uncom_icon, com_icon and times, string kill_monster, uint
				// talk, and string req. level is read as text, not as a number.
				sysVo.pre_task = proto_util.readUInt(ms);
				sysVo.next_task = proto_util.readUInt(ms);
				sysVo.give_goods = proto_util.readUInt(ms);
				sysVo.talk_uncom = proto_util.readString(ms);
				sysVo.level = proto_util.readString(ms);
				sysVo.accept_icon = proto_util.readInt(ms);
				sysVo.uncom_icon = proto_util.readInt(ms);
				sysVo.com_icon = proto_util.readInt(ms);
				sysVo.times = proto_util.readInt(ms);
				sysVo.kill_monster = proto_util.readString(ms);
				sysVo.talk = proto_util.readUInt(ms);
				sysVo.req = proto_util.readString(ms);
				// Tail: ints exp, gold, diam, spirit and star, bool ir_pro_limit, string
				// item_reward, and ints guild_exp, guild_con and guild_mon_exp.
				sysVo.exp = proto_util.readInt(ms);
				sysVo.gold = proto_util.readInt(ms);
				sysVo.diam = proto_util.readInt(ms);
				sysVo.spirit = proto_util.readInt(ms);
				sysVo.star = proto_util.readInt(ms);
				sysVo.ir_pro_limit = proto_util.readBool(ms);
				sysVo.item_reward = proto_util.readString(ms);
				sysVo.guild_exp = proto_util.readInt(ms);
				sysVo.guild_con = proto_util.readInt(ms);
				sysVo.guild_mon_exp = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //178
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint taskId (a signed int in SysTask), string name, uints model,
				// print, model_ratio and speed, and a readLoopUInt map list.
				SysTaskConveyVo sysVo = new SysTaskConveyVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.taskId = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.model = proto_util.readUInt(ms);
				sysVo.print = proto_util.readUInt(ms);
				sysVo.model_ratio = proto_util.readUInt(ms);
				sysVo.speed = proto_util.readUInt(ms);
				sysVo.map = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //179
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and order.
				SysTaskOrderVo sysVo = new SysTaskOrderVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.order = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //180
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id, strings mon, reward_show and first_reward, int group, and
				// string group_name.
				SysTeamDungeonVo sysVo = new SysTeamDungeonVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.mon = proto_util.readString(ms);
				sysVo.reward_show = proto_util.readString(ms);
				sysVo.first_reward = proto_util.readString(ms);
				sysVo.group = proto_util.readInt(ms);
				sysVo.group_name = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //181
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id, type and map, string describe, and readLoopUInt2 lists
				// condition and reward.
				SysTeamTaskVo sysVo = new SysTeamTaskVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.map = proto_util.readUInt(ms);
				sysVo.describe = proto_util.readString(ms);
				sysVo.condition = DataRead_Ex.readLoopUInt2(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //182
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id and map_id, string name, ints show, stage, layer and next,
				// string goods, a readLoopUInt3 show_item list, and ints spirit_point, soul_point
				// and rec_ability.
				SysThroughVo sysVo = new SysThroughVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.map_id = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.show = proto_util.readInt(ms);
				sysVo.stage = proto_util.readInt(ms);
				sysVo.layer = proto_util.readInt(ms);
				sysVo.next = proto_util.readInt(ms);
				sysVo.goods = proto_util.readString(ms);
				sysVo.show_item = DataRead_Ex.readLoopUInt3(ms);
				sysVo.spirit_point = proto_util.readInt(ms);
				sysVo.soul_point = proto_util.readInt(ms);
				sysVo.rec_ability = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //183
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int lvl and three strings interval, content and tips.
				SysTipsVo sysVo = new SysTipsVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.interval = proto_util.readString(ms);
				sysVo.content = proto_util.readString(ms);
				sysVo.tips = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //184
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id and type, strings name and intro, int res_id, strings
				// border_color, attr and attr_2, int capacity, string condition, and int
				// last_time.
				SysTitleVo sysVo = new SysTitleVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.intro = proto_util.readString(ms);
				sysVo.res_id = proto_util.readInt(ms);
				sysVo.border_color = proto_util.readString(ms);
				sysVo.attr = proto_util.readString(ms);
				sysVo.attr_2 = proto_util.readString(ms);
				sysVo.capacity = proto_util.readInt(ms);
				sysVo.condition = proto_util.readString(ms);
				sysVo.last_time = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //185
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int type, string name, then int id, which comes after name here.
				// ints gold_reward, and strings desc and goods_reward follow.
				SysTopFightRewardVo sysVo = new SysTopFightRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.gold_reward = proto_util.readInt(ms);
				sysVo.desc = proto_util.readString(ms);
				sysVo.goods_reward = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //186
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id, type, sub_type and level, string name, bool show, uint
				// effect, and bool map_show.
				SysTransPosVo sysVo = new SysTransPosVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.sub_type = proto_util.readInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.show = proto_util.readBool(ms);
				sysVo.effect = proto_util.readUInt(ms);
				sysVo.map_show = proto_util.readBool(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //187
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id, string name, ints type, subType, delay, interval and
				// range, string data, int res, uint print, bools recycle and show_name, uints
				// model_radio and collect_time, string text, uint angle, and string action.
				SysTrapVo sysVo = new SysTrapVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.subType = proto_util.readInt(ms);
				sysVo.delay = proto_util.readInt(ms);
				sysVo.interval = proto_util.readInt(ms);
				sysVo.range = proto_util.readInt(ms);
				sysVo.data = proto_util.readString(ms);
				sysVo.res = proto_util.readInt(ms);
				sysVo.print = proto_util.readUInt(ms);
				sysVo.recycle = proto_util.readBool(ms);
				sysVo.show_name = proto_util.readBool(ms);
				sysVo.model_radio = proto_util.readUInt(ms);
				sysVo.collect_time = proto_util.readUInt(ms);
				sysVo.text = proto_util.readString(ms);
				sysVo.angle = proto_util.readUInt(ms);
				sysVo.action = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //188
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id and two bytes type and subtype.
				SysTreasurePreview sysVo = new SysTreasurePreview();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUByte(ms);
				sysVo.subtype = proto_util.readUByte(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //189
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Same reader sequence as section 32, with trump and trump_res in the dancer
				// slots. The two blocks must change together if the shared layout changes.
				SysTrumpAdvance sysVo = new SysTrumpAdvance();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.color = proto_util.readUByte(ms);
				sysVo.att = DataRead_Ex.readLoopUInt3(ms);
				sysVo.goods = DataRead_Ex.readLoopInt(ms);
				sysVo.trump = proto_util.readInt(ms);
				sysVo.trump_res = proto_util.readInt(ms);
				sysVo.head_pic = proto_util.readInt(ms);
				sysVo.normal_skill = DataRead_Ex.readLoopUInt(ms);
				sysVo.talent_skill = proto_util.readUInt(ms);
				sysVo.speed = proto_util.readUInt(ms);
				sysVo.clear = proto_util.readBool(ms);
				sysVo.bless_value = DataRead_Ex.readLoopInt(ms);
				sysVo.level_2 = proto_util.readUInt(ms);
				sysVo.aptitude_max = DataRead_Ex.readLoopInt(ms);
				sysVo.grow_max = DataRead_Ex.readLoopInt(ms);
				sysVo.rewards = DataRead_Ex.readLoopInt2(ms);
				sysVo.show_angle = proto_util.readUInt(ms);
				sysVo.model_radio = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //190
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// Same readers as section 128: ints id, lvl and pro, a readLoopInt goods list, and
				// ints grade, plus and plus_every.
				SysTrumpStar sysVo = new SysTrumpStar();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.lvl = proto_util.readInt(ms);
				sysVo.pro = proto_util.readInt(ms);
				sysVo.goods = DataRead_Ex.readLoopInt(ms);
				sysVo.grade = proto_util.readInt(ms);
				sysVo.plus = proto_util.readInt(ms);
				sysVo.plus_every = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //191
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and model, readLoopUInt trump_res and head_pic,
				// readLoopInt model_ratio, uint model_show, string name, uint soul_id, bytes
				// compound_soul and resolve_soul, and readLoopUInt normal_skill. Then uint
				// talent_skill, speed as a readLoopUInt list, readLoopUInt2 att, readLoopUInt
				// effect and rebirth_cost, readLoopUInt2 rebirth_limit, int image_size, uint
				// show_angle and byte qlty.
				SysTrumpVo sysVo = new SysTrumpVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.model = proto_util.readUInt(ms);
				sysVo.trump_res = DataRead_Ex.readLoopUInt(ms);
				sysVo.head_pic = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_ratio = DataRead_Ex.readLoopInt(ms);
				sysVo.model_show = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.soul_id = proto_util.readUInt(ms);
				sysVo.compound_soul = proto_util.readUByte(ms);
				sysVo.resolve_soul = proto_util.readUByte(ms);
				sysVo.normal_skill = DataRead_Ex.readLoopUInt(ms);
				sysVo.talent_skill = proto_util.readUInt(ms);
				sysVo.speed = DataRead_Ex.readLoopUInt(ms);
				sysVo.att = DataRead_Ex.readLoopUInt2(ms);
				sysVo.effect = DataRead_Ex.readLoopUInt(ms);
				sysVo.rebirth_cost = DataRead_Ex.readLoopUInt(ms);
				sysVo.rebirth_limit = DataRead_Ex.readLoopUInt2(ms);
				sysVo.image_size = proto_util.readInt(ms);
				sysVo.show_angle = proto_util.readUInt(ms);
				sysVo.qlty = proto_util.readUByte(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //192
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, byte group, string name, uints map and monster, a
				// readLoopUInt2 reward list, and a readLoopUInt show_effect list.
				SysUnlimitedChallenge sysVo = new SysUnlimitedChallenge();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.group = proto_util.readUByte(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.map = proto_util.readUInt(ms);
				sysVo.monster = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.show_effect = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //193
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and guide_type, strings name and name_to, and uints
				// guide_to, level, time, role_level and task_type.
				SysUpgrade sysVo = new SysUpgrade();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.guide_type = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.name_to = proto_util.readString(ms);
				sysVo.guide_to = proto_util.readUInt(ms);
				sysVo.level = proto_util.readUInt(ms);
				sysVo.time = proto_util.readUInt(ms);
				sysVo.role_level = proto_util.readUInt(ms);
				sysVo.task_type = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //194
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints type and vip, and string value.
				SysVipDroitVo sysVo = new SysVipDroitVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.vip = proto_util.readInt(ms);
				sysVo.value = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //195
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint level, readLoopUInt lists reward and model, uint model_type,
				// strings pic_left and pic_right, a readLoopInt height_show list, and uint
				// model_size.
				SysVipGiftVo sysVo = new SysVipGiftVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.level = proto_util.readUInt(ms);
				sysVo.reward = DataRead_Ex.readLoopUInt(ms);
				sysVo.model = DataRead_Ex.readLoopUInt(ms);
				sysVo.model_type = proto_util.readUInt(ms);
				sysVo.pic_left = proto_util.readString(ms);
				sysVo.pic_right = proto_util.readString(ms);
				sysVo.height_show = DataRead_Ex.readLoopInt(ms);
				sysVo.model_size = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //196
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id and vip, string describe, int exp, string reward, and int
				// diam_bonus.
				SysVipInfoVo sysVo = new SysVipInfoVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.vip = proto_util.readInt(ms);
				sysVo.describe = proto_util.readString(ms);
				sysVo.exp = proto_util.readInt(ms);
				sysVo.reward = proto_util.readString(ms);
				sysVo.diam_bonus = proto_util.readInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //197
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and exp, three readLoopUInt lists goods_re1 to goods_re3,
				// and uint gold_re.
				SysWardrobeStr sysVo = new SysWardrobeStr();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.exp = proto_util.readUInt(ms);
				sysVo.goods_re1 = DataRead_Ex.readLoopUInt(ms);
				sysVo.goods_re2 = DataRead_Ex.readLoopUInt(ms);
				sysVo.goods_re3 = DataRead_Ex.readLoopUInt(ms);
				sysVo.gold_re = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //198
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and job, string name, and readLoopUInt lists form and
				// effect.
				SysWardrobeSuit sysVo = new SysWardrobeSuit();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.job = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.form = DataRead_Ex.readLoopUInt(ms);
				sysVo.effect = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //199
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id, string name, uints job and icon, bytes color and order,
				// uints resource_id, print and type, then readLoopUInt att, readLoopUInt2 att_2,
				// readLoopUInt str and readLoopUInt2 star_att. After those come uint renew,
				// readLoopUInt2 enchant, uint skin_effect, bool is_show_anyway and uint piece.
				SysWardrobeVo sysVo = new SysWardrobeVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.job = proto_util.readUInt(ms);
				sysVo.icon = proto_util.readUInt(ms);
				sysVo.color = proto_util.readUByte(ms);
				sysVo.order = proto_util.readUByte(ms);
				sysVo.resource_id = proto_util.readUInt(ms);
				sysVo.print = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.att = DataRead_Ex.readLoopUInt(ms);
				sysVo.att_2 = DataRead_Ex.readLoopUInt2(ms);
				sysVo.str = DataRead_Ex.readLoopUInt(ms);
				sysVo.star_att = DataRead_Ex.readLoopUInt2(ms);
				sysVo.renew = proto_util.readUInt(ms);
				sysVo.enchant = DataRead_Ex.readLoopUInt2(ms);
				sysVo.skin_effect = proto_util.readUInt(ms);
				sysVo.is_show_anyway = proto_util.readBool(ms);
				sysVo.piece = proto_util.readUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //200
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int level, name through readLoopString, byte color, readLoopUInt3
				// att, readLoopInt lists goods, resource_id and print, bool clear, readLoopInt
				// bless_value, uint level_2, readLoopInt lists skill, aptitude_max and grow_max,
				// and readLoopInt2 rewards.
				SysWeaponAadvance sysVo = new SysWeaponAadvance();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.name = DataRead_Ex.readLoopString(ms);
				sysVo.color = proto_util.readUByte(ms);
				sysVo.att = DataRead_Ex.readLoopUInt3(ms);
				sysVo.goods = DataRead_Ex.readLoopInt(ms);
				sysVo.resource_id = DataRead_Ex.readLoopInt(ms);
				sysVo.print = DataRead_Ex.readLoopInt(ms);
				sysVo.clear = proto_util.readBool(ms);
				sysVo.bless_value = DataRead_Ex.readLoopInt(ms);
				sysVo.level_2 = proto_util.readUInt(ms);
				sysVo.skill = DataRead_Ex.readLoopInt(ms);
				sysVo.aptitude_max = DataRead_Ex.readLoopInt(ms);
				sysVo.grow_max = DataRead_Ex.readLoopInt(ms);
				sysVo.rewards = DataRead_Ex.readLoopInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //201
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uint id and seven strings read in weekday order from monday to
				// sunday.
				SysWeekActivityVo sysVo = new SysWeekActivityVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.monday = proto_util.readString(ms);
				sysVo.tuesday = proto_util.readString(ms);
				sysVo.wednesday = proto_util.readString(ms);
				sysVo.thursday = proto_util.readString(ms);
				sysVo.friday = proto_util.readString(ms);
				sysVo.saturday = proto_util.readString(ms);
				sysVo.sunday = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //202
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: ints id, group, type and map, string name, uint boss_num, ints
				// hard, max_harm and monster, a readLoopInt time list, and readLoopUInt2 lists
				// show_reward and show_reward2.
				SysWildBossVo sysVo = new SysWildBossVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.group = proto_util.readInt(ms);
				sysVo.type = proto_util.readInt(ms);
				sysVo.map = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.boss_num = proto_util.readUInt(ms);
				sysVo.hard = proto_util.readInt(ms);
				sysVo.max_harm = proto_util.readInt(ms);
				sysVo.monster = proto_util.readInt(ms);
				sysVo.time = DataRead_Ex.readLoopInt(ms);
				sysVo.show_reward = DataRead_Ex.readLoopUInt2(ms);
				sysVo.show_reward2 = DataRead_Ex.readLoopUInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //203
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int level, string name, readLoopUInt3 att, readLoopInt goods, int
				// wing, bool clear, readLoopInt bless_value, uint level_2, readLoopInt lists
				// skill, aptitude_max and grow_max, and readLoopInt2 rewards. Unlike the other
				// advance tables, no color byte is read.
				SysWingGrowVo sysVo = new SysWingGrowVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.level = proto_util.readInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.att = DataRead_Ex.readLoopUInt3(ms);
				sysVo.goods = DataRead_Ex.readLoopInt(ms);
				sysVo.wing = proto_util.readInt(ms);
				sysVo.clear = proto_util.readBool(ms);
				sysVo.bless_value = DataRead_Ex.readLoopInt(ms);
				sysVo.level_2 = proto_util.readUInt(ms);
				sysVo.skill = DataRead_Ex.readLoopInt(ms);
				sysVo.aptitude_max = DataRead_Ex.readLoopInt(ms);
				sysVo.grow_max = DataRead_Ex.readLoopInt(ms);
				sysVo.rewards = DataRead_Ex.readLoopInt2(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //204
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: int id and string reward.
				SysWorldbossRewardVo sysVo = new SysWorldbossRewardVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readInt(ms);
				sysVo.reward = proto_util.readString(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            //205
			cname = proto_util.readString (ms);
			list = new Dictionary<uint, object> ();
			resultMap.Add (cname, list);
			count = proto_util.readUShort (ms);
			for(int i = 0; i < count ; i++){
				// After unikey: uints id and type, string name, uint model_type, and a
				// readLoopUInt model list.
				SysZeroGiftVo sysVo = new SysZeroGiftVo();
				sysVo.unikey = proto_util.readUInt(ms);
				sysVo.id = proto_util.readUInt(ms);
				sysVo.type = proto_util.readUInt(ms);
				sysVo.name = proto_util.readString(ms);
				sysVo.model_type = proto_util.readUInt(ms);
				sysVo.model = DataRead_Ex.readLoopUInt(ms);

                list.Add(sysVo.unikey , sysVo);
            }
            // Only the sections read above are consumed. Bytes left after the last section are
            // neither read nor checked, and the stream is not disposed before returning.
            return resultMap;
        }
    }
}
