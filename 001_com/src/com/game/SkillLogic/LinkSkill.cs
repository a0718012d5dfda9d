/*
 * Maintains visual link effects from the owner to nearby living enemies, up to maxNum at once.
 * Each Update first links enemies returned by effect.SkillController that are alive, not yet
 * linked and within effect.MaxTravelDistance. It then drops links whose enemy died, vanished or
 * moved out of range, and finally pins each link effect to the owner and stretches it toward its
 * enemy. curNum counts the LinkData entries in linkActionDisplays and rises and falls with them.
 * CheckDamage runs a damage check against every linked enemy, and disabling or destroying the
 * component tears down all link effects and stops their sounds.
 */
using com.game.module.effect;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.SkillLogic
{
    public class LinkSkill : MonoBehaviour
    {
        /// <summary>
        /// Number of live links, raised by one for each LinkData added and lowered by one for each
        /// entry removed, so it tracks linkActionDisplays.Count.
        /// </summary>
        private int curNum = 0;
        private List<LinkData> linkActionDisplays = new List<LinkData>();

        /// <summary>
        /// Upper bound on simultaneous links; at 0 or below no new links are made.
        /// </summary>
        public int maxNum;
        public Effect effect;

        void Update()
        {
            //判断目前和当前挂接的技能数量
            if (transform == null)
            {
                Destroy(this);
                return;
            }

            if (curNum < maxNum)
            {
                //获取当前的技能范围内的怪物
                var enemyActionDisplays = effect.SkillController.GetEnemyDisplay();
                foreach (var actionDisplay in enemyActionDisplays)
                {
                    // Checked again inside the loop because curNum grows as links are added during
                    // this same pass.
                    if (curNum >= maxNum)
                    {
                        break;
                    }

                    //判断当前怪物是否已经在连接列表中,是否死亡
                    bool isContains = true;
                    // isContains ends true only if no existing link already points at this enemy.
                    foreach (var lad in linkActionDisplays)
                    {
                        if (lad.actionDisplay == actionDisplay)
                        {
                            isContains = false;
                            break;
                        }
                    }
                    if (isContains && actionDisplay.GetMeVoByType<BaseRoleVo>().CurHp > 0)
                    {
                        var distanceVec = actionDisplay.GoBase.transform.position - transform.position;
                        // Squared lengths avoid a square root; with MaxTravelDistance 5, an enemy
                        // 4.9 units away (24.01 < 25) gets linked, but one at exactly 5 does not.
                        if (distanceVec.sqrMagnitude < effect.MaxTravelDistance * effect.MaxTravelDistance)
                        {
                            curNum++;
                            // The link effect copies the skill effect's placement and caching
                            // settings but is never a bullet, and its URL is built from effect.Id.
                            var linkEffect = new Effect();
                            linkEffect.URL = UrlUtils.GetSkillEffectUrl(effect.Id.ToString());
                            linkEffect.BasePosition = effect.BasePosition;
                            linkEffect.Offset = effect.Offset;
                            linkEffect.AutoDestroy = effect.AutoDestroy;
                            linkEffect.NeedCache = effect.NeedCache;
                            linkEffect.IsBullet = false;
                            // The LinkData entry is added before creation, so the enemy counts as
                            // linked at once, even while its effect object is still being created.
                            SetCreateCallback(linkEffect, actionDisplay);
                            EffectMgr.Instance.CreateSkillEffect(linkEffect, false, false);
                        }
                    }
                }
            }

            //删除已经死亡的怪,如果和角色距离已经过远,改变特效方向
            for (int i = linkActionDisplays.Count - 1; i >= 0; i--)
            {
                var lad = linkActionDisplays[i];
                if (lad.actionDisplay != null && lad.actionDisplay.GoBase != null &&
                    lad.actionDisplay.GetMeVoByType<BaseRoleVo>().CurHp > 0)
                {
                    var distanceVec = lad.actionDisplay.GoBase.transform.position - transform.position;
                    // Links at or inside the range survive. Dead, missing or out-of-range enemies
                    // fall through to teardown, so an enemy exactly at the limit keeps an existing
                    // link.
                    if (distanceVec.sqrMagnitude <= effect.MaxTravelDistance * effect.MaxTravelDistance)
                    {
                        continue;
                    }
                }

                // Effects carrying an EffectControler are released through Clear(true); any other
                // object is destroyed outright.
                if (lad.effectObj != null)
                {
                    var ec = lad.effectObj.GetComponent<EffectControler>();
                    if (ec != null)
                    {
                        ec.Clear(true);
                    }
                    else if (lad.effectObj != null)
                    {
                        Destroy(lad.effectObj);
                    }
                }
                //清除音效
                if (lad.lastAttackedSoundId != null)
                {
                    SoundMgr.Instance.Stop(lad.lastAttackedSoundId);
                    lad.lastAttackedSoundId = null;
                }
                curNum--;
                linkActionDisplays.RemoveAt(i);
            }

            //更新特效的信息
            if (effect.SkillController.MeController != null)
            {
                // The anchor follows the owner and the effects are re-aimed only while the owner's
                // controller exists; otherwise they keep their last pose.
                transform.position = effect.SkillController.MeController.transform.position;
                for (int i = 0; i < linkActionDisplays.Count; i++)
                {
                    var lad = linkActionDisplays[i];
                    if (lad.effectObj == null)
                    {
                        continue;
                    }

                    lad.effectObj.transform.position = transform.position;

                    #region 更改方向和缩放
                    var monsterPos = lad.actionDisplay.GoBase.transform.position;
                    var sourcePos = lad.effectObj.transform.position;
                    // Setting the target's height to the effect's height makes LookAt turn only
                    // around the vertical axis.
                    monsterPos.y = sourcePos.y;
                    lad.effectObj.transform.LookAt(monsterPos);

                    var scale = Vector3.one;
                    var vec = monsterPos - transform.position;
                    var distance = vec.magnitude;
                    var dis = lad.effectObj.transform.GetChild(0).Find("target").localPosition;
                    // The beam's natural length is the z of a child named target under the first
                    // child; e.g. distance 6 and target z 3 give scale.z 2, stretching the beam to
                    // reach the enemy.
                    scale.z = distance / dis.z;
                    lad.effectObj.transform.localScale = scale;
                    #endregion
                }
            }
        }

        /// <summary>
        /// Registers a LinkData for the enemy and sets the creation callback that later fills in
        /// its effectObj.
        /// </summary>
        private void SetCreateCallback(Effect effect, ActionDisplay ad)
        {
            var ld = new LinkData();
            ld.actionDisplay = ad;
            linkActionDisplays.Add(ld);

            //回调创建出来的链接特效
            effect.CreatedCallback = delegate (GameObject obj)
            {
                // A failed creation undoes the reservation, but only if the link has not already
                // been removed.
                if (obj == null)
                {
                    if (linkActionDisplays.Contains(ld))
                    {
                        curNum--;
                        linkActionDisplays.Remove(ld);
                    }
                    return;
                }
                else if (linkActionDisplays.Contains(ld))
                {
                    ld.effectObj = obj;
                }
                else
                {
                    //Dispose
                    var ec = obj.GetComponent<EffectControler>();
                    if (ec != null)
                    {
                        ec.Clear(true);
                    }
                    else
                    {
                        Destroy(obj);
                    }
                }
            };
        }

        private void OnDisable()
        {
            // Disabling the component also destroys it, which in turn runs OnDestroy and Clear.
            Destroy(this);
        }

        private void OnDestroy()
        {
            Clear();
        }

        private void Clear()
        {
            for (int i = 0; i < linkActionDisplays.Count; i++)
            {
                var lad = linkActionDisplays[i];
                if (lad.effectObj != null)
                {
                    var ec = lad.effectObj.GetComponent<EffectControler>();
                    if (ec != null)
                    {
                        ec.Clear(true);
                    }
                    else
                    {
                        Destroy(lad.effectObj);
                    }
                }
                curNum--;
                //清除音效
                if (lad.lastAttackedSoundId != null)
                {
                    SoundMgr.Instance.Stop(lad.lastAttackedSoundId);
                    lad.lastAttackedSoundId = null;
                }
            }
            linkActionDisplays.Clear();
        }

        /// <summary>
        /// Runs the controller's damage check once per linked enemy, with that enemy as transform
        /// and LockEnemy, and returns false in every case.
        /// </summary>
        public bool CheckDamage(Damage damage, int index = 0, bool isBullet = false)
        {
            foreach (var ld in linkActionDisplays)
            {
                if (ld.actionDisplay == null || ld.actionDisplay.GoBase == null)
                {
                    continue;
                }
                damage.transform = ld.actionDisplay.GoBase.transform;
                damage.LockEnemy = ld.actionDisplay;
                // The last argument tells the controller whether this link has already played its
                // hit sound.
                bool temp = effect.SkillController.CheckDamage(damage, index, isBullet, ld.hasShowAttackedSound);
                if (temp && !ld.hasShowAttackedSound)
                {
                    // Only skill groups 231, 232 and 233 mark the sound as played. For the local
                    // player's own controller, they also store SoundMgr's last skill sound id so
                    // it can be stopped when the link ends.
                    if ((damage.skillVo.skill_group == 231 || damage.skillVo.skill_group == 232 || damage.skillVo.skill_group == 233))
                    {
                        ld.hasShowAttackedSound = true;
                        if (effect.SkillController.MeController != null && effect.SkillController.MeController.GetMeVo() == MeVo.instance)
                        {
                            ld.lastAttackedSoundId = SoundMgr.Instance.lastSkillSoundId;
                        }
                    }
                }
                // LockEnemy is reset so the shared damage object does not carry this enemy into
                // the next check.
                damage.LockEnemy = null;
            }
            return false;
        }
    }

    /// <summary>
    /// Per-enemy link state; effectObj stays null until the creation callback delivers the object.
    /// </summary>
    class LinkData
    {
        public GameObject effectObj;
        public ActionDisplay actionDisplay;

        //音效
        public bool hasShowAttackedSound = false;
        public string lastAttackedSoundId;
    }
}
