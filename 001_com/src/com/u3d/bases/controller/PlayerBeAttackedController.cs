/*
 * Handles a player-side entity being hit. BeAttacked cancels the local player's collecting and
 * shows the hit effect. Unless the map needs sync, it then checks stiffness and knocks the entity
 * back. The knock-back is a timed slide: MoveTo records start, end, duration and distance, and
 * Update moves the transform toward the end each frame, skipping positions the map marks as
 * blocked. GetMoveEndPosition reports where the entity will stop: the destination while a slide
 * runs, otherwise the current position.
 */
using System;
using UnityEngine;
using com.game;
using com.game.vo;
using com.game.module.map;
using com.game.module.test;
using com.game.module.fight.vo;
using com.game.Public.Message;
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.game.module.effect;
using Com.Game.Module.Buff;
using com.game.manager;

namespace com.u3d.bases.controller
{
    public class PlayerBeAttackedController : BeAttackedControllerBase
    {
        /// <summary>
        /// 被攻击次数
        /// </summary>
        float _beAttackedTimes = 0;

        /// <summary>
        /// 上次被攻击间隔
        /// </summary>
        float _lastBeAttackedInterval = 0.0f;

        /// <summary>
        /// 每次被攻击间隔的检查间隔
        /// </summary>
        const float BeAttackedCheckInterval = 7f;

        /// <summary>
        /// 该间隔内最大允许的受击动作数
        /// </summary>
        const int MaxHurtActionInInterval = 3;

        /// <summary>
        /// 最小攻击间隔
        /// </summary>
        const float BeAttackedMinInterval = 1.5f;

        /// <summary>
        /// Set by MoveTo and cleared by StopMove. Update only moves the transform while it is true.
        /// </summary>
        private bool _isMoving;
        private float _startMovingTime;
        private float _movingTime;

        private Vector3 _dest;
        private Vector3 _start;

        /// <summary>
        /// Straight-line length from _start to _dest, worked out once in MoveTo.
        /// </summary>
        private float _dis;

        void Start()
        {

        }

        public override void BeAttacked(ActionVo actionVo)
        {
            // Collecting is cancelled first, before any early return, so even a hit that is then
            // skipped still interrupts it.
            StopCollect();

            actionVo.Target = meController.Me.GoBase;
            // Escort entities get no hit effect but still go through the rest of the handling.
            if (meController.Me.Type != EntityType.ET_ESCORT)
            {
                ShowBeAttackedEffect(actionVo);
            }
            if (MapParser.Instance.NeedSyn)
            {//需要同步的怪物不要播放挨打和播放怪物被攻击效果
                return;
            }
            // The skill break check and the after-hit buff wake-up run only when the hit entity is
            // the local player.
            if (meController.GetMeVo().Id == MeVo.instance.Id)
            {
                meController.SkillController.CheckBreak();
                Singleton<BuffMode>.Instance.AwakeAfterBeAttack(meController.GetMeByType<ActionDisplay>(), true);
            }
            // The hit count and the real-time stamp are updated before the stiffness check, so
            // hits that cause no knock-back are counted too.
            _beAttackedTimes++;
            _lastBeAttackedInterval = Time.realtimeSinceStartup;

            if (!CheckHurtStiff(actionVo.SkillId, actionVo.isFollow))
            {// 受击硬直的检查;
                return;
            }

            Vector3 start = meController.gameObject.transform.position;
            // In story mode the state is left unchanged, but the knock-back slide below still
            // runs.
            if (!MapMode.InStory)
            {
                meController.ACTControler.SetState(StateHitFly);
            }

            // If the hit-fly animation lasts 0.8 s, the slide to HurtDestination takes 0.1 s. When
            // the entity already stands there, no slide starts.
            if (start != actionVo.HurtDestination)
            {//移动到具体的位置，然后停止，该速度取物体播放hit动画长度的1/8
                float TeleportDurationTime = meController.ACTControler.getAnimationLength(StateHitFly);
                MoveTo(TeleportDurationTime / 8, actionVo.HurtDestination);
            }
        }


        public void StopCollect()
        {
            if (meController.GetMeVo().Id == MeVo.instance.Id)
            {
                if (Singleton<CollectMode>.Instance.IsCollecting())
                {
                    MessageManager.Show(LanguageManager.GetWord("PlayerBeAttackedController_100"), MessageManager.ShowType.NORMAL);
                    Singleton<CollectMode>.Instance.CollectOut();
                }
            }
        }

        private void Update()
        {
            if (_isMoving)
            {
                float current = Time.time;

                // Once the duration has passed, the transform snaps to _dest, so the slide ends
                // there even if blocked steps were skipped.
                if (current - _startMovingTime >= _movingTime)
                {
                    meController.gameObject.transform.position = _dest;
                    StopMove();
                }
                else
                {
                    Vector3 pos = Vector3.Lerp(_start, _dest, _dis * (current - _startMovingTime) / _movingTime);

                    // A blocked step leaves the entity where it was for this frame. Later frames
                    // may still move it.
                    if (MapParser.Instance.isCanMove(pos.x, pos.z))
                    {
                        meController.gameObject.transform.position = pos;
                    }
                }
            }
        }

        public void StopMove()
        {
            _isMoving = false;
        }

        public Vector3 GetMoveEndPosition()
        {
            if (_isMoving)
            {
                return _dest;
            }

            return meController.gameObject.transform.position;
        }

        public void MoveTo(float time, Vector3 dest)
        {
            _isMoving = true;
            _startMovingTime = Time.time;
            _movingTime = time;
            _dest = dest;
            // The start is taken from the current transform, so a new MoveTo during a slide begins
            // from where the entity is now.
            _start = meController.gameObject.transform.position;
            _dis = (_dest - _start).magnitude;
        }
    }
}
