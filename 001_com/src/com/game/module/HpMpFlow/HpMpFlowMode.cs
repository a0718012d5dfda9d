/*
 * Keeps the player's list of HP/MP bottle reserves and derives display flags, limits and recovery
 * rates from it. The list is replaced, cleared or pruned by type, and lookups scan it by the
 * bottle type byte. The two tip flags combine empty reserves (type 1 for HP, type 2 for MP) with
 * bag counts of four goods ids and the auto-buy settings. Limits scale with player level, and
 * recovery rates depend on whether the player stands on a half-safe map cell.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;

namespace com.game.module.HpMpFlow
{
    public class HpMpFlowMode : BaseMode<HpMpFlowMode>
    {
        public override bool ShowTips
        {
            get
            {
                // GetRecoverInfo returns null when a type is not in the list; a missing type
                // counts as an empty reserve.
                return IsReserveEmpty(1) || IsReserveEmpty(2);
            }
        }
        public bool ShowBottomTips
        {
            get
            {
                // True only when IsShowQiPao is set and, for HP or for MP, the reserve is empty,
                // neither of that side's two goods is in the bag, and auto-buy for it is off.
                return IsShowQiPao && ((IsReserveEmpty(1) && Com.Game.Module.Role.GoodsMode.Instance.getGoodsCountInBag(hpgoods1) == 0 && Com.Game.Module.Role.GoodsMode.Instance.getGoodsCountInBag(hpgoods2) == 0 && !Com.Game.Module.SystemSetting.SystemSettingMode.Instance.AutoBuyHp) ||
                                        (IsReserveEmpty(2) && Com.Game.Module.Role.GoodsMode.Instance.getGoodsCountInBag(mpgoods1) == 0 && Com.Game.Module.Role.GoodsMode.Instance.getGoodsCountInBag(mpgoods2) == 0 && !Com.Game.Module.SystemSetting.SystemSettingMode.Instance.AutoBuyMp));
            }
        }
        public readonly int UPDATE_CODE_1 = 1;
        private int hpLimit;
        public int MpLimit
        {
            get
            {
                // Integer division raises the limit once per 150 levels: level 149 gives 10000,
                // level 300 gives 30000.
                mpLimit = (vo.MeVo.instance.Level / 150 + 1) * 10000;
                return mpLimit;
            }
        }

        private int mpLimit;
        public int HpLimit
        {
            get
            {
                // Level 200 gives (1 + 1) * 600000 = 1200000, and the next check lifts the limit
                // to Hp * 3 whenever that is larger.
                hpLimit = (vo.MeVo.instance.Level / 150 + 1) * 600000;
                if (vo.MeVo.instance.Hp * 3 > (ulong)hpLimit)
                {
                    hpLimit = (int)vo.MeVo.instance.Hp * 3;
                }
                return hpLimit;
            }
        }
        public static float hpsafe = 0.05f;
        public static float mpsafe = 0.05f;
        public static float hpnosafe = 0.01f;
        public static float mpnosafe = 0.01f;
        private float hprecover;
        public float Hprecover
        {
            get
            {
                MapParser map = MapParser.Instance;
                // Reads the player's x and z position on every get; a half-safe cell yields 0.05
                // and any other yields 0.01, the same values as hpsafe and hpnosafe.
                if (map.isHalf_Safe(AppMap.Instance.me.GoBase.transform.position.x, AppMap.Instance.me.GoBase.transform.position.z))
                {
                    hprecover = 0.05f;
                }
                else
                {
                    hprecover = 0.01f;
                }
                return hprecover;
            }
        }
        private float mprecover;
        public float Mprecover
        {
            get
            {
                MapParser map = MapParser.Instance;
                // Same position test as Hprecover, giving 0.05 or 0.01 for MP.
                if (map.isHalf_Safe(AppMap.Instance.me.GoBase.transform.position.x, AppMap.Instance.me.GoBase.transform.position.z))
                {
                    mprecover = 0.05f;
                }
                else
                {
                    mprecover = 0.01f;
                }
                return mprecover;
            }
        }
        public uint hpgoods1 = 100137;
        public uint hpgoods2 = 100138;
        public uint mpgoods1 = 100139;
        public uint mpgoods2 = 100140;
        /// <summary>
        /// Linear scan that returns the first entry whose type matches, so later duplicates of a
        /// type are never seen.
        /// </summary>
        public PCustomDataType.PBottle GetRecoverInfo(byte type)
        {
            if (RoleUseBottlelist != null)
            {
                for (int i = 0; i < RoleUseBottlelist.Count; i++)
                {
                    if (RoleUseBottlelist[i].type == type)
                    {
                        return RoleUseBottlelist[i];
                    }
                }
            }
            return null;
        }

        private bool IsReserveEmpty(byte type)
        {
            PCustomDataType.PBottle bottle = GetRecoverInfo(type);
            // An entry that is present but has n equal to 0 counts as empty too.
            return bottle == null || bottle.n == 0;
        }

        public bool IsShowQiPao = true;

        private List<PCustomDataType.PBottle> RoleUseBottlelist = new List<PCustomDataType.PBottle>();
        public void UpdateRoleUseBottlelist(List<PCustomDataType.PBottle> info)
        {
            // Keeps the caller's list reference, so a later Clear or RemoveAt changes that same
            // list object.
            RoleUseBottlelist = info;
        }

        public void ResetRoleUseBottlelist()
        {
            RoleUseBottlelist.Clear();
        }

        /// <summary>
        /// For each type given, removes only the last matching entry because the loop scans
        /// backward and breaks, so a type named twice removes two entries.
        /// </summary>
        public void UpdateDeleteRoleUseBottlelistItem(List<byte> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                for (int j = RoleUseBottlelist.Count - 1; j >= 0; j--)
                {
                    if (RoleUseBottlelist[j].type == list[i])
                    {
                        RoleUseBottlelist.RemoveAt(j);
                        break;
                    }
                }
            }
        }
    }
}
