/*
 * ConfirmMgr fills a new dialog object with the caller's text, command key and callbacks, records
 * it as CurrentConfirmView and shows it. The public Show methods differ only in the view class and
 * in whether a cancel button appears. A countdown takes two steps: SetDownTime stores the seconds
 * and a callback, and the next Show uses them up. It starts a coroutine that closes the dialog and
 * runs the callback if the dialog is still open when time runs out.
 */
using System.Collections;
using com.game.module.test;
using UnityEngine;

namespace com.game.Public.Confirm
{
    /// <summary>
    /// Opens the confirm dialogs: text, a command key (cmd) and the callbacks and texts of the two
    /// buttons. The "2" kinds carry the "do not ask again" box (ConfirmView2); the OK kinds have
    /// one button. SetDownTime makes the next dialog count down and run its callback at zero.
    /// </summary>
    public class ConfirmMgr
    {
        /// <summary>
        /// There is one shared instance, and ConfirmView.CloseView reaches back through it to clear
        /// CurrentConfirmView.
        /// </summary>
        public static readonly ConfirmMgr Instance = new ConfirmMgr();

        public ConfirmView CurrentConfirmView;
        public bool isDowtTime;
        public int downTime;
        private ClickCallback downTimeCallback;

        public void SetDownTime(int seconds, ClickCallback callback)
        {
            // This affects only the next dialog shown. Calling it twice before then keeps the
            // second values.
            this.downTime = seconds;
            this.downTimeCallback = callback;
        }

        private ConfirmView Show(ConfirmView view, string text, string cmd, ClickCallback ok, string okText, ClickCallback cancel, string cancelText, bool showCancel)
        {
            // All fields are set before view.Show(), because showing can build the view at once
            // and read the message, the texts and showCancel while doing so.
            view.message = text;
            view.cmd = cmd;
            view.okClickedCallback = ok;
            view.okText = okText;
            view.cancelClickedCallback = cancel;
            view.cancelText = cancelText;
            view.showCancel = showCancel;
            // This is stored before Show, so code that runs during showing already sees this
            // dialog as current.
            this.CurrentConfirmView = view;
            view.Show();
            if (this.downTime > 0)
            {
                CoroutineManager.StartCoroutine(this.CountDown(view, this.downTime, this.downTimeCallback));
                // Clearing both after starting the coroutine makes the countdown one-shot. With
                // SetDownTime(5, cb), the first dialog closes after 5 seconds and the next one
                // shown stays open.
                this.downTime = 0;
                this.downTimeCallback = null;
            }
            return view;
        }

        private IEnumerator CountDown(ConfirmView view, int seconds, ClickCallback callback)
        {
            // WaitForSeconds counts scaled game time, so changing Time.timeScale stretches or
            // shortens the wait.
            yield return new WaitForSeconds(seconds);
            this.isDowtTime = false;
            // If the user has already closed the dialog, isOpen is false and the timer callback is
            // skipped. A timed close runs only this callback, not the OK or cancel ones.
            if (view.isOpen)
            {
                view.CloseView();
                if (callback != null)
                {
                    callback();
                }
            }
        }

        public void ShowOkCancelAlert(string text, string cmd = ConfirmCommands.OK_CANCEL, ClickCallback ok = null, string okText = "", ClickCallback cancel = null, string cancelText = "")
        {
            this.Show(new ConfirmView(), text, cmd, ok, okText, cancel, cancelText, true);
        }

        /// <summary>The same, with the message aligned as given.</summary>
        public void ShowOkCancelAlert(string text, string cmd, ClickCallback ok, NGUIText.Alignment alignment)
        {
            this.ShowOkCancelAlert(text, cmd, ok);
            // labTips is found only when the view is built, and the check skips the alignment when
            // that hasn't happened yet.
            if (this.CurrentConfirmView.labTips != null)
            {
                this.CurrentConfirmView.labTips.alignment = alignment;
            }
        }

        public void ShowOkCancelAlert2(string text, string cmd, ClickCallback ok, string okText = "", ClickCallback cancel = null, string cancelText = "")
        {
            this.Show(new ConfirmView2(), text, cmd, ok, okText, cancel, cancelText, true);
        }

        public void ShowCommonAlert(string text, string cmd, ClickCallback ok, string okText = "", ClickCallback cancel = null, string cancelText = "")
        {
            this.Show(new ConfirmView(), text, cmd, ok, okText, cancel, cancelText, true);
        }

        public void ShowCommonAlert2(string text, string cmd, ClickCallback ok, string okText = "", ClickCallback cancel = null, string cancelText = "")
        {
            this.Show(new ConfirmView2(), text, cmd, ok, okText, cancel, cancelText, true);
        }

        public ConfirmView ShowSelectOneAlert(string text, string cmd, ClickCallback ok, string okText = "", ClickCallback cancel = null, string cancelText = "")
        {
            return this.Show(new ConfirmView(), text, cmd, ok, okText, cancel, cancelText, true);
        }

        public void ShowSelectOneAlert2(string text, string cmd, ClickCallback ok, string okText = "", ClickCallback cancel = null, string cancelText = "")
        {
            this.Show(new ConfirmView2(), text, cmd, ok, okText, cancel, cancelText, true);
        }

        /// <summary>The next-chapter dialog (ConfirmView3).</summary>
        public void ShowSelectOneAlert3(string text, string cmd, ClickCallback ok, string okText = "", ClickCallback cancel = null, string cancelText = "")
        {
            this.Show(new ConfirmView3(), text, cmd, ok, okText, cancel, cancelText, true);
        }

        public ConfirmView ShowOkAlert(string text, string cmd = ConfirmCommands.OK, ClickCallback ok = null, string okText = "")
        {
            ConfirmView view = new ConfirmView();
            // Cancel gets no callback and no text, and showCancel set to false hides its button,
            // leaving OK alone.
            this.Show(view, text, cmd, ok, okText, null, string.Empty, false);
            return view;
        }

        public void ShowOkAlert2(string text, string cmd = ConfirmCommands.OK, ClickCallback ok = null, string okText = "")
        {
            this.Show(new ConfirmView2(), text, cmd, ok, okText, null, string.Empty, false);
        }

        /// <summary>One button; closing the dialog any way runs the callback too.</summary>
        public ConfirmView ShowOkAlertClose(string text, string cmd, ClickCallback ok, string okText = "")
        {
            return this.Show(new ConfirmView(), text, cmd, ok, okText, ok, string.Empty, false);
        }
    }
}
