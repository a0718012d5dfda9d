/*
 * Locks input and pauses AI while a UI countdown effect plays. After at most three seconds it
 * removes the effect, unlocks input and runs an optional callback. StartCountdown turns control
 * off, creates the effect and schedules ClearTimeEffect. The loaded effect is kept in the shared
 * static TimeEffect, so ClearTimeEffect can also remove it early.
 */
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using System;
using UnityEngine;
using XLua;

/// <summary>
/// 进入pvp匹配后，锁住输入，播放倒计时特效，在倒计时结束时解锁界面
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
class PkStartCountdownControl
{
    private static EffectControler TimeEffect;
    /// <summary>
    /// 设置游戏功能是否响应输入
    /// </summary>
    /// <param name="isEnable"></param>
    public static void SetGameControl(bool isEnable)
    {
        Singleton<MapControl>.Instance.doUICamera(isEnable);
        MapMode.DisableInput = !isEnable;
        MapMode.AIPause = !isEnable;
    }

    public static void StartCountdown(uint time, Action callback = null)
    {
        // Caps the wait, so a time of 5 becomes 3 seconds.
        if (time > 3)
        {
            time = 3;
        }
        SetGameControl(false);
        EffectMgr.Instance.CreateUIEffect("30021", Vector3.zero, () =>
        {
            //时间到， 结束pvp开始倒计时；
            TimeEffect = null;
        }, false, (obj) =>
        {
            TimeEffect = obj.GetComponent<EffectControler>();
        });
        vp_Timer.In(time, () =>
        {
            ClearTimeEffect();
            if (callback != null)
            {
                callback();
            }
        });  //倒计时时间到则进入pk
    }

    /// <summary>
    /// 倒计时时提前清理特效
    /// </summary>
    public static void ClearTimeEffect()
    {
        if (TimeEffect)
        {
            TimeEffect.Clear();
            TimeEffect = null;
        }
        // Runs even when no effect is held, so input is restored either way.
        SetGameControl(true);
    }
}
