/*
 * Decides which skill slots the guide treats as unlocked and starts the skill and auto-fight
 * tutorials. The unlock state is stored in local ints named "Guide_SkillOpen" plus the slot index.
 * ChangeSceneOk clears these ints on phase 1 of the first guide map, and CheckSkillData and
 * CheckMapOpen rewrite them from the current map and the star counts of the unlock maps.
 * IsSkillOpen does not read those ints; it compares the player's level with the thresholds in
 * GetSkillOpenLevel. CheckEnterScene and CheckMonsterBorn queue a skill guide on an unlock map
 * while its slot is still level-locked, and CheckShowGuide uses Time.time across repeated calls to
 * delay the auto-fight guide.
 */
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.fight.arpg;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.autoroad;

using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using com.u3d.bases.controller;
using com.game;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Copy;

namespace com.game.module.Guide
{
    public class GuideSkillOpen : Singleton<GuideSkillOpen>
    {
        /// <summary>
        /// Unlock maps for slots 2, 3 and 4. CheckMapOpen opens a slot once its map has stars, and
        /// CheckEnterScene and CheckMonsterBorn trigger guides while the player is on these maps.
        /// </summary>
        public const uint skill2OpenMapId = 20012;
        public const uint skill3OpenMapId = 20022;
        public const uint skill4OpenMapId = 20023;

        private float nexttime;

        /// <summary>
        /// -1 means no guide is pending. CheckShowGuide runs ShowGuideSkill when this is 0 or more,
        /// and both ShowGuideSkill and Clear set it back to -1.
        /// </summary>
        public int guideSkillId = -1;
        
        private ActionDisplay nearestEnemy;                               // 最近的敌人
        /// <summary>
        /// 0 means the auto-fight delay has not started; any other value is the Time.time at which
        /// the guide may begin.
        /// </summary>
        float _showGuajiTime = 0;

        /// <summary>
        /// One shared instance that IsSkillCover refills on each call, so it keeps the last checked
        /// skill's data between calls.
        /// </summary>
        private Damage damage = new Damage();

        public void CheckEnterScene(uint mapId)
        {
            if(mapId == skill3OpenMapId)
            {
                if(!IsSkillOpen(3))
                    MainView.Instance.skillView.ShowSkillGuide(3);
            }

            if (mapId == skill2OpenMapId)
            {
                if (!IsSkillOpen(2))
                    MainView.Instance.skillView.ShowSkillGuide(2);
            }

            CheckSkillData();
        }

        public void ChangeSceneOk()
        {   
            GuideModel.Instance.IsShowGuide = false;

            // On phase 1 of the first guide map, all six slots from 0 to 5 are reset to 0, so that
            // run starts with nothing marked open.
            if (GuideModel.Instance.IsFirstGuideMap(MapParser.Instance.MapId) && MapParser.Instance.Phase == 1)
            {
                for(int i = 0; i <= 5; ++i)
                {
                    SetSkillOpen(i, 0);
                }
            }
        }

        public void CheckSkillData()
        {
            // Off the first guide map, slots 0, 1 and 5 are always marked open, rewritten with 1
            // on every call.
            if (!GuideModel.Instance.IsFirstGuideMap(MeVo.instance.mapId))
            {
                for (int i = 0; i <= 1; ++i)
                {
                    SetSkillOpen(i, 1);
                }

                SetSkillOpen(5, 1);
            }

            CheckMapOpen(2, skill2OpenMapId);
            CheckMapOpen(3, skill3OpenMapId);
            CheckMapOpen(4, skill4OpenMapId);
        }

        private void CheckMapOpen(int index, uint mapId)
        {
            // Does nothing while the player stands on the unlock map itself, or before copy data
            // has loaded, and leaves the stored value as it was.
            if (MeVo.instance.mapId == mapId || !CopyPointMode.Instance.bCopyInfoComplete)
                return;

            // Any star count above zero opens the slot. A count of 0 writes 0, which locks the
            // slot again even if it was open before.
            if(CopyPointMode.Instance.GetStarNum(mapId) > 0)
            {
                SetSkillOpen(index, 1);
            }
            else
            {
                SetSkillOpen(index, 0);
            }
        }

