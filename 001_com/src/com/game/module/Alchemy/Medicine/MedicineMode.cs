/*
 * Keeps the client-side crystal state: the server list, the total fight value and the red-dot
 * flag, and computes upgrade previews from the growth table keyed by level. UpdateMedicineList
 * replaces the whole list, and UpgradeMedicine swaps in the changed entries. Both recompute the
 * red dot and raise DataUpdate with one of the two codes; UpgradeMedicine does so after a 0.1
 * second delay. CheckUpgradeMedicine simulates spending every owned crystal good of one type. It
 * climbs through the GetMedicineExp thresholds until the goods, the table or the player level run
 * out.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.Role;
using com.game.module.test;
using com.game.vo;
using Proto;
using Com.Game.Module.Role;

namespace com.game.module.Alchemy.Medicine
{
    /// <summary>
    /// 晶石属性管理器
    /// </summary>
    class MedicineMode : BaseMode<MedicineMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate; listeners compare against them to tell a full list refresh
        /// from an upgrade refresh.
        /// </summary>
        public readonly int UPDATE_MEDICINE_LIST = 1;//刷新晶石列表
        public readonly int UPDATE_MEDICINE = 2;//刷新晶石

        /// <summary>
        /// Positions inside each growth-table attribute array read by GetMedicineValueByIndex;
        /// CheckUpgradeMedicine reads position 1 as the preview attribute value.
        /// </summary>
        public const byte MEDICINE_INDEX_ATTRID = 0;
        public const byte MEDICINE_INDEX_ATTRVALUE = 1;

        //所有的人物晶石属性状态
        public List<PCustomDataType.PMedicine> medicineInfos;

        /// <summary>
        /// The entry that the last UpgradeMedicine replaced, kept so a view can compare the level
        /// before and after.
        /// </summary>
        public PCustomDataType.PMedicine oldMedicine;

        private uint _totalFightValue;
        public uint totalFightValue
        {
            get { return _totalFightValue; }
            private set { _totalFightValue = value; }
        }

        private bool _ShowTips;

        /// <summary>
        /// The red dot shows only when an upgrade is possible and the module is open for the
        /// player; both must hold.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return _ShowTips && OpenLevelLimitManager.CheckOpenState((int)ModuleType.MEDICINE);
            }
        }

        /// <summary>
        /// 查看当前等级晶石属性
        /// </summary>
        /// <returns></returns>
        public int GetMedicineValueByIndex(uint level, byte type, int index)
        {
           
            // The growth table is keyed by level; a level with no row returns -1.
            SysMedicineGrowUpVo medicine = BaseDataMgr.instance.GetDataById<SysMedicineGrowUpVo>(level);
            if (medicine == null)
            {
                return -1;
            }
            // Starts empty, so a type outside the four cases, or an index past the end of the
            // array, yields 0 rather than throwing.
            uint[] temp = new uint[0];
            switch (type)
            {
                case (byte)PCustomDataType.EMedicine.Attack:
                    temp = medicine.hurt;
                    break;
                case (byte)PCustomDataType.EMedicine.HP:
                    temp = medicine.att_max;
                    break;
                case (byte)PCustomDataType.EMedicine.Defense:
                    temp = medicine.def_p;
                    break;
                case (byte)PCustomDataType.EMedicine.MagicDefense:
                    temp = medicine.def_m;
                    break;
            }
            uint result = 0;
            if (temp.Length > index)
            {
                result = temp[index];
            }
            return (int)result;
        }

        /// <summary>
        /// 获取指定等级晶石可用经验值
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetMedicineExp(uint level)
        {
           
            // Returns the threshold CheckUpgradeMedicine must reach to leave this level, or -1
            // when the table has no row, which that loop treats as the top of the table.
            SysMedicineGrowUpVo medicine = BaseDataMgr.instance.GetDataById<SysMedicineGrowUpVo>(level);
            if (medicine == null)
            {
                return -1;
            }
            return (int)medicine.exp;
        }

        public void UpdateMedicineList(MedicineInfoMsg_39_1 msg)
        {
            totalFightValue = msg.fightPoint;
            medicineInfos = msg.list;
            // Sorts ascending by type, because the first argument is compared with the second
            // whatever the parameter names say, so the list order and the left-hand view order
            // follow type.
            medicineInfos.Sort((PCustomDataType.PMedicine right, PCustomDataType.PMedicine left) =>
            {
                return right.type.CompareTo(left.type);
            });

            checkMedicineTips();
            DataUpdate(UPDATE_MEDICINE_LIST);
        }

        /// <summary>
        /// 晶石红点
        /// </summary>
        public void checkMedicineTips()
        {
            // Before the first server list arrives nothing is evaluated and the previous flag
            // stays as it was.
            if (medicineInfos == null)
                return;
            _ShowTips = false;
            // The number of growth rows serves as the level cap; a crystal at or above it never
            // lights the red dot.
            int maxLevel = BaseDataMgr.instance.GetDataListByType<SysMedicineGrowUpVo>().Count;
            foreach (var medicine in medicineInfos)
            {
                int exp;
                int addLevel;
                int addAttr;
                // Passing false keeps the preview silent, so no messages pop up while only
                // checking.
                CheckUpgradeMedicine(medicine, medicine.type, out exp, out addLevel, out addAttr, false);
                if (addLevel >= 1 && medicine.lvl < maxLevel)
                {
                    _ShowTips = true;
                    break;
                }
            }
        }

        public void UpgradeMedicine(uint fightPoint, List<PCustomDataType.PMedicine> medicines)
        {
            totalFightValue = fightPoint;
            foreach (PCustomDataType.PMedicine medicine in medicines)
            {
                for (int i = 0; i < medicineInfos.Count; i++)
                {
                    if (medicine.type == medicineInfos[i].type)
                    {
                        // When several incoming entries are applied, oldMedicine ends up holding
                        // the last one replaced.
                        oldMedicine = medicineInfos[i];
                        medicineInfos[i] = medicine;
                    }
                }
            }
            // Cancelling pending DelayUpdateView timers first means several upgrades within 0.1
            // seconds produce a single refresh.
            vp_Timer.CancelAll("DelayUpdateView");
            vp_Timer.In(0.1f, DelayUpdateView);
        }
        private void DelayUpdateView()
        {
            checkMedicineTips();
            DataUpdate(UPDATE_MEDICINE);
        }

        public PCustomDataType.PMedicine GetMedicineByType(byte type)
        {
            foreach (PCustomDataType.PMedicine medicine in medicineInfos)
            {
                if (medicine.type == type)
                {
                    return medicine;
                }
            }
            return null;
        }

        public bool CheckUpgradeMedicine(PCustomDataType.PMedicine pMedicine, byte type, out int exp, out int addLevel, out int addAttr, bool showTips = true)
        {
          
            // All outputs stay zero on every false return.
            addAttr = exp = addLevel = 0;
            byte playerLevel = (byte)MeVo.instance.Level;
            // Crystal level is capped by player level; at or above it no upgrade is possible.
            if (pMedicine.lvl >= MeVo.instance.Level)
            {
                if(showTips) MessageManager.Show(LanguageManager.GetWord("MedicineMode_100"));
                return false;
            }
            List<PCustomDataType.PGoods> goodsList = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Medicine, type);
            if (goodsList.Count == 0)
            {
                if (showTips) MessageManager.Show(LanguageManager.GetWord("MedicineMode_200"));
                return false;
            }
            // tempLevel and medicineExp track the simulated level and the experience already
            // inside it, starting from the real values.
            ushort tempLevel = pMedicine.lvl;
            int medicineExp = (int)pMedicine.exp;
            for (int i = 0; i < goodsList.Count; i++)
            {
                PCustomDataType.PGoods goods = goodsList[i];
                SysItemVo GoodsItem = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
                // Each goods stack is worth count times the numeric value in the item's other
                // field; Convert.ToInt32 throws if that field is not numeric.
                int medicinExp = (int)goods.count * System.Convert.ToInt32(GoodsItem.other);
                int tempExp = GetMedicineExp(tempLevel);
                // Example: level 3 holding 20 exp, threshold 50, stack worth 80. One level up
                // costs 30, leaving 50 in the stack, and exp becomes 30. If the level 4 threshold
                // is 100 the loop stops and the 50 is carried in, giving exp 80 and addLevel 1.
                while (medicineExp + medicinExp >= tempExp)
                {
                    // Stops at the player level, or when the table has no row: tempExp is then -1
                    // and the loop condition would otherwise always hold.
                    if (tempLevel >= playerLevel || tempExp == -1)
                    {
                        break;
                    }
                    addLevel++;
                    tempLevel = (ushort)(tempLevel + 1);
                    medicinExp -= (tempExp - medicineExp);
                    exp += (tempExp - medicineExp);
                    medicineExp = 0;
                    tempExp = GetMedicineExp(tempLevel);
                }
                // Once capped, the remaining stacks are ignored and the leftover of this stack is
                // not added to exp.
                if (tempLevel >= playerLevel || tempExp == -1)
                {
                    break;
                }
                medicineExp += medicinExp;
                exp += medicinExp;
            }
            // Recomputed from the level span so it always matches tempLevel.
            addLevel = (tempLevel - pMedicine.lvl);
            // The attribute value at the simulated final level, or -1 if that level has no row.
            addAttr = GetMedicineValueByIndex(tempLevel, type, MEDICINE_INDEX_ATTRVALUE);
            return true;
        }
    }
}
