/*
 * Holds the equipped constellation goods and works out the figures the constellation UI needs.
 * equipList is kept in step by ConstellationControl through UpdateEquipsInfo and RemoveEquips, and
 * both calls mark the cached tip flag as stale. ShowTips compares the number of open slots with
 * the number of equipped goods and checks for a matching item in the bag. Open slots come from
 * level gates in guide limit records plus the server-sent ExtraCount. GetPropertys merges the base
 * and appraisal attributes of all equipped goods into per-property flat and percentage totals.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.core;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using System.Collections.Generic;

namespace com.game.module.Constellation
{
  internal class ConstellationMode : BaseMode<ConstellationMode>
  {
    public const byte UPDATE_LIST = 1;
    public const byte UPDATE_EXTRA_COUNT = 2;
    public bool IsShowView;
    /// <summary>
    /// When true, the next ShowTips read recomputes _showTips; when false, the cached value is
    /// returned.
    /// </summary>
    private bool isUpdateShowTips;
    private bool _showTips;
    private string[] names;
    public List<PGoods> equipList;

    public ConstellationMode()
    {
      this.isUpdateShowTips = true;
      this.equipList = new List<PGoods>();
    }

    public override bool ShowTips
    {
      get
      {
        // While the view is shown, no tip is reported and the cache is left as it is.
        if (this.IsShowView)
          return false;
        if (!this.isUpdateShowTips)
          return this._showTips;
        this.isUpdateShowTips = false;
        int constellationOpenCount = this.getConstellationOpenCount();
        // For example, 5 open slots with 4 equipped and 1 matching bag item gives true; with 5
        // equipped, or with no matching bag item, it gives false.
        this._showTips = this.equipList.Count < constellationOpenCount && this.GetConstellationCountInBag() > 0;
        return this._showTips;
      }
    }

    public byte ExtraCount { get; private set; }

    public string GetConstellationName(int index)
    {
      // Loaded once and split on the full-width comma; an index past the last name throws.
      if (this.names == null)
        this.names = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(228U).rules.Split('，');
      return this.names[index];
    }

    public void UpdateEquipsInfo(List<PGoods> equipsInfo)
    {
      if (equipsInfo == null)
        return;
      using (List<PGoods>.Enumerator enumerator = equipsInfo.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          PGoods goods = enumerator.Current;
          // Existing entries with the same id are removed before the new one is added, so an
          // update replaces the old entry and never duplicates it. If an id appears twice in one
          // message, the later entry is the one kept.
          this.equipList.RemoveAll(pg => pg.id == goods.id);
          this.equipList.Add(goods);
        }
      }
      this.isUpdateShowTips = true;
    }

    public void RemoveEquips(List<uint> ids)
    {
      using (List<uint>.Enumerator enumerator = ids.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          uint id = enumerator.Current;
          // Ids not present in equipList are ignored.
          this.equipList.RemoveAll(pg => pg.id == id);
        }
      }
      this.isUpdateShowTips = true;
    }

    public Dictionary<PropertyConst, Tuple<int, uint>> GetPropertys()
    {
      // Per property, item1 sums flat values and item2 sums percentage values.
      Dictionary<PropertyConst, Tuple<int, uint>> all = new Dictionary<PropertyConst, Tuple<int, uint>>();
      foreach (PGoods equip in this.equipList)
      {
        this.AddProperty(all, GoodsConst.GetEquipProperty(equip));
        // Only the appraisal attributes of the first equip entry of each good are counted.
        this.AddProperty(all, equip.equip[0].appraiseAttr);
      }
      return all;
    }

    private void AddProperty(Dictionary<PropertyConst, Tuple<int, uint>> all, Dictionary<PropertyConst, int> gp)
    {
      foreach (PropertyConst key in gp.Keys)
      {
        // Zero values are skipped, and flat values go into item1 with item2 starting at 0.
        if (gp[key] != 0)
        {
          if (all.ContainsKey(key))
          {
            Tuple<int, uint> tuple = all[key];
            tuple.item1 += gp[key];
            all[key] = tuple;
          }
          else
            all.Add(key, new Tuple<int, uint>(gp[key], 0U));
        }
      }
    }

    private void AddProperty(Dictionary<PropertyConst, Tuple<int, uint>> all, List<PEquipAppraise> attrs)
    {
      foreach (PEquipAppraise attr in attrs)
      {
        if (attr.val != 0U)
        {
          if (all.ContainsKey((PropertyConst) attr.type))
          {
            Tuple<int, uint> tuple = all[(PropertyConst) attr.type];
            // For example, a percentage attribute of 5 and a flat attribute of 30 of the same type
            // give item1 30 and item2 5.
            if (attr.isPerc)
              tuple.item2 += attr.val;
            else
              tuple.item1 += (int) attr.val;
            all[(PropertyConst) attr.type] = tuple;
          }
          else
          {
            Tuple<int, uint> tuple = new Tuple<int, uint>();
            if (attr.isPerc)
              tuple.item2 = attr.val;
            else
              tuple.item1 = (int) attr.val;
            all.Add((PropertyConst) attr.type, tuple);
          }
        }
      }
    }

    public int getConstellationOpenCount()
    {
      int num = 0;
      for (int index = 0; index < 12; ++index)
      {
        // Index 0 reads record 143 and index 11 reads record 154; a missing record counts as
        // closed.
        SysGuideLimitVo dataById = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) (142 + index + 1));
        if (dataById != null && MeVo.instance.Level >= dataById.lvl)
          ++num;
      }
      return num + (int) this.ExtraCount;
    }

    public int GetConstellationCountInBag()
    {
      List<PGoods> equipListInBag = Singleton<GoodsMode>.Instance.GetEquipListInBag();
      List<PGoods> pgoodsList = new List<PGoods>();
      foreach (PGoods pg in equipListInBag)
      {
        if (Singleton<ConstellationView>.Instance.ShowRule(pg))
          pgoodsList.Add(pg);
      }
      return pgoodsList.Count;
    }

    internal void UpdateExtraCount(byte count)
    {
      this.ExtraCount = count;
      this.DataUpdate(UPDATE_EXTRA_COUNT);
    }
  }
}