        public void CheckStartStage()
        {
        }

        public void CheckMonsterBorn(int typeId)
        {
            if(MapParser.Instance.MapId == skill4OpenMapId)
            {
                if(!IsSkillOpen(4))
                {
                    MainView.Instance.skillView.toShowSkill = 4;
                }
            }
        }

        public bool IsSkillOpen(int index)
        {
            // Example: at level 10, slots 1 (needs 4) and 2 (needs 8) return true and slot 3
            // (needs 12) returns false. Every other index, including 0 and 5, is always open.
            switch (index)
            {
                case 1:
                    return MeVo.instance.Level >= GetSkillOpenLevel(index);
                case 2:
                    return MeVo.instance.Level >= GetSkillOpenLevel(index);
                case 3:
                    return MeVo.instance.Level >= GetSkillOpenLevel(index);
                case 4:
                    return MeVo.instance.Level >= GetSkillOpenLevel(index);
                default:
                    return true;
            }
        }

        public int GetSkillOpenLevel(int index)
        {
            switch (index)
            {
                // The thresholds are 4, 8, 12 and 18. Other indices get 0, so any level meets
                // them.
                case 1:
                    return 4;
                case 2:
                    return 8;
                case 3:
                    return 12;
                case 4:
                    return 18;
                default:
                    return 0;
            }
        }

        public void SetSkillOpen(int index, int value = 1)
        {
            // Index 3 writes the key "Guide_SkillOpen3".
            LocalVarManager.SetInt("Guide_SkillOpen" + index, value, false);
        }

        public void Clear()
        {
            nearestEnemy = null;
            guideSkillId = -1;
        }
        
        /// <summary>
        /// 返回耀光指引的目标地点坐标 
        /// </summary>
        private Vector3 GetGuidePos(int skillId)
        {
            // Only ids 0, 4, 5, 6 and 7 have fixed map positions; every other id, including 1 to
            // 3, returns Vector3.zero.
            Vector3 skillPos = Vector3.zero;
            if (skillId == 0)
            {
                skillPos = new Vector3(10.26719f, 0, 13.37846f);
            }
            else if (skillId == 4)
            {
                skillPos = new Vector3(15.245222f, 0, 12.133952f);
            }
            else if (skillId == 5)
            {
                skillPos = new Vector3(15.245222f, 0, 19.601f);
            }
            else if (skillId == 6)
            {
                skillPos = new Vector3(15.245222f, 0, 25.201284f);
            }
            else if (skillId == 7)
            {
                skillPos = new Vector3(14.622968f, 0, 32.66833f);
            }

            return skillPos;
        }

        public void CheckShowGuide()
        {
            // A pending skill guide comes first, so the auto-fight check runs only when no skill
            // guide is waiting.
            if(guideSkillId >= 0)
            {
                ShowGuideSkill();
            }
            else if (MeVo.instance.Level >= 4 && MeVo.instance.Level <= 5
                && !GuideScriptManager.Instance.GetGuideFlag(GuideType.GuideAutoFight)
                && IsSkillOpen(1)
                && !GuideModel.Instance.IsShowGuide)
            {
                // The first call that qualifies starts a 3-second delay: at Time.time 20 the
                // deadline becomes 23, and the first call at or after 23 starts the script. The
                // flag is set before BeginScript so that the GetGuideFlag check stops any later
                // start.
                if(_showGuajiTime == 0)
                {
                    _showGuajiTime = Time.time + 3f;
                }
                else if (_showGuajiTime <= Time.time)
                {                 
                    GuideScriptManager.Instance.SetGuideFlag(GuideType.GuideAutoFight, true);
                    GuideScriptManager.Instance.BeginScript(GuideType.GuideAutoFight);
                }
            }
        }

