/*
 * Holds polish state and turns PolishControl's results into DataUpdate codes for listeners. It
 * also works out the polish red dot. ShowTips computes the red dot only while NeedCheckShowTips is
 * set, caches it in _showTips, and clears the flag. PolishControl sets the flag again after a
 * save. The checks read bag counts from GoodsMode, gold and level from MeVo, and equipped slots
 * from RoleMode.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Com.Game.Module.Role;
using com.game.utils;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    class PolishMode : BaseMode<PolishMode>
    {
        /// <summary>
        /// Codes 3 to 6 are raised by updateEquipPolishLvl, UpdatePolish and
        /// UpdateSmeltPolishUpgrade below.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        /// <summary>
        /// Minimum gold, compared with MeVo.instance.gold in ShowTips and GetPartsUpTipShow.
        /// </summary>
        private ulong POLISH_GOLD = 10000;
        /// <summary>
        /// ShowTips needs at least 20 of this goods id and at least 10 of polishLockID.
        /// GetPartsUpTipShow needs only 1 of this id and does not check polishLockID.
        /// </summary>
        private uint POLISH_GOODS = 100012;
        private uint polishLockID = 100013;

        private bool _showTips;

        /// <summary>
        /// Starts true, so the first ShowTips read computes the value instead of returning the
        /// default false.
        /// </summary>
        public bool NeedCheckShowTips = true;

		public bool autoBuyPolishTips = true;
        public bool autoBuyUPTips = true;
        public bool autoBuyItem = false;
        public bool autoShow = false;
        public int autoSelectStar = 1;//过滤星级


        public Dictionary<byte, List<uint>> equipAttrsDic = new Dictionary<byte, List<uint>>();

        public byte pos;
        public byte polishLvl = 1;


        /// <summary>
        /// 当前红点状态
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                // Example: with 20 goods, 10000 gold, 10 locks and one equipped slot, the red dot
                // shows if that slot passes checkEquipIsCanPolish. With only 5 goods, it shows
                // only if some polish attr has an empty polish list, isUpgrade of 1 and a
                // non-empty polishTmp.
                if (NeedCheckShowTips)
                {
                    _showTips = false;
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(POLISH_GOODS) >= 20 && MeVo.instance.gold >= POLISH_GOLD 
                        && Singleton<GoodsMode>.Instance.getGoodsCountInBag(polishLockID) >= 10 && Singleton<RoleMode>.Instance.equipPos.Count > 0)
                    {
                       
                        foreach (var equipPos in Singleton<RoleMode>.Instance.equipPos)
                        {
                            if (checkEquipIsCanPolish(equipPos))
                            {
                                _showTips = true;
                                break;
                            }
                        }
                    }
                    else if (Singleton<RoleMode>.Instance.equipPos.Count > 0)
                    {
                        foreach (var equipPos in Singleton<RoleMode>.Instance.equipPos)
                        {
                            foreach (var polish in equipPos.polishAttrs)
                            {
                                if (polish.polish.Count == 0 && polish.isUpgrade == 1 && polish.polishTmp.Count > 0)
                                {
                                    _showTips = true;
                                    break;
                                }
                            }
                        }
                        
                    }
                    // Later reads return the cached _showTips until something sets
                    // NeedCheckShowTips to true again.
                    NeedCheckShowTips = false;

                }
                // The open-level check for 54 runs on every read and is not cached, so the red dot
                // also depends on the current open state.
                return (_showTips && OpenLevelLimitManager.CheckOpenState(54,false));
            }
            // The setter leaves NeedCheckShowTips alone. If the flag is still true, the next read
            // overwrites the value set here.
            set { _showTips = value; }
        }

        public void UpdatePolish(bool iserror)
        {
            if (iserror)
            {
                DataUpdate(UPDATE_CODE_5);
            }else
                DataUpdate(UPDATE_CODE_4);
        }

		public void UpdateSmeltPolishUpgrade()
		{
			DataUpdate(UPDATE_CODE_6);
		}

        public void updateEquipPolishLvl(byte pos, byte _polishLvl)
        {
            // Both values are stored before the update is raised, so UPDATE_CODE_3 listeners can
            // read them.
            this.pos = pos;
            polishLvl = _polishLvl;
            DataUpdate(UPDATE_CODE_3);
        }
        public Dictionary<PropertyConst, int> GetTargetProperty()
        {
          
            int t = GetPolishLvTotal();

            return new Dictionary<PropertyConst, int>();
        }
        public int GetPolishLvTotal()
        {
            List<PEquipPos> equipPos = Singleton<RoleMode>.Instance.equipPos;

            return 0;
        }
        private bool checkIsShengPin(PEquipPos equipPos)
        {
            return true;
        }
        public bool checkEquipIsCanPolish(PEquipPos equipPos)
        {
            // A null slot gives false instead of throwing.
            if (equipPos == null)
                return false;
            // The level requirement is keyed by 540 plus the slot position; for example, pos 3
            // looks up id 543. A player below that level gets false whatever the slot's attrs
            // hold.
            SysGuideLimitVo tempLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(540 + (uint)equipPos.pos);
            if (MeVo.instance.Level < tempLimitVo.lvl)
                return false;
            foreach (var polish in equipPos.polishAttrs)
            {
                // True as soon as one attr has an empty polish list and isUpgrade of 1.
                if (polish.polish.Count == 0 && polish.isUpgrade == 1)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Static, so it needs no instance. It returns 0 when no SysPolishVo exists for the id.
        /// </summary>
        public static uint GetPropertyValue(uint id)
        {
            SysPolishVo tempPolishVo = BaseDataMgr.instance.GetDataById<SysPolishVo>(id);
            if (tempPolishVo != null)
                return (tempPolishVo.value);
            return (0);
        }
        /// <summary>
        /// Per-slot version of the ShowTips logic with the looser bag threshold. With enough goods
        /// and gold it defers to checkEquipIsCanPolish. Otherwise it is true only for an attr with
        /// an empty polish list, isUpgrade of 1 and a non-empty polishTmp.
        /// </summary>
        public bool GetPartsUpTipShow(PEquipPos equipPos)
        {
            bool result = false;
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(POLISH_GOODS) >= 1 && MeVo.instance.gold >= POLISH_GOLD)
            {
                if (checkEquipIsCanPolish(equipPos))
                {
                    result = true;
                }
            }
            else
            {
                foreach (var polish in equipPos.polishAttrs)
                {
                    if (polish.polish.Count == 0 && polish.isUpgrade == 1 && polish.polishTmp.Count > 0)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
    }
}
