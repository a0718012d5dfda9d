/*
 * Story trigger entries built from an XML node and compared by value. Each ParseNode first runs
 * the base parse and then reads its own attribute from the "condition" children, so a subclass
 * holds the fields of all its ancestors. Each Equals first requires the base comparison to hold,
 * then compares its own field or tests the other object's type, so two entries match only when
 * every level agrees.
 */
using System;
using System.Collections;
using UnityEngine;
using XLua;

namespace Com.Game.Module.Story
{
    public class ScriptBaseSceneEntry : ScriptBaseEntry
    {
        public string SceneId;
        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            // Every condition node is scanned and only non-null @sceneId values are kept, so the
            // last one present wins: nodes with sceneId "a" then "b" leave SceneId as "b".
            ArrayList arrayLit =  node.GetNodeList("condition");
            foreach(XMLNode conditionNode in arrayLit )
            {
               string sceneId = conditionNode.GetValue("@sceneId");
               if(sceneId != null)
               {
                   SceneId = sceneId;
               }
            }
        }

        public override bool Equals(System.Object other)
        {
            if(base.Equals(other))
            {
                // A non-scene other fails this cast and gives false even when the base comparison
                // held.
                ScriptBaseSceneEntry sbse = other as ScriptBaseSceneEntry;
                if(sbse != null)
                {
                    return this.SceneId == sbse.SceneId;
                }
                return false;
            }
            return false;
        }
    }

    public class ScriptBorn : ScriptBaseSceneEntry
    {
        public string monsterId;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            ArrayList arrayLit = node.GetNodeList("condition");
            // Only the first condition node is read because of the break, and its @monsterId is
            // stored without a null check.
            foreach (XMLNode conditionNode in arrayLit)
            {
                this.monsterId = conditionNode.GetValue("@monsterId");
                break;
            }
        }

        public override bool Equals(System.Object other)
        {
            if (base.Equals(other))
            {
                // This type test makes a ScriptBorn unequal to any other scene entry with the same
                // SceneId.
                if (other is ScriptBorn)
                {
                    return this.monsterId == (other as ScriptBorn).monsterId;
                }

                return false;
            }
            return false;
        }
    }

    public class ScriptEnterSceneEntry: ScriptBaseSceneEntry
    {
        public override bool Equals(System.Object other)
        {
            if(base.Equals(other))
            {
                // Both must be enter entries, which keeps enter and exit triggers for the same
                // scene apart.
                return other is ScriptEnterSceneEntry;
            }
            return false;
        }
    }

    public class ScriptExitSceneEntry : ScriptBaseSceneEntry
    {
        public override bool Equals(System.Object other)
        {
            if (base.Equals(other))
            {
                return other is ScriptExitSceneEntry;
            }
            return false;
        }
    }

    public class ScriptBaseStageEntry : ScriptBaseSceneEntry
    {
        public string StageId;
        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            ArrayList arrayLit = node.GetNodeList("condition");
            // Same last-non-null rule as SceneId, applied to @stageId on the same condition nodes.
            foreach (XMLNode conditionNode in arrayLit)
            {
                string sceneId = conditionNode.GetValue("@stageId");
                if (sceneId != null)
                {
                    StageId = sceneId;
                }
            }
        }


        public override bool Equals(System.Object other)
        {
            if (base.Equals(other))
            {
                ScriptBaseStageEntry sbse = other as ScriptBaseStageEntry;
                if (sbse != null)
                {
                    return this.StageId == sbse.StageId;
                }
                return false;
            }
            return false;
        }
    }

    public class ScriptStartStageEntry : ScriptBaseStageEntry
    {
        public override bool Equals(System.Object other)
        {
            if (base.Equals(other))
            {
                return other is ScriptStartStageEntry;
            }
            return false;
        }
    }

    public class ScriptEndStageEntry : ScriptBaseStageEntry
    {
        public override bool Equals(System.Object other)
        {
            if (base.Equals(other))
            {
                return other is ScriptEndStageEntry;
            }
            return false;
        }
    }

    public class ScriptBaseTaskEntry : ScriptBaseEntry
    {
        public string TaskId;
        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            ArrayList arrayLit = node.GetNodeList("condition");
            // There is no null check here: every condition node overwrites TaskId, so the final
            // node decides even if its @value is missing.
            foreach (XMLNode conditionNode in arrayLit)
            {
                TaskId = conditionNode.GetValue("@value");
            }
        }

        public override bool Equals(System.Object other)
        {
            if (base.Equals(other))
            {
                ScriptBaseTaskEntry sbse = other as ScriptBaseTaskEntry;
                if (sbse != null)
                {
                    return this.TaskId == sbse.TaskId;
                }
                return false;
            }
            return false;
        }
    }

    public class ScriptReveiveTaskEntry : ScriptBaseTaskEntry
    {
        public override bool Equals(System.Object other)
        {
            if (base.Equals(other))
            {
                // The type test separates receive-task entries from other task entries that share
                // a TaskId.
                return other is ScriptReveiveTaskEntry;
            }
            return false;
        }
    }   
}
