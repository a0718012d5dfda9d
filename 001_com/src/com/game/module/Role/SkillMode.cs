/*
 * Keeps the player's skill state between server messages and the views. Callers use the Set and
 * Replace methods, which write the learned and refine lists onto MeVo, or the pet points, kill
 * streak and back-kill ids here, and then raise the matching update code. Red-point and
 * fight-point queries read those same lists back through the skill and refine config tables.
 * Potion cooldowns are tracked here as Time.time end stamps, and CheckAutoEatHpMp uses them so it
 * sends no second auto-use within EAT_CD seconds. Battle results go out through Send, with monster
 * hits batched in monHurtList until SendMonHurt flushes them.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;
using UnityEngine;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The player's skills (module 13): learned and refine skills live on MeVo, the rest here.
    /// Codes of dataUpdatedWithParam: 1/3 skill icons, 5 trump skills, 6 refine skills,
    /// 7 refine points, 8 normal skills, 9 kill streak, 10 too little money.
    /// </summary>
    public class SkillMode : BaseMode<SkillMode>
    {
        /// <summary>
        /// Raised here only through DataUpdate; the other codes go through DataUpdateWithParam.
        /// </summary>
        public const int UPDATE_SKILL_POS = 1;
        public const int UPDATE_PET_SKILL = 5;
        public const int UPDATE_REFINE_SKILL = 6;
        public const int UPDATE_REFINE_POINT = 7;
        public const int UPDATE_NORMAL_SKILL = 8;
        public const int UPDATE_SEQ_KILL = 9;
        public const int UPDATE_MONEY_LITTLE = 10;
        /// <summary>Seconds between two uses of one potion.</summary>
        public const float EAT_CD = 10f;
        /// <summary>The HP potion of the eat view.</summary>
        public const uint HP_GOODS = 100136;

        /// <summary>
        /// Points for trump skills, set from the restPoint of 13_4 or by SetPetSkillPoint; any
        /// value above zero lights CheckPetSkillRedPoint.
        /// </summary>
        private uint petSkillPoint;
        /// <summary>
        /// Maps a goods id to the Time.time at which its cooldown ends. Entries are overwritten,
        /// never removed, and an end already passed reads as no cooldown.
        /// </summary>
        private Dictionary<uint, float> eatCdEnd = new Dictionary<uint, float>();
        /// <summary>
        /// Replaced by a new SeqKillData on every 13_30 and null until the first one.
        /// </summary>
        public SeqKillData SeqKill;
        /// <summary>Players who may strike back at me (13_34).</summary>
        public List<ulong> BackKillFlags = new List<ulong>();

        public override bool ShowTips
        {
            // The module tip reflects only upgradable normal skills; the pet and refine red points
            // are not part of it.
            get { return CheckNormalSkillRedPoint(); }
        }

        #region 技能数据

        public void SetSkillInfo(SkillInfoMsg_13_4 msg)
        {
            // Stored first, so the Init and the update codes below run after MeVo already holds
            // the new list.
            MeVo.instance.SetSkillList(msg.skillids);
            petSkillPoint = msg.restPoint;
            // The hero on the map fights with the new list.
            if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && AppMap.Instance.me.Controller.SkillController != null)
            {
                AppMap.Instance.me.Controller.SkillController.Init();
            }
            DataUpdateWithParam(UPDATE_NORMAL_SKILL);
            DataUpdate(UPDATE_SKILL_POS);
        }

        /// <summary>A learned skill is replaced by its next level.</summary>
        public void ReplaceSkill(uint skillId, uint newId)
        {
            // Works on a copy of MeVo's list and hands the result to SetSkillList. An unknown old
            // id appends the new one: [11, 21] with 21 replaced by 22 gives [11, 22], while
            // replacing 99 by 22 gives [11, 21, 22].
            List<uint> list = new List<uint>(MeVo.instance.skills);
            int index = list.IndexOf(skillId);
            if (index >= 0) list[index] = newId;
            else list.Add(newId);
            MeVo.instance.SetSkillList(list);
            DataUpdateWithParam(UPDATE_NORMAL_SKILL);
            DataUpdate(UPDATE_SKILL_POS);
        }

        public void SetPetSkillPoint(uint point)
        {
            petSkillPoint = point;
            DataUpdateWithParam(UPDATE_PET_SKILL);
        }

        public uint GetPetSkillPoint()
        {
            return petSkillPoint;
        }

        public void SetRefineSkills(List<uint> list)
        {
            // Stores the caller's list itself rather than a copy, so later edits by
            // ReplaceRefineSkill change that same list.
            MeVo.instance.refineSkills = list;
            DataUpdateWithParam(UPDATE_REFINE_SKILL);
        }

        public void ReplaceRefineSkill(uint refineId, uint newRefineId)
        {
            // Unlike ReplaceSkill, this edits MeVo's list in place, and it appends the new id in
            // the same way when the old one is missing.
            List<uint> list = MeVo.instance.refineSkills;
            int index = list.IndexOf(refineId);
            if (index >= 0) list[index] = newRefineId;
            else list.Add(newRefineId);
            DataUpdateWithParam(UPDATE_REFINE_SKILL);
        }

        public void SetRefinePoint(uint point)
        {
            MeVo.instance.refinePoint = point;
            DataUpdateWithParam(UPDATE_REFINE_POINT);
        }

        public void SetSeqKill(SkillSeqKillMsg_13_30 msg)
        {
            SeqKill = new SeqKillData(msg);
            DataUpdateWithParam(UPDATE_SEQ_KILL);
        }

        public void SetBackKillFlag(byte type, ulong id)
        {
            // Removing before adding keeps one entry per id when ids only arrive here: type 1 adds
            // or keeps the player, and any other type drops them.
            BackKillFlags.Remove(id);
            if (type == 1) BackKillFlags.Add(id);
        }

        public void MoneyLittle()
        {
            // Only raises code 10 for the views; nothing is stored.
            DataUpdateWithParam(UPDATE_MONEY_LITTLE);
        }

        public List<SysSkillBaseVo> CurrentSkills()
        {
            // Returns an empty list while MeVo has no skill list; otherwise one entry per id in
            // MeVo's order, and every caller here skips null entries.
            List<SysSkillBaseVo> list = new List<SysSkillBaseVo>();
            if (MeVo.instance.skills == null) return list;
            foreach (uint id in MeVo.instance.skills)
            {
                list.Add(BaseDataMgr.instance.GetSysSkillBaseVo(id));
            }
            return list;
        }

        public SysSkillBaseVo GetSkillByGroup(uint group)
        {
            // Returns the first learned skill of that group in learned order, or null when none
            // matches.
            foreach (SysSkillBaseVo vo in CurrentSkills())
            {
                if (vo != null && vo.skill_group == group) return vo;
            }
            return null;
        }

        /// <summary>Name of the job's skill at a position of the skill bar.</summary>
        public string GetSkillName(int job, byte position)
        {
            // Scans the whole skill table; the first entry matching both job and position wins,
            // and no match gives an empty string.
            foreach (SysSkillBaseVo vo in BaseDataMgr.instance.GetDataListByType<SysSkillBaseVo>())
            {
                if (vo.job == job && vo.position == position) return vo.name;
            }
            return string.Empty;
        }

        #endregion

        #region 红点与战力

        public bool CheckNormalSkillRedPoint()
        {
            foreach (SysSkillBaseVo vo in CurrentSkills())
            {
                // True as soon as one learned skill passes SkillViewLogic.CanUpgrade; ShowTips
                // depends on this.
                if (vo != null && com.game.module.SkillViewNew.SkillViewLogic.CanUpgrade(vo)) return true;
            }
            return false;
        }

        public bool CheckPetSkillRedPoint()
        {
            return petSkillPoint > 0;
        }

        public bool CheckRefineSkillRedPoint()
        {
            foreach (uint id in MeVo.instance.refineSkills)
            {
                SysSkillRefineVo vo = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(id);
                // A refine skill counts only when it has a next level, the player's Level reaches
                // that level's lvl, and refinePoint covers the current entry's refine_point. With
                // next.lvl 40 and refine_point 5, level 40 with 5 points lights it; level 39, or 4
                // points, does not.
                SysSkillRefineVo next = vo == null ? null : BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(vo.next);
                if (next != null && MeVo.instance.Level >= next.lvl && MeVo.instance.refinePoint >= vo.refine_point) return true;
            }
            return false;
        }

        public uint GetNomalSkillFightPoint()
        {
            // Sums the first value of each learned skill's extra_fight_point, and skills without
            // that array add nothing: skills with 30 and 50 give 80.
            uint fight = 0;
            foreach (SysSkillBaseVo vo in CurrentSkills())
            {
                if (vo != null && vo.extra_fight_point != null && vo.extra_fight_point.Length > 0) fight += vo.extra_fight_point[0];
            }
            return fight;
        }

        public uint GetRefineSkillFightPoint()
        {
            // Same sum over the refine skills; an id missing from the refine table adds nothing.
            uint fight = 0;
            foreach (uint id in MeVo.instance.refineSkills)
            {
                SysSkillRefineVo vo = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(id);
                if (vo != null && vo.extra_fight_point != null && vo.extra_fight_point.Length > 0) fight += vo.extra_fight_point[0];
            }
            return fight;
        }

        #endregion

        #region 药品冷却

        public void SetUseEatCDByGoodsID(uint goodsId)
        {
            // Starts a fresh EAT_CD window and overwrites any window still running.
            eatCdEnd[goodsId] = Time.time + EAT_CD;
        }

        public float GetUseEatCDByGoodsID(uint goodsId)
        {
            float end;
            // Gives the seconds left, or 0 for an unknown goods or an end already passed: an end
            // of 105 at Time.time 101 gives 4.
            return eatCdEnd.TryGetValue(goodsId, out end) && end > Time.time ? end - Time.time : 0f;
        }

        public bool IsUseEatCDByGoodsID(uint goodsId)
        {
            return GetUseEatCDByGoodsID(goodsId) > 0f;
        }

        /// <summary>Share of the cooldown still to run, 1 just after use.</summary>
        public float GetUseEatCDRateByGoodsID(uint goodsId)
        {
            // Divides the seconds left by EAT_CD: 4 seconds left gives 0.4, and none gives 0.
            return GetUseEatCDByGoodsID(goodsId) / EAT_CD;
        }

        public void UseRecoverItem(uint goodsId, bool isAuto = false)
        {
            // isAuto tells 13_31 whether the use was automatic. No cooldown is set here; callers
            // set it themselves.
            Send(Module_13.write_13_31(goodsId, isAuto));
        }

        /// <summary>Below half HP an owned HP potion off cooldown is used by itself.</summary>
        public void CheckAutoEatHpMp()
        {
            // Stops at half HP or more. With Hp 1000, CurHp 500 gives 1000 >= 1000 and returns,
            // while CurHp 499 gives 998 and goes on.
            if (MeVo.instance.CurHp * 2 >= MeVo.instance.Hp || IsUseEatCDByGoodsID(HP_GOODS)) return;
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(HP_GOODS) <= 0) return;
            // The cooldown starts before the request goes out, so further calls within EAT_CD
            // seconds send nothing more.
            SetUseEatCDByGoodsID(HP_GOODS);
            UseRecoverItem(HP_GOODS, true);
        }

        #endregion

        #region 战斗同步

        public void BuyRefinePoint(int num)
        {
            // The count is cast to uint and goes out as 13_24.
            Send(Module_13.write_13_24((uint)num));
        }

        /// <summary>PK modes: 1 peace; otherwise members of one guild spare each other.</summary>
        public bool CheckEmenyByFightMode(BaseRoleVo self, BaseRoleVo other)
        {
            // No one is an enemy of a missing role or of themselves, and no one is an enemy in pk
            // mode 1. Otherwise a self without a guild (guildId 0) treats everyone as an enemy,
            // and a guild member treats only other guilds' roles so: guild 7 against 7 gives
            // false, against 8 true.
            if (self == null || other == null || self == other || MeVo.instance.pkMode == 1) return false;
            return self.guildId == 0 || self.guildId != other.guildId;
        }

        public void SendHeroSkillDamageList(List<PHurt> damageList)
        {
            // An empty list sends nothing.
            if (damageList.Count == 0) return;
            Send(Module_13.write_13_12(damageList));
        }

        /// <summary>Monster damage taken since the last send; nothing pending sends nothing.</summary>
        public void SendMonHurt()
        {
            if (monHurtList.Count == 0) return;
            Send(Module_13.write_13_28(monHurtList));
            // A fresh list replaces the sent one instead of clearing it, so the list handed to
            // write_13_28 is no longer touched here.
            monHurtList = new List<PMonHurt>();
        }

        /// <summary>
        /// Filled by AddMonHurt and emptied only by SendMonHurt, so hits pile up between sends.
        /// </summary>
        private List<PMonHurt> monHurtList = new List<PMonHurt>();

        /// <summary>A monster's hit on the hero, sent with the next 13_28.</summary>
        public void AddMonHurt(uint monsterId, ulong hurt)
        {
            monHurtList.Add(new PMonHurt { id = monsterId, hurt = hurt });
        }

        public void SendAbsorbHp(ulong id, byte type, ulong hp)
        {
            Send(Module_13.write_13_15(type, hp));
        }

        public void SendChangeOtherMp(ulong id, ushort mp)
        {
            Send(Module_13.write_13_19(id, 1, mp));
        }

        public void AddCrystalShield(uint skillId, uint trumpId, ushort x, ushort z, ulong hp)
        {
            Send(Module_13.write_13_16(skillId, x, z, hp));
        }

        public void RemoveCrystalShield()
        {
            Send(Module_13.write_13_17());
        }

        private void Send(MemoryStream ms)
        {
            // Every request of this mode goes out through the game connection here.
            AppNet.gameNet.send(ms);
        }

        #endregion
    }
}
