/*
 * Holds the client-side power data: a bag list of powers and a table of eight equipment slots with
 * five embed holes each, and answers lookups and tip checks over them. Updates come in through
 * UpdateAllBagData, UpdateEquipedPower and DeletePowerData. Each of these changes the data where
 * needed and then calls DataUpdate with a code so listeners can refresh. embedSucced and
 * embedAllSucced only raise a code. The slot table is built lazily on the first read of
 * booldPowerDic, and ShowTips caches the result of checkPowerTips until NeedReCheckTips is set
 * again.
 */
namespace Assets.Scripts.com.game.module.Power
{
    using global::com.game;
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.Public.Message;
    using global::com.game.utils;
    using global::com.game.vo;
    using global::com.net;
    using global::com.net.interfaces;
    using global::com.u3d.bases.debug;
    using Com.Game.Module.Tips;
    using Proto;
    using System;
    using System.Collections.Generic;

    internal class PowerMode : BaseMode<PowerMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate: 1 follows changes to the bag list, 2 follows changes to
        /// equipped slots, 4 follows embedSucced and 5 follows embedAllSucced.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_1_2 = 2;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_ADD_ITEM = 520;
        /// <summary>
        /// _isShowTips caches the last checkPowerTips result. _needReCheckTips starts true so that
        /// the first ShowTips read computes it.
        /// </summary>
        private bool _isShowTips;
        private bool _needReCheckTips = true;
        private List<PCustomDataType.PPower> _bagList = new List<PCustomDataType.PPower>();
        /// <summary>
        /// Maps slot numbers 1..8 to lists of exactly five holes, where a null entry is an empty
        /// hole. Read it through booldPowerDic, which builds it on first use.
        /// </summary>
        private Dictionary<uint, List<PCustomDataType.PPower>> _booldPowerDic;
        private bool hadInitDic;