        public void ShowTalentSkill()
        {
            // Fires only at levels 9 or 10 while HP is below its maximum. The flag is set before
            // the script starts, so it runs once.
            if (MeVo.instance.Level >= 9 && MeVo.instance.Level <= 10
                    && MeVo.instance.CurHp < MeVo.instance.Hp
                    && !GuideScriptManager.Instance.GetGuideFlag(GuideType.GuidePetTalentSkill))
            {
                GuideScriptManager.Instance.SetGuideFlag(GuideType.GuidePetTalentSkill, true);
                GuideScriptManager.Instance.BeginScript(GuideType.GuidePetTalentSkill);
            }
        }

        private void ShowGuideSkill()
        {
            (AppMap.Instance.me.Controller as MeControler).StopWalk(true);
            
            // Runs after stopping the walk. It re-enables input, clears the guide position and
            // refreshes monsters, then resets guideSkillId so the guide runs once per request.
            MainView.Instance.skillView.ShowSkillGuide(-1);

            MapMode.DisableInput = false;

            (AppMap.Instance.me.Controller as MeControler).GuidePos = Vector3.zero;

            MapControl.Instance.RefreshMonster();

            guideSkillId = -1;
        }

        private void MoveToAttackRange(ActionDisplay enemyDisplay)
        {
            ActionControler meController = AppMap.Instance.me.Controller as ActionControler;
            // Only states 0 and 8 go on to the move; state 1 and every other state return early.
            int curState = meController.ACTControler.State;
            if (curState != 0 
                && curState != 1
                && curState != 8)
            {
                return;                
            }
            else if (curState == 1)
            {
                return;
            }
            
            if (!meController.isCanMove())
                return;

            // Paths toward the enemy's current position through AutoRoad.
            AutoRoad.intance.moveTo(meController, enemyDisplay.GoBase.transform.position, 0, null, false); 
        }

        private ActionDisplay FindNearestEnemyInMapRange()
        {
            ActionDisplay resultDisplay = null;
            // Squared distances are compared. Because the starting minimum is 1000000, an enemy
            // more than 1000 units away is never picked. Enemies with no controller or with 0 HP
            // are skipped, and the result is null when no enemy is left.
            float minDis = 1000000f;
            IList<ActionDisplay> enemys = AppMap.Instance.me.Controller.SkillController.GetEnemyDisplay(null, false);

            int count = 0;
            foreach (ActionDisplay display in enemys)
            {
                if (display.Controller == null)
                {
                    continue;
                }

                if (display.GetMeVoByType<BaseRoleVo>().CurHp == 0)
                {
                    continue;
                }
                count++;

                var distance = display.Controller.transform.position - AppMap.Instance.me.Controller.transform.position;
                float sqrDistance = distance.sqrMagnitude;
                if (sqrDistance < minDis)
                {
                    resultDisplay = display;
                    minDis = sqrDistance;
                }
            }

            return resultDisplay;
        }

        /// <summary>
        /// 目标是否在角色当前技能范围内
        /// </summary>
        private bool IsSkillCover(ActionDisplay enemy, int skillIndex)
        {
            // The slot index picks an entry in LearnedSkillList. Its base data is then looked up,
            // and its action data is found by skill_group.
            SysSkillBaseVo skillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(AppMap.Instance.me.Controller.SkillController.LearnedSkillList[skillIndex]);
            SysSkillActionVo skillActionVo = BaseDataMgr.instance.GetSysSkillActionVo(skillBaseVo.skill_group);
            damage.skillVo = skillBaseVo;
            damage.actionVo = skillActionVo;
            damage.transform = AppMap.Instance.me.Controller.transform;
            damage.checkedTime = 0;
            // Bullet skills compare squared distance against mon_spacing scaled by 0.001. For
            // example, mon_spacing 5000 gives a range of 5, so a squared distance below 25 counts
            // as covered. Skills that are not bullets go to DamageCheck.IsSkillCovered.
            if (damage.actionVo.IsBullet)
            {
                var distance = enemy.Controller.transform.position - AppMap.Instance.me.Controller.transform.position;
                if (distance.sqrMagnitude < damage.skillVo.mon_spacing * 0.001f * damage.skillVo.mon_spacing * 0.001f)
                    return true;
            }
            else if (DamageCheck.Instance.IsSkillCovered(damage, AppMap.Instance.me.Controller.transform, enemy, true, false, false))
                return true;
            return false;
        }
    }
}
