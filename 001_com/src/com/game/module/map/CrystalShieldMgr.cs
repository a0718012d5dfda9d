/*
 * Tracks one crystal shield per player, each absorbing hits within a radius until it expires, runs
 * out of hit points or its owner leaves. CrystalShieldItem reads its values from the skill's
 * spcArg and spawns the shield effect. CrystalShieldMgr keeps the items in a list plus a HashSet
 * of owner ids for a quick check in CheckAbsorb, and execute sweeps the list at most once every
 * 0.5 seconds. When MapParser.NeedSyn is false, damage is subtracted locally; when it is true,
 * expiry is reported to SkillMode.
 */
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.map
{
    public class CrystalShieldItem
    {
        public ulong PlayerId;
        public long CurHp;
        public ulong MaxHp;
        public float _delay;
        private float _startTime;
        public uint skillId;
        private float _range;
        public Vector3 pos;
        EffectControler effectController;
        public void SetData(uint skillId, Vector3 pos,ulong roleId)
        {
            this.pos = pos;
            this.PlayerId = roleId;
            this.skillId = skillId;
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
            // spcArg holds hit points, lifetime in milliseconds, range and effect id. For example,
            // {500, 3000, 2000, id} gives 500 HP, a 3-second life and range 2000. With fewer than
            // four values the item keeps zero values and no effect is created.
            int[] spc = skillVo.spcArg;
            if (spc.Length < 4)
                return;
            MaxHp = (ulong)spc[0];
            CurHp = spc[0];
            _delay = (float)spc[1] / 1000f;
            _startTime = Time.time;
            _range = spc[2];

            EffectMgr.Instance.CreateMainEffect(spc[3].ToString(), pos, true, null, true, 0.0f, 0f, delegate (GameObject obj)
            {
                effectController = obj.GetComponent<EffectControler>();
                // A PlayerId of zero means Clear ran before the effect finished loading, so the
                // late effect is cleared at once.
                if(PlayerId==0)
                    effectController.Clear(true);
            }, false, true);
        }
        public bool CheckCanRemove()
        {
            // A shield whose owner is neither the local player nor known to PlayerMgr is dropped
            // without notifying SkillMode.
            if (PlayerId != MeVo.instance.Id && PlayerMgr.instance.getPlayer(PlayerId) == null)
            {
                return true;
            }
            if (Time.time - _startTime > _delay)
            {
                if(MapParser.Instance.NeedSyn)
                {
                    Singleton<SkillMode>.Instance.RemoveCrystalShield();
                }
                return true;
            }
            return false;
        }

        public void Clear()
        {
            PlayerId = 0;
            if (effectController != null)
            {
                effectController.Clear(true);
                effectController = null;
            }
        }
        public bool CheckAbsorb(Vector3 playerPos, ulong hurt)
        {
            float dis=Vector3.Distance(playerPos, pos);
            // Range is in thousandths of a world unit. With range 2000, a hit 1.5 units away
            // (1500) is absorbed and one 2.5 units away is not.
            if(dis*1000>_range)
            {
                return false;
            }
            if(!MapParser.Instance.NeedSyn)
            {
                // For example, 100 HP taking 150 damage drops to -50 and the shield is removed,
                // yet this hit is still reported as absorbed.
                CurHp -= (long)hurt;
                if(CurHp<=0)
                {
                    CrystalShieldMgr.instance.removeShield(PlayerId);
                }
            }
            return true;
        }
    }
    public class CrystalShieldMgr
    {
        public static CrystalShieldMgr instance = new CrystalShieldMgr();
        readonly List<CrystalShieldItem> shieldList;
        static HashSet<ulong> playerList;
        public CrystalShieldMgr()
        {
            shieldList = new List<CrystalShieldItem>();
            playerList = new HashSet<ulong>();
        }
        bool isRuning = false;
        float nextCheckTime = 0;
        internal CrystalShieldItem addShield(ulong playerId, uint skillId, Vector3 pos)
        {
            if (playerId != MeVo.instance.Id && PlayerMgr.instance.getPlayer(playerId) == null)
            {
                return null;
            }
            if(getItem(playerId)!=null)
            {
                return null;
            }
            CrystalShieldItem item = new CrystalShieldItem();
            item.SetData(skillId, pos, playerId);
            shieldList.Add(item);
            playerList.Add(playerId);
            return item;
        }
        internal void removeShield(ulong playerId)
        {
            // Walks backward so RemoveAt does not skip the element that shifts into the freed
            // slot.
            for(int i=shieldList.Count-1;i>=0;i--)
            {
                CrystalShieldItem item = shieldList[i];
                if (item.PlayerId==playerId)
                {
                    RemoveItem(i);
                }
            }
        }
        internal CrystalShieldItem getItem(ulong playerId)
        {
            for(int i=0;i<shieldList.Count;i++)
            {
                if (shieldList[i].PlayerId == playerId)
                {
                    return shieldList[i];
                }
            }
            return null;
        }
        
        public void Clear()
        {
            shieldList.Clear();
            playerList.Clear();
        }
        public void execute()
        {
            // The first call runs because nextCheckTime starts at 0; after that, sweeps are at
            // least 0.5 seconds apart.
            if (Time.time >= nextCheckTime)
            {
                nextCheckTime = Time.time + 0.5f;
            }
            else
            {
                return;
            }
            for (int i = shieldList.Count - 1; i >= 0; i--)
            {
                CrystalShieldItem item = shieldList[i];
                if (item.CheckCanRemove())
                {
                    RemoveItem(i);
                }
            }
        }
        void RemoveItem(int index)
        {
            // The id leaves the set before Clear zeroes PlayerId; in the other order 0 would be
            // removed and the real id would stay behind.
            playerList.Remove(shieldList[index].PlayerId);
            shieldList[index].Clear();
            shieldList.RemoveAt(index);
        }
        /// <summary>
        /// 是否格档技能
        /// </summary>
        public bool CheckAbsorb(ulong playerId, Vector3 pos,ulong hurt)
        {
            // The set rejects players without shields before the linear search in getItem.
            if (!playerList.Contains(playerId))
                return false;
            CrystalShieldItem item = getItem(playerId);
            if(item==null)
            {
                return false;
            }
            if (item.CheckAbsorb(pos, hurt))
            {
                return true;
            }
            return false;
        }
    }
}
