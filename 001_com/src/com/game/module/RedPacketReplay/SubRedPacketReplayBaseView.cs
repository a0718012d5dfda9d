/*
 * Shares the countdown used by the red packet replay sub views. A subclass sets countDown to a
 * method that calls cd. Each show resets cdNum to 10, draws the text, and schedules that callback
 * through vp_Timer. Hiding or clearing cancels the timer by the callback's method name. setCdText
 * is the hook that lets each subclass render the value or a finished state.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.RedPacketReplay
{
    public class SubRedPacketReplayBaseView<T> : BaseSubView<T> where T : new()
    {
        protected byte cdNum = 10;

        protected vp_Timer.Callback countDown;

        protected UILabel txtCountDown;

        protected override void init()
        {
            base.init();
            txtCountDown = NGUITools.FindInChild<UILabel>(this.Go, "countDown");
        }

        protected override void handleAfterShow()
        {
            base.handleAfterShow();
            // Resetting on every show restarts the count from 10 even if an earlier show stopped
            // partway.
            cdNum = 10;
            this.setCdText();

            if (countDown != null)
            {
                vp_Timer.In(1, countDown, cdNum);
            }
        }

        protected override void handleBeforeHide()
        {
            base.handleBeforeHide();
            if (countDown != null)
            {
                vp_Timer.CancelAll(countDown.Method.Name);
            }
        }

        public override void Clear()
        {
            // Cancels any running timer before the base clears the view, so no tick reaches a
            // cleared view.
            this.handleBeforeHide();
            base.Clear();
        }

        protected void cd()
        {
            // Example: the first tick takes cdNum from 10 to 9, and the redraw then shows 9.
            --cdNum;
            this.setCdText();
        }

        protected virtual void setCdText(bool read = false) { }

        /// <summary>
        /// Called when the player's action succeeds: the text switches to its done state and the
        /// remaining ticks are cancelled.
        /// </summary>
        protected void oprSuccess()
        {
            setCdText(true);

            if (countDown != null)
            {
                vp_Timer.CancelAll(countDown.Method.Name);
            }
        }
    }
}
