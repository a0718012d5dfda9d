/*
 * Holds the rebirth rules as stages of REBORN_LV levels. A flat level maps to a rebirth count plus
 * a level within the stage, and these are turned into localized display text. RebornMax is read
 * lazily from the SysRoleRebirthVo table. The two tip properties compare MeVo's level, gold and
 * fight power against the requirements in the row keyed by the current rebirth level.
 */
using com.game.module.test;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using com.game.consts;

namespace com.game.module.RoleReborn
{
    class RoleRebornMode : BaseMode<RoleRebornMode>
    {
        public const byte REBORN_LV = 150;

        /// <summary>
        /// A value of -1 marks the maximum as not yet computed; the first RebornMax read caches the
        /// row count minus one.
        /// </summary>
        private sbyte rebornMax = -1;
		public const byte UPDATE_REBORN = 1;

        /// <summary>
        /// 最大重生数
        /// </summary>
        public byte RebornMax { get { if (rebornMax == -1)rebornMax = (sbyte)(BaseDataMgr.instance.GetDataListByType<SysRoleRebirthVo>().Count - 1); return (byte)rebornMax; } }

        /// <summary>
        /// 根据等级显示 满级为重生
        /// </summary>
        public byte GetReborn(int lv)
        {
           // Subtracting 1 keeps an exact multiple in the earlier stage: 150 gives 0, 151 gives 1,
           // 300 gives 1 and 301 gives 2.
           return (byte)((lv - 1) / REBORN_LV);    
        }

        public string GetRebornAndLv()
        {
            return GetRebornAndLv(MeVo.instance.Level);
        }

        public string GetRebornAndLv(uint lv)
        {
            return GetRebornAndLv((int)lv);
        }

        public string GetRebornAndLv(int lv)
        {
            var reborn = GetReborn(lv);
            return GetRebornAndLv(reborn, GetLv(lv));
        }

        public string GetRebornAndLv(byte reborn, int lv)
        {
            // With zero rebirths only the level number is returned.
            return reborn > 0 ? string.Concat(reborn, LanguageManager.GetWord("RoleRebornMode_100"), lv) : lv.ToString();
        }

        /// <summary>
        /// 转换当前等级真实等级
        /// </summary>
        public int GetLv(int lv)
        {
            var reborn = GetReborn(lv);
            // Pairs with GetReborn, so for positive levels the result lies in 1..150: 300 gives
            // 150 and 301 gives 1.
            return lv - REBORN_LV * reborn;
        }

        /// <summary>
        /// 是否重生
        /// </summary>
        public bool IsReborn(int lv)
        {
            return lv > RoleRebornMode.REBORN_LV;
        }

        /// <summary>
        /// 获取显示等级 xx 转 xx重生
        /// </summary>
        public string GetShowLv(int lv)
        {
            if (IsReborn(lv))
            {
                return GetRebornAndLv(lv) + LanguageManager.GetWord("RoleRebornMode_200");                 
            }
            else
            {
                return lv + LanguageManager.GetWord("RoleRebornMode_300");
            }
        }

        public override bool ShowTips
        {
            get
            {
                // The level threshold grows with each rebirth: it is 150 at RebirthLevel 0 and 300
                // at RebirthLevel 1.
                return OpenLevelLimitManager.CheckOpenState(366, false) && MeVo.instance.Level >= (MeVo.instance.RebirthLevel + 1) * RoleRebornMode.REBORN_LV;
            }
        }

        public bool ShowReborenTips
        {
            get
            {
                bool fg = false;
                if (OpenLevelLimitManager.CheckOpenState(366, false) && MeVo.instance.Level >= (MeVo.instance.RebirthLevel + 1) * RoleRebornMode.REBORN_LV)
                {
                    int nextReborn = MeVo.instance.RebirthLevel + 1;
                    // nextReborn - 1 equals the current RebirthLevel, so this reads the same row
                    // that the view lists as the current requirements.
                    SysRoleRebirthVo rebornVo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>((uint)nextReborn - 1);
                    if (MeVo.instance.gold >= rebornVo.gold && MeVo.instance.FightPoint >= rebornVo.power)
                    {
                        fg = true;
                    }
                }
                return fg;
            }
        }

    }
}
