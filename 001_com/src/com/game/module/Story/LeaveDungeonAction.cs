/*
 * Leaves the dungeon when run: it shows the loading view, force-stops the running story, then asks
 * the copy mode to quit. It is always interruptible and reads nothing from its node.
 */
using Com.Game.Module.Copy;
using com.game.module.loading;
using com.game.module.test;

namespace Com.Game.Module.Story
{
public class LeaveDungeonAction : BaseAction
{
    public override bool CanInterrupt => true;

    public override void ParseNode(XMLNode node)
    {
    }

    public override void Run()
    {
        Singleton<StartLoadingView>.Instance.OpenView();
        Singleton<StoryMode>.Instance.DataUpdate(Singleton<StoryMode>.Instance.FORCE_STOP_STORY);
        Singleton<CopyMode>.Instance.ApplyQuitCopy(false);
    }
}
}
