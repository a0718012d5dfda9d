using System;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// What starts a story (a scene entered, a task taken, a level reached ...), read from the
    /// script's trigger node. Two triggers are equal when they are of one kind and their
    /// conditions match; each kind adds its own condition to the comparison.
    /// </summary>
    public class ScriptBaseEntry : IParseNode
    {
        public virtual void ParseNode(XMLNode node)
        {
        }

        public override bool Equals(Object other)
        {
            return other is ScriptBaseEntry;
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }
    }

    public class ScriptFightStageEntry : ScriptBaseStageEntry
    {
        public override bool Equals(Object other)
        {
            return base.Equals(other) && other is ScriptFightStageEntry;
        }
    }

    public class ScriptFinishTaskEntry : ScriptBaseTaskEntry
    {
        public override bool Equals(Object other)
        {
            return base.Equals(other) && other is ScriptFinishTaskEntry;
        }
    }

    /// <summary>The hero reaches a level (the last condition's @value).</summary>
    public class ScriptLevelUpEntry : ScriptBaseEntry
    {
        public string Level;

        public override void ParseNode(XMLNode node)
        {
            foreach (XMLNode conditionNode in node.GetNodeList("condition"))
            {
                Level = conditionNode.GetValue("@value");
            }
        }

        public override bool Equals(Object other)
        {
            return other is ScriptLevelUpEntry && Level == (other as ScriptLevelUpEntry).Level;
        }
    }

    /// <summary>A monster's health (or the hero's, with no @monsterId) changes in a scene.</summary>
    public class ScriptHpChangeEntry : ScriptBaseSceneEntry
    {
        public string MonsterId;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            foreach (XMLNode conditionNode in node.GetNodeList("condition"))
            {
                MonsterId = conditionNode.GetValue("@monsterId");
            }
        }

        public override bool Equals(Object other)
        {
            return base.Equals(other) && other is ScriptHpChangeEntry && MonsterId == (other as ScriptHpChangeEntry).MonsterId;
        }
    }

    /// <summary>The hero reaches an area (the last condition's @area) of a scene.</summary>
    public class ScriptHeroArriveAreaEntry : ScriptBaseSceneEntry
    {
        public string Area;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            foreach (XMLNode conditionNode in node.GetNodeList("condition"))
            {
                Area = conditionNode.GetValue("@area");
            }
        }

        public override bool Equals(Object other)
        {
            return base.Equals(other) && other is ScriptHeroArriveAreaEntry && Area == (other as ScriptHeroArriveAreaEntry).Area;
        }
    }

    /// <summary>The three parts of a wedding and the first pet: one story each, no condition.</summary>
    public class ScriptMarry1 : ScriptBaseEntry
    {
        public override bool Equals(Object other)
        {
            return other is ScriptMarry1;
        }
    }

    public class ScriptMarry2 : ScriptBaseEntry
    {
        public override bool Equals(Object other)
        {
            return other is ScriptMarry2;
        }
    }

    public class ScriptMarry3 : ScriptBaseEntry
    {
        public override bool Equals(Object other)
        {
            return other is ScriptMarry3;
        }
    }

    public class ScriptFirstPet : ScriptBaseEntry
    {
        public override bool Equals(Object other)
        {
            return other is ScriptFirstPet;
        }
    }
}
