namespace com.game.module.test
{
    /// <summary>A sub-panel built into a view's tree (SimpleView).</summary>
    public interface ISimpleView
    {
    }
}
