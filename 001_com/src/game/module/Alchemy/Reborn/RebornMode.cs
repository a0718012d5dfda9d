/*
 * Holds the swap logic that RebornView shares. TryReborn builds a preview copy of the result.
 * OnReborn broadcasts a server confirmation as UPDATE_REBORN, with the returned equipment id as
 * its parameter. getRebornAllLIst collects the non-zero transLvl values from an equipment list.
 */
using System.Collections.Generic;
using com.game.module.test;

using PCustomDataType;

using com.game.module.Alchemy.SimpleBag;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;

using com.game.consts;
using com.game.data;
using com.game.manager;

using Com.Game.Module.Waiting;

using Proto;
using com.game.vo;

using com.game.Public.Message;

using com.game.Public.Rules;
using XLua;

namespace game.module.Alchemy.Reborn
{
    [Hotfix(HotfixFlag.Stateless)]
    internal class RebornMode:BaseMode<RebornMode>
    {
        public const byte UPDATE_REBORN = 111;

        public RebornMode()
		{
		
		}

        //点击物品塞进去后判断是否可以轮换
        public PGoods TryReborn(PGoods g1,PGoods g2)
        {
            // g1 is deep-copied before anything changes, so the preview never alters the goods
            // shown in the real slots.
            PGoods pg1 = g1.DeepCopy();

            //判断身上有没有g1 没有g2在身上轮换
            if (Singleton<RoleMode>.Instance.equipList.Contains(g2) && !Singleton<RoleMode>.Instance.equipList.Contains(g1))
            {
                PGoods pg2 = g2.DeepCopy();
                // The preview is g2 carrying g1's appraiseAttr only when g2 is worn and g1 is not.
                // In every other case the result is a plain copy of g1.
                pg2.equip[0].appraiseAttr = pg1.equip[0].appraiseAttr;
                pg1 = pg2;
            }

            PEquip e = pg1.equip[0];
            return pg1;
        }

        //前后台返回 更新界面
        public void OnReborn(uint equipId)
        {
            DataUpdateWithParam(RebornMode.UPDATE_REBORN, equipId);
        }

        //获取档次
        public List<uint> getRebornAllLIst(List<PGoods>equipList = null)
        {
            // A null argument falls back to the worn equipment list. Only the first equip entry of
            // each goods is read. Levels of 0 are skipped, so an empty result means no piece has a
            // level.
            if (equipList == null)
                equipList = Singleton<RoleMode>.Instance.equipList;
           
            
            List<uint> rebornList = new List<uint>();
            uint reborn = 0;
            foreach (PGoods pg in equipList)
            {
                reborn = pg.equip[0].transLvl;
                if (reborn >0)
                {
                    rebornList.Add(reborn);
                }
            }

            return rebornList;
        }
    }
}
