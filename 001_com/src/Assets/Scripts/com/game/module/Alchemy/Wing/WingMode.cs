/*
 * Holds wing configuration and the player's wing state for lookups by other code. InitConfig must
 * run before the id lists are read; it gathers the distinct wing ids from the SysWingGrowVo table.
 * Ownership queries go through wingInfo, where growList pairs a wing id (key) with its star (val)
 * and changeList holds ids of the other equipment subtype. CreateSimpleWing builds a single wing
 * goods item with a fight point worked out from its attribute list. Listeners learn of changes
 * through DataUpdate codes.
 */
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using Proto;
using System;
using System.Collections.Generic;
namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    using global::com.game.module.test;
    using global::com.game.consts;
    using Assets.Scripts.com.game.consts;
    using global::com.game;

    class WingMode : BaseMode<WingMode>
    {
        /// <summary>
        /// These codes are passed to DataUpdate so listeners can tell what changed; this class
        /// raises only UPDATE_CODE_2 and UPDATA_RED_TIPS.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;//获取翅膀信息
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        public readonly int UPDATE_CODE_7 = 7;
        public readonly int UPDATE_CODE_8 = 8;

        public readonly int UPDATA_RED_TIPS = 100;

        private bool _isShowTips;

        /// <summary>
        /// Starts true, so the first ShowTips read clears it.
        /// </summary>
        private bool _needReCheckTips = true;

        public bool autoBuyItem_advanced;
        public bool autoBuyItem_awaken;

        /// <summary>
        /// Reading clears the recheck flag; setting it to false raises no DataUpdate, so the read
        /// itself never notifies listeners.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    NeedReCheckTips = false;
                }


                return _isShowTips;
            }
        }

        public bool NeedReCheckTips
        {
            get
            {
                return _needReCheckTips;
            }
            set
            {
                // Setting true raises UPDATA_RED_TIPS (100) on every assignment, even when the
                // flag is already true.
                _needReCheckTips = value;
                if (_needReCheckTips)
                {
                    DataUpdate(UPDATA_RED_TIPS);
                }
            }
        }



        public void updateData()
        {
            DataUpdate(UPDATE_CODE_2);
        }

        #region 数据
        public List<uint> WingAdvancedIdList { get; private set; }
        public List<uint> WingChangeIdList { get; private set; }
        #endregion



        /// <summary>
        /// Both lists are null until this runs; each call creates new lists, so calling it again
        /// does not duplicate ids.
        /// </summary>
        public void InitConfig()
        {
            WingAdvancedIdList = new List<uint>();
            WingChangeIdList = new List<uint>();

            Dictionary<uint, object> WingConfigDic = BaseDataMgr.instance.GetDicByType<SysWingGrowVo>();


            foreach (SysWingGrowVo wingInfo in WingConfigDic.Values)
            {
                // The Contains checks keep each wing id once even when several grow rows share it,
                // in table enumeration order; both lists end up holding the same ids.
                if (!WingAdvancedIdList.Contains((uint)wingInfo.wing))
                {
                    WingAdvancedIdList.Add((uint)wingInfo.wing);
                }

                if (!WingChangeIdList.Contains((uint)wingInfo.wing))
                {
                    WingChangeIdList.Add((uint)wingInfo.wing);
                }
            }
        }



        private Proto.WingInfoMsg_51_2 _wingInfo;    //记录当前翅膀的信息
        public Proto.WingInfoMsg_51_2 wingInfo
        {
            get { return _wingInfo; }
            private set { _wingInfo = value; }
        }
        /// <summary>
        /// Example: if growList holds key 5 with val 3, GetWingStar(5) returns 3; an unknown id or
        /// missing wingInfo gives 0.
        /// </summary>
        public byte GetWingStar(uint wingId)
        {
            //如果没有这个翅膀，那么就返回0
            PCustomDataType.PKeyValue key = FindOwnWing(wingId);

            return key != null ? (byte)key.val : (byte)0;
        }
        /// <summary>
        /// Linear scan that returns the first entry whose key matches, or null when wingInfo is not
        /// set.
        /// </summary>
        public PCustomDataType.PKeyValue FindOwnWing(uint wingId)
        {
            if (wingInfo == null) { return null; }

            foreach (PCustomDataType.PKeyValue value in wingInfo.growList)
            {
                if (wingId == value.key) { return value; }
            }
            return null;
        }
        public int GetGrowWingCount()
        {
            if (wingInfo == null) { return 0; }

            return wingInfo.growList.Count;
        }
        /// <summary>
        /// Subtype 1 checks growList through FindOwnWing, subtype 2 checks changeList, and any
        /// other subtype or an id missing from SysEquipVo gives false.
        /// </summary>
        public bool FindOwnWingAll(uint wingId)
        {
            bool ret = false;
            SysEquipVo wingRow = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);
            if (wingRow == null)
            {
                return ret;
            }
            if (wingRow.subtype == 1)
            {
                ret = !(Singleton<WingMode>.Instance.FindOwnWing(wingId) == null);
            }
            else if (wingRow.subtype == 2)
            {
                ret = wingInfo != null && wingInfo.changeList.Contains(wingId);
            }

            return ret;
        }


        /// <summary>
        /// Returns three entries keyed 33, 8 and 9 in that order; their val fields are not assigned
        /// here.
        /// </summary>
        public List<PCustomDataType.PKeyValue> GetWingGrowAttrs(uint lv = 0)
        {
            SysWingGrowVo growVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(lv);

            PCustomDataType.PKeyValue value1 = new PCustomDataType.PKeyValue();
            value1.key = 33u;   //翅膀攻击

            PCustomDataType.PKeyValue value2 = new PCustomDataType.PKeyValue();
            value2.key = 8u;   //翅膀物防

            PCustomDataType.PKeyValue value3 = new PCustomDataType.PKeyValue();
            value3.key = 9u;   //翅膀法防

            return new List<PCustomDataType.PKeyValue>() { value1, value2, value3 };
        }
        /// <summary>
        /// The goods item is fixed at position 12 and count 1 and carries one PEquip holding the
        /// attributes from GetWingGrowAttrs.
        /// </summary>
        public PCustomDataType.PGoods CreateSimpleWing(uint goodsId, uint lv = 0)
        {
            SysEquipVo equipRow = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
            PCustomDataType.PGoods wing = new PCustomDataType.PGoods();
            wing.goodsId = goodsId;
            wing.pos = 12;
            wing.count = 1;
            PCustomDataType.PEquip wingData = new PCustomDataType.PEquip();
            wingData.wingAttr = GetWingGrowAttrs(lv);
            wing.equip.Add(wingData);
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            // Each attribute key is cast to PropertyConst; if two entries shared a key, the later
            // value would overwrite the earlier one before the fight point is computed.
            for (int i = 0; i < wingData.wingAttr.Count; i++)
            {
                dic[(PropertyConst)wingData.wingAttr[i].key] = (int)wingData.wingAttr[i].val;
            }
            wingData.fightPoint = GoodsConst.CalcFightPoint(dic, true);
            return wing;
        }
    }
}
