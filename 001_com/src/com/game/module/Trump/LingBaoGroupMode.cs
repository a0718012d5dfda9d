using System;
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// The player's trump groups: the active trumps (38_9), the sets of each group type, and the pets in battle by group. Code 1: active trumps changed; 9001: a
    /// group changed.
    /// </summary>
    public class LingBaoGroupMode : BaseMode<LingBaoGroupMode>
    {
        public const int UPDATE_ACTIVE = 1;
        public const int UPDATE_GROUP = 9001;
        /// <summary>Full HP in ten-thousandths, what a pet with no kept HP has.</summary>
        public const uint FULL_HP = 10000;

        public List<PTrumpActive> activeTrumpList = new List<PTrumpActive>();
        public List<List<TrumpVo>> PetGroup = new List<List<TrumpVo>>();
        public Dictionary<TRUMP_GROUP_TYPE, LingBaoGroupVO> groupDic = new Dictionary<TRUMP_GROUP_TYPE, LingBaoGroupVO>();
        private Dictionary<TRUMP_GROUP_TYPE, List<PTrumpSet>> setDic = new Dictionary<TRUMP_GROUP_TYPE, List<PTrumpSet>>();
        private Dictionary<TRUMP_GROUP_TYPE, Dictionary<uint, uint>> petHpDic = new Dictionary<TRUMP_GROUP_TYPE, Dictionary<uint, uint>>();
        private int activeSet = 1;

        public void initConfig()
        {
            groupDic.Clear();
            foreach (TRUMP_GROUP_TYPE type in Enum.GetValues(typeof(TRUMP_GROUP_TYPE)))
            {
                groupDic[type] = new LingBaoGroupVO(type);
            }
        }

        public void UpdateActiveTrump(List<PTrumpActive> list)
        {
            activeTrumpList = list;
            DataUpdate(UPDATE_ACTIVE);
        }

        public List<PTrumpSet> GetGroupPTrumpSetList(TRUMP_GROUP_TYPE type)
        {
            List<PTrumpSet> list;
            if (!setDic.TryGetValue(type, out list))
            {
                list = new List<PTrumpSet>();
                setDic[type] = list;
            }
            return list;
        }

        public PTrumpSet GetGroupData(TRUMP_GROUP_TYPE type)
        {
            List<PTrumpSet> list = GetGroupPTrumpSetList(type);
            return list.Count > 0 ? list[0] : null;
        }

        public PTrumpSet CreateGorup(TRUMP_GROUP_TYPE type)
        {
            PTrumpSet set = new PTrumpSet();
            set.set = (byte)type;
            GetGroupPTrumpSetList(type).Add(set);
            return set;
        }

        /// <summary>The trump leads the group or assists in it.</summary>
        public bool CheckIsInBattle(uint id, TRUMP_GROUP_TYPE type)
        {
            PTrumpSet set = GetGroupData(type);
            if (set == null) return false;
            if (set.mainId == id) return true;
            foreach (PKeyValue kv in set.assistList)
            {
                if (kv.val == id) return true;
            }
            return false;
        }

        public int GetActiveTrumpSet()
        {
            return activeSet;
        }

        public void clearTempVO()
        {
            setDic.Remove(TRUMP_GROUP_TYPE.Temp);
        }

        /// <summary>The hp (ten-thousandths of full) kept for a pet in a group type (38_14); one with none kept is full.</summary>
        public uint getPetHp(TRUMP_GROUP_TYPE type, uint trumpId)
        {
            Dictionary<uint, uint> hps;
            uint hp;
            return petHpDic.TryGetValue(type, out hps) && hps.TryGetValue(trumpId, out hp) ? hp : FULL_HP;
        }

        /// <summary>A group type's sets and its pets' kept hp (38_14: each pair the trump id and its hp).</summary>
        public void UpdateGroupSet(TRUMP_GROUP_TYPE type, List<PTrumpSet> sets, List<PKeyValue> petHps)
        {
            setDic[type] = sets;
            Dictionary<uint, uint> hps = new Dictionary<uint, uint>();
            foreach (PKeyValue kv in petHps)
            {
                hps[kv.key] = kv.val;
            }
            petHpDic[type] = hps;
            DataUpdate(UPDATE_GROUP);
        }

        /// <summary>The first trump ever got leads the first group.</summary>
        public void FirstGetLingBao(uint trumpId)
        {
            PTrumpSet set = GetGroupData(TRUMP_GROUP_TYPE.First) ?? CreateGorup(TRUMP_GROUP_TYPE.First);
            set.mainId = trumpId;
            DataUpdate(UPDATE_GROUP);
        }
    }
}
