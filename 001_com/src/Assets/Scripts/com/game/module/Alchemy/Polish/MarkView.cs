namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    using global::com.game.module.test;

    /// <summary>
    /// 铭印面板
    /// </summary>
    public class MarkView : BaseView<MarkView>
    {
    }
}
