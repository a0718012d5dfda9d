/*
 * Story step that runs the child actions parsed from the node's "action" entries as one unit,
 * passing Run, Update and AfterPlayed on to them. Reading CanInterrupt retires each child that
 * reports itself interruptible: the child gets AfterPlayed, moves from the active list to delList,
 * and no longer receives Update. The group reports itself finished only once the active list is
 * empty. Clear clears children in both lists.
 */
using System.Collections.Generic;
using com.game.module.test;

namespace Com.Game.Module.Story
{
public class GroupAction : BaseAction
{
    protected List<BaseAction> actionList;
    protected List<BaseAction> delList;

    public GroupAction()
    {
        actionList = new List<BaseAction>();
        delList = new List<BaseAction>();
    }
    
    public override bool CanInterrupt
    {
        get
        {
            // Walks backwards so removing an entry does not shift an unvisited one into the
            // current index. The getter has side effects, so every read can retire more children.
            for (var i = actionList.Count - 1; i >= 0; i--)
            {
                var action = actionList[i];
                if (action.CanInterrupt)
                {
                    action.AfterPlayed();
                    actionList.Remove(action);
                    delList.Add(action);
                }
            }

            return actionList.Count == 0;
        }
    }

    public override void ParseNode(XMLNode node)
    {
        // Replaces the empty list made in the constructor with the parsed children.
        actionList = Singleton<StoryMode>.Instance.GetActionListByXmlNode(node, "action");
    }

    public override void Run()
    {
        for (int i = 0, cnt = actionList.Count; i < cnt; i++)
        {
            actionList[i].Run();
        }
    }

    public override void Clear()
    {
        for (int i = 0, cnt = actionList.Count; i < cnt; i++)
        {
            actionList[i].Clear();
        }

        actionList.Clear();

        for (int i = 0, cnt = delList.Count; i < cnt; i++)
        {
            delList[i].Clear();
        }

        delList.Clear();
    }

    public override void Update()
    {
        for (int i = 0, cnt = actionList.Count; i < cnt; i++)
        {
            actionList[i].Update();
        }
    }

    /// <summary>
    /// Only children still active get AfterPlayed here, since retired ones already got it when they
    /// moved to delList.
    /// </summary>
    public override void AfterPlayed()
    {
        for (int i = 0, cnt = actionList.Count; i < cnt; i++)
        {
            actionList[i].AfterPlayed();
        }
    }
}
}
