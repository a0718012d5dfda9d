using System;
using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.module.main;
using com.game.module.marry;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// Plays the story scripts (Design/Story.xml, read by Main with the tables): each story's trigger
    /// (StoryFactory.GetEntry of its @trigger, filled from its conditions) and its steps. At a moment
    /// a caller names, the story whose trigger equals that moment plays once a session, one story at a
    /// time: the hero stops, the HUD closes, StoryView shows the steps in order (a click goes on from
    /// a talk), then the caller's callback runs. Each Play... answers false where no story matches.
    /// </summary>
    public class StoryControl : BaseControl<StoryControl>
    {
        /// <summary>A story of the file: its steps are read from its node each time it starts.</summary>
        private class Story
        {
            public string Name;
            public ScriptBaseEntry Trigger;
            public XMLNode Node;
            public bool Played;
        }

        private readonly List<Story> stories = new List<Story>();
        private bool playing;
        private bool stopped;
        private BaseAction current;

        protected override void NetListener()
        {
            Singleton<StoryMode>.Instance.AddListener(OnStoryModeUpdate);
        }

        /// <summary>Reads the story file: &lt;stories&gt;&lt;story name trigger&gt; with its &lt;condition&gt; and &lt;action type&gt; nodes.</summary>
        public void LoadStory(string text)
        {
            stories.Clear();
            XMLNode root = XMLParser.Parse(text);
            XMLNodeList nodes = root == null ? null : root.GetNodeList("stories>0>story");
            if (nodes == null)
            {
                return;
            }
            foreach (XMLNode node in nodes)
            {
                Story story = new Story { Name = node.GetValue("@name"), Trigger = StoryFactory.GetEntry(node.GetValue("@trigger")), Node = node };
                if (story.Trigger != null)
                {
                    story.Trigger.ParseNode(node);
                }
                stories.Add(story);
            }
        }

        /// <summary>The story of that name (a guide step's); the HUD opens again after it.</summary>
        public void PlayStory(string name)
        {
            Play(stories.Find(story => story.Name == name), () => Singleton<MainView>.Instance.OpenView());
        }

        public bool PlayExitSceneStory(uint mapResourceId, ClosedCallback callback)
        {
            return Play(new ScriptExitSceneEntry { SceneId = mapResourceId.ToString() }, callback);
        }

        public bool PlayMonsterBornStory(int mapResourceId, int monsterId, ClosedCallback callback)
        {
            return Play(new ScriptBorn { SceneId = mapResourceId.ToString(), monsterId = monsterId.ToString() }, callback);
        }

        public bool PlayMonsterHpChangeStory(string monsterId, ClosedCallback callback)
        {
            return Play(new ScriptHpChangeEntry { SceneId = MapParser.Instance.MapResouceId.ToString(), MonsterId = monsterId }, callback);
        }

        public bool PlayHeroHpChangeStory(ClosedCallback callback)
        {
            return Play(new ScriptHpChangeEntry { SceneId = MapParser.Instance.MapResouceId.ToString() }, callback);
        }

        /// <summary>The story of the scene's area the hero stands in; an area is "x1,y1,x2,y2" in map cells.</summary>
        public bool PlayHeroArriveStory(int mapResourceId, Vector2 position, ClosedCallback callback)
        {
            ScriptHeroArriveAreaEntry moment = new ScriptHeroArriveAreaEntry { SceneId = mapResourceId.ToString() };
            foreach (Story story in stories)
            {
                ScriptHeroArriveAreaEntry trigger = story.Trigger as ScriptHeroArriveAreaEntry;
                if (trigger != null && trigger.SceneId == moment.SceneId && !string.IsNullOrEmpty(trigger.Area))
                {
                    string[] area = trigger.Area.Split(',');
                    if (position.x >= float.Parse(area[0]) && position.y >= float.Parse(area[1]) && position.x <= float.Parse(area[2]) && position.y <= float.Parse(area[3]))
                    {
                        moment.Area = trigger.Area;
                        break;
                    }
                }
            }
            return Play(moment, callback);
        }

        /// <summary>The wedding's story (marriage_start of the wedding's order type), then what follows it.</summary>
        public void MarryStart(Action callback)
        {
            ScriptBaseEntry moment = StoryFactory.GetEntry("marriage_start" + Singleton<MarryMode>.Instance.MarryWeddingStateMsg.orderType);
            if (!Play(moment, () => callback()))
            {
                callback();
            }
        }

        /// <summary>A click on the story's window: a step the player goes on from by hand ends.</summary>
        public void Switch()
        {
            if (current != null && current.MannualSwitch && current.CanMannualSwitch)
            {
                current.skip();
            }
        }

        private bool Play(ScriptBaseEntry moment, ClosedCallback callback)
        {
            return Play(stories.Find(story => story.Trigger != null && story.Trigger.Equals(moment)), callback);
        }

        private bool Play(Story story, ClosedCallback callback)
        {
            if (story == null || story.Played || playing)
            {
                return false;
            }
            story.Played = true;
            playing = true;
            CoroutineManager.StartCoroutine(Run(story, callback));
            return true;
        }

        private IEnumerator Run(Story story, ClosedCallback callback)
        {
            if (MeVo.instance.Controller != null)
            {
                MeVo.instance.Controller.StopWalk(false);
            }
            Singleton<MainView>.Instance.CloseView();
            StoryView view = Singleton<StoryView>.Instance;
            view.OpenView();
            while (view.gameObject == null)
            {
                yield return null;
            }
            List<BaseAction> steps = Singleton<StoryMode>.Instance.GetActionListByXmlNode(story.Node, "action");
            foreach (BaseAction step in steps)
            {
                current = step;
                step.Run();
                while (!stopped && !step.IsSkiped && !step.CanInterrupt)
                {
                    yield return null;
                    step.Update();
                }
                step.AfterPlayed();
                if (stopped)
                {
                    break;
                }
            }
            current = null;
            foreach (BaseAction step in steps)
            {
                step.Clear();
            }
            view.CloseView();
            playing = false;
            stopped = false;
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>A step that leaves the map ends the story at once.</summary>
        private void OnStoryModeUpdate(object sender, int code)
        {
            if (code == Singleton<StoryMode>.Instance.FORCE_STOP_STORY && playing)
            {
                stopped = true;
            }
        }
    }
}
