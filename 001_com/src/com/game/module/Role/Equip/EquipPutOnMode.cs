/*
 * Collects bag items judged better than what the player wears, opens the put-on popup for them and
 * equips the newest one when a timer runs out. CheckBetterEquip(PGoods) filters an item by level,
 * job and identification, then weighs it against items already queued in tipsEquipList using
 * ABetterThanB, or against the worn item. AddBetterEquip appends the item, opens the popup now or
 * when a lottery popup closes, and restarts the timer. EquipPutOn takes the last list entry, sends
 * the take-on request, removes it and reopens the view to show the next entry. The list is shared
 * with EquipPutOnView, which always displays its last entry.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Role;
using com.net.debug;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.Equip;
using PCustomDataType;

namespace com.game.module.Role.Equip
{
    public class EquipPutOnMode : BaseMode<EquipPutOnMode>
    {
        /// <summary>
        /// 装备提示列表
        /// </summary>
        public List<PGoods> tipsEquipList = new List<PGoods>();

        ///<summary>
        /// 快速装备删除时长，单位秒
        ///</summary>
        public int AutoEquipTime = 3;

        /// <summary>
        /// 检查是否为更好的装备
        /// </summary>
        /// <param name="pgoods">Pgoods.</param>
        public void CheckBetterEquip(PGoods pgoods)
        {
            // Items whose required level is above the player's level are never queued.
            if (pgoods.GetEquiptVo().lvl > MeVo.instance.Level)
                return;
            // 职业判断
            var newEquip = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);
            // The item must match the player's job, so no tip is raised for gear the player cannot
            // wear.
            if (newEquip.job != MeVo.instance.job || newEquip.lvl > MeVo.instance.Level)
                return;

            //鉴定判断
            if (IdentifyPGoods.CanIdentify(pgoods))
            {
                // An item that can be identified but has not been yet is skipped.
                if (!IdentifyPGoods.IsIdentify(pgoods))
                {
                    return;
                }
            }

            // The first queued entry that can be compared decides the outcome. Results of -2
            // (other slot), -3 and -4 move on to the next entry.
            for (int i = 0; i < tipsEquipList.Count; i++)
            {
                var betterThan = ABetterThanB(pgoods, tipsEquipList[i]);
                // If the new item wins, it replaces that entry and is appended at the end, so it
                // becomes the one the popup shows.
                if (betterThan > 0)
                {
                    tipsEquipList.RemoveAt(i);
                    AddBetterEquip(pgoods);
                    return;
                }
                else if (betterThan == -1 || betterThan == 0)
                {
                    return;
                }
            }

            //身上
            var pre = Singleton<RoleMode>.Instance.getEquipByPos((byte)newEquip.pos, MeVo.instance.EquipSet);

            // No queued entry shares the slot, so the item is queued only if it beats the worn
            // equipment.
            if (GoodsConst.CompareOnBodyEquipt(pgoods))
                AddBetterEquip(pgoods);
        }


        /// <summary>
        /// 鉴别装备提示
        /// </summary>
        /// <returns><c>true</c>, if equip identify was checked, <c>false</c> otherwise.</returns>
        /// <param name="pgoods">Pgoods.</param>
        public bool CheckEquipIdentify(PGoods pgoods)
        {
            // Players below level 10 get no identify prompt.
            if (MeVo.instance.Level < 10)
            {
                return false;
            }

            if (!IdentifyPGoods.CanIdentify(pgoods))
            {
                return false;
            }

            if (IdentifyPGoods.IsIdentify(pgoods))
            {
                return false;
            }

            if (Singleton<EquipIdentifyView>.Instance.IsOpened)
            {
                return false;
            }

            // A true checkbox value turns the prompt off.
            if (EquipIdentifyView.defultCkbValue)
            {
                return false;
            }

            // True is returned only when the identify view was actually opened for this item.
            Singleton<EquipIdentifyView>.Instance.OpenView(pgoods);
            return true;
        }

        /// <summary>
        /// 装备提示
        /// </summary>
        /// <param name="pgoods">Pgoods.</param>
        void AddBetterEquip(PGoods pgoods)
        {
            tipsEquipList.Add(pgoods);     

            // While the lottery view is open and its animation is not skipped, the popup opens
            // from a close callback instead of now. The first queued item hooks LuckDrawTipsView.
            // Later ones clear that hook and use HunXiaRewardView.
            if (Singleton<LuckDrawView>.Instance.IsOpened && !Singleton<LuckDrawMode>.Instance.IsJumpAnima)
            {
                if (tipsEquipList.Count == 1)
                {
                    Singleton<LuckDrawTipsView>.Instance.closeCallback = delegate()
                    {
                        Singleton<EquipPutOnView>.Instance.OpenView();
                    };
                }
                else   
                {
                    Singleton<LuckDrawTipsView>.Instance.closeCallback = null;
                    Singleton<HunXiaRewardView>.Instance.closeCallback = delegate()
                    {
                        Singleton<EquipPutOnView>.Instance.OpenView();
                    };
                }  
            }
            else
            {
                Singleton<EquipPutOnView>.Instance.OpenView();
            }
            // Every addition restarts the auto-equip countdown.
            DelayAutoEquip();
        }


        /// <summary>
        /// 延迟删除更好装备界面，
        /// </summary>
        public void DelayAutoEquip()
        {
            // Pending EquipPutOn timers are cancelled first, so only one countdown runs at a time.
            RemoveAutoEquip();
            vp_Timer.In(AutoEquipTime, EquipPutOn);
        }

        /// <summary>
        ///取消删除更好装备界面，当点击装备按钮时
        /// </summary>
        public void RemoveAutoEquip()
        {
            vp_Timer.CancelAll("EquipPutOn");
        }

        /// <summary>
        /// 装备最新提示装备
        /// </summary>
        public void EquipPutOn()
        {
            // The newbie step is logged on every call, even when nothing gets equipped.
            StatisLog.SendNewbieStep(10180);
            if (tipsEquipList.Count > 0 && Singleton<EquipPutOnView>.Instance.IsOpened)
            {
                // The newest entry is the one the popup is showing, so it is the one equipped.
                var pgoods = tipsEquipList[tipsEquipList.Count - 1];
                var equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);
                if (Singleton<GoodsMode>.Instance.equipIdList.Contains(pgoods.id))
                {
                    Singleton<GoodsMode>.Instance.equipIdList.Remove(pgoods.id);
                }
                // The item is requested from the equip bag into the player's current equip set.
                Singleton<Equip1Control>.Instance.requestTakeOnEquip(pgoods.id, Singleton<GoodsMode>.Instance.EQUIP_BAG_REPOS, MeVo.instance.EquipSet);
                tipsEquipList.Remove(pgoods);
                // Reopening refreshes the popup to the next entry. With the list empty,
                // ShowBetterEquip closes it.
                Singleton<EquipPutOnView>.Instance.OpenView();
            }
            else 
            {
                Singleton<EquipPutOnView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// 检查玩家背包装备  优于身上装备的 提示给玩家
        /// </summary>
        public void CheckBetterEquip()
        {
            // Players above level 30 get no better-equipment check.
            if (MeVo.instance.Level > 30)           //玩家超过三十级不提示更好装备
            {
                return;
            }
            List<PGoods> list;
            list = Singleton<GoodsMode>.Instance.GetEquipListInBag();
            SysEquipVo vo = null;
            PGoods preequip = null;
            SysEquipVo prevo = null;
            

            // The list is walked backwards so that RemoveAt does not shift entries not yet
            // visited.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(list[i].goodsId);
                if (vo != null)
                {
                    preequip = Singleton<RoleMode>.Instance.getEquipByPos((byte)vo.pos, MeVo.instance.EquipSet);
                    if (preequip != null)
                    {
                        prevo = BaseDataMgr.instance.GetDataById<SysEquipVo>(preequip.goodsId);
                    }
                    // An item is kept only when its price is higher than that of the item worn in
                    // the same slot.
                    if (prevo != null && vo.goods_price > prevo.goods_price)
                    {
                        continue;
                    }
                }
                list.RemoveAt(i);
            }
        }

        /// <summary>
        /// 判断A是否优于B；
        /// </summary>
        /// <returns>1 优于，0 相同，-1 较差，其余为无法比较</returns>
        /// <param name="a">装备A</param>
        /// <param name="b">装备B</param>
        int ABetterThanB(PGoods a, PGoods b)
        {
            // Results other than 1, 0 and -1 mean the two items cannot be compared; the callers
            // treat them as "keep looking".
            if (a == null || b == null)
            {
                return -3;
            }

            var vo1 = BaseDataMgr.instance.GetDataById<SysEquipVo>(a.goodsId);
            var vo2 = BaseDataMgr.instance.GetDataById<SysEquipVo>(b.goodsId);

            // Items for different slots are not comparable.
            if (vo1.pos != vo2.pos)
            {
                return -2;
            }

            if (vo1 != null && vo2 != null)
            {
                PEquipPos equippos = Singleton<RoleMode>.Instance.GetEquipPos((byte)vo1.pos);
                // Both items are scored for the same slot position at the player's current level.
                uint fightpoint1 = GoodsConst.CalcEquipFightPoint(a, equippos, MeVo.instance.Level);
                uint fightpoint2 = GoodsConst.CalcEquipFightPoint(b, equippos, MeVo.instance.Level);

                // The uint difference is cast to int, so a weaker item gives a negative value. For
                // example, 1000 minus 1200 becomes -200.
                int fightvalue = (int)(fightpoint1 - fightpoint2);
                // Only the sign is returned: 200 gives 1, -200 gives -1 and 0 gives 0.
                return fightvalue == 0 ? 0 : fightvalue / (Math.Abs(fightvalue));
            }
            return -4;
        }
    }
}
