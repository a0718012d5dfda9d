/// <summary>
/// Empty view type; all behaviour comes from BaseView.
/// </summary>
public class TabView : com.game.module.test.BaseView<TabView>
{
}
