using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.fight.vo;
using com.game.utils;
using com.u3d.bases.controller;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.game.module.effect
{
    /// <summary>The effects of the scene's displays: taken away with their skills or their target, and the hit effect of a skill.</summary>
    public partial class EffectMgr
    {
        /// <summary>Takes away the effects of the skills of skillController (a fighter that dies or leaves).</summary>
        public void Clear(SkillController skillController)
        {
            RemoveWhere(delegate(GameObject effect)
            {
                EffectControler controler = effect.GetComponent<EffectControler>();
                return controler != null && controler.Effect.SkillController == skillController;
            });
        }

        /// <summary>Takes away the effects that follow target.</summary>
        public void ClearFoTarget(GameObject target)
        {
            RemoveWhere(delegate(GameObject effect) { return IsUnder(effect.transform, target == null ? null : target.transform); });
        }

        /// <summary>Takes away every effect shown on the UI.</summary>
        public void RemoveAllUIEffect()
        {
            RemoveWhere(delegate(GameObject effect) { return IsUnder(effect.transform, ViewTree.go == null ? null : ViewTree.go.transform); });
        }

        /// <summary>The hit effect of the skill that hit (its action's tar_eff) at position, turned by rotation and scaled.</summary>
        public void ShowBeAttackedEffect(ActionVo actionVo, Vector3 position, Quaternion rotation, float scale)
        {
            SysSkillBaseVo skill = actionVo == null ? null : BaseDataMgr.instance.GetSysSkillBaseVo(actionVo.SkillId);
            SysSkillActionVo action = skill == null ? null : BaseDataMgr.instance.GetSysSkillActionVo(skill.skill_group);
            if (action == null || action.tar_eff == null || action.tar_eff.Length == 0 || action.tar_eff[0] == 0)
            {
                return;
            }
            Create(UrlUtils.GetSkillEffectUrl(action.tar_eff[0].ToString()), position, null, null, delegate(GameObject effect)
            {
                effect.transform.rotation = rotation;
                effect.transform.localScale = Vector3.one * scale;
            });
        }

        private static bool IsUnder(Transform child, Transform parent)
        {
            for (Transform at = child == null ? null : child.parent; parent != null && at != null; at = at.parent)
            {
                if (at == parent)
                {
                    return true;
                }
            }
            return false;
        }

        private void RemoveWhere(Predicate<GameObject> match)
        {
            foreach (List<GameObject> list in made.Values)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (list[i] == null || match(list[i]))
                    {
                        if (list[i] != null)
                        {
                            Object.Destroy(list[i]);
                        }
                        list.RemoveAt(i);
                    }
                }
            }
        }
    }
}