        /// <summary>
        /// Returns true as soon as any open slot has a hole that can take a power. Closed slots are
        /// skipped; the open-state id is 0x4c plus the slot minus one, so slot 1 checks 0x4c and
        /// slot 8 checks 0x53.
        /// </summary>
        public bool checkPowerTips()
        {
            for (uint i = 1; i <= 8; i++)
            {
                if (!OpenLevelLimitManager.CheckOpenState((0x4c + ((int) i)) - 1, false))
                {
                    continue;
                }
                if (this.equipCanEmbed(i))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests holes 1..5 of one slot, passing the one-based hole number to powerHoleCanEmbed. It
        /// throws KeyNotFoundException for a slot outside 1..8 and relies on every list keeping
        /// five entries.
        /// </summary>
        public bool equipCanEmbed(uint booldId)
        {
            List<PCustomDataType.PPower> list = this.booldPowerDic[booldId];
            for (int i = 0; i < 5; i++)
            {
                if (this.powerHoleCanEmbed(list[i], i + 1))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Linear search of the bag by instance id; it returns the first match, or null if there is
        /// none.
        /// </summary>
        public PCustomDataType.PPower GetBagPowerById(uint id)
        {
            foreach (PCustomDataType.PPower power in this.bagList)
            {
                if (power.id == id)
                {
                    return power;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search but by powerId. Only the first match in list order is returned, so with
        /// duplicate powerId values the later entries are never found.
        /// </summary>
        public PCustomDataType.PPower GetBagPowerByPowerId(uint powerId)
        {
            foreach (PCustomDataType.PPower power in this.bagList)
            {
                if (power.powerId == powerId)
                {
                    return power;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the index in bagList of the entry with this id, or -1 if it is absent. The index
        /// shifts after any removal or sort.
        /// </summary>
        public int GetBagPowerIndexById(uint id)
        {
            for (int i = 0; i < this.bagList.Count; i++)
            {
                if (this.bagList[i].id == id)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Sums fight over every filled hole in all slots. Empty holes add nothing, so an empty
        /// table gives 0.
        /// </summary>
        public uint GetBooldPowerTotalValue()
        {
            uint num = 0;
            foreach (List<PCustomDataType.PPower> list in this.booldPowerDic.Values)
            {
                foreach (PCustomDataType.PPower power in list)
                {
                    if (power != null)
                    {
                        num += power.fight;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Returns the powerId of each filled hole in the slot, in hole order. Empty holes are
        /// skipped, so the list can be shorter than five, and an unknown slot number throws.
        /// </summary>
        public List<uint> GetEquipEmbedIdList(uint booldId)
        {
            List<PCustomDataType.PPower> list = Singleton<PowerMode>.Instance.booldPowerDic[booldId];
            List<uint> list2 = new List<uint>();
            foreach (PCustomDataType.PPower power in list)
            {
                if (power != null)
                {
                    list2.Add(power.powerId);
                }
            }
            return list2;
        }

        /// <summary>
        /// Finds an equipped power by instance id across all slots, or returns null.
        /// </summary>
        public PCustomDataType.PPower GetEquipPowerById(uint id)
        {
            foreach (List<PCustomDataType.PPower> list in this.booldPowerDic.Values)
            {
                foreach (PCustomDataType.PPower power in list)
                {
                    if ((power != null) && (power.id == id))
                    {
                        return power;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the equipment's pos as the slot number. The &amp;&amp; skips equipCanEmbed when the
        /// slot is closed, so a closed slot never reaches the dictionary lookup.
        /// </summary>
        public bool GetPartsUpTipShow(PCustomDataType.PGoods parts)
        {
            int pos = VoUtils.GetEquiptVo(parts).pos;
            bool flag = OpenLevelLimitManager.CheckOpenState((0x4c + pos) - 1, false);
            return (flag && Singleton<PowerMode>.Instance.equipCanEmbed((uint) pos));
        }

        /// <summary>
        /// Fills slots 1..8 with five null holes each and sets hadInitDic so the booldPowerDic
        /// getter builds the table only once. Running this again would drop all equipped data.
        /// </summary>
        private void InitBooldPowerDic()
        {
            this._booldPowerDic = new Dictionary<uint, List<PCustomDataType.PPower>>();
            for (int i = 0; i < 8; i++)
            {
                uint key = (uint) (i + 1);
                List<PCustomDataType.PPower> list = new List<PCustomDataType.PPower>();
                for (int j = 0; j < 5; j++)
                {
                    list.Add(null);
                }
                this._booldPowerDic.Add(key, list);
            }
            this.hadInitDic = true;
        }

        public bool powerHoleCanEmbed(PCustomDataType.PPower vo, int holeIndex)
        {
            return false;
        }

        private int PowerSort(PCustomDataType.PPower a, PCustomDataType.PPower b)
        {
            return 1;
        }

        /// <summary>
        /// Clears matching holes to null instead of removing them, which keeps each slot at the
        /// five entries that equipCanEmbed indexes. Every hole holding the id is cleared.
        /// </summary>
        private void RemoveEquipPowerById(uint id)
        {
            foreach (List<PCustomDataType.PPower> list in this.booldPowerDic.Values)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if ((list[i] != null) && (list[i].id == id))
                    {
                        list[i] = null;
                    }
                }
            }
        }

        /// <summary>
        /// With repos 0 the ids are removed from the bag; any other value removes them from the
        /// equipped slots. The bag scan runs backwards so that RemoveAt does not skip the element
        /// that slides into index i, and it removes every entry with a matching id.
        /// </summary>
        public void DeletePowerData(PowerRemoveMsg_56_3 msg)
        {
            bool flag = false;
            bool flag2 = false;
            if (msg.repos == 0)
            {
                flag = true;
                foreach (uint num in msg.list)
                {
                    for (int i = this.bagList.Count - 1; i >= 0; i--)
                    {
                        if (this.bagList[i].id == num)
                        {
                            this.bagList.RemoveAt(i);
                        }
                    }
                }
                base.DataUpdate(this.UPDATE_CODE_1);
            }
            else
            {
                flag2 = true;
                foreach (uint num2 in msg.list)
                {
                    this.RemoveEquipPowerById(num2);
                }
            }
            if (flag)
            {
                // Bag removals re-sort the bag and raise code 1, while equipped removals raise
                // code 2.
                this._bagList.Sort(new Comparison<PCustomDataType.PPower>(this.PowerSort));
                base.DataUpdate(this.UPDATE_CODE_1);
            }
            if (flag2)
            {
                base.DataUpdate(this.UPDATE_CODE_1_2);
            }
        }

        public void embedAllSucced()
        {
            base.DataUpdate(this.UPDATE_CODE_5);
        }

        public void embedSucced()
        {
            base.DataUpdate(this.UPDATE_CODE_4);
        }

        public bool NeedReCheckTips
        {
            get
            {
                return this._needReCheckTips;
            }
            set
            {
                this._needReCheckTips = value;
            }
        }

        /// <summary>
        /// Recomputes only while NeedReCheckTips is true and then clears it, so the cached answer
        /// stays until NeedReCheckTips is set true again.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (this.NeedReCheckTips)
                {
                    this._isShowTips = this.checkPowerTips();
                    this.NeedReCheckTips = false;
                }
                return this._isShowTips;
            }
        }

        public List<PCustomDataType.PPower> bagList
        {
            get
            {
                return this._bagList;
            }
            private set
            {
                this._bagList = value;
            }
        }

        /// <summary>
        /// Lazy getter: the first read builds the table, so callers never get null.
        /// </summary>
        public Dictionary<uint, List<PCustomDataType.PPower>> booldPowerDic
        {
            get
            {
                if (!hadInitDic)
                {
                    InitBooldPowerDic();
                }
                return _booldPowerDic;
            }
        }

        /// <summary>
        /// Keeps the caller's list itself rather than a copy and sorts it in place, so the caller's
        /// list is reordered as well.
        /// </summary>
        public void UpdateAllBagData(List<PCustomDataType.PPower> dataList)
        {
            this._bagList = dataList;
            this._bagList.Sort(new Comparison<PCustomDataType.PPower>(this.PowerSort));
            base.DataUpdate(this.UPDATE_CODE_1);
        }

        public void UpdateEquipedPower(List<PCustomDataType.PPower> dataList)
        {
            base.DataUpdate(this.UPDATE_CODE_1_2);
        }

        public void UpdatePartData(List<PCustomDataType.PPower> dataList)
        {
        }
    }
}
