namespace com.game.module.Gugu
{
    /// <summary>
    /// How a role model is brought on screen; the tower's preview asks for no entrance show.
    /// </summary>
    public class GuGuMode
    {
        public enum EnterShowType
        {
            none
        }
    }
}
