/*
 * Keeps the client-side state for star souls: the full bag list, a filtered and sorted view of it,
 * and copies of mounted souls that qualify for fumo or carve. It serves paging, property totals
 * and red-dot checks to the views. Server updates enter through updateSoulList, deleteItems and
 * the lock/succ/rate methods, which patch listNotFilter, re-sort when allowed, rebuild the
 * filtered list and then notify listeners with DataUpdateWithParam and an UPDATE_ code.
 * FilterSoulList always ends by rebuilding the equipped lists, so both views share one subtype
 * filter and sort mode. Paged fumo and carve views show equipped souls first, then bag souls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.SoulStar{
public class SoulStarMode:BaseMode<SoulStarMode>{
	public const int SOUL_STAR_MAX=8;

    /// <summary>
    /// Cache of equipment slots built by getEquipPos; null means the next call rebuilds it from
    /// RoleMode.
    /// </summary>
    private List<PEquipPos> equipInfos;

    /// <summary>
    /// Event codes for DataUpdateWithParam; the parameter depends on the code: LOCK sends the
    /// goods, AUTO_STOP the ushort code, FUMO_SUCC the attribute position as int, CARVE_SUCC a
    /// success bool, the rest null.
    /// </summary>
    public const int UPDATE_SOUL_STAR_VIEW = 1;
    public const int UPDATE_SOUL_STAR_EQUIP = 2;

    public const int UPDATE_SOUL_STAR_BAG = 3;

    public const int SOUL_STAR_STREN = 4;

    public const int UPDATE_SOUL_STAR_LOCK = 5;

    public const int ON_POP_TIP = 6;

    public const int UPDATE_SOUL_AUTO_STOP = 7;

    public const int UPDATE_SOUL_FUMO_SUCC = 8;

    public const int UPDATE_SOUL_CARVE_SUCC = 9;

    /// <summary>
    /// Soul slots per page for every paging method here; page numbers start at 1.
    /// </summary>
    public const int PER_PAGE = 12;

    /// <summary>
    /// Minimum smeltLvl for a soul to enter the fumo lists, in the bag filter and in
    /// resetEquipSouls alike.
    /// </summary>
    public const int FUMO_OPEN_LEVEL = 5;

	/// <summary>
	/// Carve lists need both this smeltLvl and a star of at least CARVE_OPEN_STAR, where the star
	/// is parsed from the item's value field.
	/// </summary>
	public const int CARVE_OPEN_LEVEL = 5;
	public int CARVE_OPEN_STAR = 4;

    /// <summary>
    /// Localized labels fetched once when the type is initialised.
    /// </summary>
    public static string[] SubTypeNames=new string[]{LanguageManager.GetWord("SoulStarMode_100"),LanguageManager.GetWord("SoulStarMode_200"),LanguageManager.GetWord("SoulStarMode_300"),LanguageManager.GetWord("SoulStarMode_400"),LanguageManager.GetWord("SoulStarMode_500"),LanguageManager.GetWord("SoulStarMode_600"),LanguageManager.GetWord("SoulStarMode_700"),LanguageManager.GetWord("SoulStarMode_800"),LanguageManager.GetWord("SoulStarMode_900"),LanguageManager.GetWord("SoulStarMode_1000")};
	/// <summary>
	/// One entry per level 1 to 5, read by getSoulGridByLevel at index level-1; each inner array is
	/// a group of cell numbers from 1 to 9, e.g. level 4 has four groups of two cells.
	/// </summary>
	public static List<int[][]> grids = new List<int[][]>() {
		new int[][]{
	   		new int[]{1,3,5,7,9}
		},
		new int[][]{
			new int[]{2,4,6,8}
	    },
	    new int[][]{
			new int[]{3,5,7}
	    },
	    new int[][]{
			new int[]{2,4},
			new int[]{3,5},
			new int[]{5,7},
			new int[]{6,8}
	    },
	    new int[][]{
			new int[]{1},
			new int[]{2},
			new int[]{3},
			new int[]{4},
			new int[]{5},
			new int[]{6},
			new int[]{7},
			new int[]{8},
			new int[]{9}
	    }
	};
    
    /// <summary>
    /// Counts the filtered list, so it needs FilterSoulList to have run at least once or list is
    /// still null.
    /// </summary>
    public int listCount
    {
	    get { return list.Count; }
    }
	/// <summary>
	/// Parallel to grids and indexed the same way: level 4 gives four coordinates in a 2x2 layout,
	/// level 5 nine in a 3x3 layout.
	/// </summary>
	public static List<Vector2[]>poses=new List<Vector2[]>(){
		new Vector2[]{
	   		 new Vector2(-109,69)
		},
		new Vector2[]{
			 new Vector2(-109,69)
	    },
	    new Vector2[]{
			 new Vector2(-109,69)
	    },
	    new Vector2[]{
			 new Vector2(-143,101),
			 new Vector2(-76,101),
			 new Vector2(-143,35),
			 new Vector2(-76,35),
	    },
	    new Vector2[]{
			 new Vector2(-165,130),
			 new Vector2(-108,130),
			 new Vector2(-50,130),
			 new Vector2(-165,69),
			 new Vector2(-108,69),
			 new Vector2(-50,69),
			 new Vector2(-165,7),
			 new Vector2(-108,7),
			 new Vector2(-50,7),
	    }
	};

	/**
	    返回最大魂星显示等级
	*/
	private int maxSoulStarLvl = 0;
	//魂星强化的消耗金钱
	public const int SOUL_STAR_STREN_PRICE_RATE=1000;

    //魂星品阶
    public byte StarStrenStarSelect= 1;
    //魂星等级
	public byte StarStrenLevelSelect = 1;

    //魂星强化页面的魂星列表
    private List<PGoods> list;

    //非过滤列表，保存所有魂星
    private List<PGoods> listNotFilter = null;

    //标记魂星稀有诛邪页面是否处于打开状态
    public bool isOpenRefineView = false;

    //标记sortChanged和非过滤列表的sortChanged是有区别的，意义也不同，需要注意
    public bool sortChanged;

    /// <summary>
    /// Per-tab PGoods copies of mounted souls, built by resetEquipSouls; one copy can sit in both
    /// lists. idPos maps a soul id to the equipment slot it is mounted on.
    /// </summary>
    private List<PGoods> equipSoulsFumo = null;
    private List<PGoods> equipCarveSouls = null;
    private Dictionary<uint, byte> idPos = null;

    /// <summary>
    /// Tab mode last applied by resetSort: isStren reverses the sort order, isFumo and isCarve
    /// narrow FilterSoulList.
    /// </summary>
    private bool isStren;
    private bool isFumo;
    private bool isCarve;

    /// <summary>
    /// level is 1-based; 0 or anything above 5 makes ElementAt throw.
    /// </summary>
    public int[][] getSoulGridByLevel(int level)
    {
        return grids.ElementAt(level - 1);
    }

    /// <summary>
    /// Same 1-based indexing as getSoulGridByLevel, so the two stay aligned.
    /// </summary>
    public Vector2[] getPos(int level)
    {
        return poses.ElementAt(level - 1);
    }

    /// <summary>
    /// Writes the new level and exp onto the matching equipment slot; if RoleMode has no slot for
    /// msg.pos nothing changes and no event is sent.
    /// </summary>
    public void updateSoulStarLevel(SmeltStarSoulStrenMsg_14_54 msg)
    {
        PEquipPos equipPos = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetEquipPos(msg.pos);
        if(null != equipPos)
        {
            equipPos.starSoulLvl = msg.lvl;
            equipPos.starSoulExp = msg.exp;
            DataUpdateWithParam(UPDATE_SOUL_STAR_VIEW, null);
        }
    }

    /// <summary>
    /// The maximum is the exp table's row count plus one, cached after the first call; e.g. 20 rows
    /// give 21, and an empty table gives 1.
    /// </summary>
    public int getMaxSoulStarLvl()
    {
        if(maxSoulStarLvl > 0)
        {
            return maxSoulStarLvl;
        }
        List<SysStarSoulExpVo> vos = BaseDataMgr.instance.GetDataListByType<SysStarSoulExpVo>();
        maxSoulStarLvl = vos.Count + 1;
        return maxSoulStarLvl;
    }

    /// <summary>
    /// Each id is looked up in the full bag list and removed if present; unknown ids are ignored,
    /// and nothing happens before the first bag list arrives. Removal keeps the order, so only a
    /// refilter is needed before the bag event.
    /// </summary>
    public void deleteItems(List<uint> ids)
    {
        if(null == listNotFilter)
        {
            return;
        }
        foreach(uint id in ids)
        {
            int pos = this.listNotFilter.FindIndex(gd =>
            {
                return gd.id == id;
            });
            if (pos >= 0)
            {
                this.listNotFilter.RemoveAt(pos);
            }
        }
        //完成刷新
        FilterSoulList();
        DataUpdateWithParam(UPDATE_SOUL_STAR_BAG, null);
    }

    /// <summary>
    /// 装备id在魂星复魔页面的第几页
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int getFumoPageById(uint id, bool isFumo)
    {
        int _pos = -1;
        int i = 0;
        List<PGoods> fumos = isFumo ? equipSoulsFumo : equipCarveSouls;
        if(null != fumos)
        {
            _pos = fumos.FindIndex(o => { return o.id == id; } );
            i = fumos.Count;
        }
        if (_pos == -1 && null != list)
        {
            _pos = list.FindIndex(o => { return o.id == id; });
            if(_pos != -1)
            {
                _pos += i;
            }
        }
        if (_pos < 0)
        {
            return -1;
        }
        int page = (_pos + PER_PAGE) / PER_PAGE;
        return page;
    }

    /// <summary>
    /// Page is 1-based: index 11 gives (11+12)/12 = 1, index 12 gives 2. Returns -1 with no list or
    /// an unknown id.
    /// </summary>
    public int getPageById(uint id)
    {
        if(null == list)
        {
            return -1;
        }
        int _pos = list.FindIndex(o => { return o.id == id; });
        if(_pos < 0)
        {
            return -1;
        }
        int page = (_pos + PER_PAGE) / PER_PAGE;
        return page;
    }

    /// <summary>
    /// The first call adopts the given list as the whole bag. Later calls are deltas: an unknown id
    /// with count above 0 is appended and passed to GetItemView; a known id is replaced in place,
    /// or dropped when its count is 0. GetItemView is opened once after all items are applied.
    /// </summary>
    public void updateSoulList(List<PGoods> goods)
    {
        if(null == listNotFilter)
        {
            listNotFilter = goods;
        }
        else
        {
            foreach(PGoods p in goods)
            {
                int _pos = this.listNotFilter.FindIndex(gd =>
                {
                    return gd.id == p.id;
                });
                if(_pos < 0)
                {
                    //保护，防止异常道具造成程序崩溃
                    if(p.count > 0)
                    {
                        this.listNotFilter.Add(p);
                        Singleton<GetItemView>.Instance.SetPGoods(p);
                    }
                }
                else
                {
                    PGoods srcItem = this.listNotFilter[_pos];
                    this.listNotFilter.RemoveAt(_pos);
                    if(p.count > 0)
                    {
                        this.listNotFilter.Insert(_pos, p);
                        if(p.count > srcItem.count)
                        {
                            // The old object is no longer in the list, so it is reused to carry
                            // only the gain to GetItemView; e.g. count 3 to 5 shows 2.
                            srcItem.count = (ushort)(p.count - srcItem.count);
                            Singleton<GetItemView>.Instance.SetPGoods(srcItem);
                        }
                    }
                }
            }
            Singleton<GetItemView>.Instance.OpenView();
        }

        // While the refine view is open the order is left as is and sortChanged marks the pending
        // sort, which resetSort applies later.
        if(!isOpenRefineView)
        {
            sortSoulList();
        }
        else
        {
            sortChanged = true;
        }
        FilterSoulList();
        DataUpdateWithParam(UPDATE_SOUL_STAR_BAG, null);
    }

    /// <summary>
    /// 强化页签、诛邪页签默认排序为装备中、出战中的魂星
    /// </summary>
    public bool resetSort(bool isStren, bool isFumo, bool isCarve)
    {
        if(sortChanged || this.isStren != isStren || this.isFumo != isFumo || this.isCarve != isCarve)
        {
            this.isStren = isStren;
            this.isFumo = isFumo;
            this.isCarve = isCarve;

            sortSoulList();
            FilterSoulList();

            sortChanged = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sorts the full bag in place; the order depends on isStren at the time of the call.
    /// </summary>
    public void sortSoulList()
    {
        if(null == listNotFilter)
        {
            return;
        }
        listNotFilter.Sort(sortFun);
    }

    /// <summary>
    /// 过滤处理
    /// </summary>
    void FilterSoulList()
    {
        if(null == listNotFilter)
        {
            return;
        }
        list = new List<PGoods>();
        for(int i = 0;i < listNotFilter.Count;++i)
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(listNotFilter[i].goodsId);
            if(isFumo && (listNotFilter[i].starSoul[0].smeltLvl < SoulStarMode.FUMO_OPEN_LEVEL))
            {//未开启复魔功能
                continue;
            }

            uint[][] costs = BaseDataMgr.instance.GetDataById<SysStarCarveVo>(1).cost;
            int j = 0;
            for (; j < costs.Length; j++)
            {
                if (costs[j].Length > 0)
                {
                    break;
                }
            }
            // int.Parse of the item value throws if that field is not a number.
            if ( isCarve && (listNotFilter[i].starSoul[0].smeltLvl < SoulStarMode.CARVE_OPEN_LEVEL || int.Parse(itemVo.value) < CARVE_OPEN_STAR))
            {//未开启诛邪功能
                continue;
            }

            if(filterSubType == 0)
            {
                list.Add(listNotFilter[i]);
            }
            else
            {
                if(itemVo.subtype == filterSubType)
                {
                    list.Add(listNotFilter[i]);
                }
            }
        }
        // Rebuilds the equipped lists so they follow the same filter and sort as the bag list.
        Singleton<SoulStarMode>.Instance.resetEquipSouls();
    }

    /// <summary>
    /// Subtype filter shared by FilterSoulList and resetEquipSouls; 0 disables it.
    /// </summary>
    byte filterSubType;
    /// <summary>
    /// Sends no event, so the caller redraws after the rebuild.
    /// </summary>
    public void UpdateFilterType(byte type)
    {
        filterSubType = type;
        FilterSoulList();
    }

    /// <summary>
    /// Orders by smeltLvl, then star (item value), then subtype, each descending. In stren mode the
    /// operands are swapped, which turns the whole order ascending: smelt 6 vs 4 gives -1 (6 first)
    /// normally, but 4 first in stren mode.
    /// </summary>
    private int sortFun(PGoods a, PGoods b)
    {
        if(isStren)
        {
            var item = a;
            a = b;
            b = item;
        }
        int a1 = a.starSoul[0].smeltLvl;
        int b1 = b.starSoul[0].smeltLvl;

        if(a1 > b1)
        {
            return -1;
        }
        else if(a1 < b1)
        {
            return 1;
        }

        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(a.goodsId);
        SysItemVo itemVo1 = BaseDataMgr.instance.GetDataById<SysItemVo>(b.goodsId);
        a1 = int.Parse(itemVo.value);
        b1 = int.Parse(itemVo1.value);

        if(a1 > b1)
        {
            return -1;
        }
        else if(a1 < b1)
        {
            return 1;
        }

        a1 = itemVo.subtype;
        b1 = itemVo1.subtype;
        if(a1 > b1)
        {
            return -1;
        }
        else if(a1 < b1)
        {
            return 1;
        }

        return 0;
    }

	/**
	    返回魂星页面最大页数
	*/
	public int getFumoMaxPage(bool isFumo)
	{
		int length = 0;
		if(list != null)
		{
			length = list.Count;
		}

	    List<PGoods> goods = isFumo ? equipSoulsFumo : equipCarveSouls;
		if (goods != null)
		{
			length += goods.Count;
		}

		if(length == 0)
		{
			return 1;
		}
			
		return (length + PER_PAGE - 1) / PER_PAGE;
	}

    /// <summary>
    /// The fumo list decides whenever it exists; the carve list is consulted only while the fumo
    /// list is null.
    /// </summary>
    public bool IsEquiped(PGoods p)
	{
		if (equipSoulsFumo != null)
		{
            return equipSoulsFumo.IndexOf(p) == -1 ? false : true;
		}
		else if (equipCarveSouls != null)
		{
			return equipCarveSouls.IndexOf(p) == -1 ? false : true;
		}
		return false;
	}
	/**
		返回指定页数的魂星列表
	*/
	public List<PGoods> getFumoSoulListByPage(int page,bool isFumo)
	{
		List<PGoods> goods = isFumo ? equipSoulsFumo : equipCarveSouls;
		if(list == null && goods == null)
		{
			//不可能发生
			return null;
		}
		int equipCount = 0;
		int bagCount = 0;

		if (goods != null)
		{
			equipCount += goods.Count;
		}

		if(list != null)
		{
			bagCount = list.Count;
		}

		int max = getFumoMaxPage(isFumo);
		// Only pages above the last are clamped; callers must pass pages from 1, or order goes
		// negative.
		if(page > max)
		{
			page = max;
		}
		int order = (page - 1) * PER_PAGE;
		int count = PER_PAGE;
		if (order < equipCount)
		{
			if (order + PER_PAGE > equipCount)
			{
				List<PGoods> ret = goods.GetRange(order, equipCount - order);
				if (list != null)
				{
					int orderBag = order + PER_PAGE - equipCount;
					if (orderBag > list.Count)
					{
						orderBag = list.Count;
					}
					var list1 = list.GetRange(0, orderBag);
					ret.AddRange(list1);
				}
				return ret;
			}
			return goods.GetRange(order, count);
		}
		order -= equipCount;
		if (order + PER_PAGE > list.Count)
		{
			count = list.Count - order;
		}
		return list.GetRange(order, count);
	}

	/**
		返回魂星页面最大页数
	*/
	public int getMaxPage ()
	{
		if(list == null)
		{
			return 1;
		}
		int length = list.Count;
		if(length == 0)
		{
			return 1;
		}
		return (length + PER_PAGE - 1) / PER_PAGE;
	}

	/**
		返回指定页数的魂星列表
	*/
	public List<PGoods> getSoulListByPage(int page)
	{
		if(list == null)
		{
			return null;
		}
		int max = getMaxPage();
		if(page > max)
		{
			page = max;
		}
		int order = (page - 1) * PER_PAGE;
		int count = PER_PAGE;
		if(order + PER_PAGE > list.Count)
		{
			count = list.Count - order;
		}
		return list.GetRange(order,count);
	}

    /// <summary>
    /// Line counts of the three columns from the last getPropDesc call.
    /// </summary>
    public int[] PropDescCount = new int[3]; 
    /// <summary>
    /// Builds three text columns: base values with attribute names, the bonus from the slot's
    /// soul-star level as "+n" lines, and the merged smelt attributes. Percent values are stored
    /// times 100, so 250 shows as 2.5%.
    /// </summary>
    public string[] getPropDesc(PEquipPos equipPos)
    {
        string[] descs = new string[3];
        descs[0] = descs[1] = descs[2] = string.Empty;
        var bv = getBaseValue(equipPos, true);
        foreach (PEquipAppraise pa in bv.Values)
        {
            string name = VoUtils.GetRoleAttr( pa.type);
            uint val = pa.val;
            descs[0] += ColorUtils.SetTextColor(name + "：",val+"\n","[9d7354]{0}[-]", string.Empty);
        }
        var addBv = getBaseValue(equipPos, false);
        foreach (PEquipAppraise pa in addBv.Values)
        {
            string name = VoUtils.GetRoleAttr(pa.type);
            uint val = pa.val;
            descs[1] += "+" + val + "\n";
        }
        List<KeyValuePair<string, PEquipAppraise>> list = getadditionValue(equipPos);
        // Stepping in threes with the bounds check still visits every entry once, in order.
        for (var i = 0; i < list.Count; i += 3)
        {
            for (var j = 0; j < 3; j++)
            {
                if (i + j >= list.Count)
                {
                    continue;
                }
                KeyValuePair<string, PEquipAppraise> o = list[i + j];
                PEquipAppraise pa = o.Value;
                string name = VoUtils.GetRoleAttr(pa.type);
                string val = pa.isPerc ? (((float)pa.val) / 100) + "%" : pa.val.ToString() ;
                descs[2] += ColorUtils.SetTextColor(name + "：",val + "\n","[9d7354]{0}[-]", string.Empty);
            }
        }
        PropDescCount = new int[3] { bv.Count, addBv.Count, list.Count };
        return descs;
    }

    /// <summary>
    /// attr_percent is scaled by 10000, so 1500 gives 1.15; with no carve row for the color the
    /// rate stays 1.
    /// </summary>
    public float getCarveRate(byte carveColor)
    {
        float rate = 1;
        SysStarCarveVo vo = BaseDataMgr.instance.GetDataById<SysStarCarveVo>(carveColor);
        if(vo != null)
        {
            rate = 1 + ((float)vo.attr_percent) * 1 / 10000;
        }
        return rate;
    }

    /**
        * 获取基础属性计算的下一等级魂星附属属性 
        * 例：附属属性1等级为3星时，为初始数值*3 + 初始数值 * 3 * 下一等级的倍数/10000
        * @param equipPos
        * @return 
        * 
        */
    private Dictionary<string,PEquipAppraise> getBaseValue(PEquipPos equipPos, bool isBase)
    {
        SysStarSoulExpVo exp_vo = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>((uint)equipPos.starSoulLvl);
        Dictionary<string, PEquipAppraise> ret = new Dictionary<string, PEquipAppraise>();
        foreach (PEquipStarSoul ess in equipPos.equipStarSoul)
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(ess.goodsId);
            int[] arr = StringUtils.GetArrayStringToInt(itemVo.attr);
            PEquipAppraise pa = new PEquipAppraise();
            pa.type = (byte)arr[0];
            uint nowVal = (uint)(Mathf.RoundToInt(arr[1] * ess.smeltLvl * getCarveRate(ess.carveColor)));
            // The product is taken in long so a large value times the percent does not overflow
            // uint.
            long addVal = (long)nowVal * exp_vo.percent / 10000;
            if (isBase)
            {
                pa.val = nowVal;
            }
            else
            {
                pa.val = (uint)addVal;
            }
                
            string key = arr[0] + "_" + false;
            ret[key] = pa;
        }
        return ret;
    }

    /**
        * 获取全属性加成line
        * @param equipPos
        * @return 
        * 
        */
    public List<KeyValuePair<string, PEquipAppraise>> getadditionValue(PEquipPos equipPos,bool sort=true)
    {
        Dictionary<string, PEquipAppraise> dict = new Dictionary<string, PEquipAppraise>();
        List<PEquipStarSoul> essList = equipPos.equipStarSoul;
        foreach (PEquipStarSoul ess in essList)
        {
            List<PEquipAppraise> ppaList = ess.smeltAttr;
            foreach (PEquipAppraise ppa in ppaList)
            {
                string key = ppa.type + "_" + ppa.isPerc;
                PEquipAppraise pa = null;
                if (dict.ContainsKey(key))
                {
                    pa = dict[key];
                    pa.val += ppa.val;
                }
                else
                {
                    pa = new PEquipAppraise();
                    pa.type = ppa.type;
                    pa.val = ppa.val;
                    pa.isPerc = ppa.isPerc;
                    dict[key] = pa;
                }
            }
        }
        List<KeyValuePair<string, PEquipAppraise>> ret = dict.ToList();
        if(sort)
        {
            SortUtils.sortProperty(ret);
        }
        return ret;
    }

    /// <summary>
    /// Same merge as getadditionValue, then adds base values from getBaseProp under matching keys;
    /// keys only found in the base map insert that map's objects. A null slot or one without souls
    /// gives an empty list.
    /// </summary>
    public List<KeyValuePair<string, PEquipAppraise>> getSoulStarProp(PEquipPos equipPos,bool sort=true)
    {
        Dictionary<string, PEquipAppraise> dict = new Dictionary<string, PEquipAppraise>();
        if(equipPos == null || equipPos.equipStarSoul.Count == 0)
        {
            return dict.ToList();
        }
        List<PEquipStarSoul> essList = equipPos.equipStarSoul;
        foreach (PEquipStarSoul ess in essList)
        {
            List<PEquipAppraise> ppaList = ess.smeltAttr;
            foreach (PEquipAppraise ppa in ppaList)
            {
                string key = ppa.type + "_" + ppa.isPerc;
                PEquipAppraise pa = null;
                if (dict.ContainsKey(key))
                {
                    pa = dict[key];
                    pa.val += ppa.val;
                }
                else
                {
                    pa = new PEquipAppraise();
                    pa.type = ppa.type;
                    pa.val = ppa.val;
                    pa.isPerc = ppa.isPerc;
                    dict[key] = pa;
                }
            }
        }
        Dictionary<string, PEquipAppraise> dt = getBaseProp(equipPos);
        foreach (string key in dt.Keys)
        {
            if (dict.ContainsKey(key))
            {
                dict[key].val += dt[key].val;
            }
            else
            {
                dict[key] = dt[key];
            }
        }
        List<KeyValuePair<string, PEquipAppraise>> ret = dict.ToList();
        if(sort)
        {
            SortUtils.sortProperty(ret);
        }
        return ret;
    }

    /**
        * 获取基础属性line
        * @param equipPos
        * @return 
        * 
     */
    private Dictionary<string,PEquipAppraise> getBaseProp(PEquipPos equipPos)
    {
        SysStarSoulExpVo exp_vo = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>((uint)equipPos.starSoulLvl);
        Dictionary<string, PEquipAppraise> ret = new Dictionary<string, PEquipAppraise>();
        foreach (PEquipStarSoul ess in equipPos.equipStarSoul)
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(ess.goodsId);
            int[] arr = StringUtils.GetArrayStringToInt(itemVo.attr);
            PEquipAppraise pa = new PEquipAppraise();
            pa.type = (byte)arr[0];
            int nowVal = arr[1] * (int)ess.smeltLvl;
            pa.val = (uint)(nowVal + nowVal * exp_vo.percent / 10000);
            string key = arr[0] + "_" + false;
            ret[key] = pa;
        }
        return ret;
    }

    /// <summary>
    /// One line per smelt attribute, colored by its color field, then localized placeholder lines
    /// for slots up to five. The line at addIndex is cut to its first showNum characters, clamped
    /// to its length, before coloring; the default showNum of 0 leaves that line empty.
    /// </summary>
    public string getSmeltPropDesc(PGoods p, string color1 = "[ffffff]",string color2 = "[7c7c7c]",int addIndex=-1,int showNum = 0)
    {
        string descs = string.Empty;
        List<PEquipAppraise> soulAppraise = p.starSoul[0].smeltAttr;
        for(int i = 0;i < soulAppraise.Count;++i)
        {
            PEquipAppraise attr = soulAppraise[i];

            string val = attr.isPerc ? ((float)attr.val) / 100 + "%" : attr.val.ToString();
            if (descs != string.Empty)
            {
                descs += "\n";
            }

            string txt = ColorUtils.GetEquipColor(attr.color, string.Format("{0}：{1}",VoUtils.GetRoleAttr(attr.type), val));
            if(addIndex == i)
            {
                txt = string.Format("{0}：{1}",VoUtils.GetRoleAttr(attr.type), val);
                if(showNum > txt.Length)
                {
                    showNum = txt.Length;
                }
                txt = txt.Substring(0,showNum);
                txt = ColorUtils.GetEquipColor(attr.color, txt);
            }
            descs += txt;
		}
        for(int i = soulAppraise.Count;i < 5;++i)
        {
            if (descs != string.Empty)
            {
                descs += "\n";
            }
            descs += string.Format(LanguageManager.GetWord("SoulStarTipsView_200"), color1, color2, i+1);
        }
        return descs;
    }

	/**
	    获取指定星级、等级魂星升级需要的数据
	*/
	public SysStarSoulRefineVo getRefineVo(int star,int lv)
	{
        List<SysStarSoulRefineVo> vos = BaseDataMgr.instance.GetDataListByType<SysStarSoulRefineVo>();
        foreach(SysStarSoulRefineVo vo in vos)
        {
            if(vo.id == star && vo.lvl == lv)
            {
                return vo;
            }
        }
        return null;
	}

    /// <summary>
    /// Searches only the full bag list, so it needs a bag list to have arrived.
    /// </summary>
    public void updateSoulStarLock(uint id,bool isLock)
    {
        PGoods p = listNotFilter.Find(item => { return item.id == id; });
        if(null != p)
        {
            p.starSoul[0].isLocked = isLock;
            DataUpdateWithParam(UPDATE_SOUL_STAR_LOCK,p);
        }
    }

    public void updateAutoStor(ushort code)
    {
        DataUpdateWithParam(UPDATE_SOUL_AUTO_STOP,code);
    }

    /// <summary>
    /// pos is 1-based into smeltAttr and only the first new attribute is used. Falls back to the
    /// equipped fumo copy; that copy shares its smeltAttr list with the mounted soul, so the
    /// mounted soul sees the change. Afterwards proAdd is reset to 0.
    /// </summary>
    public void updateFumoSucc(uint id, byte pos, List<PEquipAppraise> newAttr)
    {
        var p = listNotFilter.Find(item => { return item.id == id; });
        if (null == p && null != equipSoulsFumo)
        {
            p = equipSoulsFumo.Find(item => { return item.id == id; });
        }
        if (null != p)
        {
            p.starSoul[0].smeltAttr[pos-1] = newAttr[0];
            DataUpdateWithParam(UPDATE_SOUL_FUMO_SUCC, (int)pos);
            updateAddRate(id,0,true);
        }
    }

    /// <summary>
    /// The event carries whether the carve took hold and is sent for failures too.
    /// </summary>
    public void updateCarveSucc(uint id, byte carveColor)
    {
        var p = listNotFilter.Find(item => { return item.id == id; });
        if (null == p && null != equipCarveSouls)
        {
            p = equipCarveSouls.Find(item => { return item.id == id; });
        }
        if (null != p)
        {
            bool succ = false;
            if (carveColor > 0)
            {
                p.starSoul[0].carveColor = carveColor;//0表示失败
                succ = true;
            }
            DataUpdateWithParam(UPDATE_SOUL_CARVE_SUCC, succ);
        }
    }

    /// <summary>
    /// 更新魂星上元的时间(解封时更新)
    /// </summary>
    /// <param name="id"></param>
    /// <param name="addRate"></param>
    public void updateAddRate(uint id, uint addRate,bool findFromEquip = false)
    {
        var p = listNotFilter.Find(item => { return item.id == id; });
        if(null == p && findFromEquip && null != equipSoulsFumo)
        {
            p = equipSoulsFumo.Find(item => { return item.id == id; });
            if(null != p)
            {
                updateEquipsoulRate(id,addRate);
            }
        }
        if(null != p)
        {
            p.starSoul[0].proAdd = addRate;
            DataUpdateWithParam(UPDATE_SOUL_STAR_BAG, null);
        }
    }

    /// <summary>
    /// The slot is at max level when the exp table has no row for the next level.
    /// </summary>
    public bool isMaxLevel(PEquipPos equipPos)
    {
        uint temp = equipPos.starSoulLvl;
        SysStarSoulExpVo vo = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>(temp + 1);
        if (null == vo)
        {
            return true;
        }
        return false;
    }

    /**
        刷新装备魂星数据
    */
    public void updateEquip()
    {
        Singleton<SoulStarMode>.Instance.clearEquipInfos();
        Singleton<SoulStarMode>.Instance.DataUpdateWithParam(UPDATE_SOUL_STAR_EQUIP, null);
    }

    /// <summary>
    /// Updates the first matching soul in each slot.
    /// </summary>
    private void updateEquipsoulRate(uint id,uint rate)
    {
        List<PEquipPos> pos = getEquipPos();
        foreach(PEquipPos p in pos)
        {
            List<PEquipStarSoul> tmplist = p.equipStarSoul;
            if (tmplist != null && tmplist.Count > 0)
            {
                foreach (PEquipStarSoul ss in tmplist)
                {
                    if (ss.id == id)
                    {
                        ss.proAdd = rate;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取装备上魂星，用于刷新魂星复魔
    /// </summary>
    public void resetEquipSouls()
    {
        if (null == idPos)
        {
            idPos = new Dictionary<uint, byte>();
        }
        else
        {
            idPos.Clear();
        }
        if (null == equipSoulsFumo)
        {
            equipSoulsFumo = new List<PGoods>();
        }
        else
        {
            equipSoulsFumo.Clear();
        }
        if (null == equipCarveSouls)
        {
            equipCarveSouls = new List<PGoods>();
        }
        else
        {
            equipCarveSouls.Clear();
        }

        List<PEquipPos> posList = getEquipPos();
        PGoods p = null;
        foreach (PEquipPos pos in posList)
        {
            List<PEquipStarSoul> tmplist = pos.equipStarSoul;
            if (tmplist != null && tmplist.Count > 0)
            {
                foreach (PEquipStarSoul ss in tmplist)
                {
                    SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(ss.goodsId);
                    bool addFumo = ss.smeltLvl >= SoulStarMode.FUMO_OPEN_LEVEL;

                    uint[][] costs = BaseDataMgr.instance.GetDataById<SysStarCarveVo>(1).cost;
                    int i = 0;
                    for (; i < costs.Length; i++)
                    {
                        if (costs[i].Length > 0)
                        {
                            break;
                        }
                    }
                    bool addCarve = (ss.smeltLvl >= SoulStarMode.CARVE_OPEN_LEVEL && int.Parse(itemVo.value) >= CARVE_OPEN_STAR);
                    if (!addFumo && !addCarve)
                    {
                        continue;
                    }
                    if(filterSubType != 0 && itemVo.subtype != filterSubType)
                    {
                        continue;
                    }
                    p = new PGoods();
                    p.pos = ss.pos;
                    p.id = ss.id;
                    p.count = 1;
                    p.goodsId = ss.goodsId;
                    PStarSoul starSoul = new PStarSoul();
                    p.starSoul = new List<PStarSoul>() { starSoul };
                    starSoul.isLocked = false;
                    starSoul.proAdd = ss.proAdd;
                    starSoul.smeltLvl = ss.smeltLvl;
                    starSoul.smeltAttr = ss.smeltAttr;
                    starSoul.carveColor = ss.carveColor;

                    if(addFumo)
                    {
                        equipSoulsFumo.Add(p);
                    }
                    if(addCarve)
                    {
                        equipCarveSouls.Add(p);
                    }
                    // Records the slot for every soul kept, whichever list it joined.
                    idPos[ss.id] = pos.pos;
                }
            }
        }
        equipSoulsFumo.Sort(sortFun);
        equipCarveSouls.Sort(sortFun);
    }

    /// <summary>
    /// Returns 0 for unknown ids; idPos exists only after resetEquipSouls has run.
    /// </summary>
    public byte getPosById(uint id)
    {
        if (idPos.ContainsKey(id))
        {
            return idPos[id];
        }
        return 0;
    }

    /// <summary>
    /// Keeps RoleMode slots that are common equipment positions with an item in them, sorted by
    /// ascending pos and cached until clearEquipInfos.
    /// </summary>
    public List<PEquipPos> getEquipPos()
    {
        if (equipInfos != null)
        {
            return equipInfos;
        }
        List<PEquipPos> temp = Singleton<Com.Game.Module.Role.RoleMode>.Instance.equipPos;
        equipInfos = new List<PEquipPos>();
        foreach(PEquipPos pos in temp)
        {
            if(GoodsConst.IsCommonEquip(pos.pos) && GoodsConst.GetEquipByPos(pos.pos) != null)
            {
                equipInfos.Add(pos);
            }
        }
        equipInfos.Sort(comparePos);
        return equipInfos;
    }

    public void clearEquipInfos()
    {
        equipInfos = null;
    }

    /// <summary>
    /// Ascending by slot position.
    /// </summary>
    private int comparePos(PEquipPos a, PEquipPos b)
    {
        return a.pos > b.pos ? 1 : (a.pos < b.pos ? -1 : 0);
    }

    /// <summary>
    /// Builds a display copy of a mounted soul with count 1; id, pos and proAdd are not copied.
    /// With several matches the last one wins; null when none matches.
    /// </summary>
    public PGoods GetPGoodsById(uint id,PEquipPos equipPos)
    {
        PGoods temp = null;
        foreach (PEquipStarSoul pss in equipPos.equipStarSoul)
        {
            if (pss.id == id)
            {
                temp = new PGoods();
                temp.goodsId = pss.goodsId;
                temp.starSoul = new List<PStarSoul>();
                PStarSoul ss = new PStarSoul();
                ss.smeltLvl = pss.smeltLvl;
                ss.smeltAttr = pss.smeltAttr;
                ss.carveColor = pss.carveColor;
                temp.starSoul.Add(ss);
                temp.count = 1;
            }
        }
        return temp;
    }

    /// <summary>
    /// True as soon as any bag soul's refine row costs gold, the bag holds at least 10 of its first
    /// required item, and the player has that much gold. It scans the full bag, not the filtered
    /// one.
    /// </summary>
    public bool ShowSoulStarRefineHHHd()
    {
        if(null == list)
        {
            return false;
        }
        foreach(PGoods p in listNotFilter)
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);
            int smeltLvl = p.starSoul[0].smeltLvl;
            var refineVo = Singleton<SoulStarMode>.Instance.getRefineVo(int.Parse(itemVo.value),smeltLvl);
            if (refineVo.gold != 0 &&
                Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(refineVo.goods_re[0], -1) >= 10 &&
                MeVo.instance.gold >= refineVo.gold)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Needs at least 10 souls in the bag, then any slot whose current level has an exp row and at
    /// least 1000 x 100 = 100000 gold.
    /// </summary>
    public bool ShowStarStrenHHHd()
    {
        if(this.listNotFilter == null || this.listNotFilter.Count < 10)
        {
            return false;
        }
        foreach(PEquipPos p in getEquipPos())
        {
            if(BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>((uint)p.starSoulLvl) != null && 
                MeVo.instance.gold >= SoulStarMode.SOUL_STAR_STREN_PRICE_RATE * 100)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks equipped fumo copies first, then bag souls at FUMO_OPEN_LEVEL or above; each needs 10
    /// of the change row's first item, looked up by star, plus its gold cost.
    /// </summary>
    public bool ShowStarFuMoHHHd()
    {
        if(this.equipSoulsFumo == null && this.listNotFilter == null)
        {
            return false;
        }
        foreach(PGoods p in equipSoulsFumo)
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);
            uint temp = uint.Parse(itemVo.value);
            SysStarSoulChangeVo sysStarSoulChangeVo = BaseDataMgr.instance.GetDataById<SysStarSoulChangeVo>(temp);
            if (Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(sysStarSoulChangeVo.goods_re[0],-1) >= 10 &&
                MeVo.instance.gold >= sysStarSoulChangeVo.gold)
            {
                return true;
            }
        }
        foreach(PGoods p in listNotFilter)
        {
            if(p.starSoul[0].smeltLvl < SoulStarMode.FUMO_OPEN_LEVEL)
            {
                continue;
            }
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);
            uint temp = uint.Parse(itemVo.value);
            SysStarSoulChangeVo sysStarSoulChangeVo = BaseDataMgr.instance.GetDataById<SysStarSoulChangeVo>(temp);
            if (Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(sysStarSoulChangeVo.goods_re[0], -1) >= 10 &&
                MeVo.instance.gold >= sysStarSoulChangeVo.gold)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks up the next carve row (color + 1); souls with no such row are skipped. Bag souls must
    /// pass the same level and star gates as the carve list.
    /// </summary>
    public bool ShowStarCarveHHHD()
    {
        if (this.equipCarveSouls == null && this.listNotFilter == null)
        {
            return false;
        }
        foreach (PGoods p in equipCarveSouls)
        {
            SysStarCarveVo vo = BaseDataMgr.instance.GetDataById<SysStarCarveVo>(p.starSoul[0].carveColor + 1u);
            if (vo != null && Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(vo.cost[0][0], -1) >= 10)
            {
                return true;
            }
        }
        foreach (PGoods p in listNotFilter)
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);
            if (p.starSoul[0].smeltLvl < SoulStarMode.CARVE_OPEN_LEVEL || int.Parse(itemVo.value) < CARVE_OPEN_STAR)
            {
                continue;
            }
            SysStarCarveVo vo = BaseDataMgr.instance.GetDataById<SysStarCarveVo>(p.starSoul[0].carveColor + 1u);
            if (vo != null && Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(vo.cost[0][0], -1) >= 10)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Prefixes the quality name of the soul's current carve row, or nothing when there is none, to
    /// the level-formatted name colored by item color.
    /// </summary>
    public string GetSoulName(PGoods good)
    {
        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(good.goodsId);
        var vo = BaseDataMgr.instance.GetDataById<SysStarCarveVo>((uint)good.starSoul[0].carveColor);
        int level = good.starSoul[0].smeltLvl;
        string name = (vo != null ? vo.quality_name : null) + ColorUtils.GetEquipColor(itemVo.color, string.Format(LanguageManager.GetWord("SoulStarTipsView_100"), level) + itemVo.name);
        return name;
    }

    /// <summary>
    /// Highest id in the carve table, computed on the first read; an empty table leaves -1, so it
    /// is rescanned on each read.
    /// </summary>
    private int _maxCarveColor = -1;
    public int MaxCarveColor
    {
        get
        {
            if(_maxCarveColor == -1)
            {
                List<SysStarCarveVo> vos = BaseDataMgr.instance.GetDataListByType<SysStarCarveVo>();
                for(int i = 0;i < vos.Count;++i)
                {
                    if(vos[i].id > _maxCarveColor)
                    {
                        _maxCarveColor = (int)vos[i].id;
                    }
                }
            }
            return _maxCarveColor;
        }
    }

    public uint GetSoulCarveGoodsId(uint starlvl)
    {
        return 100060;
    }
}
}
