/*
 * Holds refine state and looks up per-star refine config: chance, silver cost, item cost and
 * attribute bonus. Each is read from the purify config for the given star, with a default when
 * that star has no entry. UpdateAddRateList replaces the per-slot rate list wholesale and raises
 * UPDATE_ADD_RATE. RefineControl instead edits entries in place and raises RefineUpdate.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.manager;
using Proto;
using com.game.data;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
   internal class RefineMode : BaseMode<RefineMode>
   {
      /// <summary>
      /// 洗炼界面更新
      /// </summary>
      public const int RefineUpdate = 100;

      public bool AutoBuyItem;
      /// <summary>
      /// Starts true in the constructor, while AutoBuyItem keeps its default of false.
      /// </summary>
      public bool AutoBuyTips;


      /// <summary>
      /// 装备洗炼提升list
      /// </summary>
      public List<PCustomDataType.PKeyValue> ListAddRate;

      /// <summary>
      /// Update code 1 signals that the rate list was replaced and is kept apart from RefineUpdate
      /// (100).
      /// </summary>
      public byte UPDATE_ADD_RATE = 1;

      public RefineMode()
      {
         AutoBuyTips = true;
      }

      /// <summary>
      /// 概率
      /// </summary>
      /// <param name="star"></param>
      /// <returns></returns>
      public int GetRate(uint star)
      {
         // Stays zero when no config exists for the star.
         var txt = 0;

         var data = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
         if (data != null)
         {
            txt = data.chance;
         }
         return txt;
      }

      /// <summary>
      /// 洗炼-属性增加
      /// </summary>
      /// <param name="equipId"></param>
      /// <param name="equipPos"></param>
      /// <returns></returns>
      public Dictionary<PropertyConst, int> GetAttrAddByPGoods(uint equipId, PCustomDataType.PEquipPos equipPos)
      {
         var attrDic = new Dictionary<PropertyConst, int>();
         // A null slot yields an empty dictionary rather than an error.
         if (equipPos == null)
            return attrDic;
         var star = equipPos.refine;
         var posIndex = equipPos.pos;
         var data = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
         // Slot positions are 1-based, so pos 3 reads effect[2]. A slot past the end of the table
         // yields an empty dictionary.
         if (data != null && posIndex - 1 < data.effect.Length)
         {
            var val = (int)data.effect[posIndex - 1];

            var sysEquipVo = BaseDataMgr.instance.getEquipVo(equipId);
            // Every strengthening property gets the same value: with effect {5, 8, 12} and pos 2,
            // each property maps to 8.
            foreach (var propertyType in sysEquipVo.stren_type)
            {
               var valBase = GoodsConst.GetEquipPropertyToInt(sysEquipVo, (PropertyConst)propertyType);
               attrDic[(PropertyConst)propertyType] = val;
            }
         }
         return attrDic;
      }

      /// <summary>
      ///洗炼加成
      /// </summary>
      /// <returns></returns>
      public double GetEquipStrenPowerAdd(PCustomDataType.PGoods pGoods)
      {
         var power = 0d;

         return power;
      }

      /// <summary>
      /// 洗练银两
      /// </summary>
      public int GetCostMoney(uint star)
      {
         // Stays zero when the star has no config entry.
         var money = 0;

         var data = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
         if (data != null)
         {
            money = data.gold;
         }

         return money;
      }


      public uint[][] GetItemCost(uint star)
      {
         uint[][] costListItems = null;

         var data = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
         if (data != null)
         {
            // Null when the star has no config, so callers must check before iterating.
            costListItems = data.goods_re;
         }

         return costListItems;
      }

      
      /// <summary>
      /// 初始化洗炼概率
      /// </summary>
      /// <param name="list"></param>
      internal void UpdateAddRateList(List<PCustomDataType.PKeyValue> list)
      {
         // Stores the received list object itself, so later in-place edits by refine replies
         // change this same list.
         ListAddRate = list;
         DataUpdate(UPDATE_ADD_RATE);
      }
   }
}
