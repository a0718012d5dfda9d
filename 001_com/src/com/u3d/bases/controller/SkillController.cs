using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using Proto;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// The skills of one fighter: the learned list (from its vo; a player's normal attack, the
    /// vo's first skill, stands at the four attack places 0..3 and his skills follow from 4, as
    /// the battle view's buttons ask), their cooldowns and mana costs by place in the list, the
    /// enemies in reach, and the use of a skill: its action (the skill's SysSkillActionVo.action_id,
    /// an ActionState), which the player's own fighter reports to the server (13_11); the action's
    /// CheckDamanage events hit the enemies its cover reaches.
    /// </summary>
    public class SkillController : MonoBehaviour
    {
        /// <summary>World units to the tile units the server counts in (as TrumpTalentSkillController).</summary>
        private const float TILE_SCALE = 1.6070609f;

        public ActionControler MeController;
        public List<uint> LearnedSkillList = new List<uint>();
        public float[] LeftCdTimes = new float[0];
        public float[] LeftCdTimeRadio = new float[0];
        public float[] TotalCdTimes = new float[0];
        public float[] TotalCdTimeRadio = new float[0];
        public int[] SkillMpCost = new int[0];
        public List<SkillWarnData> WarnSkillData = new List<SkillWarnData>();
        /// <summary>The learned skill with the shortest cooldown.</summary>
        public int MinCDIndex;
        public bool SkillCanMove = true;
        public float moveAngle;
        public ActionDisplay LockEnemy;
        private SysSkillBaseVo currentSkill;

        public static uint MinFollowId
        {
            get { return TrumpTalentSkillController.GetMinFollowId(); }
        }

        /// <summary>A skill that only gives a buff and does no damage.</summary>
        public static bool IsBuffSkill(SysSkillBaseVo vo)
        {
            return vo != null && vo.buff_id != null && vo.buff_id.Length > 0 && vo.damage_times == 0;
        }

        public void Init()
        {
            BaseRoleVo vo = MeController == null ? null : MeController.GetMeVo();
            LearnedSkillList = vo == null || vo.skills == null ? new List<uint>() : new List<uint>(vo.skills);
            MonsterVo monster = vo as MonsterVo;
            if (monster != null && monster.MonsterVO != null && LearnedSkillList.Count == 0 && !string.IsNullOrEmpty(monster.MonsterVO.skill_ids))
            {
                // A monster fights with its table's skills (skill_ids: an id, or "id,weight", an item).
                foreach (string item in StringUtils.GetValueListFromString1(monster.MonsterVO.skill_ids))
                {
                    LearnedSkillList.Add(uint.Parse(item.Split(',')[0].Trim('[', ']', ' ')));
                }
            }
            TrumpVo trump = vo as TrumpVo;
            if (trump != null && trump.pTrump != null && LearnedSkillList.Count == 0)
            {
                // A pet fights with its learned normal skills; its talent skill (TrumpTalentSkillController's) stands last.
                LearnedSkillList.AddRange(trump.pTrump.normalSkills);
                LearnedSkillList.Add(trump.pTrump.talentSkill);
            }
            if (vo is PlayerVo)
            {
                // One who has learned none (a robot) attacks with his job's first skill.
                SysRoleBaseInfoVo job = LearnedSkillList.Count > 0 ? null : BaseDataMgr.instance.GetSysRoleBaseInfo(vo.job);
                uint attack = LearnedSkillList.Count > 0 ? LearnedSkillList[0] : job == null ? 0 : StringUtils.GetStringToUInt(job.SkillList)[0];
                LearnedSkillList.InsertRange(0, new uint[] { attack, attack, attack });
                // The four skill buttons read places 4..7, learned or not (0).
                while (LearnedSkillList.Count < 8)
                {
                    LearnedSkillList.Add(0);
                }
            }
            int count = LearnedSkillList.Count;
            LeftCdTimes = new float[count];
            LeftCdTimeRadio = new float[count];
            SkillMpCost = new int[count];
            WarnSkillData = new List<SkillWarnData>();
            for (int i = 0; i < count; i++)
            {
                SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(LearnedSkillList[i]);
                SkillMpCost[i] = skill == null ? 0 : skill.need_value;
                WarnSkillData.Add(skill == null || skill.warn_time <= 0 ? null : new SkillWarnData
                {
                    effectId = skill.warn_eff.ToString(),
                    warnTime = skill.warn_time * 0.001f,
                    scaleX = skill.cover_width * 0.001f,
                    scaleZ = skill.cover_height * 0.001f,
                });
            }
            InitTotalCdTime();
            ResetData();
        }

        public void InitTotalCdTime()
        {
            int count = LearnedSkillList.Count;
            TotalCdTimes = new float[count];
            TotalCdTimeRadio = new float[count];
            MinCDIndex = 0;
            for (int i = 0; i < count; i++)
            {
                SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(LearnedSkillList[i]);
                TotalCdTimes[i] = skill == null ? 0f : skill.cd * 0.001f;
                TotalCdTimeRadio[i] = 1f;
                if (TotalCdTimes[i] < TotalCdTimes[MinCDIndex]) MinCDIndex = i;
            }
        }

        public void ResetData()
        {
            for (int i = 0; i < LeftCdTimes.Length; i++)
            {
                LeftCdTimes[i] = 0f;
                LeftCdTimeRadio[i] = 0f;
            }
            currentSkill = null;
            SkillCanMove = true;
            LockEnemy = null;
        }

        private void Update()
        {
            for (int i = 0; i < LeftCdTimes.Length; i++)
            {
                if (LeftCdTimes[i] <= 0f) continue;
                LeftCdTimes[i] = Mathf.Max(0f, LeftCdTimes[i] - Time.deltaTime);
                LeftCdTimeRadio[i] = i < TotalCdTimes.Length && TotalCdTimes[i] > 0f ? LeftCdTimes[i] / TotalCdTimes[i] : 0f;
            }
        }

        public bool IsSkillCdReady(int index)
        {
            return index >= 0 && index < LearnedSkillList.Count && index < LeftCdTimes.Length && LeftCdTimes[index] <= 0f;
        }

        /// <summary>Uses the learned skill at this place; the skill id, or 0 when it is cooling down.</summary>
        public int RequestUseSkill(int index)
        {
            ActionMgr actions = MeController == null ? null : MeController.ACTControler;
            // A skill waits for its cooldown, and for the action under way to end.
            if (!IsSkillCdReady(index) || actions != null && actions.State != ActionState.IDLE && actions.State != ActionState.RUN)
            {
                return 0;
            }
            SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(LearnedSkillList[index]);
            if (skill == null)
            {
                return 0;
            }
            SysSkillActionVo action = BaseDataMgr.instance.GetSysSkillActionVo(skill.skill_group);
            ActionDisplay enemy = FindNearestEnemy(0, skill);
            if (enemy != null)
            {
                LockEnemy = enemy;
                DamageCheck.Instance.LookAt(transform, enemy);
            }
            currentSkill = skill;
            SkillCanMove = skill.can_move;
            LeftCdTimes[index] = index < TotalCdTimes.Length ? TotalCdTimes[index] : 0f;
            LeftCdTimeRadio[index] = LeftCdTimes[index] > 0f ? 1f : 0f;
            BaseRoleVo vo = MeController == null ? null : MeController.GetMeVo();
            if (vo != null && vo == MeVo.instance && AppNet.gameNet != null)
            {
                Vector3 pos = transform.position;
                Vector3 target = LockEnemy != null && LockEnemy.GoBase != null ? LockEnemy.GoBase.transform.position : pos;
                AppNet.gameNet.send(Module_13.write_13_11(vo.Id, 1, 0, (uint)skill.id,
                    (ushort)(pos.x * TILE_SCALE), (ushort)(pos.z * TILE_SCALE), (ushort)moveAngle,
                    (ushort)(target.x * TILE_SCALE), (ushort)(target.z * TILE_SCALE), (ulong)(Time.time * 1000f)));
            }
            if (actions != null && action != null)
            {
                actions.SetState(action.action_id);
            }
            return skill.id;
        }

        public void UseSkillById(uint skillId)
        {
            RequestUseSkill(LearnedSkillList.IndexOf(skillId));
        }

        /// <summary>A trump has one skill, the first of its list.</summary>
        public void RequestUseTrumpSkill(bool isAuto)
        {
            RequestUseSkill(0);
        }

        public void CheckBreak()
        {
            if (currentSkill != null && currentSkill.can_break)
            {
                currentSkill = null;
                SkillCanMove = true;
            }
        }

        public bool CanExeCheckDamage()
        {
            return currentSkill != null;
        }

        /// <summary>
        /// The attNum-th hit of the current skill: the enemies in its cover (DamageCheck, at most
        /// target_num) each lose data_per (ten-thousandths) of the user's attack plus data_fixed; the
        /// hero's hits are reported (13_12) where the map syncs, a monster's hits on the hero wait in
        /// SkillMode for 13_28. The last hit (damage_times) ends the skill: the action goes back to idle.
        /// </summary>
        public void CheckDamage(int attNum)
        {
            SysSkillBaseVo skill = currentSkill;
            if (skill == null)
            {
                return;
            }
            BaseRoleVo me = MeController.GetMeVo();
            Damage damage = new Damage { transform = transform, skillVo = skill, actionVo = BaseDataMgr.instance.GetSysSkillActionVo(skill.skill_group), ownerPoint = transform.position };
            List<PHurt> hurts = new List<PHurt>();
            int hit = 0;
            foreach (ActionDisplay enemy in GetEnemyDisplay(skill))
            {
                BaseRoleVo enemyVo = enemy.GetMeVoByType<BaseRoleVo>();
                if (skill.target_num > 0 && hit >= skill.target_num)
                {
                    break;
                }
                if (enemy.Controller == null || enemyVo.isNoBeAttack() || !DamageCheck.Instance.IsSkillCovered(damage, transform, enemy, false))
                {
                    continue;
                }
                hit++;
                TellPets(enemy);
                ulong hurt = (ulong)(me.Att * (ulong)skill.data_per / 10000 + (ulong)skill.data_fixed);
                hurt = hurt > enemyVo.CurHp ? enemyVo.CurHp : hurt;
                if (enemy.Controller.BeAttackedController != null)
                {
                    enemy.Controller.BeAttackedController.BeAttacked(new ActionVo { ActionType = "injured", SkillId = (uint)skill.id, HurtDestination = enemy.GoBase.transform.position });
                }
                if (enemyVo == MeVo.instance)
                {
                    Singleton<SkillMode>.Instance.AddMonHurt((uint)me.Id, hurt);
                    MeVo.instance.CurHp -= hurt;
                    if (MeVo.instance.CurHp == 0)
                    {
                        enemy.Controller.AttackController.AddAttackList(new ActionVo { ActionType = "death" }, true);
                    }
                    else
                    {
                        enemy.Controller.AiController.AddHudView(false, false, false, false, (long)hurt, (long)MeVo.instance.CurHp, Color.yellow);
                    }
                    continue;
                }
                if (me == MeVo.instance)
                {
                    hurts.Add(new PHurt { id = enemyVo.Id, type = (byte)(enemyVo is MonsterVo ? 1 : 2), hurt = hurt, actorType = 2, actorId = me.Id, skillId = (uint)skill.id });
                }
                DamageCheck.Instance.OtherReduceHp(enemyVo, enemy, transform, hurt, enemyVo.CurHp, damage, false, false);
                if (enemyVo.CurHp == 0)
                {
                    DamageCheck.Instance.OtherDead(enemyVo, enemy, transform, hurt, damage, false);
                }
            }
            if (MapParser.Instance.NeedSyn)
            {
                Singleton<SkillMode>.Instance.SendHeroSkillDamageList(hurts);
            }
            if (attNum >= skill.damage_times)
            {
                currentSkill = null;
                SkillCanMove = true;
                if (MeController.ACTControler != null)
                {
                    MeController.ACTControler.SetState(ActionState.IDLE);
                }
            }
        }

        /// <summary>
        /// The pets fight beside their master: a pet goes for the one its master hits
        /// (masterAttackDisplay), for one who hits its master (attackMasterDisplay) or itself (attackPetDisplay).
        /// </summary>
        private void TellPets(ActionDisplay enemy)
        {
            ActionDisplay me = MeController.Me as ActionDisplay;
            PlayerDisplay master = me as PlayerDisplay;
            PlayerDisplay hitMaster = enemy as PlayerDisplay;
            PetDisplay hitPet = enemy as PetDisplay;
            foreach (PetDisplay pet in master == null ? new List<PetDisplay>() : master.PetList)
            {
                pet.masterAttackDisplay = enemy;
            }
            foreach (PetDisplay pet in hitMaster == null ? new List<PetDisplay>() : hitMaster.PetList)
            {
                pet.attackMasterDisplay = me;
            }
            if (hitPet != null)
            {
                hitPet.attackPetDisplay = me;
            }
        }

        /// <summary>A linked hit lands when its target is still alive.</summary>
        public bool CheckDamage(Damage damage, int index, bool isBullet, bool hasShowAttackedSound)
        {
            return damage != null && IsAlive(damage.LockEnemy);
        }

        /// <summary>The current skill's effect (its action's use_eff) on the user, facing as the user does.</summary>
        public void ShowEffect()
        {
            SysSkillActionVo action = currentSkill == null ? null : BaseDataMgr.instance.GetSysSkillActionVo(currentSkill.skill_group);
            if (action == null || action.use_eff == null || action.use_eff.Length == 0 || action.use_eff[0] == 0)
            {
                return;
            }
            EffectMgr.Instance.CreateSkillEffect(new Effect { URL = UrlUtils.GetSkillEffectUrl(action.use_eff[0].ToString()), BasePosition = transform.position, EulerAngles = transform.eulerAngles });
        }

        public void ShowSkillEffect(SysSkillActionVo actionVo, SysSkillBaseVo skillVo)
        {
            currentSkill = skillVo;
        }

        /// <summary>Monsters fight the player's side; the player's side fights the monsters.</summary>
        public IList<ActionDisplay> GetEnemyDisplay(SysSkillBaseVo skillVo = null, bool onlyLocked = false)
        {
            List<ActionDisplay> list = new List<ActionDisplay>();
            if (onlyLocked && IsAlive(LockEnemy))
            {
                list.Add(LockEnemy);
                return list;
            }
            BaseDisplay me = MeController == null ? null : MeController.Me;
            if (me is MonsterDisplay)
            {
                if (IsAlive(AppMap.Instance.me)) list.Add(AppMap.Instance.me);
                foreach (PetDisplay pet in AppMap.Instance.petList)
                {
                    if (IsAlive(pet)) list.Add(pet);
                }
            }
            else
            {
                foreach (MonsterDisplay monster in AppMap.Instance.monsterList)
                {
                    if (IsAlive(monster)) list.Add(monster);
                }
                // Players of two fight camps fight each other (a duel's robot is put in the camp opposite the hero's).
                PlayerVo mine = me == null ? null : me.GetVo() as PlayerVo;
                foreach (PlayerDisplay player in AppMap.Instance.playerList)
                {
                    PlayerVo other = player.GetVo() as PlayerVo;
                    if (mine != null && other != null && other.fightCamp != mine.fightCamp && IsAlive(player)) list.Add(player);
                }
            }
            return list;
        }

        /// <summary>The nearest living enemy (within distance when it is above 0, and within the skill's reach when one is given).</summary>
        public ActionDisplay FindNearestEnemy(int distance, SysSkillBaseVo skillVo)
        {
            ActionDisplay nearest = null;
            float best = distance > 0 ? distance : skillVo != null ? skillVo.cover_height * 0.001f : float.MaxValue;
            foreach (ActionDisplay enemy in GetEnemyDisplay(skillVo))
            {
                float d = Vector3.Distance(transform.position, enemy.GoBase.transform.position);
                if (d <= best)
                {
                    best = d;
                    nearest = enemy;
                }
            }
            return nearest;
        }

        private static bool IsAlive(ActionDisplay display)
        {
            // A display taken off the map (AppMap.remove: IsUsing false, a monster kept in MonsterMgr's cache) is no enemy.
            if (display == null || display.GoBase == null || !display.IsUsing) return false;
            BaseRoleVo vo = display.GetVo() as BaseRoleVo;
            return vo != null && !vo.isDie && vo.CurHp > 0;
        }
    }
}
