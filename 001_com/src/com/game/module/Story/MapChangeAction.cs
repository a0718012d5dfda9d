/*
 * Story step that switches the scene to a map id read from its node. It shows the loading view
 * unless the map is a mirror copy, then force-stops the story.
 */
using System;
using com.game.module.loading;
using com.game.module.map;
using com.game.module.test;

namespace Com.Game.Module.Story
{
public class MapChangeAction : BaseAction
{
    private uint mapId;

    public override bool CanInterrupt => true;

    public override void ParseNode(XMLNode node)
    {
        // Attribute text that is not a valid unsigned 32-bit number makes Convert.ToUInt32 throw.
        mapId = Convert.ToUInt32(node.GetValue("@target_id"));
    }

    public override void Run()
    {
        if (!MapControl.IsMirrorCopy(mapId))
        {
            Singleton<StartLoadingView>.Instance.OpenView();
        }

        Singleton<MapMode>.Instance.changeScene(mapId, false);
        Singleton<StoryMode>.Instance.DataUpdate(Singleton<StoryMode>.Instance.FORCE_STOP_STORY);
    }
}
}
