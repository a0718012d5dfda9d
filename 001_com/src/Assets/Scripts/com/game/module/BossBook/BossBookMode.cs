/*
 * Keeps the player's boss handbook cards as sent by the server, and derives category progress,
 * attribute totals, combat power and red-dot hints from them and the static card tables. Assigning
 * ListBossBooks builds the category dictionary once and recomputes each category's level sum.
 * OnBossBookLvUp merges upgrade messages into that same list, refreshes progress, raises update
 * events and schedules a delayed red-dot check. The attribute methods share one layout:
 * att[i][j][0] is a property id and att[i][j][lvl] its value at that level, summed across cards by
 * property id. Methods that walk dic need ListBossBooks to have been assigned first.
 */
namespace Assets.Scripts.com.game.module.BossBook
{
    using Assets.Scripts.com.game.consts;
    using global::com.game;
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.vo;
    using Proto;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using UnityEngine;
    using XLua;

    public class BossBookMode : BaseMode<BossBookMode>
    {
        /// <summary>
        /// Category id to progress record. It stays null until the first ListBossBooks assignment,
        /// and after that it is built once and never rebuilt.
        /// </summary>
        private Dictionary<uint, BossBookVO> dic;
        /// <summary>
        /// Category table read in the constructor. ShowBossBookItem indexes it by position, so its
        /// argument must be below its count.
        /// </summary>
        private List<SysBossCardTypeVo> list;
        /// <summary>
        /// Set by getIsShowMainHhhd: true when some card below max level has at least as many
        /// fragments in the bag as its next upgrade needs.
        /// </summary>
        public bool ShowMainTips;
        private List<PCustomDataType.PBossHandbook> _ListBossBooks = null;

        public List<PCustomDataType.PBossHandbook> nowBossBooks;
        /// <summary>
        /// ShowRedPointNew uses only its Count and passes each index to ShowBossBookItem, which
        /// reads list.
        /// </summary>
        private List<SysBossCardTypeVo> Newlist;

        /// <summary>
        /// Event codes passed to DataUpdate. OnBossBookLvUp raises UPDATE_SLI then UPDATE_UPLVL,
        /// and DelayUpdateLv raises UPDATE_UPLVL again after the red-dot check.
        /// </summary>
        public const int UPDATE_INFO = 1;
        public const int UPDATE_UPLVL = 2;
        public const int UPDATE_SLI = 3;

        private bool readyUpdateLv;   //防止升级时反复刷新造成卡顿

        private List<SysBossCard> _list_sysMainInfo = null;

        private string[] colorString;

        public BossBookMode()
        {
           
            
            this.list = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
            this.Newlist= BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
            // Six localized labels, read through GetStringByColor.
            this.colorString = new string[] { LanguageManager.GetWord("BossBookMode_100"), LanguageManager.GetWord("BossBookMode_200"), LanguageManager.GetWord("BossBookMode_300"), LanguageManager.GetWord("BossBookMode_400"), LanguageManager.GetWord("BossBookMode_500"), LanguageManager.GetWord("BossBookMode_600") };
        }

        //根据索引判断是否有小红点
        public bool ShowBossBookItem(int num)
        {
            // num is a position in list, not a category id. The red dot shows if any card in that
            // category passes IsFullToUp.
            uint[] cards = this.list[num].boss_card;
            foreach (uint card in cards)
            {
                if (this.IsFullToUp(card))
                {
                    return true;
                }
            }
            return false;
        }

