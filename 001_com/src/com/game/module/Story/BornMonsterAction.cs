/*
 * Story step that starts the copy's monster spawning when run. Its flag starts true, so it reports
 * itself interruptible at once. Parsing and update do nothing.
 */
using Com.Game.Module.Copy;
using com.game.module.test;

namespace Com.Game.Module.Story
{
public class BornMonsterAction : BaseAction
{
    private bool MonsterCreated = true;

    public override bool CanInterrupt => MonsterCreated;

    public override void ParseNode(XMLNode node)
    {
    }

    public override void Run()
    {
        Singleton<CopyMode>.Instance.StartCopyMonsterBorn();
    }

    public override void Update()
    {
    }
}
}
