/*
 * Holds the player's dragon vein state built from server replies. UpdateDragonVien looks up the
 * config row for the reply's id, copies its rebirth count and position, and raises
 * UPDATE_DRAGONVIENINFO. ShowTips compares bag item counts with that row's cost pair, using
 * rebirth_cost when reborn and cost otherwise. CurVo stays null until a reply names an existing
 * row, and ShowTips is false while it is null.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;

namespace Com.Game.Module.Role
{   
    /// <summary> 龙脉界面的数据管理类 </summary>
    public class DragonVienMode : BaseMode<DragonVienMode>
    {
        public const int UPDATE_DRAGONVIENINFO = 1;
     
        /// <summary> 是否已转生 </summary>
        private bool isRebirth;
        /// <summary> 转生次数 </summary>
        private int _revolutions;
        /// <summary> 当前脉络的位置 </summary>
        private int _lightsPostion;

        // 当前龙脉的配表信息
        public SysDragonVeinVo CurVo;
        public DragonVienMode()
        {
            // The position starts at 1 until a reply with a found config row overwrites it.
            _lightsPostion = 1;
        }
        /// <summary> 获取当前转生次数 </summary>
        public int Revolutions
        {
            get { return _revolutions; }
        }
        /// <summary>获取当前脉络的位置</summary>
        public int LightsPostion
        {
            get
            {
                return _lightsPostion;
            }
        }
        /// <summary> 是否已转生 </summary>
        public bool IsRebirth
        {
           get
            {
                return isRebirth;
            }
        }

        /// Tips显示的条件
        public bool ShowTips
        {
            get
            {
                if (CurVo != null)
                {
                    // Each cost array is used as a pair: index 0 is the item id counted in the
                    // bag, and index 1 is the required count.
                    int HaveNum = IsRebirth == true ? Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)CurVo.rebirth_cost[0], -1) : Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)CurVo.cost[0], -1);
                    int NeedNum = IsRebirth == true ? CurVo.rebirth_cost[1] : CurVo.cost[1];

                    if (IsRebirth == true)
                    {
                        if (HaveNum >= NeedNum)
                        {
                            // When reborn, having enough items is not enough. RebirthLevel must
                            // also exceed the row's rebirth count, so with RebirthLevel 2 and
                            // Revolutions 2 the tip stays hidden.
                            if (MeVo.instance.RebirthLevel > Revolutions)
                            {
                                return true;
                            }

                        }
                        return false;
                    }
                    else
                    {
                        if (HaveNum >= NeedNum)
                        {
                            return true;
                        }
                        return false;
                    }
                }
                return false;
            }
        }
        
        /// <summary> 更新龙脉信息 </summary>
        public void UpdateDragonVien(GoodsDragonEvinMsg_5_42 msg)
        {
            isRebirth = msg.isRebirth == 1 ? true : false;

            if (isRebirth == false)
            {
                // Loads the row after the reply id, so id 4 loads row 5. If that row is missing,
                // CurVo becomes null and the previous count and position are kept.
                CurVo = BaseDataMgr.instance.GetDataById<SysDragonVeinVo>(msg.id + 1u);
                if (CurVo != null)
                {
                    _revolutions = CurVo.rebirth;
                    _lightsPostion = CurVo.position;
                }
             
            }
            else if (isRebirth == true)
            {
                CurVo = BaseDataMgr.instance.GetDataById<SysDragonVeinVo>((uint)msg.id);
                if (CurVo != null)
                {
                    _revolutions = CurVo.rebirth;
                    // After rebirth the row is the reply id itself, and the position is fixed at
                    // 11 rather than read from the row.
                    _lightsPostion = 11;
                }
            }

            // Listeners are notified even when no row was found.
            DataUpdate(UPDATE_DRAGONVIENINFO);
        }
    }
}
