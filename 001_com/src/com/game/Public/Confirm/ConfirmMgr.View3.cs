namespace com.game.Public.Confirm
{
    // Kept apart so the other dialogs do not wait on ConfirmView3 (and ItemContainer) to compile.
    public partial class ConfirmMgr
    {
        /// <summary>The next-chapter dialog (ConfirmView3).</summary>
        public void ShowSelectOneAlert3(string text, string cmd, ClickCallback ok, string okText = "", ClickCallback cancel = null, string cancelText = "")
        {
            this.Show(new ConfirmView3(), text, cmd, ok, okText, cancel, cancelText, true);
        }
    }
}
