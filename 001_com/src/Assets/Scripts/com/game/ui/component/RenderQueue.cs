namespace Assets.Scripts.com.game.ui.component
{
    /// <summary>Render layers by name (NameList.TopUI.ToString() is the layer "TopUI").</summary>
    public class RenderQueue
    {
        public enum NameList
        {
            TopUI
        }
    }
}
