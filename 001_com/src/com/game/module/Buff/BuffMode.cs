/*
 * Manages buffs on the local hero, monsters, AI-driven players and pets. It turns server records
 * or config rows into BuffData, attaches them to role VOs, expires timed ones on a half-second
 * poll, and copies special effect values onto role fields. Update does nothing until SetMeBuff has
 * set BuffInit; after that it calls CheckBuffs, which feeds every tracked role through
 * CheckBuffsOne. AddBuff and RemoveBuff report changes to BuffControl for the local hero, and
 * AddBuff also does so for synced monsters and players. Attribute recalculation through
 * BuffAttr.CalcAttr is skipped for the local hero, except in BuffListChange. Separate snapshots of
 * pet and dancer attributes are also kept by Id.
 */
#define USE_UNCHANGABLE_ATTR

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Hud;
using com.game.utils;
using com.game.vo;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.main;
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.game.module.test;
using UnityEngine;

using PCustomDataType;

namespace Com.Game.Module.Buff
{
    public class BuffMode : BaseMode<BuffMode>
    {
        /// <summary>
        /// Event codes for DataUpdate: UPDATE_ME_BUFF is sent after SetMeBuff replaces the hero's
        /// list, and REMOVE_ME_BUFF after one of the hero's own buffs expires.
        /// </summary>
        public readonly int UPDATE_SYS_BUFF = 1;
        public readonly int UPDATE_ME_BUFF = 1000;
        public readonly int REMOVE_ME_BUFF = 2000;

        /// <summary>
        /// Values for RemoveAllBuff's removeType: every buff, only non-debuffs, or only debuffs.
        /// </summary>
        public readonly int BUFF_ALL = 1;
        public readonly int BUFF_ALL_BUFF = 2;
        public readonly int BUFF_ALL_DEBUFF = 3;

        /// <summary>
        /// Buff ids that make AddBuff set extra fields on the role: the unbeat flag, the charm
        /// target, and the damage-share link.
        /// </summary>
        private readonly int BUFFID_UNBEAT = 100011;
        private readonly int BUFFID_CHARM = 100033;
        private const int BUFFID_DAMAGE_SHARE = 100064;

        /// <summary>
        /// Maps a buff attribute id to a bit mask. It is empty until InitConfig runs, so
        /// GetBuffStateFlag returns 0 before then.
        /// </summary>
        private Dictionary<int, uint> BuffStateFlags = new Dictionary<int, uint>();

        /// <summary>
        /// Snapshots keyed by VO Id. Each Save call stores a new VO filled through setAttr(vo,
        /// false) and does not keep the live object.
        /// </summary>
        public Dictionary<UInt64, TrumpVo> BaseTrumpAttrs = new Dictionary<UInt64, TrumpVo>();
        public Dictionary<UInt64, DancerVo> BaseDancerAttrs = new Dictionary<UInt64, DancerVo>();

        /// <summary>
        /// Stays false until the server's buff list arrives in SetMeBuff. Until then Update never
        /// expires or triggers any buff. Nothing in this class sets it back to false.
        /// </summary>
        private bool BuffInit = false; // 解决进入战斗的一瞬间就死亡的问题
        /// <summary>
        /// Time.time at which Update next polls. Starting at 0 makes the first poll happen as soon
        /// as BuffInit is true.
        /// </summary>
        private float nextTime = 0;

        public BuffMode()
        {
        }

        /// <summary>
        /// Replaces any earlier snapshot stored under the same Id, so the latest call wins.
        /// </summary>
        public void SaveDancerBaseAttr(DancerVo vo)
        {
            DancerVo nVo = new DancerVo();
            nVo.setAttr(vo, false);

            if (BaseDancerAttrs.ContainsKey(vo.Id))
            {
                BaseDancerAttrs[vo.Id] = nVo;
            }
            else
            {
                BaseDancerAttrs.Add(vo.Id, nVo);
            }
        }