        //根据id判断是否有小红
        public bool IsFullToUp(uint id)
        {
            SysBossCard card = BaseDataMgr.instance.GetDataById<SysBossCard>(id);
            // A card is maxed when its level reaches the length of its number array, and maxed
            // cards never get a red dot. Otherwise a single fragment in the bag is enough; for
            // example, level 3 of 5 with one fragment gives true.
            bool flag = Singleton<BossBookMode>.Instance.GetBookLvlById(id) >= Singleton<BossBookMode>.Instance.GetMaxLevel(card);
            uint num2 = card.fragment;
            if (!flag)
            {
                if (Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(num2, -1) > 0)
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
            return false;
        }

        public override bool ShowTips
        {
            get
            {
                // The hint is gated by the level field of a fixed guide-limit record. Below that
                // player level, && skips the card scan and returns false.
                SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(0xb9);
                return ((limitVo.lvl <= MeVo.instance.Level) && this.ShowRedPointNew());
            }
        }

        public List<PCustomDataType.PBossHandbook> ListBossBooks
        {
            get
            {
                return this._ListBossBooks;
            }
            set
            {
                // InitDic must run before UpdateProgress, because UpdateProgress walks dic, which
                // is null before the first assignment.
                this._ListBossBooks = value;
                this.InitDic();
                this.UpdateProgress();
            }
        }

        /// <summary>
        /// Checks only cards the server has sent, while ShowRedPointNew checks every card in the
        /// category table, where unsent cards read as level 0.
        /// </summary>
        public bool ShowRedPoint()
        {
            if (this.ListBossBooks != null)
            {
                foreach (PCustomDataType.PBossHandbook handbook in this.ListBossBooks)
                {
                    if (this.IsFullToUp(handbook.id))
                    {
                        return true;
                    }
                }
            }
             
            
            
            return false;
        }


        public bool ShowRedPointNew()
        {
            if (this.Newlist != null)
            {
                for (int i = 0; i < this.Newlist.Count; i++)
                {
                    if (this.ShowBossBookItem(i))
                    {
                        return true;
                    }
                }
                
            }
          
            
            return false;
        }

        /// <summary>
        /// Rebuilds each category's cur from zero as the sum of the levels of its cards in
        /// ListBossBooks. For example, cards at levels 2 and 3 give cur 5.
        /// </summary>
        private void UpdateProgress()
        {
            foreach (BossBookVO vo in this.dic.Values)
            {
                vo.cur = 0;
                foreach (PCustomDataType.PBossHandbook handbook in this.ListBossBooks)
                {
                    if (vo.vo.boss_card.Contains<uint>(handbook.id))
                    {
                        vo.cur += handbook.lvl;
                    }
                }
            }
        }

        /// <summary>
        /// Adds lv to cur of each category whose card list contains key, so a card listed in two
        /// categories counts in both.
        /// </summary>
        private void UpdateProgress(uint key, uint lv)
        {
            foreach (BossBookVO vo in this.dic.Values)
            {
                if (vo.vo.boss_card.Contains<uint>(key))
                {
                    vo.cur += lv;
                }
            }
        }

        public void OnBossBookLvUp(BossHandbookUpgradeMsg_87_2 msg)
        {
            // The shared list is changed in place, so the setter (and its InitDic/UpdateProgress)
            // is not run here.
            List<PCustomDataType.PBossHandbook> listBossBooks = Singleton<BossBookMode>.Instance.ListBossBooks;
            bool flag = false;
            for (int i = 0; i < listBossBooks.Count; i++)
            {
                foreach (PCustomDataType.PBossHandbook handbook in msg.list)
                {
                    if (listBossBooks[i].id == handbook.id)
                    {
                        if (listBossBooks[i].lvl != handbook.lvl)
                        {
                            this.UpdateProgress(handbook.id, handbook.lvl - listBossBooks[i].num);
                           
                            listBossBooks[i].lvl = handbook.lvl;
                        }
                        // flag is set once any message entry matches a card already in the list.
                        // Only when none match are all message entries appended as new cards.
                        flag = true;
                        break;
                    }
                }
            }
            if (!flag)
            {
                for (int j = 0; j < msg.list.Count; j++)
                {
                    PCustomDataType.PBossHandbook item = new PCustomDataType.PBossHandbook();
                    item.id = msg.list[j].id;
                    item.lvl = msg.list[j].lvl;
                    listBossBooks.Add(item);
                    this.UpdateProgress(msg.list[j].id, msg.list[j].lvl);
                }
            }
            // This full recompute runs after the incremental updates and overwrites their cur
            // values, so cur ends as the plain level sum.
            this.UpdateProgress();
            base.DataUpdate(UPDATE_SLI, null);
            base.DataUpdate(UPDATE_UPLVL, null);
           
            // The red-dot refresh goes through a coroutine, so several upgrades inside the 0.2 s
            // window trigger it once.
            CoroutineManager.StartCoroutine(this.DelayUpdateLv(), true);
        }

        private IEnumerator DelayUpdateLv()
        {
            // While a wait is pending, new calls find the flag set and end at once. The flag
            // clears only after the check and the second UPDATE_UPLVL event.
            if (!this.readyUpdateLv)
            {
                this.readyUpdateLv = true;
                yield return new WaitForSeconds(0.2f);
                this.UpdateHhhd();
                base.DataUpdate(UPDATE_UPLVL, null);
                this.readyUpdateLv = false;
            }
        }

        /// <summary>
        /// Returns {sum of cur, sum of total} over all categories. For example, categories at 5/10
        /// and 3/8 give {8, 18}.
        /// </summary>
        public uint[] GetTotalProgress()
        {
            uint num = 0;
            uint num2 = 0;
            foreach (BossBookVO vo in this.dic.Values)
            {
                num += vo.cur;
                num2 += vo.total;
            }
            return new uint[] { num, num2 };
        }

        /// <summary>
        /// Returns null for a category id not in the table.
        /// </summary>
        public BossBookVO GetBossBookVOById(uint id)
        {
            if (this.dic.ContainsKey(id))
            {
                return this.dic[id];
            }
            return null;
        }

        private void InitDic()
        {
            List<SysBossCardTypeVo> dataListByType;
            // Built only on the first call. Each category's total is the sum of its cards' max
            // levels; number arrays of length 5 and 4 give total 9.
            if (this.dic == null)
            {
                dataListByType = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
                this.dic = new Dictionary<uint, BossBookVO>();
                foreach (SysBossCardTypeVo vo in dataListByType)
                {
                    BossBookVO vo2 = new BossBookVO();
                    this.dic[vo.id] = vo2;
                    vo2.vo = vo;
                    int total = 0;
                    foreach (uint id in vo.boss_card)
                    {
                        SysBossCard card = BaseDataMgr.instance.GetDataById<SysBossCard>(id);
                        total += GetMaxLevel(card);
                    }
                    vo2.total = (uint) total;
                }
            }
        }

        //根据id 获取等级
        public uint GetBookLvlById(uint id)
        {
            // Returns 0 before any data arrives or for a card not in the list. That is how
            // IsFullToUp and IsMaxLevel treat unsent cards.
            if (this.ListBossBooks == null)
            {
                return 0;
            }
            foreach (PCustomDataType.PBossHandbook handbook in this.ListBossBooks)
            {
                if (handbook.id == id)
                {
                    return handbook.lvl;
                }
            }
            return 0;
        }

        public int GetMaxLevel(SysBossCard vo)
        {
            // The length of number is both the max level and the index range that
            // getIsShowMainHhhd reads as the fragment cost of the next step.
            return vo.number.Length;
        }

        public bool IsMaxLevel(SysBossCard vo)
        {
            uint lvl = this.GetBookLvlById(vo.id);
            int max = this.GetMaxLevel(vo);
            return (lvl >= max);
        }

        /// <summary>
        /// 获取拥有的Boss卡属性和值，
        /// 用于计算角色属性
        /// </summary>

        public string GetHaveProSum()
        {
            // Sums each property over every owned card above level 0, then writes one formatted
            // line per property id. For example, two cards giving property 3 with 10 and 15 at
            // their levels produce one line of 25. Each att row must have more than lvl entries.
            string str = string.Empty;
            Dictionary<uint, uint> dictionary = new Dictionary<uint, uint>();
            foreach (PCustomDataType.PBossHandbook handbook in this.ListBossBooks)
            {
                if (handbook.lvl > 0)
                {
                    SysBossCard dataById = BaseDataMgr.instance.GetDataById<SysBossCard>(handbook.id);
                    for (int i = 0; i < dataById.att.Length; i++)
                    {
                        for (int j = 0; j < dataById.att[i].Length; j++)
                        {
                            if (!dictionary.ContainsKey(dataById.att[i][j][0]))
                            {
                                dictionary.Add(dataById.att[i][j][0], dataById.att[i][j][(int) handbook.lvl]);
                            }
                            else
                            {
                                uint num4 = dictionary[dataById.att[i][j][0]];
                                dictionary[dataById.att[i][j][0]] = num4 + dataById.att[i][j][(int) handbook.lvl];
                            }
                        }
                    }
                }
            }
            Dictionary<uint, uint>.KeyCollection.Enumerator enumerator = dictionary.Keys.GetEnumerator();
            while (enumerator.MoveNext())
            {
                uint current = enumerator.Current;
                object obj2 = str;
                object[] objArray1 = new object[] { obj2, VoUtils.RoleAttrFormat((PropertyConst)((int) current), (ulong) dictionary[current], true, true, false, ":", "[9d7354]{0}[-]", "[5b3818]{0}[-]", false), "\n" };
                str = string.Concat(objArray1);
            }
            return str;
        }

        /// <summary>
        /// 获取拥有的Boss卡属性和值，
        /// 用于计算角色属性
        /// </summary>
        public Dictionary<uint, uint> GetHaveProSumD()
        {
            // Same sums as GetHaveProSum, returned as the raw property-id to value map without
            // formatting.
            Dictionary<uint, uint> dictionary = new Dictionary<uint, uint>();
            foreach (PCustomDataType.PBossHandbook handbook in this.ListBossBooks)
            {
                if (handbook.lvl > 0)
                {
                    SysBossCard dataById = BaseDataMgr.instance.GetDataById<SysBossCard>(handbook.id);
                    for (int i = 0; i < dataById.att.Length; i++)
                    {
                        for (int j = 0; j < dataById.att[i].Length; j++)
                        {
                            if (!dictionary.ContainsKey(dataById.att[i][j][0]))
                            {
                                dictionary.Add(dataById.att[i][j][0], dataById.att[i][j][(int)handbook.lvl]);
                            }
                            else
                            {
                                uint num4 = dictionary[dataById.att[i][j][0]];
                                dictionary[dataById.att[i][j][0]] = num4 + dataById.att[i][j][(int) handbook.lvl];
                            }
                        }
                    }
                }
            }
            return dictionary;
        }
        
        /// <summary>
        /// 根据指定的Boss卡
        /// 获取拥有的Boss卡属性和值，
        /// 用于计算角色属性
        /// </summary>

        public string GetHaveProSum(uint[] monsters)
        {
            // Like the parameterless version, but only counts cards whose id is in monsters.
            string str = string.Empty;
            Dictionary<uint, uint> dictionary = new Dictionary<uint, uint>();
            foreach (PCustomDataType.PBossHandbook handbook in this.ListBossBooks)
            {
                if ((handbook.lvl > 0) && monsters.Contains<uint>(handbook.id))
                {
                    SysBossCard dataById = BaseDataMgr.instance.GetDataById<SysBossCard>(handbook.id);
                    for (int i = 0; i < dataById.att.Length; i++)
                    {
                        for (int j = 0; j < dataById.att[i].Length; j++)
                        {
                            if (!dictionary.ContainsKey(dataById.att[i][j][0]))
                            {
                                dictionary.Add(dataById.att[i][j][0], dataById.att[i][j][(int) handbook.lvl]);
                            }
                            else
                            {
                                uint num4 = dictionary[dataById.att[i][j][0]];
                                dictionary[dataById.att[i][j][0]] = num4 + dataById.att[i][j][(int) handbook.lvl];
                            }
                        }
                    }
                }
            }
            Dictionary<uint, uint>.KeyCollection.Enumerator enumerator = dictionary.Keys.GetEnumerator();
            while (enumerator.MoveNext())
            {
                uint current = enumerator.Current;
                object obj2 = str;
                object[] objArray1 = new object[] { obj2, VoUtils.RoleAttrFormat((PropertyConst) ((int) current), (ulong) dictionary[current], true, true, false, ":", "[9d7354]{0}[-]", "[5b3818]{0}[-]", false), "\n" };
                str = string.Concat(objArray1);
            }
            return str;
        }

        /// <summary>
        /// 根据指定的Boss卡
        /// 获取拥有的Boss卡属性和值，
        /// 用于计算角色属性
        /// </summary>
        public Dictionary<uint, uint> GetHaveProSumD(uint[] monsters)
        {
            // Like the parameterless GetHaveProSumD, but restricted to cards whose id is in
            // monsters.
            Dictionary<uint, uint> dictionary = new Dictionary<uint, uint>();
            foreach (PCustomDataType.PBossHandbook handbook in this.ListBossBooks)
            {
                if ((handbook.lvl > 0) && monsters.Contains<uint>(handbook.id))
                {
                    SysBossCard dataById = BaseDataMgr.instance.GetDataById<SysBossCard>(handbook.id);
                    for (int i = 0; i < dataById.att.Length; i++)
                    {
                        for (int j = 0; j < dataById.att[i].Length; j++)
                        {
                            if (!dictionary.ContainsKey(dataById.att[i][j][0]))
                            {
                                dictionary.Add(dataById.att[i][j][0], dataById.att[i][j][(int)handbook.lvl]);
                            }
                            else
                            { 
                                uint num4 = dictionary[dataById.att[i][j][0]];
                                dictionary[dataById.att[i][j][0]] = num4 + dataById.att[i][j][(int) handbook.lvl];
                            }
                        }
                    }
                }
            }
            return dictionary;
        }


        /// <summary>
        /// 根据等级得到属性文本描述
        /// </summary>
        public string GetAttrProStr(uint[][][] att, uint lvl , string split = "  " , string color1 = "[5b3818]{0}[-]" , string color2 = "[FFFFFF]{0}[-]")
        {
            string desc = string.Empty;
            // Produces nothing for level 0 or for a level at or past the length of att[0][0],
            // which is checked on the first row only. Rows of 6 entries (id plus 5 levels) allow
            // lvl 1 to 5.
            if ((att[0][0].Length > lvl) && (lvl > 0))
            {
                for (int i = 0; i < att.Length; i++)
                {
                    for (int j = 0; j < att[i].Length; j++)
                    {
                        // Each entry ends with split and then a newline.
                        desc = desc + VoUtils.RoleAttrFormat((PropertyConst) ((int) att[i][j][0]), (ulong) att[i][j][(int) lvl], false, true, false, ":", color1, color2, false) + split + "\n";
                    }
                }
            }
            return desc;
        }

        public string GetStringByColor(uint color)
        {
            // colorString has six entries and color 1 maps to index 0, so valid colors are 1 to 6.
            return this.colorString[color - 1];
        }

        public void request87_1()
        {
            // Builds the message with Module_87 and sends it over the game connection.
            MemoryStream stream = Module_87.write_87_1();
            AppNet.gameNet.send(stream);
        }

        public void request87_2(uint id)
        {
            // Sends the upgrade request for card id; results arrive through OnBossBookLvUp's
            // message type.
            MemoryStream stream = Module_87.write_87_2(id);
            AppNet.gameNet.send(stream);
        }

        public void UpdateHhhd()
        {
            this.getIsShowMainHhhd();
        }

        //更新小红点
        private void getIsShowMainHhhd()
        {
            // Here the bag must hold at least number[level] fragments, the cost of the next step.
            // For example, level 2 with number {5, 10, 20} needs 20.
            int packNum = 0;
            uint goodsNum = 0;
            bool isShow = false;
            List<SysBossCardTypeVo> list = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
            foreach (SysBossCardTypeVo vo in list)
            {
                foreach (uint uid in vo.boss_card)
                {
                    SysBossCard sysBossCard = BaseDataMgr.instance.GetDataById<SysBossCard>(uid);
                    packNum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(sysBossCard.fragment, -1);
                    // Maxed cards are skipped before indexing, so level stays below number.Length.
                    if (IsMaxLevel(sysBossCard))
                        continue;

                    uint level = getListBooksItem(sysBossCard);
                        
                    goodsNum = sysBossCard.number[level];
                    if (packNum >= goodsNum)
                    {
                        isShow = true;
                        // Leaves only the inner loop. Later categories are still scanned, but
                        // isShow stays true.
                        break;
                    }
                }
            }

            ShowMainTips = isShow;
        }

        //获取boss卡的战力
        public uint GetFightPoint()
        {
            // Builds the same per-property sums as GetHaveProSumD, keyed by PropertyConst with int
            // values. They are scored with the player's job attribute type and level.
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
            foreach (PCustomDataType.PBossHandbook handbook in this.ListBossBooks)
            {
                if (handbook.lvl > 0)
                {
                    SysBossCard dataById = BaseDataMgr.instance.GetDataById<SysBossCard>(handbook.id);

                    for (int i = 0; i < dataById.att.Length; i++)
                    {
                        for (int j = 0; j < dataById.att[i].Length; j++)
                        {
                            if (!attrDic.ContainsKey((PropertyConst) ((int) dataById.att[i][j][0])))
                            {
                                attrDic.Add((PropertyConst) ((int) dataById.att[i][j][0]),
                                    (int) dataById.att[i][j][(int) handbook.lvl]);
                            }
                            else
                            {
                                attrDic[(PropertyConst) ((int) dataById.att[i][j][0])] =
                                    attrDic[(PropertyConst) ((int) dataById.att[i][j][0])] +
                                    (int) dataById.att[i][j][(int) handbook.lvl];
                            }
                        }
                    }
                }
            }
            var typ = VoUtils.getAttType((int) MeVo.instance.job);
            return GoodsConst.CalcFightPoint(attrDic, typ, MeVo.instance.Level, true);
        }

        /// <summary>
        /// 得到ListBossBooks中对应boss的当前等级
        /// </summary>
        /// <param name="card"></param>
        private uint getListBooksItem(SysBossCard card)
        {
            // Same lookup as GetBookLvlById: 0 before data arrives or for an unsent card.
            if (this.ListBossBooks == null)
            {
                return 0;
            }
            foreach (PCustomDataType.PBossHandbook handbook in this.ListBossBooks)
            {
                if (handbook.id == card.id)
                {
                    return handbook.lvl;
                }
            }
            return 0;
        }
    }
}
