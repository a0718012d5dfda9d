using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.u3d.bases.display;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// The story that plays: the roles its create steps made (by their script id), the players
    /// it names by letter (the two of a wedding), and whether the hero's and pet's name plates
    /// follow them when they are shown or hidden.
    /// </summary>
    public class StoryMode : BaseMode<StoryMode>
    {
        /// <summary>Tells StoryControl to end the story at once (a map change, leaving the copy).</summary>
        public readonly int FORCE_STOP_STORY = 1;

        /// <summary>True while a jump step moves a role, so nothing else moves it meanwhile.</summary>
        public static bool isStoryJump;

        public bool RoleGoActive = true;
        public bool PetGoActive = true;

        private readonly Dictionary<string, CreateAction> createActions = new Dictionary<string, CreateAction>();
        private readonly Dictionary<string, ulong> specialRoles = new Dictionary<string, ulong>();

        /// <summary>The steps of the node's children with the given tag, each read from its node; an unknown "@type" is skipped.</summary>
        public List<BaseAction> GetActionListByXmlNode(XMLNode node, string tag)
        {
            List<BaseAction> list = new List<BaseAction>();
            XMLNodeList children = node.GetNodeList(tag);
            if (children == null)
            {
                return list;
            }
            foreach (XMLNode child in children)
            {
                BaseAction action = StoryFactory.GetAction(child.GetValue("@type"));
                if (action == null)
                {
                    continue;
                }
                action.ParseNode(child);
                CreateAction create = action as CreateAction;
                if (create != null)
                {
                    createActions[create.CreateId] = create;
                }
                list.Add(action);
            }
            return list;
        }

        public CreateAction GetCreateAction(string createId)
        {
            CreateAction action;
            createActions.TryGetValue(createId ?? string.Empty, out action);
            return action;
        }

        public void SetSpecialRole(string key, ulong roleId)
        {
            specialRoles[key] = roleId;
        }

        /// <summary>The player id a letter of the story stands for, 0 when none.</summary>
        public ulong GetSpecialRole(string key)
        {
            ulong roleId;
            specialRoles.TryGetValue(key ?? string.Empty, out roleId);
            return roleId;
        }

        /// <summary>The role a step names: "-1" the hero, "-2" the story pet, a letter's player, else a created role.</summary>
        public ActionDisplay GetActionDisplay(string id)
        {
            if ("-1" == id)
            {
                return AppMap.Instance.me;
            }
            if ("-2" == id)
            {
                return AppMap.Instance.me.StroyPetDisplay;
            }
            ulong roleId = GetSpecialRole(id);
            if (roleId > 0)
            {
                return AppMap.Instance.GetPlayer(roleId.ToString());
            }
            CreateAction create = GetCreateAction(id);
            return create == null ? null : AppMap.Instance.GetMonster(create.MonsterId);
        }

    }
}