        public void SaveTrumpBaseAttr(TrumpVo vo)
        {
            TrumpVo nVo = new TrumpVo();
            nVo.setAttr(vo, false);

            if (BaseTrumpAttrs.ContainsKey(vo.Id))
            {
                BaseTrumpAttrs[vo.Id] = nVo;
            }
            else
            {
                BaseTrumpAttrs.Add(vo.Id, nVo);
            }
        }

        /// <summary>
        /// Copies the saved snapshot back into vo and returns true. If no snapshot exists for the
        /// Id, it returns false and leaves vo unchanged.
        /// </summary>
        public bool GetTrumpBaseAttr(TrumpVo vo)
        {
            UInt64 vId = vo.Id;
            if (BaseTrumpAttrs.ContainsKey(vId))
            {
                TrumpVo oriVo = BaseTrumpAttrs[vId];
                vo.setAttr(oriVo, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Skipped while a scene change is in progress. The map's lists are copied with ToList, so
        /// changes to those lists made while buffs run do not break the foreach loops. The objType
        /// passed is 2 for the hero and players, 1 for monsters and 3 for pets.
        /// </summary>
        public void CheckBuffs()
        {
            if (Singleton<MapMode>.Instance.IsChangingScene)
            {
                return;
            }

            // 1) 处理自己的buff
            CheckBuffsOne(MeVo.instance, AppMap.Instance.me, 2);

            // 2) 处理怪物buff
            IList<ActionDisplay> monsterList = AppMap.Instance.monsterList.Cast<ActionDisplay>().ToList<ActionDisplay>();
            foreach (ActionDisplay monsterDisplay in monsterList)
            {
                BaseRoleVo monsterVo = monsterDisplay.GetMeVoByType<BaseRoleVo>();
                CheckBuffsOne(monsterVo, monsterDisplay, 1);
            }

            // 4) 处理玩家buff  3) 处理NPC buff npc暂不需要处理buff
            IList<ActionDisplay> playerList = AppMap.Instance.playerList.Cast<ActionDisplay>().ToList<ActionDisplay>();
            foreach (ActionDisplay controller in playerList)
            {
                BaseRoleVo playerVo = controller.GetMeVoByType<BaseRoleVo>();
                // Only players driven by an AI controller are processed here. The Id check stops
                // the hero from being handled a second time, since step 1 already did.
                if (controller.Controller != null && controller.Controller.AiController != null && playerVo.Id != MeVo.instance.Id)
                {
                    CheckBuffsOne(playerVo, controller, 2);
                }
            }

            // 5) 处理宠物buff
            IList<ActionDisplay> petList = AppMap.Instance.petList.Cast<ActionDisplay>().ToList<ActionDisplay>();
            foreach (ActionDisplay petDisplay in petList)
            {
                BaseRoleVo petVo = petDisplay.GetMeVoByType<BaseRoleVo>();
                CheckBuffsOne(petVo, petDisplay, 3);
            }
        }

        /// <summary>
        /// Walks the buff list from the end, so removing the current index never shifts an entry
        /// not yet visited. An expired buff is removed; a live one gets TriggerEvent. For the hero,
        /// a non-global expired buff is also reported to BuffControl. Attributes are recalculated
        /// once after the loop, even if several buffs expired.
        /// </summary>
        private void CheckBuffsOne(BaseRoleVo roleVo, ActionDisplay actionDisplay, byte objType)
        {
            if (roleVo == null)
            {
                return;
            }
            bool isUpdateAttr = false;
            for (int bIdx = roleVo.BufferCount - 1; bIdx >= 0; bIdx--)
            {
                BuffData buff = roleVo.GetBuff(bIdx);
                if (buff == null)
                {
                    continue;
                }
                bool isExpire = CheckExpire(buff);
                if (isExpire)
                {
                    isUpdateAttr = true;
                    roleVo.removeBuff(buff.id);
                    // add self data
                    if (roleVo == MeVo.instance && !VoUtils.IsGlobalBuff(buff.pBuff))
                    {
                        Singleton<BuffControl>.Instance.RemoveBuff(objType, roleVo.Id, buff.id);
                        DataUpdate(REMOVE_ME_BUFF);
                    }
                }
                else
                {
                    buff.TriggerEvent(roleVo, actionDisplay);
                }
            }

            if (isUpdateAttr && roleVo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
            }
        }

        /// <summary>
        /// Only buff types 2 and 5 are timed, and they expire once realtimeSinceStartup reaches
        /// endTime. Every other type never expires here; it leaves only through RemoveBuff,
        /// RemoveAllBuff or a new list.
        /// </summary>
        private bool CheckExpire(BuffData buff)
        {
            bool isExpire = false;
            switch (buff.type)
            {
                case 2:
                case 5:
                    if (Time.realtimeSinceStartup >= buff.endTime)
                    {
                        isExpire = true;
                    }
                    break;
            }
            return isExpire;
        }

        /// <summary>
        /// Type 1 looks up a monster by its Id as a string, and type 2 targets the hero or another
        /// player. Other types, and ids that match nothing, are ignored.
        /// </summary>
        public void UpdateStateFlag(byte type, UInt64 objId, uint flag)
        {
            switch (type)
            {
                case 1:
                    var monster = Singleton<MonsterMgr>.Instance.GetMonster(objId.ToString());
                    if (monster != null)
                    {
                        monster.StateFlag = flag;
                    }
                    break;
                case 2:
                    if (MeVo.instance.Id == objId)
                    {
                        MeVo.instance.StateFlag = flag;
                    }
                    else
                    {
                        var player = PlayerMgr.instance.getPlayer(objId);
                        if (player != null)
                        {
                            player.StateFlag = flag;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Each entry is assigned by key, so calling this again is harmless. Some masks are unions
        /// of others, for example 3 is 1|2 and 19 is 16|2|1.
        /// </summary>
        public void InitConfig()
        {
            BuffStateFlags[1000] = 3u;
            BuffStateFlags[1001] = 2u;
            BuffStateFlags[1002] = 7u;
            BuffStateFlags[1003] = 19u;
            BuffStateFlags[1005] = 8u;
            BuffStateFlags[1006] = 16u;
            BuffStateFlags[1007] = 1u;
            BuffStateFlags[1010] = 32u;
            BuffStateFlags[1014] = 64u;

            BuffStateFlags[1016] = 512u;
            BuffStateFlags[1017] = 1024u;
            BuffStateFlags[1018] = 2048u;
            BuffStateFlags[1019] = 4096u;
            BuffStateFlags[1020] = 8192u;
        }

        /// <summary>
        /// Unknown ids, and every id before InitConfig runs, return 0, meaning no state bits.
        /// </summary>
        public uint GetBuffStateFlag(int buffAttrId)
        {
            if (BuffStateFlags.ContainsKey(buffAttrId))
            {
                return BuffStateFlags[buffAttrId];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Throttled to one check per 0.5 s of scaled Time.time, which is about one call in 30
        /// frames at 60 fps. Expiry itself is compared against real time in CheckExpire.
        /// </summary>
        public void Update()
        {
            if (BuffInit && Time.time > nextTime)
            {
                nextTime = Time.time + 0.5f;
                CheckBuffs();
            }
        }

        /// <summary>
        /// Replaces the hero's whole buff list. For types 2 and 5, the incoming PBuff objects are
        /// changed in place, so val 5 becomes 5000; passing the same objects twice would scale them
        /// again. Special-effect fields are rebuilt in list order, so a later buff with the same
        /// effect overwrites an earlier one.
        /// </summary>
        public void SetMeBuff(List<PBuff> mebuff)
        {
            // 转化为本地使用的Buff数据结构
            List<BuffData> buffData = new List<BuffData>();
            foreach (PBuff pBuff in mebuff)
            {
                if ((pBuff.type == 2) || (pBuff.type == 5))
                {
                    pBuff.val = pBuff.val * 1000;
                }
                buffData.Add(new BuffData(pBuff));
            }

            MeVo.instance.Buffer = buffData;

            // 刚进入场景检查初始Buff
            BuffInit = true;

            // 重置特殊标识
            for (int i = 0; i < buffData.Count; i++)
            {
                BuffData buff = buffData[i];
                SysBuffVo mBuffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                CheckSpecialBuff(MeVo.instance, mBuffVo, buff);
            }

            DataUpdate(UPDATE_ME_BUFF);

            //主角buff发生改变
            Singleton<SeqKillView>.Instance.UpdateBuffList();
        }

        /// <summary>
        /// Maps last_type 1→2, 2→3, 3→4, 4→5; any other value leaves PBuff's default type. With a
        /// parm, val grows by last_val_pet × petEvolution: last_val 3000, last_val_pet 500 and
        /// evolution 2 give 4000. Each new buff starts with overlap 1. Unlike SetMeBuff, val is not
        /// multiplied by 1000.
        /// </summary>
        public BuffData MakePBuff(SysBuffVo buffVo, BuffParm parm = null)
        {
            PBuff pBuff = new PBuff();
            pBuff.id = (UInt32)buffVo.id;
            pBuff.lvl = (byte)buffVo.lvl;
            pBuff.lastEffectTime = (uint)buffVo.last_interval;

            if (buffVo.is_debuff)
            {
                pBuff.isDebuff = 1;
            }
            else
            {
                pBuff.isDebuff = 0;
            }

            switch (buffVo.last_type)
            {
                case 1:
                    pBuff.type = 2;
                    break;
                case 2:
                    pBuff.type = 3;
                    break;
                case 3:
                    pBuff.type = 4;
                    break;
                case 4:
                    pBuff.type = 5;
                    break;
                default:
                    break;
            }

            pBuff.val = buffVo.last_val;
            if (buffVo.last_val_pet > 0 && parm != null)
            {
                pBuff.val = pBuff.val + (uint)(buffVo.last_val_pet * parm.petEvolution);
            }

            pBuff.overlap = 1;
            return new BuffData(pBuff);
        }

        /// <summary>
        /// buffList is a flat list of (id, level) pairs, so [100011, 1, 100033, 2] builds two
        /// buffs. It must have an even count, because i + 1 is read for every i. The role's list is
        /// replaced without any sync, and CalcAttr runs even for the hero.
        /// </summary>
        public void BuffListChange(ActionDisplay actionDisplay, List<UInt32> buffList)
        {
            BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();

            List<BuffData> list = new List<BuffData>();
            for (int i = 0; i < buffList.Count; i += 2)
            {
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffList[i], buffList[i + 1]);
                BuffData buffData = MakePBuff(buffVo);
                list.Add(buffData);
                CheckSpecialBuff(roleVo, buffVo, buffData);
            }
            roleVo.Buffer = list;
            Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
        }

        /// <summary>
        /// Resolves the config row by id and level, then delegates to the overload below.
        /// </summary>
        public void AddBuff(uint buffId, uint level, ActionDisplay actionDisplay, bool needSyn, BaseDisplay attDisplay, uint skillId = 0, BuffParm parm=null)
        {
            SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffId, level);
            AddBuff(buffVo, actionDisplay, needSyn, attDisplay, skillId, parm);
        }

        /// <summary>
        /// Steps run in order: rejection checks, immunity, pet evolution, building the buff, server
        /// sync, stacking, storing it, then special fields. A rejected buff returns before anything
        /// is sent or stored.
        /// </summary>
        public void AddBuff(SysBuffVo buffVo, ActionDisplay actionDisplay, bool needSyn, BaseDisplay attDisplay, uint skillId = 0,  BuffParm parm=null)
        {
            if (actionDisplay is FollowDisplay)
            {
                return;
            }

            if (actionDisplay is MonsterDisplay)
            {
                MonsterVo monsterVO = actionDisplay.GetMeVoByType<MonsterVo>();
                if (buffVo.id == 100004 && monsterVO.monsterId == 910000)//镜像boss111
                {
                    return ;
                }
                if (monsterVO.monsterId == 710091)//镜像boss111
                {
                    return;
                }

                // In a monster's resist list, 999999 blocks every buff and 999998 blocks every
                // debuff; any other value blocks that exact buff id.
                int[] buff = StringUtils.GetArrayStringToInt(monsterVO.MonsterVO.buff_resist);
                foreach (int n in buff)
                {
                    if (n == buffVo.id || n == 999999)
                    {
                        return;
                    }
                    if (n == 999998 && buffVo.is_debuff)
                    {
                        return;
                    }
                }
            }

            BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            // An immune role rejects debuffs and shows a Miss head text instead.
            if (roleVo.IsImmunity() && buffVo.is_debuff)//无敌免疫
            {
                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(actionDisplay, HeadInfoItemType.Miss, LanguageManager.GetWord("BuffMode_100"), 1, 4, 1, 1, 32);
                return;
            }
            
            // When the attacker is a pet, its star value is written into parm. A parm supplied by
            // the caller is modified directly.
            if (attDisplay is PetDisplay) {
                int evolution = attDisplay.GetMeVoByType<TrumpVo>().pTrump.star;
                if (parm != null)
                {
                    parm.petEvolution = evolution;
                }
                else
                {
                    parm = new BuffParm();
                    parm.petEvolution = evolution;
                }
            }
            
            BuffData pbuffData = MakePBuff(buffVo, parm);

            // The hero's buffs are always reported to the server. Other roles are reported only
            // when needSyn is set and the target is a monster or a player.
            if (MeVo.instance == roleVo || (needSyn && (actionDisplay.Type == EntityType.ET_MONSTER || actionDisplay.Type == EntityType.ET_PLAYER)))
            {
                byte objType = (byte)GameConst.GetObjType(actionDisplay.Type);
                byte attObjType = 0;
                ulong attObjId = 0;
                if (attDisplay != null)
                {
                    attObjType = (byte)GameConst.GetObjType(attDisplay.Type);
                    attObjId = attDisplay.GetVo().Id;
                }
                Singleton<BuffControl>.Instance.AddBuff(objType, roleVo.Id, (uint)buffVo.id, (uint)buffVo.lvl, skillId, attObjType, attObjId);
            }

            // Stacking adds the old count to the new buff's 1, so an old overlap of 2 becomes 3;
            // the byte cast wraps past 255. For type 5, reaching valueArray[2] stacks adds the
            // buff valueArray[0] at level valueArray[1]. That extra buff is added first, before
            // this stacked buff is stored.
            BuffData oBuff = roleVo.GetBuffForBuffId(pbuffData.id);
            if (oBuff != null)
            {
                pbuffData.pBuff.overlap = (byte)(pbuffData.pBuff.overlap + oBuff.pBuff.overlap);
                if (buffVo.type == 5 && pbuffData.pBuff.overlap >= buffVo.valueArray[2])
                {
                    AddBuff((uint)buffVo.valueArray[0], (uint)buffVo.valueArray[1], actionDisplay, needSyn, attDisplay, skillId, parm);
                }
            }

            roleVo.AddBuff(pbuffData);
            if (roleVo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
            }

            if (buffVo.id == BUFFID_UNBEAT)
            {
                roleVo.SetUnbeatFlag();
            }
            if (buffVo.id == BUFFID_CHARM && attDisplay != null)
            {
                roleVo.CharmTargetID = attDisplay.GetVo().Id;
                roleVo.CharmTargetType = attDisplay.Type;
            }
            if (buffVo.id == BUFFID_DAMAGE_SHARE && attDisplay != null)
            {
                roleVo.BuffDamageShareRole = (BaseRoleVo)attDisplay.GetVo();
                // Rates are given in ten-thousandths, so valueArray[2] = 2500 gives a share rate
                // of 0.25.
                if (buffVo.valueArray.Length > 2 && buffVo.valueArray[0] == 1013) // 进行减伤并给攻击目标一定的伤害百分比
                {
                    roleVo.BuffDamageShareEndTime = pbuffData.endTime; // 设置buff结束时间
                    roleVo.BuffDamageShareRate = buffVo.valueArray[2] / 10000f;
                }
            }

            // 重置特殊标识
            CheckSpecialBuff(roleVo, buffVo, pbuffData);

            // 复活同步灵兽Buff
            if (needSyn && actionDisplay.Type == EntityType.ET_PET)
            {
                // masterId stays 0 when the pet has no master VO.
                TrumpVo petVo = (actionDisplay.GetMeVoByType<TrumpVo>()) as TrumpVo;
                UInt64 masterId = 0;
                if (petVo != null && petVo.MasterVo != null)
                {
                    masterId = petVo.MasterVo.Id;
                }
                Singleton<BuffControl>.Instance.SendPetBuff((UInt32)actionDisplay.GetVo().Id, masterId, (uint)buffVo.id, (uint)buffVo.lvl, attDisplay);
            }
        }

        /// <summary>
        /// Reports to BuffControl only when the buff was really removed and the role is the hero.
        /// The object type is 1 if the display is a monster, otherwise 2.
        /// </summary>
        public void RemoveBuff(uint buffID, ActionDisplay actionDisplay, bool needSyn)
        {
            BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            bool isSuccess = roleVo.removeBuff(buffID);

            if (isSuccess && MeVo.instance == roleVo)
            {
                byte objType = 2;
                if (actionDisplay.Type == EntityType.ET_MONSTER)
                {
                    objType = 1;
                }
                Singleton<BuffControl>.Instance.RemoveBuff(objType, roleVo.Id, buffID);
            }

            if (isSuccess && roleVo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
            }
        }

        /// <summary>
        /// Iterates from the end because RemoveBuff shrinks the list. Buffs whose config type is 31
        /// are never removed here. With the default rate of int.MaxValue, every matching buff is
        /// removed, since any int is at most that value.
        /// </summary>
        public void RemoveAllBuff(ActionDisplay actionDisplay, int removeType, int rate = int.MaxValue)
        {
            BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            bool needSyn = roleVo.Id == MeVo.instance.Id ? true : false;
            for (int i = roleVo.BufferCount - 1; i >= 0; i--)
            {
                BuffData buff = roleVo.GetBuff(i);
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                bool remove = false;
                if (buffVo.type == 31)
                {
                    remove = false;
                }
                else if (removeType == BUFF_ALL)
                {
                    remove = CheckRate(rate);
                }
                else if (removeType == BUFF_ALL_BUFF && !buffVo.is_debuff)
                {
                    remove = CheckRate(rate);
                }
                else if (removeType == BUFF_ALL_DEBUFF && buffVo.is_debuff)
                {
                    remove = CheckRate(rate);
                }

                if (remove)
                {
                    RemoveBuff(buff.id, actionDisplay, needSyn);
                }
            }
        }

        /// <summary>
        /// Returns true when MathUtils.Random() is no greater than rate.
        /// </summary>
        private bool CheckRate(int rate)
        {
            int r = MathUtils.Random();
            return r <= rate;
        }

        /// <summary>
        /// A sleeping role that gets hit loses buff 100007.
        /// </summary>
        public void AwakeAfterBeAttack(ActionDisplay actionDisplay, bool needSyn)
        {
            BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            if (roleVo.isSleep())
            {
                RemoveBuff(100007, actionDisplay, needSyn);
            }
        }

        /// <summary>
        /// Apart from type 6, each effect is chosen by valueArray[0]. In those branches, v[2] holds
        /// the amount, in ten-thousandths where it is divided, and each effect's end time comes
        /// from the buff. Every branch reads v[2], so these rows need at least three values.
        /// </summary>
        private void CheckSpecialBuff(BaseRoleVo roleVo, SysBuffVo buffVo, BuffData buff)
        {
            if (buffVo.type == 6)
            {
                roleVo.BuffSpreadEndTime = buff.endTime;
                int[] v = buffVo.valueArray;
                roleVo.BuffSpreadId = (uint)v[0];
                roleVo.BuffSpreadLvl = (uint)v[1];
                roleVo.BuffSpreadPercent = v[2];
            }

            if (buffVo.valueArray.Length > 1 && buffVo.valueArray[0] == 1004)
            {
                roleVo.BuffReflectEndTime = buff.endTime;
                int[] v = buffVo.valueArray;
                roleVo.BuffReflectHurtPercent = (v[1] == 1);
                roleVo.BuffReflectHurtValue = v[2];
            }
            if (buffVo.valueArray.Length > 1 && buffVo.valueArray[0] == 1012)
            {
                roleVo.BuffAbsorbEndTime = buff.endTime;
                int[] v = buffVo.valueArray;
                if (v[1] == 1)
                {
                    // Mode 1 takes a share of current Hp: v[2] = 1500 with Hp 20000 gives
                    // ceil(1500 × 20000 / 10000) = 3000. The Int64 cast keeps the product from
                    // overflowing int.
                    roleVo.BuffAbsorbValue = (int)Math.Ceiling(((v[2] * (Int64)roleVo.Hp) / 10000f));

                }
                else
                {
                    roleVo.BuffAbsorbValue = v[2];
                }
                if (buffVo.id == 100055)//暗夜伯爵回灵光罩
                {
                    float addValue = 0f;
                    //需要特殊处理下光罩强化
                    SysSkillRefineVo refine;
                    // With refine 231 at data_per 2000, addValue is 0.2, so an absorb value of
                    // 3000 becomes 3600.
                    roleVo.refineDic.TryGetValue(231u, out refine);
                    if (refine != null)
                    {
                        addValue = (float)refine.data_per / 10000f;
                        if (addValue > 0)
                        {
                            roleVo.BuffAbsorbValue = (int)(roleVo.BuffAbsorbValue * (1 + addValue));
                        }
                    }
                }
                // Only the first absorb buff's id is recorded; later absorb buffs keep it while it
                // is non-zero.
                if (roleVo.buffAbsortId == 0)
                {
                    roleVo.buffAbsortId = buff.id;
                }
            }

            if (buffVo.valueArray.Length > 1 && buffVo.valueArray[0] == 1011) { // 吸血类效果
                roleVo.BuffSuckBloodEndTime = buff.endTime;
                roleVo.BuffSuckBloodBuffLevel = buff.pBuff.lvl;
                int[] v = buffVo.valueArray;
                roleVo.BuffSuckBloodRate = v[2] / 10000f; //吸血百分比
            }

            if (buffVo.valueArray.Length > 1 && buffVo.valueArray[0] == 22) { // 移动速度效果
                roleVo.BuffMoveSpeedEndTime = buff.endTime;
                roleVo.BuffMoveSpeedRate = buffVo.valueArray[2] / 10000f; //移速百分比
            }
            if (buffVo.valueArray.Length > 1 && buffVo.valueArray[0] == 1025) { // 降低伤害
                roleVo.buffHurtMonEndTime = buff.endTime;
                roleVo.buffHurtMon = buffVo.valueArray[2] / 10000f; 
                roleVo.buffHurtMonId = buff.id;
            }

        }
    }
    /// <summary>
    /// Carries the attacking pet's evolution from AddBuff into MakePBuff, where it scales
    /// last_val_pet.
    /// </summary>
    public class BuffParm
    {
        public int petEvolution;    // 宠物进化等级
    }
}
